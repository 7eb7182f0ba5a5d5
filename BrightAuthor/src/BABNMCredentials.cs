/*
 * Holds an account name, a user name and two separate passwords, and turns the first three into a
 * BNMCredentials object on request.
 */
using BrightAuthor.ALROVIKServices;

namespace BrightAuthor
{
    public class BABNMCredentials
    {
        public string AccountName
        {
            get;set;
        }
        public string UserName
        {
            get; set;
        }
        public string BNMPassword
        {
            get; set;
        }

        public string BSNAPIPassword
        {
            get; set;
        }

        public BNMCredentials BNMCredentials
        {
            // Each read builds a new instance from AccountName, UserName and BNMPassword;
            // BSNAPIPassword is not copied into it.
            get { return new BNMCredentials { AccountName = AccountName, UserName = UserName, Password = BNMPassword }; }
        }
    }
}
