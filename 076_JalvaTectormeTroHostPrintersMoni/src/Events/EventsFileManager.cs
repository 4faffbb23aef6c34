/*
 * Turns monitored printers and their events into NPA files: each PrinterDevice becomes an
 * EventLogs2 Printer that carries EventItem entries. WriteNpaFile picks the events, historic or
 * temp folder and passes batches of up to 100 printers to WriteFile, which fills a LogsManager and
 * writes one file per batch. The folders and the enterprise key come either from
 * EventsMonitorConfiguration or, with the Enterprise constructor, from a per-enterprise tree under
 * Settings.WorkFolder. DeviceEventsManager uses the single-printer event and sync files. The
 * historic and temp files cover whole device lists, and WriteHistoricFile also splits devices by
 * the contract that lists them.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Common.Metadata.EventLogs2;
using System.IO;
using JalvaTec.tormeTro.Host.ContractManager.Business;
using System.Net.NetworkInformation;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using JalvaTec.tormeTro.Host.Business.Events;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Common.Metadata.General;
using Manager = JalvaTec.tormeTro.Host.ContractManager.Business.Manager;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Service.Events
{
    public class EventsFileManager
    {
        private string _tempFolderPath;
        private string _historicFolderPath;
        private string _eventsFolderPath;
        /// <summary>
        /// Enterprise key placed in every file this instance writes.
        /// </summary>
        private string _key;

        public EventsFileManager()
        {
            _tempFolderPath = EventsMonitorConfiguration.GetInstance().TempFolderPath;
            _historicFolderPath = EventsMonitorConfiguration.GetInstance().HistoricFolderPath;
            _eventsFolderPath = EventsMonitorConfiguration.GetInstance().EventsFolderPath;
            _key = EventsMonitorConfiguration.GetInstance().EnterpriseKey;
        }

        /// <summary>
        /// Paths are built under Settings.WorkFolder\ContractsManager\&lt;enterprise
        /// name&gt;\Events, so each enterprise gets its own TempFiles, HistoricFiles and
        /// EventsFiles folders.
        /// </summary>
        public EventsFileManager(Enterprise enterprise)
        {
            _tempFolderPath = Settings.WorkFolder + @"\ContractsManager\" + enterprise.Name + @"\Events\TempFiles";
            _historicFolderPath = Settings.WorkFolder + @"\ContractsManager\" + enterprise.Name + @"\Events\HistoricFiles";
            _eventsFolderPath = Settings.WorkFolder + @"\ContractsManager\" + enterprise.Name + @"\Events\EventsFiles";
            _key = enterprise.EnterpriseKey;
        }

        /// <summary>
        /// Writes nothing for an empty list; otherwise writes one event file for a single printer,
        /// with each event marked Open or Closed.
        /// </summary>
        public void WriteEventsFile(PrinterDevice device, List<Event> eventsToSend)
        {
            if (eventsToSend.Count > 0)
            {
                JalvaTec.tormeTro.Common.Metadata.EventLogs2.Printer printerWithEvents = GetPrinterWithEvents(device, eventsToSend, false);
                List<JalvaTec.tormeTro.Common.Metadata.EventLogs2.Printer> printers = new List<JalvaTec.tormeTro.Common.Metadata.EventLogs2.Printer>();
                printers.Add(printerWithEvents);
                WriteNpaFile(printers, false, false, false);
            }
        }

        /// <summary>
        /// Unlike WriteEventsFile, this writes even when eventsToSend is empty, producing a file
        /// that holds the printer with no events, flagged as a sync file.
        /// </summary>
        public void WriteSyncFile(PrinterDevice device, IEnumerable<Event> eventsToSend)
        {
            JalvaTec.tormeTro.Common.Metadata.EventLogs2.Printer printerWithEvents = GetPrinterWithEvents(device, eventsToSend, false);
            List<JalvaTec.tormeTro.Common.Metadata.EventLogs2.Printer> printers = new List<JalvaTec.tormeTro.Common.Metadata.EventLogs2.Printer>();
            printers.Add(printerWithEvents);
            WriteNpaFile(printers, false, false, true);
        }

        /// <summary>
        /// Each device with events is written with Historic status to the enterprise whose contract
        /// lists it, one file per device. When there is no contract manager, or it sends data to
        /// the default enterprise, the device also goes into one combined default file. Devices
        /// with an empty EventsList are skipped, and a device with no matching contract gets only
        /// the default entry, when that branch applies.
        /// </summary>
        public void WriteHistoricFile(List<PrinterDevice> devices, Manager contractMgr)
        {
            List<JalvaTec.tormeTro.Common.Metadata.EventLogs2.Printer> printers = new List<JalvaTec.tormeTro.Common.Metadata.EventLogs2.Printer>();

            foreach (var device in devices)
            {
                if (device.EventsList.Count > 0)
                {
                    if (contractMgr != null)
                    {
                        Enterprise enterprise = GetEnterpriseToSendData(device, contractMgr);

                        if (enterprise != null)
                        {
                            EventsFileManager manager = new EventsFileManager(enterprise);

                            List<JalvaTec.tormeTro.Common.Metadata.EventLogs2.Printer> printerWithEvent = new List<JalvaTec.tormeTro.Common.Metadata.EventLogs2.Printer>();
                            printerWithEvent.Add(GetPrinterWithEvents(device, device.EventsList, true));
                            manager.WriteNpaFile(printerWithEvent, true, false, false);
                        }
                    }

                    if (contractMgr == null || contractMgr.SendDataToDefaultEnterprise)
                    {
                        printers.Add(GetPrinterWithEvents(device, device.EventsList, true));
                    }
                }
            }
                
            WriteNpaFile(printers, true, false, false);
        }

        /// <summary>
        /// Writes every device that has events to the temp folder as historic, uncompressed and
        /// unencrypted, then deletes old .nph files.
        /// </summary>
        public void WriteTempFile(List<PrinterDevice> devices)
        {
            List<JalvaTec.tormeTro.Common.Metadata.EventLogs2.Printer> printers = new List<JalvaTec.tormeTro.Common.Metadata.EventLogs2.Printer>();

            foreach (var device in devices)
            {
                if (device.EventsList.Count > 0)
                {
                    printers.Add(GetPrinterWithEvents(device, device.EventsList, true));
                }
            }

            WriteNpaFile(printers, true, true, false);
            DeleteOldTempFiles();
        }

        /// <summary>
        /// Matches by serial number when the device has one, otherwise by MAC address; the first
        /// contract that lists the device wins. A device whose serial number no contract lists gets
        /// null even if its MAC would match, and then gets no enterprise file.
        /// </summary>
        private Enterprise GetEnterpriseToSendData(PrinterDevice pd, Manager contractMgr)
        {
            if (!String.IsNullOrEmpty(pd.SerialNumber))
            {
                foreach (var contract in contractMgr.ContractList)
                {
                    if (contract.Printers.Exists(printer => printer.SerialNumber == pd.SerialNumber))
                    {
                        return contract.Enterprise;
                    }
                }
            }
            else if (!String.IsNullOrEmpty(pd.MacAddress))
            {
                foreach (var contract in contractMgr.ContractList)
                {
                    if (contract.Printers.Exists(printer => printer.MACAddress == pd.MacAddress))
                    {
                        return contract.Enterprise;
                    }
                }
            }

            return null;
        }

        private JalvaTec.tormeTro.Common.Metadata.EventLogs2.Printer GetPrinterWithEvents(PrinterDevice device, IEnumerable<Event> eventsToSend, bool isHistoric)
        {
            JalvaTec.tormeTro.Common.Metadata.EventLogs2.Printer p = GetPrinter(device);
            p.EventsList = GetEventList(eventsToSend, isHistoric);
            return p;
        }

        /// <summary>
        /// The port is always written as 9100. The printer name comes from the device's MIB name
        /// when IsUseMibPrinterDeviceName is set, otherwise from PrinterDeviceNamed.
        /// </summary>
        private JalvaTec.tormeTro.Common.Metadata.EventLogs2.Printer GetPrinter(PrinterDevice dvEvent)
        {
            JalvaTec.tormeTro.Common.Metadata.EventLogs2.Printer p = new JalvaTec.tormeTro.Common.Metadata.EventLogs2.Printer();
            p.AddressMac = dvEvent.MacAddress;
            p.AddressName = dvEvent.AddressName;
            p.AddressPort = "9100";
            p.Manufacturer = dvEvent.Manufacturer;
            p.ModelName = dvEvent.Model;
            if (dvEvent.IsUseMibPrinterDeviceName)
            {
                p.PrinterName = dvEvent.MibPrinterDeviceName;
            }
            else
            {
                p.PrinterName = dvEvent.PrinterDeviceNamed;
            }
            p.SerialNumber = dvEvent.SerialNumber;
            return p;
        }

        private List<JalvaTec.tormeTro.Common.Metadata.EventLogs2.EventItem> GetEventList(IEnumerable<Event> evList, bool isHistoric)
        {
            List<JalvaTec.tormeTro.Common.Metadata.EventLogs2.EventItem> l = new List<JalvaTec.tormeTro.Common.Metadata.EventLogs2.EventItem>();
            foreach (Event e in evList)
            {
                l.Add(GetEventItem(e, isHistoric));
            }
            return l;
        }

        /// <summary>
        /// DateRaised is converted unconditionally, so a value that cannot be parsed throws;
        /// DateSolved is converted only when not null. Status is Historic for historic files
        /// regardless of IsSolved, otherwise Closed for solved events and Open for the rest.
        /// </summary>
        private JalvaTec.tormeTro.Common.Metadata.EventLogs2.EventItem GetEventItem(Event ev, bool isHistoric)
        {
            JalvaTec.tormeTro.Common.Metadata.EventLogs2.EventItem e = new JalvaTec.tormeTro.Common.Metadata.EventLogs2.EventItem();
            e.StartedDateTime = Convert.ToDateTime(ev.DateRaised);
            if (ev.DateSolved != null)
            {
                e.ResolvedDateTime = Convert.ToDateTime(ev.DateSolved);
            }
            e.AdditionalInfo = ev.Description;
            e.RFCCode = ev.DescriptionCode;
            e.SeverityLevel = ev.Severity;
            e.TrainingLevel = ev.Training;
            e.Unit = ev.Unit;

            if (isHistoric)
            {
                e.EventStatus = EventsStatus.Historic;
            }
            else if (ev.IsSolved)
            {
                e.EventStatus = EventsStatus.Closed;
            }
            else
            {
                e.EventStatus = EventsStatus.Open;
            }

            return e;
        }

        /// <summary>
        /// An empty printer list writes nothing. The folder comes from the flags (historic and temp
        /// gives the temp folder, historic alone the historic folder, otherwise the events folder)
        /// and is created if missing; printers are then written in batches of 100.
        /// </summary>
        private void WriteNpaFile(List<JalvaTec.tormeTro.Common.Metadata.EventLogs2.Printer> printers, bool isHistoric, bool isTempFile, bool isSync)
        {
            if (printers.Count > 0)
            {
                string folderPath;
                if (isHistoric)
                {
                    if(isTempFile)
                    {
                         if(!Directory.Exists(_tempFolderPath))
                         {
                             Directory.CreateDirectory(_tempFolderPath);    
                         }

                        folderPath = _tempFolderPath;    
                    }
                    else
                    {
                        if (!Directory.Exists(_historicFolderPath))
                        {
                            Directory.CreateDirectory(_historicFolderPath);
                        }

                        folderPath = _historicFolderPath;
                    }
                }
                else
                {
                    if (!Directory.Exists(_eventsFolderPath))
                    {
                        Directory.CreateDirectory(_eventsFolderPath);
                    }

                    folderPath = _eventsFolderPath;
                }

                var printerslist = new List<JalvaTec.tormeTro.Common.Metadata.EventLogs2.Printer>();

                // When the batch is full it is written and cleared, and i is decremented so the
                // same printer is added on the next iteration. With 250 printers the files hold
                // 100, 100 and 50; exactly 100 printers give a single file from the final write.
                for (int i=0; i < printers.Count;i++)
                {
                    if (printerslist.Count >= 100)
                    {
                        WriteFile(printerslist, folderPath, isTempFile, isSync);
                        printerslist.Clear();
                        i--;
                    }
                    else
                    {
                        printerslist.Add(printers[i]);
                    }
                }

                WriteFile(printerslist, folderPath, isTempFile, isSync);
            }
        }

        /// <summary>
        /// Fills the LogsManager with computer metadata, key, printers, folder, product data, the
        /// sync flag, time zone and a generated file name, then writes. For temp files the log name
        /// is the file name with "npa" replaced by "nph".
        /// </summary>
        private void WriteFile(List<global::JalvaTec.tormeTro.Common.Metadata.EventLogs2.Printer> printers, string folderPath, bool isTempFile, bool isSync)
        {
            LogsManager fileManager = new LogsManager();

            try
            {
                if (!Directory.Exists(folderPath))
                {
                    EventsMonitorHelper.CreateDirectories(folderPath);
                }

                fileManager.ComputerMetadata = EventsMonitorConfiguration.GetInstance().Cpu;
                fileManager.EnterpriseKey = _key;
                fileManager.Printers = printers;
                fileManager.Folder = folderPath;
                fileManager.ProductName = EventsMonitorConfiguration.GetInstance().ProductName;
                fileManager.ProductVersion = EventsMonitorConfiguration.GetInstance().ProductVersion;
                fileManager.IsSync = isSync;

                // Uses the configured TimeZoneLocal when IsToForceTimeZoneLocal is set, otherwise
                // the ID derived from the machine's local time zone.
                fileManager.TimeZoneID = (!Settings.IsToForceTimeZoneLocal) ? TimeZoneHelper.GetLocalTimeZone(TimeZoneInfo.Local.Id) : Settings.TimeZoneLocal;
                fileManager.FileEventInfo = GetLogFilename(isTempFile, Thread.CurrentThread.ManagedThreadId);
                fileManager.LogName = (isTempFile) ? fileManager.FileEventInfo.Name.Replace("npa", "nph") : fileManager.FileEventInfo.Name;
                fileManager.CreatedDate = TimeFormat.GetDateTimeNow();

                fileManager.WriteFile();
            }
            catch (IOException ioEx)
            {
                // On an IOException the write is retried once after 5 ms with a freshly generated
                // name and timestamp. An exception from the retry is not caught by the catch below
                // and reaches the caller unwrapped. Other exceptions are rethrown as a new
                // Exception carrying the message and stack trace.
                TraceHelper.WriteInEventVwr("Falha ao escrever arquivo de eventos. tentando escrever novamente! " + ioEx.Message + " " + ioEx.StackTrace,
                    System.Diagnostics.EventLogEntryType.Warning);
                
                Thread.Sleep(5);

                fileManager.FileEventInfo = GetLogFilename(isTempFile, Thread.CurrentThread.ManagedThreadId);
                fileManager.LogName = (isTempFile) ? fileManager.FileEventInfo.Name.Replace("npa", "nph") : fileManager.FileEventInfo.Name;
                fileManager.CreatedDate = TimeFormat.GetDateTimeNow();
                fileManager.WriteFile();
            }
            catch (Exception ex)
            {
                throw new Exception("Falha ao escrever arquivo NPA. Descr.: " + ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds a name with FileEventInfo from the local IPv4 address, using no compression or
        /// encryption for temp files and GZip plus Rijndael for the others. It then replaces the
        /// fifth dash-separated part of that name with the current thread ID, padded on the left
        /// with random letters to at least three characters, plus ".npa". For thread 7 that part
        /// becomes something like "QB7.npa". The name must have at least five dash-separated parts,
        /// otherwise splits[4] throws.
        /// </summary>
        private FileEventInfo GetLogFilename(bool isTempFile, int hashControl)
        {
            string ipAddress = GetLocalIPAddress();
            FileEventInfo tempFile;

            if (isTempFile)
            {
                tempFile = new FileEventInfo(ipAddress, CompressionMethod.cmpNone, CryptographyMethod.crtNone);
            }
            else
            {
                tempFile = new FileEventInfo(ipAddress, CompressionMethod.cmpGZipStream, CryptographyMethod.crtRijndaelManaged);
            }
            
            string[] splits = tempFile.Name.Split(new Char[] { '-' });
            var hashControl2 = Thread.CurrentThread.ManagedThreadId.ToString() ?? "";
            while (hashControl2.Length < 3)
            {
                hashControl2 = GenerateHash() + hashControl2;
            }

            return new FileEventInfo(tempFile.Name.Replace(splits[4], hashControl2 + ".npa"));
        }

        /// <summary>
        /// Next(0, 23) returns 0 to 22, so the result is one of the first 23 letters of the string.
        /// </summary>
        private static string GenerateHash()
        {
            Random random = new Random();
            return "ABCDEFGHIJKLMNOPQRSTUVXZ".Substring(random.Next(0, 23), 1);
        }

        private static string ResolverDNS(string hostName)
        {
            try
            {
                string[] s = hostName.Split('.');
                if (s.Length != 4)
                {
                    throw new Exception();
                }
                for (int i = 0; i < 4; i++)
                {
                    Convert.ToByte(s[i]);
                }
                return hostName;
            }
            catch
            {
                return Dns.GetHostEntry(hostName).AddressList[0].ToString();
            }
        }

        private string GetLocalIPAddress()
        {
            var interfaces = NetworkInterface.GetAllNetworkInterfaces();

            foreach (var item in interfaces)
            {
                foreach (var ua in item.GetIPProperties().UnicastAddresses)
                {
                    if (ua.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        if (ua.Address.ToString() != "127.0.0.1" && ua.IPv4Mask != null)
                        {
                            return ua.Address.ToString();
                        }
                    }
                }
            }

            return "127.0.0.1";
        }

        /// <summary>
        /// Deletes .nph files (the extension is compared case-insensitively) in the temp folder
        /// whose last write is at least 30 days old. The folder path comes from
        /// EventsMonitorConfiguration, not from _tempFolderPath. A missing folder means nothing is
        /// deleted, any failure is rethrown wrapped, and a garbage collection is forced either way.
        /// </summary>
        private void DeleteOldTempFiles()
        {
            try
            {
                if (!Directory.Exists(EventsMonitorConfiguration.GetInstance().TempFolderPath))
                {
                    return;
                }

                System.Collections.ArrayList files = new System.Collections.ArrayList(
                    Directory.GetFiles(EventsMonitorConfiguration.GetInstance().TempFolderPath));

                foreach (string fichierCourant in files)
                {
                    FileInfo infoFichier = new FileInfo(fichierCourant);
                    if (infoFichier.Extension.ToLower().Equals(".nph"))
                    {
                        TimeSpan t = DateTime.Now.Subtract(infoFichier.LastWriteTime);
                        // t.Days counts whole days, so a file 29 days and 23 hours old is kept.
                        if (t.Days >= 30)
                        {
                            infoFichier.Delete();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception("Falha ao remover arquivos de historico temporario. Desc.: " + ex.Message);
            }
            finally
            {
                GC.Collect();
            }
        }

    }
}
