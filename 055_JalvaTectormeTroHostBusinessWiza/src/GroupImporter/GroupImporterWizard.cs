/*
 * Builds the group import wizard out of shared importer pages: a source choice, file and column
 * pages, a directory page with group options, and a schedule page. The controls are filled from
 * GroupsImporterSettings and from the saved PathsDictionary.dat. LeavePage blocks moving on from
 * the column page or the directory page until their required values are set. StartImport reads the
 * choices into locals and hands RunImport two delegates: one saves the settings (and the files the
 * scheduled run reads), and the other builds the GroupProcess for the chosen source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JalvaTec.Core.Components.UI.WizardControl;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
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
        private readonly string _groupsFolder = Settings.WorkFolder + "\\Importer\\Groups";
        private readonly CheckBox chkFileUsers;
        private readonly ComboBox cboGroup, cboLogin, cboDomain, cboFullName, cboEmail;
        private readonly DirectoryFields _directory;
        private readonly CheckBox chkADGroups, chkEmptyGroups, chkOUs, chkDirectoryUsers;
        private readonly TextBox txtOUs;
        private readonly ScheduleFields _schedule;

        public GroupImporterWizard()
            : base("GroupImporterWizard", "WelcomeGroupImporterWizard", "WizardGroupImporter")
        {
            // The source page starts on whichever source the last saved run used.
            AddSourcePage(GroupsImporterSettings.IsFromFile);

            IntermediateStep columns = AddFilePages("SelectFileGroups", out _);
            cboGroup = AddColumn(columns, "TablePropertyGroupName");
            cboLogin = AddOptionalColumn(columns, "LogonName");
            cboDomain = AddOptionalColumn(columns, "DomainName");
            cboFullName = AddOptionalColumn(columns, "FullName");
            cboEmail = AddOptionalColumn(columns, "Email");
            chkFileUsers = AddCheck(columns, "ImportUsers");

            _directory = AddDirectoryPage();
            chkADGroups = AddCheck(_directory.Page, "ImportDomainGroups");
            chkEmptyGroups = AddCheck(_directory.Page, "IncludeEmptyGroups");
            chkOUs = AddCheck(_directory.Page, "ImportOUsAsGroups");
            txtOUs = AddField(_directory.Page, "OUs", new TextBox { Multiline = true, Height = 48, ScrollBars = ScrollBars.Vertical });
            chkDirectoryUsers = AddCheck(_directory.Page, "ImportUsers");

            _schedule = AddSchedulePage();

            chkFirstLine.Checked = GroupsImporterSettings.GroupFirstColumnIsName;
            chkFileUsers.Checked = GroupsImporterSettings.IsToImporterUsers;
            _directory.Set(GroupsImporterSettings.AdAccessProvider, GroupsImporterSettings.AdServerAddress, GroupsImporterSettings.AdDomain,
                GroupsImporterSettings.AdBaseDN, GroupsImporterSettings.AdUser, GroupsImporterSettings.AdPass);
            chkADGroups.Checked = GroupsImporterSettings.IsToImportADGroups;
            chkEmptyGroups.Checked = GroupsImporterSettings.IsToIncludeEmptyGroups;
            chkOUs.Checked = GroupsImporterSettings.IsToImportOUs;
            chkDirectoryUsers.Checked = GroupsImporterSettings.AdGroupImportUsers;
            // The text box is refilled from the saved path values. For Active Directory these are
            // full LDAP URLs, which OUs accepts back by stripping the URL prefix.
            Dictionary<string, string> paths = ObjectExtension.FromBinaryToObject<Dictionary<string, string>>(_groupsFolder + "\\PathsDictionary.dat");
            txtOUs.Lines = paths.Values.ToArray();
            _schedule.Set(GroupsImporterSettings.IntervalType.ToString(), GroupsImporterSettings.Day, GroupsImporterSettings.Hour);

            LoadPages();
        }

        protected override bool LeavePage(int pageIndex)
        {
            switch (pageIndex)
            {
                case 3:
                    // The group column is always required. The login and domain columns are
                    // required only when users are imported from the file as well.
                    return WarnUnless(cboGroup.SelectedIndex >= 0 && (!chkFileUsers.Checked || (ColumnOf(cboLogin, true) >= 0 && ColumnOf(cboDomain, true) >= 0)),
                        Core.Globalization.ResourceHelper.GetString("YouSelectColunmsForMaperFields"));
                case 4:
                    // The directory page needs a server and at least one of domain groups or OUs.
                    // If OUs are chosen, at least one non-blank OU line is also needed.
                    return WarnUnless(_directory.ServerValue.Length > 0 && (chkADGroups.Checked || chkOUs.Checked) && (!chkOUs.Checked || OUs().Count > 0),
                        Core.Globalization.ResourceHelper.GetString("InvalitedValuesPleaseTypeFieldsCorrects"));
            }
            return true;
        }

        /// <summary>
        /// The chosen organizational units by group name (the value of their first RDN) with their
        /// paths: an LDAP URL for Active Directory, the DN for OpenLDAP.
        /// </summary>
        private Dictionary<string, string> OUs()
        {
            bool openLdap = _directory.Provider.SelectedIndex == 1;
            Dictionary<string, string> paths = new Dictionary<string, string>();
            foreach (string line in txtOUs.Lines.Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                string dn = line.StartsWith("LDAP://", StringComparison.OrdinalIgnoreCase) ? line.Substring(line.IndexOf('/', 7) + 1) : line;
                string firstRdn = dn.Split(',')[0];
                string name = firstRdn.Substring(firstRdn.IndexOf('=') + 1);
                // Two lines with the same name keep only the later path, since the dictionary key
                // is overwritten.
                paths[name] = openLdap ? dn : "LDAP://" + _directory.DomainValue + "/" + dn;
            }
            return paths;
        }

        protected override void StartImport()
        {
            // Control values are copied into locals here, so the delegates below use the choices
            // as they were when the import started.
            bool fromFile = FromFile;
            string interval = _schedule.IntervalName;
            int day = _schedule.DayValue;
            DateTime hour = _schedule.HourValue;
            string filePath = fromFile ? FileStep1.FilePath : null;
            bool firstLine = chkFirstLine.Checked, fileUsers = chkFileUsers.Checked;
            int group = ColumnOf(cboGroup, false), login = ColumnOf(cboLogin, true), domain = ColumnOf(cboDomain, true);
            int fullName = ColumnOf(cboFullName, true), email = ColumnOf(cboEmail, true);
            int provider = _directory.ProviderValue;
            Dictionary<string, string> ous = chkOUs.Checked ? OUs() : new Dictionary<string, string>();

            RunImport(_schedule.IsToExecute,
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
                        // The file is kept in the groups folder only when a schedule interval is
                        // chosen, which is where the scheduled run looks for it.
                        if (interval != "None")
                        {
                            KeepFile(filePath, _groupsFolder);
                        }
                        return;
                    }

                    GroupsImporterSettings.AdAccessProvider = provider;
                    GroupsImporterSettings.AdServerAddress = _directory.ServerValue;
                    GroupsImporterSettings.AdDomain = _directory.DomainValue;
                    GroupsImporterSettings.AdBaseDN = _directory.BaseDNValue;
                    GroupsImporterSettings.AdUser = _directory.UserValue;
                    GroupsImporterSettings.AdPass = _directory.PasswordValue;
                    GroupsImporterSettings.IsToImportADGroups = chkADGroups.Checked;
                    GroupsImporterSettings.IsToIncludeEmptyGroups = chkEmptyGroups.Checked;
                    GroupsImporterSettings.IsToImportOUs = chkOUs.Checked;
                    GroupsImporterSettings.AdGroupImportUsers = chkDirectoryUsers.Checked;
                    // For the directory source, the users flag used by file imports is set to the
                    // same value as the directory users flag.
                    GroupsImporterSettings.IsToImporterUsers = chkDirectoryUsers.Checked;
                    System.IO.Directory.CreateDirectory(_groupsFolder);
                    // Groups get IDs 1, 2, 3 and so on in the dictionary's key order, all with
                    // DomainID 1. PathsDictionary.dat keys match the group names, which links each
                    // group to its path.
                    int id = 0;
                    ous.Keys.Select(name => new Group { GroupID = ++id, GroupName = name, DomainID = 1 }).ToList()
                        .ToBinary(_groupsFolder + "\\GruopList.dat");
                    ous.ToBinary(_groupsFolder + "\\PathsDictionary.dat");
                },
                () => fromFile
                    ? new GroupProcess(filePath, group, login, domain, fullName, email, firstLine, fileUsers, provider == 3)
                    : new GroupProcess(true),
                FileTypes.NUIFiles);
        }
    }
}
