/*
 * Loads a status log from an encoded file or from raw XML, keeps its header values, computer and
 * printer devices as properties, and writes them back as one XML document. Loading runs the
 * constructor, which fills _contentXML, and then Process, which parses it with LINQ to XML into
 * fresh ComputerMetadata and PrinterDevice objects. Tags it treats as optional fall back to the
 * defaults set by the parameterless constructor. WriteFile needs Folder, Filename and FileLogInfo;
 * it builds the XML in GetContentXML through XMLManager, encodes it with Manager.SetDataFile and
 * writes ISO-8859-1 bytes. Dates pass through GetStringDate and GetDate in one fixed text format.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using JalvaTec.tormeTro.Common.Metadata.EventLogs2;
using JalvaTec.tormeTro.Common.Metadata.General;

namespace JalvaTec.tormeTro.Common.Metadata.StatusLogs6
{
    /// <summary>
    /// Holds one status log (.nsl) in memory: header values, the computer that wrote it and the
    /// printers with their counters and supply readings. It is loaded from a file and written back
    /// compressed and encrypted with the methods that FileLogInfo takes from the file name.
    /// </summary>
    public class LogsManager
    {
        #region Fields
        /// <summary>
        /// GetContentXML prepends this as it stands, so every written document declares ISO-8859-1,
        /// the same code page WriteFile uses for the final bytes.
        /// </summary>
        private const string Header = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\" standalone=\"yes\"?>";

        private FileLogInfo _fileLogInfo;
        private int _version;
        private string _enterpriseKey;
        private DateTime _createdDate;
        private int _timeZoneID;
        private string _productName;
        private string _productVersion;
        private ComputerMetadata _computer;
        private List<PrinterDevice> _printersDevicesList;
        /// <summary>
        /// Folder and file name stay null for a log built in memory or from XML, and WriteFile
        /// refuses to run until both are set.
        /// </summary>
        private string _folder;
        private string _filename;
        /// <summary>
        /// Set only by the loading constructor. GetContentXML builds new XML from the properties
        /// and never updates this, so after edits it no longer matches what WriteFile writes.
        /// </summary>
        private string _contentXML;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates an empty log for writing. FileLogInfo stays null, so Filename (or FileLogInfo)
        /// must be set before WriteFile is called.
        /// </summary>
        public LogsManager()
        {
            _fileLogInfo = null;
            // 6 is the format version this class writes. Process overwrites it when the loaded XML
            // has a Version element.
            _version = 6;
            _enterpriseKey = string.Empty;
            // A log built in memory is stamped with the local time of construction, and
            // GetStringDate later keeps it only to the second.
            _createdDate = DateTime.Now;
            // -1 means the log carries no TimeZoneID.
            _timeZoneID = -1;
            _productName = string.Empty;
            _productVersion = string.Empty;
            _computer = new ComputerMetadata();
            _printersDevicesList = new List<PrinterDevice>();
        }

        /// <summary>
        /// With isFile, source is the path of an .nsl file: its name gives the compression and
        /// encryption used to decode it, and its folder becomes Folder. Otherwise source is the
        /// log's XML as it stands, and Filename must be set before writing.
        /// </summary>
        public LogsManager(string source, bool isFile) : this()
        {
            // Both branches end with _contentXML set, so Process below always has text to parse.
            // The chained parameterless constructor has already filled every default, so missing
            // tags keep them.
            if (isFile)
            {
                if (!File.Exists(source))
                    throw new Exception("Caminho do arquivo inválido ou inexistente! Nome do arquivo: " + source);

                FileInfo fileInfo = new FileInfo(source);
                _filename = fileInfo.Name;
                // When Directory is null, Folder stays null and WriteFile rejects the log until
                // Folder is set.
                if (fileInfo.Directory != null) _folder = fileInfo.Directory.FullName;

                try
                {
                    // The name must parse before decoding, because the CompMethod and CryptoMethod
                    // read from it choose how GetDataFile decodes the content.
                    _fileLogInfo = new FileLogInfo(_filename);
                }
                catch (Exception ex)
                {
                    // Rethrown as a plain Exception that carries the file name and only the inner
                    // message; the two wrappers below do the same.
                    throw new Exception("Erro ao carregar informações referente ao nome do arquivo: " + _filename + ". Descrição: " + ex.Message);
                }

                try
                {
                    _contentXML = Manager.GetDataFile(source, true, _fileLogInfo.CompMethod, _fileLogInfo.CryptoMethod);
                }
                catch (Exception ex)
                {
                    throw new Exception("Erro ao descriptografar arquivo: " + _filename + ". Descrição: " + ex.Message);
                }
            }
            else
            {
                // Raw XML gives no name, so FileLogInfo stays null until Filename is set; setting
                // Filename also fills FileLogInfo.
                _contentXML = source;
            }

            try
            {
                Process();
            }
            catch (Exception ex)
            {
                // For raw XML, _filename is still null here, and string concatenation turns it
                // into an empty name in this message.
                throw new Exception("Erro ao processar arquivo " + _filename + ". Descrição: " + ex.Message);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Read-only: the value is the constructor default or the number read from the loaded file.
        /// </summary>
        public int Version
        {
            get { return _version; }
        }

        public string EnterpriseKey
        {
            get { return _enterpriseKey; }
            set { _enterpriseKey = value; }
        }

        public DateTime CreatedDateTime
        {
            get { return _createdDate; }
            set { _createdDate = value; }
        }

        /// <summary>
        /// Identifier of the time zone that wrote the log (see TimeZoneHelper).
        /// </summary>
        public int TimeZoneID
        {
            get { return _timeZoneID; }
            set { _timeZoneID = value; }
        }

        public string ProductName
        {
            get { return _productName; }
            set { _productName = value; }
        }

        public string ProductVersion
        {
            get { return _productVersion; }
            set { _productVersion = value; }
        }

        public ComputerMetadata ComputerMetadata
        {
            get { return _computer; }
            set { _computer = value; }
        }

        public List<PrinterDevice> PrintersDevicesList
        {
            get { return _printersDevicesList; }
            set { _printersDevicesList = value; }
        }

        public string Folder
        {
            get { return _folder; }
            set { _folder = value; }
        }

        /// <summary>
        /// Setting a name that FileLogInfo can parse also replaces FileLogInfo, so the name and the
        /// methods used by WriteFile always agree. A name it cannot parse is ignored.
        /// </summary>
        public string Filename
        {
            get { return _filename; }
            set
            {
                FileLogInfo fileLogInfo;
                try
                {
                    fileLogInfo = new FileLogInfo(value);
                }
                catch
                {
                    return;
                }
                _fileLogInfo = fileLogInfo;
                _filename = value;
            }
        }

        /// <summary>
        /// Null parts become empty strings, so the getter never throws on a log that is only partly
        /// named. Path.Combine with an empty folder returns just the file name.
        /// </summary>
        public string FullPath
        {
            get { return Path.Combine(_folder ?? string.Empty, _filename ?? string.Empty); }
        }

        public FileLogInfo FileLogInfo
        {
            get { return _fileLogInfo; }
            // Setting this directly leaves Filename unchanged, so the name on disk can then differ
            // from the methods WriteFile encodes with.
            set { _fileLogInfo = value; }
        }

        /// <summary>
        /// The decoded XML as it was loaded; empty for a log built in memory.
        /// </summary>
        public string ContentXML
        {
            get { return _contentXML; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds the XML, applies the compression and encryption of FileLogInfo and overwrites
        /// the file at FullPath.
        /// </summary>
        public void WriteFile()
        {
            // All three are checked because FullPath needs the folder and the name, and
            // FileLogInfo supplies the compression and encryption methods.
            if (string.IsNullOrEmpty(_folder) || string.IsNullOrEmpty(_filename) || _fileLogInfo == null)
                throw new Exception("Diretório ou nome do arquivo incorreto.");

            // GetContentXML rebuilds the XML from the current properties on each call. The string
            // returned by SetDataFile is what gets turned into bytes.
            string value = Manager.SetDataFile(GetContentXML(), _fileLogInfo.CompMethod, _fileLogInfo.CryptoMethod);

            // Code page 28591 is ISO-8859-1, the encoding declared in Header: one byte per
            // character.
            byte[] bytes = Encoding.GetEncoding(28591).GetBytes(value);

            // File.Create replaces any existing file at FullPath. WriteThrough asks the operating
            // system to write through its cache, and the buffer is sized to the payload length.
            FileStream file = File.Create(FullPath, bytes.Length, FileOptions.WriteThrough);
            try
            {
                file.Write(bytes, 0, bytes.Length);
                file.Flush();
            }
            finally
            {
                // Closing in finally releases the handle even when Write or Flush throws.
                file.Close();
            }
        }

        private string GetContentXML()
        {
            // 204800 characters is only the starting capacity; the builder grows past it for
            // larger logs.
            StringBuilder xml = new StringBuilder(204800);

            xml.Append(Header);
            xml.Append("<ROOT>");
            xml.Append("<StatusLog>");

            // Process finds these elements by name, not by position, so their order can change
            // without breaking loading, but the tag names must match the ones Process reads.
            xml.Append(XMLManager.BuilElement("Version", _version.ToString(), false));
            // A null string becomes an empty element. On load, Text gives it back as an empty
            // string, not null.
            xml.Append(XMLManager.BuilElement("EnterpriseKey", _enterpriseKey ?? string.Empty, false));
            xml.Append(XMLManager.BuilElement("CreatedDate", GetStringDate(_createdDate), false));
            // -1 is written too, so a log without a time zone still has a TimeZoneID element and
            // reads back as -1.
            xml.Append(XMLManager.BuilElement("TimeZoneID", _timeZoneID.ToString(), false));
            xml.Append(XMLManager.BuilElement("ProductName", _productName ?? string.Empty, false));
            xml.Append(XMLManager.BuilElement("ProductVersion", _productVersion ?? string.Empty, false));

            // Process reads these sections back under ComputerMetadata and PrintersDevices, so
            // both sides must agree on those names and on the child tags.
            xml.Append(XMLManager.BuildXMLComputer(_computer));
            xml.Append(XMLManager.BuildXMLPrintersDevices(_printersDevicesList));

            xml.Append("</StatusLog>");
            xml.Append("</ROOT>");

            return xml.ToString();
        }

        /// <summary>
        /// Reads the structure written by GetContentXML. Missing header tags keep their defaults.
        /// </summary>
        private void Process()
        {
            // XElement.Parse throws on malformed text, and the constructor wraps that error with
            // the file name.
            XElement root = XElement.Parse(_contentXML);
            // Falls back to the root itself, so XML whose top element is StatusLog, with no ROOT
            // wrapper, is read too.
            XElement log = root.Element("StatusLog") ?? root;

            // Version, CreatedDate and TimeZoneID change only when their elements are present. The
            // three text values become empty strings when absent, because Text never returns null.
            if (log.Element("Version") != null) _version = Convert.ToInt32(log.Element("Version").Value);
            _enterpriseKey = Text(log, "EnterpriseKey");
            if (log.Element("CreatedDate") != null) _createdDate = GetDate(log.Element("CreatedDate").Value);
            if (log.Element("TimeZoneID") != null) _timeZoneID = Convert.ToInt32(log.Element("TimeZoneID").Value);
            _productName = Text(log, "ProductName");
            _productVersion = Text(log, "ProductVersion");

            // When there is no ComputerMetadata element, the log still gets an empty
            // ComputerMetadata, never null.
            _computer = new ComputerMetadata();
            XElement computer = log.Element("ComputerMetadata");
            if (computer != null)
            {
                _computer.OperationalSystem = Text(computer, "OperationalSystem");
                _computer.StrongName = Text(computer, "StrongName");
                _computer.ComputerName = Text(computer, "ComputerName");
                // Children yields nothing when NetworkAddresses is absent, so a computer without
                // addresses loads with an empty list.
                foreach (XElement na in Children(computer, "NetworkAddresses", "NetworkAddress"))
                    _computer.NetworksAddresses.Add(new NetworkAddress(Text(na, "IP"), Text(na, "Mask"), Text(na, "MacAddress")));
            }

            _printersDevicesList = new List<PrinterDevice>();
            foreach (XElement pd in Children(log, "PrintersDevices", "PrinterDevice"))
            {
                PrinterDevice printer = new PrinterDevice();
                // PrinterDeviceID and DateTimeRead are required: a missing one makes .Value throw
                // on null. The numeric fields of counters, readings and supplies below are
                // required in the same way.
                printer.ID = Convert.ToInt32(pd.Element("PrinterDeviceID").Value);
                printer.LastRead = GetDate(pd.Element("DateTimeRead").Value);
                printer.PrinterType = PrinterTypes.GetPrinterType(Text(pd, "PrinterType"));
                printer.PrinterName = Text(pd, "PrinterName");
                printer.ModelName = Text(pd, "ModelName");
                printer.Manufacturer = Text(pd, "Manufacturer");
                printer.SerialNumber = Text(pd, "SerialNumber");
                printer.AddressName = Text(pd, "AddressName");
                printer.AddressPort = Text(pd, "AddressPort");
                printer.AddressMac = Text(pd, "AddressMac");
                // Flags are written as 1 or 0.
                printer.IsCopier = Text(pd, "IsCopier") == "1";
                printer.IsFax = Text(pd, "IsFax") == "1";
                printer.IsColor = Text(pd, "IsColor") == "1";
                printer.IsDuplex = Text(pd, "IsDuplex") == "1";
                printer.IsScan = Text(pd, "IsScan") == "1";
                printer.IsLargeMedia = Text(pd, "IsLargeMedia") == "1";
                printer.Location = Text(pd, "Location");
                printer.Contact = Text(pd, "Contact");
                printer.Tag = Text(pd, "Tag");
                printer.FirmwareVersion = Text(pd, "FirmwareVersion");

                // Counters, OtherCounters and SuppliesReadings may each be missing, which leaves
                // that list of the device empty.
                foreach (XElement c in Children(pd, "Counters", "Counter"))
                {
                    Counter counter = new Counter();
                    counter.CounterType = Text(c, "CounterType");
                    counter.CounterNumber = Convert.ToInt32(c.Element("CounterNumber").Value);
                    counter.CounterNumberColor = Convert.ToInt32(c.Element("CounterNumberColor").Value);
                    counter.CounterNumberBlack = Convert.ToInt32(c.Element("CounterNumberBlack").Value);
                    // GetDataEx returns null, not an empty list, when the counter has no DataEx,
                    // so a loaded counter matches a new one and is written back without a DataEx
                    // element.
                    counter.DataEx = GetDataEx(c);
                    printer.CountersList.Add(counter);
                }

                foreach (XElement c in Children(pd, "OtherCounters", "OtherCounter"))
                {
                    OtherCounter counter = new OtherCounter();
                    counter.CounterType = Text(c, "CounterType");
                    counter.CounterUnitType = UnitTypes.GetUnitType(Text(c, "CounterUnit"));
                    counter.CounterNumber = Convert.ToInt32(c.Element("CounterNumber").Value);
                    counter.DataEx = GetDataEx(c);
                    printer.OtherCountersList.Add(counter);
                }

                foreach (XElement r in Children(pd, "SuppliesReadings", "Reading"))
                {
                    SupplyReading reading = new SupplyReading();
                    // Each reading keeps its own date and totals plus the supplies listed under
                    // it, added in document order.
                    reading.DateTimeRead = GetDate(r.Element("DateTimeRead").Value);
                    reading.CounterTotal = Convert.ToInt32(r.Element("CounterTotal").Value);
                    reading.CounterColor = Convert.ToInt32(r.Element("CounterColor").Value);

                    foreach (XElement s in Children(r, "Supplies", "Supply"))
                    {
                        SupplyHistoric supply = new SupplyHistoric();
                        // The colour read below must name a ColorTypes member, with case ignored;
                        // an empty or unknown value makes Enum.Parse throw.
                        supply.SupplyType = Text(s, "SupplyType");
                        // The colour is written by member name, so it is read back the same way.
                        supply.SupplyColorType = (ColorTypes.Types)Enum.Parse(typeof(ColorTypes.Types), Text(s, "SupplyColor"), true);
                        supply.SerialNumber = Text(s, "SerialNumber");
                        supply.StatusPercent = Convert.ToInt32(s.Element("StatusPercent").Value);
                        supply.ModelName = Text(s, "ModelName");
                        supply.MaxCapacity = Convert.ToInt32(s.Element("MaxCapacity").Value);
                        supply.PartNumber = Text(s, "PartNumber");
                        supply.ClientControlID = Text(s, "ClientControlID");
                        supply.SupplyUnitType = UnitTypes.GetUnitType(Text(s, "SupplyUnit"));
                        supply.DataEx = GetDataEx(s);
                        reading.SuppliesHistorics.Add(supply);
                    }

                    printer.ReadingsList.Add(reading);
                }

                // A device is added only after all its lists are filled, and devices keep their
                // document order.
                _printersDevicesList.Add(printer);
            }
        }

        /// <summary>
        /// The text of a child element, or an empty string when it is absent.
        /// </summary>
        private static string Text(XElement parent, string name)
        {
            XElement element = parent.Element(name);
            return element == null ? string.Empty : element.Value;
        }

        /// <summary>
        /// Reads the two-level list shape, a wrapper holding repeated items such as Counters with
        /// Counter children. An absent wrapper gives an empty sequence rather than null, so the
        /// foreach loops need no check.
        /// </summary>
        private static IEnumerable<XElement> Children(XElement parent, string list, string item)
        {
            XElement listElement = parent.Element(list);
            return listElement == null ? Enumerable.Empty<XElement>() : listElement.Elements(item);
        }

        /// <summary>
        /// Null when the element has no DataEx, as a new counter or supply has.
        /// </summary>
        private static List<DataExField> GetDataEx(XElement parent)
        {
            XElement dataEx = parent.Element("DataEx");
            if (dataEx == null) return null;

            // A DataEx element with no DataExField children gives an empty list, which is kept
            // apart from the null returned when there is no DataEx at all.
            List<DataExField> fields = new List<DataExField>();
            foreach (XElement field in dataEx.Elements("DataExField"))
                fields.Add(new DataExField(Text(field, "Name"), Text(field, "Value")));
            return fields;
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Format is yyyy-MM-dd HH:mm:ss, independent of culture; GetDate reads it back.
        /// </summary>
        public static string GetStringDate(DateTime date)
        {
            // Each part is zero-padded, so month 3 becomes "03" and the year always has four
            // digits. Milliseconds are dropped, so a round trip through GetDate keeps only whole
            // seconds.
            return date.Year.ToString("0000") + "-" + date.Month.ToString("00") + "-" + date.Day.ToString("00") + " "
                + date.Hour.ToString("00") + ":" + date.Minute.ToString("00") + ":" + date.Second.ToString("00");
        }

        private static DateTime GetDate(string date)
        {
            // Expects exactly the GetStringDate shape: the first space splits date from time, and
            // '-' and ':' split the parts. Text without a space makes dateAndTime[1] throw, and
            // parts out of range make the DateTime constructor throw.
            string[] dateAndTime = date.Split(' ');
            string[] dt = dateAndTime[0].Split('-');
            string[] tm = dateAndTime[1].Split(':');
            // The result has Kind Unspecified and no milliseconds; TimeZoneID is not applied to
            // it.
            return new DateTime(Convert.ToInt32(dt[0]), Convert.ToInt32(dt[1]), Convert.ToInt32(dt[2]), Convert.ToInt32(tm[0]), Convert.ToInt32(tm[1]), Convert.ToInt32(tm[2]));
        }
        #endregion
    }
}
