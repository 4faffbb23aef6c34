using System.Windows.Forms;
using JalvaTec.Core.Components.UI.WizardControl;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.ContractManager.Business;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.PrintersByContractImporter
{
    /// <summary>
    /// Wizard that imports the printers of the contracts from a .csv or .txt file with
    /// <see cref="ContractPrintersProcess"/>: the file, the columns of the serial number, the
    /// enterprise (or one enterprise for every printer), the MAC and the network address.
    /// </summary>
    public class ContractPrintersImportWizard : ImporterWizardForm
    {
        private readonly TextBox txtFilePath;
        private readonly CheckBox chkFirstLine;
        private readonly DataGridView grdFile;
        private readonly ComboBox cboSerialNumber, cboEnterprise, cboMacAddress, cboNetworkAddress, cboDefaultEnterprise;
        private UsersImporter.IntermediateStep1 _intermediateStep1;
        private UsersImporter.IntermediateStep2 _fileStep;
        private ContractPrintersProcess _process;

        public ContractPrintersImportWizard()
            : base("ContractPrintersImporterWizard", "WelcomeContractPrintersImporterWizard", "WizardContractPrintersImporter")
        {
            IntermediateStep file = AddPage("SelectionTheFile", "SelectFilePrinters");
            txtFilePath = AddFile(file, "File");

            IntermediateStep columns = AddPage("MapFields", "SelectColumnsForMapperFields");
            chkFirstLine = AddCheck(columns, "FirstLineContainsColumnNames");
            grdFile = AddPreview(columns);
            cboSerialNumber = AddCombo(columns, "SerialNumber");
            cboEnterprise = AddCombo(columns, "Enterprise");
            cboMacAddress = AddCombo(columns, "MacAddress");
            cboNetworkAddress = AddCombo(columns, "NetworkAddress");
            Manager manager = new Manager();
            manager.LoadFile();
            cboDefaultEnterprise = AddCombo(columns, "DefaultEnterprise", manager.EnterpriseList.ToArray());
            chkFirstLine.CheckedChanged += (sender, e) => LoadFile();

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
                    // Without an enterprise column every printer goes to the default enterprise.
                    if (cboSerialNumber.SelectedIndex < 0 || (ColumnOf(cboEnterprise, true) < 0 && cboDefaultEnterprise.SelectedItem == null))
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
            FillColumns(_fileStep.DataFile, false, cboSerialNumber);
            FillColumns(_fileStep.DataFile, true, cboEnterprise, cboMacAddress, cboNetworkAddress);
        }

        protected override void StartImport()
        {
            _process = new ContractPrintersProcess(_intermediateStep1.FilePath, ColumnOf(cboSerialNumber, false), ColumnOf(cboEnterprise, true),
                ColumnOf(cboMacAddress, true), ColumnOf(cboNetworkAddress, true), chkFirstLine.Checked, (Enterprise)cboDefaultEnterprise.SelectedItem);
            RunActions(new[] { "ImportData" }, () => _process.Execute());
        }

        protected override void ImportEnded()
        {
            if (_process.HasErrorsFile)
            {
                MessageBox.Show(ResourceHelper.GetString("RowsNotImported") + " " + _process.ErrorsFilePath,
                    ResourceHelper.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
