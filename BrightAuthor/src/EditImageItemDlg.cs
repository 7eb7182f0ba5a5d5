using System.Windows;

namespace BrightAuthor
{
	/// <summary>
	/// Interaction logic for EditImageItemDlg.xaml
	/// </summary>
	public partial class EditImageItemDlg : Window
	{
		private string _slideDelayInterval;
		private string _transitionDuration;

		public EditImageItemDlg()
		{
			InitializeComponent();
			txtBoxSlideDelayInterval.DataContext = this;
			txtBoxTransitionDuration.DataContext = this;
		}

		private bool ValueIsValid(System.Windows.Controls.TextBox tb)
		{
			// Bindings use explicit update, so text reaches the properties only here, and a
			// conversion failure shows as a validation error instead of an exception.
			System.Windows.Data.BindingExpression be = tb.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty);
			be.UpdateSource();
			if (System.Windows.Controls.Validation.GetHasError(tb))
			{
				tb.Focus();
				return false;
			}
			else
			{
				return true;
			}
		}

		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			// Stops at the first invalid field and focuses it so only one error is handled at a
			// time.
			bool valid = ValueIsValid(txtBoxSlideDelayInterval);
			if (!valid)
			{
				return;
			}

			valid = ValueIsValid(txtBoxTransitionDuration);
			if (!valid)
			{
				return;
			}

			DialogResult = true;
		}

		public string SlideDelayInterval
		{
			get
			{
				return _slideDelayInterval;
			}
			set
			{
				_slideDelayInterval = value;
			}
		}

		public string TransitionDuration
		{
			get
			{
				return _transitionDuration;
			}
			set
			{
				_transitionDuration = value;
			}
		}

		private string GetCBValue(System.Windows.Controls.ComboBox cb)
		{
			int index = cb.SelectedIndex;
			// With no selection (several items of different values) the result is empty, so
			// EditItems keeps each item's own value.
			if (index < 0)
			{
				return "";
			}
			return ((string)((System.Windows.Controls.ComboBoxItem)cb.Items[index]).Tag);
		}

		private void SetCBValue(System.Windows.Controls.ComboBox cb, string value)
		{
			// Values not found among the tags select the first item instead of clearing the
			// selection.
			int newIndex = 0;
			int i = 0;
			foreach (System.Windows.Controls.ComboBoxItem item in cb.Items)
			{
				string t = (string)item.Tag;
				if (t == value)
				{
					newIndex = i;
					break;
				}
				++i;
			}
			cb.SelectedIndex = newIndex;
		}

		public string SlideTransition
		{
			get
			{
				return GetCBValue(cbSlideTransition);
			}
			set
			{
				SetCBValue(cbSlideTransition, value);
			}
		}

		/// <summary>
		/// Clears the selection, e.g. when the edited items differ; the getter then returns "", so
		/// EditItems keeps each item's own transition.
		/// </summary>
		public void SetNullSlideTransition()
		{
			cbSlideTransition.SelectedItem = null;
		}

	}
}
