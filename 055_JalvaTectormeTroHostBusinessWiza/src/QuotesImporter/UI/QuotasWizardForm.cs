/*
 * Builds the quotas import wizard on the shared importer frame: a file page that also chooses the
 * import type and the quota unit, a columns page of optional column combos, and a schedule page.
 * Next on the file page checks the path with this file's own first step, arriving on the columns
 * page opens the file with the second step, and the preview is read again whenever the first-line
 * check changes. The last page writes the schedule to the quotas importer settings and hands every
 * choice to the third step, whose end the frame polls.
 */
using System;
using System.Data;
using System.Windows.Forms;
using JalvaTec.Core.Components.UI.WizardControl;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Common.Metadata.QuotasData2;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.QuotesImporter.UI.Classes;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.QuotesImporter.UI
{
    /// <summary>
    /// Wizard that imports quotas (credits) of users or user groups from a .csv or .txt file: the
    /// file (<see cref="IntermediateStep1"/>), what is imported and in which unit, the columns
    /// (<see cref="Classes.IntermediateStep2"/>), the schedule, kept in the quotas importer
    /// settings, and the import (<see cref="Classes.IntermediateStep3"/>).
    /// </summary>
    public class QuotasWizardForm : ImporterWizardForm
    {
        /// <summary>
        /// Combo entries map to these arrays by position, so their order must match the items added
        /// to cboImportType and cboQuotaUnit: entry 0 is User, entry 1 is UserGroup.
        /// </summary>
        private static readonly ObjectsQuotaTypes[] ImportTypes = { ObjectsQuotaTypes.User, ObjectsQuotaTypes.UserGroup };
        private static readonly QuotaUnits[] Units = { QuotaUnits.TotalPages, QuotaUnits.SplitedColorPages, QuotaUnits.ValuePages };

        private readonly ComboBox cboImportType, cboQuotaUnit;
        private readonly CheckBox chkExpirable;
        private readonly ComboBox cboDomain, cboName, cboPagesMono, cboPagesColor, cboIsLimited, cboCorporate, cboExpiration, cboExpireDate;
        private readonly ScheduleFields _schedule;
        private IntermediateStep1 _intermediateStep1;
        private Classes.IntermediateStep2 _intermediateStep2;
        private Classes.IntermediateStep3 _intermediateStep3;

        public QuotasWizardForm()
            : base("QuotasImporterWizard", "WelcomeQuotasImporterWizard", "WizardQuotasImporter")
        {
            IntermediateStep file;
            // The file page comes first, so it is page 1 and the columns page is page 2; the
            // combos added to file sit below its path box.
            IntermediateStep columns = AddFilePages("SelectFileQuotas", out file);
            cboImportType = AddCombo(file, "ImportType", ResourceHelper.GetString("Users"), ResourceHelper.GetString("UserGroups"));
            cboQuotaUnit = AddCombo(file, "QuotaType", ResourceHelper.GetString("TotalPages"), ResourceHelper.GetString("MonoAndColorPages"), ResourceHelper.GetString("Value"));

            cboDomain = AddOptionalColumn(columns, "DomainName");
            cboName = AddOptionalColumn(columns, "LogonOrGroupName");
            cboPagesMono = AddOptionalColumn(columns, "QuotaOrMonoPages");
            cboPagesColor = AddOptionalColumn(columns, "ColorPages");
            cboIsLimited = AddOptionalColumn(columns, "Unlimited");
            cboCorporate = AddOptionalColumn(columns, "Corporate");
            chkExpirable = AddCheck(columns, "QuotaExpires");
            cboExpiration = AddOptionalColumn(columns, "Expires");
            cboExpireDate = AddOptionalColumn(columns, "ExpirationDate");

            _schedule = AddSchedulePage();
            // Set checks the scheduled option only when the saved interval is Daily, Weekly or
            // Monthly; otherwise the first option stays checked.
            _schedule.Set(QuotasImporterSettings.IntervalType.ToString(), QuotasImporterSettings.Day, QuotasImporterSettings.Hour);

            // Array.IndexOf gives -1 for a saved value missing from the array, and Math.Max turns
            // that into the first entry; a saved UserGroup gives index 1.
            cboImportType.SelectedIndex = Math.Max(Array.IndexOf(ImportTypes, (ObjectsQuotaTypes)QuotasImporterSettings.ImportType), 0);
            cboQuotaUnit.SelectedIndex = Math.Max(Array.IndexOf(Units, (QuotaUnits)QuotasImporterSettings.QuotaType), 0);

            LoadPages();
        }

        protected override bool LeavePage(int pageIndex)
        {
            // Page 2 is the columns page; a false result keeps the wizard on it and shows the
            // step's message.
            if (pageIndex == 2)
            {
                // The step takes the combo positions: 0 is a column not chosen, n the column n.
                return WarnUnless(_intermediateStep2.ValidateStep((int)ImportTypes[cboImportType.SelectedIndex], (int)Units[cboQuotaUnit.SelectedIndex],
                        chkFirstLine.Checked, cboDomain.SelectedIndex, cboName.SelectedIndex, cboExpiration.SelectedIndex, cboExpiration.SelectedIndex,
                        cboExpireDate.SelectedIndex, chkExpirable.Checked, cboPagesMono.SelectedIndex, cboPagesColor.SelectedIndex,
                        cboIsLimited.SelectedIndex, cboCorporate.SelectedIndex),
                    _intermediateStep2.MsgError);
            }
            return true;
        }

        protected override bool CheckFile(string filePath)
        {
            // A new first step is made on each Next, so a path changed after going Back is checked
            // again.
            _intermediateStep1 = new IntermediateStep1(filePath);
            return WarnUnless(_intermediateStep1.ValidateStep(), _intermediateStep1.MsgError);
        }

        protected override void OpenFile()
        {
            // Runs on each arrival on the columns page and replaces the earlier second step, so a
            // different file chosen after Back is the one that is opened.
            _intermediateStep2 = new Classes.IntermediateStep2(_intermediateStep1.FilePath);
        }

        protected override DataTable ReadFile(bool firstLineIsNames)
        {
            // Null while no second step exists; the frame's LoadFile then leaves the grid and the
            // combos as they were.
            return _intermediateStep2 != null && WarnUnless(_intermediateStep2.InitializeStep(firstLineIsNames), _intermediateStep2.MsgError) ? _intermediateStep2.DataFile : null;
        }

        protected override void StartImport()
        {
            // IntervalName gives None, Daily, Weekly or Monthly; Enum.Parse throws for a name the
            // type lacks, and the frame shows that exception and re-enables Next.
            QuotasImporterSettings.Type interval = (QuotasImporterSettings.Type)Enum.Parse(typeof(QuotasImporterSettings.Type), _schedule.IntervalName);
            QuotasImporterSettings.IntervalType = interval;
            QuotasImporterSettings.Day = _schedule.DayValue;
            QuotasImporterSettings.Hour = _schedule.HourValue;
            QuotasImporterSettings.LastExecution = DateTime.MinValue;

            // The chosen entries are mapped through Units and ImportTypes by position; the
            // schedule is passed both as page indexes and as the texts shown.
            _intermediateStep3 = new Classes.IntermediateStep3(nddWizardControl1, _intermediateStep1.FilePath, _intermediateStep2.FileCharacteristics,
                _schedule.ExecuteType, _schedule.DayIndex, _schedule.DayText, _schedule.ExecutePeriod, _schedule.Period.Text, _schedule.HourValue,
                (int)Units[cboQuotaUnit.SelectedIndex], ImportTypes[cboImportType.SelectedIndex], false, 0, 0, 0, 0, interval, _schedule.IsToExecute, null);
            // ProcessFinished is polled on the form's 500 ms timer; once it is true the frame runs
            // ImportEnded and enables Next.
            _intermediateStep3.ValidateStep();
            WaitFor(() => _intermediateStep3.ProcessFinished);
        }
    }
}
