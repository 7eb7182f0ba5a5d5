using System.Windows;

namespace BrightAuthor
{
	/// <summary>
	/// Where a dialog opens: where the user left it last time (its saved rectangle), or else the
	/// application's default upper left corner.
	/// </summary>
	public class DialogTargetLocation
	{
		public double X { get; set; }

		public double Y { get; set; }

		public double Width { get; set; }

		public double Height { get; set; }

		/// <summary>
		/// Takes the default place, from the resources dialogInitialUpperLeftX and Y.
		/// </summary>
		public void Initialize()
		{
			X = GetResource("dialogInitialUpperLeftX");
			Y = GetResource("dialogInitialUpperLeftY");
			Width = 0;
			Height = 0;
		}

		/// <summary>
		/// Takes the saved rectangle; an empty one gives the default place.
		/// </summary>
		public void Initialize(System.Drawing.Rectangle rect)
		{
			if (rect.IsEmpty)
			{
				Initialize();
				return;
			}
			X = rect.X;
			Y = rect.Y;
			Width = rect.Width;
			Height = rect.Height;
		}

		/// <summary>
		/// Puts the dialog at the place, and gives it the saved size when there is one.
		/// </summary>
		public void InitializeDialogPositionAndSize(Window window)
		{
			window.WindowStartupLocation = WindowStartupLocation.Manual;
			window.Left = X;
			window.Top = Y;
			if (Width > 0 && Height > 0)
			{
				window.SizeToContent = SizeToContent.Manual;
				window.Width = Width;
				window.Height = Height;
			}
		}

		private static double GetResource(string key)
		{
			object value = Application.Current == null ? null : Application.Current.TryFindResource(key);
			return value == null ? 0 : System.Convert.ToDouble(value);
		}
	}
}
