/*
 * Imports printers from an endpoints JSON file into the contract store of a Manager loaded at
 * construction. LoadEndpointsFile parses the file into Endpoints. ImportPrinters checks each
 * printer and matches it to a device on the local host by serial or MAC. It then fills in missing
 * fields and attaches the printer to a stored enterprise named by a valid server. Write appends
 * each failure to an import log and sets the error flags. Progress goes through a
 * BackgroundWorker, and UpdateContracts finally rebuilds the contracts and saves the store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Linq;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business;
using tormeTro.Host.ContractManager.Business;
using Newtonsoft.Json;

namespace JalvaTec.tormeTro.Host.ContractManager.Business.nBilling
{
    public class EndpointManager
    {
        #region Properties

        private string _endPointsFilePath;
        private Endpoint _endPoints;
        private Manager _contractManager;

        /// <summary>
        /// Counts every printer processed, including those that fail and get logged.
        /// </summary>
        public int PrintersAddedCount { get; private set; }
        public int EnterprisesAddedCount { get; private set; }
        /// <summary>
        /// Set by Write for any message other than the start and end markers.
        /// </summary>
        public bool ImportHasErrors { get; private set; }
        public bool AccessLogFileHasErrors { get; private set; }
        public Endpoint Endpoints { get { return _endPoints; } }

        #endregion

        #region Constructor

        public EndpointManager(string filePath)
        {
            _endPointsFilePath = filePath;
            // The store is loaded right away, so the Manager's lists exist before any import or
            // lookup.
            _contractManager = new Manager();
            _contractManager.LoadFile();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Importa todas as impressoras do arquivo de endpoints. Apenas as impressoras que estão na lista de impressoras válidas,
        /// são importadas. Para importa-las, valida cada uma, verifica se possui número de série ou mac address, interna e outras coisas. Os detalhes do que deu error
        /// são escritos no arquivo ContractsImportDetails.txt.
        /// </summary>
        /// <param name="allPrinters">Lista de impressoras a ser importada.</param>
        /// <param name="validServers">Lista de servidores válidos no lauth com quem esse servidor pode interagir.</param>
        public void ImportPrinters(List<Printer> allPrinters, List<Server> validServers, ref BackgroundWorker bgWorker)
        {
            // errorMsg carries the latest failure text into the log line; each failing step
            // overwrites it.
            string errorMsg = string.Empty;
            List<PrinterDevice> allPrintersDevicesInPrintHost = PrinterDevice.GetAllPrintersDevices();
            double increment = 0;
            foreach (Printer printer in allPrinters)
            {
                PrintersAddedCount++;
                // Each printer adds 85/count to the pending progress. With 170 printers each adds
                // 0.5, so a report of 1 goes out on the third printer and on every second one
                // after it.
                increment += 85.0 / allPrinters.Count;
                TryIncrementProgressBar(ref increment, ref bgWorker);
                if (ValidatePrinter(printer, ref errorMsg))
                {
                    // A device matches on serial or on MAC, each trimmed and compared
                    // case-insensitively. A blank value on the imported printer never matches.
                    PrinterDevice printerDevice = allPrintersDevicesInPrintHost.Find(p =>
                    (p.SerialNumber.Trim().ToLower().Equals(printer.SerialNumber.Trim().ToLower()) && !string.IsNullOrWhiteSpace(printer.SerialNumber)) ||
                    p.MacAddress.Trim().ToLower().Equals(printer.MACAddress.Trim().ToLower()) && !string.IsNullOrWhiteSpace(printer.MACAddress));
                    // Preset so that a printer without a matching local device logs this text;
                    // InsertPrinter replaces it with its own message on failure.
                    errorMsg = "Impressora não cadastrada no tormeTro Host";
                    if (printerDevice != null)
                    {
                        //Atualiza as informações da impressora que estão faltando...
                        printer.ID = printerDevice.Id;
                        printer.MACAddress = string.IsNullOrEmpty(printer.MACAddress)?printerDevice.MacAddress:printer.MACAddress ;
                        printer.SerialNumber = string.IsNullOrEmpty(printer.SerialNumber) ? printerDevice.SerialNumber : printer.SerialNumber; ;
                        printer.PrinterName = string.IsNullOrEmpty(printer.PrinterName) ? printerDevice.PrinterDeviceNamed : printer.PrinterName; ;
                        printer.NetworkAddress = string.IsNullOrEmpty(printer.NetworkAddress) ? printerDevice.AddressName : printer.NetworkAddress;
                        // Only a successful insert skips the log line; every other path falls
                        // through to Write.
                        if (InsertPrinter(printer, validServers, ref errorMsg))
                            continue;
                    }
                }
                // Caso tenha ocorrido algum erro ao importar, escreve no archivo de detalhes da importação.
                Write(printer.SerialNumber + "; " + printer.MACAddress + "; " + printer.NetworkAddress + "; " + printer.PrinterName + "; Detalhes: " + errorMsg);
            }
            // Reports 85 with a non-null user state once all printers are processed, before the
            // contracts are rebuilt.
            bgWorker.ReportProgress(85, new object());
            UpdateContracts(ref bgWorker);
        }
        /// <summary>
        /// Valida um servidor da lista de servidores disponíveis para interagir com esse host.
        /// </summary>
        /// <param name="message">Caso haja alguma mensagem de erro, ela conterá detalhes do valor errado.</param>
        public bool ValidateServer(Server server, ref string message)
        {
            // Rejects a blank enterprise name. On success the server is counted in
            // EnterprisesAddedCount, so validating it twice counts it twice.
            if (string.IsNullOrWhiteSpace(server.EnterpriseName))
            {
                message = "Campo EnterpriseName está em branco";
                return false;
            }
            EnterprisesAddedCount++;
            return true;
        }

        /// <summary>
        /// Appends one timestamped line to ContractsImportDetails.txt in the install folder,
        /// opening and closing the file on each call.
        /// </summary>
        public void Write(String msg)
        {
            try
            {
                using (StreamWriter writer = new StreamWriter(Settings.PathInstall + "\\ContractsImportDetails.txt", true))
                {
                    // The start and end markers get blank lines before them and raise no flag; any
                    // other text counts as an import error.
                    if (!msg.Equals("Iniciando Importação") && !msg.Equals("Importação Concluída"))
                    {
                        ImportHasErrors = true;
                        writer.WriteLine(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "; " + msg);
                    }
                    else
                    {
                        writer.WriteLine("\r\n\r\n" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "; " + msg);
                    }
                }
            }
            catch (Exception e)
            {
                ImportHasErrors = true;
                AccessLogFileHasErrors = true;
                // A failure here propagates out of ImportPrinters and stops the import loop; only
                // the inner message is kept.
                throw new Exception(ResourceHelper.GetString("ErrorAcessingLogFile") + " " + ResourceHelper.GetString("Details") + ": " + e.Message);
            }
        }

        /// <summary>
        /// Fills Endpoints from the path given to the constructor. If the file does not exist,
        /// nothing is thrown and Endpoints keeps its previous value, which is null on a fresh
        /// instance.
        /// </summary>
        public void LoadEndpointsFile()
        {
            if (File.Exists(_endPointsFilePath))
            {
                string conJson = string.Empty;
                try
                {
                    using (StreamReader sr = new StreamReader(_endPointsFilePath, Encoding.GetEncoding(28591)))
                    {
                        conJson = sr.ReadToEnd();
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ResourceHelper.GetString("ErrorOnRead") + " " + ResourceHelper.GetString("Details") + ": " + ex.Message);
                }
                try
                {
                    _endPoints = GetEndpoints(conJson);
                }
                catch (Exception)
                {
                    // Parse failures are replaced by a generic message without the parser's
                    // details.
                    throw new Exception(ResourceHelper.GetString("PleaseSelectFileCorrect"));
                }
            }
        }

        /// <summary>
        /// Once the pending amount exceeds 1, reports its whole part and keeps the fraction: 1.7
        /// reports 1 and leaves 0.7, while exactly 1.0 waits. The values sent are step sizes, not
        /// totals.
        /// </summary>
        private bool TryIncrementProgressBar(ref double increment, ref BackgroundWorker bgWorker)
        {
            if (increment > 1)
            {
                bgWorker.ReportProgress((int)increment);
                increment -= (int)increment;
                return true;
            }
            return false;
        }

        private Printer GetAlreadyContractedPrinter(Printer printer)
        {
            // Searches the stored printer list by serial or MAC in the same way as the device
            // lookup, so it also finds a printer already contracted under another enterprise.
            return _contractManager.PrintersList.Find(p => (p.SerialNumber.Trim().ToLower().Equals(printer.SerialNumber.Trim().ToLower()) && !string.IsNullOrWhiteSpace(printer.SerialNumber)) || (p.MACAddress.Trim().ToLower().Equals(printer.MACAddress.Trim().ToLower()) && !string.IsNullOrWhiteSpace(printer.MACAddress)));
        }

        private bool ValidatePrinter(Printer printer, ref string message)
        {
            // Fails only when both serial and MAC are blank; either one is enough.
            if (string.IsNullOrEmpty(printer.SerialNumber.Trim()) && string.IsNullOrEmpty(printer.MACAddress.Trim()))
            {
                message = "Impressora não possui número de série e MAC Address cadastrados";
                return false;
            }
            return true;
        }

        private bool InsertPrinter(Printer printer, List<Server> validServers, ref string message)
        {
            foreach (var server in validServers)
            {
                // A stored enterprise is matched by name, trimmed and case-insensitive, and
                // accepted only if this server's ID equals the printer's ServerID from the file.
                // The printer's ServerID is then rewritten to the enterprise's ID.
                Enterprise enterprise = _contractManager.EnterpriseList.Find(e => e.Name.Trim().ToLower().Equals(server.EnterpriseName.Trim().ToLower()));
                if (enterprise != null && printer.ServerID == server.ID)
                {
                    printer.ServerID = enterprise.ID;
                    #region VERIFY IF PRINTER ALREADY INSERTED AND CORRIGIR BUG

                    Printer alreadyContractedPrinter = GetAlreadyContractedPrinter(printer);
                    // Moves an existing entry from the enterprise named in its ServerName to this
                    // one. Both PrinterIdLists and the stored entry are updated.
                    if (alreadyContractedPrinter != null && !alreadyContractedPrinter.ServerName.Equals(enterprise.Name))
                    {
                        //Remove print from original enterprise
                        _contractManager.EnterpriseList.Find(e => e.Name.Equals(alreadyContractedPrinter.ServerName)).PrinterIdList.Remove(alreadyContractedPrinter.ID);

                        // Equals compares IDs, so this returns the first stored printer with the
                        // same ID.
                        Printer p = _contractManager.PrintersList.Find(pp => pp.Equals(alreadyContractedPrinter));
                        p.ServerName = enterprise.Name;
                        p.ServerID = enterprise.ID;

                        _contractManager.EnterpriseList.Find(e => e.Equals(enterprise)).PrinterIdList.Add(printer.ID);

                        alreadyContractedPrinter.ServerName = enterprise.Name;
                        alreadyContractedPrinter.ServerID = enterprise.ID;

                    }

                    // After the move above the names match, so both moved and already-correct
                    // printers return here without adding a duplicate.
                    if (alreadyContractedPrinter != null && alreadyContractedPrinter.ServerName.Equals(enterprise.Name))
                    {
                        return true;
                    }


                    #endregion
                    // Only a printer not yet contracted reaches this point; it is added together
                    // with its ID.
                    printer.ServerName = enterprise.Name;
                    _contractManager.PrintersList.Add(printer);
                    _contractManager.EnterpriseList.Find(e => e.Equals(enterprise)).PrinterIdList.Add(printer.ID);
                    return true;

                }
            }

            // Reached when no valid server both matches the printer's ServerID and names a stored
            // enterprise.
            message = "Impressora não importada. Empresa não está cadastrada.";
            return false;
        }

        /// <summary>
        /// Builds one contract per stored enterprise, numbered from 1, from the printers whose
        /// ServerID points at it, and merges each through InserOrUpdateContractManager. Each
        /// enterprise adds 25/count to the progress.
        /// </summary>
        private void UpdateContracts(ref BackgroundWorker bgWorker)
        {
            int i = 0;
            double increment = 0;
            foreach (Enterprise enterprise in _contractManager.EnterpriseList)
            {
                i++;
                Contract newCont = new Contract();
                newCont.ID = i;
                newCont.Printers = _contractManager.PrintersList.FindAll(printer => printer.ServerID == enterprise.ID);

                newCont.Enterprise = enterprise;

                // Restores ServerName, which is not stored with printers.
                newCont.Printers.ForEach(printer => printer.ServerName = enterprise.Name);
                _contractManager.ContractList.Add(newCont);
                _contractManager.InserOrUpdateContractManager(newCont);
                increment += 25.0 / _contractManager.EnterpriseList.Count;
                TryIncrementProgressBar(ref increment, ref bgWorker);
            }
            // The only write of the contract file during an import; nothing is saved if an earlier
            // step throws.
            _contractManager.SaveChanges();
        }

        private Endpoint GetEndpoints(string json)
        {
            try
            {
                return JsonConvert.DeserializeObject<Endpoint>(json);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion
    }
}
