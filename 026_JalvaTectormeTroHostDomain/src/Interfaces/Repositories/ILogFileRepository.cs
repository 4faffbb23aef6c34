/*
 * Writes the given text content to a named log file inside a folder.
 */
namespace JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories
{
    public interface ILogFileRepository
    {
        void WriteLogFile(string folderPath, string fileName, string fileContent);
    }
}
