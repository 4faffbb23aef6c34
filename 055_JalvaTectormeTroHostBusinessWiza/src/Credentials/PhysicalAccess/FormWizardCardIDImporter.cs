/*
 * Imports physical access cards from a file or from a directory, chosen on a source page that
 * starts from the saved choice. Page 3 requires the logon, domain and card ID columns. Page 4
 * requires the server, the user and the card attribute name. On finish, RunImport gets one
 * callback that saves the choices and another that builds the matching CardIDProcess. The saved
 * choices are the settings for either source, plus a copy of the file and an XML column map for a
 * file import.
 */
using System;
using System.Windows.Forms;
using System.Xml.Linq;
using JalvaTec.Core.Components.UI.WizardControl;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.SendFile.Files;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.Credentials.PhysicalAccess
{
    /// <summary>
    /// Wizard that imports the users' physical access cards, from a .csv or .txt file or from the
    /// directory (Active Directory or OpenLDAP), with <see cref="CardIDProcess"/>, and sends them.
    /// The choices are kept where the scheduled run reads them: the physical access settings, and
    /// for a file the column mapper (CardsIDSyncMapper.xml) and the file itself
    /// (UsersCardsImported.csv) in the work folder's Importer\PhysicalAccess.
    /// </summary>
    public class FormWizardCardIDImporter : ImporterWizardForm
    {
        /// <summary>
        /// Holds the copied file and the column map, and is the folder a file-based CardIDProcess
        /// is built on.
        /// </summary>
        private readonly string _physicalAccessFolder = Settings.WorkFolder + @"\Importer\PhysicalAccess";
        private readonly ComboBox cboLogon, cboDomain, cboCardID, cboFullName, cboEmail, cboCardType, cboExpiration;
        private readonly DirectoryFields _directory;
        private readonly TextBox txtCardAttribute;
        private readonly ScheduleFields _schedule;

        public FormWizardCardIDImporter()
            : base("CardIDImporterWizard", "WelcomeCardIDImporterWizard", "WizardCardIDImporter")
        {
            // The source page comes before the file pages, so the columns page is index 3 here and
            // the directory page is index 4.
            AddSourcePage(PhysicalAccessSettings.IsFromFile);

            IntermediateStep columns = AddFilePages("SelectFileCardsID", out _);
            cboLogon = AddColumn(columns, "LogonName");
            cboDomain = AddColumn(columns, "DomainName");
            cboCardID = AddColumn(columns, "CardID");
            cboFullName = AddOptionalColumn(columns, "FullName");
            cboEmail = AddOptionalColumn(columns, "Email");
            cboCardType = AddOptionalColumn(columns, "CardType");
            cboExpiration = AddOptionalColumn(columns, "ExpirationDays");

            _directory = AddDirectoryPage();
            // The card attribute field sits on the directory page and is saved as AdCardID.
            txtCardAttribute = AddText(_directory.Page, "CardIDProperty");

            _schedule = AddSchedulePage();

            // The directory fields, card attribute and schedule start from the saved physical
            // access settings.
            _directory.Set(PhysicalAccessSettings.AdAccessProvider, PhysicalAccessSettings.AdServerAddress, PhysicalAccessSettings.AdDomain,
                PhysicalAccessSettings.BaseDN, PhysicalAccessSettings.AdLoggon, PhysicalAccessSettings.AdPassword);
            txtCardAttribute.Text = PhysicalAccessSettings.AdCardID;
            _schedule.Set(PhysicalAccessSettings.IntervalType.ToString(), PhysicalAccessSettings.Day, PhysicalAccessSettings.Hour);

            LoadPages();
        }

        protected override bool LeavePage(int pageIndex)
        {
            switch (pageIndex)
            {
                case 3:
                    // Only the three required columns must be chosen; the optional ones may stay
                    // unselected.
                    return WarnUnless(cboLogon.SelectedIndex >= 0 && cboDomain.SelectedIndex >= 0 && cboCardID.SelectedIndex >= 0,
                        Core.Globalization.ResourceHelper.GetString("YouSelectColunmsForMaperFields"));
                case 4:
                    // The domain, base DN and password may be empty; the server, user and card
                    // attribute may not.
                    return WarnUnless(_directory.ServerValue.Length > 0 && _directory.UserValue.Length > 0 && txtCardAttribute.Text.Trim().Length > 0,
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
            bool validFirstLine = chkFirstLine.Checked;
            int logon = ColumnOf(cboLogon, false), domain = ColumnOf(cboDomain, false), cardID = ColumnOf(cboCardID, false);
            int fullName = ColumnOf(cboFullName, true), email = ColumnOf(cboEmail, true);
            int cardType = ColumnOf(cboCardType, true), expiration = ColumnOf(cboExpiration, true);
            int provider = _directory.ProviderValue;

            // The first callback saves the settings. The second builds a CardIDProcess on the
            // physical access folder with Permanent access for a file import, or the parameterless
            // one for a directory import.
            RunImport(_schedule.IsToExecute,
                () =>
                {
                    PhysicalAccessSettings.IsFromFile = fromFile;
                    PhysicalAccessSettings.IntervalType = (PhysicalAccessSettings.Type)Enum.Parse(typeof(PhysicalAccessSettings.Type), interval);
                    PhysicalAccessSettings.Day = day;
                    PhysicalAccessSettings.Hour = hour;
                    PhysicalAccessSettings.LastExecution = DateTime.MinValue;
                    // A file import leaves the directory settings as they were, and a directory
                    // import leaves the saved column map and file as they were.
                    if (fromFile)
                    {
                        // The import reads the file under this name in the physical access folder.
                        KeepFile(filePath, _physicalAccessFolder, "UsersCardsImported.csv");
                        // The map holds the header flag and the column indexes, for example
                        // <LogonColumn>0</LogonColumn>, with the bools written as true or false;
                        // Save replaces any map already at that path.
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
                        // Only the directory branch stores the provider and connection values, and
                        // it stores the card attribute trimmed.
                        PhysicalAccessSettings.AdAccessProvider = provider;
                        PhysicalAccessSettings.AdServerAddress = _directory.ServerValue;
                        PhysicalAccessSettings.AdDomain = _directory.DomainValue;
                        PhysicalAccessSettings.BaseDN = _directory.BaseDNValue;
                        PhysicalAccessSettings.AdLoggon = _directory.UserValue;
                        PhysicalAccessSettings.AdPassword = _directory.PasswordValue;
                        PhysicalAccessSettings.AdCardID = txtCardAttribute.Text.Trim();
                    }
                },
                () => fromFile
                    ? new CardIDProcess(_physicalAccessFolder, validFirstLine, logon, domain, fullName, email, cardID, cardType, expiration,
                        Common.Metadata.CredentialsImporter.PhysicalAccessType.Permanent, null, 0)
                    : new CardIDProcess(),
                FileTypes.Credential);
        }
    }
}
