/*
 * Reads event settings from the data-center API. Generic printer alerts become a map from
 * description to ID, and discard rules become EventRule objects. The two getters use separate API
 * clients and share no state.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business.Events;
using JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Framework.SyncHelper
{
    public class EventSettingsDataCenterService : IEventSettingsDataCenterService
    {
        /// <summary>
        /// Every imported discard rule is tagged with this type, because the API model is read only
        /// for its rule text.
        /// </summary>
        private const Int32 EVENT_RFC_TYPE_OTHER = 1;
        private readonly GenericEventsApi _genericEventsApi;
        private readonly EventsDiscartRulesApi _eventsDiscartRulesApi;

        public EventSettingsDataCenterService(GenericEventsApi genericEventsApi, EventsDiscartRulesApi eventsDiscartRulesApi)
        {
            _genericEventsApi = genericEventsApi;
            _eventsDiscartRulesApi = eventsDiscartRulesApi;
        }
        public Dictionary<string, int> GetGenericPrinterAlerts()
        {
            var result = new Dictionary<string, int>();
            foreach (var genericEvent in _genericEventsApi.GetGenericEvents())
            {
                // Dictionary.Add throws ArgumentException if two generic events share a
                // description, so descriptions from the API must be unique. The ID is the value,
                // so two descriptions may share an ID.
                result.Add(genericEvent.GenericEventDescription, genericEvent.GenericEventID);
            }
            return result;
        }

        public List<EventRule> GetEventDiscartRules()
        {
            var result = new List<EventRule>();
            foreach (var eventRule in _eventsDiscartRulesApi.GetDiscartRules())
            {
                EventRule eventRuleDomain = new EventRule
                {
                    RFCType = EVENT_RFC_TYPE_OTHER,
                    RuleText = eventRule.DiscartRule
                };
                result.Add(eventRuleDomain);
            }
            return result;
        }
    }
}
