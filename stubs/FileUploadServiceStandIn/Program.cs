// Stand-in for the network's file upload service: hosts UploadService on 127.0.0.1 until Enter is
// pressed. Argument: the port (the program's App.config points UploadFileService1 at 8742).
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace FileUploadServiceStandIn
{
	public static class Program
	{
		public static ServiceHost Host(UploadService service, int port)
		{
			var host = new ServiceHost(service, new Uri("http://127.0.0.1:" + port + "/UploadFileService.svc"));
			host.AddServiceEndpoint(typeof(IUploadFileService), new CustomBinding(new MtomReaderBindingElement(), new HttpTransportBindingElement { MaxReceivedMessageSize = 16 * 1024 * 1024 }), "");
			host.Open();
			return host;
		}

		public static void Main(string[] args)
		{
			int port = (args.Length > 0) ? int.Parse(args[0]) : 8742;
			ServiceHost host = Host(new UploadService(), port);
			Console.WriteLine("File upload service stand-in at " + host.BaseAddresses[0] + "; Enter stops it.");
			Console.ReadLine();
			host.Close();
		}
	}
}
