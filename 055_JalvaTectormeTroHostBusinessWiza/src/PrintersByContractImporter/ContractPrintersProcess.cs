using System;
using System.IO;
using System.Text;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.ContractManager.Business;
using tormeTro.Host.ContractManager.Business;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.PrintersByContractImporter
{
    /// <summary>
    /// Class to provide services related to the importing of printer contracts
    /// </summary>
    public class ContractPrintersProcess : IProcess
    {
        /// <summary>
        /// Value that indicates if an errors file was generated during the importing process
        /// </summary>
        public bool HasErrorsFile { get; set; }

        /// <summary>
        /// path of the errors file generated in the importing process
        /// </summary>
        public string ErrorsFilePath { get; set; }

        private int _serialNumberIndex;
        private int _enterpriseNameIndex;
        private int _macAddressIndex;
        private int _networkAddressIndex;
        private string _filePath;
        private bool _firstLineHasColumnNames;
        private JalvaTec.tormeTro.Host.ContractManager.Business.Enterprise _defaultEnterprise;
        private string _workFolder;
        /// <summary>
        /// Initia a new instance of the class ContractPrinterProcess
        /// </summary>
        /// <param name="filePath">Path to the imported file</param>
        /// <param name="serialNumberIndex">index of serial number column</param>
        /// <param name="enterpriseNameIndex">index of the name of enterprise column</param>
        /// <param name="macAddressIndex">index of mac address column</param>
        /// <param name="networkAddressIndex">index of network address column</param>
        /// <param name="firstLineHasColumnNames">indicate if the file contains columns name in it first line</param>
        /// <param name="defaultEnterprise"><see cref="JalvaTec.tormeTro.Host.ContractManager.Business.Enterprise"/> selected as default</param>
        public ContractPrintersProcess(string filePath, int serialNumberIndex, int enterpriseNameIndex, int macAddressIndex, int networkAddressIndex, bool firstLineHasColumnNames, JalvaTec.tormeTro.Host.ContractManager.Business.Enterprise defaultEnterprise)
        {
            _filePath = filePath;
            _serialNumberIndex = serialNumberIndex;
            _enterpriseNameIndex = enterpriseNameIndex;
            _macAddressIndex = macAddressIndex;
            _networkAddressIndex = networkAddressIndex;
            _defaultEnterprise = defaultEnterprise;
            _firstLineHasColumnNames = firstLineHasColumnNames;
            _workFolder = Settings.WorkFolder + "\\Importer\\ContractPrinters";
        }

        /// <summary>
        /// Execute Process
        /// </summary>
        public void Execute()
        {
            ProcessCSVFile();
        }

        /// <summary>
        /// Shows the import wizard.
        /// </summary>
        public void ShowDialog()
        {
            new ContractPrintersImportWizard().ShowDialog();
        }

        /// <summary>
        /// Contract printers are imported only from the wizard, on no schedule, so there is no run
        /// to record.
        /// </summary>
        public void SaveLastExecutedScheduling()
        {
        }

        /// <summary>
        /// Read csv file and proccess it's lines
        /// </summary>
        private void ProcessCSVFile()
        {
            JalvaTec.tormeTro.Host.ContractManager.Business.Manager manager = new JalvaTec.tormeTro.Host.ContractManager.Business.Manager();
            // The manager's current state is loaded first, so imported rows update existing data
            // rather than replacing it.
            manager.LoadFile();
            string logText = string.Empty;
            string line = string.Empty;
            try
            {
                using (StreamReader sr = new StreamReader(_filePath, Encoding.GetEncoding(28591)))
                {
                    line = sr.ReadLine();
                    if (_firstLineHasColumnNames)
                    {
                        // When the first line holds column names it is read and discarded before
                        // the loop starts.
                        line = sr.ReadLine();
                    }
                    // Reading stops at the first empty line or at end of file, so any rows after a
                    // blank line are never imported.
                    while (!string.IsNullOrEmpty(line))
                    {
                        try
                        {
                            // Fields are split on ';' only, so a value containing a semicolon
                            // moves every later column. An index past the end of the row throws,
                            // and that row is logged as failed.
                            string[] lineAttributes = line.Split(new char[] { ';' });
                            ImportPrinter(ref manager, lineAttributes);
                            line = sr.ReadLine();
                        }
                        catch (Exception e)
                        {
                            // A failing row is logged as the raw line followed by the error
                            // message, then reading moves on. The log keeps the same semicolon
                            // format as the input, so one bad row never aborts the rest.
                            logText += line + ";" + e.Message + "\r\n";
                            line = sr.ReadLine();
                        }
                    }
                }
                // Changes are saved once, after every row, even when some rows failed. The errors
                // file is only written once the save has succeeded.
                manager.SaveChanges();
                if (!string.IsNullOrWhiteSpace(logText))
                {
                    // The timestamp, to the second, makes each run's log name distinct, for
                    // example ContractPrintersImportLog20240131154502.txt.
                    string errorFilePath = _workFolder + "\\Failed\\ContractPrintersImportLog" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt";
                    WriteErrorsFile(logText, errorFilePath);
                }
            }
            catch (Exception e)
            {
                // Any read, save or write failure is rethrown with a localized prefix. Only the
                // message is kept, not the inner exception.
                throw new Exception(ResourceHelper.GetString("ErrorOnRead") + " " + ResourceHelper.GetString("Description") + ": " + e.Message);
            }
        }

        /// <summary>
        /// Write the errors file
        /// </summary>
        /// <param name="content">Errors file content</param>
        /// <param name="fileName">File name</param>
        private void WriteErrorsFile(string content, string fileName)
        {
            //Create error folder if it wasn't created before
            if (!Directory.Exists(_workFolder + "\\Failed"))
            {
                Directory.CreateDirectory(_workFolder + "\\Failed");
            }
            File.WriteAllText(fileName, content);
            // These flags are set only when an errors file is actually written, and otherwise keep
            // their earlier values.
            HasErrorsFile = true;
            ErrorsFilePath = fileName;
        }

        /// <summary>
        /// Import line to <see cref="JalvaTec.tormeTro.Host.ContractManager.Business.Manager"/>
        /// </summary>
        /// <param name="contractManager"><see cref="JalvaTec.tormeTro.Host.ContractManager.Business.Manager"/> to which the line will imported</param>
        /// <param name="attributes">CSV file line</param>
        private void ImportPrinter(ref JalvaTec.tormeTro.Host.ContractManager.Business.Manager contractManager, string[] attributes)
        {
            JalvaTec.tormeTro.Host.ContractManager.Business.Contract contract = new JalvaTec.tormeTro.Host.ContractManager.Business.Contract();
            global::tormeTro.Host.ContractManager.Business.Printer printer = new global::tormeTro.Host.ContractManager.Business.Printer();
            printer.SerialNumber = attributes[_serialNumberIndex];
            // Rows with a blank serial number are skipped silently and are not written to the
            // errors log.
            if (string.IsNullOrWhiteSpace(printer.SerialNumber))
            {
                return;
            }
            // An index of -1 means the column is absent from the file, and that printer property
            // is left unset.
            if (_macAddressIndex != -1)
            {
                printer.MACAddress = attributes[_macAddressIndex];
            }
            if (_networkAddressIndex != -1)
            {
                printer.NetworkAddress = attributes[_networkAddressIndex];
            }
            if (_enterpriseNameIndex != -1)
            {
                // Enterprise names are matched without regard to case. A name not found in the
                // manager's list fails the row rather than falling back to the default enterprise.
                JalvaTec.tormeTro.Host.ContractManager.Business.Enterprise e = contractManager.EnterpriseList.Find(enter => enter.Name.ToUpper().Equals(attributes[_enterpriseNameIndex].ToUpper()));
                if (e != null)
                {
                    printer.ServerID = e.ID;
                    printer.ServerName = e.Name;
                    contract.Enterprise = e;
                    contract.Printers.Add(printer);
                }
                else
                {
                    throw new Exception(string.Format(ResourceHelper.GetString("EnterpriseNotRegistered"), attributes[_enterpriseNameIndex]));
                }
            }
            else
            {
                // This branch uses the default enterprise only when the file has no enterprise
                // column. If the default is not in the list, the printer is still added, but
                // without a server and with an empty contract.
                JalvaTec.tormeTro.Host.ContractManager.Business.Enterprise e = contractManager.EnterpriseList.Find(enter => _defaultEnterprise.Name.ToUpper().Equals(enter.Name.ToUpper()));
                if (e != null)
                {
                    printer.ServerID = e.ID;
                    printer.ServerName = e.Name;
                    contract.Enterprise = e;
                    contract.Printers.Add(printer);
                }
            }
            // The printer is added to the printers list before the contract is inserted or
            // updated, and this happens on both enterprise branches.
            contractManager.AddPrinterToPrintersList(printer);
            contractManager.InserOrUpdateContractManager(contract);
        }
    }
}
