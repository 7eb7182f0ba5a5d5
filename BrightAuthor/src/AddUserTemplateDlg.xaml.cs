/*
 * Asks for a user zone template name and accepts it only when it is non-empty and either new or
 * confirmed by the user despite an existing template of that name.
 */
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for AddUserTemplateDlg.xaml
    /// </summary>
    public partial class AddUserTemplateDlg : Window
    {
        public AddUserTemplateDlg()
        {
            InitializeComponent();

            txtBoxTemplateName.Focus();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Only an empty box is rejected; the text is not trimmed, so TemplateName returns it
            // exactly as typed.
            if (txtBoxTemplateName.Text.Length == 0)
            {
                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("TemplateNameRequired"));
                txtBoxTemplateName.Focus();
                return;
            }

            if (ZoneTemplateData.UserZoneTemplateExists(txtBoxTemplateName.Text))
            {
                // Any answer other than Yes returns focus to the name box and keeps the dialog
                // open.
                if (System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("TemplateAlreadyExists"), "BrightAuthor",
                    MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                {
                    txtBoxTemplateName.Focus();
                    return;
                }
            }

            DialogResult = true;
        }

        public string TemplateName
        {
            get { return txtBoxTemplateName.Text; }
        }
    }
}
