// Stand-in for the network service: runs NetworkService on 127.0.0.1 until Enter is pressed.
// Arguments: the port (the program's App.config points its clients at 8741), then one or more
// account users as account/user:password.
using System;

namespace NetworkServiceStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8741;
            using (var service = new NetworkService(port))
            {
                for (int i = 1; i < args.Length; i++)
                {
                    int slash = args[i].IndexOf('/');
                    int colon = args[i].IndexOf(':');
                    service.AddAccount(args[i].Substring(0, slash), args[i].Substring(slash + 1, colon - slash - 1), args[i].Substring(colon + 1));
                }
                service.Start();
                Console.WriteLine("Network service stand-in at " + service.BaseAddress + "; Enter stops it.");
                Console.ReadLine();
            }
        }
    }
}
