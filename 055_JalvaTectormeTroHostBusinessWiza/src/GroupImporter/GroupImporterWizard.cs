using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JalvaTec.Core.Components.UI.WizardControl;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.SendFile;
using JalvaTec.tormeTro.Host.Business.SendFile.Files;
using Group = JalvaTec.tormeTro.Common.Metadata.UserImporter.Group;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.GroupImporter
{
    /// <summary>
    /// Wizard that imports user groups, from a .csv or .txt file or from the directory (its groups,
    /// or organizational units taken as groups), with <see cref="GroupProcess"/>, and sends them.
    /// The choices are kept where the scheduled run reads them: the groups importer settings, the
    /// file in the work folder's Importer\Groups, and for organizational units the chosen units
    /// (GruopList.dat) with their paths (PathsDictionary.dat).
    /// </summary>
    public class GroupImporterWizard : ImporterWizardForm
    {
        private static readonly int[] Providers =
        {
            (int)UserImporterSettings.ActiveDirectoryAccessProvider.ActiveDirectoryFrameworkAccess,
            (int)UserImporterSettings.ActiveDirectoryAccessProvider.OpenLDAPProtocolAccess
        };

        private readonly string _groupsFolder = Settings.WorkFolder + "\\Importer\\Groups";
        private readonly RadioButton[] rbSource;
        private readonly TextBox txtFilePath;
        private readonly CheckBox chkFirstLine, chkFileUsers;
        private readonly DataGridView grdFile;
        private readonly ComboBox cboGroup, cboLogin, cboDomain, cboFullName, cboEmail;
        private readonly ComboBox cboProvider;
        private readonly CheckBox chkADGroups, chkEmptyGroups, chkOUs, chkDirectoryUsers;
        private readonly TextBox txtServer, txtDomain, txtBaseDN, txtUser, txtPassword, txtOUs;
        private readonly ScheduleFields _schedule;
        private UsersImporter.IntermediateStep1 _intermediateStep1;
        private UsersImporter.IntermediateStep2 _fileStep;

        public GroupImporterWizard()
            : base("GroupImporterWizard", "WelcomeGroupImporterWizard", "WizardGroupImporter")
        {
            IntermediateStep source = AddPage("ImportSource", "SelectImportSource");
            rbSource = AddOptions(source, "FromFile", "FromDomainController");

            IntermediateStep file = AddPage("SelectionTheFile", "SelectFileGroups");
            txtFilePath = AddFile(file, "File");

            IntermediateStep columns = AddPage("MapFields", "SelectColumnsForMapperFields");
            chkFirstLine = AddCheck(columns, "FirstLineContainsColumnNames");
            grdFile = AddPreview(columns);
            cboGroup = AddCombo(columns, "TablePropertyGroupName");
            cboLogin = AddCombo(columns, "LogonName");
            cboDomain = AddCombo(columns, "DomainName");
            cboFullName = AddCombo(columns, "FullName");
            cboEmail = AddCombo(columns, "Email");
            chkFileUsers = AddCheck(columns, "ImportUsers");
            chkFirstLine.CheckedChanged += (sender, e) => LoadFile();

            IntermediateStep directory = AddPage("DomainController", "InformDomainControllerData");
            cboProvider = AddCombo(directory, "AccessProvider", "Active Directory", "OpenLDAP");
            txtServer = AddText(directory, "ServerAddress");
            txtDomain = AddText(directory, "Domain");
            txtBaseDN = AddText(directory, "BaseDN");
            txtUser = AddText(directory, "User");
            txtPassword = AddPassword(directory, "Password");
            chkADGroups = AddCheck(directory, "ImportDomainGroups");
            chkEmptyGroups = AddCheck(directory, "IncludeEmptyGroups");
            chkOUs = AddCheck(directory, "ImportOUsAsGroups");
            txtOUs = AddField(directory, "OUs", new TextBox { Multiline = true, Height = 48, ScrollBars = ScrollBars.Vertical });
            chkDirectoryUsers = AddCheck(directory, "ImportUsers");

            IntermediateStep schedule = AddPage("Schedule", "ConfigureImportSchedule");
            _schedule = AddSchedule(schedule);

            rbSource[1].Checked = !GroupsImporterSettings.IsFromFile;
            chkFirstLine.Checked = GroupsImporterSettings.GroupFirstColumnIsName;
            chkFileUsers.Checked = GroupsImporterSettings.IsToImporterUsers;
            cboProvider.SelectedIndex = Math.Max(Array.IndexOf(Providers, GroupsImporterSettings.AdAccessProvider), 0);
            txtServer.Text = GroupsImporterSettings.AdServerAddress;
            txtDomain.Text = GroupsImporterSettings.AdDomain;
            txtBaseDN.Text = GroupsImporterSettings.AdBaseDN;
            txtUser.Text = GroupsImporterSettings.AdUser;
            txtPassword.Text = GroupsImporterSettings.AdPass;
            chkADGroups.Checked = GroupsImporterSettings.IsToImportADGroups;
            chkEmptyGroups.Checked = GroupsImporterSettings.IsToIncludeEmptyGroups;
            chkOUs.Checked = GroupsImporterSettings.IsToImportOUs;
            chkDirectoryUsers.Checked = GroupsImporterSettings.AdGroupImportUsers;
            Dictionary<string, string> paths = ObjectExtension.FromBinaryToObject<Dictionary<string, string>>(_groupsFolder + "\\PathsDictionary.dat");
            txtOUs.Lines = paths.Values.ToArray();
            _schedule.Set(GroupsImporterSettings.IntervalType.ToString(), GroupsImporterSettings.Day, GroupsImporterSettings.Hour);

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
                    if (cboGroup.SelectedIndex < 0 || (chkFileUsers.Checked && (ColumnOf(cboLogin, true) < 0 || ColumnOf(cboDomain, true) < 0)))
                    {
                        ShowWarning(Core.Globalization.ResourceHelper.GetString("YouSelectColunmsForMaperFields"));
                        return false;
                    }
                    return true;
                case 4:
                    if (txtServer.Text.Trim().Length == 0 || (!chkADGroups.Checked && !chkOUs.Checked) || (chkOUs.Checked && OUs().Count == 0))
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
            FillColumns(_fileStep.DataFile, false, cboGroup);
            FillColumns(_fileStep.DataFile, true, cboLogin, cboDomain, cboFullName, cboEmail);
        }

        /// <summary>
        /// The chosen organizational units by group name (the value of their first RDN) with their
        /// paths: an LDAP URL for Active Directory, the DN for OpenLDAP.
        /// </summary>
        private Dictionary<string, string> OUs()
        {
            bool openLdap = cboProvider.SelectedIndex == 1;
            Dictionary<string, string> paths = new Dictionary<string, string>();
            foreach (string line in txtOUs.Lines.Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                string dn = line.StartsWith("LDAP://", StringComparison.OrdinalIgnoreCase) ? line.Substring(line.IndexOf('/', 7) + 1) : line;
                string firstRdn = dn.Split(',')[0];
                string name = firstRdn.Substring(firstRdn.IndexOf('=') + 1);
                paths[name] = openLdap ? dn : "LDAP://" + txtDomain.Text.Trim() + "/" + dn;
            }
            return paths;
        }

        protected override void StartImport()
        {
            bool fromFile = FromFile;
            string interval = _schedule.IntervalName;
            int day = _schedule.DayValue;
            DateTime hour = _schedule.HourValue;
            bool execute = _schedule.IsToExecute;
            string filePath = fromFile ? _intermediateStep1.FilePath : null;
            bool firstLine = chkFirstLine.Checked, fileUsers = chkFileUsers.Checked;
            int group = ColumnOf(cboGroup, false), login = ColumnOf(cboLogin, true), domain = ColumnOf(cboDomain, true);
            int fullName = ColumnOf(cboFullName, true), email = ColumnOf(cboEmail, true);
            int provider = Providers[cboProvider.SelectedIndex];
            Dictionary<string, string> ous = chkOUs.Checked ? OUs() : new Dictionary<string, string>();

            RunActions(new[] { "SaveSettings", "ImportData", "SendFiles" },
                () =>
                {
                    GroupsImporterSettings.IsFromFile = fromFile;
                    GroupsImporterSettings.IntervalType = (GroupsImporterSettings.Type)Enum.Parse(typeof(GroupsImporterSettings.Type), interval);
                    GroupsImporterSettings.Day = day;
                    GroupsImporterSettings.Hour = hour;
                    GroupsImporterSettings.LastExecution = DateTime.MinValue;
                    if (fromFile)
                    {
                        GroupsImporterSettings.GroupFirstColumnIsName = firstLine;
                        GroupsImporterSettings.GroupColumn = group;
                        GroupsImporterSettings.LoginColumn = login;
                        GroupsImporterSettings.DomainColumn = domain;
                        GroupsImporterSettings.FullNameColumn = fullName;
                        GroupsImporterSettings.EmailColumn = email;
                        GroupsImporterSettings.IsToImporterUsers = fileUsers;
                        if (interval != "None")
                        {
                            KeepFile(filePath, _groupsFolder);
                        }
                        return;
                    }

                    GroupsImporterSettings.AdAccessProvider = provider;
                    GroupsImporterSettings.AdServerAddress = txtServer.Text.Trim();
                    GroupsImporterSettings.AdDomain = txtDomain.Text.Trim();
                    GroupsImporterSettings.AdBaseDN = txtBaseDN.Text.Trim();
                    GroupsImporterSettings.AdUser = txtUser.Text.Trim();
                    GroupsImporterSettings.AdPass = txtPassword.Text;
                    GroupsImporterSettings.IsToImportADGroups = chkADGroups.Checked;
                    GroupsImporterSettings.IsToIncludeEmptyGroups = chkEmptyGroups.Checked;
                    GroupsImporterSettings.IsToImportOUs = chkOUs.Checked;
                    GroupsImporterSettings.AdGroupImportUsers = chkDirectoryUsers.Checked;
                    GroupsImporterSettings.IsToImporterUsers = chkDirectoryUsers.Checked;
                    System.IO.Directory.CreateDirectory(_groupsFolder);
                    int id = 0;
                    ous.Keys.Select(name => new Group { GroupID = ++id, GroupName = name, DomainID = 1 }).ToList()
                        .ToBinary(_groupsFolder + "\\GruopList.dat");
                    ous.ToBinary(_groupsFolder + "\\PathsDictionary.dat");
                },
                () =>
                {
                    if (execute)
                    {
                        GroupProcess process = fromFile
                            ? new GroupProcess(filePath, group, login, domain, fullName, email, firstLine, fileUsers, provider == 3)
                            : new GroupProcess(true);
                        process.Execute();
                        process.SaveLastExecutedScheduling();
                    }
                },
                () =>
                {
                    if (execute)
                    {
                        SenderWay.CreateSenderWay(ObjectToSend.CreateObjectToSend(FileTypes.NUIFiles, false)).Send(true, 1);
                    }
                });
        }
    }
}
