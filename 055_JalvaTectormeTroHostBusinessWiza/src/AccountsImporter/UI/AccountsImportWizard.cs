using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using JalvaTec.Core.Components.UI.WizardControl;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.AccountsImporter.UI
{
    /// <summary>
    /// Wizard that imports accounts (cost centers) and their managers from a .csv or .txt file:
    /// the file (<see cref="IntermediateStep1"/>), its columns (<see cref="IntermediateStep2"/>),
    /// whether and how codes nest the accounts (<see cref="IntermediateStep3"/>,
    /// <see cref="IntermediateStep4"/>), the tree to review and arrange
    /// (<see cref="IntermediateStep5"/>), and the import (<see cref="FinishStep"/>).
    /// </summary>
    public class AccountsImportWizard : ImporterWizardForm
    {
        private readonly TextBox txtFilePath;
        private readonly CheckBox chkFirstLine;
        private readonly DataGridView grdFile;
        private readonly ComboBox cboCostCenter, cboCode, cboManager, cboManagerDomain;
        private readonly CheckBox chkHierarchy;
        private readonly RadioButton[] rbCodeType;
        private readonly TextBox txtMask, txtCharacter;
        private readonly UltraTree treCostCenters;
        private IntermediateStep1 _intermediateStep1;
        private IntermediateStep2 _intermediateStep2;
        private IntermediateStep3 _intermediateStep3;
        private IntermediateStep4 _intermediateStep4;
        private IntermediateStep5 _intermediateStep5;
        private FinishStep _finishStep;

        public AccountsImportWizard()
            : base("AccountsImporterWizard", "WelcomeAccountsImporterWizard", "WizardAccountsImporter")
        {
            IntermediateStep file = AddPage("SelectionTheFile", "SelectFileAccounts");
            txtFilePath = AddFile(file, "File");

            IntermediateStep columns = AddPage("MapFields", "SelectColumnsForMapperFields");
            chkFirstLine = AddCheck(columns, "FirstLineContainsColumnNames");
            grdFile = AddPreview(columns);
            cboCostCenter = AddCombo(columns, "AccountName");
            cboCode = AddCombo(columns, "CostAccountCode");
            cboManager = AddCombo(columns, "ManagerName");
            cboManagerDomain = AddCombo(columns, "ManagerDomain");
            chkFirstLine.CheckedChanged += (sender, e) => LoadFile();

            IntermediateStep hierarchy = AddPage("Hierarchy", "DefineAccountsHierarchy");
            chkHierarchy = AddCheck(hierarchy, "DefineHierarchyByCode");
            rbCodeType = AddOptions(hierarchy, "CodeBrokenByPosition", "CodeSplitByCharacter");

            IntermediateStep mask = AddPage("Mask", "InformCodesMask");
            txtMask = AddText(mask, "Mask");
            txtCharacter = AddField(mask, "Separator", new TextBox { MaxLength = 1, Text = "." });

            IntermediateStep tree = AddPage("Accounts", "ReviewAccountsTree");
            treCostCenters = AddField(tree, null, new UltraTree { Height = 200 });
            FlowLayoutPanel buttons = AddField(tree, null, new FlowLayoutPanel { AutoSize = true });
            AddTreeButton(buttons, "Add", () => { _intermediateStep5.InsertCostCenters(); return true; });
            AddTreeButton(buttons, "Edit", () => _intermediateStep5.EditCostCenters());
            AddTreeButton(buttons, "Remove", () => _intermediateStep5.RemoveCostCenters());
            AddTreeButton(buttons, "Nest", () => _intermediateStep5.SonCostCenters());
            AddTreeButton(buttons, "Promote", () => { _intermediateStep5.FatherCostCenters(); return true; });
            AddTreeButton(buttons, "Up", () => _intermediateStep5.MoveCostCenters(NodePosition.Previous));
            AddTreeButton(buttons, "Down", () => _intermediateStep5.MoveCostCenters(NodePosition.Next));
            AddTreeButton(buttons, "Help", () => { MessageBox.Show(IntermediateStep5.HelpCostCenters(), Text); return true; });

            LoadPages();
        }

        private void AddTreeButton(FlowLayoutPanel buttons, string textKey, System.Func<bool> action)
        {
            Button button = new Button { AutoSize = true, Text = ResourceHelper.GetString(textKey) };
            button.Click += (sender, e) =>
            {
                if (!action())
                {
                    ShowWarning(_intermediateStep5.MsgError);
                }
            };
            buttons.Controls.Add(button);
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
                    if (!_intermediateStep2.ValidateStep(chkFirstLine.Checked, ColumnOf(cboCostCenter, false), ColumnOf(cboCode, true),
                            ColumnOf(cboManager, true), ColumnOf(cboManagerDomain, true)))
                    {
                        ShowWarning(_intermediateStep2.MsgError);
                        return false;
                    }
                    return true;
                case 3:
                    _intermediateStep3 = new IntermediateStep3(_intermediateStep2);
                    _intermediateStep4 = new IntermediateStep4(_intermediateStep3);
                    if (!_intermediateStep3.ValidateStep(chkHierarchy.Checked, rbCodeType[1].Checked ? "Caracter" : "Break"))
                    {
                        ShowWarning(_intermediateStep3.MsgError);
                        return false;
                    }
                    return true;
                case 4:
                    if (!_intermediateStep4.ValidateStep(txtMask.Text, txtCharacter.Text))
                    {
                        ShowWarning(_intermediateStep4.MsgError);
                        return false;
                    }
                    return true;
                case 5:
                    return _intermediateStep5.ValidateStep();
            }
            return true;
        }

        protected override int NextPage(int pageIndex)
        {
            // Without nesting by code there is no mask to ask for.
            return pageIndex == 3 && !_intermediateStep3.DefinyHierarchy ? 5 : pageIndex + 1;
        }

        protected override void EnterPage(int pageIndex)
        {
            switch (pageIndex)
            {
                case 2:
                    _intermediateStep2 = new IntermediateStep2(_intermediateStep1);
                    LoadFile();
                    break;
                case 5:
                    _intermediateStep5 = new IntermediateStep5(treCostCenters, _intermediateStep1, _intermediateStep2, _intermediateStep3, _intermediateStep4);
                    if (!_intermediateStep5.InitializeStep())
                    {
                        ShowWarning(_intermediateStep5.MsgError);
                    }
                    break;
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
            FillColumns(_intermediateStep2.DataFile, false, cboCostCenter);
            FillColumns(_intermediateStep2.DataFile, true, cboCode, cboManager, cboManagerDomain);
        }

        protected override void StartImport()
        {
            _finishStep = new FinishStep(nddWizardControl1, _intermediateStep5);
            _finishStep.StartProcess();
            WaitFor(() => _finishStep.ProcessFinished);
        }
    }
}
