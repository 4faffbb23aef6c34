/*
 * Checks the file path chosen in the first wizard step and, when the path is not usable, keeps a
 * localized message for the caller to show. ValidateStep runs its checks in order and stops at the
 * first one that fails, setting MsgError before returning false.
 */
using System;
using System.IO;
using JalvaTec.Core.Components.UI.ActionControl;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.AccountsImporter
{
    /// <summary>
    /// Class that represents a intermediate step 1 portion of the wizard that allows to import accounts
    /// </summary>
    public class IntermediateStep1
    {

        #region Parameters

        private readonly string _filePath;
        private string _mgsError;
        private string _workFolder;

        #endregion

        #region ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="IntermediateStep1"/> class.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public IntermediateStep1(string filePath)
        {
            _filePath = filePath;
        }
        #endregion

        #region Properties

        public string FilePath { get { return _filePath; } }

        #endregion

        #region Methods

        public string MsgError { get { return _mgsError; } }

        /// <summary>
        /// The order decides which message is shown. A blank path is rejected first, then a path
        /// FileInfo cannot parse, then an extension other than .csv or .txt (compared in lower
        /// case, so "list.CSV" passes), and only then a file that does not exist. A null path makes
        /// Trim throw.
        /// </summary>
        public bool ValidateStep()
        {
            if (_filePath.Trim() == "")
            {
                _mgsError = ResourceHelper.GetString("PleaseEnterFilePath");

                return false;
            }
            FileInfo fileInfo;
            try
            {
                fileInfo = new FileInfo(_filePath);
            }
            catch (Exception)
            {
                _mgsError = ResourceHelper.GetString("PleaseSelectFileCorrect");
                return false;
            }
            if ((fileInfo.Extension.ToLower() != ".csv")
                && (fileInfo.Extension.ToLower() != ".txt"))
            {
                _mgsError = ResourceHelper.GetString("PleaseSelectAFileWhitExtensions");
                return false;
            }
            if (!File.Exists(_filePath))
            {
                _mgsError = ResourceHelper.GetString("PleaseSelectFileCorrect");
                return false;
            }


            return true;
        }
        #endregion
    }
}
