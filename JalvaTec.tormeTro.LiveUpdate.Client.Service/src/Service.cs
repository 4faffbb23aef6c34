using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.ServiceProcess;
using JalvaTec.tormeTro.LiveUpdate.Client.Business;

namespace JalvaTec.tormeTro.LiveUpdate.Client.Service
{
    /// <summary>
    /// The LiveUpdate host service: publishes the <see cref="Updater"/> by remoting at
    /// tcp://localhost:56665/LiveUpdateRemoting, where the administration's automatic updates screen
    /// reaches it. The LiveUpdate server it calls is the client endpoint of this program's config.
    /// </summary>
    public class Service : ServiceBase
    {
        private readonly TcpChannel _serverChannel;

        public Service()
        {
            ServiceName = "tormeTro.Host.LiveUpdate";

            BinaryServerFormatterSinkProvider serverSinkProvider = new BinaryServerFormatterSinkProvider();
            serverSinkProvider.TypeFilterLevel = TypeFilterLevel.Low;

            IDictionary properties = new Hashtable();
            properties["port"] = 56665;
            properties.Add("portName", "JalvaTec.tormeTro.LiveUpdate.Client.Service");
            properties.Add("authorizedGroup", "Everyone");
            properties.Add("exclusiveAddressUse", false);

            _serverChannel = new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), serverSinkProvider);
        }

        protected override void OnStart(string[] args)
        {
            ChannelServices.RegisterChannel(_serverChannel, false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(Updater), "LiveUpdateRemoting", WellKnownObjectMode.SingleCall);
        }

        protected override void OnStop()
        {
            _serverChannel.StopListening(null);
            ChannelServices.UnregisterChannel(_serverChannel);
        }
    }
}
