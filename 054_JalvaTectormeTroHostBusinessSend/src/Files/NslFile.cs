/*
 * Turns the status-log (.nsl) files waiting in a work folder into the files listed for sending
 * from its FilesToSend subfolder. ConsolidatePrintersDataFiles first runs one pass for each
 * contract enterprise, when printers by contract are enabled, and then runs the main pass. In
 * ConsolidateFiles, empty files are deleted and unreadable ones go to an Errors folder. Version 4
 * and 5 files, and version 6 USB files, are each rewritten under a new name; USB files can be
 * split per printer through VerifyContractUSB. All other files are merged by their first printer
 * into batches, and a source file is deleted only after the batch holding it is written.
 * ConsolidateFiles sets _verifyDuplicatedCounters and _contractManager, and the private helpers
 * read them, so the helpers depend on it having run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.ContractManager.Business;
using Win32 = JalvaTec.Core.Win32;

namespace JalvaTec.tormeTro.Host.Business.SendFile.Files
{
    /// <summary>
    /// One instance serves one queue: the main StatusLogs folder with the server-type key, or one
    /// contract enterprise's folder with that enterprise's key.
    /// </summary>
    public class NslFile : ObjectToSend
    {
        /// <summary>
        /// The extension GetArrayFilesToSend filters on when it lists the files ready to send.
        /// </summary>
        private const string FILE_EXTENSION = ".nsl";
        /// <summary>
        /// Created and loaded at the start of each ConsolidateFiles call; HasContracts,
        /// VerifyContractUSB and GetEnterpriseToSendData read it.
        /// </summary>
        private Manager _contractManager;

        /// <summary>
        /// Read from the registry on every ConsolidateFiles call; while it is false,
        /// FindDuplicatedCounters returns at once.
        /// </summary>
        private bool _verifyDuplicatedCounters;

        /// <summary>
        /// The main queue: logs under StatusLogs of the configured work folder, and key and address
        /// taken from the Cloud or Hybrid settings.
        /// </summary>
        public NslFile() : base(new TraceHelper("SendFiles"))
        {
            WorkFolder = Settings.WorkFolder + @"\StatusLogs";
            FinalUrl = "/nHWS_5/FilesTransfer.asmx";
            switch (Settings.ServerType)
            {
                case ServerSettings.ServerType.Cloud:
                    _key = ServerSettings.CloudTormetro.EnterpriseKeyCloud;
                    // The scheme comes first, then either the data-center host or the configured
                    // other address, and then the service path.
                    _fullURL = ServerSettings.CloudTormetro.IsUseHTTPSCloud ? "https://" : "http://";
                    if (ServerSettings.CloudTormetro.IsDatacenterJalvaTecCloud)
                        _fullURL += ServerSettings.URlsDatacenterJalvaTec.NSL_JalvaTec_Server +
                                    "/nHWS_5/FilesTransfer.asmx";
                    else
                        _fullURL += ServerSettings.CloudTormetro.OtherAddressCloud + "/nHWS_5/FilesTransfer.asmx";
                    break;
                case ServerSettings.ServerType.Hybrid:
                    _key = ServerSettings.HybridTormetro.EnterpriseKeyMPS;
                    _fullURL = ServerSettings.HybridTormetro.IsUseHTTPSMPS ? "https://" : "http://";
                    if (ServerSettings.HybridTormetro.IsDatacenterJalvaTecMPS)
                        _fullURL += ServerSettings.URlsDatacenterJalvaTec.NSL_JalvaTec_Server +
                                    "/nHWS_5/FilesTransfer.asmx";
                    else
                        _fullURL += ServerSettings.HybridTormetro.OtherAddressMPS + "/nHWS_5/FilesTransfer.asmx";
                    break;
                default:
                    // For other server types the key is empty and _fullURL is left unassigned by
                    // this constructor.
                    _key = "";
                    break;
            }
        }

        /// <summary>
        /// A per-enterprise queue under ContractsManager\&lt;name&gt;\StatusLogs, matching the
        /// folder VerifyContractUSB writes that enterprise's USB files into.
        /// </summary>
        public NslFile(Enterprise enterprise)
        {
            WorkFolder = Settings.WorkFolder + @"\ContractsManager\" + enterprise.Name + @"\StatusLogs";
            FinalUrl = "/nHWS_5/FilesTransfer.asmx";
            Enterprise = enterprise;
            EnterpriseKey = enterprise.EnterpriseKey;
            _fullURL = enterprise.Address + "/nHWS_5/FilesTransfer.asmx";
            _key = enterprise.EnterpriseKey;
        }

        /// <summary>
        /// Returns true whenever it gets to the end; exceptions thrown outside the per-file try
        /// blocks, such as from Directory.GetFiles, propagate to the caller.
        /// </summary>
        public bool ConsolidateFiles()
        {
            try
            {
                // When the value is missing, the default "False" applies; text that
                // Convert.ToBoolean cannot parse throws and lands in the catch, which turns the
                // check off.
                _verifyDuplicatedCounters =
                    Convert.ToBoolean(Win32.Registry.Read(Win32.RegistryRoot.LocalMachine,
                        @"Software\JalvaTec\tormeTro\Host", "VerifyDuplicatedCounters",
                        "False"));
                TraceHelper.Write("VerifyDuplicatedCounters = " + _verifyDuplicatedCounters.ToString());
            }
            catch (Exception e)
            {
                _verifyDuplicatedCounters = false;
                TraceHelper.Write("Falha ao verificar _verifyDuplicatedCounters: " + e.Message);
            }

            TraceHelper.Write("Impressoras por NSL: " + Settings.AmountPrintersDevicesByNSL);

            //create the directory if it's necessary
            if (!Directory.Exists(WorkFolder))
            {
                Directory.CreateDirectory(WorkFolder);
            }

            //read all NSL files in the work folder
            var nslfiles = Directory.GetFiles(WorkFolder, @"*.nsl");

            //lista dos arquivos nsl que foram consolidados e serão removidos ao criar o novo xml consolidado
            var xmlFiles = new List<string>();

            //instancia do objeto que gerencia os logs
            var xmlLogFile = GetNewInstaceOfLogsManager(TraceHelper);

            // Reloaded on each pass, so contract changes apply from the next consolidation on.
            _contractManager = new Manager();
            _contractManager.LoadFile();

            foreach (var nslfile in nslfiles)
            {
                var cs = new FileInfo(nslfile);

                //checa se o arquivo está vazio. Se estiver, remove o arquivo e inutiliza a leitura
                if (cs.Length == 0)
                    try
                    {
                        TraceHelper.Write("Remover arquivo com zero kb: " + cs.Name);

                        File.Delete(cs.FullName);
                    }
                    catch (Exception er)
                    {
                        TraceHelper.Write("Falha ao remover arquivo com zero kb: " + er.Message);
                    }
                else
                {
                    Common.Metadata.StatusLogs6.FileLogInfo cnsl;
                    Common.Metadata.StatusLogs6.LogsManager logFile;
                    try
                    {
                        //encontrando atributos no nome do arquivo
                        cnsl = new Common.Metadata.StatusLogs6.FileLogInfo(cs.Name);

                        logFile = new Common.Metadata.StatusLogs6.LogsManager(nslfile, true);
                    }
                    catch (Exception e)
                    {
                        TraceHelper.Write("Falha ao abrir arquivo: " + nslfile + ". Error: " + e.Message);
                        MoveFileToErrorsFolder(nslfile, TraceHelper);
                        continue;
                    }

                    // Pointing the log at FilesToSend makes the individual WriteFile calls below
                    // write there.
                    logFile.Folder = WorkFolder + @"\FilesToSend\";
                    if (!Directory.Exists(WorkFolder + @"\FilesToSend"))
                        Directory.CreateDirectory(WorkFolder + @"\FilesToSend");
                    logFile.EnterpriseKey = EnterpriseKey;
                    // Runs before the rename below, so any copy made for duplicated counters keeps
                    // the source file's name; FindDuplicatedCounters restores Folder when it is
                    // done.
                    FindDuplicatedCounters(logFile, true);
                    // Files of versions 4 and 5 are never merged; each is rewritten alone under a
                    // name generated from its own IP and file time.
                    if (cnsl.Version == 4 || cnsl.Version == 5)
                    {
                        logFile.Filename = cnsl.Generate(cnsl.IPAddress, cnsl.DateTimeFile,
                            Common.Metadata.General.CompressionMethod.cmpGZipStream, Common.Metadata.General.CryptographyMethod.crtRijndaelManaged);

                        // IndexOf > 0 requires "usb.nsl" somewhere after the first character. The
                        // name is upper-cased and its hash+".NSL" ending becomes "USB.NSL", so the
                        // USB marker survives the new name.
                        if (cs.Name.ToLower().IndexOf("usb.nsl") > 0)
                            logFile.Filename = logFile.Filename.ToUpper().Replace(cnsl.Hash + ".NSL", "USB.NSL");

                        try
                        {
                            // Contract routing applies only to USB files, and only when printers
                            // by contract are enabled; every other file is written as is.
                            if (Settings.EnablePrintersByContract && cs.Name.ToLower().IndexOf("usb.nsl") > 0)
                                VerifyContractUSB(logFile);
                            else
                                logFile.WriteFile();
                        }
                        catch (Exception e)
                        {
                            TraceHelper.Write("Falha ao Salvar arquivo: " + nslfile + ". Error: " + e.Message);
                            MoveFileToErrorsFolder(nslfile, TraceHelper);
                            continue;
                        }

                        //remove the arquivo depois de escrever na FilesToSend
                        try
                        {
                            // The source is deleted only after a successful write; if this delete
                            // fails, the source stays and the next pass writes it again.
                            File.Delete(nslfile);
                        }
                        catch (Exception e)
                        {
                            TraceHelper.Write(
                                "Falha ao remover arquivos versão 05 ou 04 já escrito na files to send: " + e.Message);
                        }
                    }
                    else if (cnsl.Version == 6 && cs.Name.ToLower().IndexOf("usb.nsl") > 0)
                    {
                        try
                        {
                            logFile.Filename = cnsl.Generate(cnsl.IPAddress, cnsl.DateTimeFile,
                                Common.Metadata.General.CompressionMethod.cmpGZipStream, Common.Metadata.General.CryptographyMethod.crtRijndaelManaged);

                            if (cs.Name.ToLower().IndexOf("usb.nsl") > 0)
                                logFile.Filename = logFile.Filename.ToUpper().Replace(cnsl.Hash + ".NSL", "USB.NSL");

                            if (Settings.EnablePrintersByContract)
                                VerifyContractUSB(logFile);
                            else
                                logFile.WriteFile();
                        }
                        catch (Exception e)
                        {
                            TraceHelper.Write("Falha ao Salvar arquivo: " + nslfile + ". Error: " + e.Message);
                            MoveFileToErrorsFolder(nslfile, TraceHelper);
                            continue;
                        }
                        //remove o arquivo depois de escrever na FilesToSend
                        try
                        {
                            File.Delete(nslfile);
                        }
                        catch (Exception e)
                        {
                            TraceHelper.Write(
                                "Falha ao remover arquivos versão 06 USB já escrito na files to send: " + e.Message);
                        }
                    }
                    else
                    {
                        // Merging uses only the source file's first printer, matched by ID against
                        // the printers already in the batch.
                        var find = xmlLogFile.PrintersDevicesList.Find(p => p.ID == logFile.PrintersDevicesList[0].ID);
                        if (find == null)
                        {
                            // A new printer joins the batch, and its source file is remembered so
                            // that it can be deleted once the batch is on disk.
                            xmlLogFile.PrintersDevicesList.Add(logFile.PrintersDevicesList[0]);
                            //guarda o nome de cada nsl para remover caso tenha inserido em algum nsl gerado
                            xmlFiles.Add(nslfile);

                            //cria um novo log caso alcance o número máximo de impressoras por arquivo
                            if (xmlLogFile.PrintersDevicesList.Count >= Settings.AmountPrintersDevicesByNSL)
                            {
                                TraceHelper.Write(string.Format("Número de impressoras = {0}, escrevendo log: {1}",
                                    Settings.AmountPrintersDevicesByNSL, xmlLogFile.FullPath));
                                xmlLogFile.WriteFile();

                                //remove todos os nsls que foram inseridos
                                foreach (var nslFileRemove in xmlFiles)
                                    try
                                    {
                                        File.Delete(nslFileRemove);
                                    }
                                    catch (Exception e)
                                    {
                                        TraceHelper.Write("Falha ao remover arquivo consolidado na files to send: " +
                                                          e.Message);
                                    }

                                xmlFiles.Clear();
                                //cria nova instância do gereciador de logs
                                xmlFiles = new List<string>();
                                xmlLogFile = GetNewInstaceOfLogsManager(TraceHelper);
                            }
                        }
                        else if (logFile.PrintersDevicesList[0].CountersList.Count == 0 &&
                                 logFile.PrintersDevicesList[0].ReadingsList.Count > 0)
                        {
                            find.ReadingsList.Add(logFile.PrintersDevicesList[0].ReadingsList[0]);
                            xmlFiles.Add(nslfile);
                            TraceHelper.Write("Impressora já existente, porém somente suprimentos. AddressName: " +
                                              logFile.PrintersDevicesList[0].AddressName);
                        }
                        else
                        {
                            //caso a impressora já exista no arquivo consolidado, um novo log será escrito para outra instância do arquivo
                            if (xmlLogFile.PrintersDevicesList.Count > 0)
                            {
                                TraceHelper.Write("Impressora já existente, escrevendo log e criando novo. Total de impressoras: " +
                                                 xmlLogFile.PrintersDevicesList.Count);
                                xmlLogFile.WriteFile();
                            }

                            //remove todos os nsls que foram inseridos
                            foreach (var nslFileRemove in xmlFiles)
                                try
                                {
                                    File.Delete(nslFileRemove);
                                }
                                catch (Exception e)
                                {
                                    TraceHelper.Write("Falha ao remover arquivo consolidado na files to send: " +
                                                      e.Message);
                                }

                            xmlFiles.Clear();
                            //cria nova instância do gereciador de logs
                            xmlFiles = new List<string>();
                            xmlLogFile = GetNewInstaceOfLogsManager(TraceHelper);

                            xmlLogFile.PrintersDevicesList.Add(logFile.PrintersDevicesList[0]);
                            xmlFiles.Add(nslfile);
                        }
                    }
                }
            }

            // Writes the final partial batch; when no printer was merged, nothing is written.
            if (xmlLogFile.PrintersDevicesList.Count > 0)
            {
                TraceHelper.Write("Escrevendo ultimo log a ser consolidado. Total de impressoras: " +
                                  xmlLogFile.PrintersDevicesList.Count);
                xmlLogFile.WriteFile();
            }

            //remove todos os nsls que foram inseridos
            foreach (var nslFileRemove in xmlFiles)
                try
                {
                    File.Delete(nslFileRemove);
                }
                catch (Exception e)
                {
                    TraceHelper.Write("Falha ao remover arquivo consolidado na files to send: " + e.Message);
                }

            xmlFiles.Clear();


            // The second check reads every .nsl now in FilesToSend, including files left there
            // from earlier passes, and puts its copies in the AfterConsolidation folder.
            if (_verifyDuplicatedCounters)
            {
                TraceHelper.Write("Iniciando rotina de verificação de contadores duplicados nos arquivos NLS consolidados.");
                var duplicateCountersDir = Directory.GetFiles(WorkFolder + @"\FilesToSend\", @"*.nsl");
                foreach (var fileNsl in duplicateCountersDir)
                {
                    FindDuplicatedCounters(new Common.Metadata.StatusLogs6.LogsManager(fileNsl, true), false);
                }
            }
            return true;
        }

        /// <summary>
        /// Compares counter types by their string form within each printer. For counters [Total,
        /// Color, Total], the second Total is logged and the printer is flagged. A copy of the
        /// whole log file is written to the folder for the given phase once for each flagged
        /// printer, and each copy has the same name.
        /// </summary>
        private void FindDuplicatedCounters(Common.Metadata.StatusLogs6.LogsManager fileToFindDuplicatedCounters,
            bool isBeforeConsolidation)
        {
            if (!_verifyDuplicatedCounters) return;
            var duplicatedCountersDirectory = WorkFolder + @"\CountersDuplicatedBeforeConsolidation";
            if (!isBeforeConsolidation)
                duplicatedCountersDirectory = WorkFolder + @"\CountersDuplicatedAfterConsolidation";
            if (!Directory.Exists(duplicatedCountersDirectory))
                Directory.CreateDirectory(duplicatedCountersDirectory);

            foreach (var printer in fileToFindDuplicatedCounters.PrintersDevicesList)
            {
                var counterTypeCountersList = new List<string>();
                var existeDuplicc = false;
                foreach (var counter in printer.CountersList)
                {
                    var duplicatedCounter = counterTypeCountersList.Find(c => counter.CounterType.ToString() == c);
                    if (duplicatedCounter != null)
                    {
                        TraceHelper.Write(counter.CounterType.ToString() + " duplicado no NSL: " +
                                          fileToFindDuplicatedCounters.Filename + " Printer: " +
                                          printer.AddressName + " - " + printer.SerialNumber + " - " +
                                          printer.Manufacturer + " " + printer.ModelName);
                        existeDuplicc = true;
                    }

                    counterTypeCountersList.Add(counter.CounterType.ToString());
                }

                if (existeDuplicc)
                {
                    // Folder is swapped only for this write and restored in finally, so the
                    // caller's later WriteFile still goes to FilesToSend even if this write fails.
                    var originalFolder = fileToFindDuplicatedCounters.Folder;
                    try
                    {
                        fileToFindDuplicatedCounters.Folder = duplicatedCountersDirectory;
                        fileToFindDuplicatedCounters.WriteFile();
                    }
                    catch (Exception)
                    {
                        TraceHelper.Write("Falha ao escerver NSL na pasta de contadores duplicados: " +
                                          fileToFindDuplicatedCounters.Filename);
                    }
                    finally
                    {
                        fileToFindDuplicatedCounters.Folder = originalFolder;
                    }
                }
            }
        }

        /// <summary>
        /// True when at least one loaded contract lists a printer; a null manager, no contracts, or
        /// contracts without printers give false.
        /// </summary>
        private bool HasContracts()
        {
            if (_contractManager == null || _contractManager.ContractList.Count == 0) return false;
            foreach (var contract in _contractManager.ContractList)
                if (contract.Printers.Count > 0)
                    return true;
            return false;
        }

        /// <summary>
        /// With no contract printers and no request to send to the default enterprise, the whole
        /// file goes out once under the server-type key. Otherwise each printer gets its own file.
        /// A printer matched to a contract goes to that enterprise's FilesToSend with its key. A
        /// copy under _key also goes to this queue for unmatched printers, or for every printer
        /// when SendDataToDefaultEnterprise is set.
        /// </summary>
        private void VerifyContractUSB(Common.Metadata.StatusLogs6.LogsManager logFile)
        {
            if (!HasContracts() && !_contractManager.SendDataToDefaultEnterprise)
            {
                // The key comes from the server-type settings rather than from _key, which differs
                // on a per-enterprise instance.
                logFile.EnterpriseKey = GetEnterpriseKey();
                logFile.Filename = logFile.Filename.ToUpper().Replace(logFile.FileLogInfo.Hash + ".NSL",
                                        "USB.NSL");
                logFile.Folder = WorkFolder + @"\FilesToSend";
                if (!Directory.Exists(logFile.Folder))
                    Directory.CreateDirectory(logFile.Folder);
                logFile.WriteFile();
            }
            else
            {
                foreach (var printer in logFile.PrintersDevicesList)
                {
                    var printerDevice = new PrinterDevice();
                    printerDevice.SerialNumber = printer.SerialNumber;
                    printerDevice.MacAddress = printer.AddressMac;
                    var enterprise = GetEnterpriseToSendData(printerDevice);
                    Common.Metadata.StatusLogs6.LogsManager newLogFile = null;
                    if (enterprise != null)
                    {
                        // Each file for one printer gets a fresh name but copies the computer
                        // metadata and product fields of the source log.
                        newLogFile = GetNewInstaceOfLogsManager(TraceHelper, logFile);
                        newLogFile.PrintersDevicesList.Add(printer);
                        newLogFile.EnterpriseKey = enterprise.EnterpriseKey;
                        newLogFile.Filename = newLogFile.Filename.ToUpper().Replace(newLogFile.FileLogInfo.Hash + ".NSL",
                                        "USB.NSL");
                        // Built from the root work folder, so the file lands in the queue that
                        // NslFile(enterprise) lists for that enterprise.
                        newLogFile.Folder = Settings.WorkFolder + @"\ContractsManager\" + enterprise.Name + @"\StatusLogs\FilesToSend";
                        if (!Directory.Exists(newLogFile.Folder))
                            Directory.CreateDirectory(newLogFile.Folder);
                        newLogFile.WriteFile();
                        // Unless the default enterprise also wants the data, a matched printer
                        // gets no copy in this queue.
                        if (!_contractManager.SendDataToDefaultEnterprise)
                            continue;
                    }

                    // Reached for printers that match no contract, and for matched printers when
                    // SendDataToDefaultEnterprise is true.
                    newLogFile = GetNewInstaceOfLogsManager(TraceHelper, logFile);
                    newLogFile.PrintersDevicesList.Add(printer);
                    newLogFile.EnterpriseKey = _key;
                    newLogFile.Filename = newLogFile.Filename.ToUpper().Replace(newLogFile.FileLogInfo.Hash + ".NSL",
                                        "USB.NSL");
                    newLogFile.Folder = WorkFolder + @"\FilesToSend";
                    if (!Directory.Exists(newLogFile.Folder))
                        Directory.CreateDirectory(newLogFile.Folder);
                    newLogFile.WriteFile();
                }
            }
        }

        /// <summary>
        /// Returns the same key the parameterless constructor picks, and an empty string for server
        /// types other than Cloud and Hybrid.
        /// </summary>
        private string GetEnterpriseKey()
        {
            switch (Settings.ServerType)
            {
                case ServerSettings.ServerType.Cloud:
                    return ServerSettings.CloudTormetro.EnterpriseKeyCloud;
                case ServerSettings.ServerType.Hybrid:
                    return ServerSettings.HybridTormetro.EnterpriseKeyMPS;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Serial number takes priority, and the MAC address is tried only when the serial is
        /// empty, so a serial that matches no contract is not retried by MAC. The first contract in
        /// list order wins, and matching uses exact string equality.
        /// </summary>
        private Enterprise GetEnterpriseToSendData(PrinterDevice pd)
        {
            if (!string.IsNullOrEmpty(pd.SerialNumber))
            {
                foreach (var contract in _contractManager.ContractList)
                {
                    if (contract.Printers.Exists(
                            printer => printer.SerialNumber == pd.SerialNumber))
                        return contract.Enterprise;
                }
            }
            else if (!string.IsNullOrEmpty(pd.MacAddress))
            {
                foreach (var contract in _contractManager.ContractList)
                {
                    if (contract.Printers.Exists(
                            printer => printer.MACAddress == pd.MacAddress))
                        return contract.Enterprise;
                }
            }

            return null;
        }

        /// <summary>
        /// The target is the main StatusLogs\Errors folder, even for a per-enterprise instance. If
        /// the move fails, for example because a file of that name already exists there, the error
        /// is logged and the file stays where it is.
        /// </summary>
        private void MoveFileToErrorsFolder(string nslFile, TraceHelper trace)
        {
            try
            {
                if (!Directory.Exists(Settings.WorkFolder + @"\StatusLogs\Errors"))
                    Directory.CreateDirectory(Settings.WorkFolder + @"\StatusLogs\Errors");

                var fileToMove = new FileInfo(nslFile);
                fileToMove.MoveTo(Settings.WorkFolder + @"\StatusLogs\Errors\" + fileToMove.Name);
            }
            catch (Exception e)
            {
                trace.Write("Falha ao mover arquivo para Errors: " + e.Message);
            }
        }

        private Common.Metadata.StatusLogs6.LogsManager GetNewInstaceOfLogsManager(TraceHelper trace)
        {
            return GetNewInstaceOfLogsManager(trace, null);
        }

        private Common.Metadata.StatusLogs6.LogsManager GetNewInstaceOfLogsManager(TraceHelper trace, Common.Metadata.StatusLogs6.LogsManager log)
        {
            var newLog = new Common.Metadata.StatusLogs6.LogsManager();
            var finalPath = WorkFolder + @"\FilesToSend";
            if (!Directory.Exists(finalPath)) Directory.CreateDirectory(finalPath);
            newLog.Folder = WorkFolder + @"\FilesToSend";
            // Collected even when a source log is given, because its first address names the new
            // file.
            var computerMetadata = GetComputerMetadata();

            string filename;
            try
            {
                filename = new Common.Metadata.StatusLogs6.FileLogInfo().Generate(computerMetadata.NetworksAddresses[0].IP, DateTime.Now,
                    Common.Metadata.General.CompressionMethod.cmpGZipStream, Common.Metadata.General.CryptographyMethod.crtRijndaelManaged);
            }
            catch (Exception e)
            {
                trace.Write("Erro ao gerar novo nome para o NSL. Description: " + e.Message);
                filename = new Common.Metadata.StatusLogs6.FileLogInfo().Generate("0.0.0.0", DateTime.Now,
                    Common.Metadata.General.CompressionMethod.cmpGZipStream, Common.Metadata.General.CryptographyMethod.crtRijndaelManaged);
            }

            newLog.FileLogInfo = new Common.Metadata.StatusLogs6.FileLogInfo(filename);
            newLog.Filename = filename;
            newLog.ComputerMetadata = log != null ? log.ComputerMetadata : computerMetadata;
            // This is the instance's key; VerifyContractUSB overwrites it on the logs it creates.
            newLog.EnterpriseKey = EnterpriseKey;
            trace.Write("EnterpriseKey: " + newLog.EnterpriseKey);
            newLog.ProductName = log != null ? log.ProductName : "tormeTro Host";
            newLog.ProductVersion = log != null ? log.ProductVersion : Settings.Version;
            // Uses the local Windows time zone unless settings force the configured one.
            newLog.TimeZoneID = !Settings.IsToForceTimeZoneLocal
                ? Common.Metadata.General.TimeZoneHelper.GetLocalTimeZone(TimeZoneInfo.Local.Id)
                : Settings.TimeZoneLocal;
            newLog.PrintersDevicesList = new List<Common.Metadata.StatusLogs6.PrinterDevice>();
            return newLog;
        }

        /// <summary>
        /// Gathers the machine name, operating system and addresses. A failure in the address
        /// lookup is swallowed and leaves the entries added so far, which may be none.
        /// </summary>
        private Common.Metadata.StatusLogs6.ComputerMetadata GetComputerMetadata()
        {
            var computerMetadata = new Common.Metadata.StatusLogs6.ComputerMetadata();
            computerMetadata.ComputerName = Environment.MachineName;
            computerMetadata.OperationalSystem = MiscUtils.GetOperatingSystem();

            string[] ipAddresses = null;
            string[] masks = null;
            string[] tags = null;

            try
            {
                MiscUtils.GetServerAddress(ref ipAddresses, ref masks, ref tags);

                // Entry i pairs IP i with mask i and with the MAC address looked up for that IP.
                for (var i = 0; i < ipAddresses.Length; i++)
                {
                    var addr = new Common.Metadata.StatusLogs6.NetworkAddress();
                    addr.IP = ipAddresses[i];
                    addr.Mask = masks[i];
                    addr.MacAddress = MiscUtils.GetMacAddress(ipAddresses[i]);

                    computerMetadata.NetworksAddresses.Add(addr);
                }
            }
            catch
            {
            }

            // A stored value is used as is; a generated name is not written back by this method,
            // so it is generated again on later calls.
            var strong = (string) Win32.Registry.Read(Win32.RegistryRoot.LocalMachine,
                @"Software\Microsoft\Windows NT\CurrentVersion\Print\Printers", "JalvaTecSN", "");
            if (strong == "")
            {
                // This uses the first network address, or "0.0.0.0" if none was found and no
                // stored name exists.
                computerMetadata.StrongName =
                    MiscUtils.GenereteNewStrongName(computerMetadata.NetworksAddresses.Count > 0 ? computerMetadata.NetworksAddresses[0].IP : "0.0.0.0", computerMetadata.ComputerName);
            }
            else
            {
                computerMetadata.StrongName = strong;
            }

            return computerMetadata;
        }

        /// <summary>
        /// Consolida os arquivos de nsl, realizando o processo de consolidação.
        /// </summary>
        public static void ConsolidatePrintersDataFiles()
        {
            // Each enterprise pass has its own try, so one failing enterprise does not stop the
            // rest. An exception while loading the manager jumps to the outer catch and also skips
            // the main pass, and nothing is rethrown.
            TraceHelper th = new TraceHelper("NSL - Consolidation");

            try
            {
                if (Settings.EnablePrintersByContract)
                {
                    Manager oManager = new Manager();
                    oManager.LoadFile();

                    foreach (var enterprise in oManager.EnterpriseList)
                    {
                        try
                        {
                            new NslFile(enterprise).ConsolidateFiles();
                        }
                        catch (Exception)
                        {
                            th.Write("Erro ao realizar a consolidação de nsl por contrato, na empresa: " + enterprise.Name);
                        }
                    }
                }

                th.Write("Iniciando processo de consolidação.");
                //Efetua a consolidação do arquivo nsl principal.
                new NslFile().ConsolidateFiles();
                th.Write("Rotina concluída.");

            }
            catch (Exception ex)
            {
                th.Write("Erro durante o processo de consolidação de NSL: " + ex);
            }
        }

        /// <summary>
        /// The folder is created first so that listing works on a fresh install; only this
        /// instance's FilesToSend is listed.
        /// </summary>
        public override List<string> GetArrayFilesToSend()
        {
            var folder = WorkFolder + @"\FilesToSend";
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            return GetFilesFromFolder(folder, FILE_EXTENSION);
        }
    }
}
