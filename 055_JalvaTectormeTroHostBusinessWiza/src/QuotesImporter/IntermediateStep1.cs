/*
 * Checks the file path entered in the first wizard step and, on failure, keeps a localized message
 * in MsgError for the caller to show.
 */
using JalvaTec.Core.Globalization;
using System.IO;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.QuotesImporter
{
    public class IntermediateStep1
    {
        string _filePath;
        string _msgError;

        public IntermediateStep1(string filePath)
        {
            _filePath = filePath;
        }

        public string FilePath
        {
            get { return _filePath; }
        }

        public string MsgError
        {
            get { return _msgError; }
        }

        /// <summary>
        /// The checks run in order and stop at the first failure: a blank path, a path FileInfo
        /// rejects, an extension other than .csv or .txt, and then a file that does not exist.
        /// </summary>
        public bool ValidateStep()
        {
            if (_filePath.Trim() == "")
            {
                _msgError = ResourceHelper.GetString("PleaseEnterFilePath");
                return false;
            }

            FileInfo fi;

            try
            {
                fi = new FileInfo(_filePath);
            }
            catch
            {
                _msgError = ResourceHelper.GetString("PleaseSelectFileCorrect");
                return false;
            }

            // ToLower makes the check case-insensitive, so "DATA.CSV" passes.
            if (fi.Extension.ToLower() != ".csv" && fi.Extension.ToLower() != ".txt")
            {
                _msgError = ResourceHelper.GetString("PleaseSelectAFileWhitExtensions");
                return false;
            }

            if (!File.Exists(_filePath))
            {
                _msgError = ResourceHelper.GetString("PleaseSelectFileCorrect");
                return false;
            }

            return true;
        }
    }
}
