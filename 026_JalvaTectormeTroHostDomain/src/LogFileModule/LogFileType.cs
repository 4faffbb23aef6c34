/*
 * Kinds of log file: print log (0) and status log (1).
 */
namespace JalvaTec.tormeTro.Host.Domain.LogFileModule
{
    public enum LogFileType
    {
        PrintLog = 0,
        StatusLog = 1
    }
}
