/*
 * Builds a wizard that imports users, domains and accounts from a delimited file. The file pages
 * come from AddFilePages, and one column combo is added for each field, with four of them
 * optional. There is also a schedule page whose initial values come from the static user importer
 * settings. Leaving the columns page runs FileStep2's validation. StartImport passes the file
 * path, the chosen columns and the schedule to an IntermediateStep3, waits until it finishes, and
 * ImportEnded then reports whether any rows were written to a failure file.
 */
using System;
using System.Windows.Forms;
using JalvaTec.Core.Components.UI.WizardControl;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Common.Metadata.UserImporter;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter.UI
{
    /// <summary>
    /// Wizard that imports users, their domains and accounts from a .csv or .txt file: the file
    /// (<see cref="IntermediateStep1"/>), its columns (<see cref="IntermediateStep2"/>), the
    /// schedule and the import itself (<see cref="IntermediateStep3"/>).
    /// </summary>
    public class FileImporterWizard : ImporterWizardForm
    {
        /// <summary>
        /// Its AccountsFolder gives the folder where the failure file is reported.
        /// </summary>
        private readonly Manager _mgr = new Manager();
        private readonly ComboBox cboLogon, cboDomain, cboFullName, cboCostCenterName, cboCostCenterCode, cboEmail, cboPassword;
        private readonly ScheduleFields _schedule;
        private readonly CheckBox chkKeepHistory;
        /// <summary>
        /// Created only in StartImport, so ImportEnded depends on StartImport having run first.
        /// </summary>
        private IntermediateStep3 _intermediateStep3;

        public FileImporterWizard()
            : base("UserImporterWizard", "WelcomeUserImporterWizard", "WizardUserImporter")
        {
            // Only the returned columns page is used; the out value is discarded.
            IntermediateStep columns = AddFilePages("SelectFileUsers", out _);
            cboLogon = AddColumn(columns, "LogonName");
            cboDomain = AddColumn(columns, "DomainName");
            cboFullName = AddColumn(columns, "FullName");
            cboCostCenterName = AddOptionalColumn(columns, "AccountName");
            cboCostCenterCode = AddOptionalColumn(columns, "CostAccountCode");
            cboEmail = AddOptionalColumn(columns, "Email");
            cboPassword = AddOptionalColumn(columns, "Password");

            _schedule = AddSchedulePage();
            chkKeepHistory = AddCheck(_schedule.Page, "KeepAccountHistoryCheckbox");
            // The schedule page starts from the stored interval, day and hour.
            _schedule.Set(UserImporterSettings.IntervalType.ToString(), UserImporterSettings.Day, UserImporterSettings.Hour);

            LoadPages();
        }

        protected override bool LeavePage(int pageIndex)
        {
            // Index 2 is the column selection page; the wizard stays on it and shows
            // FileStep2.MsgError when validation fails.
            if (pageIndex == 2)
            {
                // The step checks zero-based columns, -1 for none.
                return WarnUnless(FileStep2.ValidateStep(chkFirstLine.Checked, ColumnOf(cboLogon, false), ColumnOf(cboFullName, false),
                    ColumnOf(cboDomain, false), ColumnOf(cboCostCenterCode, true), ColumnOf(cboCostCenterName, true)), FileStep2.MsgError);
            }
            // No other page is checked when it is left.
            return true;
        }

        protected override void StartImport()
        {
            // Logon, full name and domain go as zero-based columns; the optional columns as the
            // combo positions, where 0 is none.
            _intermediateStep3 = new IntermediateStep3(nddWizardControl1, _mgr, FileStep1.FilePath, chkFirstLine.Checked,
                ColumnOf(cboLogon, false), ColumnOf(cboFullName, false), cboCostCenterCode.SelectedIndex, ColumnOf(cboDomain, false),
                cboEmail.SelectedIndex, cboCostCenterName.SelectedIndex, cboPassword.SelectedIndex,
                _schedule.ExecuteType, _schedule.ExecutePeriod, _schedule.HourValue, _schedule.DayValue,
                chkKeepHistory.Checked ? AccountsHistoryBehavior.KeepHistory : AccountsHistoryBehavior.NoHistory,
                _schedule.DayIndex, _schedule.DayText, _schedule.IsToExecute);
            // The step reads the file with the column choices made on the earlier pages.
            _intermediateStep3.StartProcess();
            // Returns only once the step reports ProcessFinished.
            WaitFor(() => _intermediateStep3.ProcessFinished);
        }

        protected override void ImportEnded()
        {
            // The warning gives the path of the failure folder under AccountsFolder, where the
            // rows that were not imported are listed.
            if (_intermediateStep3.HasErrorsFile)
            {
                MessageBox.Show(ResourceHelper.GetString("RowsNotImported") + " " + _mgr.AccountsFolder + "\\Failed",
                    ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
