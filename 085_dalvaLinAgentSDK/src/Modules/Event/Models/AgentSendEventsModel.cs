using dalvaLin.Agent.SDK.Modules.Event.Api.Options;
using System.Collections.Generic;

namespace dalvaLin.Agent.SDK.Modules.Event.Models;

/// <summary>
/// Model representing all events to be send to server
/// </summary>
internal class AgentSendEventsModel
{
    public List<AgentSendEventOptions> EventList { get; set; }

    public AgentSendEventsModel(List<AgentSendEventOptions> events)
    {
        EventList = events;
    }
}
