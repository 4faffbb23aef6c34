using System;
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
        private static readonly ObjectsQuotaTypes[] ImportTypes = { ObjectsQuotaTypes.User, ObjectsQuotaTypes.UserGroup };
        private static readonly QuotaUnits[] Units = { QuotaUnits.TotalPages, QuotaUnits.SplitedColorPages, QuotaUnits.ValuePages };

        private readonly TextBox txtFilePath;
        private readonly ComboBox cboImportType, cboQuotaUnit;
        private readonly CheckBox chkFirstLine, chkExpirable;
        private readonly DataGridView grdFile;
        private readonly ComboBox cboDomain, cboName, cboPagesMono, cboPagesColor, cboIsLimited, cboCorporate, cboExpiration, cboExpireDate;
        private readonly ScheduleFields _schedule;
        private IntermediateStep1 _intermediateStep1;
        private Classes.IntermediateStep2 _intermediateStep2;
        private Classes.IntermediateStep3 _intermediateStep3;

        public QuotasWizardForm()
            : base("QuotasImporterWizard", "WelcomeQuotasImporterWizard", "WizardQuotasImporter")
        {
            IntermediateStep file = AddPage("SelectionTheFile", "SelectFileQuotas");
            txtFilePath = AddFile(file, "File");
            cboImportType = AddCombo(file, "ImportType", ResourceHelper.GetString("Users"), ResourceHelper.GetString("UserGroups"));
            cboQuotaUnit = AddCombo(file, "QuotaType", ResourceHelper.GetString("TotalPages"), ResourceHelper.GetString("MonoAndColorPages"), ResourceHelper.GetString("Value"));

            IntermediateStep columns = AddPage("MapFields", "SelectColumnsForMapperFields");
            chkFirstLine = AddCheck(columns, "FirstLineContainsColumnNames");
            grdFile = AddPreview(columns);
            cboDomain = AddCombo(columns, "DomainName");
            cboName = AddCombo(columns, "LogonOrGroupName");
            cboPagesMono = AddCombo(columns, "QuotaOrMonoPages");
            cboPagesColor = AddCombo(columns, "ColorPages");
            cboIsLimited = AddCombo(columns, "Unlimited");
            cboCorporate = AddCombo(columns, "Corporate");
            chkExpirable = AddCheck(columns, "QuotaExpires");
            cboExpiration = AddCombo(columns, "Expires");
            cboExpireDate = AddCombo(columns, "ExpirationDate");
            chkFirstLine.CheckedChanged += (sender, e) => LoadFile();

            IntermediateStep schedule = AddPage("Schedule", "ConfigureImportSchedule");
            _schedule = AddSchedule(schedule);
            _schedule.Set(QuotasImporterSettings.IntervalType.ToString(), QuotasImporterSettings.Day, QuotasImporterSettings.Hour);

            cboImportType.SelectedIndex = Math.Max(Array.IndexOf(ImportTypes, (ObjectsQuotaTypes)QuotasImporterSettings.ImportType), 0);
            cboQuotaUnit.SelectedIndex = Math.Max(Array.IndexOf(Units, (QuotaUnits)QuotasImporterSettings.QuotaType), 0);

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
                    // The step takes the combo positions: 0 is a column not chosen, n the column n.
                    if (!_intermediateStep2.ValidateStep((int)ImportTypes[cboImportType.SelectedIndex], (int)Units[cboQuotaUnit.SelectedIndex],
                            chkFirstLine.Checked, cboDomain.SelectedIndex, cboName.SelectedIndex, cboExpiration.SelectedIndex, cboExpiration.SelectedIndex,
                            cboExpireDate.SelectedIndex, chkExpirable.Checked, cboPagesMono.SelectedIndex, cboPagesColor.SelectedIndex,
                            cboIsLimited.SelectedIndex, cboCorporate.SelectedIndex))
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
                _intermediateStep2 = new Classes.IntermediateStep2(_intermediateStep1.FilePath);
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
            FillColumns(_intermediateStep2.DataFile, true, cboDomain, cboName, cboPagesMono, cboPagesColor, cboIsLimited, cboCorporate, cboExpiration, cboExpireDate);
        }

        protected override void StartImport()
        {
            QuotasImporterSettings.Type interval = (QuotasImporterSettings.Type)Enum.Parse(typeof(QuotasImporterSettings.Type), _schedule.IntervalName);
            QuotasImporterSettings.IntervalType = interval;
            QuotasImporterSettings.Day = _schedule.DayValue;
            QuotasImporterSettings.Hour = _schedule.HourValue;
            QuotasImporterSettings.LastExecution = DateTime.MinValue;

            _intermediateStep3 = new Classes.IntermediateStep3(nddWizardControl1, _intermediateStep1.FilePath, _intermediateStep2.FileCharacteristics,
                _schedule.ExecuteType, _schedule.DayIndex, _schedule.DayText, _schedule.ExecutePeriod, _schedule.Period.Text, _schedule.HourValue,
                (int)Units[cboQuotaUnit.SelectedIndex], ImportTypes[cboImportType.SelectedIndex], false, 0, 0, 0, 0, interval, _schedule.IsToExecute, null);
            _intermediateStep3.ValidateStep();
            WaitFor(() => _intermediateStep3.ProcessFinished);
        }
    }
}
