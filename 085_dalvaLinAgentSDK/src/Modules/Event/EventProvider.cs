/*
 * Public entry point for raising agent events: Information, Warning and Error each forward the
 * name and optional details to EventService with the matching criticality, so this type never
 * talks to the server directly.
 */
namespace dalvaLin.Agent.SDK.Modules.Event;

/// <summary>
/// An API for run events on agent
/// </summary>

public class EventProvider : IEvent
{
    private EventService _eventService;

    internal EventProvider(EventService eventService)
    {
        _eventService = eventService;
    }

    public void Information(string displayName, string additionalInfo = "")
    {
        _eventService.Send(EventCriticalityEnum.Information, displayName, additionalInfo);
    }

    public void Warning(string displayName, string additionalInfo = "")
    {
        _eventService.Send(EventCriticalityEnum.Warning, displayName, additionalInfo);
    }

    public void Error(string displayName, string additionalInfo = "")
    {
        _eventService.Send(EventCriticalityEnum.Error, displayName, additionalInfo);
    }
}
