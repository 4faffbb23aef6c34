/*
 * Drives a five-step ERP import wizard (start, file and ERP type, ERP server data, printer review,
 * finish) by reacting to the wizard control's events and handing each step's input to a matching
 * validator object. Validators are created as the user moves forward, and later ones take earlier
 * ones as arguments: the start-step validator gives the file path, step one gives the ERP type and
 * NPL path, and step two or the NPL file gives the logs manager. Step three fills a printer list
 * whose selection loads editable fields, and any edit re-enables the update button. Entering the
 * finish step runs the integration and reports the outcome in the action grid.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using JalvaTec.Core.Components.UI.WizardControl;
using JalvaTec.Core.Globalization;
using System.IO;
using JalvaTec.Core.Components.UI.ActionControl;
using JalvaTec.tormeTro.Common.Metadata.PrintLogs9;
using Action = JalvaTec.Core.Components.UI.ActionControl.Action;


namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.ErpImporter
{
    public partial class BaseWizardForm : Form
    {
        /// <summary>
        /// Created when step index 1 is entered; the Next handler at step 1 writes into it, so that
        /// step must be entered before Next is pressed there.
        /// </summary>
        ValidateStartStep _validateStartStep;
        /// <summary>
        /// Built from the start-step validator on Next at step 1; its ERPType is read again at step
        /// 2 and at the finish step.
        /// </summary>
        ValidateStep1 _validateStep1;
        ValidateStep2 _validateStep2;
        /// <summary>
        /// Built after step 1 or step 2 succeeds; it supplies the printer names and printer table
        /// that fill step three.
        /// </summary>
        ValidateStep3 _validateStep3;
        ValidateFinishStep _validateFinishStep;
        /// <summary>
        /// Built either from the NPL file found in step 1 or taken from the step-two validator,
        /// then shared with the step-three and finish validators.
        /// </summary>
        LogsManager _logMgr;
        /// <summary>
        /// Holds "SAP", "Cypress" or an empty string, kept in step with the ERP type radio buttons.
        /// </summary>
        string _erpType = "";
        public BaseWizardForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the designer's fixed texts with localized strings; it runs once from the form's
        /// Load handler, so texts changed later by other code are not overwritten.
        /// </summary>
        void LoadResourcesHelper()
        {
            Text = ResourceHelper.GetString("ERPDataImportWizard");
            startStep1.Title = string.Concat("\n", ResourceHelper.GetString("WelcomeErpImporterWizard"), "\n", "\n");
            startStep1.Subtitle = (ResourceHelper.GetString("WizardErp"));

            //Wizard Control

            wizardControl1.HelpButtonText = (ResourceHelper.GetString("Help"));
            wizardControl1.NextButtonText = (ResourceHelper.GetString("GoNext") + " >>");
            wizardControl1.BackButtonText = (ResourceHelper.GetString("'<< ' + GoBack"));
            wizardControl1.CancelButtonText = (ResourceHelper.GetString("Cancel"));
            wizardControl1.FinishButtonText = (ResourceHelper.GetString("Finish"));

            //STEP ONE

            lblClickNext.Text = (ResourceHelper.GetString("CliqueInNextToContinue"));
            lblTitleStep1.Text = (ResourceHelper.GetString("SelectionTheFile"));
            lblDescriptionStep1.Text = (ResourceHelper.GetString("IntegrateErpJalvaTec"));
            grpERPType.Text = (ResourceHelper.GetString("SelectERPType"));
            grpFileIntegrate.Text = (ResourceHelper.GetString("FileIntegrate"));
            lblSelectFileJobs.Text = (ResourceHelper.GetString("SelectFileJobs"));

            //STEP TWO

            lblTitleStep2.Text = (ResourceHelper.GetString("DataServerErp"));
            lblDescriptionStep2.Text = (ResourceHelper.GetString("IntegrateErpJalvaTec"));
            grpServerERP.Text = (ResourceHelper.GetString("ServerErp"));
            lblPleaseDataServerErp.Text = (ResourceHelper.GetString("PleaseDataServerErp"));
            lblERPServerName.Text = (ResourceHelper.GetString("Name"));
            lblERPServerIP.Text = (ResourceHelper.GetString("IP"));
            lblERPServerMask.Text = (ResourceHelper.GetString("Mask"));

            //STEP THREE

            lblTitleStep3.Text = (ResourceHelper.GetString("ServerErp"));
            lblDescriptionStep3.Text = (ResourceHelper.GetString("IntegrateErpJalvaTec"));
            btnDataServer.Text = (ResourceHelper.GetString("EditDataServer"));
            btnUpdatePrinter.Text = (ResourceHelper.GetString("UpdateData"));
            grpPrintersFile.Text = (ResourceHelper.GetString("PrintersFile"));
            grpPrintersDatas.Text = (ResourceHelper.GetString("PrintersDatas"));
            lblServerERPCurrent.Text = (ResourceHelper.GetString("ServerErpCurrent"));
            lblPrinterName.Text = (ResourceHelper.GetString("PrinterName"));
            lblDriverName.Text = (ResourceHelper.GetString("Driver"));
            lblTypePrinter.Text = (ResourceHelper.GetString("TypePrinter"));
            lblNHAdminAddress.Text = (ResourceHelper.GetString("NHAdminAddress"));
            lblIpOrDns.Text = (ResourceHelper.GetString("IpOrDns"));
            rbLocal.Text = (ResourceHelper.GetString("Local"));
            rbNetwork.Text = (ResourceHelper.GetString("Network"));

            //FINISH STEP

            lblTitleStepFinish.Text = (ResourceHelper.GetString("ERPImport"));
            lblDescriptionStepFinish.Text = (ResourceHelper.GetString("ImportingERPData"));
            nddWizardControl1.ActionDisplayText = (ResourceHelper.GetString("Action"));
            nddWizardControl1.CanceledDisplayText = ResourceHelper.GetString("Canceled");
            nddWizardControl1.DetailsDisplayText = ResourceHelper.GetString("Details");
            nddWizardControl1.ErrorDisplayText = ResourceHelper.GetString("Error");
            nddWizardControl1.StatusDisplayText = ResourceHelper.GetString("Status");
            nddWizardControl1.MessageDisplayText = ResourceHelper.GetString("Message");
            nddWizardControl1.ProcessingDisplayText = ResourceHelper.GetString("Processing");
            nddWizardControl1.SuccessDisplayText = ResourceHelper.GetString("Sucess");
            nddWizardControl1.WarningDisplayText = ResourceHelper.GetString("Warning");
            // Column resizing is turned off on the action grid.
            nddWizardControl1.EnableResizeCollumns(false);


        }
        /// <summary>
        /// Returns true only when the user answers Yes; the DialogResult is compared through its
        /// string name.
        /// </summary>
        static bool AskToClose()
        {
            return MessageBox.Show(ResourceHelper.GetString("DoYouWantQuitWizard"), "ERP Importer Wizard", MessageBoxButtons.YesNo, MessageBoxIcon.Question).ToString() == "Yes";

        }
        /// <summary>
        /// Shows the open-file dialog and, on OK, copies the chosen path into the file text box.
        /// </summary>
        void FindFile()
        {
            string dir = Directory.GetCurrentDirectory();
            if (ofdFindFile.ShowDialog() == DialogResult.OK)
            {
                txtFilePath.Text = ofdFindFile.FileName;
                // Puts back the working directory captured before the dialog was shown, so later
                // relative paths resolve against the same folder; on cancel neither the text box
                // nor the directory is touched.
                Directory.SetCurrentDirectory(dir);
            }

        }
        /// <summary>
        /// Appends each printer name from the step-three validator; items already in the list stay.
        /// </summary>
        void LoadLstPrintersStep3()
        {
            foreach (string printerName in _validateStep3.LstPrinters)
                lstPrinters.Items.Add(printerName);

            // Selecting the first item raises SelectedIndexChanged, which loads the text boxes for
            // that printer, so the fields are filled without a click.
            if (lstPrinters.Items.Count > 0)
                lstPrinters.SelectedIndex = 0;
        }
        /// <summary>
        /// Reads the row of the first table whose position equals the list's selected index, so
        /// list order and row order must match.
        /// </summary>
        void LoadTxtBoxesStep3()
        {
            txtPrinterName.Text = (string)_validateStep3.DsPrinters.Tables[0].Rows[lstPrinters.SelectedIndex]["QueueName"];
            txtDriverName.Text = (string)_validateStep3.DsPrinters.Tables[0].Rows[lstPrinters.SelectedIndex]["QueueDriverName"];
            txtIp.Text = (string)_validateStep3.DsPrinters.Tables[0].Rows[lstPrinters.SelectedIndex]["AddressPrinter"];
            if (txtIp.Text.Trim() != "")
                txtIp.Text = txtIp.Text + ":" + (string)_validateStep3.DsPrinters.Tables[0].Rows[lstPrinters.SelectedIndex]["PortPrinter"];

            // Checking a radio button raises rbSelectTypePrinter_CheckedChanged, which enables the
            // address box for network printers or clears and disables it for local ones.
            if (txtIp.Text.Trim() != "")
                rbNetwork.Checked = true;
            else
                rbLocal.Checked = true;
        }
        /// <summary>
        /// Accepts only dotted strings of exactly four parts, each of which parses as an Int32
        /// between 0 and 255.
        /// </summary>
        public static bool VerifyAddress(string address)
        {
            string[] addresArray = address.Split('.');

            // "1.2.3" splits into three parts and "1.2.3.4.5" into five, so both return false
            // here.
            if (addresArray.Length == 4)
            {
                // Any part that is not numeric, such as "a" or an empty part from "1..2.3", throws
                // FormatException and yields false; an overly long digit string yields false
                // through OverflowException.
                for (int i = 0; i <= 3; ++i)
                {
                    try
                    {
                        Convert.ToInt32(addresArray[i]);
                    }
                    catch (FormatException)
                    {
                        return false;
                    }
                    catch (OverflowException)
                    {
                        return false;
                    }
                }
                for (int i = 0; i <= 3; ++i)
                {
                    if (Convert.ToInt32(addresArray[i]) < 0 || Convert.ToInt32(addresArray[i]) > 255)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Handles Next for steps 1 to 3: each branch runs that step's validator and sets
        /// CurrentStepIndex directly according to the outcome.
        /// </summary>
        private void wizardControl1_NextButtonClick(object sender, EventArgs e)
        {
            if (wizardControl1.CurrentStepIndex == 1)
            {
                _validateStartStep.FilePath = txtFilePath.Text;
                _validateStep1 = new ValidateStep1(_validateStartStep);
                // A result other than "OK" is the message shown to the user; the else branch calls
                // ValidateStep a second time to get it.
                if (_validateStep1.ValidateStep(rbtIsSAP.Checked, rbtIsCypress.Checked) == "OK")
                {


                    // When the NPL file exists, the logs manager comes from that file and the
                    // index is set to 2; otherwise it is set to 1 and no logs manager is made
                    // here.
                    if (_validateStep1.ExistFileNpl())
                    {
                        _logMgr = new LogsManager(_validateStep1.NplFullPath);
                        wizardControl1.CurrentStepIndex = 2;
                        // If the step-three validator cannot be built, the index goes back to 0
                        // and the exception message is shown as is.
                        try { _validateStep3 = new ValidateStep3(_logMgr, _validateStartStep, this, _validateStep1.ERPType); }
                        catch (Exception ex)
                        {
                            wizardControl1.CurrentStepIndex = 0;
                            MessageBox.Show(ex.Message, "ERP Importer Wizard", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        LoadLstPrintersStep3();

                    }
                    else
                        wizardControl1.CurrentStepIndex = 1;

                }
                else
                {
                    MessageBox.Show(_validateStep1.ValidateStep(rbtIsSAP.Checked, rbtIsCypress.Checked), "ERP Importer Wizard", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    wizardControl1.CurrentStepIndex = 0;
                    return;
                }


            }
            else if (wizardControl1.CurrentStepIndex == 2)
            {
                // The step-two validator needs the ERP type from step 1, so step 1 must have
                // passed Next before this branch runs.
                _validateStep2 = new ValidateStep2(txtERPServerName.Text, txtERPServerIP.Text, txtERPServerMask.Text, _validateStep1.ERPType);
                if (_validateStep2.ValidateStep() == "OK")
                {
                    wizardControl1.CurrentStepIndex = 2;
                    _logMgr = _validateStep2.LogMgr;
                    try { _validateStep3 = new ValidateStep3(_logMgr, _validateStartStep, this, _validateStep1.ERPType); }
                    catch (Exception ex)
                    {
                        wizardControl1.CurrentStepIndex = 0;
                        // Here the exception message is treated as a resource key and looked up
                        // before it is shown.
                        MessageBox.Show(ResourceHelper.GetString(ex.Message), "ERP Importer Wizard", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    LoadLstPrintersStep3();

                }
                else
                {
                    MessageBox.Show(_validateStep2.ValidateStep(), "ERP Importer Wizard", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    wizardControl1.CurrentStepIndex = 1;
                    return;
                }


            }

            else if (wizardControl1.CurrentStepIndex == 3)
            {
                // The printer step passes only when its validator returns "OK"; otherwise the
                // returned text is shown and the index is set to 2.
                if (_validateStep3.ValidateStep() == "OK")
                    wizardControl1.CurrentStepIndex = 3;
                else
                {
                    MessageBox.Show(_validateStep3.ValidateStep(), "ERP Importer Wizard", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    wizardControl1.CurrentStepIndex = 2;
                }

            }



        }

        /// <summary>
        /// Runs set-up work each time certain steps are entered; indices 0 and 2 need no work here.
        /// </summary>
        private void wizardControl1_CurrentStepIndexChanged(object sender, EventArgs e)
        {
            switch (wizardControl1.CurrentStepIndex)
            {
                case 1:
                    // A fresh validator is made each time step 1 is entered, so values from a
                    // previous visit are not kept.
                    _validateStartStep = new ValidateStartStep();
                    if (_validateStartStep.ValidateStep() != "OK")
                    {
                        // On failure the wizard returns to the start step before the message is
                        // shown; the message comes from a second ValidateStep call.
                        wizardControl1.CurrentStepIndex = 0;
                        MessageBox.Show(_validateStartStep.ValidateStep(), "ERP Importer Wizard", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    if (_validateStartStep.FilePath != string.Empty)
                        txtFilePath.Text = _validateStartStep.FilePath;

                    // When exactly one ERP type is enabled, its radio button is checked and the
                    // other is disabled and cleared; when both or neither are enabled the radios
                    // are left as they were.
                    if (_validateStartStep.SAPEnabled && !_validateStartStep.CypressEnabled)
                    {
                        rbtIsSAP.Enabled = true;
                        rbtIsSAP.Checked = true;
                        rbtIsCypress.Enabled = false;
                        rbtIsCypress.Checked = false;
                    }
                    else if (!_validateStartStep.SAPEnabled && _validateStartStep.CypressEnabled)
                    {
                        rbtIsSAP.Enabled = false;
                        rbtIsSAP.Checked = false;
                        rbtIsCypress.Enabled = true;
                        rbtIsCypress.Checked = true;
                    }

                    break;



                case 3:
                    // Back is disabled from the printer step onward, so earlier steps are not
                    // revisited once printers are loaded.
                    wizardControl1.BackButtonEnabled = false;
                    break;

                case 4:
                    wizardControl1.BackButtonEnabled = false;
                    // The finish validator takes the start, step-three and logs objects built
                    // earlier, so all of them must already exist.
                    _validateFinishStep = new ValidateFinishStep(this, _validateStartStep, _validateStep3, _logMgr);
                    if (_validateFinishStep.LoadListActions() == "OK")
                    {
                        _validateFinishStep.StartIntegration(_validateStep1.ERPType);
                        // Blocks the UI thread for one second before the action is marked as
                        // succeeded.
                        System.Threading.Thread.Sleep(1000);
                        // Action "1" is the grid entry this step updates, marked Success here or
                        // Error with the details text in the else branch.
                        nddWizardControl1.UpdateAction("1", Action.actionStatusEnum.Success, ResourceHelper.GetString("Sucess"), "");
                        wizardControl1.CancelButtonEnabled = false;
                        wizardControl1.NextButtonEnabled = true;
                    }
                    else
                        nddWizardControl1.UpdateAction("1", Action.actionStatusEnum.Error, "Falha no Processo", _validateFinishStep.LoadListActions());
                    break;
            }

        }



        private void BaseWizardForm_Load(object sender, EventArgs e)
        {
            LoadResourcesHelper();

        }

        private void wizardControl1_CancelButtonClick(object sender, EventArgs e)
        {

            if (AskToClose())
                Close();
        }

        private void btnFindFile_Click(object sender, EventArgs e)
        {
            FindFile();
        }

        /// <summary>
        /// Lets the step-three validator edit the server data, then re-enables the update button.
        /// </summary>
        private void btnDataServer_Click(object sender, EventArgs e)
        {
            _validateStep3.EditDataServer();
            btnUpdatePrinter.Enabled = true;
        }

        /// <summary>
        /// Raised for both printer-type radios; local clears and disables the address box, network
        /// enables it.
        /// </summary>
        private void rbSelectTypePrinter_CheckedChanged(object sender, EventArgs e)
        {
            btnUpdatePrinter.Enabled = true;
            if (rbLocal.Checked)
            {
                txtIp.Clear();
                txtIp.Enabled = false;
            }
            else if (rbNetwork.Checked)
                txtIp.Enabled = true;
        }

        private void lstPrinters_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnUpdatePrinter.Enabled = true;
            LoadTxtBoxesStep3();

        }

        /// <summary>
        /// Checks driver name, network flag and address before updating; on success the button is
        /// disabled until another edit turns it back on.
        /// </summary>
        private void btnUpdatePrinter_Click(object sender, EventArgs e)
        {
            string result = _validateStep3.ValidateBeforeUpdate(txtDriverName.Text, rbNetwork.Checked, txtIp.Text);
            if (result != "OK")
            {
                btnUpdatePrinter.Enabled = true;
                MessageBox.Show(result, "ERP Importer Wizard", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                btnUpdatePrinter.Enabled = false;
                _validateStep3.UpdatePrinter();
            }
        }

        private void wizardControl1_FinishButtonClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// When the user leaves the IP box with a valid address and an empty mask, a classful
        /// default mask is filled in; a mask that was already typed is kept.
        /// </summary>
        private void txtERPServerIP_Leave(object sender, EventArgs e)
        {
            if (VerifyAddress(txtERPServerIP.Text) && txtERPServerMask.Text == "")
            {
                // Convert.ToByte cannot overflow here because VerifyAddress already limited each
                // part to 0..255.
                byte firstByte = Convert.ToByte(txtERPServerIP.Text.Split('.')[0]);
                if (firstByte <= 127)
                    txtERPServerMask.Text = "255.0.0.0";
                else if (firstByte >= 128 && firstByte <= 191)
                    txtERPServerMask.Text = "255.255.0.0";
                else if (firstByte >= 192 && firstByte <= 223)
                    txtERPServerMask.Text = "255.255.255.0";
                else
                    txtERPServerMask.Text = "255.255.255.255";
            }


        }

        /// <summary>
        /// Any change to the address marks the printer data as editable again by enabling the
        /// update button.
        /// </summary>
        private void txtIp_TextChanged(object sender, EventArgs e)
        {
            btnUpdatePrinter.Enabled = true;
        }

        private void txtDriverName_TextChanged(object sender, EventArgs e)
        {
            btnUpdatePrinter.Enabled = true;
        }

        /// <summary>
        /// Both ERP radios share this handler; the field is reset first, so it stays empty when
        /// neither radio is checked.
        /// </summary>
        private void rbtERPType_CheckedChanged(object sender, EventArgs e)
        {
            _erpType = string.Empty;

            if (rbtIsSAP.Checked)
                _erpType = "SAP";

            else if (rbtIsCypress.Checked)
                _erpType = "Cypress";
        }



    }
}
