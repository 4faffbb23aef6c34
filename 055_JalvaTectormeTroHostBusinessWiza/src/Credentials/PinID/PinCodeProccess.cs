/*
 * Gathers each user's PIN code, and the secure PIN code when configured, either from a
 * semicolon-separated file or from an LDAP directory search, and writes them as credential files
 * into the work folder's Importer\PINCodes. The two constructors fix the source: the file
 * constructor keeps the column indexes, and the parameterless one reads everything from
 * CodePINImporterSettings. GetCodeProcess picks between them for a scheduled run. Execute loads
 * the user domains and domain rules once and passes them to the reader. The reader fills the
 * shared _credentials list. Execute then writes that list out in groups through LogsManager.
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
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.Credentials.PinID
{
    /// <summary>
    /// Collects the users' PIN codes (and secure PIN codes) from a CSV file or a directory and
    /// writes them to credential import files (.nci) in the work folder's Importer\PINCodes, like
    /// the card ID import writes the physical access cards.
    /// </summary>
    public class PinCodeProccess : IProcess
    {
        /// <summary>
        /// Static, yet Execute replaces it with a new instance at the start of every run.
        /// </summary>
        private static TraceHelper _traceHelper = new TraceHelper("tormeTroHostImporters");

        private readonly string _pinCodesFolder;
        private readonly string _filePath;
        private readonly bool _importFromFile;
        private readonly bool _validFirstLine;
        private readonly int _domainIndex;
        private readonly int _logonIndex;
        private readonly int _pinCodeIndex;
        private readonly int _securePinCodeIndex;
        /// <summary>
        /// Filled by ProccesCsvFile or ExecuteFromAD during Execute, then written out by Execute,
        /// so it grows if Execute is called more than once on the same instance.
        /// </summary>
        private readonly List<Credential> _credentials;

        /// <summary>
        /// Import from a CSV file; columns are zero-based, the secure PIN column -1 when absent.
        /// </summary>
        public PinCodeProccess(string filePath, bool validFirstLine, int domainIndex, int logonIndex, int pinCodeIndex, int securePinCodeIndex)
        {
            _pinCodesFolder = Settings.WorkFolder + @"\Importer\PINCodes";
            _importFromFile = true;
            _filePath = filePath;
            _validFirstLine = validFirstLine;
            _domainIndex = domainIndex;
            _logonIndex = logonIndex;
            _pinCodeIndex = pinCodeIndex;
            _securePinCodeIndex = securePinCodeIndex;
            _credentials = new List<Credential>();
        }

        /// <summary>
        /// Import from the directory of the PIN importer settings.
        /// </summary>
        public PinCodeProccess()
        {
            GlobalizationSettings.InitializeCulture();
            _pinCodesFolder = Settings.WorkFolder + @"\Importer\PINCodes";
            _importFromFile = false;
            // In directory mode HasSecurePin reads the settings rather than this index, so the -1
            // only keeps the field consistent with the file constructor.
            _securePinCodeIndex = -1;
            _credentials = new List<Credential>();
        }

        /// <summary>
        /// The scheduled run: from the first .csv (or .txt) file of the PIN codes folder with the
        /// saved columns, or from the directory; null when the file import has no file.
        /// </summary>
        internal static IProcess GetCodeProcess()
        {
            // The directory import needs no file, so it is returned without checking the folder.
            if (!CodePINImporterSettings.PinIsFromFile)
            {
                return new PinCodeProccess();
            }

            string folder = Settings.WorkFolder + @"\Importer\PINCodes";
            if (!Directory.Exists(folder))
            {
                return null;
            }
            // .csv files are preferred: .txt files are looked at only when no .csv exists, and of
            // the matches only the first one returned is imported.
            string[] files = Directory.GetFiles(folder, "*.csv");
            if (files.Length == 0)
            {
                files = Directory.GetFiles(folder, "*.txt");
                if (files.Length == 0)
                {
                    return null;
                }
            }

            // FirstColumnIsName becomes validFirstLine, which makes ProccesCsvFile skip the first
            // line as a header.
            return new PinCodeProccess(files[0], CodePINImporterSettings.FirstColumnIsName, CodePINImporterSettings.PinDomainColumn,
                CodePINImporterSettings.PinLogonColumn, CodePINImporterSettings.PinCodeColumn, CodePINImporterSettings.SecurityPinCodeColumn);
        }

        private bool HasSecurePin
        {
            // Decides whether the written files are flagged with IsSyncSecurePIN: for a file this
            // depends on a secure PIN column being set, and for the directory on the
            // PinUseSafePinAD setting.
            get { return _importFromFile ? _securePinCodeIndex >= 0 : CodePINImporterSettings.PinUseSafePinAD; }
        }

        public void Execute()
        {
            _traceHelper = new TraceHelper("tormeTroHostImporters");
            _traceHelper.Write("Entrando no metodo Execute() da classe PinCodeProccess");

            // Both lists are read once per run and passed to GetRuleDomainName for every line or
            // entry, so the reader makes no further database queries for them.
            var userDomainsFromDb = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>().Create().UserDomains.RetrieveAll().ToList();
            var userDomainRulesFromDb = IoC.GetInstance().Get<IUserDomainRulesService>().RetrieveAll().ToList();

            if (_importFromFile)
            {
                ProccesCsvFile(userDomainsFromDb, userDomainRulesFromDb);
            }
            else
            {
                ExecuteFromAD(userDomainsFromDb, userDomainRulesFromDb);
            }

            // Cloud uses the cloud enterprise key, and Hybrid uses the 360 key only when
            // IsUseEnterpriseKeyFor360 is set. Every other server type keeps the empty key.
            string enterpriseKey = "";
            switch (Settings.ServerType)
            {
                case ServerType.Cloud:
                    enterpriseKey = CloudTormetro.EnterpriseKeyCloud;
                    break;
                case ServerType.Hybrid:
                    enterpriseKey = HybridTormetro.IsUseEnterpriseKeyFor360 ? HybridTormetro.EnterpriseKey360 : string.Empty;
                    break;
            }

            // The folder may be absent in directory mode, because GetCodeProcess checks it only
            // for file imports.
            if (!Directory.Exists(_pinCodesFolder))
            {
                Directory.CreateDirectory(_pinCodesFolder);
            }

            _traceHelper.Write("total de credenciais: " + _credentials.Count);

            // At most 1000 credentials per file, as the card ID import writes them.
            foreach (List<Credential> group in _credentials.Split(1000))
            {
                LogsManager logMngr = new LogsManager();
                logMngr.EnterpriseKey = enterpriseKey;
                // Each group gets its own file name, generated from the local IP address and the
                // current time.
                logMngr.Filename = new FileLogInfo().Generate(MiscUtils.LocalIPAddress(), DateTime.Now, CompressionMethod.cmpGZipStream, CryptographyMethod.crtRijndaelManaged);
                logMngr.Folder = _pinCodesFolder;
                logMngr.CredentialList = group;
                logMngr.IsSyncPIN = true;
                logMngr.IsSyncSecurePIN = HasSecurePin;
                logMngr.WriteFile();
                _traceHelper.Write("Arquivo escrito com sucesso: " + logMngr.FullPath);
            }
        }

        public void ShowDialog()
        {
            FormWizardPinCodeImporter wizard = new FormWizardPinCodeImporter();
            wizard.ShowDialog();
        }

        public void SaveLastExecutedScheduling()
        {
            CodePINImporterSettings.LastExecution = DateTime.Now;
        }

        private void ProccesCsvFile(List<UserDomain> userDomainsFromDb, List<UserDomainRule> userDomainRulesFromDb)
        {
            using (StreamReader data = new StreamReader(_filePath, Encoding.GetEncoding(28591)))
            {
                int lineCount = 1;
                string line = data.ReadLine();
                if (_validFirstLine)
                {
                    line = data.ReadLine();
                    lineCount++;
                }
                // Reading stops at the first empty line, as in the other file imports.
                while (!string.IsNullOrEmpty(line))
                {
                    try
                    {
                        // A line with fewer columns than a configured index throws an
                        // index-out-of-range error here, which the catch below reports with the
                        // line number.
                        string[] cols = line.Split(';');
                        // The checks run in order: logon, then domain, then PIN. A blank PIN
                        // (whitespace only) is rejected, but a domain of only spaces passes.
                        if (!ValidateLogon(cols[_logonIndex]))
                        {
                            throw new Exception("Login inválido!");
                        }
                        if (string.IsNullOrEmpty(cols[_domainIndex]))
                        {
                            throw new Exception("Domínio inválido");
                        }
                        if (string.IsNullOrWhiteSpace(cols[_pinCodeIndex]))
                        {
                            throw new Exception("Código PIN inválido");
                        }

                        // The domain column is mapped through the domain rules, so the login
                        // written is the rule's domain name followed by a backslash and the logon,
                        // not the raw column text.
                        var domainName = IoC.GetInstance().Get<IUserDomainRulesService>().GetRuleDomainName(userDomainRulesFromDb, userDomainsFromDb, cols[_domainIndex]);
                        Credential credential = new Credential();
                        credential.UserLogin = $@"{domainName}\{cols[_logonIndex]}";
                        credential.CodePin = cols[_pinCodeIndex].Trim();
                        // The secure PIN is copied only when a column was chosen. An empty cell
                        // still yields an empty secure PIN.
                        if (_securePinCodeIndex >= 0)
                        {
                            credential.CodePinSecurity = cols[_securePinCodeIndex].Trim();
                        }
                        _credentials.Add(credential);
                    }
                    catch (Exception ex)
                    {
                        // Any failure aborts the whole file with the line number. Credentials
                        // already collected stay in the list, but Execute never reaches the
                        // writing step.
                        throw new Exception("Falha ao processar arquivo. Erro na linha: " + lineCount + ". " + ex.Message);
                    }
                    line = data.ReadLine();
                    lineCount++;
                }
            }
        }

        /// <summary>
        /// Reads every person of the directory that has the PIN attribute (and the secure PIN
        /// attribute when the settings use it).
        /// </summary>
        private void ExecuteFromAD(List<UserDomain> userDomainsFromDb, List<UserDomainRule> userDomainRulesFromDb)
        {
            // Provider value 3 selects the OpenLDAP branch, which uses a configured base DN, logon
            // attribute uid and a person-class filter.
            bool isOpenLDAP = CodePINImporterSettings.PinAccessProviderAD == 3;
            string pinAttribute = CodePINImporterSettings.PinPhysicalIdentifierAD;
            string securePinAttribute = CodePINImporterSettings.PinSafePhysicalIdentifierAD;
            string baseDn;
            string filter;
            NetworkCredential credential;

            if (!isOpenLDAP)
            {
                // For Active Directory, the base DN and the domain part of the credential are read
                // from the root entry's distinguishedName and dc properties, so binding to the
                // root must succeed first.
                DirectoryEntry root = new DirectoryEntry($"LDAP://{CodePINImporterSettings.PinDomainAD}", CodePINImporterSettings.PinLogonAD, CodePINImporterSettings.PinPassAD, AuthenticationTypes.Secure);
                baseDn = root.Properties["distinguishedName"][0].ToString();
                credential = new NetworkCredential(CodePINImporterSettings.PinLogonAD, CodePINImporterSettings.PinPassAD, root.Properties["dc"][0].ToString());
                filter = "(& (objectclass=user)(objectcategory=person))";
            }
            else
            {
                baseDn = CodePINImporterSettings.PinBaseDN;
                credential = new NetworkCredential(CodePINImporterSettings.PinLogonAD, CodePINImporterSettings.PinPassAD);
                filter = "(|(objectClass=OpenLDAPperson)(objectClass=person)(objectClass=inetOrgPerson))";
            }

            // The server address setting, when filled, overrides the domain as the host to connect
            // to.
            string server = string.IsNullOrEmpty(CodePINImporterSettings.PinServerAddressAD) ? CodePINImporterSettings.PinDomainAD : CodePINImporterSettings.PinServerAddressAD;
            LdapConnection connection = new LdapConnection(server);
            connection.AuthType = AuthType.Basic;
            connection.SessionOptions.ProtocolVersion = 3;
            // Basic authentication with LDAP v3 and a ten-minute timeout are set before Bind,
            // which throws if the credentials are refused.
            connection.Timeout = TimeSpan.FromMinutes(10);
            connection.Credential = credential;
            connection.Bind();

            SearchRequest searchRequest = new SearchRequest(baseDn, filter, System.DirectoryServices.Protocols.SearchScope.Subtree, new[] { "*" });
            // The server is asked for pages of 1000 entries. The same control object is reused,
            // and its cookie is advanced after each page.
            PageResultRequestControl pageSize = new PageResultRequestControl(1000);
            searchRequest.Controls.Add(pageSize);

            string logonAttribute = isOpenLDAP ? "uid" : "sAMAccountName";
            // All directory users get the one domain name derived from the PinDomainAD setting.
            string domainName = IoC.GetInstance().Get<IUserDomainRulesService>().GetRuleDomainName(userDomainRulesFromDb, userDomainsFromDb, CodePINImporterSettings.PinDomainAD);
            while (true)
            {
                SearchResponse response = (SearchResponse)connection.SendRequest(searchRequest);
                foreach (SearchResultEntry user in response.Entries)
                {
                    // Entries with no logon attribute or no PIN value are skipped silently, not
                    // reported.
                    if (user.Attributes[logonAttribute] == null || user.Attributes[pinAttribute] == null || user.Attributes[pinAttribute].Count == 0)
                    {
                        continue;
                    }
                    Credential item = new Credential();
                    item.UserLogin = $@"{domainName}\{user.Attributes[logonAttribute][0]}";
                    item.UserEmail = user.Attributes["mail"] != null && user.Attributes["mail"].Count > 0 ? user.Attributes["mail"][0].ToString() : string.Empty;
                    item.CodePin = user.Attributes[pinAttribute][0].ToString();
                    // A missing secure PIN attribute leaves CodePinSecurity unset rather than
                    // failing the entry.
                    if (HasSecurePin && user.Attributes[securePinAttribute] != null && user.Attributes[securePinAttribute].Count > 0)
                    {
                        item.CodePinSecurity = user.Attributes[securePinAttribute][0].ToString();
                    }
                    _credentials.Add(item);
                }

                // The first response control is taken to be the paging response. An empty cookie
                // means the server has no more pages, which ends the loop.
                PageResultResponseControl pageResponse = (PageResultResponseControl)response.Controls[0];
                if (pageResponse.Cookie.Length == 0)
                {
                    break;
                }
                pageSize.Cookie = pageResponse.Cookie;
            }
        }

        private static bool ValidateLogon(string logon)
        {
            // Any of these characters rejects the logon, for example a logon containing a
            // backslash or a comma.
            if (logon.Any(c => "\\/\"[]:|<>+=;,?*'".IndexOf(c) >= 0))
            {
                return false;
            }
            // The logon is also rejected when it is nothing but dots and spaces, for example "..":
            // removing the dots and trimming leaves length 0.
            return logon.Replace(".", string.Empty).Trim().Length != 0;
        }
    }
}
