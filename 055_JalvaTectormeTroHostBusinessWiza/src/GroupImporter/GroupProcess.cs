/*
 * Collects groups, users and domains and hands them to UserImporterManager, which writes them to
 * files in the work folder. The data comes from a semicolon-separated file, from directory OUs
 * over LDAP or OpenLDAP, or from AD groups. The file constructor reads and parses the file right
 * away into parallel column lists, and Execute then turns those lists into Group, User and Domain
 * objects. The settings constructor loads saved OU paths, the saved group list and the OU filter
 * from binary files, and Execute then runs the OU and AD importers it enables. All importers share
 * _impGroups, _impUsers and _impDomains and number ids with counters held on this object, and
 * Execute always ends with WriteFile.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.Protocols;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using JalvaTec.Core;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Common.Metadata.General;
using JalvaTec.tormeTro.Common.Metadata.UserImporter;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.ServerSettings;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.Business.WizardsImporter.Annotations;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using Group = JalvaTec.tormeTro.Common.Metadata.UserImporter.Group;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.GroupImporter
{
    using Domain = JalvaTec.tormeTro.Common.Metadata.UserImporter.Domain;

    public class GroupProcess : IProcess
    {
        #region

        private readonly string _domain;

        private readonly string _user;

        private readonly string _pass;

        /// <summary>
        /// Together with the user count, WriteFile uses this to choose between batched files with
        /// users and a single groups-only file.
        /// </summary>
        private readonly bool _importUsers;

        #endregion

        #region

        /// <summary>
        /// Shared group list for every importer. For OU import the constructor replaces it with the
        /// saved list, whose GroupName values are the keys looked up in _pathsDictonary.
        /// </summary>
        private readonly List<Group> _impGroups;

        private readonly List<User> _impUsers;

        private readonly List<Domain> _impDomains;

        /// <summary>
        /// _groups, _fullNames and _emails get one entry per parsed row. _logins and _domains get
        /// an entry only when their column index is not -1.
        /// </summary>
        private readonly List<string> _groups;

        private readonly List<string> _logins;

        private readonly List<string> _domains;

        private readonly List<string> _emails;

        private readonly List<string> _fullNames;

        private readonly string _filePath;

        /// <summary>
        /// Raw lines split on '\n' only. It stays null when the file holds nothing but line breaks.
        /// </summary>
        private string[] _fileRows;

        private readonly bool _firstLineName;

        /// <summary>
        /// Zero-based column positions. For login, domain, full name and email, -1 means the column
        /// is absent; the group column is always read.
        /// </summary>
        private readonly int _groupIndex;

        private readonly int _loginIndex;

        private readonly int _domainIndex;

        private readonly int _fullNameIndex;

        private readonly int _emailIndex;

        /// <summary>
        /// Counts only the rows that contain ';', starting at 0, and is used in the parse error
        /// message.
        /// </summary>
        private int _line;

        /// <summary>
        /// Last domain id handed out by GetDomainId. Because it starts at 0, the first domain gets
        /// id 1.
        /// </summary>
        private int _auxDomainID;

        private readonly bool _isFile;

        private readonly TraceHelper _traceHelper = new TraceHelper("GroupsImporterWizard.txt");


        /// <summary>
        /// Maps a group (OU) name to its directory path. AddUser indexes it for every group in
        /// GroupsList.
        /// </summary>
        private Dictionary<string, string> _pathsDictonary;

        private bool _isToImportOUs;

        private bool _istoImportADGroups;

        /// <summary>
        /// When true, AddUser and ImportUsersByLDAP write extra trace lines. ImportUsersByLDAP
        /// overwrites it for each user it reads.
        /// </summary>
        private bool _flag;

        /// <summary>
        /// Last user id handed out by AddUserInUsersList.
        /// </summary>
        private int _userIdAux;
        private bool _isOpenLDAP;
        /// <summary>
        /// Base DN suffix that ContainsOUOpenLDAP cuts off the end of OU paths.
        /// </summary>
        private string _baseDN;

        /// <summary>
        /// When set, AD group import lists every group, and WriteFile puts the full group list in
        /// each file instead of only the groups that users reference.
        /// </summary>
        private bool _isToIncludeEmptyGroups;

        #endregion

        #region

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="filePath">Caminho do arquivo.</param>
        /// <param name="groupIndex">The group index.</param>
        /// <param name="loginIndex">The login index.</param>
        /// <param name="domainIndex">The domain index.</param>
        /// <param name="fullNameIndex">The full name index.</param>
        /// <param name="emailIndex">The email index.</param>
        /// <param name="firstLineName">Quando true significa que a primeira coluna é o nome do grupo.</param>
        /// <param name="importerUsers">if set to <c>true</c> [does importer users].</param>
        /// <param name="isOpenLDAP">if set to <c>true</c> [is open LDAP].</param>
        public GroupProcess(string filePath, int groupIndex, int loginIndex, int domainIndex, int fullNameIndex, int emailIndex, bool firstLineName, bool importerUsers, bool isOpenLDAP)
        {
            JalvaTec.Core.Globalization.GlobalizationSettings.InitializeCulture();
            _filePath = filePath;
            _groupIndex = groupIndex;
            _loginIndex = loginIndex;
            _domainIndex = domainIndex;
            _fullNameIndex = fullNameIndex;
            _emailIndex = emailIndex;
            _firstLineName = firstLineName;
            _groups = new List<string>();
            _logins = new List<string>();
            _domains = new List<string>();
            _emails = new List<string>();
            _fullNames = new List<string>();
            _impGroups = new List<Group>();
            _impUsers = new List<User>();
            _impDomains = new List<Domain>();
            _line = 0;
            _auxDomainID = 0;
            // Makes Execute run FileGroupsImporter. _isToImportOUs and _istoImportADGroups stay
            // false in this constructor, so only the file path runs.
            _isFile = true;
            _importUsers = importerUsers;
            _isOpenLDAP = isOpenLDAP;

            // Parsing happens during construction, so a missing column, a bad login or an empty
            // domain throws here, before Execute is ever called.
            ValidateFile();
        }

        /// <summary>
        /// A call with no arguments binds to this constructor rather than to the one with a default
        /// flag, so every list and setting stays null or default.
        /// </summary>
        public GroupProcess()
        {
            JalvaTec.Core.Globalization.GlobalizationSettings.InitializeCulture();
        }

        /// <summary>
        /// Construtor
        /// </summary>
        public GroupProcess(bool flag = true)
        {
            JalvaTec.Core.Globalization.GlobalizationSettings.InitializeCulture();
            _flag = flag;
            _domain = GroupsImporterSettings.AdDomain;
            _user = GroupsImporterSettings.AdUser;
            _pass = GroupsImporterSettings.AdPass;
            _importUsers = GroupsImporterSettings.AdGroupImportUsers;
            _impGroups = new List<Group>();
            _impUsers = new List<User>();
            _impDomains = new List<Domain>();
            _isToImportOUs = GroupsImporterSettings.IsToImportOUs;
            _istoImportADGroups = GroupsImporterSettings.IsToImportADGroups;
            // A provider setting of 3 sends OU import down the OpenLDAP branch, and any other
            // value uses System.DirectoryServices.
            _isOpenLDAP = GroupsImporterSettings.AdAccessProvider == 3;
            _baseDN = GroupsImporterSettings.AdBaseDN;
            _isToIncludeEmptyGroups = GroupsImporterSettings.IsToIncludeEmptyGroups;
            // OU import needs both files: the saved group list supplies the OUs to scan, and the
            // dictionary supplies each OU's path.
            if (_isToImportOUs)
            {
                _pathsDictonary = ObjectExtension.FromBinaryToObject<Dictionary<string, string>>(Settings.WorkFolder + "\\Importer\\Groups\\PathsDictionary.dat");
                _impGroups = ObjectExtension.FromBinaryToObject<List<Group>>(Settings.WorkFolder + "\\Importer\\Groups\\GruopList.dat");
            }
            if (_istoImportADGroups)
            {
                // Distinguished-path prefixes from this list restrict which AD groups are
                // accepted, as checked in ValidateObjectPath.
                OUCheckedsFilter = ObjectExtension.FromBinaryToObject<List<string>>(Settings.WorkFolder + "\\Importer\\Groups\\ListOUFilter.dat");
                _traceHelper.Write("Filtro de base de pesquisa:");
                foreach (var str in OUCheckedsFilter)
                {
                    _traceHelper.Write(str);
                }
            }
            _isFile = false;
            _userIdAux = 0;
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets the groups list.
        /// </summary>
        /// <value>
        ///     The groups list.
        /// </value>
        public List<Group> GroupsList => _impGroups;

        /// <summary>
        ///     Gets or sets the paths dictonary.
        /// </summary>
        /// <value>
        ///     The paths dictonary.
        /// </value>
        public Dictionary<string, string> PathsDictonary { get { return _pathsDictonary; } set { _pathsDictonary = value; } }

        /// <summary>
        ///     Gets the domains.
        /// </summary>
        /// <value>
        ///     The domains.
        /// </value>
        public List<Domain> Domains => _impDomains;


        /// <summary>
        /// A null or empty list means no filtering in ValidateObjectPath.
        /// </summary>
        public List<string> OUCheckedsFilter { get; internal set; }

        #endregion Properties

        #region

        /// <summary>
        ///     Método para criação dos diretiórios do arquivo gerado, caso eles ainda não existam.
        /// </summary>
        /// <param name="path">Caminho do diretório.</param>
        private void CreateDirectories(string path)
        {
            // Creates each prefix of the path in turn. For example, "C:\W\Importer" checks and
            // creates "C:\", then "C:\W\", then "C:\W\Importer\".
            var pathParts = path.Split("\\".ToCharArray());
            var pathPartial = "";
            foreach (var pathPart in pathParts)
            {
                pathPartial += pathPart + "\\";
                if (!Directory.Exists(pathPartial)) Directory.CreateDirectory(pathPartial);
            }
        }

        /// <summary>
        ///     Executes the specified class import file.
        /// </summary>
        public void Execute()
        {
            // The steps run in a fixed order and add to the same lists, so OU import and AD group
            // import can both run in one call. WriteFile then saves the combined result.
            if (_isFile)
                FileGroupsImporter();
            if (_isToImportOUs)
                AdExecuteOUsImporter();
            if (_istoImportADGroups)
                AdGroupsImporter();

            WriteFile();
        }

        public void ShowDialog()
        {
            var wizard = new GroupImporterWizard();
            wizard.ShowDialog();
            // Disposes the wizard after the modal dialog closes, unless the form has already
            // disposed itself.
            if (!wizard.IsDisposed) wizard.Dispose();
        }

        public void SaveLastExecutedScheduling()
        {
            GroupsImporterSettings.LastExecution = DateTime.Now;
        }

        public void FileGroupsImporter()
        {
            // Domains and domain rules are loaded once and passed to every GetDomainId call, so
            // each row does not query again.
            var userDomainsFromDb = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>().Create().UserDomains.RetrieveAll().ToList();
            var userDomainRulesFromDb = IoC.GetInstance().Get<IUserDomainRulesService>().RetrieveAll().ToList();
            // _groups, _fullNames and _emails get one entry per data row, so index i lines up
            // across them. _domains[i] is read only when a domain column is set.
            for (int i = 0; i < _groups.Count; i++)
            {
                // Groups are matched without regard to case, so "Sales" and "SALES" become one
                // group and keep the spelling that appeared first.
                var grp = GroupsList.Find(g => g.GroupName.ToLower().Equals(_groups[i].ToLower()));

                if (grp == null)
                {
                    grp = new Group();
                    grp.GroupName = _groups[i];
                    // Ids follow the list size, so the third distinct group gets 3. The file
                    // constructor starts with an empty list, so the ids run 1..n.
                    grp.GroupID = GroupsList.Count + 1;
                    // The group's domain comes from the first row that names the group. Later rows
                    // for the same group do not change it.
                    if (_domainIndex != -1)
                        grp.DomainID = GetDomainId(userDomainsFromDb, userDomainRulesFromDb, _domains[i]);

                    GroupsList.Add(grp);
                }


                // Users are built only when both the login and the domain column are set, because
                // _logins and _domains are filled only in that case.
                if (_loginIndex != -1 && _domainIndex != -1)
                {
                    // Looks up the user by logon alone, ignoring case. A user found here only
                    // gains this row's group id once; full name and email from later rows are
                    // ignored.
                    var listIndex = _impUsers.FindIndex(u => u.Logon.ToLower().Equals(_logins[i].ToLower()));

                    if (listIndex == -1)
                    {
                        var usr = new User();
                        usr.Logon = _logins[i];
                        usr.DomainID = GetDomainId(userDomainsFromDb, userDomainRulesFromDb, _domains[i]);
                        if (usr.GroupsList.FindIndex(g => g == grp.GroupID) == -1)
                            usr.GroupsList.Add(grp.GroupID);
                        if (_fullNameIndex != -1) usr.FullName = _fullNames[i];
                        if (_emailIndex != -1) usr.Email = _emails[i];

                        // AddUserInUsersList assigns the next user id, merging groups if a user
                        // with the same logon and domain is already listed.
                        AddUserInUsersList(usr);
                    }
                    else if (_impUsers[listIndex].GroupsList.FindIndex(g => g == grp.GroupID) == -1)
                        _impUsers[listIndex].GroupsList.Add(grp.GroupID);
                }
            }
        }

        /// <summary>
        /// Retorna o idDomain, no caso do arquivo CSV o arquivo é preenchido com o nome do domínio
        /// ao inves de pegar o idDomain foi realizada esta verificação
        /// </summary>
        private int GetDomainId(List<UserDomain> userDomainsFromDb, List<UserDomainRule> userDomainRulesFromDb, string domainName)
        {
            // The name from the file is first mapped through the domain rules, and the mapped name
            // is what gets matched and stored. Example: rows "corp", "sales", "CORP" whose names
            // map to themselves get ids 1, 2, 1.
            var updatedDomainName = IoC.GetInstance().Get<IUserDomainRulesService>().GetRuleDomainName(userDomainRulesFromDb, userDomainsFromDb, domainName);
            var dn = Domains.Find(d => d.DomainName.ToLower().Equals(updatedDomainName.ToLower()));

            if (dn == null)
            {
                _auxDomainID++;
                dn = new Domain();
                dn.DomainName = updatedDomainName;
                dn.DomainID = _auxDomainID;
                Domains.Add(dn);
            }

            return dn.DomainID;
        }

        private static bool ValidateLogon(string logon)
        {
            for (var i = 0; i < logon.Length; i++)
            {
                // Rejects the logon if any character appears in the listed set of characters.
                if ("\\/\"[]:|<>+=;,?*'".LastIndexOf(logon.Substring(i, 1), StringComparison.Ordinal) >= 0) return false;
            }
            // Also rejects an empty logon, or one made only of dots and spaces. For example, ". ."
            // becomes " " after removing the dots and "" after Trim, so it fails.
            return logon.Replace(".", "").Trim().Length != 0;
        }

        private void ValidateFile()
        {
            ReadFile();
            try
            {
                // Rows without ';' are dropped before counting, so blank lines and single-column
                // lines are neither parsed nor counted in _line.
                var rows = _fileRows.Where(row => row.Contains(";"));

                foreach (var row in rows)
                {
                    if (!string.IsNullOrEmpty(row) && _line != _fileRows.Length)
                    {
                        // With the header option on, the first row that contains ';' is skipped as
                        // the header.
                        if (_firstLineName && _line == 0)
                        {
                            _line++;
                            continue;
                        }
                        // The text was split on '\n' only, so CRLF files leave a trailing '\r'
                        // that would otherwise stick to the last field.
                        var fields = row.Replace("\r", "").Split(';');
                        ExtractFields(fields);
                    }
                    _line++;
                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown with the row counter, including an index beyond a short
                // row and the login or domain errors from ExtractFields. The counter counts only
                // rows with ';' and starts at 0.
                throw new Exception("Falha ao estrair dados das colunas do aquirvo na linha " + _line + ". " + ex.Message);
            }
        }


        private void ExtractFields(string[] fields)
        {
            // Reading a column index past the end of a short row throws, and ValidateFile wraps
            // that exception.
            _groups.Add(fields[_groupIndex]);
            if (_loginIndex != -1)
            {
                if (!ValidateLogon(fields[_loginIndex])) throw new Exception("Campo login esta vazio ou contém caracteres inválidos.");
                _logins.Add(fields[_loginIndex]);
            }
            if (_domainIndex != -1)
            {
                if (string.IsNullOrEmpty(fields[_domainIndex])) throw new Exception("Campo domínio esta vazio.");
                _domains.Add(fields[_domainIndex]);
            }
            // Full name and email always add an entry, an empty one when the column is absent or
            // the email is invalid. This keeps them aligned with _groups by row index.
            if (_fullNameIndex != -1)
                _fullNames.Add(fields[_fullNameIndex]);
            else
                _fullNames.Add("");

            // An email that fails IsEmail is stored as an empty string instead of failing the row.
            if (_emailIndex != -1 && IsEmail(fields[_emailIndex]))
                _emails.Add(fields[_emailIndex]);
            else
                _emails.Add("");
        }

        private bool IsEmail(string email)
        {
            // Rejects an apostrophe before the pattern test.
            if (email.IndexOf("'", StringComparison.Ordinal) != -1) return false;
            var re = new Regex(@"^[A-Za-z0-9](([_\.\-]?[a-zA-Z0-9]+)*)@([A-Za-z0-9]+)(([\.\-]?[a-zA-Z0-9]+)*)\.([A-Za-z]{2,})$");
            return re.IsMatch(email);
        }

        private void ReadFile()
        {
            try
            {
                var text = File.ReadAllText(_filePath, Encoding.GetEncoding(28591));
                // A file holding only line breaks leaves _fileRows null.
                if (!string.IsNullOrEmpty(text.Replace("\r", "").Replace("\n", "")))
                {
                    _fileRows = text.Split('\n');
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Falha ao ralizar quebra das linhas do arquivo. " + ex.Message);
            }
        }

        public void AdGroupsImporter()
        {
            _traceHelper.Write("Iniciando processo de importação por AD.");
            // The id-1 domain is added only if no domain with the raw name is already listed. The
            // name that gets stored is the one mapped through the domain rules.
            if (!Domains.Exists(dn => dn.DomainName.Equals(_domain, StringComparison.InvariantCultureIgnoreCase)))
            {
                var dns = new Domain();
                dns.DomainName = IoC.GetInstance().Get<IUserDomainRulesService>().GetRuleDomainName(_domain);
                dns.DomainID = 1;
                Domains.Add(dns);
            }
            // This setting decides whether AD users are kept. WriteFile decides separately, using
            // _importUsers.
            var importerUsers = GroupsImporterSettings.IsToImporterUsers;

            // With empty groups included, every group in the domain that passes the OU filter is
            // listed, whether or not any user belongs to it.
            if (_isToIncludeEmptyGroups)
            {
                _traceHelper.Write("Método: AdGroupsImporter. Mensagem: Iniciando busca por grupos.");
                using (var ouContext = new PrincipalContext(ContextType.Domain, GroupsImporterSettings.AdServerAddress, _domain + @"\" + _user, _pass))
                {
                    // New ids continue after the groups already listed, so with 4 groups present
                    // the first found group gets 5.
                    var id = _impGroups.Count;
                    var groupPs = new GroupPrincipal(ouContext);
                    var groupS = new PrincipalSearcher(groupPs);
                    try
                    {
                        // If enumeration fails partway, the error is logged and the groups added
                        // so far stay in the list.
                        foreach (System.DirectoryServices.AccountManagement.Principal result in groupS.FindAll())
                        {
                            if (ValidateObjectPath(result.DistinguishedName))
                            {
                                id++;
                                var grp = new Group();
                                grp.GroupID = id;
                                grp.GroupName = result.Name;
                                grp.DomainID = 1;
                                GroupsList.Add(grp);
                            }
                        }
                        _traceHelper.Write("Método: AdGroupsImporter. Mensagem: Busca por grupos finalizada com sucesso. Quantidade de grupos selecionados: " + GroupsList.Count);
                    }
                    catch (Exception e)
                    {
                        _traceHelper.Write("Método: AdGroupsImporter. Mensagem: Erro ao buscar grupos do AD. Descrição: " + e.Message);
                    }
                }
            }


            _traceHelper.Write("Iniciando busca por usuários.");
            try
            {
                _traceHelper.Write($"Realizando busca em: WinNT://{GroupsImporterSettings.AdServerAddress} {_domain}\\{_user}");
                // Users are enumerated through the WinNT provider. Group membership for each one
                // comes from LDAP in GetUserGroupMembership.
                using (var entry = new DirectoryEntry("WinNT://" + GroupsImporterSettings.AdServerAddress, _domain + "\\" + _user, _pass, AuthenticationTypes.Secure))
                {
                    try
                    {
                        foreach (DirectoryEntry ob in entry.Children)
                        {
                            try
                            {
                                // Only children with schema class "User" are turned into users,
                                // and all of them get domain id 1.
                                if (ob.SchemaClassName.Equals("User"))
                                {
                                    var usr = new User();
                                    usr.Logon = ob.Properties["Name"].Value.ToString();
                                    usr.FullName = ob.Properties["FullName"].Value != null ? ob.Properties["FullName"].Value.ToString() : string.Empty;
                                    usr.DomainID = 1;
                                    usr.GroupsList.AddRange(GetUserGroupMembership(usr.Logon));
                                    // A user is kept only when user import is on and at least one
                                    // group passed the filter.
                                    if (importerUsers && usr.GroupsList.Count > 0)
                                        AddUserInUsersList(usr);
                                }
                                ob.Dispose();
                            }
                            catch (Exception e)
                            {
                                // A failure on one user is logged and the loop moves on. The outer
                                // handlers log and do not rethrow either, so Execute still reaches
                                // WriteFile.
                                _traceHelper.Write("Erro ao importar usuário específico. Descrição: " + e.Message);
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        _traceHelper.Write("Erro ao buscar por usuários do AD. Descrição: " + exception.Message);
                    }
                }
            }
            catch (Exception exception)
            {
                _traceHelper.Write("Erro ao conectar ao AD: " + exception.Message);
            }
            _traceHelper.Write("Busca por usuários finalizada. Usuários importados: " + _impUsers.Count);
        }

        private bool ValidateObjectPath(string distinguishedName)
        {
            // With no filter, every path is accepted.
            if (OUCheckedsFilter == null || OUCheckedsFilter.Count == 0)
                return true;

            var ouPath = GetObjectPath(distinguishedName);
            _traceHelper.Write("Validando caminho do objeto: " + ouPath);

            foreach (var path in OUCheckedsFilter)
            {
                // The object's path, built by GetObjectPath, must start with a filter entry,
                // ignoring case. For example, the filter "\Br" accepts "\Br\Users\Sales".
                if (ouPath.StartsWith(path, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }
            return false;
        }
        private string GetObjectPath(string distinguishedName)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                int dcIndex = distinguishedName.IndexOf("DC=", StringComparison.InvariantCultureIgnoreCase);
                // Worked example: "CN=Sales,OU=Users,OU=Br,DC=corp,DC=local" is cut before the
                // first "DC=" (the -1 drops the comma) to "CN=Sales,OU=Users,OU=Br". Splitting on
                // '=' and ',' gives [CN,Sales,OU,Users,OU,Br], and reversing gives
                // [Br,OU,Users,OU,Sales,CN]. The even positions are kept, so the result is
                // "\Br\Users\Sales". A name with no "DC=" part is taken whole.
                var vs = distinguishedName.Substring(0, (dcIndex >= 0 ? dcIndex - 1 : distinguishedName.Length)).Split('=', ',').Reverse().ToList();
                for (int i = 0; i < vs.Count; i++)
                {               
                    if (i % 2 == 0)
                        sb.Append("\\").Append(vs[i]);            
                }
                return sb.ToString();
            }
            catch(Exception ex)
            {              
                // Logs the failure before rethrowing it to the caller.
                _traceHelper.Write("Erro ao buscar caminho do objeto: " + ex.Message + "\t" + ex.StackTrace);
                throw ex;
            }
        }

        public void AdExecuteOUsImporter()
        {
            // The domain is added with the raw name here so that it keeps id 1 during import.
            if (!Domains.Exists(dn => dn.DomainName.Equals(_domain, StringComparison.InvariantCultureIgnoreCase)))
            {
                var dns = new Domain();
                dns.DomainName = _domain;
                dns.DomainID = 1;
                Domains.Add(dns);
            }
            if (!_isOpenLDAP)
                ImportUsersByLDAP();
            else
                ImportUsersByOpenLDAP();
            // After import, the first domain's name is mapped through the domain rules. ContainsOU
            // still builds its prefix from the raw _domain.
            if (Domains.Any())
                Domains[0].DomainName = IoC.GetInstance().Get<IUserDomainRulesService>().GetRuleDomainName(Domains[0].DomainName);
        }

        private void ImportUsersByLDAP()
        {
            _traceHelper.Write("Iniciando processo de importação por OU.");
            _traceHelper.Write("Quantidades de OUs selecionadas: " + GroupsList.Count);
            // Each entry in GroupsList is an OU from the saved list. Its GroupID is the group
            // assigned to users found beneath it.
            foreach (var group in GroupsList)
            {
                try
                {
                    _traceHelper.Write("Group Name: " + group.GroupName);

                    // An OU with no saved path is skipped without a trace message.
                    if (_pathsDictonary.ContainsKey(group.GroupName))
                    {
                        _traceHelper.Write("Group Name exist on _pathsDictonary");
                        using (var ou = new DirectoryEntry(_pathsDictonary.First(tuple => group.GroupName == tuple.Key).Value, _user, _pass))
                        {
                            _traceHelper.Write("");
                            // Searches only the direct children of the OU, returning at most 5000
                            // results in pages of 500.
                            var qtuser = new DirectorySearcher(ou)
                            {
                                PropertiesToLoad = { "ObjectClass" },
                                Filter = "(objectClass=person)",
                                SizeLimit = 5000,
                                PageSize = 500,
                                ReferralChasing = ReferralChasingOption.All,
                                SearchScope = System.DirectoryServices.SearchScope.OneLevel
                            }.FindAll();
                            _traceHelper.Write("OU sendo varrida: " + group.GroupName + ". Qauntidade de usuários: " + qtuser.Count);
                            foreach (SearchResult sr in qtuser)
                            {
                                var val = new User();
                                try
                                {
                                    // The person filter can match entries whose schema class is
                                    // not user. Those are logged and skipped.
                                    if (sr.GetDirectoryEntry().SchemaClassName.ToLower() != "user")
                                    {
                                        _traceHelper.Write("Pulando objeto com o nome" + sr.GetDirectoryEntry().Properties["Name"].Value +
                                                           ". do tipo: " + sr.GetDirectoryEntry().SchemaClassName.ToLower());
                                        continue;
                                    }

                                    val.Logon = sr.GetDirectoryEntry().Properties["sAMAccountName"].Value.ToString();
                                    // Traces a single user in detail: the flag is true only when
                                    // the logon equals the fixed literal and is reset for each
                                    // user.
                                    _flag = "12345678" == val.Logon;
                                    if (_flag)
                                    {
                                        _traceHelper.Write("*Usuario: " + val.Logon + " sendo monitorado.");
                                    }
                                    val.FullName = sr.GetDirectoryEntry().Properties["displayName"].Value != null ? sr.GetDirectoryEntry().Properties["displayName"].Value.ToString() : string.Empty;
                                    // Removes every '¬' from the display name.
                                    val.FullName = val.FullName.Replace("¬", "");
                                    if (_flag)
                                    {
                                        _traceHelper.Write("*FullName: " + val.FullName);
                                        _traceHelper.Write("*Caminho da OU:" + ou.Path);
                                    }
                                    val.DomainID = 1;
                                    val.AccountID = -1;
                                    if (_flag)
                                    {
                                        _traceHelper.Write("*Adicionando ao GroupList o ID: " + group.GroupID + ". Nome do Grupo: " + group.GroupName);
                                    }
                                    val.GroupsList.Add(group.GroupID);
                                    // AddUser replaces this user's group list with every listed OU
                                    // whose path lies inside the user's path, so the user also
                                    // gets the OUs that contain this one.
                                    AddUser(val, sr.Path);
                                }
                                catch (Exception exception)
                                {
                                    // Failures for a single user go to the trace file and the
                                    // event log, and the scan continues.
                                    _traceHelper.Write("Erro ao adicionar usuário: " + val.Logon + ". Descrição do erro: " + exception);
                                    TraceHelper.WriteInEventVwr(ResourceHelper.GetString("ErrorAddingUser") + " " + val.Logon + ". " + ResourceHelper.GetString("ErrorDescription") + ": " + exception, EventLogEntryType.Error);
                                }
                            }
                            _traceHelper.Write("Fim da varredura da OU " + group.GroupName + ".");
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Any other failure, such as binding to the OU, stops the whole OU import. The
                    // exception is rethrown with the message text only.
                    throw new Exception("Erro ao buscar usuários do AD, método: ImportUsersByLDAP. Descrição: " + exception.Message);
                }
            }
        }

        private void ImportUsersByOpenLDAP()
        {
            foreach (var group in GroupsList)
            {
                if (_pathsDictonary.ContainsKey(group.GroupName))
                {
                    try
                    {
                        const string Filter = "(|(objectClass=OpenLDAPperson)(objectClass=person))";
                        // Opens a new LDAP v3 connection with a basic bind for each OU that has a
                        // saved path.
                        var connection = new LdapConnection(GroupsImporterSettings.AdServerAddress);
                        connection.SessionOptions.ProtocolVersion = 3;
                        connection.AuthType = AuthType.Basic;
                        connection.Bind(new NetworkCredential(_user, _pass));

                        List<SearchResultEntryCollection> searchResultEntryCollections;
                        try
                        {
                            // Searches only the direct children under the OU's saved path for
                            // OpenLDAP or standard person entries.
                            var searchRequest = new SearchRequest(_pathsDictonary.First(tuple => tuple.Key == group.GroupName).Value, Filter, System.DirectoryServices.Protocols.SearchScope.OneLevel);
                            var pageRequestControl = new PageResultRequestControl(1000);
                            searchRequest.Controls.Add(pageRequestControl);

                            searchResultEntryCollections = new List<SearchResultEntryCollection>();

                            // Paged search: each response's cookie is copied into the request, and
                            // the loop ends when the server returns an empty cookie. Each page's
                            // entries are kept, so all pages are processed afterwards.
                            while (true)
                            {
                                PageResultResponseControl pageResponseControl = null;

                                var response = (SearchResponse)connection.SendRequest(searchRequest);

                                // The paging control is taken as the first control of the
                                // response.
                                pageResponseControl = (PageResultResponseControl)response.Controls[0];

                                searchResultEntryCollections.Add(response.Entries);

                                if (pageResponseControl.Cookie.Length == 0)
                                    break;
                                pageRequestControl.Cookie = pageResponseControl.Cookie;
                            }
                        }
                        catch (Exception)
                        {
                            // Rethrows to the outer handler, which wraps the message with the
                            // method name.
                            throw;
                        }

                        foreach (var entries in searchResultEntryCollections)
                        {
                            foreach (SearchResultEntry item in entries)
                            {
                                var val = new User();
                                try
                                {
                                    try
                                    {
                                        // Uses uid as the logon. When the uid attribute is missing
                                        // the lookup throws, and cn is used instead.
                                        val.Logon = item.Attributes["uid"][0].ToString();
                                    }
                                    catch
                                    {
                                        val.Logon = item.Attributes["cn"][0].ToString();
                                    }
                                    val.FullName = item.Attributes["cn"][0].ToString();
                                    val.DomainID = 1;
                                    val.AccountID = -1;
                                    val.GroupsList.Add(group.GroupID);
                                    // The entry's DN serves as the user's path for
                                    // ContainsOUOpenLDAP, so users found in a parent OU are also
                                    // placed in the OUs that contain it.
                                    AddUser(val, item.DistinguishedName);
                                }
                                catch (Exception exception)
                                {
                                    TraceHelper.WriteInEventVwr(ResourceHelper.GetString("ErrorAddingUser") + " " + val.Logon + ". " + ResourceHelper.GetString("ErrorDescription") + ": " + exception, EventLogEntryType.Error);
                                }
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        throw new Exception("Erro ao buscar usuários do AD, método: ImportUsersByOpenLDAP. Descrição: " + exception.Message);
                    }
                }
            }
        }

        private void AddUser(User user, string pathOfUser)
        {
            try
            {
                if (_flag)
                {
                    _traceHelper.Write("*Entrando no metodo AddUser().");
                    _traceHelper.Write("*Propriedade GroupList antes da lógica de método: " + Array2String(user.GroupsList));
                }

                // Membership is rebuilt from scratch from paths. Any group ids the caller already
                // set are discarded.
                var tempGrupos = new List<int>();

                foreach (var group in GroupsList)
                {
                    // A group with no saved path makes this indexer throw. The catch below logs
                    // it, and the user is not added.
                    var path = _pathsDictonary[group.GroupName];

                    if (!_isOpenLDAP)
                    {
                        if (ContainsOU(pathOfUser, path))
                        { tempGrupos.Add(group.GroupID); }
                    }
                    else
                    {
                        if (ContainsOUOpenLDAP(pathOfUser, path))
                        { tempGrupos.Add(group.GroupID); }
                    }
                }
                user.GroupsList = tempGrupos;

                if (_flag)
                {
                    _traceHelper.Write("*Propriedade GroupList depois da lógica de método: " + Array2String(user.GroupsList));
                }

                // Only users whose group list was rebuilt reach the shared user list.
                AddUserInUsersList(user);
            }
            catch (Exception exception)
            {
                _traceHelper.Write("Erro ao fazer update na lista de grupos do usuário: " + user.FullName + ". Descrição do erro: " + exception);
            }
        }

        private void AddUserInUsersList(User user)
        {
            // Users match on logon, ignoring case and surrounding spaces, and on the same
            // DomainID.
            var usr = _impUsers.Find(u => u.Logon.ToLower().Trim().Equals(user.Logon.ToLower().Trim()) && u.DomainID == user.DomainID);

            if (usr == null)
            {
                // A new user gets the next sequential id.
                _userIdAux++;
                user.ID = _userIdAux;
                _impUsers.Add(user);
            }
            else
            {
                // A repeat user takes the existing id, and its group ids are appended to the
                // existing user's list without a duplicate check.
                user.ID = usr.ID;
                usr.GroupsList.AddRange(user.GroupsList);
            }
        }

        private bool ContainsOU(string pathOfUser, string path)
        {
            var partPath = "ldap://" + _domain + "/";

            if (path.ToLower().IndexOf(partPath, StringComparison.OrdinalIgnoreCase) < 0) return false;

            // The cut uses the prefix length from the start of the string, so the path must begin
            // with the prefix.
            path = path.Substring(partPath.Length);

            return pathOfUser.Contains(path);
        }

        private bool ContainsOUOpenLDAP(string pathOfUser, string path)
        {
            // Cuts the base DN's length off the end. For example, "ou=people,dc=ex,dc=org" with
            // base "dc=ex,dc=org" leaves "ou=people,", which is then looked for in the user's DN.
            path = path.Substring(0, path.Length - _baseDN.Length);

            // A path equal to the base DN leaves nothing to match, so the base itself never counts
            // as containing the user.
            if (string.IsNullOrWhiteSpace(path)) return false;

            return pathOfUser.Contains(path);
        }

        [NotNull]
        private static string Array2String<T>(IEnumerable<T> list)
        {
            // Formats ids as "[1,2,3]" for trace lines.
            return "[" + string.Join(",", list) + "]";
        }

        private static string EscapeLdapFilterValue(string value)
        {
            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(value)) return value;
            var sb = new StringBuilder();
            foreach (var c in value)
            {
                // Backslash, '*', '(', ')' and NUL are escaped as a backslash and two hex digits,
                // so "a*(b)" becomes "a\2a\28b\29". This keeps a name from changing the filter it
                // is placed in.
                switch (c)
                {
                    case '\\': sb.Append("\\5c"); break;
                    case '*': sb.Append("\\2a"); break;
                    case '(': sb.Append("\\28"); break;
                    case ')': sb.Append("\\29"); break;
                    case '\0': sb.Append("\\00"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        private List<int> GetUserGroupMembership(String strUser)
        {
            var newGrupos = new List<int>();

            // New groups are numbered after the groups already listed. GroupsList grows between
            // users, so numbering continues across calls.
            int idCount = _impGroups.Count;//Last Group ID

            try
            {
                _traceHelper.Write("Buscando grupos do usuário:" + strUser);
                var obEntry = new DirectoryEntry("LDAP://" + GroupsImporterSettings.AdServerAddress, _domain + "\\" + _user, _pass);
                // Finds the account by sAMAccountName and loads only memberOf.
                var obSearcher = new DirectorySearcher(obEntry, "(sAMAccountName=" + EscapeLdapFilterValue(strUser) + ")")
                {
                    PropertiesToLoad = { "memberOf" }
                };
                var obResult = obSearcher.FindOne();
                if (obResult != null)
                {
                    var obUserEntry = new DirectoryEntry(obResult.Path, _domain + "\\" + _user, _pass);
                    _traceHelper.Write("Possui grupos:" + (obUserEntry.Properties["memberOf"] != null));
                    if (obUserEntry.Properties["memberOf"] != null)
                    {
                        int groupCount = obUserEntry.Properties["memberOf"].Count;
                        _traceHelper.Write("Quantidade de grupos: " + groupCount);
                        for (int counter = 0; counter < groupCount; counter++)
                        {
                            var obGroupName = (string)obUserEntry.Properties["memberOf"][counter];
                            _traceHelper.Write("Grupo: " + obGroupName);
                            // Groups outside the OU filter are skipped.
                            if (!ValidateObjectPath(obGroupName))
                                continue;
                            _traceHelper.Write("Grupo válido.");
                            // The name is the text between the first '=' and the first ',', both
                            // searched from index 1. For example, "CN=Sales,OU=Br,DC=corp" gives
                            // "Sales".
                            int equalIndex = obGroupName.IndexOf("=", 1);
                            int commaIndex = obGroupName.IndexOf(",", 1);
                            if (-1 != equalIndex)
                            {
                                var groupName = obGroupName.Substring((equalIndex + 1), (commaIndex - equalIndex) - 1);
                                // Names are compared with case, so a group already listed is
                                // reused with its id.
                                var existingGroup = GroupsList.Find(group => group.GroupName == groupName);
                                if (existingGroup == null)
                                {
                                    idCount++;
                                    var grp = new Group();
                                    grp.GroupID = idCount;
                                    grp.GroupName = groupName;
                                    grp.DomainID = 1;
                                    GroupsList.Add(grp);
                                    newGrupos.Add(idCount);
                                }
                                else
                                {
                                    newGrupos.Add(existingGroup.GroupID);
                                }

                                //Caso o importador iniciado busque todos os grupos do grupo, o método RecursiveGroups vai fazer isso.
                                if (GroupsImporterSettings.ImportGroupsFromGroup)
                                {
                                    // idCount is passed by ref so that groups found while walking
                                    // upward keep the same sequence. Their ids are added once.
                                    var gruposC = GetRecursiveGroups(obEntry, ref idCount, groupName);
                                    foreach (var gC in gruposC)
                                        if (!newGrupos.Contains(gC))
                                            newGrupos.Add(gC);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged, and the ids gathered so far are still returned.
                _traceHelper.Write("Erro ao buscar os grupos que o usuario pertence. Descrição: " + ex);
            }


            return newGrupos;
        }

        private List<int> GetRecursiveGroups(DirectoryEntry obEntry, ref int gID, string groupName)
        {
            _traceHelper.Write("Busca de grupos do grupo: " + groupName);
            var newGrupos = new List<int>();

            // Looks the group up by cn, with the name escaped for the filter.
            var name = $"(&(objectclass=group)(cn={EscapeLdapFilterValue(groupName)}))";
            var obSearcher = new DirectorySearcher(obEntry, name)
            {
                PropertiesToLoad = { "memberOf" }
            };

            var obResult = obSearcher.FindOne();
            if (obResult != null)
            {
                var obGroupEntry = new DirectoryEntry(obResult.Path, _domain + "\\" + _user, _pass);
                if (obGroupEntry.Properties["memberOf"] != null && obGroupEntry.Properties["memberOf"].Count > 0)
                {
                    // Each parent group in memberOf passes the same filter and name extraction as
                    // in GetUserGroupMembership, and then the method recurses on that parent.
                    for (var counter = 0; counter < obGroupEntry.Properties["memberOf"].Count; counter++)
                    {
                        var obGroupName = (string)obGroupEntry.Properties["memberOf"][counter];
                        _traceHelper.Write("Encontrado novo Grupo: " + obGroupName);
                        if (!ValidateObjectPath(obGroupName)) continue;
                        _traceHelper.Write("Grupo válido.");
                        int equalIndex = obGroupName.IndexOf("=", 1);
                        int commaIndex = obGroupName.IndexOf(",", 1);
                        if (-1 != equalIndex)
                        {
                            var newGroupName = obGroupName.Substring((equalIndex + 1), (commaIndex - equalIndex) - 1);
                            var existingGroup = GroupsList.Find(group => group.GroupName == newGroupName);
                            if (existingGroup == null)
                            {
                                gID = gID + 1;
                                var grp = new Group();
                                grp.GroupID = gID;
                                grp.GroupName = newGroupName;
                                grp.DomainID = 1;
                                GroupsList.Add(grp);
                                newGrupos.Add(gID);
                            }
                            else
                            {
                                newGrupos.Add(existingGroup.GroupID);
                            }
                            // The recursion collects all ancestor groups. Ids already in the
                            // result are not added again.
                            var gruposC = GetRecursiveGroups(obEntry, ref gID, newGroupName);
                            foreach (var gC in gruposC)
                                if (!newGrupos.Contains(gC))
                                    newGrupos.Add(gC);
                        }
                    }
                }
            }

            return newGrupos;
        }

        /// <summary>
        ///     Writes the file.
        /// </summary>
        public void WriteFile()
        {
            // When users are written, each batch from Split(500) goes to its own file with its own
            // generated name. Otherwise a single file with domains and groups is written.
            if (_importUsers && _impUsers.Count > 0)
            {
                var usersList = _impUsers.Split(500);
                foreach (var users in usersList)
                {
                    var folder = Settings.WorkFolder + "\\Importer\\Groups";
                    if (!Directory.Exists(folder))
                        CreateDirectories(folder);

                    // The file name is built from the local IP address and the current time.
                    var fileName = new FileASDInfo().Generate(MiscUtils.LocalIPAddress(), DateTime.Now,
                        CompressionMethod.cmpGZipStream, CryptographyMethod.crtRijndaelManaged, false, true, _impUsers.Count > 0);

                    var uim = new UserImporterManager();
                    uim.CreatedDate = DateTime.Now;
                    var enterpriseKey = "";
                    // The key depends on the server type. Cloud uses the cloud key, Hybrid uses
                    // the 360 key only when that option is set, and any other type leaves it
                    // empty.
                    switch (Settings.ServerType)
                    {
                        case ServerType.Cloud:
                            enterpriseKey = CloudTormetro.EnterpriseKeyCloud;
                            break;

                        case ServerType.Hybrid:
                            enterpriseKey = HybridTormetro.IsUseEnterpriseKeyFor360
                            ? HybridTormetro.EnterpriseKey360
                            : string.Empty;
                            break;

                        case ServerType.Local:
                            enterpriseKey = string.Empty;
                            break;
                    }

                    // Collects, each once, the groups referenced by this batch's users. Ids with
                    // no matching group are dropped.
                    var groupsUsers = new List<Group>();
                    foreach (var user in users)
                    {
                        foreach (var groupID in user.GroupsList)
                        {
                            if (groupsUsers.Find(group => group.GroupID == groupID) == null)
                            {
                                var group = GroupsList.Find(gr => gr.GroupID == groupID);
                                if (group != null)
                                {
                                    groupsUsers.Add(group);
                                }
                            }
                        }
                    }

                    uim.EnterpriseKey = enterpriseKey;
                    uim.FileASDName = fileName;
                    uim.Folder = folder;
                    // Every batch file carries the full domain list.
                    uim.DomainsList = Domains;
                    // With empty groups included, every file carries the full group list.
                    // Otherwise each file carries only the groups its own users reference.
                    if (_isToIncludeEmptyGroups)
                    {
                        uim.GroupsList = GroupsList;
                    }
                    else
                    {
                        uim.GroupsList = groupsUsers;
                    }
                    uim.UsersList = users;
                    uim.WriteFile();
                    groupsUsers.Clear();
                    groupsUsers = null;
                }
            }
            else
            {
                // No users are written: the file holds only domains and the full group list, and
                // the last Generate argument is false.
                var folder = Settings.WorkFolder + "\\Importer\\Groups";

                if (!Directory.Exists(folder))
                    CreateDirectories(folder);

                var fileName = new FileASDInfo().Generate(MiscUtils.LocalIPAddress(), DateTime.Now,
                    CompressionMethod.cmpGZipStream,
                    CryptographyMethod.crtRijndaelManaged, false, true, false);

                var uim = new UserImporterManager();
                uim.CreatedDate = DateTime.Now;
                var enterpriseKey = "";
                switch (Settings.ServerType)
                {
                    case ServerType.Cloud:
                        enterpriseKey = CloudTormetro.EnterpriseKeyCloud;
                        break;

                    case ServerType.Hybrid:
                        enterpriseKey = HybridTormetro.IsUseEnterpriseKeyFor360
                        ? HybridTormetro.EnterpriseKey360
                        : string.Empty;
                        break;

                    case ServerType.Local:
                        enterpriseKey = string.Empty;
                        break;
                }

                uim.EnterpriseKey = enterpriseKey;
                uim.FileASDName = fileName;
                uim.Folder = folder;
                uim.DomainsList = Domains;
                uim.GroupsList = GroupsList;
                uim.WriteFile();
            }
        }
        internal static IProcess GetGroupProcess()
        {
            IProcess process;

            // Non-file mode builds the process from settings through the flag constructor.
            if (!GroupsImporterSettings.IsFromFile)
            {
                process = new GroupProcess(true);
            }
            else
            {
                // Only the first CSV name returned for the groups folder is used.
                var files = Directory.GetFiles(Settings.WorkFolder + "\\Importer\\Groups", "*.csv");

                if (files.Length == 0)
                {
                    TraceHelper.WriteInEventVwr(ResourceHelper.GetString("ErrorFindingCSVFile"), EventLogEntryType.Information);
                    // With no CSV present, the event is logged and null is returned, so callers
                    // must handle null.
                    return null;
                }
                var firstLineName = GroupsImporterSettings.GroupFirstColumnIsName;
                var groupIndex = GroupsImporterSettings.GroupColumn;
                var loginIndex = GroupsImporterSettings.LoginColumn;
                var domainIndex = GroupsImporterSettings.DomainColumn;
                var fullNameIndex = GroupsImporterSettings.FullNameColumn;
                var emailIndex = GroupsImporterSettings.EmailColumn;
                var importerUsers = GroupsImporterSettings.IsToImporterUsers;
                var isOpenLDAP = GroupsImporterSettings.AdAccessProvider == 3;

                // The constructor parses the file at once, so a malformed CSV throws here rather
                // than in Execute.
                process = new GroupProcess(files[0], groupIndex, loginIndex, domainIndex, fullNameIndex, emailIndex,
                    firstLineName, importerUsers, isOpenLDAP);
            }

            return process;
        }

        #endregion
    }
}
