/*
 * Turns one monitored printer's latest counter and supply readings into a status-log record and
 * writes it out as a file. A constructor fixes the target folder, the enterprise key and whether
 * location and contact are sent. GenerateNSL then builds a LogsManager through
 * GetNewInstaceOfLogsManager, which also gathers host metadata. It copies the printer fields into
 * a StatusLogs6 PrinterDevice, converts counters and supplies with the Get...FromPrinter helpers,
 * and calls WriteFile. Each GenerateNSL call names a new file from the host's first IP and the
 * current time. Failures in address lookup, file naming and file writing go to the trace instead
 * of being thrown.
 */
using System;
using System.Collections.Generic;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.Tracer;
using System.IO;
using JalvaTec.tormeTro.Common.Metadata.StatusLogs6;
using JalvaTec.tormeTro.Common.Metadata.General;
using JalvaTec.tormeTro.Host.ContractManager.Business;
using JalvaTec.Core.Win32;
using PrinterDevice = JalvaTec.tormeTro.Host.Business.PrinterDevice;
using SupplyReading = JalvaTec.tormeTro.Common.Metadata.StatusLogs6.SupplyReading;
using SupplyHistoric = JalvaTec.tormeTro.Common.Metadata.StatusLogs6.SupplyHistoric;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Service
{
    /// <summary>
    /// Each instance keeps a reference to one printer object, and GenerateNSL reads that object's
    /// current readings on every call, so later updates to it show up in the next file.
    /// </summary>
    public class ManagerNSL
    {
        #region Atributos

        /// <summary>
        /// The trace is keyed by the printer's address name, so every message here belongs to that
        /// one device.
        /// </summary>
        private TraceHelper _trace = null;
        private PrinterDevice _printerDevice = null;
        /// <summary>
        /// Folder for status-log files; it is created on demand in GetNewInstaceOfLogsManager, not
        /// in the constructor.
        /// </summary>
        private readonly string _workfolder;
        /// <summary>
        /// Enterprise key written into each file. It is empty for a local server and stays null
        /// when the server type matches none of the cases in the second constructor.
        /// </summary>
        private readonly string _key;
        /// <summary>
        /// Read once at construction, so a later change to the setting takes effect only in a new
        /// instance.
        /// </summary>
        private bool _sendPrinterLocation;

        #endregion

        #region Construtores
        /// <summary>
        /// Used for an enterprise handled by the contracts manager: files go to
        /// WorkFolder\ContractsManager\&lt;enterprise name&gt;\StatusLogs and carry that
        /// enterprise's own key.
        /// </summary>
        public ManagerNSL(PrinterDevice printerDevice, Enterprise enterprise)
        {
            this._trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            this._printerDevice = printerDevice;
            
            this._key = enterprise.EnterpriseKey;
            this._workfolder = Settings.WorkFolder + "\\ContractsManager\\" + enterprise.Name + "\\StatusLogs";
            this._sendPrinterLocation = MonitorationSettings.SendPrinterLocation;
        }

        /// <summary>
        /// Used without an enterprise: the key follows the configured server type and files go
        /// straight under WorkFolder\StatusLogs.
        /// </summary>
        public ManagerNSL(PrinterDevice printerDevice)
        {
            this._trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            this._printerDevice = printerDevice;

            // Cloud and Hybrid read their key from different server settings, and Local
            // deliberately sends an empty key.
            switch (Settings.ServerType)
            {
                case ServerSettings.ServerType.Cloud:
                    this._key = ServerSettings.CloudTormetro.EnterpriseKeyCloud;
                    break;
                case ServerSettings.ServerType.Hybrid:
                    this._key = ServerSettings.HybridTormetro.EnterpriseKeyMPS;

                    break;
                case ServerSettings.ServerType.Local:
                    this._key = "";
                    break;

            }
            this._workfolder = Settings.WorkFolder + "\\StatusLogs";
            this._sendPrinterLocation = MonitorationSettings.SendPrinterLocation;

        }
        #endregion

        #region Metodos

        public void GenerateNSL()
        {
            // Returns early only when there are neither counter groups nor supply historics. With
            // either one present a file is still written, and the missing part comes out empty.
            if (this._printerDevice.CountersGroupsReadingsList.Count == 0 && this._printerDevice.SuppliesReading.SuppliesHistorics.Count == 0)
            {
                this._trace.Write("Impressora sem suprimentos, cancelando a geração de NSL");
                return;
            }

            // Building the LogsManager first creates the folder and fixes the file name, so the
            // name can be traced before any printer data is copied.
            LogsManager logsManager = this.GetNewInstaceOfLogsManager();

            _trace.Write("Nome do arquivo: " + logsManager.FullPath);

            JalvaTec.tormeTro.Common.Metadata.StatusLogs6.PrinterDevice nslPrinter = new JalvaTec.tormeTro.Common.Metadata.StatusLogs6.PrinterDevice();

            nslPrinter.ID = this._printerDevice.Id;
            nslPrinter.AddressMac = this._printerDevice.MacAddress;
            nslPrinter.AddressName = this._printerDevice.AddressName;
            // The port is always the fixed value 9100 and is not read from the device.
            nslPrinter.AddressPort = "9100";
            // A null firmware version is stored as an empty string.
            if (string.IsNullOrEmpty(this._printerDevice.FirmwareVersion))
            {
                nslPrinter.FirmwareVersion = "";
            }
            else
            {
                nslPrinter.FirmwareVersion = this._printerDevice.FirmwareVersion;
            }
            nslPrinter.IsColor = this._printerDevice.IsColor;
            nslPrinter.IsCopier = this._printerDevice.IsCopier;
            nslPrinter.IsDuplex = this._printerDevice.IsDuplex;
            nslPrinter.IsFax = this._printerDevice.IsFax;
            nslPrinter.IsScan = this._printerDevice.IsScan;
            // Location and contact stay unset unless the setting captured in the constructor
            // allows them.
            if (this._sendPrinterLocation)
            {
                nslPrinter.Location = this._printerDevice.Location;
                nslPrinter.Contact = this._printerDevice.Contact;
            }
            nslPrinter.Manufacturer = this._printerDevice.Manufacturer;
            nslPrinter.ModelName = this._printerDevice.Model;
            // The name read over SNMP replaces the locally assigned name only when the device is
            // flagged to use it.
            if (this._printerDevice.IsUseMibPrinterDeviceName)
                nslPrinter.PrinterName = this._printerDevice.MibPrinterDeviceName;
            else
                nslPrinter.PrinterName = this._printerDevice.PrinterDeviceNamed;
            nslPrinter.PrinterType = PrinterTypes.Types.SNMP;
            nslPrinter.SerialNumber = this._printerDevice.SerialNumber;
            nslPrinter.Tag = this._printerDevice.Tag;
            // Only the first counter group is converted; see GetCountersListFromPrinter.
            nslPrinter.CountersList = this.GetCountersListFromPrinter(this._printerDevice.CountersGroupsReadingsList);
            nslPrinter.ReadingsList = this.GetReadingListFromPrinter(this._printerDevice.SuppliesReading);

            _trace.Write("Total de Suprimentos: " + nslPrinter.ReadingsList.Count.ToString());
            _trace.Write("Total de Contadores: " + nslPrinter.CountersList.Count.ToString());
            // GetReadingListFromPrinter always returns exactly one reading, so the supplies date
            // is used whenever no counter was converted. The counter group's date wins as soon as
            // at least one counter exists.
            if (nslPrinter.CountersList.Count > 0)
            {
                //atualiza a data da última leitura com a da leitura de contadores
                nslPrinter.LastRead = this._printerDevice.CountersGroupsReadingsList[0].DateTimeRead;
            }
            else if (nslPrinter.ReadingsList.Count > 0)
            {
                //atualiza a data da última leitura com a da leitura de suprimentos
                nslPrinter.LastRead = this._printerDevice.SuppliesReading.DateTimeRead;
            }
            // The file holds a single printer per GenerateNSL call.
            logsManager.PrintersDevicesList.Add(nslPrinter);
            
            // The JSON is built only for the trace; the file itself is produced by WriteFile.
            string nslPrinterSerialized = Newtonsoft.Json.JsonConvert.SerializeObject(nslPrinter);
            _trace.Write("Objeto nslPrinter serializado: " + nslPrinterSerialized);

            // Stamped just before writing, so this is never earlier than the time used for the
            // file name.
            logsManager.CreatedDateTime = DateTime.Now;

            try
            {
                // A write error is traced and swallowed, so callers never see it.
                logsManager.WriteFile();
            }
            catch (Exception ex)
            {
                _trace.Write("Erro ao escrever arquivo NSL: " + ex.Message + " Stack Trace: " + ex.StackTrace);
            }
            _trace.Write("Arquivo escrito com sucesso.\r\n");
        }

        /// <summary>
        /// Prepares a LogsManager for one file. It ensures the folder exists, collects host
        /// metadata, derives the file name from the first host IP and the current time, and fills
        /// the key, product and time-zone fields.
        /// </summary>
        private LogsManager GetNewInstaceOfLogsManager()
        {
            LogsManager logsManager = new LogsManager();
            if (!Directory.Exists(this._workfolder))
            {
                Directory.CreateDirectory(this._workfolder);
            }

            logsManager.Folder = this._workfolder;

            ComputerMetadata computerMetadata = this.GetComputerMetadata();
            string filename;
            try
            {
                filename = new FileLogInfo().Generate(computerMetadata.NetworksAddresses[0].IP, DateTime.Now,
                    CompressionMethod.cmpNone, CryptographyMethod.crtNone);
            }
            catch (Exception ex)
            {
                _trace.Write("Erro ao gerar novo nome para o NSL. Description: " + ex.Message);
                filename = new FileLogInfo().Generate("0.0.0.0", DateTime.Now,
                    CompressionMethod.cmpNone, CryptographyMethod.crtNone);
            }

            // FileLogInfo and Filename are both set from the same generated name.
            logsManager.FileLogInfo = new FileLogInfo(filename);
            logsManager.Filename = filename;

            logsManager.ComputerMetadata = computerMetadata;

            _trace.Write("Full path do NSL = " + logsManager.FullPath);
           

            logsManager.EnterpriseKey = this._key;
            // Only whether the key is empty gets traced; the key itself is masked.
            _trace.Write("EnterpriseKey: " + (string.IsNullOrEmpty(this._key) ? "(vazia)" : "****"));

            logsManager.ProductName = "tormeTro Host";
            logsManager.ProductVersion = Settings.Version;
            // A time zone forced in settings overrides the one derived from the machine's local
            // time-zone ID.
            logsManager.TimeZoneID = Settings.IsToForceTimeZoneLocal
                ? Settings.TimeZoneLocal
                : TimeZoneHelper.GetLocalTimeZone(TimeZoneInfo.Local.Id);

            _trace.Write("TimeZoneInfo.Local.Id: " + TimeZoneInfo.Local.Id);
            _trace.Write("IsToForceTimeZoneLocal: " + Settings.IsToForceTimeZoneLocal);
            _trace.Write("TimeZoneID: " + logsManager.TimeZoneID);
            return logsManager;
        }

        /// <summary>
        /// Wraps the single device reading in a list of exactly one element, copying its counters,
        /// date and converted supply historics. An empty historic list still yields that one
        /// element.
        /// </summary>
        private List<SupplyReading> GetReadingListFromPrinter(JalvaTec.tormeTro.Host.Business.SupplyReading sr)
        {
            List<SupplyReading> readings = new List<SupplyReading>();

            SupplyReading reading = new SupplyReading();
            reading.Id = sr.Id;
            reading.CounterColor = sr.CounterColor;
            reading.CounterTotal = sr.CounterTotal;
            reading.DateTimeRead = sr.DateTimeRead;
            reading.SuppliesHistorics = this.GetSuppliesListFromPrinter(sr.SuppliesHistorics);

            readings.Add(reading);
            return readings;
        }

        /// <summary>
        /// Maps each host supply historic to the status-log shape, renaming fields: Capacity
        /// becomes MaxCapacity, Description becomes ModelName and StatusRemain becomes
        /// StatusPercent.
        /// </summary>
        private List<SupplyHistoric> GetSuppliesListFromPrinter(IEnumerable<JalvaTec.tormeTro.Host.Business.SupplyHistoric> list)
        {
            List<SupplyHistoric> historics = new List<SupplyHistoric>();

            foreach (JalvaTec.tormeTro.Host.Business.SupplyHistoric row in list)
            {
                SupplyHistoric historicReg = new SupplyHistoric();
                historicReg.ClientControlID = row.ClientControlID;
                historicReg.MaxCapacity = row.Capacity;
                historicReg.ModelName = row.Description;
                historicReg.PartNumber = row.PartNumber;
                historicReg.SerialNumber = row.SerialNumber;
                historicReg.StatusPercent = row.StatusRemain;
                historicReg.SupplyColorType =  JalvaTec.tormeTro.Common.Metadata.StatusLogs6.ColorTypes.GetColorType(row.ColorValue);
                // The numeric type ID is cast to SupplyTypes.Types and sent as its name. An ID
                // with no matching member comes out as its digits, e.g. 99 becomes "99".
                historicReg.SupplyType = ((SupplyTypes.Types)row.SupplyTypeID).ToString();

                historics.Add(historicReg);
            }

            return historics;
        }

        /// <summary>
        /// Returns an empty list for a null or empty group list; otherwise it converts only the
        /// counters of the first group and ignores the rest.
        /// </summary>
        private List<Counter> GetCountersListFromPrinter(List<CountersGroupReading> list)
        {
            if (list == null || list.Count == 0)
            {
                return new List<Counter>();
            }

            List<Counter> counters = new List<Counter>();

            foreach (JalvaTec.tormeTro.Host.Business.Counters.Counter row in list[0].CountersList)
            {
                Counter counterReg = new Counter();
                // The type is sent as its name string. Mono maps to CounterNumberBlack, Color to
                // CounterNumberColor and Total to CounterNumber.
                counterReg.CounterType = row.Type.ToString();
                counterReg.CounterNumberBlack = row.Mono;
                counterReg.CounterNumberColor = row.Color;
                counterReg.CounterNumber = row.Total;

                counters.Add(counterReg);
            }

            return counters;
        }

        /// <summary>
        /// Describes the host: machine name, operating system, one NetworkAddress per IP, and a
        /// strong name taken from the registry or generated.
        /// </summary>
        private ComputerMetadata GetComputerMetadata()
        {
            ComputerMetadata computerMetadata = new ComputerMetadata();

            computerMetadata.ComputerName = Environment.MachineName;
            computerMetadata.OperationalSystem = MiscUtils.GetOperatingSystem();

            string[] ips = null;
            string[] mascaras = null;
            string[] gateways = null;

            try
            {
                // The three arrays are filled by reference. The loop reads masks at the same index
                // as IPs, so it relies on the two arrays being parallel.
                MiscUtils.GetServerAddress(ref ips, ref mascaras, ref gateways);

                for (int i = 0; i < ips.Length; i++)
                {
                    JalvaTec.tormeTro.Common.Metadata.StatusLogs6.NetworkAddress networkAddress
                        = new JalvaTec.tormeTro.Common.Metadata.StatusLogs6.NetworkAddress();

                    networkAddress.IP = ips[i];
                    networkAddress.Mask = mascaras[i];
                    networkAddress.MacAddress = MiscUtils.GetMacAddress(ips[i]);

                    computerMetadata.NetworksAddresses.Add(networkAddress);
                }
            }
            catch (Exception ex)
            {
                // After a failure the address list holds only the entries added before it,
                // possibly none. An empty list later makes the file name and strong name fall back
                // to 0.0.0.0.
                this._trace.Write("Erro. Descrição: " + ex);
            }

            // Reads the JalvaTecSN value under the local-machine print Printers key, passing an
            // empty string as the default.
            string strongName = Registry.Read(RegistryRoot.LocalMachine
                , @"Software\Microsoft\Windows NT\CurrentVersion\Print\Printers"
                , "JalvaTecSN"
                , "");

            if (strongName == "")
            {
                // Reached only when the registry value is empty. This uses the first host
                // address, which exists only if the address lookup above succeeded and found at
                // least one IP; an empty list falls back to "0.0.0.0".
                computerMetadata.StrongName = MiscUtils.GenereteNewStrongName(computerMetadata.NetworksAddresses.Count > 0 ? computerMetadata.NetworksAddresses[0].IP : "0.0.0.0"
                    , computerMetadata.ComputerName);
            }
            else
            {
                // A non-empty registry value is used unchanged, and the address list plays no part
                // in it.
                computerMetadata.StrongName = strongName;
            }

            return computerMetadata;
        }

        #endregion
    }
}
