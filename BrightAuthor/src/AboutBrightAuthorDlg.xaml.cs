using System;
using System.Reflection;
using System.IO;
using System.Windows;

namespace BrightAuthor
{
	/// <summary>
	/// Interaction logic for AboutBrightAuthorDlg.xaml
	/// </summary>
	public partial class AboutBrightAuthorDlg : Window
	{
		/// <summary>
		/// Fills the labels from the executing assembly's attributes. A missing attribute shows as
		/// an empty label instead of raising an error.
		/// </summary>
		public AboutBrightAuthorDlg()
		{
			InitializeComponent();

            this.Title = String.Format("About {0}", AssemblyTitle);

            labelProductName.Content = AssemblyProduct;
            labelVersion.Content = String.Format("Version {0}", AssemblyVersion);
            labelCopyright.Content = AssemblyCopyright;
            labelCompanyName.Content = AssemblyCompany;
            labelDescription.Content = AssemblyDescription;
        }

		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			// Setting DialogResult closes the window when it was opened with ShowDialog.
			this.DialogResult = true;
		}

        #region Assembly Attribute Accessors

        /// <summary>
        /// Falls back to the file name of the assembly's CodeBase when there is no Title attribute
        /// or it is empty, so the window title never ends up as just "About ". For example, a
        /// CodeBase ending in /BrightAuthor.exe gives BrightAuthor.
        /// </summary>
        public string AssemblyTitle
        {
            get
            {
                // Get all Title attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                // If there is at least one Title attribute
                if (attributes.Length > 0)
                {
                    // Select the first one
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    // If it is not an empty string, return it
                    if (titleAttribute.Title != "")
                        return titleAttribute.Title;
                }
                // If there was no Title attribute, or if the Title attribute was the empty string, return the .exe name
                return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        public string AssemblyVersion
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        /// <summary>
        /// This accessor and the three below read only the first matching attribute and return an
        /// empty string when there is none, never null from the lookup itself.
        /// </summary>
        public string AssemblyDescription
        {
            get
            {
                // Get all Description attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                // If there aren't any Description attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Description attribute, return its value
                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        public string AssemblyProduct
        {
            get
            {
                // Get all Product attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                // If there aren't any Product attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Product attribute, return its value
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        public string AssemblyCopyright
        {
            get
            {
                // Get all Copyright attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                // If there aren't any Copyright attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Copyright attribute, return its value
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        public string AssemblyCompany
        {
            get
            {
                // Get all Company attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                // If there aren't any Company attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Company attribute, return its value
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }
        #endregion
    }
}
