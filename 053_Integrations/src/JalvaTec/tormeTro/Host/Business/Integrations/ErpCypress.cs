/*
 * Converts a comma-separated Cypress export into print-job logs and places them in a send folder.
 * Process handles the configured export file first, then every CypressFailed*.csv in the failure
 * folder. ProcessFile loads a template log into _logMgr and turns each line into a '¬'-separated
 * job string through FormatToJob. FormatToJob splits the line with FormatJobLine and resolves
 * printer and user IDs through FindPrinterID, GetPrinterFromCache and getBlock. Jobs are flushed
 * through SaveNPL every 1000 and once more at the end, and lines that fail conversion are copied
 * into a new failure file that Process picks up again. _logMgr is the state all these methods
 * share, and each ProcessFile call replaces it.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Text;
using System.Xml.Serialization;
using System.Timers;

using JalvaTec.Core;
using JalvaTec.Core.Logs;
using JalvaTec.Core.Globalization;

using JalvaTec.tormeTro.Common.Metadata.PrintLogs9;
using JalvaTec.tormeTro.Common.Metadata.General;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.Business.ErpSettings;
using System;
using System.Text;

using System.IO;
using System.Diagnostics;
using System.Timers;
using System.Threading;

namespace JalvaTec.tormeTro.Host.Business.Integrations
{
    /// <summary>
    /// Integração com o Cypress: converte os jobs exportados em arquivos NPL.
    /// </summary>
    public class ErpCypress : IntegrationBase, IWorker
    {
        #region Atributos

        private TraceHelper _trace;
        private LogsManager _logMgr;
        private string _strCypressFileName;
        private string _strCypressQueuesFileName;        

        #endregion      

        #region Contrutor

        /// <summary>
        /// The enabled flag is read once here; folders, file names and the blocked-user list are
        /// set by this constructor only when it is on.
        /// </summary>
        public ErpCypress()
        {
            GlobalizationSettings.InitializeCulture();
            _trace = new TraceHelper("ErpCypress");
            _isEnabled = ErpCypressSettings.ErpCypressEnabled;
            if (_isEnabled)
            {
                _logMgr = new LogsManager();
                _filesFolder = ErpCypressSettings.CypressFolder;
                _errorFolder = _filesFolder + "\\Failed";
                _historicFolder = Settings.WorkFolder + "\\Integration\\ERP\\History";
                // Appends to the value _nplFolderPath already holds, so the converted logs go to a
                // FilesToSend subfolder of it.
                _nplFolderPath = _nplFolderPath + "\\FilesToSend\\";
                _domain = ErpCypressSettings.CypressDomain;
                _strCypressFileName = ErpCypressSettings.CypressFileName;
                _strCypressQueuesFileName = ErpCypressSettings.CypressQueuesFileName;
                _usersBlocked = Settings.BlockedUsers;

                // The four working folders are created up front so the later StreamWriter and
                // File.Move calls find them.
                CreateDirectories();
            }
        }
        #endregion          

        #region Public Methods

        public void Process()
        {
            // The setting is read again on each call, so turning it off after construction stops
            // processing.
            if (!ErpCypressSettings.ErpCypressEnabled)
                return;
            try
            {     
                // Gera NPL do arquivo
                this.ProcessFile(_filesFolder + "\\" + _strCypressFileName, false);

                // Processa arquivos com jobs com erro.
                foreach (string fileName in Directory.GetFiles(_errorFolder, "CypressFailed*" + ".csv"))
                {
                    // GetFiles runs after the main file is done, so a failure file written for it
                    // is already listed and retried in the same pass; each retried file is deleted
                    // afterwards, and lines that fail again go to a newer failure file.
                    this.ProcessFile(fileName, true);
                }
            }
            catch (Exception e)
            {
                // Any exception that escapes ProcessFile ends the whole pass, including the
                // failure files not yet handled, and is written both to the event log and to the
                // trace.
                TraceHelper.WriteInEventVwr(ResourceHelper.GetString("ErrorProccessCypressFile") + " " + e.Message +
                                              "\r\n" + e.StackTrace, EventLogEntryType.Error);
                _trace.Write("Erro ao processar arquivo Cypress: " + e.Message + "\r\n" + e.StackTrace);
            }
        }

        #endregion

        #region Private Methods

        private void ProcessFile(string FilePath, bool IsFailed)
        {
            // Verifica se o arquivo existe.
            if (!File.Exists(FilePath))
                return;
            
            // Delay para evitar problemas com deadlock.
            System.Threading.Thread.Sleep(1000);

            // Cria dados temporários
            string fileDate = DateTime.Now.ToString("yyyyMMddHHmmss");

            // The template log is reloaded for every file, so _logMgr starts each file with the
            // printers saved in the template; if loading fails, the input file is left untouched.
            try
            {
                // Path do arquivo NPL
                string nplPath = "09-11-200701010000000000-011011011011-CYP.npl";
                string nplFile = _hostPathInstall + "\\" + nplPath;

                // Carrega o arquivo do npl                        
                _logMgr = new LogsManager(nplFile);
            }
            catch
            {
                LogHelper.Publish(new LogEvent("EVENTERROR_FILEMAPPINGCYPRESSUNKNOWN"));
                return;
            }

            // Code page 28591 is ISO-8859-1, used for reading the export and for writing the
            // failure file, so rejected lines are copied byte for byte.
            StreamReader sr = new StreamReader(FilePath, Encoding.GetEncoding(28591));
            bool haveFailed = false;
            // The failure file is created before any line is read, named with the fileDate
            // timestamp, and deleted after the loop if no line failed.
            StreamWriter sw = new StreamWriter(_errorFolder + "\\" + "CypressFailed" + fileDate + ".csv", false, Encoding.GetEncoding(28591));

            // Le primera linha
            string jobLine = sr.ReadLine();
            // Enquanto não tiver chegado ao fim do arquivo
            while (jobLine != null)
            {
                string job = "";

                // Blank lines are skipped and do not count as failures.
                if (jobLine.Trim() == "")
                {
                    jobLine = sr.ReadLine();
                    continue;
                }

                try
                {
                    // Converte a linha para o formato de job do tormeTro
                    job = FormatToJob(jobLine);
                }
                catch (Exception e)
                {
                    // Any conversion error, such as too few fields, non-numeric text or an unknown
                    // printer queue, sends the raw line to the failure file, and the loop moves
                    // on.
                    LogHelper.Publish(e);
                    sw.WriteLine(jobLine);
                    haveFailed = true;
                    jobLine = sr.ReadLine();
                    continue;
                }

                // Se foi retornado um job.
                if (job.Trim() != "")
                {
                    // Adiciona a lista de Jobs
                    PrintJob nnnJob = new PrintJob(job, _logMgr.Version);

                    // Define Titulo do job quando necessário
                    if (_forcedTitle.Trim() != string.Empty)
                    {
                        // A non-blank _forcedTitle replaces the title of every job.
                        nnnJob.Data.Title = _forcedTitle;
                    }

                    // Jobs for blocked users arrive as an empty string and are dropped without
                    // counting as failures. Reaching 1000 queued jobs calls SaveNPL, which writes
                    // them out and clears PrintJobs and Users, so no output log holds more than
                    // 1000 jobs.
                    _logMgr.PrintJobs.Add(nnnJob);
                        
                    // Verifica se a quantidade de jobs na lista chegou ao máximo e se sim salva o NPL
                    if (_logMgr.PrintJobs.Count >= 1000)
                        this.SaveNPL(FilePath, IsFailed, fileDate);
                }
                jobLine = sr.ReadLine();
            }
            sw.Close();

            if (!haveFailed)
                File.Delete(_errorFolder + "\\" + "CypressFailed" + fileDate + ".csv");

            sr.Close();           
            
            // Monta NPL do log para salvar
            _logMgr.ProductName = "CypressPlugin";
            _logMgr.ProductVersion = _hostVersion;
            _logMgr.Computer = MachineInformation.ComputerMetadata;

            // The template's folder, name and file info are saved. The sendable log is then written
            // under a fresh name and moved, jobs and users are cleared, and the template is written
            // again at its location with its own file info. Printers are not cleared, so those
            // learned from the queue file remain.
            string pathOld = _logMgr.Folder;
            string nameOld = _logMgr.LogName;
            FileLogInfo infoOld = _logMgr.FileLogInfo;

            _logMgr.Folder = _filesFolder;
            _logMgr.EnterpriseKey = _enterpriseKey;
            
            // The enum values ask for GZip compression and TripleDES encryption for the output
            // log; the new info's Name becomes its file name.
            FileLogInfo fileInfo = new FileLogInfo("12.12.12.12", DateTime.Now, CompressionMethod.cmpGZipStream, CryptographyMethod.crtTripleDES);
            _logMgr.LogName = fileInfo.Name;
            _logMgr.FileLogInfo = fileInfo;
            _logMgr.CreateQueues = false;
            _logMgr.QueuesSync = false;
            _logMgr.WriteFile();

            // Unlike SaveNPL, this move has no one-second wait before it.
            if (File.Exists(_logMgr.FullName))
                File.Move(_logMgr.FullName, _nplFolderPath + "\\" + _logMgr.LogName);

            _logMgr.PrintJobs.Clear();
            _logMgr.Users.Clear();

            _logMgr.Folder = pathOld;
            _logMgr.LogName = nameOld;
            _logMgr.FileLogInfo = infoOld;
            _logMgr.WriteFile();

            // Move o arquivo processado para o histórico ou remove o arquivo de falhas

            if (!IsFailed)
                File.Move(FilePath, _historicFolder + "\\" + "Cypress" + fileDate + ".csv");
            else
                File.Delete(FilePath);
        }

        private string FormatToJob(string jobCypres)
        {
            string[] arg;

            arg = FormatJobLine(jobCypres);

            // Index 34 holds the quoted user name; Substring drops its first and last characters,
            // so "abc" becomes abc, and a value shorter than two characters throws and fails the
            // line.
            string user = arg[34].ToString().Substring(1, arg[34].ToString().Length - 2);

            // A line is dropped when any blocked entry contains the user name, ignoring case: the
            // entry "abc.def" blocks user "def". An empty user name is contained in every entry,
            // so that line is dropped whenever the list has at least one entry.
            foreach (string userBlocked in _usersBlocked)
            {
                if (userBlocked.ToLower().IndexOf(user.ToLower()) > -1)
                    return "";
            }

            StringBuilder jobFormatado = new StringBuilder();

            // The job string has 24 fields, each ended by '¬' except the last; the trailing
            // numbers mark the field positions.
            jobFormatado.Append("1¬"); //1

            jobFormatado.Append("1¬");//2
            // Field 3 is 1 when the value at index 23, doubled, equals the value at index 24 or
            // that value minus one: 3 with 6 or 7 gives 1, and 3 with 8 gives 0. Convert.ToInt16
            // throws on non-numeric text.
            if (Convert.ToInt16(arg[23]) * 2 == Convert.ToInt16(arg[24]) || Convert.ToInt16(arg[23]) * 2 == Convert.ToInt16(arg[24]) - 1)
                jobFormatado.Append("1¬");//3
            else
                jobFormatado.Append("0¬");//3
            jobFormatado.Append("-2¬");//4

            // Index 10 holds the quoted queue name; its ID comes from the printers in _logMgr or,
            // if not found there, from the queue file.
            int IDPrinter = FindPrinterID(arg[10].ToString().Substring(1, arg[10].ToString().Length - 2));

            jobFormatado.Append(IDPrinter.ToString() + "¬");//5

            jobFormatado.Append("9¬"); //6


            // Users are matched on _domain and logon name; an unknown one is added with the
            // network domain type, and its UserID is read after the add.
            User userCypress = this._logMgr.FindUser(this._domain, user);


            if (userCypress == null)
            {
                userCypress = new User();
                userCypress.LogonName = user;
                userCypress.DomainName = this._domain;
                userCypress.DomainType = DomainTypes.Network;

                this._logMgr.Users.Add(userCypress);
            }
            jobFormatado.Append(userCypress.UserID.ToString()).Append("¬");//7
            // The value at index 24 becomes field 8, followed by four zero fields.
            jobFormatado.Append(arg[24] + "¬0¬0¬0¬0¬"); //8,9,10,11,12
            // Index 19 must hold a date and a time separated by a space. The date parts, split on
            // '-', are joined again with '/' in the same order, and the time keeps its three ':'
            // parts; a value with no space or fewer parts throws and the line fails.
            string[] date = arg[19].ToString().Split(" ".ToCharArray());//13
            string[] dt = date[0].ToString().ToString().Split("-".ToCharArray());
            string[] hr = date[1].ToString().ToString().Split(":".ToCharArray());

            jobFormatado.Append(dt[0].ToString() + "/" + dt[1].ToString() + "/" + dt[2].ToString() + "¬");
            jobFormatado.Append(hr[0].ToString() + ":" + hr[1].ToString() + ":" + hr[2].ToString() + "¬");//14

            jobFormatado.Append("0¬0¬0¬¬¬0¬"); //15,16,17,18,19,20
            jobFormatado.Append("0¬");//21
            jobFormatado.Append("¬"); //22
            jobFormatado.Append("¬");//23
            // The last field is index 33 with its outer quotes removed, and it gets no trailing
            // '¬'.
            jobFormatado.Append(arg[33].ToString().Substring(1, arg[33].ToString().Length - 2));//24
            return jobFormatado.ToString();

        }
        //FormatToJob

        /* FormatJobLine - Combina campos da linha do job */

        private string[] FormatJobLine(string line)
        {
            string[] arg;
            string[] args;
            int numArg = 0;

            // Splitting on every comma breaks apart quoted values that contain commas, and the
            // loop below joins them again. Example: a,"b,c",d splits into [a] ["b] [c"] [d] and
            // yields [a] ["b,c"] [d] plus one null slot.
            arg = line.Split(new Char[] { ',' });
            args = new string[arg.Length];

            for (int i = 0; i < arg.Length; i++)
            {
                // A piece that starts with a quote but does not end with one opens a quoted value,
                // and the following pieces are appended with their commas put back until one ends
                // with a quote. If none does, j runs past the array, and the resulting
                // IndexOutOfRangeException fails the line in ProcessFile.
                if (arg[i].IndexOf('\"') == 0 && arg[i].LastIndexOf('\"') != arg[i].Length - 1)
                { //Combina quando tiver uma instrução dentro de outra   
                    int j = i;
                    while (true)
                    {
                        if (arg[j].LastIndexOf('\"') == arg[j].Length - 1)
                        {
                            args[numArg] += arg[j];
                            numArg++;
                            break;
                        }
                        else
                        {
                            args[numArg] += arg[j] + ",";
                        }
                        j++;
                    }
                    // i is set to the closing piece so the for loop continues after it.
                    i = j;

                }
                else
                {
                    args[numArg] = arg[i];
                    numArg++;
                }
            }
            // args has one slot per raw piece, and the slots after numArg stay null, so field
            // indexes count merged values.
            return args;
        }//fim FormatJobLine

        private int FindPrinterID(string QueueName)
        {
            // Exact, case-sensitive match on QueueName against the printers already in _logMgr,
            // which include those kept in the template from earlier files.
            for (int i = 0; i < this._logMgr.Printers.Count; ++i)
            {
                if (this._logMgr.Printers[i].QueueName == QueueName)
                {
                    return Convert.ToInt32(this._logMgr.Printers[i].ID);
                }
            }

            try
            {
                // This is reached only for a queue not yet known; the new printer is added to
                // _logMgr, so later jobs on that queue are found by the loop above.
                return GetPrinterFromCache(QueueName);
            }
            catch (Exception e)
            {
                throw e;
            }
           
        }

        private int GetPrinterFromCache(string QueueName)
        {
            // The whole queue file is read again, with UTF-7 decoding, for each unknown queue.
            StreamReader file = new StreamReader(_filesFolder + "\\" + _strCypressQueuesFileName, Encoding.UTF7);

            string buffer = file.ReadToEnd();
            
            // Upper-casing the buffer makes tag and queue lookups ignore case; the HOST, UNIT and
            // DEVICE_DLL values taken from it come out upper-case too, while QueueName keeps the
            // case it had in the job.
            buffer = buffer.ToUpper();

            file.Close();

            /*Recupera um bloco de informação do arquivo que está na memória. */
            string Nome = "DEVICE OBJ_NAME=\"" + QueueName.ToUpper() + "\"";

            // First isolates the DEVICE block whose OBJ_NAME equals the queue, then its GENERAL
            // sub-block; an empty result means the queue is not in the file.
            string Hardwares = this.getBlock(Nome, buffer);
            Hardwares = this.getBlock("GENERAL", Hardwares);

            if (Hardwares.Length > 0)
            {
                Printer info = new Printer();

                string ip = this.getBlock("HOST", Hardwares);
                string portNumber = this.getBlock("UNIT", Hardwares);
                string deviceDLL = this.getBlock("DEVICE_DLL", Hardwares);

                info.QueueName = QueueName;
                info.DeviceModelName = QueueName;
                info.QueueDriverName = deviceDLL;

                // A non-blank HOST gives a network printer with QueuePort "host:unit"; otherwise
                // the printer is local, named after the queue, on this computer.
                if (ip.Trim() != "")
                {
                    info.PrinterType = PrinterTypes.Network;
                    info.AddressPort = portNumber;
                    info.AddressName = ip;
                    info.QueuePort = info.AddressName + ":" + info.AddressPort;
                }
                else
                {
                    info.PrinterType = PrinterTypes.Local;
                    info.AddressPort = QueueName;
                    info.QueuePort = QueueName;
                    info.AddressName = _logMgr.Computer.ComputerName;
                }

                // GetNesxtID works on the Printers list as it is before the new printer is added.
                info.ID = GenericJobs.GetNesxtID(this._logMgr.Printers);
                this._logMgr.Printers.Add(info);

                return Convert.ToInt32(info.ID);
            }
            else
            {
                // This exception reaches ProcessFile, which copies the job line into the failure
                // file.
                throw new Exception(ResourceHelper.GetString("PrinterQueueCypressNotExistInFileQueue," + "'" + QueueName + "'" + "," + "'" + _filesFolder + "\\" + _strCypressQueuesFileName + "'"));
            }
        }
        //fim GetPrinterFromCache

        private string getBlock(string blockName, string buffer)
        {

            string retorno = "";

            // An empty string is returned when the buffer is blank or when the opening or closing
            // tag is missing; only the first opening tag counts.
            if (buffer.Trim().Length != 0)
            {

                /** Pega o inicio do bloco */
                int posInicio = buffer.IndexOf("<" + blockName);

                if (posInicio != -1)
                {

                    string blockFromStart = buffer.Substring(posInicio);

                    /** Pega o fim do bloco */
                    int posFinal = blockFromStart.IndexOf("</" + blockName.Split(' ')[0] + ">");

                    // The closing tag uses only the first word of blockName, so a block opened by
                    // DEVICE OBJ_NAME="Q" ends at </DEVICE>.
                    if (posFinal != -1)
                    {
                        retorno = blockFromStart.Substring(0, posFinal);
                    }
                }
            }

            // Example: for HOST in ...<HOST>abc</HOST>..., the slice runs from "<HOST" up to
            // "</HOST>", giving "<HOST>abc", and the Replace removes "<HOST>" to leave abc.
            return retorno.Replace("<" + blockName + ">", "");

        }

        private void SaveNPL(string FilePath, bool IsFailed , string DateName)
        {
            // Salva o NPL com os jobs acumulados e o move para envio.
            _logMgr.ProductName = "CypressPlugin";
            _logMgr.ProductVersion = _hostVersion;
            _logMgr.Computer = MachineInformation.ComputerMetadata;

            // The template's folder, name and file info are held here and put back after the batch
            // file is written under its own name.
            string pathOld = _logMgr.Folder;
            string nameOld = _logMgr.LogName;
            FileLogInfo infoOld = _logMgr.FileLogInfo;

            _logMgr.Folder = _filesFolder;
            _logMgr.EnterpriseKey = _enterpriseKey;
            FileLogInfo fileInfo = new FileLogInfo("12.12.12.12", DateTime.Now, CompressionMethod.cmpGZipStream, CryptographyMethod.crtTripleDES);
            _logMgr.LogName = fileInfo.Name;
            _logMgr.FileLogInfo = fileInfo;
            _logMgr.CreateQueues = false;
            _logMgr.QueuesSync = false;
            _logMgr.WriteFile();
            
            if (File.Exists(_logMgr.FullName))
            {
                Thread.Sleep(1000);
                File.Move(_logMgr.FullName, _nplFolderPath + "\\" + _logMgr.LogName);
            }

            _logMgr.PrintJobs.Clear();
            // Clearing Users makes the next batch add each user again as it meets them, so every
            // output log carries the users its own jobs refer to; printers are not cleared.
            _logMgr.Users.Clear();

            _logMgr.Folder = pathOld;
            _logMgr.LogName = nameOld;
            _logMgr.FileLogInfo = infoOld;
            // Rewriting the template keeps the printers learned so far, and ProcessFile reloads
            // them for the next file.
            _logMgr.WriteFile();
        }//fim SaveNPL       

        private void CreateDirectories()
        {
            // Directory.CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(_filesFolder))
                Directory.CreateDirectory(_filesFolder);

            if (!Directory.Exists(_historicFolder))
                Directory.CreateDirectory(_historicFolder);

            if (!Directory.Exists(_errorFolder))
                Directory.CreateDirectory(_errorFolder);

            if (!Directory.Exists(_nplFolderPath))
                Directory.CreateDirectory(_nplFolderPath);
        }

        #endregion
    }
}
