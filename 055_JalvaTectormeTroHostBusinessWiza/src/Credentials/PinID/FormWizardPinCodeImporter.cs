using System;
using System.Windows.Forms;
using JalvaTec.Core.Components.UI.WizardControl;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.SendFile;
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
        private static readonly int[] Providers =
        {
            (int)UserImporterSettings.ActiveDirectoryAccessProvider.ActiveDirectoryFrameworkAccess,
            (int)UserImporterSettings.ActiveDirectoryAccessProvider.OpenLDAPProtocolAccess
        };

        private readonly string _pinCodesFolder = Settings.WorkFolder + @"\Importer\PINCodes";
        private readonly RadioButton[] rbSource;
        private readonly TextBox txtFilePath;
        private readonly CheckBox chkFirstLine;
        private readonly DataGridView grdFile;
        private readonly ComboBox cboDomain, cboLogon, cboPinCode, cboSecurePinCode;
        private readonly ComboBox cboProvider;
        private readonly TextBox txtServer, txtDomain, txtBaseDN, txtUser, txtPassword, txtPinAttribute, txtSecurePinAttribute;
        private readonly CheckBox chkSecurePin;
        private readonly ScheduleFields _schedule;
        private UsersImporter.IntermediateStep1 _intermediateStep1;
        private UsersImporter.IntermediateStep2 _fileStep;

        public FormWizardPinCodeImporter()
            : base("PinCodeImporterWizard", "WelcomePinCodeImporterWizard", "WizardPinCodeImporter")
        {
            IntermediateStep source = AddPage("ImportSource", "SelectImportSource");
            rbSource = AddOptions(source, "FromFile", "FromDomainController");

            IntermediateStep file = AddPage("SelectionTheFile", "SelectFilePinCodes");
            txtFilePath = AddFile(file, "File");

            IntermediateStep columns = AddPage("MapFields", "SelectColumnsForMapperFields");
            chkFirstLine = AddCheck(columns, "FirstLineContainsColumnNames");
            grdFile = AddPreview(columns);
            cboDomain = AddCombo(columns, "DomainName");
            cboLogon = AddCombo(columns, "LogonName");
            cboPinCode = AddCombo(columns, "PinCode");
            cboSecurePinCode = AddCombo(columns, "SecurePinCode");
            chkFirstLine.CheckedChanged += (sender, e) => LoadFile();

            IntermediateStep directory = AddPage("DomainController", "InformDomainControllerData");
            cboProvider = AddCombo(directory, "AccessProvider", "Active Directory", "OpenLDAP");
            txtServer = AddText(directory, "ServerAddress");
            txtDomain = AddText(directory, "Domain");
            txtBaseDN = AddText(directory, "BaseDN");
            txtUser = AddText(directory, "User");
            txtPassword = AddPassword(directory, "Password");
            txtPinAttribute = AddText(directory, "PinCodeProperty");
            chkSecurePin = AddCheck(directory, "UseSecurePinCode");
            txtSecurePinAttribute = AddText(directory, "SecurePinCodeProperty");

            IntermediateStep schedule = AddPage("Schedule", "ConfigureImportSchedule");
            _schedule = AddSchedule(schedule);

            rbSource[1].Checked = !CodePINImporterSettings.PinIsFromFile;
            chkFirstLine.Checked = CodePINImporterSettings.FirstColumnIsName;
            cboProvider.SelectedIndex = Math.Max(Array.IndexOf(Providers, CodePINImporterSettings.PinAccessProviderAD), 0);
            txtServer.Text = CodePINImporterSettings.PinServerAddressAD;
            txtDomain.Text = CodePINImporterSettings.PinDomainAD;
            txtBaseDN.Text = CodePINImporterSettings.PinBaseDN;
            txtUser.Text = CodePINImporterSettings.PinLogonAD;
            txtPassword.Text = CodePINImporterSettings.PinPassAD;
            txtPinAttribute.Text = CodePINImporterSettings.PinPhysicalIdentifierAD;
            chkSecurePin.Checked = CodePINImporterSettings.PinUseSafePinAD;
            txtSecurePinAttribute.Text = CodePINImporterSettings.PinSafePhysicalIdentifierAD;
            _schedule.Set(CodePINImporterSettings.IntervalType.ToString(), CodePINImporterSettings.Day, CodePINImporterSettings.Hour);

            LoadPages();
        }

        private bool FromFile
        {
            get { return rbSource[0].Checked; }
        }

        protected override int NextPage(int pageIndex)
        {
            // The file pages (2, 3) and the directory page (4) exclude each other.
            if (pageIndex == 1 && !FromFile)
            {
                return 4;
            }
            return pageIndex == 3 ? 5 : pageIndex + 1;
        }

        protected override bool LeavePage(int pageIndex)
        {
            switch (pageIndex)
            {
                case 2:
                    _intermediateStep1 = new UsersImporter.IntermediateStep1(txtFilePath.Text);
                    if (!_intermediateStep1.ValidateStep())
                    {
                        ShowWarning(_intermediateStep1.MsgError);
                        return false;
                    }
                    return true;
                case 3:
                    if (cboDomain.SelectedIndex < 0 || cboLogon.SelectedIndex < 0 || cboPinCode.SelectedIndex < 0)
                    {
                        ShowWarning(Core.Globalization.ResourceHelper.GetString("YouSelectColunmsForMaperFields"));
                        return false;
                    }
                    return true;
                case 4:
                    if (txtServer.Text.Trim().Length == 0 || txtUser.Text.Trim().Length == 0 || txtPinAttribute.Text.Trim().Length == 0)
                    {
                        ShowWarning(Core.Globalization.ResourceHelper.GetString("InvalitedValuesPleaseTypeFieldsCorrects"));
                        return false;
                    }
                    return true;
            }
            return true;
        }

        protected override void EnterPage(int pageIndex)
        {
            if (pageIndex == 3)
            {
                _fileStep = new UsersImporter.IntermediateStep2(null, _intermediateStep1);
                LoadFile();
            }
        }

        private void LoadFile()
        {
            if (_fileStep == null)
            {
                return;
            }
            if (!_fileStep.InitializeStep(chkFirstLine.Checked))
            {
                ShowWarning(_fileStep.MsgError);
                return;
            }
            grdFile.DataSource = _fileStep.DataFile;
            FillColumns(_fileStep.DataFile, false, cboDomain, cboLogon, cboPinCode);
            FillColumns(_fileStep.DataFile, true, cboSecurePinCode);
        }

        protected override void StartImport()
        {
            bool fromFile = FromFile;
            string interval = _schedule.IntervalName;
            int day = _schedule.DayValue;
            DateTime hour = _schedule.HourValue;
            bool execute = _schedule.IsToExecute;
            string filePath = fromFile ? _intermediateStep1.FilePath : null;
            bool firstLine = chkFirstLine.Checked;
            int domain = ColumnOf(cboDomain, false), logon = ColumnOf(cboLogon, false), pinCode = ColumnOf(cboPinCode, false);
            int securePinCode = ColumnOf(cboSecurePinCode, true);
            int provider = Providers[cboProvider.SelectedIndex];

            RunActions(new[] { "SaveSettings", "ImportData", "SendFiles" },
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
                        if (interval != "None")
                        {
                            KeepFile(filePath, _pinCodesFolder);
                        }
                        return;
                    }
                    CodePINImporterSettings.PinAccessProviderAD = provider;
                    CodePINImporterSettings.PinServerAddressAD = txtServer.Text.Trim();
                    CodePINImporterSettings.PinDomainAD = txtDomain.Text.Trim();
                    CodePINImporterSettings.PinBaseDN = txtBaseDN.Text.Trim();
                    CodePINImporterSettings.PinLogonAD = txtUser.Text.Trim();
                    CodePINImporterSettings.PinPassAD = txtPassword.Text;
                    CodePINImporterSettings.PinPhysicalIdentifierAD = txtPinAttribute.Text.Trim();
                    CodePINImporterSettings.PinUseSafePinAD = chkSecurePin.Checked;
                    CodePINImporterSettings.PinSafePhysicalIdentifierAD = txtSecurePinAttribute.Text.Trim();
                },
                () =>
                {
                    if (execute)
                    {
                        PinCodeProccess process = fromFile
                            ? new PinCodeProccess(filePath, firstLine, domain, logon, pinCode, securePinCode)
                            : new PinCodeProccess();
                        process.Execute();
                        process.SaveLastExecutedScheduling();
                    }
                },
                () =>
                {
                    if (execute)
                    {
                        SenderWay.CreateSenderWay(ObjectToSend.CreateObjectToSend(FileTypes.Credential, false)).Send(true, 1);
                    }
                });
        }
    }
}
