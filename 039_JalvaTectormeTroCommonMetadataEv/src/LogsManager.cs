/*
 * Loads an event-log file or message body and decodes it with Manager.GetDataFile, using the
 * compression and crypto methods parsed from the log name. It then parses the XML into computer
 * metadata, printers, their events and each event's extra fields. The constructor drives that path
 * and calls Process only for version 2 content. The reverse path rebuilds XML from the current
 * fields in GetContentXMLProcessed and encodes it with Manager.SetDataFile, either to a file or as
 * a returned string. The FileEventInfo is shared state: every write or encode reads it, and
 * WriteFile(string) and GetEnterpriseKey replace it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Pollux.Parser;
using JalvaTec.tormeTro.Common.Metadata.General;

namespace JalvaTec.tormeTro.Common.Metadata.EventLogs2
{
    public class LogsManager
    {
        #region Fields ...
        /// <summary>
        /// XML declaration placed at the start of every document built by GetContentXMLProcessed.
        /// </summary>
        private const string Header = @"<?xml version=""1.0"" encoding=""ISO-8859-1"" standalone=""yes""?>";
        private FileEventInfo _fileEventInfo;
        /// <summary>
        /// Holds the decoded source text; the constructor clears and refills it, and Process reads
        /// it back as one string.
        /// </summary>
        private StringBuilder _fileContent;

        /// <summary>
        /// One reader per nesting level in Process: printers, the events inside a printer, and the
        /// DataEx fields inside an event. GetEnterpriseKey also creates _xman when Process has not
        /// run.
        /// </summary>
        private XmlManipulation _xman;
        private XmlManipulation _innerXman;
        private XmlManipulation _innermostXman;
        private ComputerMetadata _computer;
        /// <summary>
        /// Starts at 2 in the parameterless constructor; the parsing constructor leaves it 0 unless
        /// Process reads the Version tag.
        /// </summary>
        private int _version;
        private string _enterpriseKey;
        private string _errorResourceString;
        private DateTime _createdDate;
        private bool _isSync;
        /// <summary>
        /// -1 means no TimeZoneID was read or set; it is written out unchanged.
        /// </summary>
        private int _timeZoneID;
        private string _productName;
        private string _productVersion;
        private List<Printer> _printers;
        private string _folder;
        private string _logName;
        private string _contentXML;
        #endregion

        #region Builder ...
        /// <summary>
        /// Builds an empty instance for composing a new log. FileEventInfo stays null and Folder
        /// and LogName are unset, so callers must assign them before WriteFile, ExportFile or
        /// GetMessageContent, which all read FileEventInfo.
        /// </summary>
        public LogsManager()
        {
            _fileEventInfo = null;
            _fileContent = new StringBuilder(204800); //200 KB
            _computer = new ComputerMetadata();
            _version = 2;
            _enterpriseKey = string.Empty;
            _errorResourceString = string.Empty;
            _createdDate = DateTime.Now;
            _isSync = false;
            _timeZoneID = -1;
            _productName = string.Empty;
            _productVersion = string.Empty;
            _printers = new List<Printer>();
        }
        /// <summary>
        /// Treats the argument as a file path by passing an empty log name to the two-argument
        /// constructor.
        /// </summary>
        public LogsManager(string filePath)
            : this(string.Empty, filePath)
        {
        }
        /// <summary>
        /// An empty logName selects file mode, where sourceContent is a path. Otherwise
        /// sourceContent is the encoded content itself and logName supplies the name that
        /// FileEventInfo parses. Each stage wraps its failures in a new Exception with its own
        /// message.
        /// </summary>
        public LogsManager(string logName, string sourceContent)
        {
            _logName = logName;
            _fileContent = new StringBuilder(204800); //200 KB
            _timeZoneID = -1;

            bool isFilePath = string.IsNullOrEmpty(_logName);
            if (isFilePath)
            {
                if (!File.Exists(sourceContent))
                    throw new Exception("Caminho do arquivo inválido ou inexistente! Nome do arquivo: " + sourceContent);

                // The file name becomes LogName and its directory becomes Folder, so FullName
                // points back at the source file and WriteFile() replaces it.
                FileInfo fn = new FileInfo(sourceContent);
                _logName = fn.Name;
                _folder = fn.Directory.FullName;
            }
            else if (string.IsNullOrEmpty(_logName) || string.IsNullOrEmpty(sourceContent))
                throw new Exception("LogName ou conteúdo da mensagem é inválido.");

            try
            {
                // The name must be in the format FileEventInfo parses. It supplies the Version
                // checked below and the CompMethod and CryptoMethod used here and by every later
                // encode.
                _fileEventInfo = new FileEventInfo(_logName);
            }
            catch (Exception ex)
            {

                throw new Exception("Erro ao carregar informações referente ao nome do arquivo: " + _logName + ". Descrição: " + ex.Message + ". Stacktrace: " + ex.StackTrace);
            }

            try
            {
                // The buffer is cleared before the single Append. _contentXML keeps the decoded
                // text as read, unaffected by later field changes.
                _fileContent.Remove(0, _fileContent.Length);
                _fileContent.Append(Manager.GetDataFile(sourceContent, isFilePath, _fileEventInfo.CompMethod, _fileEventInfo.CryptoMethod));
                _contentXML = _fileContent.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao descriptografar arquivo: " + _logName + ". Descrição: " + ex.Message);
            }

            try
            {
                // Only version 2 is parsed. Any other version sets ErrorResourceString without
                // throwing and Process does not run, so this constructor leaves _computer,
                // _printers and the product fields unassigned.
                if (_fileEventInfo.Version == 2)
                    Process();
                else
                    _errorResourceString = ("Componente suporta somente arquivos da versão nº 2. Versão do arquivo: " + _fileEventInfo.Version + ". O arquivo não será processado.");
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao processar arquivo " + logName + ". Descrição: " + ex.Message + ". Stacktrace: " + ex.StackTrace);
            }
        }
        #endregion [BUILDER]

        #region Properties ...
        public int Version
        {
            get { return _version; }
        }

        public string EnterpriseKey
        {
            get { return _enterpriseKey; }
            set { _enterpriseKey = value; }
        }

        public string ErrorResourceString
        {
            get { return _errorResourceString; }
        }

        public DateTime CreatedDate
        {
            get { return _createdDate; }
            set { _createdDate = value; }
        }

        public List<Printer> Printers
        {
            get { return _printers; }
            set { _printers = value; }
        }

        public string Folder
        {
            get { return _folder; }
            set { _folder = value; }
        }

        public string LogName
        {
            get { return _logName; }
            set { _logName = value; }
        }

        public string FullName
        {
            // Target path for WriteFile and ExportFile.
            get { return _folder + "\\" + _logName; }
        }

        public string ContentXML
        {
            get { return _contentXML; }
        }

        /// <summary>
        /// Rebuilt from the current field values on every read, not from ContentXML; it is an empty
        /// string if building fails.
        /// </summary>
        public string ContentXMLProcessed
        {
            get { return this.GetContentXMLProcessed(); }
        }
        public FileEventInfo FileEventInfo
        {
            get { return _fileEventInfo; }
            set { _fileEventInfo = value; }
        }
        public ComputerMetadata ComputerMetadata
        {
            get { return _computer; }
            set { _computer = value; }
        }

        /// <summary>
        /// Nome e o código sequencial do aplicativo que gerou este evento
        /// </summary>
        public string ProductName
        {
            get { return _productName; }
            set { _productName = value; }
        }
        /// <summary>
        /// Número do build do aplicativo que gerou este evento
        /// </summary>
        public string ProductVersion
        {
            get { return _productVersion; }
            set { _productVersion = value; }
        }

        /// <summary>
        /// Inicia como Falsa e quando o evento é sincronizado com o nosso serviço ela muda para Verdadeiro
        /// </summary>
        public bool IsSync
        {
            get { return _isSync; }
            set { _isSync = value; }
        }

        /// <summary>
        /// Campo inteiro que armazena o identificador da zona de tempo (TimeZone.ID) que gerou este evento. Este campo não é utilizado pelo Serviço de Monitoramento 
        /// </summary>
        public int TimeZoneID
        {
            get { return _timeZoneID; }
            set { _timeZoneID = value; }
        }
        #endregion [PROPERTIES]

        #region Privates Methods ...
        //THIS METHOD MANAGES THE STRUCTURED XML ON THE FILE...
        private string GetContentXMLProcessed()
        {
            // Starts with room for 204800 characters, the same as the file buffer, and grows if
            // needed.
            StringBuilder stBuilderXml = new StringBuilder(204800);

            try
            {
                //Cabeçalho do arquivo/tag Principal
                stBuilderXml.Append(Header);
                stBuilderXml.Append("<ROOT>");
                stBuilderXml.Append("<EventLog>");

                // Elements are appended in the order Process reads them. ErrorResourceString must
                // stay right after CreatedDate, because Process only reads the root-level one when
                // it directly follows the closing CreatedDate tag.
                stBuilderXml.Append(XMLManager.BuilElement("Version", _version.ToString()));
                stBuilderXml.Append(XMLManager.BuilElement("EnterpriseKey", _enterpriseKey));
                // GetStringDate drops milliseconds, so reloading restores CreatedDate only to the
                // second.
                stBuilderXml.Append(XMLManager.BuilElement("CreatedDate", GetStringDate(_createdDate)));
                stBuilderXml.Append(XMLManager.BuilElement("ErrorResourceString", _errorResourceString));
                // Boolean.GetHashCode gives 1 for true and 0 for false. Process converts the text
                // to an int and then to bool, where nonzero is true.
                stBuilderXml.Append(XMLManager.BuilElement("IsSync", _isSync.GetHashCode().ToString()));
                stBuilderXml.Append(XMLManager.BuilElement("TimeZoneID", _timeZoneID.ToString()));

                // Process reads these sections back through the OperationalSystem, StrongName,
                // ComputerName, ProductName, ProductVersion, NetworkAddresses and Printers tags.
                stBuilderXml.Append(XMLManager.BuildXmlComputerMetada(_computer, _productName, _productVersion));
                stBuilderXml.Append(XMLManager.BuildXMLPrinters(_printers));

                stBuilderXml.Append("</EventLog>");
                stBuilderXml.Append("</ROOT>");
               
                return stBuilderXml.ToString();
            }
            catch
            {
                // Any failure yields an empty string instead of an exception; GetMessageContent
                // checks for that and then returns empty itself.
                stBuilderXml = new StringBuilder();
                return stBuilderXml.ToString();
            }
        }
        /// <summary>
        /// Parses the decoded content in one pass: root values first by tag lookup, then network
        /// addresses, then printers with their nested events and DataEx fields. Collections and
        /// readers are recreated on each call, so earlier results are discarded.
        /// </summary>
        private void Process()
        {
            string content = _fileContent.ToString();
            _computer = new ComputerMetadata();
            _printers = new List<Printer>();

            _xman = new XmlManipulation();
            _xman.IsSerialized = true;
            _xman.InitializeComponent();

            _innerXman = new XmlManipulation();
            _innerXman.InitializeComponent();

            _innermostXman = new XmlManipulation();
            _innermostXman.InitializeComponent();
            try
            {
                // Version, CreatedDate and IsSync are required, and conversion failures land in
                // the catch below. EnterpriseKey is optional and stays empty when its opening tag
                // is absent.
                _version = Convert.ToInt32(_xman.TagSeek(content, "Version"));
                _enterpriseKey = (content.IndexOf("<EnterpriseKey>") > -1 ? _xman.TagSeek(content, "EnterpriseKey") : string.Empty);
                _createdDate = GetDate(_xman.TagSeek(content, "CreatedDate"));
                // Events also carry an ErrorResourceString tag, so the root one is read only when
                // it immediately follows the closing CreatedDate tag; otherwise it stays empty.
                _errorResourceString = (content.IndexOf("</CreatedDate><ErrorResourceString>") > -1 ? _xman.TagSeek(content, "ErrorResourceString") : string.Empty);
                _isSync = Convert.ToBoolean(Convert.ToInt32(_xman.TagSeek(content, "IsSync")));
                
                // The presence of TimeZoneID is remembered because printers read without it get an
                // empty PrinterName below. Without the tag, _timeZoneID keeps its prior value,
                // which is -1 from the constructor.
                bool isContentWithTimeZoneID = false;
                if (content.IndexOf("<TimeZoneID>") > -1)
                {
                    isContentWithTimeZoneID = true;
                    _timeZoneID = Convert.ToInt32(_xman.TagSeek(content, "TimeZoneID"));
                }
              
                _computer.OperationalSystem = _xman.TagSeek(content, "OperationalSystem");
                _computer.StrongName = _xman.TagSeek(content, "StrongName");
                _computer.ComputerName = _xman.TagSeek(content, "ComputerName");

                _productName = _xman.TagSeek(content, "ProductName");
                _productVersion = _xman.TagSeek(content, "ProductVersion");

                // Switched off before the reader loops; the header lookups above ran with it on.
                _xman.IsSerialized = false;
                // Each Read advances to the next NetworkAddress element and exposes it in
                // XMLResult, where its child tags are looked up.
                _xman.ExecuteXMLReader(content, "NetworkAddresses", "NetworkAddress");
                while (_xman.Read())
                {
                    NetworkAddress net = new NetworkAddress();
                    net.IP = _xman.TagSeek(_xman.XMLResult, "IP");
                    net.Mask = _xman.TagSeek(_xman.XMLResult, "Mask");
                    net.MacAddress = _xman.TagSeek(_xman.XMLResult, "MacAddress");
                    _computer.NetworksAddresses.Add(net);
                }

                // Each printer's XMLResult is the source for its fields and for the nested event
                // reader.
                _xman.ExecuteXMLReaderWithAttribute(content, "Printers", "Printer");
                while (_xman.Read())
                {
                    Printer printer = new Printer();
                    printer.PrinterName = _xman.TagSeek(_xman.XMLResult, "PrinterName");
                    printer.ModelName = _xman.TagSeek(_xman.XMLResult, "ModelName");
                    printer.Manufacturer = _xman.TagSeek(_xman.XMLResult, "Manufacturer");
                    // When the content has no TimeZoneID tag, the PrinterName read above is
                    // discarded and left empty.
                    if (!isContentWithTimeZoneID)
                        printer.PrinterName = string.Empty;
                    printer.SerialNumber = _xman.TagSeek(_xman.XMLResult, "SerialNumber");
                    printer.AddressName = _xman.TagSeek(_xman.XMLResult, "AddressName");
                    printer.AddressPort = _xman.TagSeek(_xman.XMLResult, "AddressPort");
                    // ValidateMAC turns invalid, all-zero or all-FF addresses into an empty
                    // string.
                    printer.AddressMac = ValidateMAC(_xman.TagSeek(_xman.XMLResult, "AddressMAC"));

                    // A separate reader per level keeps this ExecuteXMLReader call off the object
                    // whose Read loop encloses it.
                    _innerXman.ExecuteXMLReader(_xman.XMLResult, "Events", "Event");
                    while (_innerXman.Read())
                    {
                        EventItem item = new EventItem();
                        // The integer is cast to EventsStatus without a range check, and a value
                        // matching none of the three cases reads neither date.
                        item.EventStatus = (EventsStatus)Convert.ToInt32(_innerXman.TagSeek(_innerXman.XMLResult, "EventStatus"));
                        switch (item.EventStatus)
                        {
                            case EventsStatus.Closed:
                                item.ResolvedDateTime = GetDate(_innerXman.TagSeek(_innerXman.XMLResult, "ResolvedDateTime")); //Data em que o evento se tornou fechado (ou Resolvido)
                                break;
                            case EventsStatus.Open:
                                item.StartedDateTime = GetDate(_innerXman.TagSeek(_innerXman.XMLResult, "StartedDateTime")); //Data em que o evento se tornou aberto (ou Não Resolvido).
                                break;
                            case EventsStatus.Historic:
                                item.StartedDateTime = GetDate(_innerXman.TagSeek(_innerXman.XMLResult, "StartedDateTime"));    //Data em que o evento se tornou aberto (ou Não Resolvido).
                                item.ResolvedDateTime = GetDate(_innerXman.TagSeek(_innerXman.XMLResult, "ResolvedDateTime"));  //Data em que o evento se tornou fechado (ou Resolvido)
                                break;
                        }
                        // These four numeric tags are required; a conversion failure aborts the
                        // whole parse through the catch.
                        item.RFCCode = Convert.ToInt32(_innerXman.TagSeek(_innerXman.XMLResult, "RFCCode"));        //Numérico. Tamanho máximo: 10 caracteres
                        item.TrainingLevel = Convert.ToInt32(_innerXman.TagSeek(_innerXman.XMLResult, "TrainingLevel"));
                        item.SeverityLevel = Convert.ToInt32(_innerXman.TagSeek(_innerXman.XMLResult, "SeverityLevel"));
                        item.Unit = Convert.ToInt32(_innerXman.TagSeek(_innerXman.XMLResult, "Unit"));
                        item.AdditionalInfo = _innerXman.TagSeek(_innerXman.XMLResult, "AdditionalInfo");
                        item.ErrorResourceString = _innerXman.TagSeek(_innerXman.XMLResult, "ErrorResourceString");

                        _innermostXman.ExecuteXMLReader(_innerXman.XMLResult, "DataEx", "DataExField");
                        while (_innermostXman.Read())
                        {
                            // The list is created on the first DataExField only when DataEx is
                            // null, so events with no entries keep DataEx as EventItem set it.
                            if (item.DataEx == null) { item.DataEx = new List<DataExField>(); }
                            DataExField dataEx = new DataExField(_innermostXman.TagSeek(_innermostXman.XMLResult, "Name"), _innermostXman.TagSeek(_innermostXman.XMLResult, "Value"));
                            item.DataEx.Add(dataEx);
                        }

                        printer.EventsList.Add(item);
                    }

                    _printers.Add(printer);
                }
            }
            catch (Exception error)
            {
                // Adds a prefix to any parse failure; the constructor wraps it once more with the
                // log name and stack trace.
                throw new Exception("Erro ao processar o XML! " + error.Message);
            }
        }

        /// <summary>
        /// Normalizes a MAC string to six hyphen-separated uppercase hex groups, or returns empty.
        /// Example: 'a-b-c-d-e-f x' is uppercased, the scan stops at the space, the six parts parse
        /// as hex, and the result is '0A-0B-0C-0D-0E-0F'.
        /// </summary>
        private string ValidateMAC(string originalValue)
        {
            originalValue = originalValue.ToUpper();
            string validValue = "";
            // Keeps only the leading run of digits, letters and hyphens. The first other character
            // ends the scan, so colon-separated input yields a single part and is rejected.
            for (int i = 0; i < originalValue.Length; i++)
            {
                if ("0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-".LastIndexOf(originalValue.Substring(i, 1)) >= 0)
                    validValue += originalValue.Substring(i, 1);
                else
                    break;
            }
            originalValue = validValue;

            // Exactly six hyphen-separated parts are required.
            string[] explode = originalValue.Split("-".ToCharArray());
            if (explode.Length != 6)
                return string.Empty;

            int[] explodeInt = new int[6];

            int c = 0;
            try
            {
                // Letters beyond F make the base-16 conversion throw, and the method then returns
                // empty.
                for (c = 0; c < 6; c++)
                    explodeInt[c] = Convert.ToInt32(explode[c], 16);
            }
            catch
            {
                return string.Empty;
            }

            // All-zero and all-FF addresses are both rejected as empty.
            bool allZeroes = true;
            for (c = 0; c < 6; c++)
            {
                if (explodeInt[c] != 0)
                {
                    allZeroes = false;
                    break;
                }
            }

            if (allZeroes)
                return string.Empty;

            bool allFF = true;
            for (c = 0; c < 6; c++)
            {
                if (explodeInt[c] != 255)
                {
                    allFF = false;
                    break;
                }
            }

            if (allFF)
                return string.Empty;

            string toReturn = string.Empty;
            // Single-digit groups get a leading zero; longer groups that parsed are kept exactly
            // as given.
            foreach (string v in explode)
            {
                if (v.Length == 1)
                    toReturn += "0" + v + "-";
                else
                    toReturn += v + "-";
            }

            // Drops the trailing hyphen added after the last group.
            toReturn = toReturn.Substring(0, toReturn.Length - 1);
            return toReturn;
        }
        #endregion

        #region Public Methods ...
        /// <summary>
        /// Escreve o arquivo passado nas propriedades desta classe.   
        /// </summary>
        public void WriteFile(string newFileName)
        {
            // Only the file-name part is used. It must parse as a FileEventInfo, which then
            // supplies the encoding methods, and it becomes LogName; the file is still written
            // into the current Folder.
            FileInfo fileInfo = new FileInfo(newFileName);
            try
            {
                _fileEventInfo = new FileEventInfo(fileInfo.Name);
            }
            catch
            {
                throw new Exception("Formato do nome incorreto");
            }
            _logName = fileInfo.Name;
            this.WriteFile();
        }
        
        /// <summary>
        /// Escreve o arquivo passado nas propriedades desta classe.   
        /// </summary>
        public void WriteFile()
        {
            // Folder and LogName must both be set; ExportFile skips this check and writes to
            // FullName as it stands.
            if (string.IsNullOrEmpty(_folder) || string.IsNullOrEmpty(_logName))
                throw new Exception("Diretório ou nome do arquivo incorreto.");

            // The XML is rebuilt from the current fields and encoded with the compression and
            // crypto methods of the current FileEventInfo.
            string value = Manager.SetDataFile(this.GetContentXMLProcessed(), _fileEventInfo.CompMethod, _fileEventInfo.CryptoMethod);

            Encoding enc = Encoding.GetEncoding(28591);

            // File.Create replaces any existing file, and WriteThrough asks the OS to write
            // through its cache. value.Length serves as both the buffer size and the byte count.
            FileStream file = File.Create(this.FullName, value.Length, FileOptions.WriteThrough);
            file.Write(enc.GetBytes(value), 0, value.Length);
            try
            {
                file.Flush();
                file.Close();
            }
            finally
            {
                file = null;
                enc = null;
            }
        }

        /// <summary>
        /// Exporta o evento para um arquivo novo. Req. 4.2.1.4. 
        /// </summary>
        public void ExportFile()
        {
            // Produces the same output as WriteFile() but without the Folder and LogName check.
            // Any error is rethrown as a new Exception carrying only the message.
            try
            {
                string value = Manager.SetDataFile(this.GetContentXMLProcessed(), _fileEventInfo.CompMethod, _fileEventInfo.CryptoMethod);

                Encoding enc = Encoding.GetEncoding(28591);

                FileStream file = File.Create(this.FullName, value.Length, FileOptions.WriteThrough);
                file.Write(enc.GetBytes(value), 0, value.Length);
                try
                {
                    file.Flush();
                    file.Close();
                }
                finally
                {
                    file = null;
                    enc = null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Controla a Montagem do XML para geração do Arquivo .ES2. 
        /// </summary>
        public string GetMessageContent()
        {
            try
            {
                // Stamps CreatedDate with the current time before building, so every call changes
                // the instance. It then returns the encoded XML, or empty when building produced
                // nothing.
                _createdDate = DateTime.Now;
                string statCommand = this.GetContentXMLProcessed();
                if (!string.IsNullOrEmpty(statCommand))
                    return Manager.SetDataFile(statCommand.ToString(), _fileEventInfo.CompMethod, _fileEventInfo.CryptoMethod);
            }
            catch (Exception error)
            {
                throw new Exception(error.Message);
            }
            return string.Empty;
        }

        /// <summary>
        /// Obtém a EnterpriseKEy do arquivo. Req. 4.2.1.6. 
        /// </summary>
        public string GetEnterpriseKey(string filePath)
        {
            // Decodes the file at filePath and returns its EnterpriseKey, or an empty string when
            // the tag is absent. The whole path is given to FileEventInfo, and the result replaces
            // this instance's FileEventInfo, so later writes use that file's methods.
            string result = "";
            if (filePath == null || filePath.Length < 1)
                throw new ArgumentException("Caminho do arquivo inválido! ");

            _fileEventInfo = new FileEventInfo(filePath);
            try
            {
                string content = Manager.GetDataFile(filePath, true, _fileEventInfo.CompMethod, _fileEventInfo.CryptoMethod);
                if (content.IndexOf("<EnterpriseKey>") > -1)
                {
                    // _xman is created here only if Process never ran; otherwise the existing
                    // reader is reused as it stands.
                    if (_xman == null)
                    {
                        _xman = new XmlManipulation();
                        _xman.InitializeComponent();
                    }
                    result = _xman.TagSeek(content, "EnterpriseKey");
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao ler a EnterpriseKey." + ex.Message);
            }
            return result;
        }
        #endregion [PUBLIC's METHODS]

        #region Static Methods ...
        /// <summary>
        /// Formats as yyyy-MM-dd HH:mm:ss with zero padding, the shape GetDate parses.
        /// </summary>
        public static string GetStringDate(DateTime date)
        {
            return date.Year.ToString("0000") + "-" + date.Month.ToString("00") + "-" + date.Day.ToString("00") + " "
                + date.Hour.ToString("00") + ":" + date.Minute.ToString("00") + ":" + date.Second.ToString("00");
        }

        /// <summary>
        /// Expects a date part and a time part separated by a space. Separators come from position
        /// 4 of the date and position 2 of the time, so yyyy/MM/dd HH.mm.ss parses as well as the
        /// GetStringDate form; a shorter year or a missing time part throws.
        /// </summary>
        public static DateTime GetDate(string date)
        {
            string[] dateAndTime = date.Split(' ');
            char dateSplit = Convert.ToChar(dateAndTime[0].Substring(4, 1));
            char timeSplit = Convert.ToChar(dateAndTime[1].Substring(2, 1));

            string[] dt = dateAndTime[0].Split(dateSplit);
            string[] tm = dateAndTime[1].Split(timeSplit);
            return new DateTime(Convert.ToInt32(dt[0]), Convert.ToInt32(dt[1]), Convert.ToInt32(dt[2]), Convert.ToInt32(tm[0]), Convert.ToInt32(tm[1]), Convert.ToInt32(tm[2]));
        }


        /// <summary>
        /// Obtém o RFC 3339 da data (DateTimeOffset)
        /// </summary>
        public static string GetStringDateOffset(DateTime date)
        {
            // Uses the same date and time layout as GetStringDate, followed by a space and the
            // offset as +hh:mm or -hh:mm. DateTimeOffset gives offset zero for a UTC DateTime and
            // the local offset otherwise.
            string dateOffset = string.Join("-", new string[] { date.Year.ToString("0000"), date.Month.ToString("00"), date.Day.ToString("00") });
            string time = string.Join(":", new string[] { date.Hour.ToString("00"), date.Minute.ToString("00"), date.Second.ToString("00") });
            string zone = new DateTimeOffset(date).ToString("zzz");
            return string.Join(" ", new string[] { dateOffset, time, zone });
            
        }
        #endregion
    }
}
