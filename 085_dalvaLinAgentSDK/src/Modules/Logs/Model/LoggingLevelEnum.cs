/*
 * Log levels ordered from Trace 0 to Critical 5, plus -1 for unset.
 */
namespace dalvaLin.Agent.SDK.Modules.Logs.Model
{
    public enum LoggingLevelEnum
    {
        Unsetted = -1,
        Trace = 0,
        Debug = 1,
        Information = 2,
        Warning = 3,
        Error = 4,
        Critical = 5
    }
}
