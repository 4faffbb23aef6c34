/*
 * Logging level and enabled flag as returned by ApiLog.GetLogConfig.
 */
namespace dalvaLin.Agent.SDK.Modules.Logs.Model;

internal class LoggingConfigModel
{
    public int Id { get; set; }
    public LoggingLevelEnum Level { get; set; }
    public bool IsEnabled { get; set; }
}
