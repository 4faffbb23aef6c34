/*
 * Event severities, numbered 0 to 2 in order.
 */
namespace dalvaLin.Agent.SDK.Modules.Event
{
    internal enum EventCriticalityEnum
    {
        Information,
        Warning,
        Error
    }
}
