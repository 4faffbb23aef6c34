/*
 * Checks, at the start of the ERP import wizard, that SAP or Cypress integration is enabled and
 * configured. It also collects the settings that later steps read through its properties.
 * ValidateStep reads the install folder and the ERP flags, renames a pending generic log to match
 * the enabled type, and checks the configured folders and file names. It then fills FilePath, the
 * Cypress names, blocked users and blocked printers. ValidateStep1 copies FilePath when it is
 * constructed, and ValidateStep3 reads the blocked lists, EnableLOCL and the Cypress names, so
 * ValidateStep must have returned "OK" before those steps are built.
 */
using JalvaTec.Core.Globalization;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host.Business.ErpSettings;
using JalvaTec.tormeTro.Host.Business.WizardsImporter;
using System.IO;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.ErpImporter
{
    public class ValidateStartStep
    {
        #region Private Attributes

        /// <summary>
        /// Set from the SAP settings on each ValidateStep call. ValidateStep1 and ValidateStep3
        /// pass it to the SAP job reader, and ValidateStep3 uses it to decide whether the "Default"
        /// and LOCL queues get a row.
        /// </summary>
        private bool _enableLOCL = false;
        private string[] _blockedUsers = "".Split("|".ToCharArray());
        private string _cypressFileName = string.Empty;
        private string _cypressQueuesFileName = string.Empty;
        private string _cypressFolder = string.Empty;
        private string[] _blockedPrinters = "".Split("|".ToCharArray());
        /// <summary>
        /// Written by ValidateStep with the last path it built, and read once by the ValidateStep1
        /// constructor. The setter allows replacing it with another file.
        /// </summary>
        private string _filePath = string.Empty;
        private bool _sapEnabled = false;
        private bool _cypressEnabled = false;

        #endregion

        #region Public Properties

        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        public bool EnableLOCL
        {
            get { return _enableLOCL; }
        }

        public string[] BlockedPrinters
        {
            get { return _blockedPrinters; }
        }

        public string[] BlockedUsers
        {
            get { return _blockedUsers; }
        }

        public string CypressFolder
        {
            get { return _cypressFolder; }
        }

        public string CypressQueuesFileName
        {
            get { return _cypressQueuesFileName; }
        }

        public bool SAPEnabled
        {
            get { return _sapEnabled; }
        }

        public bool CypressEnabled
        {
            get { return _cypressEnabled; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns "OK" on success or a localized message for the first problem found, so callers
        /// compare the result against "OK". Settings errors are swallowed, so a missing setting
        /// surfaces as a disabled ERP or a missing folder rather than as an exception.
        /// </summary>
        public string ValidateStep()
        {
            bool bSapEnabled = false;
            bool bCypressEnabled = false;
            string strPath = "";

            string erpPath = "";

            try
            {
                erpPath = Registry.Read(RegistryRoot.LocalMachine, @"SOFTWARE\JalvaTec\tormeTro\Host", "PathInstall", "");
            }
            catch { }

            try
            {
                // All three reads share one try block, so an exception on any of them leaves the
                // flags not yet read at false. An unreadable configuration therefore ends in the
                // ERPDisable message below.
                _enableLOCL = JalvaTec.tormeTro.Host.Business.ErpSettings.ErpSapSettings.SAPEnabledLOCL;

                bSapEnabled = JalvaTec.tormeTro.Host.Business.ErpSettings.ErpSapSettings.ErpSAPEnabled;
                bCypressEnabled = JalvaTec.tormeTro.Host.Business.ErpSettings.ErpCypressSettings.ErpCypressEnabled;
            }
            catch { }

            if (!bSapEnabled && !bCypressEnabled)
                return ResourceHelper.GetString("ERPDisable");

            // Looks in the install folder for a log still named with the generic "-ERP" suffix.
            string[] fileInfosToRename = Directory.GetFiles(erpPath, "*ERP.npl");

            if (fileInfosToRename != null && fileInfosToRename.Length > 0)
            {
                FileInfo infoFile = new FileInfo(fileInfosToRename[0].ToString());
                // Only the first match is renamed, and SAP wins when both types are enabled, e.g.
                // "x-ERP.npl" becomes "x-SAP.npl". A log already under the new name is kept, and
                // the old file is then left as it is.
                if (bSapEnabled)
                {
                    string renamed = infoFile.FullName.Replace("-ERP", "-SAP");
                    if (!File.Exists(renamed))
                        infoFile.MoveTo(renamed);
                }
                else if (bCypressEnabled)
                {
                    string renamed = infoFile.FullName.Replace("-ERP", "-CYP");
                    if (!File.Exists(renamed))
                        infoFile.MoveTo(renamed);
                }
            }

            if (bSapEnabled)
            {
                try
                {
                    strPath = JalvaTec.tormeTro.Host.Business.ErpSettings.ErpSapSettings.SAPFolder;
                }
                catch { }

                // A SAP folder that does not exist stops the step before _sapEnabled is set.
                if (!Directory.Exists(strPath))
                    return ResourceHelper.GetString("PleaseReturnAndConfigureThePluginCorrectly");

                _sapEnabled = true;
            }

            if (bCypressEnabled)
            {
                try
                {
                    strPath = JalvaTec.tormeTro.Host.Business.ErpSettings.ErpCypressSettings.CypressFolder;
                    _cypressFileName = JalvaTec.tormeTro.Host.Business.ErpSettings.ErpCypressSettings.CypressFileName;
                    _cypressQueuesFileName = JalvaTec.tormeTro.Host.Business.ErpSettings.ErpCypressSettings.CypressQueuesFileName;
                    _blockedUsers = Settings.BlockedUsers;

                    // When both types are enabled, this Cypress path replaces the SAP folder in
                    // strPath. FilePath then ends up as the Cypress folder joined to the file
                    // name, for example folder "D:\cyp" and file "jobs.txt" give
                    // "D:\cyp\jobs.txt".
                    strPath = strPath + "\\" + _cypressFileName;
                    _cypressFolder = JalvaTec.tormeTro.Host.Business.ErpSettings.ErpCypressSettings.CypressFolder;
                    _cypressEnabled = true;
                }
                catch { }

                // Checks the field rather than strPath. If the try block failed before assigning
                // it, the field keeps its initial value and Directory.Exists returns false.
                if (!Directory.Exists(_cypressFolder))
                    return ResourceHelper.GetString("PleaseReturnAndConfigureThePluginCorrectly");

                if (_cypressFileName.Trim() == "" || _cypressFileName.Trim() == null)
                    return ResourceHelper.GetString("PleaseReturnAndConfigureThePluginCorrectly");

                if (_cypressQueuesFileName.Trim() == "" || _cypressQueuesFileName.Trim() == null)
                    return ResourceHelper.GetString("PleaseReturnAndConfigureThePluginCorrectly");
            }

            if (strPath != null && strPath.Trim() != "")
                _filePath = strPath;

            try
            {
                // Read last and in its own try block, so a failure keeps the previous list and
                // does not fail the step.
                _blockedPrinters = Settings.BlockedPrinters;
            }
            catch (System.Exception)
            {
            }

            return "OK";
        }

        #endregion
    }
}
