using System;
using System.IO;
using DCSClientNET;
using DCSServer;
using Xunit;

namespace Dcs.Tests
{
    /// <summary>
    /// One DCS server stand-in for the run, on a free loopback port, with a file registry of its
    /// own (the server and the services it runs read it).
    /// </summary>
    public class DcsFixture : IDisposable
    {
        private readonly DcsServer _server = new DcsServer();

        public string Folder => TestRegistry.Folder;

        public DcsFixture()
        {
            Directory.CreateDirectory(Folder);
            _server.Start(0);
        }

        /// <summary>A client on the server's channel, as the product opens it.</summary>
        public DCSClient Connect()
        {
            DCSClient client = new DCSClient();
            client.Channel("127.0.0.1", "sockets", "port=" + _server.Port);
            return client;
        }

        public void Dispose()
        {
            _server.Dispose();
        }
    }

    [CollectionDefinition("Dcs")]
    public class DcsCollection : ICollectionFixture<DcsFixture>
    {
    }
}
