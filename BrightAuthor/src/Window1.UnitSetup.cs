using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace BrightAuthor
{
    public partial class Window1
    {
        partial void AddUnitSetupMenuItem(MenuItem unitsMenu)
        {
            AddUnitsMenuItem(unitsMenu, "Player _Setup...", ShowUnitSetup);
        }

        /// <summary>
        /// Player setup files, for the local network or, when signed in, for the network service:
        /// the dialog offers the network only with the account's groups (none means not signed in).
        /// </summary>
        private void ShowUnitSetup()
        {
            Account account = null;
            ObservableCollection<ALROVIKServices.Group> groupList = null;
            if (NetworkMgr.SignedInToBNM)
            {
                BABNMCredentials credentials = NetworkMgr.BABNMCredentials;
                account = new Account { Name = credentials.AccountName, BSUserName = credentials.UserName, BSPassword = credentials.BNMPassword };
                groupList = new ObservableCollection<ALROVIKServices.Group>(NetworkMgr.BNMService.GetAllGroups(NetworkMgr.BNMCredentials));
            }
            UnitSetupDlg dlg = new UnitSetupDlg(account, groupList, false, false, false, false, null);
            dlg.Owner = this;
            dlg.ShowDialog();
        }
    }
}
