/*
 * Collects users' physical-access card identifiers and writes them out as credential log files,
 * reading them either from a semicolon-separated CSV file or from an Active Directory or OpenLDAP
 * server. GetCardIDProcess picks the source from the advanced settings. The CSV route first reads
 * column positions from an XML mapper in the work folder and uses the parameterized constructor,
 * while the directory route uses the parameterless one. Execute loads the user domains and domain
 * rules once, fills the shared credential list through ProccesCsvFile or ExecuteFromAD, then
 * splits that list into batches written by LogsManager. Each imported login is prefixed with a
 * domain name resolved through the domain rules service, and each card value must match the shared
 * card pattern.
 */
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Common.Metadata.CredentialsImporter;
using JalvaTec.tormeTro.Common.Metadata.General;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.ServerSettings;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Formatting;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.Credentials.PhysicalAccess
{
    /// <summary>
    /// Implements IProcess. Credentials are only ever added to the instance's list, so a second
    /// Execute on the same instance writes the earlier credentials again along with new ones.
    /// </summary>
    public class CardIDProcess : IProcess
    {
        /// <summary>
        /// Shared by all instances; Execute replaces it with a new helper for the same category on
        /// each run.
        /// </summary>
        private static TraceHelper _traceHelper = new TraceHelper("tormeTroHostImporters");

        private string _physicalAccessFolder;
        private string _filePath;
        private bool _isValidFirstLine;

        /// <summary>
        /// Filled by ProccesCsvFile or ExecuteFromAD and read by Execute when writing the batch
        /// files.
        /// </summary>
        private List<Credential> _credentials;

        /// <summary>
        /// Zero-based positions of each field in a CSV line split on ';'. Logon, domain and card ID
        /// are always read. Full name, email, card type and expiration are skipped when their index
        /// is negative.
        /// </summary>
        private int _logonIndex;
        private int _fullNameIndex;
        private int _emailIndex;
        private int _cardIDIndex;
        private int _cardTypeIndex;
        private int _expirationDateIndex;
        private int _domainIndex;

        private string _logon;
        private string _fullName;
        private string _email;
        private string _cardID;
        private PhysicalAccessType _physicalAccessType;
        /// <summary>
        /// True only when the CSV constructor is used; Execute uses it to choose between
        /// ProccesCsvFile and ExecuteFromAD.
        /// </summary>
        private bool _importFromFile;
        /// <summary>
        /// Used only by the directory path, as the expiration of every credential. The
        /// parameterless constructor never sets it, so those credentials get DateTime.MinValue
        /// through GetValueOrDefault.
        /// </summary>
        private System.Nullable<DateTime> _dateExpirate;

        /// <summary>
        /// A value of 1 marks the written files as synchrony in LogsManager. Both factory paths end
        /// with 0, because the directory constructor leaves the default.
        /// </summary>
        private int _syncType;

        /// <summary>
        /// Selects the OpenLDAP branch of ExecuteFromAD: configured base DN, uid and cn attributes,
        /// and a person or inetOrgPerson filter.
        /// </summary>
        private bool _isOpenLDAP;

        /// <summary>
        /// Builds a CSV-driven process. The file read is UsersCardsImported.csv under
        /// physicalAccessFolder, while output always goes to the importer folder under the work
        /// folder. The factory passes that same folder for both.
        /// </summary>
        public CardIDProcess(string physicalAccessFolder, bool validFirstLine, int logonIndex, int domainIndex, int fullNameIndex, int emailIndex, int cardIDIndex, int cardTypeIndex, int expirationDateIndex, PhysicalAccessType physicalAccessType, DateTime? dateExpirate, int syncType)
        {
            _physicalAccessFolder = Settings.WorkFolder + @"\Importer\PhysicalAccess";
            _importFromFile = true;
            _filePath = physicalAccessFolder + @"\UsersCardsImported.csv";
            _domainIndex = domainIndex;

            _isValidFirstLine = validFirstLine;
            _logonIndex = logonIndex;
            _fullNameIndex = fullNameIndex;
            _emailIndex = emailIndex;
            _cardIDIndex = cardIDIndex;
            _cardTypeIndex = cardTypeIndex;
            _expirationDateIndex = expirationDateIndex;
            _physicalAccessType = physicalAccessType;
            _dateExpirate = dateExpirate;
            _syncType = syncType;

            _credentials = new List<Credential>();
        }

        /// <summary>
        /// Builds a directory-driven process. Culture is initialized first. Attribute names come
        /// from the advanced settings, with null logon, full name and email names replaced by empty
        /// strings. A provider value of 3 sets the OpenLDAP flag.
        /// </summary>
        public CardIDProcess()
        {
            Core.Globalization.GlobalizationSettings.InitializeCulture();

            _credentials = new List<Credential>();
            _physicalAccessFolder = Settings.WorkFolder + @"\Importer\PhysicalAccess";
            _importFromFile = false;
            Logon = AdvancedSettings.PhysicalAccessSettings.AdLoggon ?? "";
            FullName = AdvancedSettings.PhysicalAccessSettings.AdFullName ?? "";
            Email = AdvancedSettings.PhysicalAccessSettings.AdMail ?? "";
            CardID = AdvancedSettings.PhysicalAccessSettings.AdCardID;
            _isOpenLDAP = AdvancedSettings.PhysicalAccessSettings.AdAccessProvider == 3;
        }

        private string Logon
        {
            get { return _logon; }
            set { _logon = value; }
        }
        private string FullName
        {
            get { return _fullName; }
            set { _fullName = value; }
        }
        private string Email
        {
            get { return _email; }
            set { _email = value; }
        }
        private string CardID
        {
            get { return _cardID; }
            set { _cardID = value; }
        }

        /// <summary>
        /// Returns the CSV process when IsFromFile is set, otherwise the directory process.
        /// </summary>
        internal static IProcess GetCardIDProcess()
        {
            if (!AdvancedSettings.PhysicalAccessSettings.IsFromFile)
            {
                return GetCardIDProcessByDomainController();
            }
            else
            {
                return GetCardIDProcessByCSV();
            }
        }

        private static IProcess GetCardIDProcessByDomainController()
        {
            return new CardIDProcess();
        }

        /// <summary>
        /// Reads column positions from CardsIDSyncMapper.xml and builds the CSV process. A missing
        /// mapper throws FileNotFoundException before any parsing. Any failure while reading the
        /// mapper, such as a missing column element or a non-numeric value, is rethrown as
        /// FormatException with the inner message appended.
        /// </summary>
        private static IProcess GetCardIDProcessByCSV()
        {
            int logonIndex =0,
                domainIndex = 0,
                fullNameIndex = 0,
                emailIndex = 0,
                cardIDIndex = 0,
                cardType = 0,
                expirateDate = 0;

            PhysicalAccessType physicalAccess;

            bool fileValidFirstLine = false;
            // Passed on unchanged as DateTime.MinValue, since the CSV path computes the expiration
            // for each line instead.
            DateTime? dateExpirate = new DateTime();

            if (!File.Exists(Settings.WorkFolder + @"\Importer\PhysicalAccess\CardsIDSyncMapper.xml"))
            {
                throw new FileNotFoundException("Arquivo de importação não foi encontrado no diretorio:" + Settings.WorkFolder + @"\Importer\PhysicalAccess\CardsIDSyncMapper.xml");
            }

            try
            {
                //LoadFile
                XElement element = XElement.Load(Settings.WorkFolder + @"\Importer\PhysicalAccess\CardsIDSyncMapper.xml");
                // If ValidFirstLine is absent or can't be parsed as a bool, the first-line skip
                // stays off.
                var validFirstLine = element.Element("ValidFirstLine");
                if (validFirstLine != null)
                    bool.TryParse(validFirstLine.Value, out fileValidFirstLine);

                // Elements().Descendants() searches only elements below the root's children. A
                // match is any element whose serialized markup contains the given text, and the
                // first one in document order wins. First throws when nothing matches, and the
                // catch turns that into a FormatException. Convert.ToInt32 needs an integer
                // string, e.g. "2" for the third column.
                cardType = Convert.ToInt32(element.Elements().Descendants()
                               .Where(x => x.ToString().Contains("CardTypeColumn"))
                               .Select(x => x.Value).First());
                logonIndex = Convert.ToInt32(element.Elements().Descendants()
                              .Where(x => x.ToString().Contains("LogonColumn"))
                              .Select(x => x.Value).First());
                fullNameIndex = Convert.ToInt32(element.Elements().Descendants()
                                .Where(x => x.ToString().Contains("FullColumn"))
                                .Select(x => x.Value).First());
                domainIndex = Convert.ToInt32(element.Elements().Descendants()
                                .Where(x => x.ToString().Contains("DomainCadColumn"))
                                .Select(x => x.Value).First());
                emailIndex = Convert.ToInt32(element.Elements().Descendants()
                                .Where(x => x.ToString().Contains("EmailColumn"))
                                .Select(x => x.Value).First());
                cardIDIndex = Convert.ToInt32(element.Elements().Descendants()
                                .Where(x => x.ToString().Contains("CardIDColumn"))
                                .Select(x => x.Value).First());

                // The value of the CardIDColumn element is also parsed as PhysicalAccessType.
                // Enum.TryParse accepts an enum name or any integer string, so a numeric position
                // such as "4" succeeds. That selects Expirable and then requires an
                // ExpirationDateColumn element. Otherwise Permanent is chosen and the expiration
                // index stays 0.
                var parsed = Enum.TryParse<PhysicalAccessType>(element.Elements().Descendants()
                                                .Where(x => x.ToString().Contains("CardIDColumn"))
                                                .Select(x => x.Value).First(), out physicalAccess);
                if (!parsed)
                {
                    physicalAccess = PhysicalAccessType.Permanent;
                }
                else
                {
                    physicalAccess = PhysicalAccessType.Expirable;
                    expirateDate = Convert.ToInt32(element.Elements().Descendants()
                                   .Where(x => x.ToString().Contains("ExpirationDateColumn"))
                                   .Select(x => x.Value).First());
                }
            }
            catch (Exception ex)
            {
                throw new FormatException("Erro ao ler o arquivo: " + Settings.WorkFolder + @"\Importer\PhysicalAccess\CardsIDSyncMapper.xml" + ex.Message);
            }

            // physicalAccess and dateExpirate are stored, but ProccesCsvFile takes the type and
            // expiration from each line. The sync type is fixed at 0.
            return new CardIDProcess(Settings.WorkFolder + @"\Importer\PhysicalAccess",
                                     fileValidFirstLine,
                                     logonIndex,
                                     domainIndex,
                                     fullNameIndex,
                                     emailIndex,
                                     cardIDIndex,
                                     cardType,
                                     expirateDate,
                                     physicalAccess,
                                     dateExpirate,
                                     0);
        }

        /// <summary>
        /// Runs the import and then writes the results. The domain and rule lists are fetched once
        /// here and passed to every per-line or per-user lookup. A failure in either import path is
        /// traced and rethrown before any file is written, and the CSV path also writes the error
        /// to the event viewer.
        /// </summary>
        public void Execute()
        {
            _traceHelper = new TraceHelper("tormeTroHostImporters");
            _traceHelper.Write("Entrando no metodo Execute() da classe CardIDProcess");
            _traceHelper.Write("Importação por arquivo? " + (_importFromFile ? "Sim" : "Não"));

            var userDomainsFromDb = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>().Create().UserDomains.RetrieveAll().ToList();
            var userDomainRulesFromDb = IoC.GetInstance().Get<IUserDomainRulesService>().RetrieveAll().ToList();

            if (_importFromFile)
            {
                try
                {
                    ProccesCsvFile(userDomainsFromDb, userDomainRulesFromDb);
                }
                catch (Exception ex)
                {
                    _traceHelper.Write("Erro: " + ex.Message);
                    TraceHelper.WriteInEventVwr(ResourceHelper.GetString("ErrorInMetodProcessCSVFile") + " " + ex.Message, EventLogEntryType.Error);
                    throw;
                }
            }
            else
            {
                try
                {
                    ExecuteFromAD(userDomainsFromDb, userDomainRulesFromDb);
                }
                catch (Exception ex)
                {
                    _traceHelper.Write($"Erro ao realizar importação de indentificadores fisicos, descrição: {ex}");
                    throw;
                }
            }

            // Cloud uses the cloud key. Hybrid uses the 360 key only when that option is enabled.
            // Local, and any server type not listed, leave the key empty.
            string enterpriseKey = "";
            switch (Settings.ServerType)
            {
                case ServerType.Cloud:
                    enterpriseKey = CloudTormetro.EnterpriseKeyCloud;
                    break;
                case ServerType.Hybrid:
                    enterpriseKey = HybridTormetro.IsUseEnterpriseKeyFor360 ? HybridTormetro.EnterpriseKey360 : string.Empty;
                    break;
                case ServerType.Local:
                    enterpriseKey = string.Empty;
                    break;
            }

            _traceHelper.Write("total de credenciais: " + _credentials.Count.ToString());

            // Created before writing; CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(_physicalAccessFolder);
            // Batches of at most 1000 credentials, one GZip-compressed, Rijndael-encrypted file
            // per batch. For example, 2500 credentials give files of 1000, 1000 and 500. Each file
            // name is generated from the local IP address and the current time.
            foreach (List<Credential> group in _credentials.Split<Credential>(1000))
            {
                LogsManager logMngr = new LogsManager();
                logMngr.EnterpriseKey = enterpriseKey;
                logMngr.Filename = new FileLogInfo().Generate(MiscUtils.LocalIPAddress(), DateTime.Now, CompressionMethod.cmpGZipStream, CryptographyMethod.crtRijndaelManaged);
                logMngr.Folder = _physicalAccessFolder;
                logMngr.CredentialList = group;
                logMngr.IsSyncPhysicalAccess = true;
                logMngr.IsSynchrony = _syncType == 1;
                logMngr.WriteFile();
                _traceHelper.Write("Arquivo escrito com sucesso: " + logMngr.FullPath);
            }
        }

        /// <summary>
        /// Stores the current local time in PhysicalAccessSettings.LastExecution.
        /// </summary>
        public void SaveLastExecutedScheduling()
        {
            PhysicalAccessSettings.LastExecution = DateTime.Now;
        }


        /// <summary>
        /// Binds to the directory, pages through all person entries, and adds one credential for
        /// each user that has a logon attribute and a non-empty card attribute. An error on a
        /// single user is traced and that user is skipped. Errors in connecting or searching are
        /// traced and rethrown to Execute.
        /// </summary>
        private void ExecuteFromAD(List<UserDomain> userDomainsFromDb, List<UserDomainRule> userDomainRulesFromDb)
        {
            try
            {
                _traceHelper.Write("Entrando no metodo ExecuteFromAD()");

                string filterAd = "";
                NetworkCredential credential = null;

                string baseDn = "";

                // For Active Directory, the base DN and the credential's domain come from the root
                // entry's distinguishedName and dc attributes, and reading index 0 throws if the
                // entry lacks them. OpenLDAP uses the configured BaseDN and a credential with no
                // domain.
                if (!_isOpenLDAP)
                {
                    DirectoryEntry obDirEntry = new DirectoryEntry($"LDAP://{AdvancedSettings.PhysicalAccessSettings.AdDomain}", AdvancedSettings.PhysicalAccessSettings.AdLoggon, AdvancedSettings.PhysicalAccessSettings.AdPassword, AuthenticationTypes.Secure);

                    baseDn = obDirEntry.Properties["distinguishedName"][0].ToString();

                    credential = new NetworkCredential(AdvancedSettings.PhysicalAccessSettings.AdLoggon, AdvancedSettings.PhysicalAccessSettings.AdPassword, obDirEntry.Properties["dc"][0].ToString());

                    filterAd = "(& (objectclass=user)(objectcategory=person))";
                }
                else
                {
                    baseDn = AdvancedSettings.PhysicalAccessSettings.BaseDN;

                    credential = new NetworkCredential(AdvancedSettings.PhysicalAccessSettings.AdLoggon, AdvancedSettings.PhysicalAccessSettings.AdPassword);

                    filterAd = "(|(objectClass=OpenLDAPperson)(objectClass=person)(objectClass=inetOrgPerson))";
                }

                _traceHelper.Write($"Base DN: {baseDn}");

                var serverAdress = AdvancedSettings.PhysicalAccessSettings.AdServerAddress.Equals("localhost", StringComparison.InvariantCultureIgnoreCase) ||
                                AdvancedSettings.PhysicalAccessSettings.AdServerAddress.Equals("127.0.0.1", StringComparison.InvariantCultureIgnoreCase) ? AdvancedSettings.PhysicalAccessSettings.AdDomain :
                                AdvancedSettings.PhysicalAccessSettings.AdServerAddress;

                _traceHelper.Write($"Endereço: {serverAdress}");

                // Basic authentication over LDAP version 3 with a ten-minute timeout. Bind fails
                // here, before any search, on wrong credentials or an unreachable server.
                LdapConnection connection = new LdapConnection(serverAdress);
                connection.AuthType = AuthType.Basic;
                connection.SessionOptions.ProtocolVersion = 3;
                connection.Timeout = TimeSpan.FromMinutes(10);
                connection.Credential = credential;

                connection.Bind();

                _traceHelper.Write("Conexão efetuada com sucesso");

                // Subtree search from the base DN, asking for all user attributes.
                SearchRequest searchRequest = new SearchRequest(baseDn, filterAd, System.DirectoryServices.Protocols.SearchScope.Subtree, new[] { "*" });

                var searchOptions = new SearchOptionsControl(System.DirectoryServices.Protocols.SearchOption.DomainScope);
                searchRequest.Controls.Add(searchOptions);

                // Pages of up to 9000 entries. Each response's cookie is copied into this same
                // control, so the next SendRequest continues after the last page received. An
                // empty cookie marks the final page. The page control is read as the first
                // response control.
                var pageSize = new PageResultRequestControl(9000);
                searchRequest.Controls.Add(pageSize);

                //Get pagination AD
                var pages = new List<SearchResultEntryCollection>();
                while (true)
                {
                    PageResultResponseControl pageResponse = null;
                    SearchResponse response = (SearchResponse)connection.SendRequest(searchRequest);

                    _traceHelper.Write($"Entries encontradas: {response.Entries.Count}");

                    pageResponse = (PageResultResponseControl)response.Controls[0];

                    pages.Add(response.Entries);

                    if (pageResponse.Cookie.Length == 0)
                        break;

                    pageSize.Cookie = pageResponse.Cookie;
                }

                _traceHelper.Write($"Quantidade de paginas encontradas: {pages.Count}");

                // OpenLDAP entries are read through uid and cn, Active Directory entries through
                // sAMAccountName and displayName.
                string logonAttribute = _isOpenLDAP ? "uid" : "sAMAccountName";
                string fullNameAttribute = _isOpenLDAP ? "cn" : "displayName";

                _traceHelper.Write($"Logon attribute: {logonAttribute}");
                _traceHelper.Write($"Full name attribute: {fullNameAttribute}");

                //Get users from AD
                foreach (SearchResultEntryCollection userPage in pages)
                {
                    foreach (SearchResultEntry user in userPage)
                    {
                        try
                        {
                            _traceHelper.Write($"Usuário: {user.DistinguishedName}");
                            _traceHelper.Write($"Possui campo de cartão: {user.Attributes.Contains(AdvancedSettings.PhysicalAccessSettings.AdCardID)}");
                            if (user.Attributes.Contains(AdvancedSettings.PhysicalAccessSettings.AdCardID))
                            {
                                _traceHelper.Write($"Possui valor no campo: {user.Attributes[AdvancedSettings.PhysicalAccessSettings.AdCardID].Count > 0}");
                            }

                            // A user missing the logon attribute, the card attribute or any card
                            // value is skipped without an error or trace of failure.
                            if (user.Attributes.Contains(logonAttribute) && user.Attributes.Contains(AdvancedSettings.PhysicalAccessSettings.AdCardID) && user.Attributes[AdvancedSettings.PhysicalAccessSettings.AdCardID].Count > 0)
                            {
                                // Resolved from the configured domain rather than from the entry,
                                // so every user gets the same prefix; the lookup is repeated for
                                // each user.
                                var domainName = IoC.GetInstance().Get<IUserDomainRulesService>().GetRuleDomainName(userDomainRulesFromDb, userDomainsFromDb, AdvancedSettings.PhysicalAccessSettings.AdDomain);
                                
                                Credential credentialItem = new Credential();
                                // Missing mail or full-name attributes become empty strings.
                                // Unlike in the CSV path, the email is not checked against the
                                // email pattern.
                                credentialItem.UserEmail = user.Attributes["mail"] != null && user.Attributes["mail"].Count > 0 ? user.Attributes["mail"][0].ToString() : string.Empty;
                                credentialItem.UserFullName = user.Attributes[fullNameAttribute] != null && user.Attributes[fullNameAttribute].Count > 0 ? user.Attributes[fullNameAttribute][0].ToString() : string.Empty;

                                try
                                {
                                    // The login is domain\logon, e.g. CORP\jdoe. If reading the
                                    // logon value throws, OpenLDAP falls back to cn. For Active
                                    // Directory the error is rethrown, and the per-user catch
                                    // skips that user.
                                    credentialItem.UserLogin = $@"{domainName}\{user.Attributes[logonAttribute][0]?.ToString()}";
                                }
                                catch
                                {
                                    if (_isOpenLDAP)
                                    {
                                        credentialItem.UserLogin = $@"{domainName}\{user.Attributes["cn"][0]?.ToString()}";
                                    }
                                    else
                                    {
                                        _traceHelper.Write("Erro ao buscar logon do usuário");
                                        throw;
                                    }
                                }
                                

                                // A card that fails the card pattern throws, and the per-user
                                // catch turns that into a trace entry, so the user gets no
                                // credential.
                                if (!IsCardValid(user.Attributes[AdvancedSettings.PhysicalAccessSettings.AdCardID][0].ToString()))
                                {
                                    throw new Exception(string.Format("Cartão: {0} do usuário: {1} é inválido.", user.Attributes[AdvancedSettings.PhysicalAccessSettings.AdCardID][0], user.DistinguishedName));
                                }
                                else
                                {
                                    credentialItem.PhysicalAccess = user.Attributes[AdvancedSettings.PhysicalAccessSettings.AdCardID][0].ToString();
                                }

                                credentialItem.PhysicalAccessExpirationDate = _dateExpirate.GetValueOrDefault();
                                // The parameterless constructor never sets this field, so
                                // directory credentials carry the enum's zero value.
                                credentialItem.PhysicalAccessType = _physicalAccessType;

                                _credentials.Add(credentialItem);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Catching here keeps one bad entry from stopping the scan of the
                            // remaining users and pages.
                            _traceHelper.Write($"Erro na varredura do AD, descrição: {ex}");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _traceHelper.Write($"Erro ao processesar credenciais. Descrição: {ex}");
                throw;
            }
        }

        /// <summary>
        /// Opens the importer wizard. Exceptions are written to the event viewer and not rethrown.
        /// </summary>
        public void ShowDialog()
        {
            try
            {
                FormWizardCardIDImporter wizard = new FormWizardCardIDImporter();
                wizard.ShowDialog();
            }
            catch (Exception ex)
            {
                TraceHelper.WriteInEventVwr(ex.ToString(), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Reads the CSV as code page 28591 (ISO-8859-1) and adds one credential per line. Reading
        /// stops at end of file or at the first empty line, so any lines after a blank one are
        /// ignored. A bad line stops the whole import: the exception is rethrown with the line's
        /// 1-based number, counted from the top of the file.
        /// </summary>
        private void ProccesCsvFile(List<UserDomain> userDomainsFromDb, List<UserDomainRule> userDomainRulesFromDb)
        {
            try
            {
                using (StreamReader data = new StreamReader(_filePath, Encoding.GetEncoding(28591)))
                {
                    var lineCount = 1;
                    string line = data.ReadLine();
                    if (_isValidFirstLine)
                    {
                        line = data.ReadLine();
                        lineCount++;
                    }
                    while (!string.IsNullOrEmpty(line))
                    {
                        try
                        {
                            var credential = GetCredential(line, userDomainsFromDb, userDomainRulesFromDb);
                            if (credential != null)
                            {
                                this._credentials.Add(credential);
                            }
                            line = data.ReadLine();
                            lineCount++;
                        }
                        catch (Exception ex)
                        {
                            data.Dispose();
                            throw new Exception("Falha ao processar arquivo. Erro na linha: " + lineCount + ". " + ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _traceHelper.Write($"Erro no metodo ProcessCsvFile(). Descrição: {ex}");
                throw;
            }
        }

        /// <summary>
        /// Builds one credential from a semicolon-separated line. The line is rejected with an
        /// exception when the logon or domain is invalid or the card fails the card pattern. A
        /// column index beyond the line's last column also throws. An invalid email is cleared
        /// instead of rejecting the line.
        /// </summary>
        private Credential GetCredential(string line, List<UserDomain> userDomainsFromDb, List<UserDomainRule> userDomainRulesFromDb)
        {
            Credential credential = null;
            string[] cols = line.Split(';');

            // string.Split always returns at least one element, so this branch runs for every
            // line.
            if (cols.Length > 0)
            {
                if (!ValidateLogon(cols[this._logonIndex]))
                {
                    throw new Exception("Login inválido!");
                }

                if (string.IsNullOrEmpty(cols[this._domainIndex]))
                {
                    throw new Exception("Domínio inválido");
                }

                // The domain cell is mapped through the domain rules to the name used as the login
                // prefix, e.g. CORP\jdoe.
                var domainName = IoC.GetInstance().Get<IUserDomainRulesService>().GetRuleDomainName(userDomainRulesFromDb, userDomainsFromDb, cols[this._domainIndex]);                
                

                credential = new Credential();
                credential.UserLogin = $@"{domainName}\{cols[this._logonIndex]}";

                if (IsCardValid(cols[this._cardIDIndex]))
                {
                    credential.PhysicalAccess = cols[this._cardIDIndex];
                }
                else
                {
                    throw new Exception("Cartão: " + cols[this._cardIDIndex] + " inválido.");
                }

                // A negative index yields an empty full name or email.
                credential.UserFullName = this._fullNameIndex >= 0 ? cols[this._fullNameIndex] : string.Empty;
                credential.UserEmail = this._emailIndex >= 0 ? cols[this._emailIndex] : string.Empty;

                if (!IsEmailValid(credential.UserEmail))
                {
                    credential.UserEmail = string.Empty;
                }

                if (this._cardTypeIndex >= 0)
                {
                    // The lowercased cell is checked for the localized "permanent" text as a
                    // substring. Any other value, including an empty cell, counts as Expirable.
                    credential.PhysicalAccessType = cols[this._cardTypeIndex].ToLower().Contains(ResourceHelper.GetString("permanent")) ? PhysicalAccessType.Permanent : PhysicalAccessType.Expirable;
                }
                else
                {
                    credential.PhysicalAccessType = PhysicalAccessType.Permanent;
                }

                // The expiration is now plus the cell's number of days, so "30" gives 30 days from
                // now. More than four characters is rejected, which limits it to 9999 days. A
                // value like "-30" passes the length check and gives a past date. Non-numeric text
                // makes Convert.ToInt32 throw. With no column, the expiration is the current time.
                if (this._expirationDateIndex >= 0)
                {
                    if (cols[this._expirationDateIndex].Length > 4)
                    {
                        throw new Exception("O perído de validade informado é inválido.");
                    }

                    int days = Convert.ToInt32(cols[this._expirationDateIndex]);
                    credential.PhysicalAccessExpirationDate = DateTime.Now.AddDays(days);
                }
                else
                {
                    credential.PhysicalAccessExpirationDate = DateTime.Now;
                }
            }

            return credential;
        }

        private bool IsEmailValid(string str)
        {
            return RunRegEx(str, @"^([0-9a-zA-Z]([-.\w]*[0-9a-zA-Z])*@(([0-9a-zA-Z])+([-\w]*[0-9a-zA-Z])*\.)+[a-zA-Z]{2,9})$");
        }

        private bool IsCardValid(string card)
        {
            return RunRegEx(card, RegExPatterns.ValidCard);
        }

        /// <summary>
        /// A new Regex is built on each call, and IsMatch throws ArgumentNullException for a null
        /// source.
        /// </summary>
        private bool RunRegEx(string source, string regexPattern)
        {
            Regex regEx = new Regex(regexPattern);

            return regEx.IsMatch(source);
        }

        /// <summary>
        /// Rejects a logon that contains a character from the forbidden set, or that is empty or
        /// made only of dots and whitespace. For example, "j.doe" passes, while "a*b" and " . "
        /// fail: " . " becomes empty after removing the dot and trimming.
        /// </summary>
        private bool ValidateLogon(string logon)
        {
            // Each character is looked up in the forbidden set by ordinal comparison; a single hit
            // rejects the logon.
            if (logon.Where((char t, int i) => "\\/\"[]:|<>+=;,?*'".LastIndexOf(logon.Substring(i, 1), StringComparison.Ordinal) >= 0).Any())
            {
                return false;
            }
            if (logon.Replace(".", string.Empty).Trim().Length == 0)
            {
                return false;
            }
            return true;
        }
    }
}
