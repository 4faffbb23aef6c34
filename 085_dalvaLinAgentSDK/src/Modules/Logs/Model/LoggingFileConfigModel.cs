/*
 * Groups a file size limit, file logging level and retained file count, all set through its
 * constructor; these match the values LogService.Configure takes.
 */
namespace dalvaLin.Agent.SDK.Modules.Logs.Model;
internal class LoggingFileConfigModel
{
    public int FileSizeLimitBytes { get; set; }
    public LoggingLevelEnum LoggingLevelFile { get; set; }
    public int RetainedFileCountLimit { get; set; }

    public LoggingFileConfigModel(int fileSizeLimitBytes, LoggingLevelEnum loggingLevelFile, int retainedFileCountLimit)
    {
        FileSizeLimitBytes = fileSizeLimitBytes;
        LoggingLevelFile = loggingLevelFile;
        RetainedFileCountLimit = retainedFileCountLimit;
    }
}
