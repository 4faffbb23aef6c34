using System;
using System.Windows.Forms;
using System.Xml.Linq;
using JalvaTec.Core.Components.UI.WizardControl;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.SendFile;
using JalvaTec.tormeTro.Host.Business.SendFile.Files;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.Credentials.PhysicalAccess
{
    /// <summary>
    /// Wizard that imports the users' physical access cards, from a .csv or .txt file or from the
    /// directory (Active Directory or OpenLDAP), with <see cref="CardIDProcess"/>, and sends them.
    /// The choices are kept where the scheduled run reads them: the physical access settings, and
    /// for a file the column mapper (CardsIDSyncMapper.xml) and the file itself
    /// (UsersCardsImported.csv) in the work folder's Importer\physicalAccess.
    /// </summary>
    public class FormWizardCardIDImporter : ImporterWizardForm
    {
        private static readonly int[] Providers =
        {
            (int)UserImporterSettings.ActiveDirectoryAccessProvider.ActiveDirectoryFrameworkAccess,
            (int)UserImporterSettings.ActiveDirectoryAccessProvider.OpenLDAPProtocolAccess
        };

        private readonly string _physicalAccessFolder = Settings.WorkFolder + @"\Importer\physicalAccess";
        private readonly RadioButton[] rbSource;
        private readonly TextBox txtFilePath;
        private readonly CheckBox chkFirstLine;
        private readonly DataGridView grdFile;
        private readonly ComboBox cboLogon, cboDomain, cboCardID, cboFullName, cboEmail, cboCardType, cboExpiration;
        private readonly ComboBox cboProvider;
        private readonly TextBox txtServer, txtDomain, txtBaseDN, txtUser, txtPassword, txtCardAttribute;
        private readonly ScheduleFields _schedule;
        private UsersImporter.IntermediateStep1 _intermediateStep1;
        private UsersImporter.IntermediateStep2 _fileStep;

        public FormWizardCardIDImporter()
            : base("CardIDImporterWizard", "WelcomeCardIDImporterWizard", "WizardCardIDImporter")
        {
            IntermediateStep source = AddPage("ImportSource", "SelectImportSource");
            rbSource = AddOptions(source, "FromFile", "FromDomainController");

            IntermediateStep file = AddPage("SelectionTheFile", "SelectFileCardsID");
            txtFilePath = AddFile(file, "File");

            IntermediateStep columns = AddPage("MapFields", "SelectColumnsForMapperFields");
            chkFirstLine = AddCheck(columns, "FirstLineContainsColumnNames");
            grdFile = AddPreview(columns);
            cboLogon = AddCombo(columns, "LogonName");
            cboDomain = AddCombo(columns, "DomainName");
            cboCardID = AddCombo(columns, "CardID");
            cboFullName = AddCombo(columns, "FullName");
            cboEmail = AddCombo(columns, "Email");
            cboCardType = AddCombo(columns, "CardType");
            cboExpiration = AddCombo(columns, "ExpirationDays");
            chkFirstLine.CheckedChanged += (sender, e) => LoadFile();

            IntermediateStep directory = AddPage("DomainController", "InformDomainControllerData");
            cboProvider = AddCombo(directory, "AccessProvider", "Active Directory", "OpenLDAP");
            txtServer = AddText(directory, "ServerAddress");
            txtDomain = AddText(directory, "Domain");
            txtBaseDN = AddText(directory, "BaseDN");
            txtUser = AddText(directory, "User");
            txtPassword = AddPassword(directory, "Password");
            txtCardAttribute = AddText(directory, "CardIDProperty");

            IntermediateStep schedule = AddPage("Schedule", "ConfigureImportSchedule");
            _schedule = AddSchedule(schedule);

            rbSource[1].Checked = !PhysicalAccessSettings.IsFromFile;
            cboProvider.SelectedIndex = Math.Max(Array.IndexOf(Providers, PhysicalAccessSettings.AdAccessProvider), 0);
            txtServer.Text = PhysicalAccessSettings.AdServerAddress;
            txtDomain.Text = PhysicalAccessSettings.AdDomain;
            txtBaseDN.Text = PhysicalAccessSettings.BaseDN;
            txtUser.Text = PhysicalAccessSettings.AdLoggon;
            txtPassword.Text = PhysicalAccessSettings.AdPassword;
            txtCardAttribute.Text = PhysicalAccessSettings.AdCardID;
            _schedule.Set(PhysicalAccessSettings.IntervalType.ToString(), PhysicalAccessSettings.Day, PhysicalAccessSettings.Hour);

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
                    if (cboLogon.SelectedIndex < 0 || cboDomain.SelectedIndex < 0 || cboCardID.SelectedIndex < 0)
                    {
                        ShowWarning(Core.Globalization.ResourceHelper.GetString("YouSelectColunmsForMaperFields"));
                        return false;
                    }
                    return true;
                case 4:
                    if (txtServer.Text.Trim().Length == 0 || txtUser.Text.Trim().Length == 0 || txtCardAttribute.Text.Trim().Length == 0)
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
            FillColumns(_fileStep.DataFile, false, cboLogon, cboDomain, cboCardID);
            FillColumns(_fileStep.DataFile, true, cboFullName, cboEmail, cboCardType, cboExpiration);
        }

        protected override void StartImport()
        {
            bool fromFile = FromFile;
            string interval = _schedule.IntervalName;
            int day = _schedule.DayValue;
            DateTime hour = _schedule.HourValue;
            bool execute = _schedule.IsToExecute;
            string filePath = fromFile ? _intermediateStep1.FilePath : null;
            bool validFirstLine = chkFirstLine.Checked;
            int logon = ColumnOf(cboLogon, false), domain = ColumnOf(cboDomain, false), cardID = ColumnOf(cboCardID, false);
            int fullName = ColumnOf(cboFullName, true), email = ColumnOf(cboEmail, true);
            int cardType = ColumnOf(cboCardType, true), expiration = ColumnOf(cboExpiration, true);
            int provider = Providers[cboProvider.SelectedIndex];

            RunActions(new[] { "SaveSettings", "ImportData", "SendFiles" },
                () =>
                {
                    PhysicalAccessSettings.IsFromFile = fromFile;
                    PhysicalAccessSettings.IntervalType = (PhysicalAccessSettings.Type)Enum.Parse(typeof(PhysicalAccessSettings.Type), interval);
                    PhysicalAccessSettings.Day = day;
                    PhysicalAccessSettings.Hour = hour;
                    PhysicalAccessSettings.LastExecution = DateTime.MinValue;
                    if (fromFile)
                    {
                        // The import reads the file under this name in the physical access folder.
                        KeepFile(filePath, _physicalAccessFolder, "UsersCardsImported.csv");
                        new XElement("XMLSync",
                            new XAttribute("Name", "CardsIDSyncMapper"),
                            new XElement("ValidFirstLine", validFirstLine),
                            new XElement("Fields",
                                new XElement("LogonColumn", logon),
                                new XElement("DomainCadColumn", domain),
                                new XElement("CardIDColumn", cardID),
                                new XElement("FullColumn", fullName),
                                new XElement("EmailColumn", email),
                                new XElement("CardTypeColumn", cardType),
                                new XElement("ExpirationDateColumn", expiration)))
                            .Save(_physicalAccessFolder + @"\CardsIDSyncMapper.xml");
                    }
                    else
                    {
                        PhysicalAccessSettings.AdAccessProvider = provider;
                        PhysicalAccessSettings.AdServerAddress = txtServer.Text.Trim();
                        PhysicalAccessSettings.AdDomain = txtDomain.Text.Trim();
                        PhysicalAccessSettings.BaseDN = txtBaseDN.Text.Trim();
                        PhysicalAccessSettings.AdLoggon = txtUser.Text.Trim();
                        PhysicalAccessSettings.AdPassword = txtPassword.Text;
                        PhysicalAccessSettings.AdCardID = txtCardAttribute.Text.Trim();
                    }
                },
                () =>
                {
                    if (execute)
                    {
                        CardIDProcess process = fromFile
                            ? new CardIDProcess(_physicalAccessFolder, validFirstLine, logon, domain, fullName, email, cardID, cardType, expiration,
                                Common.Metadata.CredentialsImporter.PhysicalAccessType.Permanent, null, 0)
                            : new CardIDProcess();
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
