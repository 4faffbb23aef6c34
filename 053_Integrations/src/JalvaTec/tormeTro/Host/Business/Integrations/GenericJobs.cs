/*
 * Turns semicolon-separated print-job export files (*.gld) from the configured folder into log
 * packages written to a FilesToSend folder. Process walks the files one at a time: ProcessFile
 * parses each line into per-computer cache logs holding the machine, its printers, users and jobs;
 * WriteNPL09 then packages whatever jobs remain, and the source file is moved to History or Error.
 * The cache logs live as .npl files in the Cache folder and are reloaded by name, and
 * ClearListLogs empties their jobs and users after every file. Computers reported with an all-zero
 * IP get a synthetic address reserved in Cache\cacheIPs.txt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.Core.Security;
using JalvaTec.tormeTro.Host.Business.ServerSettings;
using JalvaTec.tormeTro.Host.Business.ErpSettings;
using JalvaTec.Core.Logs;
using JalvaTec.tormeTro.Common.Metadata.PrintLogs9;
using JalvaTec.tormeTro.Common.Metadata.General;

namespace JalvaTec.tormeTro.Host.Business.Integrations
{
    /// <summary>
    /// For each line, the index of the computer's entry in the shared cache list (_currentCacheID)
    /// ties together ProcessServer, ProcessPrinter, ProcessJob and BreakLogs, which must run in
    /// that order.
    /// </summary>
    public class GenericJobs : IntegrationBase, IWorker
    {
        #region ForAWhile
        private TraceHelper _trace = new TraceHelper("GenericJobs");

        /// <summary>
        /// Receives cache files that fail to load or rewrite in ClearListLogs.
        /// </summary>
        private string _jobsCacheErrorFolder;

        /// <summary>
        /// Holds one .npl cache file per computer, which LocateCache reloads by name.
        /// </summary>
        private string _jobsCacheFolder;

        /// <summary>
        /// After the first parsed line this field refers to the same list object as _lstLogCache,
        /// because ProcessServer returns that list, so indexes and clearing apply to both.
        /// </summary>
        private List<LogsManager> _lstLog9Mgr = new List<LogsManager>();

        private List<LogsManager> _lstLogCache = new List<LogsManager>();

        private LogsManager _logCache;

        /// <summary>
        /// Index into the cache list for the line being parsed; ProcessServer resets it to -1, and
        /// LocateCache or the create branch sets it again.
        /// </summary>
        private int _currentCacheID = 0;

        /// <summary>
        /// Machine name to synthetic IP map from Cache\cacheIPs.txt, reloaded at the start of every
        /// line.
        /// </summary>
        private Dictionary<string, string> _cacheIPs;

        /// <summary>
        /// Last synthetic IP read from or written to cacheIPs.txt, or the real IP of the latest
        /// line that had one; GenerateNewIP increments it and CreateCache records it for
        /// synthetic-IP computers.
        /// </summary>
        private string _lastIP;

        /// <summary>
        /// True while the current line's IP was all zeros and a synthetic address is in use.
        /// </summary>
        private bool _isFalseIP = false;

        /// <summary>
        /// Path of the file being processed; both move methods read it instead of taking a
        /// parameter, so they must run in the loop iteration that set it.
        /// </summary>
        private string currentFile;

        public GenericJobs()
        {
            _trace.Write("Iniciando Processo de arquivos GenericJobs.");

            _trace.Write("Verifica no arquivo se está habilitado o plugin.");
            _isEnabled = GenericJobsSettings.GenericJobsEnabled;

            // Folder fields are only assigned when the plugin is enabled at construction time.
            if (_isEnabled)
            {
                _filesFolder = GenericJobsSettings.GenericJobsFolder;
                // History, Cache, Cache\Error and Error are all built by string concatenation
                // under the configured folder.
                _historicFolder = _filesFolder + @"\History\";
                _jobsCacheFolder = _filesFolder + @"\Cache\";
                _jobsCacheErrorFolder = _jobsCacheFolder + @"\Error\";
                _errorFolder = _filesFolder + @"\Error\";
                // The base constructor set this to WorkFolder\Logs, so packages land in
                // WorkFolder\Logs\FilesToSend\; the trailing backslash matters because the package
                // name is appended directly.
                _nplFolderPath += @"\FilesToSend\";

                _trace.Write("Files Folder: " + _filesFolder);
                _trace.Write("Error Folder: " + _errorFolder);
                _trace.Write("Historic Folder: " + _historicFolder);
                _trace.Write("Cache Folder: " + _jobsCacheFolder);
                _trace.Write("Cache error Folder: " + _jobsCacheErrorFolder);

                _trace.Write("Criar estrutura de pasta.");
                // Needs every folder field above to be assigned first.
                CreateDirectories();
                _trace.Write("Estrutura de pastas criada com sucesso.");
            }

        }
        #endregion


        public void Process()
        {
            // The setting is read again on each call, so disabling it later stops processing
            // without rebuilding the object.
            if (!GenericJobsSettings.GenericJobsEnabled)
                return;

            currentFile = string.Empty;

            _trace.Write("Buscando arquivos GLD no diretório...");
            // Only the top level of the folder is searched; under Directory.GetFiles rules a
            // three-letter extension pattern also matches longer extensions that start with .gld.
            string[] filesList = Directory.GetFiles(_filesFolder, "*.gld");
            _trace.Write("Nº de arquivos encontrados: " + filesList.Length);

            foreach (string file in filesList)
            {
                currentFile = file;
                try
                {
                    _trace.Write("Processando arquivo: " + currentFile);
                    // Order matters: parsing fills the cache logs, WriteNPL09 packages their jobs,
                    // and only then is the source moved; an exception at any step sends the file
                    // to the error folder instead.
                    ProcessFile(currentFile);
                    _trace.Write("Arquivo Processado!");
                    _trace.Write("Escrever NPL");
                    WriteNPL09();
                    _trace.Write("NPL escrito com sucesso");
                    MoveFileToHistoricFolder();
                }
                catch (Exception ex)
                {
                    _trace.Write("Falha ao processar arquivo. Desc.: " + ex.Message);
                    // MoveFileToErrorFolder has no handler of its own, so an I/O failure there
                    // leaves Process and the remaining files wait for the next call.
                    MoveFileToErrorFolder();
                }
                // Runs after success and failure alike, so jobs of a failed file that were not yet
                // packaged are discarded before the next file.
                ClearListLogs();
            }
        }

        private void WriteNPL09()
        {
            // Iterates the shared cache list, so every computer loaded for this file gets a
            // package, including one with no jobs.
            foreach (LogsManager lm in _lstLog9Mgr)
            {
                // The same constant address string is used here and in BreakLogs; the package name
                // varies with DateTime.Now.
                FileLogInfo flinf = new FileLogInfo("14.14.14.14", DateTime.Now, CompressionMethod.cmpGZipStream, CryptographyMethod.crtRijndaelManaged);

                string nameLog = flinf.Name;

                // The cache log object itself is reconfigured as the package: its folder, name and
                // file info are replaced before WriteFile.
                lm.CreateQueues = true;
                lm.QueuesSync = false;
                lm.Folder = _jobsCacheFolder;
                lm.LogName = nameLog;
                lm.FileLogInfo = flinf;
                lm.ProductVersion = _hostVersion;
                lm.EnterpriseKey = _enterpriseKey;

                List<Printer> printers = new List<Printer>();

                // Keeps only printers referenced by the jobs, one entry per printer ID; for
                // example, jobs on printers 2, 2 and 5 leave a list of two.
                foreach (PrintJob pj in lm.PrintJobs)
                {
                    if (!printers.Exists(delegate (Printer p) { return p.ID == pj.Data.PrinterID; }))
                    {
                        printers.Add(lm.Printers.Find(delegate (Printer p) { return p.ID == pj.Data.PrinterID; }));
                    }
                }
                lm.Printers = printers;
                lm.WriteFile();

                // The one-second pause runs once per cache log, so a file touching ten computers
                // spends at least ten seconds here.
                System.Threading.Thread.Sleep(1000);
                
                try
                {
                    // A move failure is traced and rethrown, so the source file goes to the error
                    // folder; the package stays in the cache folder as a .npl file and
                    // ClearListLogs will then treat it like a cache log.
                    File.Move(lm.FullName, _nplFolderPath + nameLog);
                    _trace.Write("Arquivo salvo e movido para a FilesToSend: " + lm.FullName);
                }
                catch (Exception ex)
                {
                    _trace.Write("Erro ao mover arquivo: " + lm.FullName + "\r\n" + ex.Message);
                    throw;
                }
            }
        }

        private void MoveFileToErrorFolder()
        {
            // Raises the same FileInvalidFormat event that ProcessFile publishes for a bad line,
            // here for the whole file.
            Core.Logs.LogHelper.Publish(new Core.Logs.LogEvent("FileInvalidFormat,'" + currentFile + "'"));
            
            FileInfo fiSrc = new FileInfo(currentFile);
            // An existing file of the same name in the error folder is deleted first, because
            // File.Move throws when the target exists.
            if (File.Exists(_errorFolder + fiSrc.Name))
            {
                File.Delete(_errorFolder + fiSrc.Name);
            }
            File.Move(currentFile, _errorFolder + fiSrc.Name);
        }

        private void MoveFileToHistoricFolder()
        {
            _trace.Write("Mover arquivo para histórico");
            FileInfo fiSrc = new FileInfo(currentFile);
            try
            {
                // The source is rebuilt from the input folder and file name; it points at the same
                // file as currentFile, which came from Directory.GetFiles on that folder.
                if (File.Exists(_historicFolder + @"\" + fiSrc.Name))
                {
                    File.Delete(_historicFolder + @"\" + fiSrc.Name);
                }
                File.Move(_filesFolder + @"\" + fiSrc.Name, _historicFolder + @"\" + fiSrc.Name);
            }
            catch (Exception ex)
            {
                // Failures are only traced; the file stays in the input folder and the next
                // Process call lists it again.
                _trace.Write("Falha para mover arquivos para historico. Desc.: " + ex.Message);
            }
        }

        /// <summary>
        /// Creates each missing folder, including the FilesToSend folder under WorkFolder.
        /// </summary>
        private void CreateDirectories()
        {
            if (!Directory.Exists(_filesFolder))
            {
                Directory.CreateDirectory(_filesFolder);
            }

            if (!Directory.Exists(_historicFolder))
            {
                Directory.CreateDirectory(_historicFolder);
            }

            if (!Directory.Exists(_jobsCacheFolder))
            {
                Directory.CreateDirectory(_jobsCacheFolder);
            }

            if (!Directory.Exists(_jobsCacheErrorFolder))
            {
                Directory.CreateDirectory(_jobsCacheErrorFolder);
            }

            if (!Directory.Exists(_errorFolder))
            {
                Directory.CreateDirectory(_errorFolder);
            }

            if (!Directory.Exists(_nplFolderPath))
            {
                Directory.CreateDirectory(_nplFolderPath);
            }
        }

        #region Processing logs file methods

        public void ProcessFile(string FileName)
        {

            // Code page 28591 is ISO-8859-1, also used for the per-line error file below.
            StreamReader reader = new StreamReader(FileName, Encoding.GetEncoding(28591));

            try
            {
                string fileLine = reader.ReadLine();
                // An empty file makes the first ReadLine return null, so this Split throws and the
                // caller moves the file to the error folder.
                string[] arrfileLine = fileLine.Split(";".ToCharArray());

                // Parsing stops at the end of the file or at the first line with fewer than 18
                // fields, so later lines are never read; inside the loop fields 0 to 17 always
                // exist.
                while (fileLine != null && fileLine.Split(";".ToCharArray()).Length >= 18)
                {
                    try
                    {
                        arrfileLine = fileLine.Split(";".ToCharArray());

                        // Returns the cache list itself and sets _currentCacheID for this line,
                        // which the next three calls use.
                        _lstLog9Mgr = ProcessServer(arrfileLine);

                        int IDPrinter = ProcessPrinter(arrfileLine, _currentCacheID);

                        ProcessJob(arrfileLine, IDPrinter, _currentCacheID);

                        // Checked after every job, so a computer's jobs are packaged in batches as
                        // the count reaches 1000.
                        BreakLogs(_currentCacheID);
                    }
                    catch
                    {
                        // A failing line does not stop the file: the event is published, the raw
                        // line is appended to Error plus the file name in the error folder, and
                        // reading continues.
                        LogHelper.Publish(new LogEvent("FileInvalidFormat,'" + FileName + "'"));

                        FileInfo logFile = new FileInfo(FileName);
                        StreamWriter streamW;
                        if (File.Exists(_errorFolder + @"\Error" + logFile.Name))
                        {
                            streamW = new StreamWriter(_errorFolder + @"\Error" + logFile.Name, true, Encoding.GetEncoding(28591));
                        }
                        else
                        {

                            streamW = new StreamWriter(_errorFolder + @"\Error" + logFile.Name, false, Encoding.GetEncoding(28591));
                        }

                        streamW.WriteLine(fileLine);
                        streamW.Close();

                    }

                    fileLine = reader.ReadLine();
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // The reader is closed whether parsing finished or threw.
                reader.Close();
            }
        }

        private string GenerateNameIP(string ip)
        {
            string _newIP = string.Empty;
            string[] arrIP = new string[] { };
            arrIP = ip.Split(new char[] { '.' });
            for (int i = 0; i < 4; i++)
            {
            
                switch (arrIP[i].Length)
                {
                    case 1:
                        {
                            _newIP = _newIP + "00" + arrIP[i];
                            break;
                        }
                    case 2:
                        {
                            _newIP = _newIP + "0" + arrIP[i];
                            break;
                        }
                    default:
                        {
                            _newIP = _newIP + arrIP[i];
                            break;
                        }
                }
            }
            return _newIP;
        }

        private List<LogsManager> ProcessServer(string[] data)
        {
            // -1 marks that no cache has been chosen yet; both outcomes of the lookup below set it
            // again.
            _currentCacheID = -1;

            if (!Directory.Exists(_jobsCacheFolder))
            {
                Directory.CreateDirectory(_jobsCacheFolder);
            }

            string cacheName = string.Empty;

            // Reloaded on every line so reservations written by GetNextIP are seen; reading the
            // file also moves _lastIP to its last entry.
            _cacheIPs = RetrieveCacheIPs();
            _isFalseIP = false;
            if (VerifyIPAddress(data[1]))
            {
                _isFalseIP = true;
                // Cache names are built with a fixed date rather than the current time;
                // LocateCache compares them only up to their last hyphen.
                cacheName = new FileLogInfo(GetNextIP(data[0].Replace(".local", "")), new DateTime(2012, 1, 1, 0, 0, 0), CompressionMethod.cmpGZipStream, CryptographyMethod.crtRijndaelManaged).Name;
            }
            else
            {
                _isFalseIP = false;
                cacheName = new FileLogInfo(data[1], new DateTime(2012, 1, 1, 0, 0, 0), CompressionMethod.cmpGZipStream, CryptographyMethod.crtRijndaelManaged).Name;
                _lastIP = data[1];
            }

            int cacheID = LocateCache(cacheName);

            if (cacheID == -1)
            {
                // Neither memory nor the Cache folder had a match, so a new cache is created and
                // written at once.
                _lstLogCache.Add(CreateCache(cacheName, data));
                _currentCacheID = _lstLogCache.Count - 1;
            }
            return _lstLogCache;
        }

        private int ProcessPrinter(string[] data, int cacheID)
        {
            int printerID;

            // Looks the queue up by its trimmed name; 0 means not found, and GetNesxtID always
            // returns at least 1, so no stored printer gets that ID.
            printerID = _lstLogCache[cacheID].FindPrinter(data[3].Trim());

            if (printerID == 0)
            {
                Printer printer = new Printer();

                printer.ID = 0;
                printer.QueueName = data[3].Trim();
                printer.DeviceModelName = data[4].Trim();
                printer.QueueDriverName = data[5].Trim();
                printer.QueuePort = data[6].Trim();

                // Serial number and MAC come from fields 18 and 19, used only when the line has at
                // least 20 fields.
                if (data.Length > 19)
                {
                    printer.AddressMAC = data[19].Trim();
                    printer.DeviceSerialNumber = data[18].Trim();
                }

                // An empty port falls back to the queue name before the type is decided.
                if (printer.QueuePort.Length == 0)
                {
                    printer.QueuePort = printer.QueueName;
                }

                if (printer.QueuePort.StartsWith(@"\\"))
                {
                    printer.PrinterType = PrinterTypes.Shared;
                }
                else if (printer.QueuePort.IndexOf(":") > 0)
                {
                    string[] arrQueue = printer.QueuePort.Split(":".ToCharArray());

                    if (arrQueue[0].Length > 1 && arrQueue[1].Trim() != "")
                    {
                        printer.PrinterType = PrinterTypes.Network;
                        printer.AddressName = arrQueue[0];
                        printer.AddressPort = arrQueue[1];
                    }
                    else
                    {
                        printer.PrinterType = PrinterTypes.Local;
                    }
                }
                else
                {
                    printer.PrinterType = PrinterTypes.Local;
                }


                // The new printer gets the highest existing ID plus one.
                printerID = GetNesxtID(_lstLogCache[cacheID].Printers);
                printer.ID = printerID;
                _lstLogCache[cacheID].Printers.Add(printer);

                // WriteFile runs as soon as a printer is added, not only at the end of the file.
                _lstLogCache[cacheID].WriteFile();

                _lstLog9Mgr[cacheID].Printers = _lstLogCache[cacheID].Printers;
            }

            return printerID;
        }

        /// <summary>
        /// Scans for the largest printer ID, starting from 0, and adds one: IDs 1, 4 and 2 give 5,
        /// and an empty list gives 1. Repeated IDs do not matter since only the maximum counts.
        /// </summary>
        internal static int GetNesxtID(List<Printer> addedPrinte)
        {
            int nextID = 0;

            foreach (Printer printer in addedPrinte)
            {
                if (printer.ID > nextID)
                {
                    nextID = printer.ID;
                }
            }

            nextID += 1;

            return nextID;
        }

        private void ProcessJob(string[] data, int IDPrinter, int cacheID)
        {
            PrintJob pj = new PrintJob();
            // Field 7 is an origin type given by enum name or number; empty means direct printing,
            // and an unknown value makes Enum.Parse throw, sending the line to the error file.
            if (string.IsNullOrEmpty(data[7]))
            {
                pj.Data.OriginID = JobOriginsTypes.DirectPrinting;
            }
            else
            {
                pj.Data.OriginID = (JobOriginsTypes)Enum.Parse(typeof(JobOriginsTypes), data[7]);
            }

            // Only an empty value or 0 means simplex; any other text, such as 2, counts as duplex.
            if (data[8] == "" || data[8] == "0")
            {
                pj.Data.Duplex = false;
            }
            else
            {
                pj.Data.Duplex = true;
            }

            // Empty quality becomes -2 and empty paper size 0; other values must be integers or
            // Convert throws.
            pj.Data.QualityID = data[10] == "" ? -2 : System.Convert.ToInt32(data[10]);
            pj.Data.PrinterID = IDPrinter;
            pj.Data.PaperSizeID = data[9] == "" ? 0 : System.Convert.ToInt32(data[9]);

            // Users are matched on lowercased domain and logon, but a new user keeps the case
            // found in the file.
            User us = _lstLog9Mgr[cacheID].FindUser(data[15].ToLower(), data[16].ToLower());

            if (us == null)
            {
                us = new User();
                us.DomainName = data[15].ToString();
                us.LogonName = data[16].ToString();
                us.DomainType = DomainTypes.Local;

                _lstLog9Mgr[cacheID].Users.Add(us);
            }

            pj.Data.AccountID = System.Convert.ToInt32(us.UserID);

            // Field 11 picks the counter: empty or 1 puts the page count in mono, anything else in
            // color. Field 12 must fit 0 to 65535 or ToUInt16 throws.
            if (data[11] == "" || data[11] == "1")
            {
                pj.Data.PagesMono = System.Convert.ToUInt16(data[12]);
                pj.Data.PagesColor = 0;
            }
            else
            {
                pj.Data.PagesMono = 0;
                pj.Data.PagesColor = System.Convert.ToUInt16(data[12]);
            }

            pj.Data.CoveragePagesColor = 0;
            pj.Data.CoveragePagesMono = 0;
            pj.Data.SpoolSize = 0;
            // Backslashes in the date become slashes, then date and time are joined and parsed
            // with the current culture, e.g. 25\03\2020 and 14:05:00 become 25/03/2020 14:05:00.
            pj.Data.DatePrinted = System.Convert.ToDateTime(data[13].ToString().Replace(@"\", "/") + " " + data[14].ToString());

            // A non-blank configured title replaces the title from field 17 on every job.
            if (_forcedTitle.Trim() != string.Empty)
            {
                pj.Data.Title = _forcedTitle;
            }
            else
            {
                pj.Data.Title = data[17].ToString();
            }

            // The job type comes from field 20 when the line has at least 21 fields; when that
            // field is missing or empty, the job is a plain print.
            if (data.Length > 20)
            {
                if (string.IsNullOrEmpty(data[20]))
                {
                    pj.Data.TypeID = JobTypes.Print;
                }
                else
                {
                    pj.Data.TypeID = (JobTypes)Enum.Parse(typeof(JobTypes), data[20]);
                }
            }
            else
            {
                pj.Data.TypeID = JobTypes.Print;
            }


            _lstLog9Mgr[cacheID].PrintJobs.Add(pj);
        }

        private int LocateCache(string cacheName)
        {
            // Compares lowercased names up to their last hyphen, first among caches in memory; a
            // name without a hyphen makes LastIndexOf return -1 and Substring throw.
            for (int i = 0; i < _lstLogCache.Count; i++)
            {
                if (cacheName.ToLower().Substring(0, cacheName.LastIndexOf("-")) == _lstLogCache[i].LogName.ToLower().Substring(0, _lstLogCache[i].LogName.LastIndexOf("-")))
                {
                    _currentCacheID = i;
                    return i;
                }
            }

            // The disk lookup lets caches outlive ClearListLogs, which empties the in-memory list
            // after each file; a matching file is loaded and appended.
            DirectoryInfo dirInfo = new DirectoryInfo(_jobsCacheFolder);
            foreach (FileInfo fileInfo in dirInfo.GetFiles("*.npl"))
            {
                if (cacheName.ToLower().Substring(0, cacheName.LastIndexOf("-")) == fileInfo.Name.ToLower().Substring(0, fileInfo.Name.LastIndexOf("-")))
                {
                    LogsManager logCacheFromFile = new LogsManager(fileInfo.FullName);

                    _lstLogCache.Add(logCacheFromFile);
                    _currentCacheID = _lstLogCache.Count - 1;
                    return _lstLogCache.Count - 1;
                }
            }

            return -1;
        }

        private LogsManager CreateCache(string cacheName, string[] data)
        {
            ComputerMetadata cm = new ComputerMetadata();
            // An empty OS field is looked up as 0, which maps to Unknown.
            cm.OperationalSystem = string.IsNullOrEmpty(data[2]) ? GetOperationalSystem("0") : GetOperationalSystem(data[2]);
            cm.ComputerName = data[0];

            var _networkAddress = new NetworkAddress();
            if (_isFalseIP)
            {
                // A computer without a real address gets a strong name hashed from its name and
                // the current time, plus the synthetic IP that GetNextIP left in _lastIP.
                cm.StrongName = Hash.CreateHash(data[0] + DateTime.Now.ToString()).Replace("-", "");
                _networkAddress.IP = _lastIP;
            }
            else
            {
                _networkAddress.IP = data[1];
            }
            // The mask depends only on the first octet; see GetMask.
            _networkAddress.Mask = GetMask(_networkAddress.IP);

            cm.NetworksAddresses.Add(_networkAddress);

            var fileLogInfo = new FileLogInfo(cacheName);

            _logCache = new LogsManager();
            _logCache.Computer = cm;
            _logCache.ProductName = "GenericsJobPlugin";
            _logCache.ProductVersion = _hostVersion;
            _logCache.Folder = _jobsCacheFolder;
            _logCache.LogName = cacheName;
            _logCache.FileLogInfo = fileLogInfo;
            _logCache.IsEmbedded = false;
            // The new cache is written with its folder set to the Cache folder before being
            // returned.
            _logCache.WriteFile();

            return _logCache;
        }

        private void BreakLogs(int cacheID)
        {
            // Runs after each job, so a cache is split when it reaches 1000 jobs; if the move
            // below fails the jobs stay, and the check fires again at 1001.
            if (_lstLog9Mgr[cacheID].PrintJobs.Count >= 1000)
            {
                LogsManager logBreak = new LogsManager(_lstLog9Mgr[cacheID], true);

                // The package is built the same way as in WriteNPL09: a fresh name, queue flags
                // and only the printers its jobs use.
                var flinf = new FileLogInfo("14.14.14.14", DateTime.Now, CompressionMethod.cmpGZipStream, CryptographyMethod.crtRijndaelManaged);

                string nameLog = flinf.Name;

                logBreak.CreateQueues = true;
                logBreak.QueuesSync = false;
                logBreak.Folder = _jobsCacheFolder;
                logBreak.LogName = nameLog;
                logBreak.FileLogInfo = flinf;
                logBreak.ProductVersion = _hostVersion;
                logBreak.EnterpriseKey = _enterpriseKey;
                List<Printer> printers = new List<Printer>();

                foreach (PrintJob pj in logBreak.PrintJobs)
                {
                    if (!printers.Exists(delegate (Printer p) { return p.ID == pj.Data.PrinterID; }))
                    {
                        printers.Add(logBreak.Printers.Find(delegate (Printer p) { return p.ID == pj.Data.PrinterID; }));
                    }
                }
                logBreak.Printers = printers;
                logBreak.WriteFile();
                System.Threading.Thread.Sleep(1000);

                try
                {
                    File.Move(logBreak.FullName, _nplFolderPath + nameLog);
                }
                catch (Exception ex)
                {
                    // The jobs stay in the current log and are written with a later package.
                    _trace.Write("Erro ao mover arquivo: " + logBreak.FullName + "\r\n" + ex.Message);
                    File.Delete(logBreak.FullName);
                    return;
                }
                ((List<User>)_lstLog9Mgr[cacheID].Users).Clear();
                // Together with the users cleared above, this runs only after the package was
                // moved, so the next batch starts empty; printers and computer data stay in the
                // cache.
                _lstLog9Mgr[cacheID].PrintJobs.Clear();
            }
        }

        private void ClearListLogs()
        {
            // Every .npl file in the Cache folder, not only those touched by the current file, is
            // loaded, stripped of jobs and users, stamped with the host version and rewritten.
            DirectoryInfo dirInfo = new DirectoryInfo(_jobsCacheFolder);
            foreach (FileInfo fileInfo in dirInfo.GetFiles("*.npl"))
            {
                try
                {
                    LogsManager logCacheFromFile = new LogsManager(fileInfo.FullName);

                    logCacheFromFile.PrintJobs.Clear();
                    ((List<User>)logCacheFromFile.Users).Clear();
                    logCacheFromFile.ProductVersion = _hostVersion;

                    logCacheFromFile.WriteFile();
                }
                catch (Exception ex)
                {
                    // A cache file that fails to load or rewrite is moved to Cache\Error,
                    // replacing an older copy there; if that move fails it is only traced and the
                    // file stays.
                    try
                    {
                        if (File.Exists(_jobsCacheErrorFolder + @"\" + fileInfo.Name))
                        {
                            File.Delete(_jobsCacheErrorFolder + @"\" + fileInfo.Name);
                        }

                        File.Move(_jobsCacheFolder + @"\" + fileInfo.Name, _jobsCacheErrorFolder + @"\" + fileInfo.Name);
                        _trace.Write("Moveu arquivo de cache corrompido para pasta Cache\\Error: " + fileInfo.Name + "Descrição: " + ex.Message);
                    }
                    catch (Exception erro)
                    {
                        _trace.Write("Erro ao mover arquivo de cache corrompido para pasta Cache\\Error: " + fileInfo.Name + "\r\n" + erro.Message);
                    }
                }
                // Half a second per cache file, so 20 cache files add ten seconds to each
                // processed input file.
                System.Threading.Thread.Sleep(500);
            }

            // Clears the shared list, dropping every in-memory cache; the next line reloads them
            // from disk through LocateCache.
            _lstLog9Mgr.Clear();
        }

        /// <summary>
        /// Maps the code strings 1 to 12 to an OS name; anything else, such as 0 or 13, gives
        /// Unknown.
        /// </summary>
        private string GetOperationalSystem(string opSystemID)
        {
            switch (opSystemID)
            {
                case "1":
                    {
                        return "Windows 95";
                    }
                case "2":
                    {
                        return "Windows 98";
                    }
                case "3":
                    {
                        return "Windows NT";
                    }
                case "4":
                    {
                        return "Windows 2000";
                    }
                case "5":
                    {
                        return "Windows XP";
                    }
                case "6":
                    {
                        return "Windows 2003";
                    }
                case "7":
                    {
                        return "Linux";
                    }
                case "8":
                    {
                        return "Windows ME";
                    }
                case "9":
                    {
                        return "Windows Vista";
                    }
                case "10":
                    {
                        return "FreeBSD";
                    }
                case "11":
                    {
                        return "Windows 2008";
                    }
                case "12":
                    {
                        return "Macintosh";
                    }
                default:
                    {
                        return "Unknown";
                    }
            }
        }

        private string GetMask(string IP)
        {
            byte _firstIP = System.Convert.ToByte(IP.Split(".".ToCharArray())[0]);

            if (_firstIP <= 127)
                return "255.0.0.0";
            else if (_firstIP <= 191)
                return "255.255.0.0";
            else if (_firstIP <= 223)
                return "255.255.255.0";
            else
                return "255.255.255.255";
        }

        private bool VerifyIPAddress(string ip)
        {
            string[] arrIP = ip.Split(new char[] { '.' });

            foreach (string octeto in arrIP)
            {
                if (System.Convert.ToInt32(octeto) > 0)
                {
                    return false;
                }
            }

            return true;
        }

        private string GetNextIP(string machineName)
        {
            string newIP = string.Empty;

            // A machine name already in the map keeps its address.
            if (_cacheIPs.ContainsKey(machineName))
            {
                newIP = _cacheIPs[machineName];
            }
            else
            {

                // Reservations are appended to cacheIPs.txt as name|address lines.
                StreamWriter cacheIPsFile = new StreamWriter(_filesFolder + @"\Cache\cacheIPs.txt", true);
                if (_cacheIPs.Count == 0) // nao existe ips reservados, é o primeiro
                {
                    newIP = "027.027.027.001";
                    _lastIP = newIP;
                    cacheIPsFile.WriteLine(machineName + "|" + newIP);
                }
                else
                {
                    newIP = GenerateNewIP(_lastIP);
                    cacheIPsFile.WriteLine(machineName + "|" + newIP);
                }


                cacheIPsFile.Close();

                // Rereading the file adds the new entry to the map and leaves _lastIP at it.
                _cacheIPs = RetrieveCacheIPs();
            }
            return newIP;
        }

        /// <summary>
        /// Gera um novo IP do tipo 27.27.27.nn, sendo nn o incremento do último octeto válido.
        /// Caso este atinja 255, passa a incrementar o octeto anterior, até este tb atingir seu valor
        /// máximo que é 255. Então passa a incrementar o seu octeto anterior e repete o ciclo.
        /// </summary>
        private string GenerateNewIP(string lastIP)
        {
            string[] arrIP = lastIP.Split(new char[] { '.' });

            if (arrIP.Length == 4)
            {
                if (System.Convert.ToInt32(arrIP[3]) > 0 && System.Convert.ToInt32(arrIP[3]) < 255)
                {
                    arrIP.SetValue((System.Convert.ToInt32(arrIP[3]) + 1).ToString(), 3);
                    return FormatNewIP(arrIP);
                    
                }
                else if (System.Convert.ToInt32(arrIP[2]) > 0 && System.Convert.ToInt32(arrIP[2]) < 255)
                {
                    arrIP.SetValue((System.Convert.ToInt32(arrIP[2]) + 1).ToString(), 2);
                    arrIP.SetValue(1.ToString(), 3);
                    return FormatNewIP(arrIP);
                }
                else if (System.Convert.ToInt32(arrIP[1]) > 0 && System.Convert.ToInt32(arrIP[1]) < 255)
                {
                    arrIP.SetValue((System.Convert.ToInt32(arrIP[1]) + 1).ToString(), 1);
                    arrIP.SetValue(1.ToString(), 2);
                    arrIP.SetValue(1.ToString(), 3);
                    return FormatNewIP(arrIP);
                }
            }

            // An address without four parts, or whose second, third and fourth parts are all
            // outside 1 to 254, yields an empty string.
            return "";

        }

        /// <summary>
        /// Formata o IP passado como parametro (octetos), completando cada octeto com zeros até 3 dígitos.
        /// EX.: 027.027.027.001
        /// </summary>
        /// <param name="arrIP">Octetos do IP.</param>
        private string FormatNewIP(string[] arrIP)
        {
            // Parts shorter than three characters are left-padded with zeros, each part gets a
            // dot, and the last dot is removed, e.g. 27, 27, 28, 1 gives 027.027.028.001.
            string ipOUT = string.Empty;

            foreach (string octeto in arrIP)
            {

                if (octeto.Length == 1) // ex.: 1
                {
                    ipOUT = ipOUT + "00" + octeto + ".";
                }
                else if (octeto.Length == 2) // ex.: 11
                {
                    ipOUT = ipOUT + "0" + octeto + ".";
                }
                else // ex.: 111
                {
                    ipOUT = ipOUT + octeto + ".";
                }
            }

            return ipOUT.Remove(ipOUT.LastIndexOf('.'));
        }

        private Dictionary<string, string> RetrieveCacheIPs()
        {
            Dictionary<string, string> cacheIPs = new Dictionary<string, string>();
            string fileLine = string.Empty;
            string[] arrFileLine;

            if (File.Exists(_filesFolder + @"\Cache\cacheIPs.txt"))
            {
                StreamReader _srCacheIPs = new StreamReader(_filesFolder + @"\Cache\cacheIPs.txt");

                fileLine = _srCacheIPs.ReadLine();

                // Reading stops at the end of the file or at the first blank line, so entries
                // after a blank line are ignored.
                while (fileLine != null && fileLine.Trim() != "")
                {
                    arrFileLine = fileLine.Split("|".ToCharArray());
                    // A repeated machine name makes Dictionary.Add throw, and a line without |
                    // throws IndexOutOfRangeException.
                    cacheIPs.Add(arrFileLine[0], arrFileLine[1]);
                    // _lastIP ends at the address on the last line read.
                    _lastIP = arrFileLine[1];

                    fileLine = _srCacheIPs.ReadLine();
                }
                _srCacheIPs.Close();
            }
            else
            {
                // A missing file is created empty, so the map is empty and the next reservation is
                // the first one.
                StreamWriter swCacheIPs = new StreamWriter(_filesFolder + @"\Cache\cacheIPs.txt", true);
                swCacheIPs.Close();
            }

            return cacheIPs;
        }

        private string GetLocalIPAddress()
        {
            string[] ips = null, masks = null, macs = null;
            GetServerAddress(ref ips, ref masks, ref macs);

            if (ips != null && ips.Length > 0)
            {
                return ips[0];
            }
            else
            {
                return "127.0.0.1";
            }
        }

        private void GetServerAddress(ref string[] ips, ref string[] masks, ref string[] macs)
        {
            List<string> ipsList = new List<string>();
            List<string> masksList = new List<string>();
            List<string> macsList = new List<string>();


            System.Net.NetworkInformation.NetworkInterface[] interfaces =
                System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();

            foreach (System.Net.NetworkInformation.NetworkInterface inter in interfaces)
            {
                foreach (var item in inter.GetIPProperties().UnicastAddresses)
                {
                    if (item.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && item.Address.ToString() != "127.0.0.1" && item.IPv4Mask != null)
                    {
                        ipsList.Add(item.Address.ToString());
                        masksList.Add(item.IPv4Mask.ToString());


                        // Each address of an interface repeats that interface's MAC, written as
                        // two-digit uppercase hex joined by hyphens, e.g. bytes 0A, 1B, 2C give
                        // 0A-1B-2C; an interface without a physical address gives an empty string.
                        byte[] macA = inter.GetPhysicalAddress().GetAddressBytes();
                        string mac = "";
                        if (macA.Length > 0)
                        {
                            for (int x = 0; x < macA.Length; x++)
                            {
                                mac += macA[x].ToString("X").PadLeft(2, '0') + "-";
                            }
                            mac = mac.Substring(0, mac.Length - 1);
                        }
                        macsList.Add(mac);


                    }

                }
            }
            ips = ipsList.ToArray();
            masks = masksList.ToArray();
            macs = macsList.ToArray();
        }

        #endregion
    }
}
