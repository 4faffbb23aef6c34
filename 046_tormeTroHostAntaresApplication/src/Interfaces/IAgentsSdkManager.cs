/*
 * Contract for the agent monitoring SDK facade: Setup prepares the SDK, and the other members send
 * log lines and named events through it.
 */
namespace tormeTro.Host.Antares.Application.Interfaces
{
    public interface IAgentsSdkManager
    {
        void Setup();
        void LogCritical(string message);
        void LogDebug(string message);
        void LogError(string message);
        void LogTrace(string message);
        void LogWarning(string message);
        void LogInformation(string message);
        /// <summary>
        /// additionalInfo defaults to an empty string, so an event can be sent with only a display
        /// name.
        /// </summary>
        void EventError(string displayName, string additionalInfo = "");
        void EventInformation(string displayName, string additionalInfo = "");
        void EventWarning(string displayName, string additionalInfo = "");
    }
}
