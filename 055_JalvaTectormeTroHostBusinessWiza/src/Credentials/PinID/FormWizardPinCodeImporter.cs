/*
 * Imports PIN codes from a file or a directory, chosen on a source page that starts from the saved
 * choice. The header checkbox, directory fields, secure PIN options and schedule also start from
 * the PIN importer settings. Page 3 needs the domain, logon and PIN columns, and page 4 needs the
 * server, the user and the PIN attribute. On finish, RunImport gets a callback that saves the
 * choices to those settings. It also gets one that builds PinCodeProccess, on the chosen file path
 * or with no arguments for the directory.
 */
using System;
using System.Windows.Forms;
using JalvaTec.Core.Components.UI.WizardControl;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.SendFile.Files;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.Credentials.PinID
{
    /// <summary>
    /// Wizard that imports the users' PIN codes, from a .csv or .txt file or from the directory
    /// (Active Directory or OpenLDAP), with <see cref="PinCodeProccess"/>, and sends them. The
    /// choices are kept where the scheduled run reads them: the PIN importer settings and, for a
    /// scheduled file import, the file in the work folder's Importer\PINCodes.
    /// </summary>
    public class FormWizardPinCodeImporter : ImporterWizardForm
    {
        /// <summary>
        /// A scheduled file import copies its file into this folder; the process itself is always
        /// given the chosen file path.
        /// </summary>
        private readonly string _pinCodesFolder = Settings.WorkFolder + @"\Importer\PINCodes";
        private readonly ComboBox cboDomain, cboLogon, cboPinCode, cboSecurePinCode;
        private readonly DirectoryFields _directory;
        private readonly TextBox txtPinAttribute, txtSecurePinAttribute;
        private readonly CheckBox chkSecurePin;
        private readonly ScheduleFields _schedule;

        public FormWizardPinCodeImporter()
            : base("PinCodeImporterWizard", "WelcomePinCodeImporterWizard", "WizardPinCodeImporter")
        {
            AddSourcePage(CodePINImporterSettings.PinIsFromFile);

            IntermediateStep columns = AddFilePages("SelectFilePinCodes", out _);
            cboDomain = AddColumn(columns, "DomainName");
            cboLogon = AddColumn(columns, "LogonName");
            cboPinCode = AddColumn(columns, "PinCode");
            // Only the secure PIN column is optional.
            cboSecurePinCode = AddOptionalColumn(columns, "SecurePinCode");

            _directory = AddDirectoryPage();
            txtPinAttribute = AddText(_directory.Page, "PinCodeProperty");
            // The secure PIN choice and its attribute sit on the directory page; LeavePage checks
            // neither of them.
            chkSecurePin = AddCheck(_directory.Page, "UseSecurePinCode");
            txtSecurePinAttribute = AddText(_directory.Page, "SecurePinCodeProperty");

            _schedule = AddSchedulePage();

            // The header checkbox is restored here from FirstColumnIsName, which file imports
            // save.
            chkFirstLine.Checked = CodePINImporterSettings.FirstColumnIsName;
            _directory.Set(CodePINImporterSettings.PinAccessProviderAD, CodePINImporterSettings.PinServerAddressAD, CodePINImporterSettings.PinDomainAD,
                CodePINImporterSettings.PinBaseDN, CodePINImporterSettings.PinLogonAD, CodePINImporterSettings.PinPassAD);
            txtPinAttribute.Text = CodePINImporterSettings.PinPhysicalIdentifierAD;
            chkSecurePin.Checked = CodePINImporterSettings.PinUseSafePinAD;
            txtSecurePinAttribute.Text = CodePINImporterSettings.PinSafePhysicalIdentifierAD;
            _schedule.Set(CodePINImporterSettings.IntervalType.ToString(), CodePINImporterSettings.Day, CodePINImporterSettings.Hour);

            LoadPages();
        }

        protected override bool LeavePage(int pageIndex)
        {
            switch (pageIndex)
            {
                case 3:
                    return WarnUnless(cboDomain.SelectedIndex >= 0 && cboLogon.SelectedIndex >= 0 && cboPinCode.SelectedIndex >= 0,
                        Core.Globalization.ResourceHelper.GetString("YouSelectColunmsForMaperFields"));
                case 4:
                    // The domain, base DN, password and secure PIN fields may be empty; the
                    // server, user and PIN attribute may not.
                    return WarnUnless(_directory.ServerValue.Length > 0 && _directory.UserValue.Length > 0 && txtPinAttribute.Text.Trim().Length > 0,
                        Core.Globalization.ResourceHelper.GetString("InvalitedValuesPleaseTypeFieldsCorrects"));
            }
            return true;
        }

        protected override void StartImport()
        {
            // The source, schedule, file and column choices are read here, before RunImport is
            // called; the directory branch reads its fields inside the callback.
            bool fromFile = FromFile;
            string interval = _schedule.IntervalName;
            int day = _schedule.DayValue;
            DateTime hour = _schedule.HourValue;
            string filePath = fromFile ? FileStep1.FilePath : null;
            bool firstLine = chkFirstLine.Checked;
            int domain = ColumnOf(cboDomain, false), logon = ColumnOf(cboLogon, false), pinCode = ColumnOf(cboPinCode, false);
            int securePinCode = ColumnOf(cboSecurePinCode, true);
            int provider = _directory.ProviderValue;

            RunImport(_schedule.IsToExecute,
                () =>
                {
                    CodePINImporterSettings.PinIsFromFile = fromFile;
                    CodePINImporterSettings.IntervalType = (CodePINImporterSettings.Type)Enum.Parse(typeof(CodePINImporterSettings.Type), interval);
                    CodePINImporterSettings.Day = day;
                    CodePINImporterSettings.Hour = hour;
                    CodePINImporterSettings.LastExecution = DateTime.MinValue;
                    if (fromFile)
                    {
                        CodePINImporterSettings.FirstColumnIsName = firstLine;
                        CodePINImporterSettings.PinDomainColumn = domain;
                        CodePINImporterSettings.PinLogonColumn = logon;
                        CodePINImporterSettings.PinCodeColumn = pinCode;
                        CodePINImporterSettings.SecurityPinCodeColumn = securePinCode;
                        // The file is copied only when an interval is scheduled; with "None"
                        // nothing is kept, and the run uses filePath as chosen.
                        if (interval != "None")
                        {
                            KeepFile(filePath, _pinCodesFolder);
                        }
                        // Returning here leaves the directory settings as they were for a file
                        // import; the directory branch likewise leaves the column settings
                        // untouched.
                        return;
                    }
                    CodePINImporterSettings.PinAccessProviderAD = provider;
                    CodePINImporterSettings.PinServerAddressAD = _directory.ServerValue;
                    CodePINImporterSettings.PinDomainAD = _directory.DomainValue;
                    CodePINImporterSettings.PinBaseDN = _directory.BaseDNValue;
                    CodePINImporterSettings.PinLogonAD = _directory.UserValue;
                    CodePINImporterSettings.PinPassAD = _directory.PasswordValue;
                    // The attribute names are saved trimmed, and the secure PIN attribute is saved
                    // even when its box is unchecked.
                    CodePINImporterSettings.PinPhysicalIdentifierAD = txtPinAttribute.Text.Trim();
                    CodePINImporterSettings.PinUseSafePinAD = chkSecurePin.Checked;
                    CodePINImporterSettings.PinSafePhysicalIdentifierAD = txtSecurePinAttribute.Text.Trim();
                },
                () => fromFile
                    ? new PinCodeProccess(filePath, firstLine, domain, logon, pinCode, securePinCode)
                    : new PinCodeProccess(),
                FileTypes.Credential);
        }
    }
}
