/*
 * Connects to a directory server through the WinNT or LDAP providers and reads user accounts into
 * UserProperties records. The static GetConection overloads store the connection settings on a new
 * instance and keep it only when GetDirectoryEntry finds a binding that answers a test query. The
 * instance methods then read from that stored DirectoryEntry, and return an empty list, false,
 * null or zero when it is null. GetDirectoryEntry tries one WinNT binding, or a fixed series of
 * LDAP and global catalog bindings, and checks each with CanLogon or CanWinNTLogon. Three further
 * methods query LDAP servers directly by address and fall back to other object classes when the
 * first search finds nothing. User names and logins from callers pass through
 * EscapeLdapFilterValue before they go into search filters.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using JalvaTec.Core.Win32;
namespace JalvaTec.tormeTro.Host.Cache.ActiveDirectoryManager.ActiveDirectory;

public class ActiveDirectoryManager : IActiveDirectory
{
    /// <summary>
    /// Chooses the logon test and the lookup path later methods take: WinNT enumerates children,
    /// and any other value uses a DirectorySearcher.
    /// </summary>
    public DomainProviders Provider { get; protected set; }

    /// <summary>
    /// Used as the host when it is non-empty, as the prefix in "Domain\User" credentials, and as
    /// domainName on results from GetUsersPropertiesInUO.
    /// </summary>
    public string Domain { get; protected set; }

    /// <summary>
    /// Used as the host only when Domain is null or empty.
    /// </summary>
    public string Address { get; protected set; }

    public string User { get; protected set; }

    public string Password { get; protected set; }

    /// <summary>
    /// Stays null when no binding passed its logon test. GetConection then discards the instance,
    /// but every instance method still checks for null.
    /// </summary>
    public DirectoryEntry DirectoryEntry { get; protected set; }

    /// <summary>
    /// Holds the list from the last GetAllUsersProperties call and is replaced on each call.
    /// </summary>
    public List<UserProperties> Users { get; protected set; }

    /// <summary>
    /// Converts a provider name and delegates to the typed overload. Any string that Enum.Parse
    /// rejects gives null, the same result as a failed logon.
    /// </summary>
    public static IActiveDirectory GetConection(string provider, string domain, string iPAddress, string user, string password, AuthenticationTypes authenticationType)
    {
        DomainProviders result;
        try
        {
            // The parse is case-sensitive, so "ldap" throws and returns null. A numeric string
            // such as "7" parses to an undefined value, which no case in GetDirectoryEntry
            // matches, so the result is also null.
            result = (DomainProviders)Enum.Parse(typeof(DomainProviders), provider);
        }
        catch
        {
            return null;
        }

        return GetConection(result, domain, iPAddress, user, password, authenticationType);
    }

    /// <summary>
    /// Conexão com o servidor de domínio; null quando a autenticação falha
    /// </summary>
    public static IActiveDirectory GetConection(DomainProviders provider, string domain, string iPAddress, string user, string password, AuthenticationTypes authenticationType)
    {
        // The settings are stored before the binding attempt. Later calls such as
        // GetUsersPropertiesInUO read Domain, User and Password from here, not from the entry.
        var activeDirectory = new ActiveDirectoryManager
        {
            Provider = provider,
            Domain = domain,
            Address = iPAddress,
            User = user,
            Password = password
        };
        // Only this call contacts the server. It returns the first binding that passed its logon
        // test.
        activeDirectory.DirectoryEntry = activeDirectory.GetDirectoryEntry(provider, domain, iPAddress, user, password, authenticationType);

        // A null result means every binding attempt failed. Callers get no exception and no
        // reason.
        return activeDirectory.DirectoryEntry == null ? null : activeDirectory;
    }

    /// <summary>
    /// Runs the same test GetDirectoryEntry used, so it shows whether the stored entry still
    /// answers now rather than when it was created.
    /// </summary>
    public bool CanLogonInServer()
    {
        if (DirectoryEntry == null)
        {
            return false;
        }

        // Every provider other than WinNT, OpenLDAP included, is tested with an LDAP search.
        return Provider == DomainProviders.WinNT ? CanWinNTLogon(DirectoryEntry) : CanLogon(DirectoryEntry);
    }

    public List<UserProperties> GetAllUsersProperties()
    {
        // Takes the credentials from the properties and the authentication type from the stored
        // entry. GetUsers then opens a new binding of its own rather than reusing DirectoryEntry.
        Users = DirectoryEntry == null ? new List<UserProperties>() : GetUsers(Provider, Domain, User, Password, DirectoryEntry.AuthenticationType);
        return Users;
    }

    /// <summary>
    /// Binds once for each path with Secure authentication and gathers the users of every path in
    /// list order. A null list throws, and an empty list returns an empty result.
    /// </summary>
    public List<UserProperties> GetUsersPropertiesInUO(List<string> pathsList)
    {
        var results = new List<UserProperties>();
        foreach (string path in pathsList)
        {
            using (var organizationUnit = new DirectoryEntry("LDAP://" + path, Domain + "\\" + User, Password, AuthenticationTypes.Secure))
            using (var searcher = new DirectorySearcher(organizationUnit) { Filter = "(&(objectCategory=person)(objectClass=user))" })
            using (SearchResultCollection entries = searcher.FindAll())
            {
                foreach (SearchResult entry in entries)
                {
                    // Expects every matched entry to have name and sAMAccountName, because both
                    // are read at index 0 without a count check. Only mail falls back to an empty
                    // string.
                    results.Add(new UserProperties
                    {
                        name = (string)entry.Properties["name"][0],
                        login = (string)entry.Properties["sAMAccountName"][0],
                        mail = entry.Properties["mail"].Count > 0 ? (string)entry.Properties["mail"][0] : string.Empty,
                        domainName = Domain,
                        organizationUnit = path,
                        fullDN = entry.Path
                    });
                }
            }
        }

        return results;
    }

    public string GetStringValueByPropertie(string propertie, string name)
    {
        object value = GetValueByPropertie(propertie, name);
        // A user or property that is not found becomes an empty string.
        return value == null ? string.Empty : value.ToString();
    }

    public int GetIntValueByPropertie(string propertie, string name)
    {
        object value = GetValueByPropertie(propertie, name);
        // Not found becomes 0. A non-numeric string or a value outside Int32 range makes
        // Convert.ToInt32 throw.
        return value == null ? 0 : Convert.ToInt32(value);
    }

    public DirectoryEntry GetDirectoryEntry()
    {
        // Returns the stored instance itself, so callers share it with this object.
        return DirectoryEntry;
    }

    /// <summary>
    /// Primeiro valor da propriedade do usuário (sAMAccountName no LDAP, nome no WinNT); null quando não há
    /// </summary>
    private object GetValueByPropertie(string propertie, string name)
    {
        if (DirectoryEntry == null)
        {
            return null;
        }

        // WinNT has no search filter, so the children are scanned in order and the first user
        // whose Name matches, ignoring case, wins.
        if (Provider == DomainProviders.WinNT)
        {
            foreach (DirectoryEntry child in DirectoryEntry.Children)
            {
                // SchemaClassName is compared case-sensitively with "user", so other child classes
                // such as groups are skipped.
                if (child.SchemaClassName.Equals("user") && string.Equals(Convert.ToString(child.Properties["Name"].Value), name, StringComparison.OrdinalIgnoreCase))
                {
                    // Returns the raw property value, which is null when the property is absent.
                    return child.Properties[propertie].Value;
                }
            }

            return null;
        }

        // Matches sAMAccountName exactly. The name is escaped, so "a*b" becomes "a\2ab" and is
        // matched literally instead of acting as a wildcard.
        using (var searcher = new DirectorySearcher(DirectoryEntry) { Filter = "(&(objectCategory=person)(objectClass=user)(sAMAccountName=" + EscapeLdapFilterValue(name) + "))" })
        {
            // Loading only the requested attribute keeps each result small.
            searcher.PropertiesToLoad.Add(propertie);
            SearchResult entry = searcher.FindOne();
            // Gives the first value, or null when no user matched or the attribute has no values.
            return entry != null && entry.Properties[propertie].Count > 0 ? entry.Properties[propertie][0] : null;
        }
    }

    /// <summary>
    /// Autenticação em domínio WinNT
    /// </summary>
    public static bool GetWinNTConection(DomainProviders provider, string domain, string user, string password, AuthenticationTypes authenticationType)
    {
        // Realiza a configuração do servidor
        ActiveDirectoryManager activeDirectory = new ActiveDirectoryManager();
        // Busca contexto do diretorio ativo
        DirectoryEntry directoryEntry = activeDirectory.GetDirectoryEntry(provider, domain, string.Empty, user, password, authenticationType);
        // Loga ou indica que o login foi mal-sucedido
        return directoryEntry != null;
    }

    /// <summary>
    /// Builds candidate entries in a fixed order and returns the first one whose logon test passes,
    /// or null when none passes.
    /// </summary>
    private DirectoryEntry GetDirectoryEntry(DomainProviders provider, string domain, string iPAddress, string user, string password, AuthenticationTypes authenticationType)
    {
        DirectoryEntry directoryEntry = null;

        // Domain takes priority. The address is used only when the domain is null or empty.
        string enderecoDomain = domain;
        if (string.IsNullOrEmpty(enderecoDomain))
        {
            enderecoDomain = iPAddress;
        };

        var userCorrect = user;
        // The domain is always prefixed: domain "corp" with user "ana" gives "corp\ana".
        userCorrect = domain + "\\" + userCorrect;

        // Only WinNT and LDAP are handled. OpenLDAP and undefined values skip the switch and
        // return null.
        switch (provider)
        {
            case DomainProviders.WinNT:
                // WinNT is the only case that passes the caller's authentication type on the first
                // attempt.
                directoryEntry = new DirectoryEntry("WinNT://" + enderecoDomain, userCorrect, password, authenticationType);
                if (CanWinNTLogon(directoryEntry))
                {
                    return directoryEntry;
                }

                break;
            // Tries five bindings in order: LDAP with Secure, GC with Secure, GC with the default
            // type, LDAP with the default type, and GC on a DC path with the caller's type.
            // Earlier ones win, so reordering changes which binding is kept.
            case DomainProviders.LDAP:
                //Autenticação Direta
                directoryEntry = new DirectoryEntry("LDAP://" + enderecoDomain, userCorrect, password, AuthenticationTypes.Secure);
                if (CanLogon(directoryEntry))
                {
                    return directoryEntry;
                }

                //Autenticação Server
                directoryEntry = new DirectoryEntry("GC://" + enderecoDomain, userCorrect, password, AuthenticationTypes.Secure);
                if (CanLogon(directoryEntry))
                {
                    return directoryEntry;
                }

                // The three-argument constructor leaves the authentication type at the library
                // default.
                directoryEntry = new DirectoryEntry("GC://" + enderecoDomain, userCorrect, password);
                if (CanLogon(directoryEntry))
                {
                    return directoryEntry;
                }

                //Autenticação Simples
                directoryEntry = new DirectoryEntry("LDAP://" + enderecoDomain, userCorrect, password);
                if (CanLogon(directoryEntry))
                {
                    return directoryEntry;
                }

                directoryEntry = new DirectoryEntry("GC://" + enderecoDomain + "/DC=" + domain, userCorrect, password, authenticationType);
                if (CanLogon(directoryEntry))
                {
                    return directoryEntry;
                }

                break;
        }

        return null;
    }

    /// <summary>
    /// A DirectoryEntry does not contact the server until it is used, so a search is run to force
    /// the bind. Any exception becomes false.
    /// </summary>
    private bool CanLogon(DirectoryEntry dir)
    {
        try
        {
            DirectorySearcher searcher = new DirectorySearcher(dir)
            {
                Filter = "(&(objectCategory=*))"
            };

            // The result is ignored. A search that finds nothing returns null rather than
            // throwing, so it still counts as a successful logon.
            searcher.FindOne();
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Enumerating the children forces the WinNT bind. At least one child gives true, while an
    /// empty container or any exception gives false.
    /// </summary>
    private bool CanWinNTLogon(DirectoryEntry dir)
    {
        var retorno = false;
        try
        {
            foreach (DirectoryEntry entry in dir.Children)
            {
                retorno = true;
                break;
            }
        }
        catch
        {
            return false;
        }

        return retorno;
    }

    /// <summary>
    /// Replaces the five characters with special meaning in LDAP filter values by a backslash and
    /// two hex digits, so "a(b)" becomes "a\28b\29". Null or empty input is returned as is.
    /// </summary>
    private static string EscapeLdapFilterValue(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return value;
        }

        var escaped = new System.Text.StringBuilder();
        foreach (char character in value)
        {
            switch (character)
            {
                case '\\':
                    escaped.Append("\\5c");
                    break;
                case '*':
                    escaped.Append("\\2a");
                    break;
                case '(':
                    escaped.Append("\\28");
                    break;
                case ')':
                    escaped.Append("\\29");
                    break;
                case '\0':
                    escaped.Append("\\00");
                    break;
                default:
                    escaped.Append(character);
                    break;
            }
        }

        return escaped.ToString();
    }

    /// <summary>
    /// Binds over SSL with basic authentication and first searches inetOrgPerson entries in one
    /// unpaged request. If that gives no users, it binds again and searches OpenLDAPperson entries
    /// in pages of 500.
    /// </summary>
    public List<UserProperties> GetUsersOpenLDAPSSL(string domain, string ipadress, string port, bool validateCertificate, string baseDN, string userLogon, string userPassWord, string filterlogin, string userlogin = "")
    {
        var pageSize = 500;
        // A registry value of "1" makes the login come from mail. Any other value, including the
        // "" default, takes it from the filterlogin attribute.
        var typeLogin = Registry.Read(RegistryRoot.LocalMachine, "Software\\JalvaTec\\tormeTro\\Host", "AdSearchUserByEmail", "");
        List<UserProperties> results;
        string filter;

        //Autenticação servidores LDAP OpenSSL
        var credentials = new System.Net.NetworkCredential(userLogon, userPassWord);

        // The address and port are joined as "host:port" to form the server identifier.
        var connection = new LdapConnection(ipadress + ":" + port);
        connection.SessionOptions.ProtocolVersion = 3;
        //Adicionei este campo junto com sua validação para caso seja necessário o acesso a uma ldaps.
        //Este campo verifica o certificado caso tenha algum problema com o certificado a nossa conexão nao funciona.
        connection.SessionOptions.SecureSocketLayer = true;
        if (!validateCertificate)
        {
            connection.SessionOptions.VerifyServerCertificate = (connection, certificate) => true;
        }

        connection.AuthType = AuthType.Basic;
        connection.Credential = credentials;
        // 100 seconds applies only to this first connection. The fallback connection sets no
        // timeout.
        connection.Timeout = TimeSpan.FromSeconds(100);

        // The bind is outside any try block, so a bad password or an unreachable server throws to
        // the caller instead of returning an empty list.
        connection.Bind();

        results = new List<UserProperties>();

        filter = "";
        try
        {
            // An empty login lists every entry. Otherwise the filter is an equality test:
            // filterlogin "uid" and login "ana" give "(&(objectClass=inetOrgPerson)(uid=ana))".
            if (userlogin == "")
            {
                filter = "(objectClass=inetOrgPerson)";
            }
            else
            {
                filter = "(&(objectClass=inetOrgPerson)(" + filterlogin + "=" + EscapeLdapFilterValue(userlogin) + "))";
            }


            SearchRequest request = new SearchRequest(baseDN, filter, System.DirectoryServices.Protocols.SearchScope.Subtree);
            results = new List<UserProperties>();

            // A single request with no paging control, so the server's size limit caps how many
            // entries come back.
            foreach (SearchResultEntry entry in ((SearchResponse)connection.SendRequest(request)).Entries)
            {
                var tmpUser = new UserProperties();
                tmpUser.fullDN = entry.DistinguishedName;
                // With the mail setting, an entry without mail keeps a null login but is still
                // added.
                if (typeLogin == "1")
                {
                    if (entry.Attributes["mail"] != null)
                    {
                        tmpUser.login = entry.Attributes["mail"][0].ToString();
                    }
                }
                else
                {
                    // An entry without the filterlogin attribute throws here and ends the loop. If
                    // users were already added, the count is non-zero and the fallback below is
                    // skipped.
                    tmpUser.login = entry.Attributes[filterlogin][0].ToString();
                }
                tmpUser.domainName = domain;
                if (entry.Attributes["mail"] != null)
                {
                    tmpUser.mail = (entry.Attributes["mail"][0] ?? string.Empty).ToString();
                }

                results.Add(tmpUser);
            }
        }
        catch
        {
        }
        try
        {
            // The fallback runs only when the first search produced no users, whether it found
            // none or failed on the first entry.
            if (results.Count == 0)
            {
                //Autenticação servidores LDAP OpenSSL
                credentials = new System.Net.NetworkCredential(userLogon, userPassWord);

                connection = new LdapConnection(ipadress + ":" + port);
                connection.SessionOptions.ProtocolVersion = 3;
                //Adicionei este campo junto com sua validação para caso seja necessário o acesso a uma ldaps.
                //Este campo verifica o certificado caso tenha algum problema com o certificado a nossa conexão nao funciona.
                connection.SessionOptions.SecureSocketLayer = true;
                if (!validateCertificate)
                {
                    connection.SessionOptions.VerifyServerCertificate = (connection, certificate) => true;
                }

                connection.AuthType = AuthType.Basic;
                connection.Credential = credentials;

                connection.Bind();

                if (userlogin == "")
                {
                    filter = "(objectClass=OpenLDAPperson)";
                }
                else
                {
                    filter = "(&(objectClass=OpenLDAPperson)(" + filterlogin + "=" + EscapeLdapFilterValue(userlogin) + "))";
                }


                SearchRequest request = new SearchRequest(baseDN, filter, System.DirectoryServices.Protocols.SearchScope.Subtree);

                // Adds paging so results beyond the server limit arrive in pages of 500.
                SearchOptionsControl searchOptions = new SearchOptionsControl(SearchOption.DomainScope);
                PageResultRequestControl pageRequest = new PageResultRequestControl(pageSize);
                request.Controls.Add(searchOptions);
                request.Controls.Add(pageRequest);

                while (true)
                {
                    SearchResponse response = (SearchResponse)connection.SendRequest(request);

                    // Assumes the first response control is the paged-results response.
                    PageResultResponseControl pageResponse = (PageResultResponseControl)response.Controls[0];

                    foreach (SearchResultEntry entry in response.Entries)
                    {
                        var tmpUser = new UserProperties();
                        tmpUser.fullDN = entry.DistinguishedName;
                        if (typeLogin == "1")
                        {
                            if (entry.Attributes["mail"] != null)
                            {
                                tmpUser.login = entry.Attributes["mail"][0].ToString();
                            }
                        }
                        else
                        {
                            tmpUser.login = entry.Attributes[filterlogin][0].ToString();
                        }
                        tmpUser.domainName = domain;
                        if (entry.Attributes["mail"] != null)
                        {
                            tmpUser.mail = (entry.Attributes["mail"][0] ?? string.Empty).ToString();
                        }

                        results.Add(tmpUser);
                    }

                    // An empty cookie marks the last page. Otherwise the cookie is sent back to
                    // request the next page.
                    if (pageResponse.Cookie.Length == 0)
                        break;
                    pageRequest.Cookie = pageResponse.Cookie;
                }
            }
        }
        catch
        {
        }

        // After the first bind, any later failure is caught, so the list may be empty or hold only
        // the users read before the error.
        return results;
    }

    /// <summary>
    /// Método de obtenção de users no diretório ativo com busca paginada
    /// </summary>
    public List<UserProperties> GetUsersPages(string domain, string ipadress, string port, bool validateCertificate, string baseDN, string userLogon, string userPassWord, string filterlogin, string userlogin = "")
    {
        // Uses a DirectoryEntry on the domain to find the base DN and DC name, binds an
        // LdapConnection to the given address, and collects all pages before mapping the entries
        // to users.
        var results = new List<UserProperties>();
        // Only read for distinguishedName and dc. The first property access performs the bind.
        using (DirectoryEntry entry = new DirectoryEntry("LDAP://" + domain, userLogon, userPassWord))
        {
            using (var connection = new LdapConnection(ipadress + ":" + port))
            {
                connection.AuthType = AuthType.Basic;
                connection.SessionOptions.ProtocolVersion = 3;
                // Ten minutes gives room for the large pages requested below.
                connection.Timeout = TimeSpan.FromMinutes(10);

                //Entrar na arvore saindo do basedn
                var filter = string.Empty;
                if (userlogin == "")
                {
                    filter = "(&(objectCategory=person)(objectClass=user))";
                }
                else
                {
                    // The trailing * is added after escaping, so it stays a wildcard: "ana"
                    // matches "ana" and "anabel".
                    filter = "(&(objectCategory=person)(objectClass=user)(sAMAccountName=" + EscapeLdapFilterValue(userlogin) + "*))";
                }

                try
                {
                    // Replaces the caller's baseDN when the lookup succeeds. The parameter is kept
                    // only if this throws.
                    baseDN = entry.Properties["distinguishedName"][0].ToString();
                    // Uses the entry's dc value as the credential domain.
                    connection.Credential = new System.Net.NetworkCredential(userLogon, userPassWord, entry.Properties["dc"][0].ToString());
                    connection.Bind();
                }
                catch
                {
                    // If the lookup or first bind fails, it binds again with the domain string as
                    // the credential domain. A failure here propagates.
                    connection.Credential = new System.Net.NetworkCredential(userLogon, userPassWord, domain);
                    connection.Bind();
                }


                // "*" asks for all user attributes of each entry.
                SearchRequest request = new SearchRequest(baseDN, filter, System.DirectoryServices.Protocols.SearchScope.Subtree, new string[] { "*" });

                // Ativa o controle de página para buscas com muitos resultados ou perde desempenho
                SearchOptionsControl searchOptions = new SearchOptionsControl(SearchOption.DomainScope);
                // The page size is 9000, but a server with a lower limit returns smaller pages and
                // the loop still follows its cookies.
                PageResultRequestControl pageRequest = new PageResultRequestControl(9000);
                request.Controls.Add(searchOptions);
                request.Controls.Add(pageRequest);
                List<SearchResultEntryCollection> entries = new List<SearchResultEntryCollection>();

                while (true)
                {
                    PageResultResponseControl pageResponse = null;
                    SearchResponse response = (SearchResponse)connection.SendRequest(request);

                    pageResponse = (PageResultResponseControl)response.Controls[0];

                    // Each page's collection is kept, and the mapping below runs only after the
                    // last page arrives.
                    entries.Add(response.Entries);
                    if (pageResponse.Cookie.Length == 0)
                    {
                        break;
                    }
                    pageRequest.Cookie = pageResponse.Cookie;
                }

                foreach (SearchResultEntryCollection entrie in entries)
                {
                    foreach (SearchResultEntry resultEntry in entrie)
                    {
                        // A missing attribute makes its Count access throw. The catch skips that
                        // entry and keeps the rest.
                        try
                        {
                            var result = new UserProperties();
                            if (resultEntry.Attributes["name"].Count > 0)
                            {
                                result.name = (string)resultEntry.Attributes["name"][0];
                            }
                            if (resultEntry.Attributes["sAMAccountName"].Count > 0)
                            {
                                result.login = (string)resultEntry.Attributes["sAMAccountName"][0];
                            }
                            if (resultEntry.Attributes["mail"] != null && resultEntry.Attributes["mail"].Count > 0)
                            {
                                result.mail = (string)resultEntry.Attributes["mail"][0];
                            }
                            else
                            {
                                result.mail = string.Empty;
                            }
                            result.domainName = domain;
                            // organizationUnit is set to the domain, not to the entry's container.
                            result.organizationUnit = domain;
                            results.Add(result);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        return results;
    }

    /// <summary>
    /// Método de obtenção de users no Open Ldap
    /// </summary>
    public List<UserProperties> GetUsersOpenLDAP(string domain, string ipadress, string baseDN, string userLogon, string userPassWord, string filterlogin, string userlogin = "")
    {
        // Runs up to three searches over the same binding, each only when the previous ones found
        // no users: person, then OpenLDAPperson, then entries marked active and normal. Any
        // exception returns what was gathered so far.
        var results = new List<UserProperties>();

        try
        {
            // AuthenticationTypes.None means a simple bind, and the path scopes the search to
            // baseDN on the given host.
            using (DirectoryEntry entry = new DirectoryEntry("LDAP://" + ipadress + "/" + baseDN, userLogon, userPassWord, AuthenticationTypes.None))
            {
                DirectorySearcher searcher = new DirectorySearcher(entry);

                if (userlogin == "")
                {
                    searcher.Filter = "(objectClass=person)";
                }
                else
                {
                    searcher.Filter = "(&(objectClass=person)(" + filterlogin + "=" + EscapeLdapFilterValue(userlogin) + "))";
                }

                using (SearchResultCollection results2 = searcher.FindAll())
                {
                    foreach (SearchResult item in results2)
                    {
                        // The per-item try in this first search skips entries that lack
                        // filterlogin or adspath. The two fallbacks have no such guard, so one bad
                        // entry there ends the method.
                        try
                        {
                            var userResults = new UserProperties();
                            userResults.login = (string)item.Properties[filterlogin][0];

                            string pathname = (string)item.Properties["adspath"][0];
                            userResults.fullDN = pathname.Replace("LDAP://" + ipadress + "/", "");
                            if (item.Properties["mail"].Count > 0)
                            {
                                userResults.mail = (string)item.Properties["mail"][0];
                            }
                            else
                            {
                                userResults.mail = string.Empty;
                            }

                            userResults.domainName = domain;
                            userResults.name = "";
                            userResults.organizationUnit = domain; ;

                            results.Add(userResults);
                        }
                        catch
                        {
                        }
                    }
                }

                // Searches again with a new searcher on the same entry, now for OpenLDAPperson
                // entries.
                if (results.Count == 0)
                {
                    //Refazer pesquisa pasta local

                    searcher = new DirectorySearcher(entry);

                    searcher.Filter = "(objectClass=OpenLDAPperson)";

                    if (userlogin == "")
                    {
                        searcher.Filter = "(objectClass=OpenLDAPperson)";
                    }
                    else
                    {
                        searcher.Filter = "(&(objectClass=OpenLDAPperson)(" + filterlogin + "=" + EscapeLdapFilterValue(userlogin) + "))";
                    }

                    using (SearchResultCollection results2 = searcher.FindAll())
                    {
                        foreach (SearchResult item in results2)
                        {
                            var userResults = new UserProperties();
                            userResults.login = (string)item.Properties[filterlogin][0];

                            string pathname = (string)item.Properties["adspath"][0];
                            userResults.fullDN = pathname.Replace("LDAP://" + ipadress + "/", "");
                            if (item.Properties["mail"].Count > 0)
                            {
                                userResults.mail = (string)item.Properties["mail"][0];
                            }
                            else
                            {
                                userResults.mail = string.Empty;
                            }

                            userResults.domainName = domain;
                            userResults.name = "";
                            userResults.organizationUnit = domain; ;

                            results.Add(userResults);
                        }
                    }
                }

                // Last fallback: selects entries whose statusUsuario is "ativo" and tipoUsuario is
                // "normal", whatever their object class.
                if (results.Count == 0)
                {
                    //Refazer pesquisa pasta local

                    searcher = new DirectorySearcher(entry);

                    searcher.Filter = "(&(statusUsuario=ativo)(tipoUsuario=normal))";

                    if (userlogin == "")
                    {
                        searcher.Filter = "(&(statusUsuario=ativo)(tipoUsuario=normal))";
                    }
                    else
                    {
                        searcher.Filter = "(&(statusUsuario=ativo)(tipoUsuario=normal)(" + filterlogin + "=" + EscapeLdapFilterValue(userlogin) + "))";
                    }

                    using (SearchResultCollection results2 = searcher.FindAll())
                    {
                        foreach (SearchResult item in results2)
                        {
                            var userResults = new UserProperties();
                            userResults.login = (string)item.Properties[filterlogin][0];

                            string pathname = (string)item.Properties["adspath"][0];
                            userResults.fullDN = pathname.Replace("LDAP://" + ipadress + "/", "");
                            if (item.Properties["mail"].Count > 0)
                            {
                                userResults.mail = (string)item.Properties["mail"][0];
                            }
                            else
                            {
                                userResults.mail = string.Empty;
                            }

                            userResults.domainName = domain;
                            userResults.name = "";
                            userResults.organizationUnit = domain; ;

                            results.Add(userResults);
                        }
                    }
                }
            }
        }
        catch
        {
            // Returns the partial list instead of throwing, so an error looks the same as an empty
            // directory.
            return results;
        }

        return results;
    }

    /// <summary>
    /// Opens its own binding through a new instance, then either searches LDAP for person/user
    /// entries or enumerates WinNT children. If no binding succeeds, the list is empty.
    /// </summary>
    public List<UserProperties> GetUsers(DomainProviders provider, string _aDomain, string _aUser, string _aPassword, AuthenticationTypes type, string userlogin = "")
    {
        var activeDirectory = new ActiveDirectoryManager();
        var results = new List<UserProperties>();
        // No address is passed, so the domain name must also work as the host.
        var directoryEntry = activeDirectory.GetDirectoryEntry(provider, _aDomain, string.Empty, _aUser, _aPassword, type);
        if (directoryEntry != null)
        {
            if (provider == DomainProviders.LDAP)
            {
                DirectorySearcher searcher = new DirectorySearcher(directoryEntry);
                if (userlogin == "")
                {
                    searcher.Filter = "(&(objectCategory=person)(objectClass=user))";
                }
                else
                {
                    // Matches sAMAccountName exactly, with the login escaped.
                    searcher.Filter = "(&(objectCategory=person)(objectClass=user)(sAMAccountName=" + EscapeLdapFilterValue(userlogin) + "))";
                }

                using (SearchResultCollection entries = searcher.FindAll())
                {
                    foreach (SearchResult entry in entries)
                    {
                        var result = new UserProperties();
                        // name and sAMAccountName are read without a count check, so an entry
                        // missing either one throws out of the method.
                        result.name = (string)entry.Properties["name"][0];
                        result.login = (string)entry.Properties["sAMAccountName"][0];
                        if (entry.Properties["mail"].Count > 0)
                        {
                            result.mail = (string)entry.Properties["mail"][0];
                        }
                        else
                        {
                            result.mail = string.Empty;
                        }
                        result.domainName = _aDomain;
                        result.organizationUnit = _aDomain;
                        results.Add(result);
                    }
                }
            }
            else if (directoryEntry != null)
            {
                foreach (DirectoryEntry child in directoryEntry.Children)
                {
                    // Skips children that are not users and users without a Name.
                    if (child.SchemaClassName.Equals("user") && child.Properties["Name"].Value != null)
                    {
                        var resultOrganizationUnit = new UserProperties();
                        resultOrganizationUnit.login = child.Properties["Name"].Value.ToString();
                        resultOrganizationUnit.name = (child.Properties["FullName"].Value != null) ? child.Properties["FullName"].Value.ToString() : string.Empty;
                        // The domain name comes from the parent container's Name rather than the
                        // _aDomain argument.
                        resultOrganizationUnit.domainName = child.Parent.Properties["Name"].Value.ToString();
                        resultOrganizationUnit.organizationUnit = resultOrganizationUnit.domainName;
                        resultOrganizationUnit.mail = string.Empty;
                        results.Add(resultOrganizationUnit);
                    }
                }
            }
        }

        return results;
    }
}
