/*
 * Dialog for naming a new group, checked against a list of existing groups passed in by the
 * caller. OK rejects names that contain a character from either the invalid file-name set or the
 * invalid path set, naming the first offending character. It also rejects a name that exactly
 * matches an existing GroupName. GroupName can also preset the box.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace BrightAuthor
{
	/// <summary>
	/// Interaction logic for AddGroupDlg.xaml
	/// </summary>
	public partial class AddGroupDlg : Window
	{
        ObservableCollection<BAGroupInfo> _groupInfoList;

		public AddGroupDlg(ObservableCollection<BAGroupInfo> groupInfoList)
        {
            this.InitializeComponent();
            txtBoxGroupName.Focus();
            // The list is only read for the duplicate check and is never changed here.
            _groupInfoList = groupInfoList;
        }

		private void okButton_Click(object sender, RoutedEventArgs e)
		{
            char[] smallGroupIllegalChars = System.IO.Path.GetInvalidFileNameChars();
            char[] largeGroupIllegalChars = System.IO.Path.GetInvalidPathChars();

            int nIndex = -1;
            int nLargeIndex = -1;

            // Because || short-circuits, nLargeIndex is computed only when no file-name character
            // is found; for "my*group", nIndex is 2 and the path check never runs.
            if ( ((nIndex = this.txtBoxGroupName.Text.IndexOfAny(smallGroupIllegalChars)) >= 0) || 
                 ((nLargeIndex = this.txtBoxGroupName.Text.IndexOfAny(largeGroupIllegalChars)) >= 0) )
            {
                // The branch below always replaces this default, because one of the two indexes is
                // non-negative here.
                String illegalChar = " ";
                if (nIndex >= 0)
                {
                    illegalChar = this.txtBoxGroupName.Text.Substring(nIndex, 1);
                }
                else
                {
                    illegalChar = this.txtBoxGroupName.Text.Substring(nLargeIndex, 1);
                }

                String messageText = String.Format(BrightAuthorUtils.GetLocalizedString("GroupIllegalChar"), illegalChar);

                MessageBox.Show(messageText, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
                           
            // The comparison uses == on strings, so it is exact and case-sensitive: "Lobby" and
            // "lobby" both pass.
            foreach (BAGroupInfo groupInfo in this._groupInfoList)
            {
               if (groupInfo.GroupName == this.txtBoxGroupName.Text)
               {
                  MessageBox.Show(BrightAuthorUtils.GetLocalizedString("GroupAlreadyExists"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                  return;
               }                  
            }

			this.DialogResult = true;
		}

		public string GroupName
		{
			get
			{
				return this.txtBoxGroupName.Text;
			}
         // The setter fills the box, for example when the caller supplies an initial name.
         set
         {
            this.txtBoxGroupName.Text = value;
         }
		}
	}
}
