using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using BrightAuthor.ALROVIKServices;
using BrightAuthor.CalveTor;
using NetworkServiceStandIn;
using Xunit;

namespace BrightAuthor.Tests
{
    /// <summary>The network service clients against the stand-in on this machine.</summary>
    public class ServicesTests : IDisposable
    {
        private readonly NetworkService _service;

        public ServicesTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _service = new NetworkService(port);
            _service.AddAccount("acme", "ann", "secret");
            _service.Start();
        }

        public void Dispose()
        {
            _service.Dispose();
        }

        private BNMServices SoapClient()
        {
            return new BNMServices { Url = _service.BaseAddress + "BrightAuthor/2013/12/BNMServices.asmx" };
        }

        private static BNMCredentials Credentials(string password)
        {
            return new BNMCredentials { AccountName = "acme", UserName = "ann", Password = password };
        }

        /// <summary>
        /// The client with the binding of the program's App.config (user and password by HTTP
        /// Basic authentication). It is built here rather than read from the configuration, which
        /// Mono's test host stops reading once the program's settings were loaded.
        /// </summary>
        private MainServiceClient MainClient(string password)
        {
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly);
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;
            var client = new MainServiceClient(binding, new EndpointAddress(_service.BaseAddress + "2022/06/SOAP/MainService"));
            client.ClientCredentials.UserName.UserName = "acme/ann";
            client.ClientCredentials.UserName.Password = password;
            return client;
        }

        [Fact]
        public void SoapServiceCallRoundTripsRequestAndReply()
        {
            BNMServices soap = SoapClient();
            int id = soap.AddGroup(Credentials("secret"), "Lobby");

            ALROVIKServices.Group[] groups = soap.GetAllGroups(Credentials("secret"));

            Assert.Equal(new[] { "Lobby" }, groups.Select(g => g.Name));
            Assert.Equal(id, groups[0].Id);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            Assert.ThrowsAny<Exception>(() => SoapClient().GetAllGroups(Credentials("wrong")));

            MainServiceClient client = MainClient("wrong");
            Assert.ThrowsAny<Exception>(() => client.CheckBrightWallName("Wall"));
            client.Abort();
        }

        [Fact]
        public void SignedInClientCreatesAndReadsBackAWallGroup()
        {
            MainServiceClient client = MainClient("secret");
            BrightWallGroup created = client.CreateBrightWallGroup(new BrightWallGroup { Name = "Wall A", EnableSerialDebugging = true });

            BrightWallGroup read = client.GetBrightWallGroupById(created.Id, false);
            client.Close();

            Assert.NotEqual(0, created.Id);
            Assert.Equal("Wall A", read.Name);
            Assert.True(read.EnableSerialDebugging);
        }
    }
}
