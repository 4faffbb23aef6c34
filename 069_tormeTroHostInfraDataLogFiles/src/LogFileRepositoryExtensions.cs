/*
 * Writes a byte array to a path, creating or overwriting the file with write-through set so data
 * bypasses the OS cache; the repository argument only anchors the extension call.
 */
using System.IO;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;

namespace tormeTro.Host.Infra.Data.LogFiles
{
    public static class LogFileRepositoryExtensions
    {
        public static void WriteLogFileWithoutValidation(this ILogFileRepository logFileRepository, string fulName, byte[] fileContentBytes)
        {
            // File.Create truncates any existing file, and the buffer size equals the content
            // length.
            using (FileStream stream = File.Create(fulName, fileContentBytes.Length, FileOptions.WriteThrough))
            {
                stream.Write(fileContentBytes, 0, fileContentBytes.Length);
                stream.Flush();
                stream.Close();
            }
        }
    }
}
