/*
 * Runs the last step of the ERP import wizard around one action with ID 1. LoadListActions
 * registers that action with the import file's name and disables Next. StartIntegration marks it
 * Processing, saves the printer file through the ERPIntegration held by step 3 and copies the
 * import file into the configured ERP folder. FinishIntegration marks it Success and enables Next
 * again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using JalvaTec.tormeTro.Common.Metadata.PrintLogs9;
using JalvaTec.Core.Components.UI.ActionControl;
using JalvaTec.Core.Globalization;
using Action = JalvaTec.Core.Components.UI.ActionControl.Action;
using JalvaTec.tormeTro.Host.Business.ErpSettings;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.ErpImporter
{
    public class ValidateFinishStep
    {
        private BaseWizardForm _baseWizardForm;
        private ValidateStartStep _validateStartStep;
        private ValidateStep3 _validateStep3;
        private LogsManager _logMgr;
        private List<Action> _actions;
        
        private System.IO.FileInfo _fi;
        private String _filePath;

        /// <summary>
        /// The file path is read from the start step only here, so later changes to it are not
        /// seen.
        /// </summary>
        public ValidateFinishStep(BaseWizardForm baseWizardForm, ValidateStartStep validateStartStep, 
            ValidateStep3 validateStep3, LogsManager logMgr)
        {
            _baseWizardForm = baseWizardForm;
            _validateStartStep = validateStartStep;
            _filePath = _validateStartStep.FilePath;
            _validateStep3 = validateStep3;
            _logMgr = logMgr;
            _actions = new List<Action>();
            _fi = new System.IO.FileInfo(_filePath);
        }

        public void StartIntegration(string erpType)
        {
            ERPIntegration objErpIntegration = _validateStep3.ObjErpIntegration;

            _baseWizardForm.nddWizardControl1.UpdateAction("1", Action.actionStatusEnum.Processing, "", "");
            // An exception here leaves the action in Processing and skips the copy.
            objErpIntegration.SaveFileNPL(_logMgr, _validateStep3.DsPrinters);

            // Any erpType other than SAP or Cypress saves the printer file but copies nothing.
            switch (erpType) {
                case "SAP":
                    var sapDirectoryPath = ErpSapSettings.SAPFolder;

                    // The trailing backslash is removed so the folder's FullName compares equal to
                    // the file's directory. The comparison ignores case, and the file is copied
                    // with overwrite only when it is not already in that folder.
                    if (sapDirectoryPath.EndsWith("\\")) 
                    {
                        sapDirectoryPath = sapDirectoryPath.Substring(0, sapDirectoryPath.Length - 1);
                    }
                  
                    System.IO.DirectoryInfo sapDirectory = new System.IO.DirectoryInfo(sapDirectoryPath);
              
                    if(_fi.Directory != null && _fi.Directory.FullName.ToLower() != sapDirectory.FullName.ToLower())
                        _fi.CopyTo(sapDirectory.FullName + "\\" + _fi.Name, true);
                    break;
                case "Cypress":
                    var cypressDirecyoryPath = ErpCypressSettings.CypressFolder;

                    if (cypressDirecyoryPath.EndsWith("\\")) 
                    {
                        cypressDirecyoryPath = cypressDirecyoryPath.Substring(0, cypressDirecyoryPath.Length - 1);
                    }

                    System.IO.DirectoryInfo cypressDirectory = new System.IO.DirectoryInfo(cypressDirecyoryPath);

                    if(_fi.Directory != null && _fi.Directory.FullName.ToLower() != cypressDirectory.FullName.ToLower())
                        _fi.CopyTo(cypressDirectory.FullName + "\\" + _fi.Name, true);
                    break;
            }
        }

        public void FinishIntegration()
        {
            _baseWizardForm.nddWizardControl1.UpdateAction("1", Action.actionStatusEnum.Success, "", "");

            _baseWizardForm.wizardControl1.NextButtonEnabled = true;
        }

        /// <summary>
        /// Returns OK or the exception's message, so callers check the returned text instead of
        /// catching.
        /// </summary>
        public string LoadListActions()
        {
            try
            {
                _baseWizardForm.wizardControl1.NextButtonEnabled = false;

                _actions.Add(new Action("1", ResourceHelper.GetString("IntegrateFileERP") + ": " + _fi.Name));

                _baseWizardForm.nddWizardControl1.LoadActions(_actions);

                return "OK";

            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

    }
}
