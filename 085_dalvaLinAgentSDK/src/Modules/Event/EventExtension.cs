/*
 * Hands the event service's single shared sender to the AgentSDK instance so SDK callers can raise
 * events.
 */
using dalvaLin.Agent.SDK.Setup;
using dalvaLin.DesignPatterns.Results;
using torrelio.SharedKernel.Exceptions;

namespace dalvaLin.Agent.SDK.Modules.Event;
internal static class EventExtension
{
    internal static void UseEvents(this SDKContainer container)
    {
        AgentSDK.Instance.SetEventSender(container.EventService.GetEventSender());
    }
}
