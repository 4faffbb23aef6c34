/*
 * Checks the file path chosen in the first step of the users importer and keeps it for later
 * steps, which read it through FilePath. ValidateStep returns false at the first failing check and
 * leaves a localized reason in MsgError, which is only written on failure.
 */
using System;
using System.IO;

using JalvaTec.Core.Components.UI.ActionControl;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter
{
    public class IntermediateStep1
    {
        #region Variables and Atributes

        private string _filePath;
        private string _msgError;

        #endregion Variables and Atributes

        #region Constructors

        public IntermediateStep1(string filePath)
        {
            _filePath = filePath;
        }

        #endregion Constructors

        #region Getters and Setters

        public string FilePath
        {
            get
            {
                return _filePath;
            }
        }

        public string MsgError
        {
            get
            {
                return _msgError;
            }
        }

        #endregion Getters and Setters

        #region Public Methods

        /// <summary>
        /// The checks run in this order: blank path, a path FileInfo rejects, an extension other
        /// than .csv or .txt in any case, then existence. So a missing C:\a.doc reports the
        /// extension message rather than the not-found one, and a path of only spaces fails the
        /// first check.
        /// </summary>
        public bool ValidateStep()
        {
            if (_filePath.Trim() == "")
            {
                _msgError = ResourceHelper.GetString("PleaseEnterFilePath");
                return false;
            }

            FileInfo file;
            try
            {
                file = new FileInfo(_filePath);
            }
            catch
            {
                _msgError = ResourceHelper.GetString("PleaseSelectFileCorrect");
                return false;
            }
            if (file.Extension.ToLower() != ".csv" && file.Extension.ToLower() != ".txt")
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

        #endregion Public Methods
    }
}
