/*
 * Builds the accounts import wizard's pages and ties each page to one import step object. Leaving
 * a page validates it through its step, and a failed check is shown as a warning. Leaving the
 * hierarchy page rebuilds steps 3 and 4 from the current step 2. Entering the tree page rebuilds
 * step 5 from steps 1 to 4 and fills the tree. The pages run columns (2), hierarchy (3), mask (4)
 * and tree (5), and the mask page is skipped when codes don't nest. The import hands step 5 to a
 * FinishStep and waits until it reports finished.
 */
using System.Data;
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
            IntermediateStep columns = AddFilePages("SelectFileAccounts", out _);
            // Only the account name column is required; the code, manager and manager domain
            // columns may be left unselected.
            cboCostCenter = AddColumn(columns, "AccountName");
            cboCode = AddOptionalColumn(columns, "CostAccountCode");
            cboManager = AddOptionalColumn(columns, "ManagerName");
            cboManagerDomain = AddOptionalColumn(columns, "ManagerDomain");

            IntermediateStep hierarchy = AddPage("Hierarchy", "DefineAccountsHierarchy");
            chkHierarchy = AddCheck(hierarchy, "DefineHierarchyByCode");
            // Index 0 is codes broken by position and index 1 is codes split by a character;
            // LeavePage maps index 1 to "Caracter" and anything else to "Break".
            rbCodeType = AddOptions(hierarchy, "CodeBrokenByPosition", "CodeSplitByCharacter");

            IntermediateStep mask = AddPage("Mask", "InformCodesMask");
            txtMask = AddText(mask, "Mask");
            // Holds one character at most and starts as "."; IntermediateStep4 rejects a blank
            // separator only when codes are split by a character.
            txtCharacter = AddField(mask, "Separator", new TextBox { MaxLength = 1, Text = "." });

            IntermediateStep tree = AddPage("Accounts", "ReviewAccountsTree");
            treCostCenters = AddField(tree, null, new UltraTree { Height = 200 });
            FlowLayoutPanel buttons = AddField(tree, null, new FlowLayoutPanel { AutoSize = true });
            // Each action reads _intermediateStep5 at click time, so it acts on the instance made
            // by the latest EnterPage(5). Add and Promote always report success; the other buttons
            // warn with step 5's MsgError when they return false.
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
                // Page 2 is the columns page; the second ColumnOf argument is true for the
                // optional columns.
                case 2:
                    return WarnUnless(_intermediateStep2.ValidateStep(chkFirstLine.Checked, ColumnOf(cboCostCenter, false), ColumnOf(cboCode, true),
                        ColumnOf(cboManager, true), ColumnOf(cboManagerDomain, true)), _intermediateStep2.MsgError);
                case 3:
                    // Both steps are made anew on each leave, so a changed code column reaches
                    // step 3, and step 4 reads the current hierarchy choice. With nesting off,
                    // step 4 keeps its empty Mask and ArrMask.
                    _intermediateStep3 = new IntermediateStep3(_intermediateStep2);
                    _intermediateStep4 = new IntermediateStep4(_intermediateStep3);
                    return WarnUnless(_intermediateStep3.ValidateStep(chkHierarchy.Checked, rbCodeType[1].Checked ? "Caracter" : "Break"), _intermediateStep3.MsgError);
                case 4:
                    return WarnUnless(_intermediateStep4.ValidateStep(txtMask.Text, txtCharacter.Text), _intermediateStep4.MsgError);
                case 5:
                    return _intermediateStep5.ValidateStep();
            }
            return true;
        }

        /// <summary>
        /// With nesting off, leaving page 3 jumps to 5. Every other page, and page 3 with nesting
        /// on, goes to the next index, so page 4 also leads to 5.
        /// </summary>
        protected override int NextPage(int pageIndex)
        {
            // Without nesting by code there is no mask to ask for.
            return pageIndex == 3 && !_intermediateStep3.DefinyHierarchy ? 5 : pageIndex + 1;
        }

        protected override void EnterPage(int pageIndex)
        {
            if (pageIndex == 5)
            {
                // A new step 5 is made on each entry, from the steps as they stand now.
                _intermediateStep5 = new IntermediateStep5(treCostCenters, _intermediateStep1, _intermediateStep2, _intermediateStep3, _intermediateStep4);
                WarnUnless(_intermediateStep5.InitializeStep(), _intermediateStep5.MsgError);
            }
        }

        protected override bool CheckFile(string filePath)
        {
            // Each chosen file gets a new step 1, and OpenFile bases step 2 on it, so step 2
            // exists only after OpenFile.
            _intermediateStep1 = new IntermediateStep1(filePath);
            return WarnUnless(_intermediateStep1.ValidateStep(), _intermediateStep1.MsgError);
        }

        protected override void OpenFile()
        {
            _intermediateStep2 = new IntermediateStep2(_intermediateStep1);
        }

        protected override DataTable ReadFile(bool firstLineIsNames)
        {
            // Returns null while there is no step 2 or when reading fails; otherwise returns the
            // table read with or without the header row.
            return _intermediateStep2 != null && WarnUnless(_intermediateStep2.InitializeStep(firstLineIsNames), _intermediateStep2.MsgError) ? _intermediateStep2.DataFile : null;
        }

        protected override void StartImport()
        {
            // Step 5 holds the arranged tree; StartImport stays in WaitFor until ProcessFinished
            // is true.
            _finishStep = new FinishStep(nddWizardControl1, _intermediateStep5);
            _finishStep.StartProcess();
            WaitFor(() => _finishStep.ProcessFinished);
        }
    }
}
