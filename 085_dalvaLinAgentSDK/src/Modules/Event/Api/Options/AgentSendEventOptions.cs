/*
 * Carries one event's name, details, criticality and UTC occurrence time, serving both as the
 * request body and as the JSON written to buffer files.
 */
using System;

namespace dalvaLin.Agent.SDK.Modules.Event.Api.Options;

internal class AgentSendEventOptions
{
    public string DisplayName { get; set; }

    public DateTime OccurrenceDateUTC { get; set; }
    public string AdditionalInfo { get; set; }
    public EventCriticalityEnum Criticality { get; set; }

    internal AgentSendEventOptions(string displayName, string additionalInfo, EventCriticalityEnum criticality)
    {
        DisplayName = displayName;
        AdditionalInfo = additionalInfo;
        Criticality = criticality;
        // Stamped at creation, so a buffered event resent later keeps its original time.
        OccurrenceDateUTC = DateTime.UtcNow;
    }

    internal AgentSendEventOptions()
    {

    }
}
