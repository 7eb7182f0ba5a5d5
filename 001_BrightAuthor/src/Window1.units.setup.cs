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
        /// Player setup files, for the local network or, when signed in, for the network service.
        /// </summary>
        private void ShowUnitSetup()
        {
            Account account = null;
            BABNMCredentials credentials = NetworkMgr.BABNMCredentials;
            if (credentials != null && !string.IsNullOrEmpty(credentials.AccountName))
            {
                account = new Account { Name = credentials.AccountName, BSUserName = credentials.UserName, BSPassword = credentials.BNMPassword };
            }
            UnitSetupDlg dlg = new UnitSetupDlg(account, null, false, false, false, false, null);
            dlg.Owner = this;
            dlg.ShowDialog();
        }
    }
}
