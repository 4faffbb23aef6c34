/*
 * Builds a wizard that imports users from a directory server through three pages: connection,
 * import type and schedule. The constructor fills every field from the settings held in one
 * AccessAD.Manager. When the user leaves a page, LeavePage writes that page's fields back into the
 * same manager, so the final import sees every earlier choice. The connection page cannot be left
 * until the port parses and TestConnection succeeds with the values just entered. StartImport then
 * passes the filled manager to a FinishStep and waits until that step reports it has finished.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using JalvaTec.Core.Components.UI.WizardControl;
using JalvaTec.tormeTro.Common.Metadata.UserImporter;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter.AccessAD;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter.UI
{
    /// <summary>
    /// Wizard that imports users (and their accounts) from Active Directory or OpenLDAP: the
    /// connection (tested by <see cref="Manager.TestConnection"/>), how users are read (by
    /// property or by organizational unit), the schedule, and the import
    /// (<see cref="AccessAD.FinishStep"/>), all kept in the user importer settings.
    /// </summary>
    public class AdImporterWizard : ImporterWizardForm
    {
        /// <summary>
        /// Single settings holder for the whole wizard: read in the constructor, written in
        /// LeavePage, and passed to the FinishStep at import time.
        /// </summary>
        private readonly AccessAD.Manager _objMgr = new AccessAD.Manager();
        private readonly ComboBox cboProvider;
        private readonly TextBox txtServer, txtPort, txtDomain, txtUser, txtPassword, txtBaseDN;
        private readonly CheckBox chkSsl, chkValidateCertificate;
        private readonly RadioButton[] rbImportType;
        private readonly TextBox txtFullNameProperty, txtAccountNameProperty, txtAccountCodeProperty, txtOUFilter;
        private readonly CheckBox chkImportAccounts, chkUsersWithoutProperty;
        private readonly ScheduleFields _schedule;
        private readonly CheckBox chkKeepHistory;
        /// <summary>
        /// Stays null until StartImport runs.
        /// </summary>
        private AccessAD.FinishStep _finishStep;

        public AdImporterWizard()
            : base("UserImporterWizard", "WelcomeUserImporterWizard", "WizardUserImporterAD")
        {
            IntermediateStep connection = AddPage("DomainController", "InformDomainControllerData");
            cboProvider = AddCombo(connection, "AccessProvider", "Active Directory", "OpenLDAP");
            txtServer = AddText(connection, "ServerAddress");
            txtPort = AddText(connection, "Port");
            txtDomain = AddText(connection, "Domain");
            txtUser = AddText(connection, "User");
            txtPassword = AddPassword(connection, "Password");
            txtBaseDN = AddText(connection, "BaseDN");
            chkSsl = AddCheck(connection, "UseSSL");
            chkValidateCertificate = AddCheck(connection, "ValidateCertificate");

            IntermediateStep import = AddPage("ImportType", "SelectHowUsersAreImported");
            rbImportType = AddOptions(import, "ImportByProperty", "ImportByOU");
            txtFullNameProperty = AddText(import, "FullNameProperty");
            chkImportAccounts = AddCheck(import, "ImportAccounts");
            txtAccountNameProperty = AddText(import, "AccountNameProperty");
            txtAccountCodeProperty = AddText(import, "AccountCodeProperty");
            chkUsersWithoutProperty = AddCheck(import, "ImportUsersWithoutProperty");
            txtOUFilter = AddField(import, "OUFilter", new TextBox { Multiline = true, Height = 60, ScrollBars = ScrollBars.Vertical });

            _schedule = AddSchedulePage();
            chkKeepHistory = AddCheck(_schedule.Page, "KeepAccountHistoryCheckbox");

            // Falls back to the first provider when the stored one is not in
            // DirectoryFields.Providers, because IndexOf then returns -1 and Math.Max(-1, 0) gives
            // 0.
            cboProvider.SelectedIndex = Math.Max(Array.IndexOf(DirectoryFields.Providers, _objMgr.ADAccessProvider), 0);
            txtServer.Text = _objMgr.ADServerAddress;
            txtPort.Text = _objMgr.ADPort.ToString();
            txtDomain.Text = _objMgr.ADDomain;
            txtUser.Text = _objMgr.ADUsername;
            txtPassword.Text = _objMgr.ADPassword;
            txtBaseDN.Text = _objMgr.ADBaseDN;
            chkSsl.Checked = _objMgr.ADUseSSL;
            chkValidateCertificate.Checked = _objMgr.ADValidateCertificate;
            // Only the second option (by organizational unit) is set here, and only when the
            // stored import type is 3; LeavePage stores the reverse mapping.
            rbImportType[1].Checked = _objMgr.ADImportType == 3;
            txtFullNameProperty.Text = _objMgr.ADPropertyFullName;
            chkImportAccounts.Checked = UserImporterSettings.ADIsToImportAccounts;
            txtAccountNameProperty.Text = _objMgr.ADPropertyName;
            txtAccountCodeProperty.Text = _objMgr.ADCodePropertie;
            chkUsersWithoutProperty.Checked = _objMgr.ADImportUsersWithoutProperty;
            // With no stored filter list the multiline box stays empty.
            if (_objMgr.CheckedListOUFilter != null)
            {
                txtOUFilter.Lines = _objMgr.CheckedListOUFilter.ToArray();
            }
            // The interval goes in as its enum name, which matches the Enum.Parse of IntervalName
            // when the schedule page is left.
            _schedule.Set(_objMgr.ADSyncInterval.ToString(), _objMgr.ADSyncSendDay, _objMgr.AdSyncSendHour);
            chkKeepHistory.Checked = _objMgr.ADAssingJobs == AccountsHistoryBehavior.KeepHistory;

            // Runs after every field has its stored value.
            LoadPages();
        }

        protected override bool LeavePage(int pageIndex)
        {
            switch (pageIndex)
            {
                // Index 1 handles the connection fields.
                case 1:
                    int port;
                    // A port such as "389x" fails to parse, so the user stays on the page and none
                    // of the connection fields are written to the manager.
                    if (!int.TryParse(txtPort.Text, out port))
                    {
                        ShowWarning(Core.Globalization.ResourceHelper.GetString("InvalitedValuesPleaseTypeFieldsCorrects"));
                        return false;
                    }
                    // Depends on the combo items being listed in the same order as
                    // DirectoryFields.Providers.
                    _objMgr.ADAccessProvider = DirectoryFields.Providers[cboProvider.SelectedIndex];
                    _objMgr.ADServerAddress = txtServer.Text.Trim();
                    _objMgr.ADPort = port;
                    _objMgr.ADDomain = txtDomain.Text.Trim();
                    _objMgr.ADUsername = txtUser.Text;
                    _objMgr.ADPassword = txtPassword.Text;
                    _objMgr.ADBaseDN = txtBaseDN.Text.Trim();
                    _objMgr.ADUseSSL = chkSsl.Checked;
                    _objMgr.ADValidateCertificate = chkValidateCertificate.Checked;
                    // TestConnection runs after the assignments above, so it uses the values just
                    // typed; on failure the manager's MsgError is shown and the page cannot be
                    // left.
                    if (!_objMgr.TestConnection())
                    {
                        ShowWarning(_objMgr.MsgError);
                        return false;
                    }
                    return true;
                case 2:
                    // The second option maps to 3 and every other choice maps to 2, matching the
                    // check in the constructor.
                    _objMgr.ADImportType = rbImportType[1].Checked ? 3 : 2;
                    _objMgr.ADPropertyFullName = txtFullNameProperty.Text.Trim();
                    _objMgr.ADIsToImportAccount = chkImportAccounts.Checked;
                    _objMgr.ADPropertyName = txtAccountNameProperty.Text.Trim();
                    _objMgr.ADCodePropertie = txtAccountCodeProperty.Text.Trim();
                    _objMgr.ADImportUsersWithoutProperty = chkUsersWithoutProperty.Checked;
                    // Each line is trimmed and blank lines are dropped, so "  OU=Sales " followed
                    // by an empty line is saved as the single entry "OU=Sales".
                    _objMgr.CheckedListOUFilter = txtOUFilter.Lines.Select(line => line.Trim()).Where(line => line.Length > 0).ToList();
                    return true;
                case 3:
                    // IntervalName must be a member name of UserImporterSettings.Type, since
                    // Enum.Parse throws for any other string.
                    _objMgr.ADSyncInterval = (UserImporterSettings.Type)Enum.Parse(typeof(UserImporterSettings.Type), _schedule.IntervalName);
                    _objMgr.ADSyncSendDay = _schedule.DayValue;
                    _objMgr.AdSyncSendHour = _schedule.HourValue;
                    _objMgr.ADAssingJobs = chkKeepHistory.Checked ? AccountsHistoryBehavior.KeepHistory : AccountsHistoryBehavior.NoHistory;
                    return true;
            }
            // Any other page can be left without checks.
            return true;
        }

        protected override void StartImport()
        {
            // By now the manager holds every value committed in LeavePage, and IsToExecute is
            // passed through from the schedule page.
            _finishStep = new AccessAD.FinishStep(_schedule.IsToExecute, _objMgr, nddWizardControl1);
            _finishStep.StartProcess();
            // The wizard does not go on until the finish step sets ProcessFinished.
            WaitFor(() => _finishStep.ProcessFinished);
        }
    }
}
