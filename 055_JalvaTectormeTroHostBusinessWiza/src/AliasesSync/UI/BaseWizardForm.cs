/*
 * Runs the aliases import wizard. It picks and checks the file, then reads it with or without a
 * header row. It maps five columns, of which only the full name is optional, and asks for the
 * schedule. On finish it saves the schedule to the aliases importer settings. It then hands the
 * file path, header flag, column indexes and schedule to Classes.IntermediateStep3 and waits for
 * it to finish.
 */
using System;
using System.Data;
using System.Windows.Forms;
using JalvaTec.Core.Components.UI.WizardControl;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.AliasesSync.UI
{
    /// <summary>
    /// Wizard that imports user aliases (a main account and its secondary account) from a .csv or
    /// .txt file: the file (<see cref="IntermediateStep1"/>), its columns
    /// (<see cref="IntermediateStep2"/>), the schedule, kept in the aliases importer settings, and
    /// the import (<see cref="Classes.IntermediateStep3"/>).
    /// </summary>
    public class BaseWizardForm : ImporterWizardForm
    {
        /// <summary>
        /// Supplies the aliases folder passed to the import step.
        /// </summary>
        private readonly Classes.Manager _mgr = new Classes.Manager();
        private readonly ComboBox cboDomain, cboLogon, cboFullName, cboSecDomain, cboSecLogon;
        private readonly ScheduleFields _schedule;
        private IntermediateStep1 _intermediateStep1;
        private IntermediateStep2 _intermediateStep2;
        private Classes.IntermediateStep3 _intermediateStep3;

        public BaseWizardForm()
            : base("AliasesImporterWizard", "WelcomeAliasesImporterWizard", "WizardAliasesImporter")
        {
            IntermediateStep columns = AddFilePages("SelectFileAliases", out _);
            cboDomain = AddColumn(columns, "MainDomainName");
            cboLogon = AddColumn(columns, "MainLogonName");
            cboFullName = AddOptionalColumn(columns, "MainFullName");
            cboSecDomain = AddColumn(columns, "SecondaryDomainName");
            cboSecLogon = AddColumn(columns, "SecondaryLogonName");

            _schedule = AddSchedulePage();
            // The schedule page starts from the saved interval name, day and hour.
            _schedule.Set(AliasesImporterSettings.IntervalType.ToString(), AliasesImporterSettings.Day, AliasesImporterSettings.Hour);

            LoadPages();
        }

        protected override bool LeavePage(int pageIndex)
        {
            if (pageIndex == 2)
            {
                // Page 2 is the columns page; here MsgError is passed through
                // ResourceHelper.GetString before it is shown.
                return WarnUnless(_intermediateStep2.Validade(ColumnOf(cboDomain, false), ColumnOf(cboLogon, false), ColumnOf(cboFullName, true),
                    ColumnOf(cboSecDomain, false), ColumnOf(cboSecLogon, false)), ResourceHelper.GetString(_intermediateStep2.MsgError));
            }
            return true;
        }

        protected override bool CheckFile(string filePath)
        {
            _intermediateStep1 = new IntermediateStep1(filePath);
            return WarnUnless(_intermediateStep1.ValidateInterface(), ResourceHelper.GetString(_intermediateStep1.MsgError));
        }

        protected override void OpenFile()
        {
            // Step 2 is built from step 1's path, so OpenFile needs CheckFile to have set step 1
            // first.
            _intermediateStep2 = new IntermediateStep2(_intermediateStep1.FilePath);
        }

        protected override DataTable ReadFile(bool firstLineIsNames)
        {
            // Returns null while there is no step 2 or when reading fails; otherwise returns the
            // first table of the data set that was read.
            return _intermediateStep2 != null && WarnUnless(_intermediateStep2.InitializeStep2(firstLineIsNames), _intermediateStep2.MsgError) ? _intermediateStep2.DataFile.Tables[0] : null;
        }

        protected override void StartImport()
        {
            // Enum.Parse throws if the interval name is not a member of
            // AliasesImporterSettings.Type; LastExecution is reset to DateTime.MinValue.
            AliasesImporterSettings.IntervalType = (AliasesImporterSettings.Type)Enum.Parse(typeof(AliasesImporterSettings.Type), _schedule.IntervalName);
            AliasesImporterSettings.Day = _schedule.DayValue;
            AliasesImporterSettings.Hour = _schedule.HourValue;
            AliasesImporterSettings.LastExecution = DateTime.MinValue;

            // The columns are read again from the combo boxes, with the same optional flags as in
            // LeavePage.
            _intermediateStep3 = new Classes.IntermediateStep3(nddWizardControl1, _mgr.AliasesFolder, _intermediateStep1.FilePath, chkFirstLine.Checked,
                ColumnOf(cboDomain, false), ColumnOf(cboLogon, false), ColumnOf(cboFullName, true), ColumnOf(cboSecDomain, false), ColumnOf(cboSecLogon, false),
                _schedule.ExecuteType, _schedule.DayIndex, _schedule.DayText, _schedule.ExecutePeriod, _schedule.Period.Text, _schedule.HourValue, _schedule.IsToExecute);
            _intermediateStep3.StartProcess();
            WaitFor(() => _intermediateStep3.ProcessFinished);
        }
    }
}
