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
        private readonly string _selectableAccountsFolder = Settings.WorkFolder + "\\Importer\\SelectableAccounts";
        private readonly TextBox txtFilePath;
        private readonly CheckBox chkFirstLine;
        private readonly DataGridView grdFile;
        private readonly ComboBox cboDomain, cboLogon, cboAccountName, cboAccountCode, cboSelectable;
        private readonly RadioButton[] rbStandard;
        private readonly ScheduleFields _schedule;
        private UsersImporter.IntermediateStep1 _intermediateStep1;
        private UsersImporter.IntermediateStep2 _fileStep;

        public SelectableAccountsImportWizard()
            : base("SelectableAccountsImporterWizard", "WelcomeSelectableAccountsImporterWizard", "WizardSelectableAccountsImporter")
        {
            IntermediateStep file = AddPage("SelectionTheFile", "SelectFileSelectableAccounts");
            txtFilePath = AddFile(file, "File");

            IntermediateStep columns = AddPage("MapFields", "SelectColumnsForMapperFields");
            chkFirstLine = AddCheck(columns, "FirstLineContainsColumnNames");
            grdFile = AddPreview(columns);
            cboDomain = AddCombo(columns, "DomainName");
            cboLogon = AddCombo(columns, "LogonName");
            cboAccountName = AddCombo(columns, "AccountName");
            cboAccountCode = AddCombo(columns, "CostAccountCode");
            cboSelectable = AddCombo(columns, "IsSelectable");
            rbStandard = AddOptions(columns, "SelectableFromColumn", "AllSelectable", "NoneSelectable");
            chkFirstLine.CheckedChanged += (sender, e) => LoadFile();

            IntermediateStep schedule = AddPage("Schedule", "ConfigureImportSchedule");
            _schedule = AddSchedule(schedule);
            _schedule.Set(SelectableAccountsSettings.IntervalType.ToString(), SelectableAccountsSettings.Day, SelectableAccountsSettings.Hour);

            chkFirstLine.Checked = SelectableAccountsSettings.FirstLineIsName;
            if (SelectableAccountsSettings.IsStandardSelectable)
            {
                rbStandard[SelectableAccountsSettings.StandardSelectableOption == 1 ? 1 : 2].Checked = true;
            }

            LoadPages();
        }

        protected override bool LeavePage(int pageIndex)
        {
            switch (pageIndex)
            {
                case 1:
                    _intermediateStep1 = new UsersImporter.IntermediateStep1(txtFilePath.Text);
                    if (!_intermediateStep1.ValidateStep())
                    {
                        ShowWarning(_intermediateStep1.MsgError);
                        return false;
                    }
                    return true;
                case 2:
                    if (cboDomain.SelectedIndex < 0 || cboLogon.SelectedIndex < 0 || cboAccountName.SelectedIndex < 0 ||
                        (rbStandard[0].Checked && ColumnOf(cboSelectable, true) < 0))
                    {
                        ShowWarning(ResourceHelper.GetString("YouSelectColunmsForMaperFields"));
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
            FillColumns(_fileStep.DataFile, false, cboDomain, cboLogon, cboAccountName);
            FillColumns(_fileStep.DataFile, true, cboAccountCode, cboSelectable);
        }

        protected override void StartImport()
        {
            bool isStandard = !rbStandard[0].Checked;
            SelectableAccountsProcess process = new SelectableAccountsProcess(_intermediateStep1.FilePath, chkFirstLine.Checked,
                ColumnOf(cboSelectable, true), ColumnOf(cboAccountCode, true), ColumnOf(cboLogon, false), ColumnOf(cboAccountName, false),
                ColumnOf(cboDomain, false), isStandard, rbStandard[1].Checked ? 1 : 0);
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
                    if (interval != "None")
                    {
                        KeepFile(_intermediateStep1.FilePath, _selectableAccountsFolder);
                    }
                },
                () =>
                {
                    if (execute)
                    {
                        process.Execute();
                    }
                });
        }
    }
}
