/*
 * Loads one print log, either from a file path or from content handed in with a log name, and
 * turns its XML into computer metadata, printers, users, print jobs and plotter print jobs. The
 * constructor builds a FileLogInfo from the log name and passes the source to
 * General.Manager.GetDataFile with that object's compression and cryptography methods. It then
 * parses the text with Process for version 9 or with ProcessV8 otherwise, and ProcessV8 hands off
 * to Process when the XML itself says version 9. Writing goes the other way:
 * GetContentXMLProcessed or GetExportXMLV8 rebuilds the XML, General.Manager.SetDataFile encodes
 * it, and the result is saved as Latin-1 bytes. The two XmlManipulation readers and the _version
 * field are shared by these paths, and both XML builders overwrite _version, which changes the
 * format the next write picks.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using Pollux.Parser;
using System.Text;
using JalvaTec.tormeTro.Common.Metadata.EventLogs2;

namespace JalvaTec.tormeTro.Common.Metadata.PrintLogs9
{
    /// <summary>
    /// Holds the header fields and entity collections of a single print log, together with lists of
    /// the distinct printer and account IDs that the parsed jobs refer to.
    /// </summary>
    public class LogsManager
    {
        #region Constants
        /// <summary>
        /// The declared ISO-8859-1 encoding matches code page 28591, which WriteFile and ExportFile
        /// use to turn the text into bytes.
        /// </summary>
        const string Header = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\" standalone=\"yes\"?>";
        #endregion

        #region "Instance Variables"

        /// <summary>
        /// Built from the log's file name, and supplies the Version, CompMethod and CryptoMethod
        /// that decide how content is read and written; it stays null after the parameterless
        /// constructor until something assigns it.
        /// </summary>
        private FileLogInfo _fileLogInfo;

        /// <summary>
        /// _xman walks top-level sections and _innerXman walks nested lists inside the current record;
        /// both are rebuilt on every parse.
        /// </summary>
        XmlManipulation _xman;
        XmlManipulation _innerXman;

        /// <summary>
        /// Starts at 9 only in the parameterless constructor. Parsing sets it from the Version tag,
        /// GetContentXMLProcessed forces it to 9 and GetExportXMLV8 forces it to 8, so reading
        /// ContentXMLProcessed on a version 8 log makes the next WriteFile emit version 9 XML.
        /// </summary>
        int _version;
        string _enterpriseKey;
        bool _createQueues;
        bool _queuesSync;
        /// <summary>
        /// Filled only when the ErrorResourceString tag directly follows the closing QueuesSync
        /// tag, so an ErrorResourceString inside a print job is never taken as the header value.
        /// </summary>
        string _errorResourceString;
        DateTime _createdDate;
        string _hashValue;
        string _productName;
        string _productVersion;
        bool _isEmbedded;
        ComputerMetadata _computer;
        List<Printer> _printers;
        UserList<User> _users;
        List<PrintJob> _printJobs;
        List<PrintJobPlotter> _printJobsPlotters;
        /// <summary>
        /// Joined with _logName by FullName; only the file-path constructor, the copy constructors
        /// and the Folder setter assign it, and WriteFile refuses to run while it is empty.
        /// </summary>
        string _folder;
        string _logName;
        /// <summary>
        /// Holds the text exactly as GetDataFile returned it at load time; later edits and writes
        /// do not update it, and it stays null for managers built by the parameterless or copy
        /// constructors.
        /// </summary>
        string _contentXML;
        /// <summary>
        /// Gets each print job's PrinterID once, in the order first seen; it is filled only during
        /// parsing, so copies of a manager start with it empty.
        /// </summary>
        List<int> _distinctPrintersList;
        List<int> _distinctUsersList;

        /// <summary>
        /// Plotter counterparts of the distinct lists; only Process fills them, because ProcessV8
        /// reads no plotter jobs.
        /// </summary>
        List<int> _distinctPrintersPlotterList;
        List<int> _distinctUsersPlotterList;

        /// <summary>
        /// Parsing can switch this on, from the product name or the embedded flag, but nothing in
        /// this class switches it back off.
        /// </summary>
        bool _isHardwareOrigin;

        #endregion

        #region "Constructor"

        /// <summary>
        /// Creates an empty version 9 log. Folder, LogName and FileLogInfo must be assigned before
        /// WriteFile can produce a file, since WriteFile checks the first two and reads the
        /// compression and cryptography methods from the third.
        /// </summary>
        public LogsManager()
        {
            _fileLogInfo = null;
            _version = 9;
            _enterpriseKey = string.Empty;
            _createQueues = false;
            _queuesSync = false;
            _errorResourceString = string.Empty;
            _createdDate = DateTime.MinValue;
            _hashValue = string.Empty;
            _productName = string.Empty;
            _productVersion = string.Empty;
            _isEmbedded = false;
            _computer = new ComputerMetadata();
            _printers = new List<Printer>();
            _users = new UserList<User>();
            _printJobs = new List<PrintJob>();
            _printJobsPlotters = new List<PrintJobPlotter>();
            _distinctPrintersList = new List<int>();
            _distinctUsersList = new List<int>();
            _distinctPrintersPlotterList = new List<int>();
            _distinctUsersPlotterList = new List<int>();
            _isHardwareOrigin = false;
        }

        /// <summary>
        /// Passes an empty log name, which makes the main constructor treat the argument as a path
        /// on disk.
        /// </summary>
        public LogsManager(string filePath) : this(string.Empty, filePath)
        {
        }

        /// <summary>
        /// An empty logName means sourceContent is a file path whose name and directory become
        /// _logName and _folder. Otherwise sourceContent is the log content itself and both
        /// arguments must be non-empty. Each stage (name parsing, reading the content, XML parsing)
        /// wraps its own failure in an exception with its own message. The entity collections are
        /// not created here because Process and ProcessV8 each create them before parsing.
        /// </summary>
        public LogsManager(string logName, string sourceContent)
        {
            _logName = logName;
            _distinctPrintersList = new List<int>();
            _distinctUsersList = new List<int>();
            _distinctPrintersPlotterList = new List<int>();
            _distinctUsersPlotterList = new List<int>();
            _isHardwareOrigin = false;

            // The same flag is later passed to GetDataFile so it knows whether sourceContent is a
            // path or the content itself.
            bool isFilePath = string.IsNullOrEmpty(_logName);
            if (isFilePath)
            {
                //Busca o nome do arquivo e o caminho
                if (File.Exists(sourceContent) == false)
                {
                    throw new Exception("Caminho do arquivo inválido ou inexistente! Nome do arquivo: " + sourceContent);
                }

                FileInfo fileInfo = new FileInfo(sourceContent);
                // Only the bare file name is given to FileLogInfo, so the compression and
                // cryptography choice comes from the name and not from the directory.
                _logName = fileInfo.Name;
                _folder = fileInfo.Directory.FullName;
            }
            else
            {
                if (string.IsNullOrEmpty(_logName) || string.IsNullOrEmpty(sourceContent))
                {
                    throw new Exception("LogName ou conteúdo da mensagem é inválido.");
                }
            }

            try
            {
                _fileLogInfo = new FileLogInfo(_logName);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao carregar informações referente ao nome do arquivo: " + _logName + ". Descrição: " + ex.Message + ". Stacktrace: " + ex.StackTrace);
            }

            try
            {
                _contentXML = string.Empty;
                // The text is cleared first, so a failing GetDataFile call leaves an empty string
                // rather than null before the wrapped exception is thrown.
                _contentXML = General.Manager.GetDataFile(sourceContent, isFilePath, _fileLogInfo.CompMethod, _fileLogInfo.CryptoMethod);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao descriptografar arquivo: " + _logName + ". Descrição: " + ex.Message);
            }

            try
            {
                // The parser is chosen from the version that FileLogInfo reports for the name;
                // ProcessV8 checks the XML Version tag again, so a name that looks older but holds
                // version 9 content still ends up in Process.
                if (Convert.ToInt32(_fileLogInfo.Version) == 9)
                {
                    Process();
                }
                else
                {
                    ProcessV8();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao processar arquivo " + logName + ". Descrição: " + ex.Message + ". Stacktrace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Makes a shallow copy. FileLogInfo, Computer, Printers and Users are the same instances
        /// as in the source, so a change made through either manager shows in both. Print jobs,
        /// plotter jobs and the distinct lists start empty, and ContentXML and the XML readers are
        /// not carried over.
        /// </summary>
        public LogsManager(LogsManager logManager)
        {
            _fileLogInfo = logManager.FileLogInfo;
            _version = logManager.Version;
            _enterpriseKey = logManager.EnterpriseKey;
            _createQueues = logManager.CreateQueues;
            _queuesSync = logManager.QueuesSync;
            _errorResourceString = logManager.ErrorResourceString;
            _createdDate = logManager.CreatedDate;
            _hashValue = logManager.HashValue;
            _productName = logManager.ProductName;
            _productVersion = logManager.ProductVersion;
            _isEmbedded = logManager.IsEmbedded;
            _computer = logManager.Computer;
            // These fresh lists are replaced below by the source's Printers and Users, so only the
            // job and distinct lists stay new.
            _printers = new List<Printer>();
            _users = new UserList<User>();
            _printJobs = new List<PrintJob>();
            _printJobsPlotters = new List<PrintJobPlotter>();
            _distinctPrintersList = new List<int>();
            _distinctUsersList = new List<int>();
            _distinctPrintersPlotterList = new List<int>();
            _distinctUsersPlotterList = new List<int>();
            _isHardwareOrigin = logManager.IsHardwareOrigin;

            _folder = logManager.Folder;
            _logName = logManager.LogName;

            _printers = logManager.Printers;
            _users = logManager.Users;
        }

        /// <summary>
        /// With isGetJobs true, the job and plotter job lists are shared by reference as well; the
        /// distinct ID lists stay empty because they are filled only while parsing.
        /// </summary>
        public LogsManager(LogsManager logManager, bool isGetJobs) : this(logManager)
        {
            if (!isGetJobs)
            {
                return;
            }

            _printJobs = logManager.PrintJobs;
            _printJobsPlotters = logManager.PrintJobsPlotters;
        }
        #endregion

        #region Instance Properties

        /// <summary>
        /// Read-only here; only parsing and the two XML builders change it.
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

        public bool CreateQueues
        {
            get { return _createQueues; }
            set { _createQueues = value; }
        }

        public bool QueuesSync
        {
            get { return _queuesSync; }
            set { _queuesSync = value; }
        }

        /// <summary>
        /// Read-only, set only from the header tag during parsing.
        /// </summary>
        public string ErrorResourceString
        {
            get { return _errorResourceString; }
        }

        public DateTime CreatedDate
        {
            get { return _createdDate; }
            set { _createdDate = value; }
        }

        public string HashValue
        {
            get { return _hashValue; }
            set { _hashValue = value; }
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

        public bool IsEmbedded
        {
            get { return _isEmbedded; }
            set { _isEmbedded = value; }
        }

        public ComputerMetadata Computer
        {
            get { return _computer; }
            set { _computer = value; }
        }

        public List<Printer> Printers
        {
            get { return _printers; }
            set { _printers = value; }
        }

        public UserList<User> Users
        {
            get { return _users; }
            set { _users = value; }
        }

        public List<PrintJob> PrintJobs
        {
            get { return _printJobs; }
            set { _printJobs = value; }
        }

        public List<PrintJobPlotter> PrintJobsPlotters
        {
            get { return _printJobsPlotters; }
            set { _printJobsPlotters = value; }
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

        /// <summary>
        /// Joins the parts with a literal backslash whatever the platform, for example folder
        /// "C:\logs" and name "a.log" give "C:\logs\a.log"; a null folder gives a leading
        /// backslash.
        /// </summary>
        public string FullName
        {
            get
            {
                return _folder + @"\" + _logName;
            }
        }

        /// <summary>
        /// Returns the text as loaded, not the current state; use ContentXMLProcessed for XML that
        /// reflects later changes.
        /// </summary>
        public string ContentXML
        {
            get { return _contentXML; }
        }

        /// <summary>
        /// Each read rebuilds the whole XML and sets the version to 9 as a side effect, and a
        /// failure in a builder gives an empty string instead of an exception.
        /// </summary>
        public string ContentXMLProcessed
        {
            get { return GetContentXMLProcessed(); }
        }

        /// <summary>
        /// Filled only by parsing; editing PrintJobs afterwards does not update it.
        /// </summary>
        public List<int> DistinctPrintersList
        {
            get { return _distinctPrintersList; }
        }

        public List<int> DistinctUsersList
        {
            get { return _distinctUsersList; }
        }

        public List<int> DistinctPrintersPlotterList
        {
            get { return _distinctPrintersPlotterList; }
        }

        public List<int> DistinctUsersPlotterList
        {
            get { return _distinctUsersPlotterList; }
        }

        public bool IsHardwareOrigin
        {
            get { return _isHardwareOrigin; }
        }

        public FileLogInfo FileLogInfo
        {
            get
            {
                return _fileLogInfo;
            }

            set
            {
                _fileLogInfo = value;
            }
        }
        #endregion

        #region "Methods"

        /// <summary>
        /// Writes the version 9 layout: header elements, then the computer, printer, user, print
        /// job and plotter job sections from the XMLManager builders. Any exception in those
        /// builders is swallowed and an empty string is returned, so callers have to treat empty as
        /// failure, as GetMessageContent does.
        /// </summary>
        string GetContentXMLProcessed()
        {
            // 204800 is only the starting capacity; the builder grows as needed for larger logs.
            StringBuilder builder = new StringBuilder(204800);

            _version = 9;
            try
            {
                builder.Append(Header);
                builder.Append("<ROOT>");
                builder.Append("<PrintLog>");
                builder.Append(XMLManager.BuilElement("Version", Convert.ToString(_version), false));
                builder.Append(XMLManager.BuilElement("EnterpriseKey", _enterpriseKey, false));
                builder.Append(XMLManager.BuilElement("CreateQueues", _createQueues.ToString(), false));
                builder.Append(XMLManager.BuilElement("QueuesSync", _queuesSync.ToString(), false));
                builder.Append(XMLManager.BuilElement("ErrorResourceString", _errorResourceString, false));
                // GetStringDate writes four-digit year, dash-separated date, a space and
                // colon-separated time, the layout GetDate reads back.
                builder.Append(XMLManager.BuilElement("CreatedDate", GetStringDate(_createdDate), false));
                builder.Append(XMLManager.BuilElement("ProductName", _productName, false));
                builder.Append(XMLManager.BuilElement("ProductVersion", _productVersion, false));
                // IsEmbedded is written as 0 or 1, the form Process reads back through
                // Convert.ToInt32, while the other flags are written as True or False for
                // bool.Parse.
                builder.Append(XMLManager.BuilElement("IsEmbedded", Convert.ToInt32(_isEmbedded).ToString(), false));
                builder.Append(XMLManager.BuildXMLComputer(_computer));
                builder.Append(XMLManager.BuildXMLPrinters(_printers));
                builder.Append(XMLManager.BuildXMLUsers(_users));
                builder.Append(XMLManager.BuildXMLPrintJobs(_printJobs));
                builder.Append(XMLManager.BuildXMLPrintJobsPlotter(_printJobsPlotters));
                builder.Append("</PrintLog>");
                builder.Append("</ROOT>");

                return builder.ToString();
            }
            catch
            {
                builder = new StringBuilder();
                return builder.ToString();
            }
        }

        /// <summary>
        /// Parses version 9 XML into fresh collections, replacing anything loaded before. Header
        /// tags are sought first with IsSerialized on; the flag is then cleared before the section
        /// readers run. The sections are read in order: network addresses, printers, users, print
        /// jobs, plotter jobs. Any exception stops the whole parse and is rethrown with the
        /// original as inner exception, so a log is never left half-loaded without the caller
        /// seeing an error.
        /// </summary>
        void Process()
        {
            string xmlResult = _contentXML;

            _computer = new ComputerMetadata();
            _printers = new List<Printer>();
            _users = new UserList<User>();
            _printJobs = new List<PrintJob>();
            _printJobsPlotters = new List<PrintJobPlotter>();

            _xman = new XmlManipulation();
            // The header lookups below run with this flag set; it is cleared before the first
            // section reader.
            _xman.IsSerialized = true;
            _xman.InitializeComponent();

            _innerXman = new XmlManipulation();
            _innerXman.InitializeComponent();

            try
            {
                _version = Convert.ToInt32(_xman.TagSeek(xmlResult, "Version"));
                // Looks for the tag only when its opening tag appears literally, and otherwise
                // leaves the key empty.
                _enterpriseKey = (xmlResult.IndexOf("<EnterpriseKey>") > -1) ? _xman.TagSeek(xmlResult, "EnterpriseKey") : string.Empty;

                string createQueues = _xman.TagSeek(xmlResult, "CreateQueues");
                // A missing or empty value defaults to true; any other value must be True or False
                // in some letter case, or bool.Parse throws and the whole parse fails.
                _createQueues = (string.IsNullOrEmpty(createQueues)) ? true : bool.Parse(createQueues);

                createQueues = _xman.TagSeek(xmlResult, "QueuesSync");
                // Reuses the same local for QueuesSync, with the same default of true.
                _queuesSync = (string.IsNullOrEmpty(createQueues)) ? true : bool.Parse(createQueues);

                // The match is literal, so whitespace or another element between the two tags
                // leaves the header error string empty.
                _errorResourceString = (xmlResult.IndexOf("</QueuesSync><ErrorResourceString>") > -1) ? _xman.TagSeek(xmlResult, "ErrorResourceString") : string.Empty;
                // GetDate throws on a missing or badly shaped date, which aborts the parse.
                _createdDate = GetDate(_xman.TagSeek(xmlResult, "CreatedDate"));
                _productName = _xman.TagSeek(xmlResult, "ProductName");
                _productVersion = _xman.TagSeek(xmlResult, "ProductVersion");
                string isEmbedded = _xman.TagSeek(xmlResult, "IsEmbedded");
                // An empty value counts as embedded; otherwise the text must be an integer, and
                // any non-zero number means true.
                _isEmbedded = (string.IsNullOrEmpty(isEmbedded)) ? true : Convert.ToBoolean(Convert.ToInt32(isEmbedded));

                // Checks the product name case-insensitively as a substring, so any name
                // containing mf in any case marks the log as hardware origin, and an embedded log
                // counts too.
                if (!_isHardwareOrigin)
                {
                    if (_productName.Trim().ToUpper().Contains("MF") || _isEmbedded)
                    {
                        _isHardwareOrigin = true;
                    }
                }

                // Embedded logs skip the computer fields and keep their defaults, which
                // non-network printers later copy into AddressName.
                if (!_isEmbedded)
                {
                    _computer.OperationalSystem = _xman.TagSeek(xmlResult, "OperationalSystem");
                    _computer.StrongName = (xmlResult.IndexOf("<StrongName>") > -1) ? _xman.TagSeek(xmlResult, "StrongName") : string.Empty;
                    _computer.ComputerName = _xman.TagSeek(xmlResult, "ComputerName");
                }
                
                _xman.IsSerialized = false;
                // An address whose IP, Mask and MacAddress all equal one already kept is skipped.
                _xman.ExecuteXMLReader(xmlResult, "NetworkAddresses", "NetworkAddress");
                while (_xman.Read())
                {
                    NetworkAddress nAddress = new NetworkAddress();
                    
                    nAddress.IP = _xman.TagSeek(_xman.XMLResult, "IP");
                    nAddress.Mask = _xman.TagSeek(_xman.XMLResult, "Mask");
                    nAddress.MacAddress = _xman.TagSeek(_xman.XMLResult, "MacAddress");

                    if (!ExistsNetworkAddress(nAddress))
                    {
                        _computer.NetworksAddresses.Add(nAddress);
                    }
                }

                // Printers use the attribute-aware reader because the printer ID is stored as an
                // attribute of the Printer element, not as a child tag.
                _xman.ExecuteXMLReaderWithAttribute(xmlResult, "Printers", "Printer");
                while (_xman.Read())
                {
                    Printer printer = new Printer();
                    printer.ID = Convert.ToInt32(_xman.TagSeekAttribute("Printer " + _xman.XMLResult, "Printer", "ID"));

                    // When two records share an ID, the first one wins and the later one is
                    // dropped with all its fields and DataEx entries.
                    if (ExistsPrinter(printer.ID))
                    {
                        continue;
                    }

                    // The number is cast to the enum without a range check, so an unknown value
                    // becomes an undefined PrinterTypes value instead of an error.
                    printer.PrinterType = (PrinterTypes)Convert.ToInt32(_xman.TagSeek(_xman.XMLResult, "PrinterType"));
                    printer.QueueName = _xman.TagSeek(_xman.XMLResult, "QueueName");
                    printer.QueueDriverName = _xman.TagSeek(_xman.XMLResult, "QueueDriverName");
                    printer.QueueShareName = _xman.TagSeek(_xman.XMLResult, "QueueShareName");
                    printer.QueuePort = _xman.TagSeek(_xman.XMLResult, "QueuePort");
                    printer.DeviceModelName = _xman.TagSeek(_xman.XMLResult, "DeviceModelName");
                    printer.DeviceManufacturer = _xman.TagSeek(_xman.XMLResult, "DeviceManufacturer");
                    printer.DeviceSerialNumber = _xman.TagSeek(_xman.XMLResult, "DeviceSerialNumber");
                    
                    // Only network printers keep their own address data, with the MAC normalized
                    // by ValidateMAC; local printers take the computer name and the queue port and
                    // have no MAC.
                    if (printer.PrinterType == PrinterTypes.Network)
                    {
                        printer.AddressName = _xman.TagSeek(_xman.XMLResult, "AddressName");
                        printer.AddressPort = _xman.TagSeek(_xman.XMLResult, "AddressPort");
                        printer.AddressMAC = ValidateMAC(_xman.TagSeek(_xman.XMLResult, "AddressMAC"));
                    }
                    else
                    {
                        printer.AddressName = _computer.ComputerName;
                        printer.AddressPort = printer.QueuePort;
                        printer.AddressMAC = string.Empty;
                    }

                    string isCopier = _xman.TagSeek(_xman.XMLResult, "IsCopier");
                    // Capability flags default to false when missing, unlike the header flags
                    // above, which default to true.
                    printer.IsCopier = (!string.IsNullOrEmpty(isCopier)) && bool.Parse(isCopier);

                    string isFax = _xman.TagSeek(_xman.XMLResult, "IsFax");
                    printer.IsFax = !string.IsNullOrEmpty(isFax) && bool.Parse(isFax);

                    string isScan = _xman.TagSeek(_xman.XMLResult, "IsScan");
                    printer.IsScan = !string.IsNullOrEmpty(isScan) && bool.Parse(isScan);

                    string isColor = _xman.TagSeek(_xman.XMLResult, "IsColor");
                    printer.IsColor = !string.IsNullOrEmpty(isColor) && bool.Parse(isColor);

                    string isDuplex = _xman.TagSeek(_xman.XMLResult, "IsDuplex");
                    printer.IsDuplex = !string.IsNullOrEmpty(isDuplex) && bool.Parse(isDuplex);

                    string isLargeMedia = _xman.TagSeek(_xman.XMLResult, "IsLargeMedia");
                    printer.IsLargeMedia = !string.IsNullOrEmpty(isLargeMedia) && bool.Parse(isLargeMedia);

                    // _innerXman is reused for every nested DataEx list, so each inner loop must
                    // finish before the outer reader moves on. DataEx stays null when a record has
                    // no fields.
                    _innerXman.ExecuteXMLReader(_xman.XMLResult, "DataEx", "DataExField");
                    while (_innerXman.Read())
                    {
                        if (printer.DataEx == null)
                            printer.DataEx = new List<DataExField>();

                        printer.DataEx.Add(new DataExField(
                                        _innerXman.TagSeek(_innerXman.XMLResult, "Name"),
                                        _innerXman.TagSeek(_innerXman.XMLResult, "Value")));
                    }
                    _printers.Add(printer);
                }

                // Users are not checked for duplicates, so repeated records are all added, each
                // with its own DataEx list.
                _xman.ExecuteXMLReader(xmlResult, "Users", "User");
                while (_xman.Read())
                {
                    User user = new User();
                    user.UserID = Convert.ToInt32(_xman.TagSeek(_xman.XMLResult, "UserID"));
                    user.LogonName = _xman.TagSeek(_xman.XMLResult, "LogonName");
                    user.FullName = _xman.TagSeek(_xman.XMLResult, "FullName");
                    user.Email = _xman.TagSeek(_xman.XMLResult, "Email");
                    user.DomainName = _xman.TagSeek(_xman.XMLResult, "DomainName");
                    user.DomainType = (DomainTypes)Convert.ToInt32(_xman.TagSeek(_xman.XMLResult, "DomainType"));

                    _innerXman.ExecuteXMLReader(_xman.XMLResult, "DataEx", "DataExField");
                    while (_innerXman.Read())
                    {
                        if (user.DataEx == null)
                            user.DataEx = new List<DataExField>();

                        user.DataEx.Add(new DataExField(
                                        _innerXman.TagSeek(_innerXman.XMLResult, "Name"),
                                        _innerXman.TagSeek(_innerXman.XMLResult, "Value")));
                    }

                    _users.Add(user);
                }

                // The Data text and the current version are handed to the PrintJob constructor,
                // which sets up printJob.Data; the checks below fill in optional parts.
                _xman.ExecuteXMLReader(xmlResult, "PrintJobs", "PrintJob");
                while (_xman.Read())
                {
                    PrintJob printJob = new PrintJob(_xman.TagSeek(_xman.XMLResult, "Data"), _version);
                    printJob.ErrorResourceString = _xman.TagSeek(_xman.XMLResult, "ErrorResourceString");

                    //Somente para manter a compatibilidade entre o versionamento 8 e o 9 do projeto
                    if (_xman.XMLResult.ToLower().Contains("suppliesused"))
                    {
                        // The match runs case-insensitively over the whole record text, so the
                        // word appearing anywhere in the record, even inside a DataEx value,
                        // triggers these reads. The numbers are parsed with the invariant culture,
                        // so a value like 0.5 must use a dot.
                        if (printJob.SuppliesUsed == null)
                        {
                            printJob.SuppliesUsed = new SuppliesUsed();
                        }
                        printJob.SuppliesUsed.SupplyUnit = _xman.TagSeek(_xman.XMLResult, "SupplyUnit");
                        printJob.SuppliesUsed.SupplyCyan = Convert.ToDouble(_xman.TagSeek(_xman.XMLResult, "SupplyCyan"), CultureInfo.InvariantCulture);
                        printJob.SuppliesUsed.SupplyMagenta = Convert.ToDouble(_xman.TagSeek(_xman.XMLResult, "SupplyMagenta"), CultureInfo.InvariantCulture);
                        printJob.SuppliesUsed.SupplyYellow = Convert.ToDouble(_xman.TagSeek(_xman.XMLResult, "SupplyYellow"), CultureInfo.InvariantCulture);
                        printJob.SuppliesUsed.SupplyBlack = Convert.ToDouble(_xman.TagSeek(_xman.XMLResult, "SupplyBlack"), CultureInfo.InvariantCulture);
                    }

                    if (_xman.XMLResult.ToLower().Contains("colorlevels"))
                    {
                        // An object the constructor already created is reused and only its two
                        // levels are overwritten.
                        if (printJob.ColorLevels == null)
                        {
                            printJob.ColorLevels = new ColorLevels();
                        }
                        printJob.ColorLevels.MiddleColor = Convert.ToInt32(_xman.TagSeek(_xman.XMLResult, "MiddleColor"));
                        printJob.ColorLevels.FullColor = Convert.ToInt32(_xman.TagSeek(_xman.XMLResult, "FullColor"));
                    }

                    // Job DataEx entries go through AddDataExField, which moves known names into
                    // printJob.Data. The list is created first because unknown names are appended
                    // to it.
                    _innerXman.ExecuteXMLReader(_xman.XMLResult, "DataEx", "DataExField");
                    while (_innerXman.Read())
                    {
                        if (printJob.DataEx == null)
                            printJob.DataEx = new List<DataExField>();

                        DataExField item = new DataExField(_innerXman.TagSeek(_innerXman.XMLResult, "Name"), _innerXman.TagSeek(_innerXman.XMLResult, "Value"));
                        AddDataExField(printJob, item);
                    }

                    // Contains is a linear search, so building the distinct lists costs time that
                    // grows with jobs times distinct IDs; the order is the order of first
                    // appearance.
                    if (!_distinctPrintersList.Contains(printJob.Data.PrinterID))
                        _distinctPrintersList.Add(printJob.Data.PrinterID);

                    if (!_distinctUsersList.Contains(printJob.Data.AccountID))
                        _distinctUsersList.Add(printJob.Data.AccountID);

                    _printJobs.Add(printJob);
                }

                // Plotter jobs exist only in the version 9 layout and keep their own distinct
                // printer and account lists.
                _xman.ExecuteXMLReader(xmlResult, "PrintJobsPlotter", "PrintJobPlotter");
                while (_xman.Read())
                {
                    PrintJobPlotter printJob = new PrintJobPlotter(_xman.TagSeek(_xman.XMLResult, "Data"));
                    printJob.ErrorResourceString = _xman.TagSeek(_xman.XMLResult, "ErrorResourceString");

                    PlotterSupply plotterSupply = null;
                    // Each plotter job starts with no supply list and gets one only when at least
                    // one PlotterSupply record is present; values use the invariant culture.
                    _innerXman.ExecuteXMLReader(_xman.XMLResult, "PlotterSuppliesUsed", "PlotterSupply");
                    while (_innerXman.Read())
                    {
                        if (printJob.PlotterSuppliesUsed == null)
                            printJob.PlotterSuppliesUsed = new List<PlotterSupply>();
                        plotterSupply = new PlotterSupply();

                        plotterSupply.PlotterSupplyUnit = _innerXman.TagSeek(_innerXman.XMLResult, "PlotterSupplyUnit");
                        plotterSupply.PlotterSupplyName = _innerXman.TagSeek(_innerXman.XMLResult, "PlotterSupplyName");
                        plotterSupply.PlotterSupplyValue = Convert.ToDouble(_innerXman.TagSeek(_innerXman.XMLResult, "PlotterSupplyValue"), CultureInfo.InvariantCulture);

                        printJob.PlotterSuppliesUsed.Add(plotterSupply);
                    }

                    // Unlike regular print jobs, plotter DataEx entries are kept as they are, with
                    // no mapping into Data.
                    _innerXman.ExecuteXMLReader(_xman.XMLResult, "DataEx", "DataExField");
                    while (_innerXman.Read())
                    {
                        if (printJob.DataEx == null)
                            printJob.DataEx = new List<DataExField>();

                        printJob.DataEx.Add(new DataExField(_innerXman.TagSeek(_innerXman.XMLResult, "Name"),
                                                _innerXman.TagSeek(_innerXman.XMLResult, "Value")));
                    }

                    if (!_distinctPrintersPlotterList.Contains(printJob.Data.PrinterID))
                        _distinctPrintersPlotterList.Add(printJob.Data.PrinterID);

                    if (!_distinctUsersPlotterList.Contains(printJob.Data.AccountID))
                        _distinctUsersPlotterList.Add(printJob.Data.AccountID);

                    _printJobsPlotters.Add(printJob);
                }
            }
            catch (Exception ex)
            {
                // Keeps the original exception as inner exception; the constructor wraps this once
                // more with the log name.
                throw new Exception("Erro ao processar o XML! " + ex.Message + "\r\nStack Trace: " + ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Parses the version 8 layout: product name and version come from a Products section,
        /// there is no IsEmbedded, the computer fields are always read, printers carry no
        /// IsLargeMedia or DataEx, users carry no DataEx, jobs carry no supplies or color levels,
        /// and there are no plotter jobs. The wrapped exception keeps only the message, not the
        /// inner exception.
        /// </summary>
        void ProcessV8()
        {
            string xmlResult = _contentXML;

            _computer = new ComputerMetadata();
            _printers = new List<Printer>();
            _users = new UserList<User>();
            _printJobs = new List<PrintJob>();
            _printJobsPlotters = new List<PrintJobPlotter>();

            _xman = new XmlManipulation();
            _xman.IsSerialized = true;
            _xman.InitializeComponent();

            _innerXman = new XmlManipulation();
            _innerXman.InitializeComponent();

            try
            {
                _version = Convert.ToInt32(_xman.TagSeek(xmlResult, "Version"));

                // If the content turns out to be version 9, Process resets everything and parses
                // it from the start.
                if (_version == 9)
                {
                    Process();
                    return;
                }

                _enterpriseKey = (xmlResult.IndexOf("<EnterpriseKey>") > -1) ? _xman.TagSeek(xmlResult, "EnterpriseKey") : string.Empty;

                string createQueues = _xman.TagSeek(xmlResult, "CreateQueues");
                _createQueues = (string.IsNullOrEmpty(createQueues)) ? true : bool.Parse(createQueues);

                createQueues = _xman.TagSeek(xmlResult, "QueuesSync");
                _queuesSync = (string.IsNullOrEmpty(createQueues)) ? true : bool.Parse(createQueues);

                _errorResourceString = (xmlResult.IndexOf("</QueuesSync><ErrorResourceString>") > -1) ? _xman.TagSeek(xmlResult, "ErrorResourceString") : string.Empty;

                string updatedDate = _xman.TagSeek(xmlResult, "CreatedDate");
                _createdDate = GetDate(updatedDate);

                _computer.OperationalSystem = _xman.TagSeek(xmlResult, "OperationalSystem");
                _computer.StrongName = _xman.TagSeek(xmlResult, "StrongName");
                _computer.ComputerName = _xman.TagSeek(xmlResult, "ComputerName");
                
                _xman.IsSerialized = false;
                _xman.ExecuteXMLReader(xmlResult, "NetworkAddresses", "NetworkAddress");
                while (_xman.Read())
                {
                    NetworkAddress nAddress = new NetworkAddress();

                    nAddress.IP = _xman.TagSeek(_xman.XMLResult, "IP");
                    nAddress.Mask = _xman.TagSeek(_xman.XMLResult, "Mask");
                    nAddress.MacAddress = _xman.TagSeek(_xman.XMLResult, "MacAddress");

                    if (!ExistsNetworkAddress(nAddress))
                    {
                        _computer.NetworksAddresses.Add(nAddress);
                    }
                }

                _xman.ExecuteXMLReader(xmlResult, "Products", "Product");
                while (_xman.Read())
                {
                    _productName = _xman.TagSeek(_xman.XMLResult, "ProductName");

                    if (!_isHardwareOrigin)
                    {
                        // Version 8 marks hardware origin when the name contains MF or COLLECTOR
                        // in any case; there is no embedded flag to check.
                        if ((_productName.Trim().ToUpper().IndexOf("MF") > -1) || (_productName.Trim().ToUpper().IndexOf("COLLECTOR") > -1))
                        {
                            _isHardwareOrigin = true;
                        }
                    }

                    _productVersion = _xman.TagSeek(_xman.XMLResult, "ProductVersion");
                    // Only the first Product record is used; any others are ignored.
                    break;
                }

                _xman.ExecuteXMLReaderWithAttribute(xmlResult, "Printers", "Printer");
                while (_xman.Read())
                {
                    Printer printer = new Printer();
                    printer.ID = Convert.ToInt32(_xman.TagSeekAttribute("Printer " + _xman.XMLResult, "Printer", "ID"));

                    if (ExistsPrinter(printer.ID))
                    {
                        continue;
                    }

                    string isCopier = _xman.TagSeek(_xman.XMLResult, "IsCopier");
                    printer.IsCopier = !string.IsNullOrEmpty(isCopier) && bool.Parse(isCopier);

                    string isFax = _xman.TagSeek(_xman.XMLResult, "IsFax");
                    printer.IsFax = !string.IsNullOrEmpty(isFax) && bool.Parse(isFax);

                    string isScan = _xman.TagSeek(_xman.XMLResult, "IsScan");
                    printer.IsScan = !string.IsNullOrEmpty(isScan) && bool.Parse(isScan);

                    string isColor = _xman.TagSeek(_xman.XMLResult, "IsColor");
                    printer.IsColor = !string.IsNullOrEmpty(isColor) && bool.Parse(isColor);

                    string isDuplex = _xman.TagSeek(_xman.XMLResult, "IsDuplex");
                    printer.IsDuplex = !string.IsNullOrEmpty(isDuplex) && bool.Parse(isDuplex);

                    printer.PrinterType = (PrinterTypes)Convert.ToInt32(_xman.TagSeek(_xman.XMLResult, "PrinterType"));
                    printer.QueueName = _xman.TagSeek(_xman.XMLResult, "QueueName");
                    printer.QueueDriverName = _xman.TagSeek(_xman.XMLResult, "QueueDriverName");
                    printer.QueueShareName = _xman.TagSeek(_xman.XMLResult, "QueueShareName");
                    printer.QueuePort = _xman.TagSeek(_xman.XMLResult, "QueuePort");
                    printer.DeviceManufacturer = _xman.TagSeek(_xman.XMLResult, "DeviceManufacturer");
                    printer.DeviceModelName = _xman.TagSeek(_xman.XMLResult, "DeviceModelName");
                    printer.DeviceSerialNumber = _xman.TagSeek(_xman.XMLResult, "DeviceSerialNumber");

                    if (printer.PrinterType == PrinterTypes.Network)
                    {
                        printer.AddressName = _xman.TagSeek(_xman.XMLResult, "AddressName");
                        printer.AddressPort = _xman.TagSeek(_xman.XMLResult, "AddressPort");
                        printer.AddressMAC = ValidateMAC(_xman.TagSeek(_xman.XMLResult, "AddressMAC"));
                    }
                    else
                    {
                        printer.AddressName = _computer.ComputerName;
                        printer.AddressPort = printer.QueuePort;
                        printer.AddressMAC = string.Empty;
                    }

                    _printers.Add(printer);
                }

                _xman.ExecuteXMLReader(xmlResult, "Users", "User");
                while (_xman.Read())
                {
                    User user = new User();
                    user.UserID = Convert.ToInt32(_xman.TagSeek(_xman.XMLResult, "UserID"));
                    user.LogonName = _xman.TagSeek(_xman.XMLResult, "LogonName");
                    user.FullName = _xman.TagSeek(_xman.XMLResult, "FullName");
                    user.Email = _xman.TagSeek(_xman.XMLResult, "Email");
                    user.DomainName = _xman.TagSeek(_xman.XMLResult, "DomainName");
                    user.DomainType = (DomainTypes)Convert.ToInt32(_xman.TagSeek(_xman.XMLResult, "DomainType"));
                    Users.Add(user);
                }

                _xman.ExecuteXMLReader(xmlResult, "PrintJobs", "PrintJob");
                while (_xman.Read())
                {
                    // Uses the Version property, which returns the _version just parsed, so jobs
                    // get the version number from the XML.
                    PrintJob printJob = new PrintJob(_xman.TagSeek(_xman.XMLResult, "Data"), Version);
                    printJob.ErrorResourceString = _xman.TagSeek(_xman.XMLResult, "ErrorResourceString");

                    _innerXman.ExecuteXMLReader(_xman.XMLResult, "DataEx", "DataExField");
                    while (_innerXman.Read())
                    {
                        DataExField item = new DataExField(
                                                _innerXman.TagSeek(_innerXman.XMLResult, "Name"),
                                                _innerXman.TagSeek(_innerXman.XMLResult, "Value"));

                        AddDataExField(printJob, item);
                    }

                    if (!_distinctPrintersList.Contains(printJob.Data.PrinterID))
                        _distinctPrintersList.Add(printJob.Data.PrinterID);

                    if (!_distinctUsersList.Contains(printJob.Data.AccountID))
                        _distinctUsersList.Add(printJob.Data.AccountID);

                    PrintJobs.Add(printJob);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao processar o XML! " + ex.Message);
            }
        }

        /// <summary>
        /// Linear search by ID; used while parsing to keep the first printer seen for each ID.
        /// </summary>
        bool ExistsPrinter(int printerID)
        {
            return _printers.Exists(p => p.ID == printerID);
        }

        /// <summary>
        /// All three strings must match exactly, including letter case, for an address to count as
        /// already present.
        /// </summary>
        bool ExistsNetworkAddress(NetworkAddress naItem)
        {
            return _computer.NetworksAddresses.Exists(n => n.IP.Equals(naItem.IP) && n.Mask.Equals(naItem.Mask) && n.MacAddress.Equals(naItem.MacAddress));
        }

        /// <summary>
        /// Known names (compared case-sensitively) are stored in fields of printJob.Data and are
        /// not kept in DataEx, so GetExportXMLV8 does not write them back as DataEx entries. For
        /// example Name ProjectID with Value 12 sets Data.ProjectID to 12. QuotaDebitID and
        /// ProjectID must be numeric, or the conversion throws and aborts the parse. Every other
        /// name is appended to printJob.DataEx, which must not be null at that point.
        /// </summary>
        void AddDataExField(PrintJob printJob, DataExField dataExField)
        {
            switch (dataExField.Name)
            {
                case "BureauID":
                    printJob.Data.BureauID = dataExField.Value;
                    break;
                case "BureauCost":
                    printJob.Data.BureauCost = dataExField.Value;
                    break;
                case "QuotaDebitID":
                    printJob.Data.QuotaDebitID = Convert.ToInt64(dataExField.Value);
                    break;
                case "ProjectID":
                    printJob.Data.ProjectID = Convert.ToInt32(dataExField.Value);
                    break;
                case "MachineName":
                    printJob.Data.MachineCreator = dataExField.Value;
                    break;
                default:
                    printJob.DataEx.Add(dataExField);
                    break;
            }
        }

        /// <summary>
        /// Normalizes a hyphen-separated MAC address or returns an empty string. It keeps only the
        /// leading run of letters, digits and hyphens, needs exactly six hex parts, rejects
        /// all-zero and all-FF addresses, and pads one-digit parts. For example a-1b-2c-3d-4e-5f
        /// becomes 0A-1B-2C-3D-4E-5F, while a colon-separated address stops at the first colon,
        /// leaves one part and returns empty.
        /// </summary>
        string ValidateMAC(string originalValue)
        {
            //convert all to upper case
            originalValue = originalValue.ToUpper();

            string onlyHexMac = "";

            //strip out all other chars to see if we have a plausible hex number
            for (int i = 0; i < originalValue.Length; i++)
            {
                // Letters G to Z pass this filter but fail the base-16 conversion further on,
                // which then returns empty.
                if ("0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-".LastIndexOf(originalValue.Substring(i, 1)) >= 0)
                {
                    onlyHexMac += originalValue.Substring(i, 1);
                }
                else
                {
                    //embedded space or other char - do not allow
                    break;
                }
            }

            originalValue = onlyHexMac;

            // Splitting on hyphens also counts empty parts, so a doubled or trailing hyphen
            // changes the part count.
            string[] hexParts = originalValue.Split("-".ToCharArray());

            if (hexParts.Length != 6)
            {
                //not a valid ethenet address
                return string.Empty;
            }
            else //Check that each part is a valid format and range
            {
                int[] hexVal = new int[6];
                int i = 0;

                //Convert each string to a number from Hex (base 16)
                try
                {
                    for (i = 0; i < 6; i++)
                    {
                        // A part longer than two digits that still parses, such as 123, is
                        // accepted and kept as it is, because no range check follows.
                        hexVal[i] = System.Convert.ToInt32(hexParts[i], 16);
                    }
                }
                catch
                {
                    return string.Empty;
                }

                //Check for zero MAC
                bool isZeroMac = true;
                for (i = 0; i < 6; i++)
                {
                    if (hexVal[i] != 0)
                    {
                        isZeroMac = false;
                        break;
                    }
                }

                if (isZeroMac)
                {
                    return string.Empty;
                }
                else
                {
                    //Now Check for the special case of the MAC guaranteed never to be issued
                    bool doAllBitsMatch = true;

                    for (i = 0; i < 6; i++)
                    {
                        if (hexVal[i] != 0xFF) // 0xFF = 11111111 (binary) = 255 (Base 10)
                        {
                            doAllBitsMatch = false;
                            break;
                        }
                    }

                    if (doAllBitsMatch)
                    {
                        return string.Empty;
                    }
                    else
                    {
                        //Finally, format the output to standard (IE with hyphens as separators and each part a 
                        //two-char left padded 0 string)
                        string sRet = string.Empty;

                        foreach (string item in hexParts)
                        {
                            if (item.Length == 1)
                            {
                                sRet = sRet + "0" + item + "-";
                            }
                            else
                            {
                                sRet = sRet + item + "-";
                            }
                        }

                        // Drops the trailing hyphen that the loop adds after the last part.
                        sRet = sRet.Substring(0, sRet.Length - 1);

                        return sRet;
                    }
                }
            }
        }

        /// <summary>
        /// Only the file name part of newFileName is used: it rebuilds FileLogInfo, which then
        /// decides compression and cryptography, and it becomes LogName. The directory part is
        /// ignored, and the file is written into the current Folder.
        /// </summary>
        public void WriteFile(string newFileName)
        {
            FileInfo fileInfo = new FileInfo(newFileName);

            try
            {
                _fileLogInfo = new FileLogInfo(fileInfo.Name);
            }
            catch
            {
                throw new Exception("Formato do nome incorreto");
            }

            _logName = fileInfo.Name;

            WriteFile();
        }

        /// <summary>
        /// Needs Folder and LogName to be set. It stamps CreatedDate with the current local time
        /// before the XML is built, so the saved header carries the write time. Version 9 output
        /// uses FileLogInfo's compression and cryptography, while version 8 output is always
        /// written with none. Returns the full path written.
        /// </summary>
        public string WriteFile()
        {
            if (string.IsNullOrEmpty(_folder) || string.IsNullOrEmpty(_logName))
            {
                throw new Exception("Diretório ou nome do arquivo incorreto.");
            }

            try
            {
                //Salva a data desta operação
                _createdDate = System.DateTime.Now;

                string strToWrite = string.Empty;

                if (_version == 9)
                {
                    strToWrite = General.Manager.SetDataFile(GetContentXMLProcessed(), _fileLogInfo.CompMethod, _fileLogInfo.CryptoMethod);
                }
                else
                {
                    strToWrite = General.Manager.SetDataFile(GetExportXMLV8(),
                                                General.CompressionMethod.cmpNone, General.CryptographyMethod.crtNone);
                }
                // File.Create replaces an existing file of that name. The byte count passed to
                // Write is the string length, which matches because code page 28591 maps each
                // character to one byte.
                FileStream objFSWriter = File.Create(FullName, strToWrite.Length, FileOptions.WriteThrough);
                //0028591 - ISO Latin-1
                objFSWriter.Write(Encoding.GetEncoding(28591).GetBytes(strToWrite), 0, strToWrite.Length);
                try
                {
                    objFSWriter.Flush();
                    objFSWriter.Close();
                }
                finally
                {
                    objFSWriter = null;
                }
            }
            catch (Exception ex)
            {
                // Only the message survives; the exception type and stack trace are dropped.
                throw new Exception(ex.Message);
            }

            return FullName;
        }

        /// <summary>
        /// Does the same encoding and write as WriteFile, but without checking Folder and LogName
        /// and without changing CreatedDate, so the saved header keeps the date already held.
        /// </summary>
        public void ExportFile()
        {
            try
            {
                string strToWrite = string.Empty;

                if (_version == 9)
                {
                    strToWrite = General.Manager.SetDataFile(GetContentXMLProcessed(), _fileLogInfo.CompMethod, _fileLogInfo.CryptoMethod);
                }
                else
                {
                    strToWrite = General.Manager.SetDataFile(GetExportXMLV8(),
                                                General.CompressionMethod.cmpNone, General.CryptographyMethod.crtNone);
                }
                FileStream objFSWriter = File.Create(FullName, strToWrite.Length, FileOptions.WriteThrough);
                //0028591 - ISO Latin-1
                objFSWriter.Write(Encoding.GetEncoding(28591).GetBytes(strToWrite), 0, strToWrite.Length);
                try
                {
                    objFSWriter.Flush();
                    objFSWriter.Close();
                }
                finally
                {
                    objFSWriter = null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Builds version 8 XML and sets _version to 8. Compared with the version 9 output it
        /// leaves out IsEmbedded, IsLargeMedia, all DataEx for printers and users, supplies, color
        /// levels and plotter jobs. It writes the computer and Products sections by hand. It also
        /// leaves out the whole PrintJobs section when there are no jobs.
        /// </summary>
        string GetExportXMLV8()
        {
            StringBuilder strContent = new StringBuilder();

            _version = 8;
            try
            {
                strContent = new StringBuilder(204800);
                strContent.Append(Header);
                strContent.Append("<ROOT>");
                strContent.Append("<PrintLog>");
                strContent.Append(XMLManager.BuilElement("Version", _version.ToString(), false));
                strContent.Append(XMLManager.BuilElement("EnterpriseKey", _enterpriseKey, false));
                strContent.Append(XMLManager.BuilElement("CreateQueues", _createQueues.ToString(), false));
                strContent.Append(XMLManager.BuilElement("QueuesSync", _queuesSync.ToString(), false));
                strContent.Append(XMLManager.BuilElement("ErrorResourceString", _errorResourceString, false));
                strContent.Append(XMLManager.BuilElement("CreatedDate", GetStringDate(_createdDate), false));

                strContent.Append("<ComputerMetadata>");
                strContent.Append(XMLManager.BuilElement("OperationalSystem", _computer.OperationalSystem, false));
                strContent.Append(XMLManager.BuilElement("StrongName", _computer.StrongName, false));
                strContent.Append(XMLManager.BuilElement("ComputerName", _computer.ComputerName, false));
                strContent.Append("<NetworkAddresses>");
                foreach (NetworkAddress nAddress in _computer.NetworksAddresses)
                {
                    strContent.Append("<NetworkAddress>");
                    strContent.Append(XMLManager.BuilElement("IP", nAddress.IP, false));
                    strContent.Append(XMLManager.BuilElement("Mask", nAddress.Mask, false));
                    strContent.Append(XMLManager.BuilElement("MacAddress", nAddress.MacAddress, false));
                    strContent.Append("</NetworkAddress>");
                }
                strContent.Append("</NetworkAddresses>");

                strContent.Append("<Products>");
                strContent.Append("<Product>");
                strContent.Append(XMLManager.BuilElement("ProductName", _productName, false));
                strContent.Append(XMLManager.BuilElement("ProductVersion", _productVersion, false));
                strContent.Append("</Product>");
                strContent.Append("</Products>");
                strContent.Append("</ComputerMetadata>");

                strContent.Append("<Printers>");
                foreach (Printer obj in _printers)
                {
                    strContent.Append("<Printer ID=\"" + obj.ID + "\">");
                    strContent.Append(XMLManager.BuilElement("IsCopier", obj.IsCopier.ToString(), false));
                    strContent.Append(XMLManager.BuilElement("IsFax", obj.IsFax.ToString(), false));
                    strContent.Append(XMLManager.BuilElement("IsScan", obj.IsScan.ToString(), false));
                    strContent.Append(XMLManager.BuilElement("IsColor", obj.IsColor.ToString(), false));
                    strContent.Append(XMLManager.BuilElement("IsDuplex", obj.IsDuplex.ToString(), false));
                    strContent.Append(XMLManager.BuilElement("PrinterType", Convert.ToInt32(obj.PrinterType).ToString(), false));
                    strContent.Append(XMLManager.BuilElement("QueueName", obj.QueueName, false));
                    strContent.Append(XMLManager.BuilElement("QueueDriverName", obj.QueueDriverName, false));
                    strContent.Append(XMLManager.BuilElement("QueueShareName", obj.QueueShareName, false));
                    strContent.Append(XMLManager.BuilElement("QueuePort", obj.QueuePort, false));
                    strContent.Append(XMLManager.BuilElement("DeviceManufacturer", obj.DeviceManufacturer, false));
                    strContent.Append(XMLManager.BuilElement("DeviceModelName", obj.DeviceModelName, false));
                    strContent.Append(XMLManager.BuilElement("DeviceSerialNumber", obj.DeviceSerialNumber, false));
                    strContent.Append(XMLManager.BuilElement("AddressName", obj.AddressName, false));
                    strContent.Append(XMLManager.BuilElement("AddressPort", obj.AddressPort, false));
                    strContent.Append(XMLManager.BuilElement("AddressMAC", obj.AddressMAC, false));
                    strContent.Append("</Printer>");
                }
                strContent.Append("</Printers>");

                strContent.Append("<Users>");
                foreach (User obj in _users)
                {
                    strContent.Append("<User>");
                    strContent.Append(XMLManager.BuilElement("UserID", obj.UserID.ToString(), false));
                    strContent.Append(XMLManager.BuilElement("LogonName", obj.LogonName, false));
                    strContent.Append(XMLManager.BuilElement("FullName", obj.FullName, false));
                    strContent.Append(XMLManager.BuilElement("Email", obj.Email, false));
                    strContent.Append(XMLManager.BuilElement("DomainName", obj.DomainName, false));
                    strContent.Append(XMLManager.BuilElement("DomainType", Convert.ToInt32(obj.DomainType).ToString(), false));
                    strContent.Append("</User>");
                }
                strContent.Append("</Users>");

                if (_printJobs.Count > 0)
                {
                    strContent.Append("<PrintJobs>");
                    foreach (PrintJob obj in _printJobs)
                    {
                        strContent.Append("<PrintJob>");

                        // A job's error string and DataEx section are written only when non-empty,
                        // which keeps jobs without them compact.
                        if (obj.ErrorResourceString.Length > 0)
                        {
                            strContent.Append(XMLManager.BuilElement("ErrorResourceString", obj.ErrorResourceString, false));
                        }

                        if (obj.DataEx.Count > 0)
                        {
                            strContent.Append("<DataEx>");
                            foreach (DataExField objDataex in obj.DataEx)
                            {
                                strContent.Append("<DataExField>");
                                strContent.Append(XMLManager.BuilElement("Name", objDataex.Name, false));
                                strContent.Append(XMLManager.BuilElement("Value", objDataex.Value, false));
                                strContent.Append("</DataExField>");
                            }
                            strContent.Append("</DataEx>");
                        }
                        // Every ¬ in the stored job line becomes a comma in the written Data
                        // element.
                        strContent.Append(XMLManager.BuilElement("Data", obj.Data.PrintJobLine.Replace("¬", ","), false));
                        strContent.Append("</PrintJob>");
                    }
                    strContent.Append("</PrintJobs>");
                }

                strContent.Append("</PrintLog>");
                strContent.Append("</ROOT>");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strContent.ToString();
        }

        /// <summary>
        /// Returns the encoded log content instead of writing a file. It stamps CreatedDate, builds
        /// version 9 XML (which also sets the version to 9) and encodes it with FileLogInfo's
        /// methods. An empty result means the XML builder failed.
        /// </summary>
        public string GetMessageContent()
        {
            try
            {
                //Salva a data desta operação
                _createdDate = System.DateTime.Now;
                string contentXML = GetContentXMLProcessed();

                if (!string.IsNullOrEmpty(contentXML))
                {
                    return General.Manager.SetDataFile(contentXML.ToString(), _fileLogInfo.CompMethod, _fileLogInfo.CryptoMethod);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return string.Empty;
        }

        /// <summary>
        /// Reads only the enterprise key from a log file without loading the rest. FileLogInfo is
        /// built from the full path given here and replaces the manager's current one as a side
        /// effect. The reader is created lazily, without IsSerialized, only if no parse has created
        /// one. Returns an empty string when the tag is absent.
        /// </summary>
        public string GetEnterpriseKey(string filePath)
        {
            string enterpriseKey = "";

            if (filePath == null || filePath.Length < 1)
                throw (new System.ArgumentException("Caminho do arquivo inválido! "));

            _fileLogInfo = new FileLogInfo(filePath);

            try
            {
                string contentXML = General.Manager.GetDataFile(filePath,
                                                                true,
                                                                _fileLogInfo.CompMethod,
                                                                _fileLogInfo.CryptoMethod);

                if (contentXML.IndexOf("<EnterpriseKey>") > -1)
                {
                    if (_xman == null)
                    {
                        _xman = new XmlManipulation();
                        _xman.InitializeComponent();
                    }
                    enterpriseKey = _xman.TagSeek(contentXML, "EnterpriseKey");
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao ler a EnterpriseKey." + ex.Message);
            }

            return enterpriseKey;
        }

        /// <summary>
        /// Resets every regular print job to not verified and clears its error string; jobs already
        /// in that state and plotter jobs are left as they are.
        /// </summary>
        public void SetStatusNotVerified()
        {
            foreach (PrintJob obj in _printJobs)
            {
                if (obj.Status != PrintJobStatus.pjNotVerified)
                {
                    obj.Status = PrintJobStatus.pjNotVerified;
                    obj.ErrorResourceString = string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns the first printer with the given ID, or null when none matches.
        /// </summary>
        public Printer FindPrinter(int keyIdentification)
        {
            Printer printer;

            try
            {
                printer = _printers.Find(p => p.ID == keyIdentification);
            }
            catch
            {
                printer = null;
            }
            return printer;
        }

        /// <summary>
        /// Compares queue names without regard to letter case. When nothing matches, Find yields
        /// null, reading ID throws, and the catch turns that into 0, so 0 means not found. A
        /// printer with a null QueueName also leads to 0.
        /// </summary>
        public int FindPrinter(string queueName)
        {
            int keyIdentification;

            try
            {
                keyIdentification = _printers.Find(p => p.QueueName.ToLower().Equals(queueName.ToLower())).ID;
            }
            catch
            {
                keyIdentification = 0;
            }
            return keyIdentification;
        }

        /// <summary>
        /// Returns what _users.Find yields for the ID, or null when the lookup throws.
        /// </summary>
        public User FindUser(int userID)
        {
            User user;

            try
            {
                user = _users.Find(u => u.UserID == userID);
            }
            catch
            {
                user = null;
            }
            return user;
        }

        /// <summary>
        /// Both names are compared without regard to letter case; a null name on either side makes
        /// the lookup throw, which gives null.
        /// </summary>
        public User FindUser(string domainName, string logonName)
        {
            User user;

            try
            {
                user = _users.Find(u => u.DomainName.ToLower().Equals(domainName.ToLower()) && u.LogonName.ToLower().Equals(logonName.ToLower()));
            }
            catch
            {
                user = null;
            }
            return user;
        }
        #endregion

        #region "Static Methods"

        /// <summary>
        /// Always writes a four-digit year and two-digit month, day, hour, minute and second in
        /// 24-hour form, for example month 5 becomes 05; the time of day is kept but fractions of a
        /// second are dropped.
        /// </summary>
        public static string GetStringDate(DateTime date)
        {
            return date.Year.ToString("0000") + "-" + date.Month.ToString("00") + "-" +
                   date.Day.ToString("00") + " " + date.Hour.ToString("00") + ":" +
                   date.Minute.ToString("00") + ":" + date.Second.ToString("00");
        }

        /// <summary>
        /// Accepts any one-character separators, for example slashes in the date and dots in the
        /// time, as long as the year has four digits and the hour two. Input without a space, or
        /// with too few parts, throws instead of returning a default.
        /// </summary>
        public static DateTime GetDate(string date)
        {
            //2007-05-30 12:30:51
            string[] dateTemp = date.Split(' ');

            // The date separator is read at index 4, right after the four-digit year, and the time
            // separator at index 2, right after the two-digit hour.
            char charDate = Convert.ToChar(dateTemp[0].Substring(4, 1));
            char charTime = Convert.ToChar(dateTemp[1].Substring(2, 1));

            string[] dt = dateTemp[0].Split(charDate);
            string[] tm = dateTemp[1].Split(charTime);

            // The DateTime is created with unspecified kind; an out-of-range part, such as month
            // 13, throws.
            return new DateTime(Convert.ToInt32(dt[0]), Convert.ToInt32
            (dt[1]), Convert.ToInt32(dt[2]),
            Convert.ToInt32(tm[0]), Convert.ToInt32(tm[1]), Convert.ToInt32(tm[2]));
        }
        #endregion
    }
}
