using System;

namespace dalvaLin.Agent.SDK.Modules.Logs
{
    /// <summary>
    /// The SDK's logger, exposed as AgentSDK.Log: message templates with named holes, as Serilog
    /// takes them, at the SDK's six levels.
    /// </summary>
    public interface ILogger : IDisposable
    {
        void Trace(string messageTemplate, params object[] propertyValues);
        void Debug(string messageTemplate, params object[] propertyValues);
        void Information(string messageTemplate, params object[] propertyValues);
        void Warning(string messageTemplate, params object[] propertyValues);
        void Error(string messageTemplate, params object[] propertyValues);
        void Error(Exception exception, string messageTemplate, params object[] propertyValues);
        void Critical(string messageTemplate, params object[] propertyValues);
        void Critical(Exception exception, string messageTemplate, params object[] propertyValues);
    }
}
