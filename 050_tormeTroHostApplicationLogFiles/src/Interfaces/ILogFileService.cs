/*
 * Saves named file content as either a print log or status log.
 */
namespace tormeTro.Host.Application.LogFiles.Interfaces
{
    public interface ILogFileService
    {
        void SavePrintLogsFiles(string fileName, string fileContent);
        void SaveStatusLogsFiles(string fileName, string fileContent);
    }
}
