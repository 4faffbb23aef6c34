/*
 * Second wizard step: records whether SAP or Cypress was chosen and checks that the job file from
 * the start step exists, ends in .txt or .csv and can be parsed by ERPIntegration. ExistFileNpl
 * then looks in the install folder for an existing log of the chosen type. The file path is taken
 * from ValidateStartStep only once, in the constructor, and ExistFileNpl relies on ValidateStep
 * having set the ERP type first.
 */
using JalvaTec.Core.Win32;
using JalvaTec.Core.Globalization;
using System.IO;
using System;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.ErpImporter
{
    public class ValidateStep1
    {
        #region Private Attributes

        private ValidateStartStep _validateStartStep;
        private string _pathFile;
        private string _nplFullPath;
        private string _nplFileName;
        private string _erpType;

        #endregion

        #region Public Properties

        public string PathFile
        {
            get { return _pathFile; }
        }

        public string NplFullPath
        {
            get { return _nplFullPath; }
        }

        public string NplFileName
        {
            get { return _nplFileName; }
        }

        public string ERPType
        {
            get { return _erpType; }
        }

        #endregion

        #region Construcotrs

        public ValidateStep1(ValidateStartStep validateStartStep)
        {
            _validateStartStep = validateStartStep;
            // Copies FilePath now, so a later change on the start step is not seen here.
            _pathFile = _validateStartStep.FilePath;
            _erpType = string.Empty;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// SAP takes priority when both options are selected. The type is stored before the file
        /// checks, so ExistFileNpl can use it even when this call returns an error message.
        /// </summary>
        public string ValidateStep(bool sapSelected, bool cypressSelected)
        {
            if (!sapSelected && !cypressSelected)
                return ResourceHelper.GetString("PleaseSelectERPType");

            if (sapSelected)
                _erpType = "SAP";
            else if (cypressSelected)
                _erpType = "Cypress";

            if (String.IsNullOrEmpty(_pathFile))
                return ResourceHelper.GetString("PleaseSelectFile");

            FileInfo file = new FileInfo(_pathFile);

            string strExtensFile = file.Extension;

            // The extension match ignores case, so "JOBS.CSV" passes as well.
            if (!File.Exists(_pathFile) || (strExtensFile.ToLower() != ".txt" && strExtensFile.ToLower() != ".csv"))
                return ResourceHelper.GetString("SelectOtherFile");

            // Parses the whole file as a trial and drops the result. Any exception becomes the
            // PleaseSelectFileCorrect message.
            try
            {
                ERPIntegration objErpIntegration = new ERPIntegration();

                if (_erpType == "SAP")
                {
                    objErpIntegration.ReadSAPJobs(PathFile, _validateStartStep.EnableLOCL);
                }
                else if (_erpType == "Cypress")
                {
                    objErpIntegration.ReadCypressJobs(PathFile);
                }
            }
            catch
            {
                return ResourceHelper.GetString("PleaseSelectFileCorrect");
            }

            return "OK";
        }

        /// <summary>
        /// Returns true and fills NplFileName and NplFullPath from the first "*SAP.npl" or
        /// "*CYP.npl" match in the install folder. For example, a match at "D:\inst\srv-SAP.npl"
        /// gives NplFileName "srv-SAP.npl".
        /// </summary>
        public bool ExistFileNpl()
        {
            string strPathInstall = Registry.Read(RegistryRoot.LocalMachine, @"SOFTWARE\JalvaTec\tormeTro\Host", "PathInstall", "");
            string[] arqErp = null;

            if (_erpType == "SAP")
                arqErp = Directory.GetFiles(strPathInstall, "*SAP.npl");
            else if (_erpType == "Cypress")
                arqErp = Directory.GetFiles(strPathInstall, "*CYP.npl");

            if (arqErp.Length > 0)
            {
                _nplFileName = arqErp[0].Substring(arqErp[0].LastIndexOf(@"\") + 1);
                _nplFullPath = arqErp[0];
                return true;
            }

            return false;
        }

        #endregion
    }
}
