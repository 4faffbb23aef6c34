/*
 * Public way to raise events at three severities; additionalInfo defaults to an empty string.
 */
namespace dalvaLin.Agent.SDK.Modules.Event
{
    public interface IEvent
    {
        void Information(string displayName, string additionalInfo = "");
        void Warning(string displayName, string additionalInfo = "");
        void Error(string displayName, string additionalInfo = "");
    }
}
