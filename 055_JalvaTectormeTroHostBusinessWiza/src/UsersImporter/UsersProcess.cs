/*
 * Imports user records into batch files written through UserImporterManager, reading them either
 * from a delimited text file or from a directory server. The two static factories pick the mode:
 * one builds a file-based instance from a mapping file, and the other builds a directory-based
 * instance from the importer settings. Execute must run before any processing, because it loads
 * the stored user domains and domain rules that FindDomain and every domain-name mapping depend
 * on. Users, accounts and domains are gathered into the instance lists, IDs come from the
 * per-instance counters, and users are written in chunks of 500, each chunk with the account and
 * domain lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using JalvaTec.Core;
using JalvaTec.Core.Globalization;
using JalvaTec.Core.Logs;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Common.Metadata.CredentialsImporter;
using JalvaTec.tormeTro.Common.Metadata.UserImporter;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter.UI;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using SearchScope = System.DirectoryServices.Protocols.SearchScope;
using SearchOption = System.DirectoryServices.Protocols.SearchOption;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter
{
    using Domain = JalvaTec.tormeTro.Common.Metadata.UserImporter.Domain;

    /// <summary>
    /// The constructor fixes the mode for the instance's lifetime. The lists and ID counters are
    /// never reset except inside GenerateDataADByProperty, so running Execute twice on the same
    /// file-mode instance appends the rows again and keeps counting IDs from where the first run
    /// stopped.
    /// </summary>
    public class UsersProcess : IProcess
    {
        /// <summary>
        /// When true, the first line of the file is a header and is skipped before data rows are
        /// read.
        /// </summary>
        private readonly bool _validFirstLine;
        /// <summary>
        /// Column positions in a line split on ';'. Logon and domain are always read. Full name,
        /// account name, account code and email use -1 to mean "column not present" and are then
        /// left unset on the user.
        /// </summary>
        private readonly int _logonIndex;
        private readonly int _domainIndex;
        private readonly int _fullNameIndex;
        private readonly int _accountNameIndex;
        private readonly int _accountCodeIndex;
        private readonly int _emailIndex;
        /// <summary>
        /// Last account ID handed out by FindAccount, which increments it before use. Starting at 1
        /// in the file constructor, the first new account gets ID 2. GenerateDataADByProperty
        /// resets it to 0, so there the first account gets ID 1.
        /// </summary>
        private int _accountIdControl;
        /// <summary>
        /// Next domain ID to hand out. FindDomain assigns the current value and then increments it,
        /// so with a start of 1 the first domain found gets ID 1.
        /// </summary>
        private int _domainIdControl;
        private readonly AccountsHistoryBehavior _ahb;
        /// <summary>
        /// Not readonly because GenerateDataADByProperty replaces the list with a fresh one before
        /// collecting accounts.
        /// </summary>
        private List<Account> _accounts;
        private readonly List<User> _users;
        private readonly List<Domain> _domains;
        private readonly string _filePath;
        /// <summary>
        /// Organizational-unit paths used by ValidateObjectPath as case-insensitive prefixes. Null
        /// or empty means every object passes. The directory constructor loads it from
        /// ListOUFilter.dat.
        /// </summary>
        public List<string> CheckedOUs { get; set; }
        private readonly string _usersFolder;
        private readonly bool _importFromFile;
        // trace helper:
        // ReSharper disable once InconsistentNaming
        private readonly Tracer.TraceHelper _traceHelper;
        private string _directoryEntryName;
        private string _adDomain;
        private int _passwordColumn;
        /// <summary>
        /// Counter for account IDs created from organizational units in the tree walks. It is
        /// pre-incremented by GetNewIDCenterCost, so the first OU gets ID 1.
        /// </summary>
        private int _pastIDAccount;
        /// <summary>
        /// Counter for user IDs in file mode and property mode. It is post-incremented by
        /// GetUserID, so the first user gets ID 0.
        /// </summary>
        private int _auxUserID;
        /// <summary>
        /// Filled by Execute from the unit of work and the rules service. It stays null until then,
        /// and FindDomain plus all domain-name mapping pass these lists to GetRuleDomainName.
        /// </summary>
        private List<UserDomain> _userDomainsOnDB;
        private List<UserDomainRule> _userDomainRulesOnDB;
        /// <summary>
        /// Passed as flags to the batch file-name generator in GenerateNUI, so the generated name
        /// reflects whether accounts and users are present.
        /// </summary>
        private bool HasAccounts
        {
            get { return _accounts.Count > 0; }
        }
        private bool HasUsers
        {
            get { return _users.Count > 0; }
        }
        /// <summary>
        /// Set to true only immediately before GenerateNUI throws for rejected rows, so callers can
        /// tell a partial import with an errors file from another failure.
        /// </summary>
        private bool _hasErrorsFile;
        public bool HasErrorsFile
        {
            get { return _hasErrorsFile; }
        }

        /// <summary>
        /// File-mode constructor. The indexes come from the mapping file via GetUsersProcessByCSV.
        /// It does not touch the static directory fields, so those keep whatever a directory-mode
        /// instance last stored in them.
        /// </summary>
        public UsersProcess(string filePath, int logonIndex, int domainIndex, int fullNameIndex, int accNameIndex, int accCodeIndex, int emailIndex, bool validFirstLine, AccountsHistoryBehavior ahb, int passwordColumn)
        {
            _pastIDAccount = 0;
            _usersFolder = Settings.WorkFolder + @"\Importer\Users";
            _filePath = filePath;
            _validFirstLine = validFirstLine;
            _logonIndex = logonIndex;
            _domainIndex = domainIndex;
            _fullNameIndex = fullNameIndex;
            _accountNameIndex = accNameIndex;
            _accountCodeIndex = accCodeIndex;
            _emailIndex = emailIndex;
            _ahb = ahb;
            _accountIdControl = 1;
            _domainIdControl = 1;
            _accounts = new List<Account>();
            _users = new List<User>();
            _domains = new List<Domain>();
            // Drives the branch taken by Execute, ShowDialog and SaveLastExecutedScheduling.
            _importFromFile = true;
            _passwordColumn = passwordColumn;
            _traceHelper = new Tracer.TraceHelper("UsersADByOU.txt");
            _auxUserID = 0;
            _hasErrorsFile = false;
        }
        /// <summary>
        /// Directory-mode constructor. It seeds a single domain with ID 1 named after the
        /// configured directory domain; every user and account created from the directory later
        /// refers to DomainID 1. It then copies the connection and attribute settings into the
        /// static fields.
        /// </summary>
        public UsersProcess()
        {
            _pastIDAccount = 0;
            _usersFolder = Settings.WorkFolder + @"\Importer\Users";
            _adDomain = UserImporterSettings.AdDomain;
            _importFromFile = false;
            _accounts = new List<Account>();
            _users = new List<User>();
            _domains = new List<Domain>();
            // Only one domain exists in directory mode. Its name is later rewritten through the
            // domain rules just before files are written.
            Domain domain = new Domain {DomainID = 1, DomainName = _adDomain};
            _domains.Add(domain);
            _traceHelper = new Tracer.TraceHelper("UsersADByOU.txt");
            _traceHelper.Write("Objeto UserProcess instanciado com sucesso");
            _auxUserID = 0;
            _hasErrorsFile = false;
            _adDomain = UserImporterSettings.AdDomain;
            // These fields are static, so the values are shared by all instances. The most recent
            // directory-mode construction determines what every instance reads.
            _adUserName = UserImporterSettings.AdUsername;
            _adPassword = UserImporterSettings.AdPassword;
            _adServerAddress = UserImporterSettings.AdServerAddress;
            _adPort = UserImporterSettings.ADPort;
            _adValidateCertificate = UserImporterSettings.ADValidateCertificate;
            _adBaseDN = UserImporterSettings.AdBaseDN;
            _adAccessProvider = UserImporterSettings.AdAccessProvider;
            _adFullNameProperty = UserImporterSettings.AdPropertyFullName;
            _adAccountCodeProperty = UserImporterSettings.ADCodePropertie;
            _adIsToImportAccounts = UserImporterSettings.ADIsToImportAccounts;
            _adNameProperty = UserImporterSettings.AdPropertyName;
            _adImportUserWithoutProperty = UserImporterSettings.AdImportUsersWithoutProperty;
            _adUseSsl = UserImporterSettings.ADUseSSL;
            _adDirectoryEntryPath = UserImporterSettings.AdDirectoryEntryPath;
            // The path filter is read from a serialized file in the importer folder. The list it
            // yields decides which OUs and users pass ValidateObjectPath.
            CheckedOUs = ObjectExtension.FromBinaryToObject<List<string>>(Settings.WorkFolder + @"\Importer\Users\ListOUFilter.dat");
        }

        /// <summary>
        /// Returns null when the mapping file or any .csv/.txt data file is missing, so the caller
        /// gets no process rather than an exception. A mapping file that cannot be read or parsed
        /// is turned into a FormatException whose message includes the file path.
        /// </summary>
        internal static IProcess GetUsersProcessByCSV()
        {
            if (!File.Exists($@"{Settings.WorkFolder}\Importer\Users\AccountsSyncMapper.asm"))
                return null;

            int domainName;
            int logonName;
            int fullName;
            int costCenterName;
            int code;
            int email;
            int password;
            bool headers;

            AccountsHistoryBehavior ahb;
            try
            {
                var contents = XElement.Load($@"{Settings.WorkFolder}\Importer\Users\AccountsSyncMapper.asm");
                // TryParse leaves ahb and headers at their default values when the text does not
                // parse, so a bad value does not stop the import.
                Enum.TryParse(contents.Element("RefreshHistoric").Value, out ahb);
                bool.TryParse(contents.Element("validFirstLine").Value, out headers);
                // Each index is taken from the first descendant, in document order, whose
                // serialized XML contains the key text. Its Value is converted to int, and a
                // non-numeric value throws and is rewrapped by the catch below.
                domainName = Convert.ToInt32(contents.Elements().Descendants()
                                                      .Where(x => x.ToString().Contains("domainName"))
                                                      .Select(x => x.Value)
                                                      .First());
                logonName = Convert.ToInt32(contents.Elements().Descendants()
                                                      .Where(x => x.ToString().Contains("logonName"))
                                                      .Select(x => x.Value)
                                                      .First());
                fullName =
                    Convert.ToInt32(contents.Elements().Descendants()
                                            .Where(x => x.ToString().Contains("fullName"))
                                            .Select(x => x.Value)
                                            .First());
                costCenterName = Convert.ToInt32(contents.Elements().Descendants()
                                                      .Where(x => x.ToString().Contains("costCenterName"))
                                                      .Select(x => x.Value)
                                                      .First());
                code = Convert.ToInt32(contents.Elements().Descendants()
                                                      .Where(x => x.ToString().Contains("code"))
                                                      .Select(x => x.Value)
                                                      .First());
                email =
                    Convert.ToInt32(contents.Elements().Descendants()
                                            .Where(x => x.ToString().Contains("email"))
                                            .Select(x => x.Value)
                                            .First());
                password =
                    Convert.ToInt32(contents.Elements().Descendants()
                        .Where(x => x.ToString().Contains("password"))
                        .Select(x => x.Value)
                        .First());
            }
            catch (Exception e)
            {
                throw new FormatException("Erro ao ler o arquivo: " + $@"{Settings.WorkFolder}\Importer\Users\AccountsSyncMapper.asm." + e.Message);
            }

            // Files ending in .csv take precedence. .txt files are looked for only when no .csv
            // exists in the folder.
            var fp = Directory.GetFiles($@"{Settings.WorkFolder}\Importer\Users", "*.csv");
            if (fp.Length == 0)
            {
                fp = Directory.GetFiles($@"{Settings.WorkFolder}\Importer\Users", "*.txt");
                if (fp.Length == 0)
                    return null;
            }
            // When several files match, only the first one returned by GetFiles is imported.
            var fileName = fp[0];

            // The full-name index is incremented before it is passed, so a stored value of 2 makes
            // GetAccount read column 3 of each split line.
            return new UsersProcess(fileName, logonName, domainName, ++fullName, costCenterName, code, email, headers, ahb, password);
        }

        internal static IProcess GetUsersProcessByDomainController()
        {
            return new UsersProcess();
        }

        /// <summary>
        /// Entry point of a run. The stored domains and rules must be loaded first because every
        /// later domain lookup reads them. If processing throws (GenerateNUI throws on rejected
        /// rows), the exception propagates and the last-execution timestamp is not saved.
        /// </summary>
        public void Execute()
        {
            _userDomainsOnDB = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>().Create().UserDomains.RetrieveAll().ToList();
            _userDomainRulesOnDB = IoC.GetInstance().Get<IUserDomainRulesService>().RetrieveAll().ToList();
            _traceHelper.Write("Entrando no metodo Execute()");
            if (_importFromFile)
                ExecuteFromFile();
            else
                ExecuteFromAD();
            // File mode and directory mode keep separate timestamps in the settings.
            SaveLastExecutedScheduling();
        }

        /// <summary>
        /// Opens the configuration wizard that matches the mode chosen at construction.
        /// </summary>
        public void ShowDialog()
        {
            if (_importFromFile)
            {
                var ufImporterForm = new FileImporterWizard();
                ufImporterForm.ShowDialog();
            }
            else
            {
                var ufImporterForm = new AdImporterWizard();
                ufImporterForm.ShowDialog();
            }
        }

        public void SaveLastExecutedScheduling()
        {
            if (_importFromFile)
                UserImporterSettings.LastExecution = DateTime.Now;
            else
                UserImporterSettings.AdLastExecution = DateTime.Now;
        }

        private void ExecuteFromFile()
        {
            GenerateNUI();
        }

        /// <summary>
        /// Before a directory import, every existing .nui file in the users folder is deleted. A
        /// file that cannot be deleted is only traced, so the import still runs.
        /// </summary>
        private void ExecuteFromAD()
        {
            _traceHelper.Write("Apagando todos os .nui");
            //Deleta todos os nui dentro da pasta do processo de importação de usuários do AD.
            var fileNames = Directory.GetFiles($@"{Settings.WorkFolder}\Importer\Users", "*.nui");
            foreach (var file in fileNames)
            {
                try
                {
                    File.Delete(file);
                }
                catch (Exception e)
                {
                    _traceHelper.Write("Erro ao deletar arquivo .nui: " + e);
                }
            }

            // Import type 2 selects users by attribute. Type 3 walks the OU tree, with access
            // provider 1 using System.DirectoryServices and provider 3 using an LdapConnection.
            // Any other type or provider does nothing.
            var type = UserImporterSettings.AdImportType;
            switch (type)
            {
                case 2:
                    GenerateDataADByProperty();
                    break;
                case 3:
                {
                    if (UserImporterSettings.AdAccessProvider == 1)
                    {
                        _traceHelper.Write("Entrando no metodo GenerateDataADbyOU()");
                        GenerateDataADByOULDAP();
                    }
                    else if (UserImporterSettings.AdAccessProvider == 3)
                    {
                        GenerateDataADByOUOpenLDAP();
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Reads the data file line by line, building users into _users and optionally password
        /// credentials. It returns the path of an errors file listing rejected lines, or null when
        /// every line was accepted.
        /// </summary>
        private string ProccesCsvFile()
        {
            // Lines are decoded with code page 28591 rather than the default encoding.
            using (var file = new StreamReader(_filePath, Encoding.GetEncoding(28591)))
            {
                List<Credential> credList = new List<Credential>();
                
                var count = 1;
                // With a header, the first line read is discarded and the second becomes the first
                // data line.
                var line = file.ReadLine();
                if (_validFirstLine)
                {
                    line = file.ReadLine();
                    count += 1;
                }

                var lines = string.Empty;
                // Reading stops at end of file or at the first empty line, so any rows after a
                // blank line are never processed.
                while (!string.IsNullOrEmpty(line))
                {
                    try
                    {
                        // GetAccount throws on an invalid row, including an index outside the
                        // split line. The catch below then records the whole line as rejected and
                        // moves on to the next line.
                        var user = GetAccount(line);
                        if (user != null)
                        {
                            // IDs come from the shared counter, so they follow acceptance order
                            // starting at 0. Rejected lines consume no ID.
                            user.ID = GetUserID();
                            _users.Add(user);
                        }

                        // A password column of -1 means no credentials are produced. When the line
                        // is shorter than the column, the password stays empty but the credential
                        // is still added.
                        if(_passwordColumn > -1)
                        {
                            var lineSPlit = line.Split(';');
                            var password = "";
                            if (lineSPlit.Length != 0)
                            {
                                if (lineSPlit.Length > _passwordColumn)
                                {
                                    password = lineSPlit[_passwordColumn];
                                }
                            }

                            // The login for the credential uses the domain name after the stored
                            // domain rules are applied. For example, a mapped domain "corp" and
                            // logon "ana" give the login "corp\ana".
                            var userDomainName = IoC.GetInstance().Get<IUserDomainRulesService>().GetRuleDomainName(_userDomainRulesOnDB, _userDomainsOnDB, lineSPlit[_domainIndex]);

                            var cred = new Credential();
                            cred.UserEmail = user.Email;
                            cred.UserFullName = user.FullName;
                            cred.UserLogin = userDomainName + "\\" + user.Logon;
                            cred.Password = password;
                            credList.Add(cred);
                        }
                    }
                    catch
                    {
                        // Rejected lines are joined with CRLF so the errors file shows one
                        // rejected row per line.
                        lines += line + "\r\n";
                    }
                    line = file.ReadLine();
                    count += 1;
                }
                // The credentials file is written only when a password column is configured and at
                // least one line produced a credential.
                if (_passwordColumn > -1 && credList.Count > 0)
                {
                    WriteFileNCI(credList);
                }
                if (!string.IsNullOrWhiteSpace(lines))
                {
                    // The errors file goes to a Failed subfolder with a timestamp in its name,
                    // e.g. UserImporterErrorsDetails20240105143000.txt for yyyyMMddHHmmss.
                    var errorFilePath = _usersFolder + @"\Failed\UserImporterErrorsDetails" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt";
                    WriteErrorFile(lines, errorFilePath);
                    return errorFilePath;
                }
            }
            return null;
        }

        /// <summary>
        /// Creates the Failed folder on demand, then overwrites or creates the errors file with the
        /// rejected lines.
        /// </summary>
        private void WriteErrorFile(string lines, string fileName)
        {
            if (!Directory.Exists(_usersFolder + @"\Failed"))
                Directory.CreateDirectory(_usersFolder + @"\Failed");

            File.WriteAllText(fileName, lines);
        }

        /// <summary>
        /// Post-increment returns the current value, so successive calls yield 0, 1, 2 and so on.
        /// </summary>
        private int GetUserID()
        {
            return _auxUserID++;
        }

        /// <summary>
        /// Writes the imported passwords to the Passwords folder through LogsManager, flagging only
        /// password sync. The file name is generated from the local IP address and the current
        /// time, with no compression and TripleDES selected.
        /// </summary>
        private void WriteFileNCI(List<Credential> creds)
        {
            FileLogInfo info = new FileLogInfo();
            string fileNameASD = info.Generate(MiscUtils.LocalIPAddress(), DateTime.Now,
                                                    JalvaTec.tormeTro.Common.Metadata.General.CompressionMethod.cmpNone, JalvaTec.tormeTro.Common.Metadata.General.CryptographyMethod.crtTripleDES);

            LogsManager logsManager = new LogsManager();
            var erpk = "";
            // The enterprise key depends on the server type. Cloud always uses the cloud key,
            // hybrid uses the 360 key only when enabled, and local and any other type leave it
            // empty.
            switch (Settings.ServerType)
            {
                case ServerSettings.ServerType.Cloud:
                    erpk = ServerSettings.CloudTormetro.EnterpriseKeyCloud;
                    break;
                case ServerSettings.ServerType.Hybrid:
                    erpk = (ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360)
                        ? ServerSettings.HybridTormetro.EnterpriseKey360 : string.Empty;
                    break;
                case ServerSettings.ServerType.Local:
                    erpk = string.Empty;
                    break;
            }
            logsManager.EnterpriseKey = erpk;
            logsManager.Filename = fileNameASD;
            logsManager.IsSyncPIN = false;
            logsManager.IsSyncSecurePIN = false;
            logsManager.IsSyncPassword = true;
            logsManager.Folder = Settings.WorkFolder + @"\Importer\Passwords\";

            if (!Directory.Exists(logsManager.Folder))
                Directory.CreateDirectory(logsManager.Folder);

            logsManager.CredentialList = creds;
            logsManager.WriteFile();

        }

        /// <summary>
        /// Builds the batch files for a file import. Every chunk of up to 500 users is written with
        /// the full account and domain lists. Rejected rows are reported only after all chunks are
        /// written, by throwing an exception that carries the errors file path.
        /// </summary>
        private void GenerateNUI()
        {
            string erros = ProccesCsvFile();

            // For example, 1,234 accepted users produce chunks of 500, 500 and 234, each written
            // to its own file.
            var intUsers = ObjectExtension.Split(_users, 500);
            foreach (var users in intUsers)
            {
                FileASDInfo info = new FileASDInfo();
                // HasAccounts and HasUsers describe the whole import, not the chunk, so every
                // chunk's file name carries the same flags.
                string fileNameASD = info.Generate(MiscUtils.LocalIPAddress(), DateTime.Now,
                                                       JalvaTec.tormeTro.Common.Metadata.General.CompressionMethod.cmpNone, JalvaTec.tormeTro.Common.Metadata.General.CryptographyMethod.crtTripleDES, HasAccounts, false, HasUsers);

                UserImporterManager userManager = new UserImporterManager();
                userManager.CreatedDate = DateTime.Now;
                var erpk = "";
                switch (Settings.ServerType)
                {
                    case ServerSettings.ServerType.Cloud:
                        erpk = ServerSettings.CloudTormetro.EnterpriseKeyCloud;
                        break;
                    case ServerSettings.ServerType.Hybrid:
                        erpk = (ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360)
                            ? ServerSettings.HybridTormetro.EnterpriseKey360 : string.Empty;
                        break;
                    case ServerSettings.ServerType.Local:
                        erpk = string.Empty;
                        break;
                }
                userManager.EnterpriseKey = erpk;
                userManager.FileASDName = fileNameASD;
                userManager.Folder = _usersFolder;
                userManager.AHB = _ahb;
                // Accounts and domains are collected from all rows, so each chunk file repeats the
                // complete lists rather than only the entries its users reference.
                userManager.AccountsList = _accounts;
                userManager.DomainsList = _domains;
                userManager.UsersList = users;

                userManager.WriteFile();
            }
            // The exception is thrown after the files are written, so the accepted rows are kept
            // even though the caller sees a failure.
            if (!string.IsNullOrWhiteSpace(erros))
            {
                _hasErrorsFile = true;
                throw new Exception(ResourceHelper.GetString("RowsNotImported") + erros);
            }
        }

        /// <summary>
        /// Turns one ';'-separated line into a user and registers its domain and account on the
        /// way. Any invalid field throws, and the caller records the line as rejected.
        /// </summary>
        private User GetAccount(string line)
        {
            User user = null;
            // Split always yields at least one element for a non-null line, so the branch below
            // always runs and the method never returns null in practice.
            var lineSPlit = line.Split(';');
            if (lineSPlit.Length != 0)
            {
                // An index beyond the split line throws IndexOutOfRangeException here. This is
                // handled the same way as an invalid value.
                if (!ValidateLogon(lineSPlit[_logonIndex]))
                    throw new Exception("Login inválido!");
               
                if (String.IsNullOrEmpty(lineSPlit[_domainIndex]))
                    throw new Exception("Dominio inválido!");

                user = new User();
                user.Logon = lineSPlit[_logonIndex];
                // Registering the domain can add a new domain to _domains even if a later field on
                // the same line fails and the line is rejected.
                user.DomainID = FindDomain(lineSPlit[_domainIndex]);
                if (_fullNameIndex != -1)
                    user.FullName = lineSPlit[_fullNameIndex];
                // An account code column of -1 passes an empty code, so the account is matched by
                // name only, ignoring case.
                if (_accountNameIndex != -1)
                    user.AccountID = FindAccount(lineSPlit[_accountNameIndex], _accountCodeIndex != -1 ? lineSPlit[_accountCodeIndex] : "", user.DomainID);

                if (_emailIndex != -1)
                {
                    // The email column must hold a valid address whenever it is configured; an
                    // empty cell fails the check and rejects the line.
                    if (!IsEmail(lineSPlit[_emailIndex]))
                        throw new Exception("Linha: " + line + " Contem valores inválidos para o email.");

                    user.Email = lineSPlit[_emailIndex];
                }
            }
            return user;

        }

        /// <summary>
        /// Accepts a logon only if it is not blank, contains none of the listed reserved
        /// characters, and is not made only of dots and spaces.
        /// </summary>
        private bool ValidateLogon(string logon)
        {
            if (string.IsNullOrWhiteSpace(logon))
                return false;

            for (var i = 0; i < logon.Length; i++)
            {
                if ("\\/\"[]:|<>+=;,?*'".LastIndexOf(logon.Substring(i, 1), StringComparison.Ordinal) >= 0)
                    return false;
            }

            // Logons such as "..." or ". ." reduce to an empty string after removing dots and
            // trimming, so they are rejected.
            if (logon.Replace(".", "").Trim().Length == 0)
                return false;

            return true;
        }

        /// <summary>
        /// Rejects any address containing an apostrophe or one of the listed accented letters, then
        /// requires the pattern below to match.
        /// </summary>
        private bool IsEmail(string email)
        {
            if (email.IndexOf("'", StringComparison.Ordinal) != -1)
                return false;

            for (var i = 0; i < email.Length; i++)
            {
                if ("íéáúãüàèìù".LastIndexOf(email.Substring(i, 1), StringComparison.Ordinal) >= 0)
                    return false;
            }

            var regex = new Regex(@"^([\w-\.]+)@(([0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.?)+))([a-zA-Z0-9]{1,4}|[0,9]{1,3})$");
            return regex.IsMatch(email);
        }

        private bool ValidateObjectPath(string distinguishedName)
        {
            if (this.CheckedOUs == null || this.CheckedOUs.Count == 0)
                return true;

            var objectPath = GetObjectPath(distinguishedName);

            foreach (var ou in CheckedOUs)
            {
                if (objectPath.StartsWith(ou, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Converts a distinguished name into a backslash path from the outermost RDN value inward,
        /// dropping the DC parts and the attribute names.
        /// </summary>
        private string GetObjectPath(string distinguishedName)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                int pos_DC = distinguishedName.IndexOf("DC=", StringComparison.InvariantCultureIgnoreCase);
                List<string> pathSplit = distinguishedName.Substring(0, (pos_DC >= 0 ? pos_DC - 1 : distinguishedName.Length)).Split(new char[] { '=', ',' }).Reverse().ToList();
                for (int i = 0; i < pathSplit.Count; i++)
                {
                    // After the reversal the values sit at even positions and the attribute names
                    // at odd positions, so only the values are appended.
                    if (i % 2 == 0)
                    {
                        sb.Append(@"\").Append(pathSplit[i]);
                    }
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                _traceHelper.Write("Erro ao buscar caminho do objeto: " + ex.Message + "\t" + ex.StackTrace);
                // Any failure, such as a name beginning with "DC=" that makes the substring length
                // negative, is traced and then rethrown to the caller.
                throw ex;
            }
        }

        #region Consulta baseada em atributo

        /// <summary>
        /// Static settings copied by the directory constructor. They are shared across all
        /// instances, and the SSL and OpenLDAP paths read them instead of UserImporterSettings.
        /// </summary>
        private static int _adAccessProvider;
        private static string _adFullNameProperty;
        private static string _adAccountCodeProperty;
        private static bool _adIsToImportAccounts;
        private static string _adNameProperty;
        private static bool _adImportUserWithoutProperty;

        private static string _adPassword;
        private static string _adUserName;
        private static string _adServerAddress;
        private static int _adPort;
        private static string _adBaseDN;
        private static bool _adValidateCertificate;
        private static bool _adUseSsl;
        private static string _adDirectoryEntryPath;
        private static bool _adImportOnlyChildren;

        /// <summary>
        /// Logon attribute chosen by GetAdLogonAttribute for the OpenLDAP walk. It is also appended
        /// to error messages when no logon attribute can be read.
        /// </summary>
        private string _adLogon;

        /// <summary>
        /// Imports every person object under the base DN and derives accounts from an attribute
        /// when enabled. Users outside the OU filter are skipped. Any failure is traced and
        /// published, and when that happens before the write loop, no batch file is produced.
        /// </summary>
        private void GenerateDataADByProperty()
        {
            // SSL imports go through the separate paged-search path that reads the static
            // settings.
            if (_adUseSsl)
            {
                GenerateDataADByPropertySSL();
                return;
            }

            try
            {
                var filter = "";
                NetworkCredential credential = null;
                var basedn = "";

                // With provider 1, the base DN and the credential's domain are read from the
                // directory object of the configured domain. Other providers use the configured
                // base DN and a credential without a domain.
                if (UserImporterSettings.AdAccessProvider == 1)
                {
                    DirectoryEntry directory =
                        new DirectoryEntry(
                            $"LDAP://{UserImporterSettings.AdDomain}",
                            UserImporterSettings.AdUsername,
                            UserImporterSettings.AdPassword);

                    basedn = directory.Properties["distinguishedName"][0].ToString();
                    _traceHelper.Write("Base DN encontrada: " + basedn);
                    _traceHelper.Write("DC encontrado: " + directory.Properties["dc"][0]);
                    credential = new NetworkCredential(UserImporterSettings.AdUsername,
                        UserImporterSettings.AdPassword, directory.Properties["dc"][0].ToString());
                    filter = "(& (objectclass=user)(objectcategory=person))";
                }
                else
                {
                    basedn = UserImporterSettings.AdBaseDN;
                    credential = new NetworkCredential(UserImporterSettings.AdUsername,
                        UserImporterSettings.AdPassword);
                    filter = "(|(objectClass=OpenLDAPperson)(objectClass=person)(objectClass=inetOrgPerson))";
                }
                // Accounts are rebuilt from scratch for this import, and resetting the counter
                // makes FindAccount issue IDs from 1.
                _accounts = new List<Account>();
                _accountIdControl = 0;

                var ldapConnection = new LdapConnection($"{((UserImporterSettings.AdServerAddress.Equals("localhost", StringComparison.InvariantCultureIgnoreCase) || UserImporterSettings.AdServerAddress.Equals("127.0.0.1", StringComparison.InvariantCultureIgnoreCase)) ? UserImporterSettings.AdDomain : UserImporterSettings.AdServerAddress)}:{UserImporterSettings.ADPort}");
                // Basic authentication with LDAP version 3 and a ten-minute timeout per request.
                ldapConnection.AuthType = AuthType.Basic;
                ldapConnection.SessionOptions.ProtocolVersion = 3;
                ldapConnection.Timeout = TimeSpan.FromMinutes(10);
                if (UserImporterSettings.ADUseSSL)
                {
                    ldapConnection.SessionOptions.SecureSocketLayer = true;
                    // When certificate validation is off, the callback accepts every server
                    // certificate.
                    if (!UserImporterSettings.ADValidateCertificate)
                        ldapConnection.SessionOptions.VerifyServerCertificate += (connection, certificate) => true;
                }

                // If the first bind fails, it is retried once with the configured domain as the
                // credential's domain. A second failure propagates to the outer catch.
                try
                {
                    ldapConnection.Credential = credential;
                    ldapConnection.Bind();
                }
                catch (Exception e)
                {
                    _traceHelper.Write("Erro ao efetuar bind: " + e);
                    _traceHelper.Write("Testando nome de domínio diferente");
                    credential = new NetworkCredential(UserImporterSettings.AdUsername,
                                    UserImporterSettings.AdPassword, 
                                    UserImporterSettings.AdDomain);
                    ldapConnection.Credential = credential;
                    ldapConnection.Bind();
                }

                // Subtree search from the base DN requesting all user attributes ("*"), restricted
                // to the domain by the search-options control.
                SearchRequest searchRequest = new SearchRequest(basedn, filter, SearchScope.Subtree, "*");

                SearchOptionsControl searchOption = new SearchOptionsControl(SearchOption.DomainScope);
                searchRequest.Controls.Add(searchOption);

                // The server returns pages of up to 9000 entries. The loop below stores each page
                // and keeps requesting until the server stops returning a cookie.
                PageResultRequestControl pageRequestControl = new PageResultRequestControl(9000);
                searchRequest.Controls.Add(pageRequestControl);

                List<SearchResultEntryCollection> colEntryCollection = new List<SearchResultEntryCollection>();
                while (true)
                {
                    PageResultResponseControl pageResponseControl = null;
                    SearchResponse response = (SearchResponse)ldapConnection.SendRequest(searchRequest);
                    _traceHelper.Write("Entries encontradas: " + response.Entries.Count);
                    // The paging response is assumed to be the first control in every response.
                    pageResponseControl = (PageResultResponseControl)response.Controls[0];

                    colEntryCollection.Add(response.Entries);

                    // An empty cookie marks the last page. Otherwise the cookie is copied into the
                    // same request control so that the next SendRequest continues where this page
                    // ended.
                    if (pageResponseControl.Cookie.Length == 0)
                    {
                        break;
                    }

                    pageRequestControl.Cookie = pageResponseControl.Cookie;
                }
                _traceHelper.Write("Quantidade de paginas encontradas: " + colEntryCollection.Count);
                // Users are collected in a new manager, while accounts stay in _accounts and are
                // attached only after all pages are processed.
                UserImporterManager userManager = new UserImporterManager();

                foreach (var searchEntries in colEntryCollection)
                {
                    foreach (SearchResultEntry entry in searchEntries)
                    {
                        // Entries outside the checked OUs are dropped before any attribute is
                        // read.
                        if (!ValidateObjectPath(entry.DistinguishedName))
                            continue;
                        try
                        {
                            int indexUser = 0;
                            // For provider 1 only entries whose objectcategory contains
                            // "CN=Person" are users. Provider 3 accepts every entry returned by
                            // the filter, and other providers accept an entry only when the index
                            // stays 0.
                            if (UserImporterSettings.AdAccessProvider == 1)
                                indexUser = entry.Attributes["objectcategory"][0].ToString().IndexOf("CN=Person", 0, StringComparison.Ordinal);
                            if (indexUser >= 0 || UserImporterSettings.AdAccessProvider == 3)
                            {
                                User acc = new User();
                                try
                                {
                                    // The logon is read from sAMAccountName (provider 1) or uid,
                                    // with fallbacks to sAMAccountName and then cn. When all three
                                    // are missing, the first error is rethrown with the logon
                                    // attribute name.
                                    if (UserImporterSettings.AdAccessProvider == 1)
                                        acc.Logon = entry.Attributes["sAMAccountName"][0].ToString();
                                    else
                                        acc.Logon = entry.Attributes["uid"][0].ToString();
                                }
                                catch (Exception e)
                                {
                                    try
                                    {
                                        acc.Logon = entry.Attributes["sAMAccountName"][0].ToString();
                                    }
                                    catch
                                    {
                                        try
                                        {
                                            acc.Logon = entry.Attributes["cn"][0].ToString();
                                        }
                                        catch
                                        {
                                            throw new Exception(e.Message + "\nAdLogon:" + _adLogon);
                                        }
                                    }
                                }

                                // Every directory user belongs to the single domain seeded by the
                                // constructor, ID 1.
                                acc.DomainID = 1;
                                try
                                {
                                    // A missing full-name attribute leaves the full name empty
                                    // instead of rejecting the user.
                                    acc.FullName = entry.Attributes[UserImporterSettings.AdPropertyFullName][0].ToString();
                                }
                                catch
                                {
                                    acc.FullName = string.Empty;
                                }


                                try
                                {
                                    // A missing mail attribute throws inside the try and is
                                    // ignored, leaving Email unset.
                                    if (entry.Attributes["mail"][0] != null)
                                        acc.Email = entry.Attributes["mail"][0].ToString();
                                }
                                catch (Exception ex) { }

                                try
                                {
                                    if (UserImporterSettings.ADIsToImportAccounts)
                                    {
                                        string code = string.Empty;
                                        if (!string.IsNullOrWhiteSpace(UserImporterSettings.ADCodePropertie))
                                        {
                                            try
                                            {
                                                // A binary code value is read as a 16-byte GUID and
                                                // stored in its string form. Any other value uses
                                                // its text form, and read errors leave the code
                                                // empty.
                                                if (entry.Attributes[UserImporterSettings.ADCodePropertie].Count > 0 &&
                                                    entry.Attributes[UserImporterSettings.ADCodePropertie][0] is byte[])
                                                {
                                                    code = new Guid((byte[])entry.Attributes[UserImporterSettings.ADCodePropertie][0]).ToString();
                                                }
                                                else if (entry.Attributes[UserImporterSettings.ADCodePropertie].Count > 0)
                                                {
                                                    code = entry.Attributes[UserImporterSettings.ADCodePropertie][0].ToString();
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                code = string.Empty;
                                                _traceHelper.Write("Erro ao buscar código da conta para o usuario: " + acc.Logon);
                                            }
                                        }
                                        // A missing name attribute gives an empty account name,
                                        // and FindAccount then returns -1.
                                        var accountName = entry.Attributes[UserImporterSettings.AdPropertyName].Count > 0
                                            ? entry.Attributes[UserImporterSettings.AdPropertyName][0].ToString()
                                            : "";
                                        // The user ID is assigned only in this branch, so when
                                        // accounts are not imported the user keeps the default ID.
                                        acc.AccountID = FindAccount(accountName, code, 1);
                                        acc.ID = GetUserID();

                                        // When users without the attribute are excluded, a user
                                        // whose account is -1 (not found) or has an empty name is
                                        // skipped.
                                        if (!UserImporterSettings.AdImportUsersWithoutProperty)
                                        {
                                            var accExistingInList = _accounts.Find(x => x.AccountID == acc.AccountID);
                                            if (accExistingInList == null || accExistingInList.Name == string.Empty)
                                                continue;
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    _traceHelper.Write("Erro ao buscar conta: " + e.Message);
                                    if (!UserImporterSettings.AdImportUsersWithoutProperty)
                                        continue;
                                }
                                userManager.UsersList.Add(acc);
                            }
                        }
                        catch (Exception e)
                        {
                            _traceHelper.Write("Erro ao buscar propriedades do objeto: " + e.Message + "\t" + e.StackTrace);
                            // Errors outside the account block are traced and rethrown. The outer
                            // catch then ends the import, so no batch file is written for any
                            // page.
                            throw e;
                        }
                    }
                }

                _traceHelper.Write("Total de usuários importados: " + userManager.UsersList.Count);
                userManager.AccountsList = _accounts;
                userManager.DomainsList = _domains;
                // The list references _domains, so the domain rules rewrite the names on the same
                // Domain objects the instance holds.
                userManager.DomainsList.ForEach(
                    ud => ud.DomainName =
                            IoC.GetInstance()
                                .Get<IUserDomainRulesService>()
                                .GetRuleDomainName(_userDomainRulesOnDB, _userDomainsOnDB, ud.DomainName));

                // The same manager is reused for each chunk of up to 500 users. Accounts and
                // domains stay attached, so every file carries the complete lists.
                var intUsers = userManager.UsersList.Split(500).ToList();
                foreach (var users in intUsers)
                {
                    userManager.UsersList = users;
                    WriteNuiFile(userManager);
                }
            }
            catch (Exception e)
            {
                _traceHelper.Write("Erro ao importar usuários por propriedade: " + e.Message);
                LogHelper.Publish(e);
            }
        }

        /// <summary>
        /// SSL variant of the attribute import. It reads the static settings, uses null checks
        /// instead of catches for full name and mail, and writes files without remapping the domain
        /// names through the rules.
        /// </summary>
        private void GenerateDataADByPropertySSL()
        {
            try
            {
                List<SearchResultEntryCollection> colEntryCollection = DoUsersPagedSearch();
                UserImporterManager userManager = new UserImporterManager();

                foreach (var searchEntries in colEntryCollection)
                {
                    foreach (SearchResultEntry entry in searchEntries)
                    {
                        if (!ValidateObjectPath(entry.DistinguishedName))
                            continue;
                        // Same person test as the non-SSL path, but based on the static provider
                        // value.
                        int indexUser = 0;
                        if (_adAccessProvider == 1)
                            indexUser = entry.Attributes["objectcategory"][0].ToString().IndexOf("CN=Person", 0, StringComparison.Ordinal);
                        if (indexUser >= 0 || _adAccessProvider == 3)
                        {
                            User acc = new User();
                            try
                            {
                                if (_adAccessProvider == 1)
                                    acc.Logon = entry.Attributes["sAMAccountName"][0].ToString();
                                else
                                    acc.Logon = entry.Attributes["uid"][0].ToString();
                            }
                            catch (Exception e)
                            {
                                try
                                {
                                    acc.Logon = entry.Attributes["cn"][0].ToString();
                                }
                                catch
                                {
                                    throw new Exception(e.Message + "\nAdLogon:" + _adLogon);
                                }
                            }

                            acc.DomainID = 1;
                            // A missing attribute collection or a null first value yields an empty
                            // string rather than an exception.
                            acc.FullName = entry.Attributes[_adFullNameProperty] != null
                                ? (entry.Attributes[_adFullNameProperty][0] ?? string.Empty).ToString()
                                : string.Empty;
                            if (entry.Attributes["mail"] != null)
                                acc.Email = (entry.Attributes["mail"][0] ?? string.Empty).ToString();

                            try
                            {
                                if (_adIsToImportAccounts)
                                {
                                    string code = string.Empty;
                                    if (!string.IsNullOrWhiteSpace(_adAccountCodeProperty))
                                    {
                                        try
                                        {
                                            // The account code is read like the non-SSL path: a
                                            // GUID for binary values, the text otherwise, and
                                            // empty on any error.
                                            if (entry.Attributes[_adAccountCodeProperty].Count > 0 && entry.Attributes[_adAccountCodeProperty][0] is byte[])
                                            {
                                                code = new Guid((byte[])entry.Attributes[_adAccountCodeProperty][0]).ToString();
                                            }
                                            else if (entry.Attributes[_adAccountCodeProperty].Count > 0)
                                            {
                                                code = entry.Attributes[_adAccountCodeProperty][0].ToString();
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            code = string.Empty;
                                            _traceHelper.Write("Erro ao buscar código da conta para o usuario: " + acc.Logon);
                                        }
                                    }

                                    var accountName = string.Empty;
                                    // When the name attribute is present, its first value becomes
                                    // the account name. Otherwise the name stays empty and
                                    // FindAccount returns -1.
                                    if (entry.Attributes[_adNameProperty] != null)
                                    {
                                        accountName = entry.Attributes[_adNameProperty][0].ToString();
                                    }
                                    acc.AccountID = FindAccount(accountName, code, 1);
                                    acc.ID = GetUserID();

                                    // Without the option to import users lacking the property,
                                    // users with no named account are skipped.
                                    if (!_adImportUserWithoutProperty)
                                    {
                                        var accExistingInList = _accounts.Find(x => x.AccountID == acc.AccountID);
                                        if (accExistingInList == null || accExistingInList.Name == string.Empty)
                                            continue;
                                    }
                                }
                            }
                            catch
                            {
                                if (!_adImportUserWithoutProperty)
                                    continue;
                            }
                            userManager.UsersList.Add(acc);
                        }
                    }
                }
                userManager.AccountsList = _accounts;
                userManager.DomainsList = _domains;
                var intUsers = userManager.UsersList.Split(500).ToList();
                foreach (var users in intUsers)
                {
                    userManager.UsersList = users;
                    WriteNuiFile(userManager);
                }
            }
            catch (Exception e)
            {
                LogHelper.Publish(e);
            }
        }

        /// <summary>
        /// Binds over SSL with basic authentication and returns every page of person-like entries
        /// under the static base DN, 500 entries per page.
        /// </summary>
        private List<SearchResultEntryCollection> DoUsersPagedSearch()
        {
            int PageSize = 500;

            NetworkCredential credentials = new NetworkCredential(_adUserName, _adPassword);

            LdapConnection connection = new LdapConnection(
                $"{_adServerAddress}:{_adPort}");
            connection.SessionOptions.ProtocolVersion = 3;
            connection.SessionOptions.SecureSocketLayer = true;
            // When certificate validation is off, the callback accepts every server certificate.
            if (!_adValidateCertificate)
                connection.SessionOptions.VerifyServerCertificate += (conn, cert) => true;
            connection.AuthType = AuthType.Basic;
            connection.Credential = credentials;
            connection.Bind();
            var filter = "(|(objectClass=OpenLDAPperson)(objectClass=person)(objectClass=inetOrgPerson))";

            // No attribute list is passed, so the server returns its default attribute set for
            // each entry.
            SearchRequest searchRequest = new SearchRequest(_adBaseDN, filter, SearchScope.Subtree);

            SearchOptionsControl searchOption = new SearchOptionsControl(SearchOption.DomainScope);
            searchRequest.Controls.Add(searchOption);

            PageResultRequestControl pageRequestControl = new PageResultRequestControl(PageSize);
            searchRequest.Controls.Add(pageRequestControl);

            List<SearchResultEntryCollection> colEntryCollection = new List<SearchResultEntryCollection>();
            // The loop repeats until the paging cookie comes back empty, reusing one request
            // control that carries the cookie forward.
            while (true)
            {
                SearchResponse response = (SearchResponse)connection.SendRequest(searchRequest);
                PageResultResponseControl pageResponseControl = (PageResultResponseControl)response.Controls[0];
                colEntryCollection.Add(response.Entries);

                if (pageResponseControl.Cookie.Length == 0)
                {
                    break;
                }

                pageRequestControl.Cookie = pageResponseControl.Cookie;
            }

            return colEntryCollection;
        }

        /// <summary>
        /// Walks the OU tree from the domain or base DN with System.DirectoryServices, building
        /// accounts from OUs and users from user objects. Errors are traced and written to the
        /// event log instead of being thrown.
        /// </summary>
        private void GenerateDataADByOULDAP()
        {

            _traceHelper.Write("Instanciando o objeto UserImporterManager");
            UserImporterManager userManager = new UserImporterManager();
            _traceHelper.Write("Validando credenciais do usuario");
            DirectoryEntry root = null;
            try
            {
                // Provider 1 starts at the domain root. Provider 3 starts at server/base DN. With
                // any other provider root stays null and the walk is skipped.
                if (UserImporterSettings.AdAccessProvider == 1)
                {
                    root = new DirectoryEntry(
                            $"LDAP://{UserImporterSettings.AdDomain}",
                            UserImporterSettings.AdUsername,
                            UserImporterSettings.AdPassword);
                }
                else if (UserImporterSettings.AdAccessProvider == 3)
                {
                    root = new DirectoryEntry(
                            $"LDAP://{UserImporterSettings.AdServerAddress}/{UserImporterSettings.AdBaseDN}",
                            UserImporterSettings.AdUsername,
                            UserImporterSettings.AdPassword);
                }
            }
            catch (Exception e)
            {
                // A failure creating the root entry is only logged, and the import continues with
                // root left null.
                Tracer.TraceHelper.WriteInEventVwr(e + ". Path: " + UserImporterSettings.AdDirectoryEntryPath +
                                                   ", User:" + UserImporterSettings.AdUsername, System.Diagnostics.EventLogEntryType.Error);
            }
            _traceHelper.Write("Credenciais validadas com sucesso");
            var parentID = -1;
            try
            {
                userManager.DomainsList = _domains;
                // Domain names are mapped through the stored rules before any file is written.
                userManager.DomainsList.ForEach(
                    ud => ud.DomainName =
                            IoC.GetInstance()
                                .Get<IUserDomainRulesService>()
                                .GetRuleDomainName(_userDomainRulesOnDB, _userDomainsOnDB, ud.DomainName));

                if (root != null)
                {
                    _traceHelper.Write("Entrando no metodo recursivo LocateChildren()");
                    // Top-level OUs are given -1 as their parent, and users directly under the
                    // root get -1 as their account.
                    LocateChildren(ref userManager, root, parentID);
                }

                // When accounts are not imported, the collected accounts are discarded and every
                // user's account is set to -1.
                if (!UserImporterSettings.ADIsToImportAccounts)
                {
                    userManager.AccountsList.Clear();
                    userManager.UsersList.ForEach(user => user.AccountID = -1);
                }
                _traceHelper.Write("Concluido importação de usuarios do AD, indo para a rotina de bipartições de arquivos.");
                // Users are written in chunks of 500, each with the same account and domain lists.
                var intUsers = userManager.UsersList.Split(500).ToList();
                foreach (var users in intUsers)
                {
                    userManager.UsersList = users;
                    WriteNuiFile(userManager);
                }
                _traceHelper.Write("Importação realizada com sucesso.");
            }
            catch (Exception e)
            {
                Tracer.TraceHelper.WriteInEventVwr(e.Message, System.Diagnostics.EventLogEntryType.Error);
                _traceHelper.Write("Erro ao buscar usuarios e contas do ad. Descrição: " + e);
            }
        }

        /// <summary>
        /// OpenLDAP tree walk over an LdapConnection, built from the static settings. It follows
        /// the same account and user rules as the System.DirectoryServices walk.
        /// </summary>
        private void GenerateDataADByOUOpenLDAP()
        {
            _traceHelper.Write("Instanciando o objeto UserImporterManager");
            UserImporterManager userManager = new UserImporterManager();

            LdapConnection ldapConnection = null;

            _traceHelper.Write("Validando credenciais do usuario");
            try
            {
                ldapConnection = new LdapConnection($"{_adServerAddress}:{_adPort}");
                ldapConnection.AuthType = AuthType.Basic;
                ldapConnection.SessionOptions.ProtocolVersion = 3;
                ldapConnection.Timeout = TimeSpan.FromMinutes(10);
                if (_adUseSsl)
                {
                    ldapConnection.SessionOptions.SecureSocketLayer = true;
                    if (!_adValidateCertificate)
                        ldapConnection.SessionOptions.VerifyServerCertificate += (connection, certificate) => true;
                }
                // A bind failure is only logged. The search below then runs on the same
                // connection, and any failure there is caught by the second handler.
                ldapConnection.Bind(new NetworkCredential(_adUserName, _adPassword));
                _traceHelper.Write("Credenciais validadas com sucesso");
            }
            catch (Exception e)
            {
                Tracer.TraceHelper.WriteInEventVwr(e + ". Path: " + _adDirectoryEntryPath +
                                                 ", User:" + _adUserName, System.Diagnostics.EventLogEntryType.Error);
                _traceHelper.Write("Credenciais inválidas." + e.Message + ". Path: " + _adDirectoryEntryPath +
                                                 ", User:" + _adUserName);
            }
            var parentID = -1;
            try
            {
                // The logon attribute is fixed once per run and used for every user found in the
                // walk.
                _adLogon = this.GetAdLogonAttribute();
                _traceHelper.Write("Logon attribute: " + _adLogon);
                var Filter = "(objectClass=*)";

                // Base-scope search fetching the base DN entry itself, which becomes the starting
                // node of the recursion.
                SearchRequest searchRequest = new SearchRequest(UserImporterSettings.AdBaseDN, Filter, SearchScope.Base, "*");

                SearchResponse searchResponse = (SearchResponse)ldapConnection.SendRequest(searchRequest);

                userManager.DomainsList = _domains;
                userManager.DomainsList.ForEach(
                    ud => ud.DomainName =
                            IoC.GetInstance()
                                .Get<IUserDomainRulesService>()
                                .GetRuleDomainName(_userDomainRulesOnDB, _userDomainsOnDB, ud.DomainName));

                _traceHelper.Write("Entrando no metodo recursivo LocateChildren()");
                // The walk starts at the first entry of the base search with parent -1.
                LocateChildrenOpenLDAP(ref userManager, ldapConnection, searchResponse.Entries[0], parentID);

                // When accounts are not imported, the collected accounts are discarded and every
                // user's account is set to -1.
                if (!_adIsToImportAccounts)
                {
                    userManager.AccountsList.Clear();
                    userManager.UsersList.ForEach(user => user.AccountID = -1);
                }
                _traceHelper.Write("Concluido importação de usuarios do AD, indo para a rotina de bipartições de arquivos.");
                var intUsers = userManager.UsersList.Split(500).ToList();
                foreach (var users in intUsers)
                {
                    userManager.UsersList = users;
                    WriteNuiFile(userManager);
                }
                _traceHelper.Write("Importação realizada com sucesso.");
            }
            catch (Exception e)
            {
                Tracer.TraceHelper.WriteInEventVwr(e.Message, System.Diagnostics.EventLogEntryType.Error);
                _traceHelper.Write("Erro ao buscar usuarios e contas do ad. Descrição: " + e);
            }
        }
        /// <summary>
        /// A registry value of "1" selects "cn" as the logon attribute. Any other value, including
        /// a missing one (read as ""), selects "uid".
        /// </summary>
        private string GetAdLogonAttribute()
        {
            RegistryRoot registryRoot = RegistryRoot.LocalMachine;
            string emailValue = Registry.Read(registryRoot, @"Software\JalvaTec\tormeTro\Host", "AdSearchUserByEmail", "");

            return emailValue == "1" ? "cn" : "uid";
        }

        /// <summary>
        /// When the code already exists in the list, the account gets the largest existing ID plus
        /// one. For example, IDs 1, 2 and 5 give 6. Exists being true guarantees Max has elements.
        /// </summary>
        private void VerifyRelativesAccounts(ref UserImporterManager userManager, ref Account cc)
        {
            var code = cc.Code;
            if (userManager.AccountsList.Exists(acc => acc.Code == code))
                cc.AccountID = userManager.AccountsList.Select(conta => conta.AccountID).OrderBy(id => id).Max() + 1;
        }

        /// <summary>
        /// Escapes the characters that have special meaning in an LDAP filter value. For example
        /// "a*(b)" becomes "a\2a\28b\29". Null and empty strings are returned unchanged.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            var sb = new StringBuilder();
            foreach (var ch in value)
            {
                switch (ch)
                {
                    case '\\':
                        sb.Append(@"\5c");
                        break;
                    case '*':
                        sb.Append(@"\2a");
                        break;
                    case '(':
                        sb.Append(@"\28");
                        break;
                    case ')':
                        sb.Append(@"\29");
                        break;
                    case '\0':
                        sb.Append(@"\00");
                        break;
                    default:
                        sb.Append(ch);
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads the account code of one OU entry from the configured code attribute, searching
        /// only the entry itself. It returns an empty string when nothing matches or the value
        /// cannot be read.
        /// </summary>
        private string FindCode(System.DirectoryServices.DirectoryEntry directoryEntry, string name)
        {
            var code = string.Empty;

            var dirsearch = new DirectorySearcher(directoryEntry);
            dirsearch.PropertiesToLoad.Add(_adAccountCodeProperty);
            // Provider 1 matches the OU by "name", provider 3 by "ou". Any other provider leaves
            // the searcher's default filter in place.
            if (_adAccessProvider == 1)
                dirsearch.Filter = "(&(objectClass=organizationalUnit)(name=" + EscapeLdapFilterValue(name) + "))";
            else if (_adAccessProvider == 3)
                dirsearch.Filter = "(&(objectClass=organizationalUnit)(ou=" + EscapeLdapFilterValue(name) + "))";
            // Base scope limits the search to the entry passed in, so the filter only confirms
            // that entry is the named OU.
            dirsearch.SearchScope = System.DirectoryServices.SearchScope.Base;

            var searchResults = dirsearch.FindOne();

            if (searchResults == null)
            {
                return code;
            }

            try
            {
                // A byte-array value is read as a 16-byte GUID and stored in its string form. Any
                // other value uses its text form.
                if (searchResults.Properties[_adAccountCodeProperty].Count > 0 && searchResults.Properties[_adAccountCodeProperty][0].GetType().FullName == "System.Byte[]")
                {
                    code = new Guid((Byte[])searchResults.Properties[_adAccountCodeProperty][0]).ToString();
                }
                else if (searchResults.Properties[_adAccountCodeProperty].Count > 0)
                {
                    code = searchResults.Properties[_adAccountCodeProperty][0].ToString();
                }
            }
            catch (Exception ex)
            {
                _traceHelper.Write("Erro ao buscar código da conta: " + ex.Message);
                return string.Empty;
            }

            return code;
        }

        /// <summary>
        /// Finds the code of the first OU named name anywhere under the base DN, requesting only
        /// the code attribute.
        /// </summary>
        private string FindCode(LdapConnection ldapConnection, string name)
        {
            var code = string.Empty;

            var Filter = "(&(objectClass=organizationalUnit)(ou=" + EscapeLdapFilterValue(name) + "))";

            // The search covers the whole subtree, so when two OUs share a name, the code comes
            // from the first entry the server returns.
            SearchRequest searchRequest = new SearchRequest(_adBaseDN, Filter, SearchScope.Subtree, _adAccountCodeProperty);

            SearchResponse searchResponse = (SearchResponse)ldapConnection.SendRequest(searchRequest);

            if (searchResponse.Entries[0] == null)
            {
                return code;
            }
            try
            {
                // The value is read as a GUID string when binary, as text otherwise, and any read
                // error yields an empty code.
                if (searchResponse.Entries[0].Attributes[_adAccountCodeProperty].Count > 0 &&
                    searchResponse.Entries[0].Attributes[_adAccountCodeProperty][0].GetType().FullName ==
                    "System.Byte[]")
                {
                    code = new Guid((Byte[])searchResponse.Entries[0].Attributes[_adAccountCodeProperty][0]).ToString();
                }
                else if (searchResponse.Entries[0].Attributes[_adAccountCodeProperty].Count > 0)
                {
                    code = searchResponse.Entries[0].Attributes[_adAccountCodeProperty][0].ToString();
                }
            }
            catch (Exception ex)
            {
                return string.Empty;
            }

            return code;
        }

        /// <summary>
        /// Pre-increment, so OU accounts are numbered 1, 2, 3 and so on in the order the walks meet
        /// them.
        /// </summary>
        private int GetNewIDCenterCost()
        {
            _pastIDAccount++;
            return _pastIDAccount;
        }

        /// <summary>
        /// Recursively visits the children of an entry. OUs become accounts nested under parentID,
        /// and user objects become users attached to parentID. Each child's errors are logged and
        /// skipped, so one bad entry does not stop the walk.
        /// </summary>
        private bool LocateChildren(ref UserImporterManager userManager, DirectoryEntry selectedEntry, int parentID)
        {
            // Each call pauses 100 ms, so a tree with 50 OUs adds at least five seconds to the
            // walk.
            System.Threading.Thread.Sleep(100);
            foreach (DirectoryEntry entry in selectedEntry.Children)
            {
                // Only organizationalUnit and user children are handled; other schema classes are
                // ignored and not descended into.
                switch (entry.SchemaClassName)
                {

                    case "organizationalUnit":
                        try
                        {
                            int indexCC = -1;
                            // An OU outside the filter produces no account, but its children are
                            // still visited with -1 as their parent. Users deeper in the tree are
                            // then filtered by their own path.
                            if (ValidateObjectPath(entry.Properties["distinguishedName"][0].ToString()))
                            {
                                Account account = new Account();
                                account.AccountID = GetNewIDCenterCost();
                                indexCC = account.AccountID;
                                account.DomainID = 1;
                                // Removes the three-character RDN prefix from the entry name, e.g.
                                // "OU=Sales" becomes "Sales".
                                account.Name = entry.Name.Remove(0, 3);
                                var code = FindCode(entry, account.Name);
                                account.Code = code;
                                account.AccountIdParent = parentID;
                                userManager.AccountsList.Add(account);
                            }
                            // indexCC is the new account's ID when the OU was accepted, or -1
                            // otherwise, and it becomes the parent for the children.
                            LocateChildren(ref userManager, entry, indexCC);
                        }
                        catch (Exception e)
                        {
                            _traceHelper.Write("Erro ao processar OU: " + entry.Path + ". ");
                            Tracer.TraceHelper.WriteInEventVwr(ResourceHelper.GetString("ErrorProcessOU") + " " + entry.Path + ". " + e, System.Diagnostics.EventLogEntryType.Error);
                        }
                        break;

                    case "user":
                        try
                        {
                            if (ValidateObjectPath(entry.Properties["distinguishedName"][0].ToString()))
                            {
                                User user = new User();

                                // Provider 1 reads sAMAccountName; any other provider reads uid. A
                                // missing logon throws and the user is logged and skipped.
                                string customAdLogon = UserImporterSettings.AdAccessProvider == 1 ? "sAMAccountName" : "uid";
                                user.Logon = entry.Properties[customAdLogon][0].ToString();
                                user.DomainID = 1;
                                try
                                {
                                    user.FullName = entry.Properties[UserImporterSettings.AdPropertyFullName][0].ToString();
                                }
                                catch
                                {
                                    _traceHelper.Write($"Erro ao buscar FullName do usuário '{user.Logon}' na propriedade '{UserImporterSettings.AdPropertyFullName}'");
                                    user.FullName = string.Empty;
                                }
                                // The user's account is the OU it sits in, or -1 when that OU was
                                // filtered out or the user is under the root.
                                user.AccountID = parentID;
                                user.Email = (entry.Properties["mail"] != null && entry.Properties["mail"].Count > 0 ? entry.Properties["mail"][0] : string.Empty).ToString();
                                // IDs are 1-based positions in the manager's list at insertion
                                // time, so they run 1 to N across the whole walk.
                                user.ID = userManager.UsersList.Count + 1;

                                userManager.UsersList.Add(user);

                            }
                        }
                        catch (Exception e)
                        {
                            _traceHelper.Write("Erro ao processar User: " + entry.Path + ". ");
                            Tracer.TraceHelper.WriteInEventVwr(ResourceHelper.GetString("ErrorProcessUser") + " " + entry.Path +
                                                       ". " + e, System.Diagnostics.EventLogEntryType.Error);
                        }
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// OpenLDAP recursion. It fetches the direct children of an entry in pages of 1000 and
        /// classifies each child by its objectClass values. OUs become accounts and are descended
        /// into; person-like entries become users attached to parentID.
        /// </summary>
        private void LocateChildrenOpenLDAP(ref UserImporterManager userManager, LdapConnection ldapConnection,
            SearchResultEntry directory, int parentID)
        {
            // The culture is initialized again on every recursive call, before the children are
            // read.
            GlobalizationSettings.InitializeCulture();

            List<SearchResultEntryCollection> colEntryCollection;
            try
            {
                var Filter = "(objectClass=*)";

                // One-level scope returns only direct children, and the recursion below handles
                // deeper levels.
                SearchRequest searchRequest = new SearchRequest(directory.DistinguishedName, Filter, SearchScope.OneLevel, "*");

                PageResultRequestControl pageRequestControl = new PageResultRequestControl(1000);
                searchRequest.Controls.Add(pageRequestControl);

                colEntryCollection = new List<SearchResultEntryCollection>();
                while (true)
                {
                    PageResultResponseControl pageResponseControl = null;
                    SearchResponse response = (SearchResponse)ldapConnection.SendRequest(searchRequest);
                    pageResponseControl = (PageResultResponseControl)response.Controls[0];

                    colEntryCollection.Add(response.Entries);

                    if (pageResponseControl.Cookie.Length == 0)
                    {
                        break;
                    }

                    pageRequestControl.Cookie = pageResponseControl.Cookie;
                }
            }
            catch (Exception e)
            {
                throw;
            }
            foreach (var searchEntries in colEntryCollection)
            {
                foreach (SearchResultEntry entry in searchEntries)
                {
                    // objectClass values are scanned in order, and the first recognized class
                    // decides how the entry is handled. isUser is also set for OUs, so the scan
                    // stops after any handled class.
                    foreach (var objectClass in entry.Attributes["objectClass"])
                    {
                        var isUser = false;
                        // Values are decoded as UTF-8 bytes and lower-cased, so
                        // "organizationalUnit" and "inetOrgPerson" match the cases below.
                        switch (Encoding.UTF8.GetString((byte[])objectClass).ToLower())
                        {

                            case "organizationalunit":
                                try
                                {
                                    Account configurationObject = new Account();
                                    // The account ID stays -1 unless the OU passes the filter, and
                                    // that value is passed to the recursion as the parent of its
                                    // children.
                                    configurationObject.AccountID = -1;
                                    if (ValidateObjectPath(entry.DistinguishedName))
                                    {
                                        configurationObject.AccountID = GetNewIDCenterCost();
                                        configurationObject.DomainID = 1;
                                        configurationObject.Name = entry.Attributes["ou"][0].ToString();

                                        // Without SSL the code is read through a DirectoryEntry
                                        // bound to the OU itself. With SSL it is searched for by
                                        // name under the base DN over the existing connection.
                                        if (!_adUseSsl)
                                        {
                                            configurationObject.Code =
                                                FindCode(new DirectoryEntry($"LDAP://{_adServerAddress}:{_adPort}/{entry.DistinguishedName}", _adUserName, _adPassword, AuthenticationTypes.None),
                                                    configurationObject.Name);
                                        }
                                        else
                                        {
                                            configurationObject.Code = FindCode(ldapConnection, configurationObject.Name);
                                        }

                                        configurationObject.AccountIdParent = parentID;
                                        userManager.AccountsList.Add(configurationObject);

                                    }
                                    // The recursion runs for filtered-out OUs too, so deeper users
                                    // are still reached and checked against their own paths.
                                    LocateChildrenOpenLDAP(ref userManager, ldapConnection, entry, configurationObject.AccountID);
                                }
                                catch (Exception e)
                                {
                                    _traceHelper.Write("Erro ao processar OU: " + entry.DistinguishedName + ". " + e.Message);
                                    Tracer.TraceHelper.WriteInEventVwr(ResourceHelper.GetString("ErrorProcessOU") + " " + entry.DistinguishedName + ". " + e, System.Diagnostics.EventLogEntryType.Error);
                                }
                                isUser = true;
                                break;

                            case "openldapperson":
                            case "person":
                            case "inetorgperson":
                            case "user":
                                {
                                    // Drops the first RDN to get the parent DN. For example
                                    // "uid=a,ou=People,dc=ex,dc=org" gives
                                    // "ou=People,dc=ex,dc=org".
                                    var entryDirectories = entry.DistinguishedName.Split(',');
                                    var subEntryDirectories = new string[entryDirectories.Length - 1];
                                    Array.Copy(entryDirectories, 1, subEntryDirectories, 0, entryDirectories.Length - 1);
                                    var subEntryDir = string.Join(",", subEntryDirectories);

                                    // When _adImportOnlyChildren is set, users whose parent DN
                                    // equals _directoryEntryName are skipped.
                                    if (!_adImportOnlyChildren || subEntryDir != _directoryEntryName)
                                    {
                                        try
                                        {
                                            if (ValidateObjectPath(entry.DistinguishedName))
                                            {
                                                User user = new User();
                                                try
                                                {
                                                    // The logon comes from the configured attribute,
                                                    // falling back to samAccountName and then cn. When
                                                    // all are missing, the error is logged and the user
                                                    // skipped.
                                                    user.Logon = entry.Attributes[_adLogon][0].ToString();
                                                }
                                                catch (Exception ex)
                                                {

                                                    try
                                                    {
                                                        user.Logon = entry.Attributes["samAccountName"][0].ToString();
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        try
                                                        {
                                                            user.Logon = entry.Attributes["cn"][0].ToString();
                                                        }
                                                        catch
                                                        {
                                                            throw new Exception(e.Message + "\nAdLogon:" + _adLogon);
                                                        }
                                                    }
                                                }
                                                user.DomainID = 1;
                                                try
                                                {
                                                    user.FullName = entry.Attributes[_adFullNameProperty][0].ToString();
                                                }
                                                catch (Exception ex)
                                                {
                                                    user.FullName = string.Empty;
                                                    _traceHelper.Write("falha ao buscar nome completo através de propriedade: " + ex.Message);
                                                    if (_adFullNameProperty != null)
                                                    {
                                                        _traceHelper.Write("Nome da propriedade para busca de nome completo: " + _adFullNameProperty);
                                                    }
                                                }
                                                // The user joins the account of its containing OU,
                                                // or -1 at the top or under a filtered-out OU.
                                                user.AccountID = parentID;
                                                user.Email = (entry.Attributes["mail"] != null) ? entry.Attributes["mail"][0].ToString() : "";
                                                try
                                                {
                                                    userManager.UsersList.Add(user);
                                                }
                                                catch (Exception e)
                                                {
                                                    throw new Exception(e.Message + "\nUsersList");

                                                }

                                            }


                                        }
                                        catch (Exception e)
                                        {
                                            _traceHelper.Write("Erro ao processar User: " + entry.DistinguishedName + ". " + e.Message);
                                            Tracer.TraceHelper.WriteInEventVwr(ResourceHelper.GetString("ErrorProcessUser") + " " +
                                                                       entry.DistinguishedName +
                                                                       ". " + e, System.Diagnostics.EventLogEntryType.Error);
                                        }
                                    }

                                    isUser = true;
                                    break;
                                }
                        }
                        if (isUser)
                            break;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Writes one batch file for the manager's current user chunk. The file name flags reflect
        /// this chunk's users and the full account list, and a new timestamp and enterprise key are
        /// set on every call.
        /// </summary>
        private void WriteNuiFile(UserImporterManager mng)
        {

            FileASDInfo info = new FileASDInfo();
            // The generator takes the local IP address and current time, with no compression and
            // TripleDES, along with whether accounts and users are present.
            string fileNameASD = info.Generate(MiscUtils.LocalIPAddress(), DateTime.Now,
                                                   JalvaTec.tormeTro.Common.Metadata.General.CompressionMethod.cmpNone, JalvaTec.tormeTro.Common.Metadata.General.CryptographyMethod.crtTripleDES, (mng.AccountsList.Count > 0), false, (mng.UsersList.Count > 0));
            mng.CreatedDate = DateTime.Now;

            _traceHelper.Write("Total de usuários no arquivo " + fileNameASD + ": " + mng.UsersList.Count);

            var erpk = "";
            switch (Settings.ServerType)
            {
                case ServerSettings.ServerType.Cloud:
                    erpk = ServerSettings.CloudTormetro.EnterpriseKeyCloud;
                    break;
                case ServerSettings.ServerType.Hybrid:
                    erpk = (ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360)
                        ? ServerSettings.HybridTormetro.EnterpriseKey360 : string.Empty;
                    break;
                case ServerSettings.ServerType.Local:
                    erpk = string.Empty;
                    break;
            }
            mng.EnterpriseKey = erpk;
            mng.FileASDName = fileNameASD;
            mng.Folder = _usersFolder;
            // The history behavior comes from the directory setting text. Enum.Parse throws when
            // that text names no AccountsHistoryBehavior value.
            mng.AHB = (AccountsHistoryBehavior)Enum.Parse(typeof(AccountsHistoryBehavior), UserImporterSettings.AdHistoryAccounting);

            mng.WriteFile();
        }

        /// <summary>
        /// Returns the ID of an existing account or creates one. It returns -1 when the name is
        /// empty, even if a code is given.
        /// </summary>
        private int FindAccount(string name, string code, int domainID)
        {
            // With both a name and a code, the match is exact and case-sensitive on both. For
            // example ("Sales","10") and ("Sales","20") become two accounts.
            if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(code))
            {
                Account account = _accounts.Find(a => (a.Name == name && a.Code == code));
                if (account == null)
                {
                    // The counter is incremented before use, so the new account gets the next
                    // number after the last one issued.
                    _accountIdControl += 1;
                    account = new Account();
                    account.Name = name;
                    account.Code = code;
                    account.AccountID = _accountIdControl;
                    account.DomainID = domainID;
                    _accounts.Add(account);
                    return account.AccountID;
                }
                return account.AccountID;
            }
            else if (!string.IsNullOrEmpty(name) && string.IsNullOrEmpty(code))
            {
                // With only a name, the match ignores case under the current culture and ignores
                // the stored code. So "sales" reuses an account created as ("Sales","10").
                Account account = _accounts.Find(a => String.Equals(a.Name, name, StringComparison.CurrentCultureIgnoreCase));
                if (account != null)
                    return account.AccountID;
                else
                {
                    _accountIdControl += 1;
                    account = new Account();
                    account.Name = name;
                    account.Code = code;
                    account.AccountID = _accountIdControl;
                    account.DomainID = domainID;
                    _accounts.Add(account);
                    return account.AccountID;
                }
            }
            return -1;
        }

        /// <summary>
        /// Maps the raw domain through the stored rules, then returns the ID of the matching
        /// lower-cased domain, creating one if it is new. Execute must have loaded the rules first.
        /// </summary>
        private int FindDomain(string domainName)
        {
            var userDomainName =
                IoC.GetInstance()
                    .Get<IUserDomainRulesService>()
                    .GetRuleDomainName(_userDomainRulesOnDB, _userDomainsOnDB, domainName.Trim());

            // Names are stored and compared lower-cased, so "CORP" and "corp" after mapping share
            // one ID.
            var domain = _domains.Find(a => (a.DomainName == userDomainName.ToLower()));
            if (domain != null)
                return domain.DomainID;
            // The new domain takes the current counter value, and the counter then advances. With
            // a start of 1, the first two domains get IDs 1 and 2.
            domain = new Domain { DomainName = userDomainName.ToLower(), DomainID = _domainIdControl };
            _domains.Add(domain);
            _domainIdControl += 1;
            return domain.DomainID;
        }
    }
}
