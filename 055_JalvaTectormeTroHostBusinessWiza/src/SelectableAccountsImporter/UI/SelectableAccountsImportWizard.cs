/*
 * Builds the wizard that imports which accounts each user may select: the file pages, a columns
 * page with three required combos, two optional ones and a group of three options, then a schedule
 * page. Saved selectable-accounts settings preset the schedule, the first-line check and the
 * option. Leaving the columns page checks that the needed columns are mapped. The last page runs
 * two actions on a worker thread: saving the settings, with a copy of the file kept for a
 * schedule, then the import when it runs now.
 */
using System;
using System.Windows.Forms;
using JalvaTec.Core.Components.UI.WizardControl;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.SelectableAccountsImporter.UI
{
    /// <summary>
    /// Wizard that imports the accounts each user may or may not select from a .csv or .txt file:
    /// the file, its columns (or one choice for every row), the schedule, then
    /// <see cref="SelectableAccountsProcess"/>. For a schedule the file is kept in the work
    /// folder's Importer\SelectableAccounts, where the scheduled run reads it.
    /// </summary>
    public class SelectableAccountsImportWizard : ImporterWizardForm
    {
        /// <summary>
        /// Folder where KeepFile leaves the file for a scheduled run.
        /// </summary>
        private readonly string _selectableAccountsFolder = Settings.WorkFolder + "\\Importer\\SelectableAccounts";
        private readonly ComboBox cboDomain, cboLogon, cboAccountName, cboAccountCode, cboSelectable;
        private readonly RadioButton[] rbStandard;
        private readonly ScheduleFields _schedule;

        public SelectableAccountsImportWizard()
            : base("SelectableAccountsImporterWizard", "WelcomeSelectableAccountsImporterWizard", "WizardSelectableAccountsImporter")
        {
            // The file page needs no extra fields; the frame checks and opens the file with its
            // default users importer steps, kept in FileStep1.
            IntermediateStep columns = AddFilePages("SelectFileSelectableAccounts", out _);
            cboDomain = AddColumn(columns, "DomainName");
            cboLogon = AddColumn(columns, "LogonName");
            cboAccountName = AddColumn(columns, "AccountName");
            cboAccountCode = AddOptionalColumn(columns, "CostAccountCode");
            cboSelectable = AddOptionalColumn(columns, "IsSelectable");
            // Option 0 reads selectability from the IsSelectable column, option 1 makes every
            // account selectable and option 2 none.
            rbStandard = AddOptions(columns, "SelectableFromColumn", "AllSelectable", "NoneSelectable");

            _schedule = AddSchedulePage();
            _schedule.Set(SelectableAccountsSettings.IntervalType.ToString(), SelectableAccountsSettings.Day, SelectableAccountsSettings.Hour);

            chkFirstLine.Checked = SelectableAccountsSettings.FirstLineIsName;
            if (SelectableAccountsSettings.IsStandardSelectable)
            {
                // A saved option of 1 checks AllSelectable and any other value NoneSelectable;
                // when the standard choice is off, option 0 stays checked.
                rbStandard[SelectableAccountsSettings.StandardSelectableOption == 1 ? 1 : 2].Checked = true;
            }

            LoadPages();
        }

        protected override bool LeavePage(int pageIndex)
        {
            if (pageIndex == 2)
            {
                // Required combos have no None entry, so SelectedIndex 0 or more means a column is
                // chosen; the IsSelectable column is needed only when option 0 is checked.
                return WarnUnless(cboDomain.SelectedIndex >= 0 && cboLogon.SelectedIndex >= 0 && cboAccountName.SelectedIndex >= 0 &&
                        (!rbStandard[0].Checked || ColumnOf(cboSelectable, true) >= 0),
                    ResourceHelper.GetString("YouSelectColunmsForMaperFields"));
            }
            return true;
        }

        protected override void StartImport()
        {
            // isStandard covers both the all and the none option; the last argument then tells
            // them apart as 1 for all, 0 otherwise.
            bool isStandard = !rbStandard[0].Checked;
            // ColumnOf gives the zero-based column, or -1 when an optional combo shows None; an
            // optional combo on entry 3 gives column 2.
            SelectableAccountsProcess process = new SelectableAccountsProcess(FileStep1.FilePath, chkFirstLine.Checked,
                ColumnOf(cboSelectable, true), ColumnOf(cboAccountCode, true), ColumnOf(cboLogon, false), ColumnOf(cboAccountName, false),
                ColumnOf(cboDomain, false), isStandard, rbStandard[1].Checked ? 1 : 0);
            // The schedule is read here on the UI thread, because the works below run on a worker
            // thread and must not touch the controls.
            string interval = _schedule.IntervalName;
            int day = _schedule.DayValue;
            DateTime hour = _schedule.HourValue;
            bool execute = _schedule.IsToExecute;

            RunActions(new[] { "SaveSettings", "ImportData" },
                () =>
                {
                    process.SaveSelectableAccountsSettings();
                    SelectableAccountsSettings.IntervalType = (SelectableAccountsSettings.Type)Enum.Parse(typeof(SelectableAccountsSettings.Type), interval);
                    SelectableAccountsSettings.Day = day;
                    SelectableAccountsSettings.Hour = hour;
                    SelectableAccountsSettings.LastExecution = DateTime.MinValue;
                    // Only a scheduled run needs the file afterwards; KeepFile also deletes the
                    // other .csv and .txt files in the folder.
                    if (interval != "None")
                    {
                        KeepFile(FileStep1.FilePath, _selectableAccountsFolder);
                    }
                },
                () =>
                {
                    // With the schedule-only option the ImportData action still ends as a success
                    // without running the import.
                    if (execute)
                    {
                        process.Execute();
                    }
                });
        }
    }
}
