/*
 * Fetches the automatic device-search settings from the data-center API clients and turns them
 * into domain configuration objects. Each getter makes one call to its own API, copies the enabled
 * flag, then converts every listed address entry into one domain item. The broadcast and unicast
 * settings are read on their own, share no state and can be fetched in either order.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter;
using JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Framework.SyncHelper
{
    public class AutomaticSearchDataCenterService : IAutomaticSearchDataCenterService
    {
        private readonly BroadcastAddressesApi _broadcastAddressesApi;
        private readonly UnicastAddressesApi _unicastAddressesApi;

        public AutomaticSearchDataCenterService(BroadcastAddressesApi broadcastAddressesApi, UnicastAddressesApi unicastAddressesApi)
        {
            _broadcastAddressesApi = broadcastAddressesApi;
            _unicastAddressesApi = unicastAddressesApi;
        }

        public BroadcastSearchConfiguration GetBroadcastAddresses()
        {
            var result = new BroadcastSearchConfiguration();
            var broadcastAddressModel = _broadcastAddressesApi.GetBroadcastAddresses();
            result.BroadcastSearchEnabled = broadcastAddressModel.EnabledBroadcastSearch;
            // BroadcastAddresses is added to but never created here, so a new
            // BroadcastSearchConfiguration must already hold a usable collection. A null
            // ListBroadcastAddresses from the API throws NullReferenceException when iterated.
            foreach (var item in broadcastAddressModel.ListBroadcastAddresses)
            {
                result.BroadcastAddresses.Add(new IPBroadcast { IPAddress = item.AddressName, Mask = item.AddressMask });
            }
            return result;
        }

        public UnicastSearchConfiguration GetUnicastAddressRange()
        {
            var result = new UnicastSearchConfiguration();
            var unicastAddressModel = _unicastAddressesApi.GetUnicastAddresses();
            result.UnicastSearchEnabled = unicastAddressModel.EnabledUnicastSearch;
            foreach (var item in unicastAddressModel.ListUnicastAddress)
            {
                // Each API entry becomes one IPRange, with the start, end and mask strings copied
                // unchanged. Nothing here checks that InitialIP comes before FinalIP.
                result.UnicastAddresses.Add(new IPRange { InitialIP = item.InitialAddress, FinalIP = item.FinalAddress, Mask = item.AddressMask });
            }
            return result;
        }

    }
}
