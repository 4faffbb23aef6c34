/*
 * Builds a print log's full path and encodes the text into bytes, then hands both to the shared
 * write-through extension.
 */
using System.Text;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;

namespace tormeTro.Host.Infra.Data.LogFiles
{
    public class PrintLogFileRepository : ILogFileRepository
    {
        #region ILogFileRepository Members

        public void WriteLogFile(string folderPath, string fileName, string fileContent)
        {
            // A plain backslash join: a folderPath already ending in a separator yields a doubled
            // one.
            var fulName = folderPath + @"\" + fileName;
            var fileContentBytes = Encoding.GetEncoding(28591).GetBytes(fileContent);
            // The file is created or overwritten.
            this.WriteLogFileWithoutValidation(fulName, fileContentBytes);
        }

        #endregion


    }
}
