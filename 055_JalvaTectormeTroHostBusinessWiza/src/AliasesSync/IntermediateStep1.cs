/*
 * Checks the file path given in the first step of the aliases wizard. ValidateInterface returns
 * false when the path is blank or names no existing file, and leaves a key string naming the
 * problem in MsgError.
 */
namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.AliasesSync
{
    using System;
    using System.IO;
    using System.Windows.Forms;


    using Infragistics.Win.UltraWinGrid;

    using JalvaTec.Core.Globalization;
    using JalvaTec.tormeTro.Host.Business.ServerSettings;


    public class IntermediateStep1
    {
        #region [ Private attributes. ]

        private string _filePath;
        private string _msgError;

        #endregion

        #region [ Public methods. ]

        public IntermediateStep1(string filePath)
        {
            this._filePath = filePath;
        }

        #endregion

        #region [ Public parameters. ]

        public string FilePath
        {
            get { return this._filePath; }
        }

        public string MsgError
        {
            get { return this._msgError; }
        }

        #endregion

        #region [ Public methods. ]


        public bool ValidateInterface()
        {
            string state = ValidateFilePath(this._filePath);

            if (state != "OK")
            {
                // MsgError is set only on failure. A later successful call keeps the earlier
                // message.
                this._msgError = state;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Verify if file path is valid
        /// </summary>
        private string ValidateFilePath(string filePath)
        {
            //doc file empty
            if (filePath.Trim() == "")
            {
                // A path of only whitespace counts as empty, while a null path throws at Trim.
                return "PleaseEnterFilePath";
            }

            //doc not found
            if (!System.IO.File.Exists(filePath))
            {
                return "PleaseSelectFileCorrect";
            }

            // "OK" is the value ValidateInterface compares against, and any other return is
            // treated as an error key.
            return "OK";
        }



        #endregion


    }
}
