/*
 * Builds a status log's full path and encodes the text into bytes, then passes both to the shared
 * write-through extension for writing.
 */
using System.Text;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;

namespace tormeTro.Host.Infra.Data.LogFiles
{
    public class StatusLogFileRepository : ILogFileRepository
    {
        #region ILogFileRepository Members

        public void WriteLogFile(string folderPath, string fileName, string fileContent)
        {
            // A plain backslash join: a trailing separator in folderPath doubles it.
            var fulName = folderPath + @"\" + fileName;
            var fileContentBytes = Encoding.GetEncoding(28591).GetBytes(fileContent);
            // Any existing file at that path is replaced.
            this.WriteLogFileWithoutValidation(fulName, fileContentBytes);
        }

        #endregion

    }
}
