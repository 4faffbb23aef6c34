/*
 * Declares data center calls for event settings: generic printer alerts as a string-to-integer
 * dictionary, and the list of event discard rules.
 */
namespace JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter
{
    #region Using Directives

    using JalvaTec.tormeTro.Host.Business.Events;
    using System.Collections.Generic;

    #endregion Using Directives

    public interface IEventSettingsDataCenterService
    {
        #region Public Methods

        Dictionary<string, int> GetGenericPrinterAlerts();

        List<EventRule> GetEventDiscartRules();

        #endregion
    }
}
