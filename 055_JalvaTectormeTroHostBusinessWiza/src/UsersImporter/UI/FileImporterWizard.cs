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
        private readonly Manager _mgr = new Manager();
        private readonly TextBox txtFilePath;
        private readonly CheckBox chkFirstLine;
        private readonly DataGridView grdFile;
        private readonly ComboBox cboLogon, cboDomain, cboFullName, cboCostCenterName, cboCostCenterCode, cboEmail, cboPassword;
        private readonly ScheduleFields _schedule;
        private readonly CheckBox chkKeepHistory;
        private IntermediateStep1 _intermediateStep1;
        private IntermediateStep2 _intermediateStep2;
        private IntermediateStep3 _intermediateStep3;

        public FileImporterWizard()
            : base("UserImporterWizard", "WelcomeUserImporterWizard", "WizardUserImporter")
        {
            IntermediateStep file = AddPage("SelectionTheFile", "SelectFileUsers");
            txtFilePath = AddFile(file, "File");

            IntermediateStep columns = AddPage("MapFields", "SelectColumnsForMapperFields");
            chkFirstLine = AddCheck(columns, "FirstLineContainsColumnNames");
            grdFile = AddPreview(columns);
            cboLogon = AddCombo(columns, "LogonName");
            cboDomain = AddCombo(columns, "DomainName");
            cboFullName = AddCombo(columns, "FullName");
            cboCostCenterName = AddCombo(columns, "AccountName");
            cboCostCenterCode = AddCombo(columns, "CostAccountCode");
            cboEmail = AddCombo(columns, "Email");
            cboPassword = AddCombo(columns, "Password");
            chkFirstLine.CheckedChanged += (sender, e) => LoadFile();

            IntermediateStep schedule = AddPage("Schedule", "ConfigureImportSchedule");
            _schedule = AddSchedule(schedule);
            chkKeepHistory = AddCheck(schedule, "KeepAccountHistoryCheckbox");
            _schedule.Set(UserImporterSettings.IntervalType.ToString(), UserImporterSettings.Day, UserImporterSettings.Hour);

            LoadPages();
        }

        protected override bool LeavePage(int pageIndex)
        {
            switch (pageIndex)
            {
                case 1:
                    _intermediateStep1 = new IntermediateStep1(txtFilePath.Text);
                    if (!_intermediateStep1.ValidateStep())
                    {
                        ShowWarning(_intermediateStep1.MsgError);
                        return false;
                    }
                    return true;
                case 2:
                    // The step checks zero-based columns, -1 for none.
                    if (!_intermediateStep2.ValidateStep(chkFirstLine.Checked, ColumnOf(cboLogon, false), ColumnOf(cboFullName, false),
                            ColumnOf(cboDomain, false), ColumnOf(cboCostCenterCode, true), ColumnOf(cboCostCenterName, true)))
                    {
                        ShowWarning(_intermediateStep2.MsgError);
                        return false;
                    }
                    return true;
            }
            return true;
        }

        protected override void EnterPage(int pageIndex)
        {
            if (pageIndex == 2)
            {
                _intermediateStep2 = new IntermediateStep2(_mgr, _intermediateStep1);
                LoadFile();
            }
        }

        private void LoadFile()
        {
            if (_intermediateStep2 == null)
            {
                return;
            }
            if (!_intermediateStep2.InitializeStep(chkFirstLine.Checked))
            {
                ShowWarning(_intermediateStep2.MsgError);
                return;
            }
            grdFile.DataSource = _intermediateStep2.DataFile;
            FillColumns(_intermediateStep2.DataFile, false, cboLogon, cboDomain, cboFullName);
            FillColumns(_intermediateStep2.DataFile, true, cboCostCenterName, cboCostCenterCode, cboEmail, cboPassword);
        }

        protected override void StartImport()
        {
            // Logon, full name and domain go as zero-based columns; the optional columns as the
            // combo positions, where 0 is none.
            _intermediateStep3 = new IntermediateStep3(nddWizardControl1, _mgr, _intermediateStep1.FilePath, chkFirstLine.Checked,
                ColumnOf(cboLogon, false), ColumnOf(cboFullName, false), cboCostCenterCode.SelectedIndex, ColumnOf(cboDomain, false),
                cboEmail.SelectedIndex, cboCostCenterName.SelectedIndex, cboPassword.SelectedIndex,
                _schedule.ExecuteType, _schedule.ExecutePeriod, _schedule.HourValue, _schedule.DayValue,
                chkKeepHistory.Checked ? AccountsHistoryBehavior.KeepHistory : AccountsHistoryBehavior.NoHistory,
                _schedule.DayIndex, _schedule.DayText, _schedule.IsToExecute);
            _intermediateStep3.StartProcess();
            WaitFor(() => _intermediateStep3.ProcessFinished);
        }

        protected override void ImportEnded()
        {
            if (_intermediateStep3.HasErrorsFile)
            {
                MessageBox.Show(ResourceHelper.GetString("RowsNotImported") + " " + _mgr.AccountsFolder + "\\Failed",
                    ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
