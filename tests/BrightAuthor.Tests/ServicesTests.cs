/*
 * Runs the SOAP client BNMServices and the WCF MainServiceClient against a NetworkService hosted
 * in this process. xUnit builds a new instance of the class for each test, so every test gets its
 * own service on its own port, holding one account, and Dispose shuts that service down afterward.
 * SOAP calls send a BNMCredentials object with each request, while the WCF client sends the
 * account and user name through HTTP Basic authentication.
 */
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

        /// <summary>
        /// Binds port 0 to learn a free port number, releases it, and hands that number to the
        /// service.
        /// </summary>
        public ServicesTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _service = new NetworkService(port);
            // This is the only account. Tests pass its matching password to succeed and any other
            // password to be refused.
            _service.AddAccount("acme", "ann", "secret");
            _service.Start();
        }

        public void Dispose()
        {
            _service.Dispose();
        }

        private BNMServices SoapClient()
        {
            // The client URL is the service's base address followed by a fixed service path.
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
            // TransportCredentialOnly sends the Basic credentials over plain HTTP without
            // transport encryption.
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly);
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;
            var client = new MainServiceClient(binding, new EndpointAddress(_service.BaseAddress + "2022/06/SOAP/MainService"));
            // The account name and user name are joined with a slash into one Basic user name.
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

            // A new account already holds a group named Default, so the added group comes second
            // and carries the id that AddGroup returned.
            Assert.Equal(new[] { "Default", "Lobby" }, groups.Select(g => g.Name));
            Assert.Equal(id, groups[1].Id);
        }

        [Fact]
        public void DynamicPlaylistIsReadWithTheAudioSupportItWasCreatedWith()
        {
            BNMServices soap = SoapClient();
            soap.CreateDynamicPlaylist3(Credentials("secret"), "Music", false, true, true, new DynamicPlaylistContent[0]);
            soap.CreateDynamicPlaylist3(Credentials("secret"), "Clips", false, false, true, new DynamicPlaylistContent[0]);

            // The two playlists differ only in the second boolean argument, and SupportsAudio read
            // back follows it in creation order.
            Assert.Equal(new[] { true, false }, soap.GetDynamicPlaylists(Credentials("secret")).Select(p => p.SupportsAudio));
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            // No exception type is fixed, so any exception counts as a refusal, for both clients.
            Assert.ThrowsAny<Exception>(() => SoapClient().GetAllGroups(Credentials("wrong")));

            MainServiceClient client = MainClient("wrong");
            Assert.ThrowsAny<Exception>(() => client.CheckBrightWallName("Wall"));
            // The client is aborted rather than closed, because a WCF channel that faulted on the
            // refused call would throw from Close.
            client.Abort();
        }

        [Fact]
        public void SignedInClientCreatesAndReadsBackAGroupAndAPresentation()
        {
            MainServiceClient client = MainClient("secret");
            BrightWallConfiguration configuration = client.CreateBrightWallConfiguration(new BrightWallConfiguration { Name = "2x2", RowsCount = 2, ColumnsCount = 2, BezelUnits = MeasureUnit.Percent });
            // The group and the presentation both refer to the configuration the service returned,
            // which carries the Id used in the later lookup.
            BrightWallGroup group = client.CreateBrightWallGroup(new BrightWallGroup { Name = "Wall A", EnableSerialDebugging = true, Configuration = configuration });
            BrightWallPresentation presentation = client.CreateBrightWallPresentation(new BrightWallPresentation { Name = "Menu", Configuration = configuration, SPDIFOutput = SPDIFOutputMode.PassThrough });

            BrightWallGroup readGroup = client.GetBrightWallGroupById(group.Id, false);
            PagedBrightWallPresentationList listed = client.GetBrightWallPresentations(configuration.Id, null, -1);
            // The channel is closed before the assertions run, so a failing assertion cannot leave
            // it open.
            client.Close();

            Assert.Equal("Wall A", readGroup.Name);
            Assert.True(readGroup.EnableSerialDebugging);
            // The configuration was sent with Percent, and Percentage is expected back on the
            // group's configuration.
            Assert.Equal(MeasureUnit.Percentage, readGroup.Configuration.BezelUnits);
            BrightWallPresentation readPresentation = Assert.Single(listed.Items);
            Assert.Equal(presentation.Id, readPresentation.Id);
            Assert.Equal(SPDIFOutputMode.PassThrough, readPresentation.SPDIFOutput);
            Assert.Equal(2, readPresentation.Configuration.RowsCount);
        }
    }
}
