// Stand-in for the network service: runs NetworkService on 127.0.0.1, and the file upload service's
// stand-in on the next port with its content in NetworkService's library, until Enter is pressed.
// Arguments: the port (the program's App.config points its clients at 8741 and the uploads at
// 8742), then one or more account users as account/user:password, and what the account holds from
// earlier publishes and its players: --presentation NAME, --player SERIAL,NAME,MODEL,FAMILY,GROUP.
using System;
using System.ServiceModel;
using FileUploadServiceStandIn;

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
                    if (args[i] == "--presentation")
                    {
                        service.AddPresentation(args[++i]);
                        continue;
                    }
                    if (args[i] == "--player")
                    {
                        string[] player = args[++i].Split(',');
                        service.AddPlayer(player[0], player[1], player[2], player[3], player[4]);
                        continue;
                    }
                    int slash = args[i].IndexOf('/');
                    int colon = args[i].IndexOf(':');
                    service.AddAccount(args[i].Substring(0, slash), args[i].Substring(slash + 1, colon - slash - 1), args[i].Substring(colon + 1));
                }
                service.Start();
                ServiceHost uploads = FileUploadServiceStandIn.Program.Host(new UploadService { NewContentId = file => service.AddUploadedContent(file.ContentId, file.FileName, file.FileHash, file.FileLength) }, port + 1);
                Console.WriteLine("Network service stand-in at " + service.BaseAddress + ", file uploads at " + uploads.BaseAddresses[0] + "; Enter stops it.");
                Console.ReadLine();
                uploads.Close();
            }
        }
    }
}
