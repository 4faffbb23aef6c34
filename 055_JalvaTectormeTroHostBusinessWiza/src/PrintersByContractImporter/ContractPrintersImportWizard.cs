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
        private readonly ComboBox cboSerialNumber, cboEnterprise, cboMacAddress, cboNetworkAddress, cboDefaultEnterprise;
        private ContractPrintersProcess _process;

        public ContractPrintersImportWizard()
            : base("ContractPrintersImporterWizard", "WelcomeContractPrintersImporterWizard", "WizardContractPrintersImporter")
        {
            IntermediateStep columns = AddFilePages("SelectFilePrinters", out _);
            cboSerialNumber = AddColumn(columns, "SerialNumber");
            cboEnterprise = AddOptionalColumn(columns, "Enterprise");
            cboMacAddress = AddOptionalColumn(columns, "MacAddress");
            cboNetworkAddress = AddOptionalColumn(columns, "NetworkAddress");
            Manager manager = new Manager();
            manager.LoadFile();
            cboDefaultEnterprise = AddCombo(columns, "DefaultEnterprise", manager.EnterpriseList.ToArray());

            LoadPages();
        }

        protected override bool LeavePage(int pageIndex)
        {
            if (pageIndex == 2)
            {
                // Without an enterprise column every printer goes to the default enterprise.
                return WarnUnless(cboSerialNumber.SelectedIndex >= 0 && (ColumnOf(cboEnterprise, true) >= 0 || cboDefaultEnterprise.SelectedItem != null),
                    ResourceHelper.GetString("YouSelectColunmsForMaperFields"));
            }
            return true;
        }

        protected override void StartImport()
        {
            _process = new ContractPrintersProcess(FileStep1.FilePath, ColumnOf(cboSerialNumber, false), ColumnOf(cboEnterprise, true),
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
