/*
 * Declares the data center calls that supply automatic search settings: broadcast addresses and
 * unicast address ranges, each returned with an enabled flag.
 */
namespace JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter
{
    #region Using Directives

    using JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels;

    #endregion Using Directives

    public interface IAutomaticSearchDataCenterService
    {
        #region Public Methods

        BroadcastSearchConfiguration GetBroadcastAddresses();

        UnicastSearchConfiguration GetUnicastAddressRange();

        #endregion
    }
}
