/*
 * Answers questions about users, groups, accounts and memberships by turning each into LDAP
 * searches through the private Search iterator. Every attribute name requested or read goes
 * through GetAttribute, so the custom and default mapping applies the same way everywhere. Each
 * public search is a lazy iterator: no request goes out until it is enumerated. Nested collections
 * such as account.Users and group.Users are also searches that have not run yet. Accounts are
 * built by a per-call AccountsCache, which climbs the DN tree to link each account to the
 * organizational unit above it and sends a base-scope search for each parent not seen before.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.Protocols;
using System.Linq;
using System.Text;
using JalvaTec.tormeTro.Common.DirectoryHelper.Contracts;
using JalvaTec.tormeTro.Common.DirectoryHelper.Entities;
using JalvaTec.tormeTro.Common.DirectoryHelper.Exceptions;

namespace JalvaTec.tormeTro.Common.DirectoryHelper {
    /// <summary>
    /// Searches a directory through a connected LdapConnection. Every search is paged (PageSize
    /// entries per request, none when PageSize is 0) and stops after SizeLimit entries (no limit
    /// when 0). The attributes read for each field come from CustomParameters; a field missing
    /// there uses the Active Directory attribute of DefaultParameters, and a field with no
    /// attribute is left unset. The results are read while they are enumerated, so a failed search
    /// throws LdapSearchException (with the directory's exception inside) from the enumeration.
    /// </summary>
    public class LdapSearcher : ISearcher {
        /// <summary>
        /// Starting value of PageSize, set by the constructor.
        /// </summary>
        private const int DEFAULT_PAGE_SIZE = 500;
        /// <summary>
        /// Starting value of Timeout, set by the constructor.
        /// </summary>
        private const int DEFAULT_TIMEOUT = 60; //In seconds.
        /// <summary>
        /// Compared, ignoring case, with the type of a DN's first RDN: only entries named "ou=..."
        /// can become an account's Parent or a user's account.
        /// </summary>
        private const string ORGANIZATIONAL_UNIT_RDN = "ou";

        /// <summary>
        /// Attributes used for the fields that CustomParameters does not map.
        /// </summary>
        public static readonly Dictionary<Parameters, string> DefaultParameters = new Dictionary<Parameters, string> {
            { Parameters.Logon, "sAMAccountName" },
            { Parameters.FullName, "name" },
            { Parameters.Email, "mail" },
            { Parameters.GroupName, "cn" },
            { Parameters.UserObjectClass, "user" },
            { Parameters.GroupObjectClass, "group" },
            { Parameters.OrganizationalUnitObjectClass, "organizationalUnit" },
            { Parameters.UserGroupMemberships, "memberOf" }
        };

        /// <summary>
        /// The library's own wrapper. Its Connection property holds the
        /// System.DirectoryServices.Protocols connection that Search uses, and Search rejects it
        /// when null.
        /// </summary>
        private readonly LdapConnection _connection;
        /// <summary>
        /// Never null: the constructor sets an empty dictionary, and the setter turns null into
        /// one, so GetAttribute can look it up without a check.
        /// </summary>
        private Dictionary<Parameters, string> _customParameters;

        public IConnection Connection {
            get {
                return _connection;
            }
        }
        public Dictionary<Parameters, string> CustomParameters {
            get {
                return _customParameters;
            }
            set {
                _customParameters = value ?? new Dictionary<Parameters, string>();
            }
        }
        /// <summary>
        /// Time limit of each request, in seconds; 0 keeps the connection's own.
        /// </summary>
        public int Timeout { get; set; }
        /// <summary>
        /// 0 or below sends no paging control, so one request returns everything the server gives
        /// in one response.
        /// </summary>
        public int PageSize { get; set; }
        /// <summary>
        /// Counted over all pages together. 0 or below means no limit.
        /// </summary>
        public int SizeLimit { get; set; }
        /// <summary>
        /// The four flags below are copied onto the paging control and the DomainScope control of
        /// every request Search builds.
        /// </summary>
        public bool PageControlServerSide { get; set; }
        public bool SearchOptionsControlIsCritical { get; set; }
        public bool SearchOptionsControlServerSide { get; set; }
        public bool PageControlIsCritical { get; set; }


        /// <summary>
        /// The connection must be an LdapConnection of this library on which Connect succeeded.
        /// </summary>
        public LdapSearcher(IConnection connection) {
            // The cast with 'as' turns a connection of another type into null, so the caller gets
            // an ArgumentException instead of an InvalidCastException.
            _connection = connection as LdapConnection;
            if (_connection == null)
                throw new ArgumentException("The connection must be a DirectoryHelper LdapConnection.", "connection");

            _customParameters = new Dictionary<Parameters, string>();
            Timeout = DEFAULT_TIMEOUT;
            PageSize = DEFAULT_PAGE_SIZE;
            PageControlServerSide = true;
            PageControlIsCritical = true;
            SearchOptionsControlServerSide = true;
            SearchOptionsControlIsCritical = true;
        }


        /// <summary>
        /// "1.1" asks the server for no attributes. Any stops at the first entry, so the result is
        /// true as soon as the filter matches anything, and the lazy search sends no further page
        /// requests.
        /// </summary>
        public bool IsMemberOf(string baseDN, string filter, SearchScope searchScope) {
            return Search(baseDN, filter, searchScope, "1.1").Any();
        }

        /// <summary>
        /// True when a user matched by userFilter sits directly in one of the accounts that
        /// accountFilter finds under baseDN.
        /// </summary>
        public bool IsUserMemberOfAccount(string baseDN, string accountFilter, string userFilter, SearchScope searchScope) {
            // Sends one OneLevel search under each account found, in order, and stops at the first
            // account that has a matching user directly beneath it.
            return Search(baseDN, accountFilter, searchScope, "1.1")
                .Any(account => IsMemberOf(account.DistinguishedName, userFilter, SearchScope.OneLevel));
        }

        /// <summary>
        /// True when a user matched by userFilter has the group named groupName (ignoring case)
        /// among its memberships.
        /// </summary>
        public bool IsUserMemberOfGroup(string baseDN, string userFilter, string groupName, SearchScope searchScope) {
            // Cannot be null, because the memberships field has a default ("memberOf"). Each
            // membership value is a group DN, and only its extracted name is compared, for example
            // "cn=Admins" gives "Admins".
            string membershipsAttribute = GetAttribute(Parameters.UserGroupMemberships);
            return Search(baseDN, userFilter, searchScope, membershipsAttribute)
                .Any(entry => GetValues(entry, membershipsAttribute)
                    .Any(groupDN => string.Equals(GetGroupName(groupDN), groupName, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Accounts are read from the users' account attributes; e-mails and groups are always
        /// included.
        /// </summary>
        public IEnumerable<User> SearchUsers(string baseDN, string filter, SearchScope searchScope, bool includeAccounts = false, bool includePINs = false, bool includeSecurePINs = false, bool includePhysicalIdentifiers = false, bool includeAccountsCodes = false) {
            // Passes a null accounts filter and turns on searchAccountsByProperty, includeGroups
            // and includeEmails. That is why this overload reads accounts from user attributes and
            // always fills e-mails and groups.
            return SearchUsers(baseDN, filter, null, searchScope, includeAccounts, true, true, true, includePINs, includeSecurePINs, includePhysicalIdentifiers, includeAccountsCodes);
        }

        /// <summary>
        /// With searchAccountsByProperty each user's account is named by its AccountName attribute
        /// (and coded by AccountCode); otherwise it is the entry directly above the user when
        /// accountsFilter matches that entry.
        /// </summary>
        public IEnumerable<User> SearchUsers(string baseDN, string userFilter, string accountsFilter, SearchScope searchScope, bool includeAccounts = false, bool searchAccountsByProperty = false, bool includeGroups = false, bool includeEmails = false, bool includePINs = false, bool includeSecurePINs = false, bool includePhysicalIdentifiers = false, bool includeAccountsCodes = false) {
            // One Domain object is shared by every user, group and account this call produces.
            Domain domain = CreateDomain();
            // Creating the cache sends nothing. It searches only when Get is called, which happens
            // only on the parent-DN path below.
            AccountsCache accounts = new AccountsCache(this, accountsFilter, domain);

            List<string> attributes = new List<string>();
            // AddAttribute skips fields with no mapping and names already present (ignoring case).
            // Two fields mapped to the same attribute therefore request it only once.
            // ScanDirectory has no default, so it is requested only when CustomParameters maps it.
            AddAttribute(attributes, Parameters.Logon);
            AddAttribute(attributes, Parameters.FullName);
            AddAttribute(attributes, Parameters.ScanDirectory);
            if (includeEmails)
                AddAttribute(attributes, Parameters.Email);
            if (includeGroups)
                AddAttribute(attributes, Parameters.UserGroupMemberships);
            if (includePINs)
                AddAttribute(attributes, Parameters.PIN);
            if (includeSecurePINs)
                AddAttribute(attributes, Parameters.SecurePIN);
            if (includePhysicalIdentifiers)
                AddAttribute(attributes, Parameters.PhysicalIdentifier);
            // The account attributes are needed only when the account is read from the user's own
            // entry. The parent-DN path reads them from the account entries instead.
            if (includeAccounts && searchAccountsByProperty) {
                AddAttribute(attributes, Parameters.AccountName);
                if (includeAccountsCodes)
                    AddAttribute(attributes, Parameters.AccountCode);
            }

            // Users are built and yielded one by one as their entries arrive. Stopping the
            // enumeration early stops the paging too.
            foreach (SearchResultEntry entry in Search(baseDN, userFilter, searchScope, attributes.ToArray())) {
                User user = new User {
                    DistinguishedName = entry.DistinguishedName,
                    Logon = GetValue(entry, Parameters.Logon),
                    FullName = GetValue(entry, Parameters.FullName),
                    ScanDirectory = GetValue(entry, Parameters.ScanDirectory),
                    Domain = domain
                };

                // Each field takes the attribute's first value, or null when the attribute is
                // missing. Binary values arrive as Base64 text.
                if (includeEmails)
                    user.Email = GetValue(entry, Parameters.Email);
                if (includePINs)
                    user.Pin = GetValue(entry, Parameters.PIN);
                if (includeSecurePINs)
                    user.SecurePin = GetValue(entry, Parameters.SecurePIN);
                if (includePhysicalIdentifiers)
                    user.PhysicalIdentifier = GetValue(entry, Parameters.PhysicalIdentifier);

                if (includeGroups) {
                    // Each membership DN becomes a Group with no ID set, named by GetGroupName.
                    foreach (string groupDN in GetValues(entry, GetAttribute(Parameters.UserGroupMemberships))) {
                        user.Groups.Add(new Group { Name = GetGroupName(groupDN), DistinguishedName = groupDN, Domain = domain });
                    }
                }

                if (includeAccounts) {
                    // By property, a user without an AccountName value gets a null Account. By
                    // parent DN, users under the same "ou" share one Account instance from the
                    // cache. The account stays null when the parent is not an "ou" entry, or when
                    // accountsFilter is blank or does not match it.
                    if (searchAccountsByProperty)
                        user.Account = CreateAccountFromUser(entry, includeAccountsCodes, domain);
                    else if (!string.IsNullOrWhiteSpace(accountsFilter))
                        user.Account = accounts.Get(GetParentDN(entry.DistinguishedName));
                }

                yield return user;
            }
        }

        /// <summary>
        /// Each account is named by its AccountName attribute, or by the value of its first RDN
        /// when it has none; its Parent is the organizational unit above it that accountsFilter
        /// also matches.
        /// </summary>
        public IEnumerable<Account> SearchAccounts(string baseDN, string filter, SearchScope searchScope) {
            // A single cache serves the whole enumeration. An entry already created as the parent
            // of an earlier entry is yielded as that same object, with its first ID.
            AccountsCache accounts = new AccountsCache(this, filter, CreateDomain());

            // AccountAttributes falls back to "1.1" when neither account field is mapped, so the
            // names then come from the RDN values.
            foreach (SearchResultEntry entry in Search(baseDN, filter, searchScope, AccountAttributes())) {
                yield return accounts.Get(entry);
            }
        }

        /// <summary>
        /// The distinct accounts (by name and code, ignoring case) that the users matched by filter
        /// name in their AccountName attribute.
        /// </summary>
        public IEnumerable<Account> SearchAccountsByUserProperty(string baseDN, string filter, SearchScope searchScope, bool includeCode) {
            Domain domain = CreateDomain();
            // The key joins name and code with a newline so that they cannot run together. For
            // example, "ab" with code "c" gives "ab\nc", and "a" with code "bc" gives "a\nbc". A
            // null code gives "name\n". Comparison ignores case.
            HashSet<string> found = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Counts only the accounts yielded, so the IDs run 1, 2, 3 with no gaps left by
            // skipped users or duplicates.
            int id = 0;

            List<string> attributes = new List<string>();
            AddAttribute(attributes, Parameters.AccountName);
            if (includeCode)
                AddAttribute(attributes, Parameters.AccountCode);

            foreach (SearchResultEntry entry in Search(baseDN, filter, searchScope, attributes.ToArray())) {
                Account account = CreateAccountFromUser(entry, includeCode, domain);
                // Users without an account name are skipped, and so are repeats of a name and code
                // pair already yielded.
                if (account == null || !found.Add(account.Name + "\n" + account.Code))
                    continue;

                account.ID = ++id;
                yield return account;
            }
        }

        public IEnumerable<Account> SearchAccountsWithUsers(string baseDN, string accountsFilter, string usersFilter, SearchScope searchScope) {
            foreach (Account account in SearchAccounts(baseDN, accountsFilter, searchScope)) {
                // Users is assigned a lazy OneLevel search under the account. It is sent each time
                // the collection is enumerated, and it includes e-mails and groups because of the
                // overload used.
                account.Users = SearchUsers(account.DistinguishedName, usersFilter, SearchScope.OneLevel);
                yield return account;
            }
        }

        public IEnumerable<Group> SearchGroups(string baseDN, string filter, SearchScope searchScope) {
            Domain domain = CreateDomain();
            // IDs follow the order in which the server returns the groups.
            int id = 0;

            // Only the group-name attribute ("cn" by default) is requested. Name is its first
            // value, or null when the entry lacks it.
            foreach (SearchResultEntry entry in Search(baseDN, filter, searchScope, AttributeList(Parameters.GroupName))) {
                yield return new Group {
                    ID = ++id,
                    Name = GetValue(entry, Parameters.GroupName),
                    DistinguishedName = entry.DistinguishedName,
                    Domain = domain
                };
            }
        }

        /// <summary>
        /// A group's users are the users under baseDN matched by usersFilter whose memberships
        /// attribute holds the group.
        /// </summary>
        public IEnumerable<Group> SearchGroupsWithUsers(string baseDN, string groupsFilter, string usersFilter, SearchScope searchScope) {
            foreach (Group group in SearchGroups(baseDN, groupsFilter, searchScope)) {
                // Example: usersFilter "objectClass=user", group DN "cn=A(1),dc=x" and memberships
                // attribute "memberOf" give "(&(objectClass=user)(memberOf=cn=A\281\29,dc=x))".
                // The DN is escaped so that its parentheses cannot close the filter early.
                string membersFilter = "(&" + Parenthesize(usersFilter) + "(" + GetAttribute(Parameters.UserGroupMemberships) + "=" + EscapeFilterValue(group.DistinguishedName) + "))";
                // The members search always covers the whole subtree of baseDN, whatever
                // searchScope was, and it stays lazy like the group's Users.
                group.Users = SearchUsers(baseDN, membersFilter, SearchScope.Subtree);
                yield return group;
            }
        }


        /// <summary>
        /// The paged search itself: sends one request per page until the server returns an empty
        /// cookie, and yields the entries as they come.
        /// </summary>
        private IEnumerable<SearchResultEntry> Search(string baseDN, string filter, SearchScope searchScope, params string[] attributes) {
            // This check runs at the first enumeration, not when the public method is called,
            // because Search is an iterator.
            System.DirectoryServices.Protocols.LdapConnection connection = _connection.Connection;
            if (connection == null)
                throw new LdapSearchException("The connection is not open; call Connect first.");

            // The library's SearchScope value is converted to the
            // System.DirectoryServices.Protocols enum by its number.
            SearchRequest request = new SearchRequest(baseDN, filter, (System.DirectoryServices.Protocols.SearchScope)searchScope, attributes);

            PageResultRequestControl pageControl = null;
            if (PageSize > 0) {
                // The same control object goes with every page request. Only its Cookie changes
                // between pages.
                pageControl = new PageResultRequestControl(PageSize) {
                    IsCritical = PageControlIsCritical,
                    ServerSide = PageControlServerSide
                };
                request.Controls.Add(pageControl);
            }
            // DomainScope asks the server not to return referrals, so the results come only from
            // the domain being searched.
            request.Controls.Add(new SearchOptionsControl(SearchOption.DomainScope) {
                IsCritical = SearchOptionsControlIsCritical,
                ServerSide = SearchOptionsControlServerSide
            });

            // Shared by all pages, so SizeLimit caps the total. For example, with SizeLimit 3 and
            // PageSize 2, the first page yields 2 entries, the second yields 1, and no further
            // page is requested.
            int count = 0;
            while (true) {
                SearchResponse response = SendRequest(connection, request, baseDN, filter);

                foreach (SearchResultEntry entry in response.Entries) {
                    if (SizeLimit > 0 && count >= SizeLimit)
                        yield break;
                    count++;
                    yield return entry;
                }

                // Without paging, the single response holds everything.
                if (pageControl == null)
                    yield break;

                PageResultResponseControl pageResponse = response.Controls.OfType<PageResultResponseControl>().FirstOrDefault();
                // A missing paging response control or an empty cookie marks the last page.
                if (pageResponse == null || pageResponse.Cookie.Length == 0)
                    yield break;

                // Sending the server's cookie back on the same request object fetches the next
                // page.
                pageControl.Cookie = pageResponse.Cookie;
            }
        }

        private SearchResponse SendRequest(System.DirectoryServices.Protocols.LdapConnection connection, SearchRequest request, string baseDN, string filter) {
            try {
                // The timeout is set on the shared connection itself, so it stays in force for any
                // later request on that connection. A value of 0 or below leaves the connection's
                // current timeout.
                if (Timeout > 0)
                    connection.Timeout = TimeSpan.FromSeconds(Timeout);
                return (SearchResponse)connection.SendRequest(request);
            }
            catch (Exception e) {
                // Every failure is wrapped with the base DN and filter. The directory's own
                // exception stays as InnerException, which AccountsCache.Get examines.
                throw new LdapSearchException(string.Format("Search failed on \"{0}\" with filter \"{1}\".", baseDN, filter), e);
            }
        }

        private Domain CreateDomain() {
            return new Domain { Name = _connection.Domain };
        }

        private Account CreateAccountFromUser(SearchResultEntry entry, bool includeCode, Domain domain) {
            string name = GetValue(entry, Parameters.AccountName);
            // Returning null here lets SearchUsers leave Account unset and
            // SearchAccountsByUserProperty skip the entry.
            if (string.IsNullOrWhiteSpace(name))
                return null;

            return new Account {
                Name = name,
                Code = includeCode ? GetValue(entry, Parameters.AccountCode) : null,
                Domain = domain
            };
        }

        private string[] AccountAttributes() {
            List<string> attributes = new List<string>();
            AddAttribute(attributes, Parameters.AccountName);
            AddAttribute(attributes, Parameters.AccountCode);
            // Neither account field has a default. Without custom mappings the list would be
            // empty, and LDAP treats an empty list as a request for all user attributes, so "1.1"
            // is sent instead.
            if (attributes.Count == 0)
                attributes.Add("1.1");
            return attributes.ToArray();
        }

        /// <summary>
        /// The attribute mapped to parameter, or null when it has none.
        /// </summary>
        private string GetAttribute(Parameters parameter) {
            string attribute;
            // A custom mapping wins only when it is not blank, and it is trimmed. For example, "
            // userPrincipalName " gives "userPrincipalName", while "" falls back to the default
            // ("mail" for Email). Fields in neither dictionary, such as PIN without a custom
            // entry, give null.
            if (_customParameters.TryGetValue(parameter, out attribute) && !string.IsNullOrWhiteSpace(attribute))
                return attribute.Trim();
            if (DefaultParameters.TryGetValue(parameter, out attribute))
                return attribute;
            return null;
        }

        private void AddAttribute(List<string> attributes, Parameters parameter) {
            string attribute = GetAttribute(parameter);
            if (attribute != null && !attributes.Contains(attribute, StringComparer.OrdinalIgnoreCase))
                attributes.Add(attribute);
        }

        private string[] AttributeList(Parameters parameter) {
            List<string> attributes = new List<string>();
            AddAttribute(attributes, parameter);
            return attributes.ToArray();
        }

        private string GetValue(SearchResultEntry entry, Parameters parameter) {
            return GetValues(entry, GetAttribute(parameter)).FirstOrDefault();
        }

        private static IEnumerable<string> GetValues(SearchResultEntry entry, string attributeName) {
            if (attributeName == null)
                yield break;
            DirectoryAttribute attribute = entry.Attributes[attributeName];
            if (attribute == null)
                yield break;
            for (int i = 0; i < attribute.Count; i++) {
                object value = attribute[i];
                // Non-string values are taken to be byte arrays and returned as Base64 text.
                yield return value as string ?? Convert.ToBase64String((byte[])value);
            }
        }

        /// <summary>
        /// Group.GetGroupName for a DN with more than one RDN, the RDN value otherwise.
        /// </summary>
        private static string GetGroupName(string groupDN) {
            // Example: for "cn=A,dc=x" the comma (4) lies after the '=' (2), so Group.GetGroupName
            // is used. For "cn=A" the comma is at -1, so the RDN value "A" is returned. This test
            // uses plain IndexOf, so it does not skip escaped commas.
            return groupDN.IndexOf(',') > groupDN.IndexOf('=') ? Group.GetGroupName(groupDN) : GetRdnValue(groupDN);
        }

        /// <summary>
        /// The DN without its first RDN ("ou=A,dc=x" gives "dc=x"); empty for a single RDN.
        /// </summary>
        private static string GetParentDN(string distinguishedName) {
            // Commas escaped with a backslash are skipped. For example, "cn=Smith\, J,ou=U,dc=x"
            // gives "ou=U,dc=x".
            int comma = IndexOfUnescaped(distinguishedName, ',');
            return comma < 0 ? string.Empty : distinguishedName.Substring(comma + 1).Trim();
        }

        private static string GetRdnType(string distinguishedName) {
            int equals = distinguishedName.IndexOf('=');
            // For example, "OU=Sales,dc=x" gives "OU". A DN with no '=' gives empty, which
            // AccountsCache treats as not an organizational unit.
            return equals < 0 ? string.Empty : distinguishedName.Substring(0, equals).Trim();
        }

        private static string GetRdnValue(string distinguishedName) {
            int equals = distinguishedName.IndexOf('=');
            int comma = IndexOfUnescaped(distinguishedName, ',');
            // Takes the text between the first '=' and the first unescaped comma, trimmed. The
            // loop below then drops each backslash and keeps the character after it, so
            // "cn=Smith\, J,ou=U" gives "Smith, J".
            string value = distinguishedName.Substring(equals + 1, (comma < 0 ? distinguishedName.Length : comma) - equals - 1).Trim();
            StringBuilder unescaped = new StringBuilder();
            for (int i = 0; i < value.Length; i++) {
                if (value[i] == '\\' && i + 1 < value.Length)
                    i++;
                unescaped.Append(value[i]);
            }
            return unescaped.ToString();
        }

        private static int IndexOfUnescaped(string text, char character) {
            for (int i = 0; i < text.Length; i++) {
                // A backslash makes the loop skip the next character, so an escaped character
                // never counts as a match.
                if (text[i] == '\\')
                    i++;
                else if (text[i] == character)
                    return i;
            }
            return -1;
        }

        private static string Parenthesize(string filter) {
            filter = (filter ?? string.Empty).Trim();
            // A blank filter becomes one that matches every entry. A filter without outer
            // parentheses gets them, for example "a=b" becomes "(a=b)", so it can be placed inside
            // "(&...)".
            if (filter.Length == 0)
                return "(objectClass=*)";
            return filter.StartsWith("(") ? filter : "(" + filter + ")";
        }

        /// <summary>
        /// Escapes a value for use in a search filter (RFC 4515).
        /// </summary>
        private static string EscapeFilterValue(string value) {
            StringBuilder escaped = new StringBuilder();
            // Example: "cn=A(1)*" becomes "cn=A\281\29\2a". The backslash itself is escaped as
            // well, so escapes already in the DN stay literal in the filter.
            foreach (char c in value) {
                switch (c) {
                    case '\\': escaped.Append("\\5c"); break;
                    case '*': escaped.Append("\\2a"); break;
                    case '(': escaped.Append("\\28"); break;
                    case ')': escaped.Append("\\29"); break;
                    case '\0': escaped.Append("\\00"); break;
                    default: escaped.Append(c); break;
                }
            }
            return escaped.ToString();
        }


        /// <summary>
        /// The accounts met during one search, by DN, each created once with the next ID. An
        /// account's Parent is the organizational unit directly above it when the accounts filter
        /// matches that entry.
        /// </summary>
        private class AccountsCache {
            private readonly LdapSearcher _searcher;
            private readonly string _filter;
            private readonly Domain _domain;
            /// <summary>
            /// Keys ignore case. A null value records a DN already known not to be an account, so
            /// that DN is not searched again.
            /// </summary>
            private readonly Dictionary<string, Account> _accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
            /// <summary>
            /// Incremented as each new account is created, so IDs follow the order of discovery.
            /// </summary>
            private int _lastID;

            public AccountsCache(LdapSearcher searcher, string filter, Domain domain) {
                _searcher = searcher;
                _filter = filter;
                _domain = domain;
            }

            public Account Get(SearchResultEntry entry) {
                Account account;
                if (_accounts.TryGetValue(entry.DistinguishedName, out account))
                    return account;

                // An account without an AccountName value is named by its RDN value. For example,
                // "ou=Sales,dc=x" gives "Sales".
                string name = _searcher.GetValue(entry, Parameters.AccountName);
                account = new Account {
                    ID = ++_lastID,
                    Name = string.IsNullOrWhiteSpace(name) ? GetRdnValue(entry.DistinguishedName) : name,
                    Code = _searcher.GetValue(entry, Parameters.AccountCode),
                    DistinguishedName = entry.DistinguishedName,
                    Domain = _domain
                };
                // The account is registered before its parent is resolved, so its ID comes first.
                // For example, if the first entry seen is "ou=B,ou=A,dc=x", B gets ID 1 and A gets
                // ID 2. Then "dc=x" is not an "ou", so A.Parent is null.
                _accounts[entry.DistinguishedName] = account;
                account.Parent = Get(GetParentDN(entry.DistinguishedName));
                return account;
            }

            /// <summary>
            /// The account at distinguishedName, or null when it is no organizational unit the
            /// filter matches.
            /// </summary>
            public Account Get(string distinguishedName) {
                // Only DNs whose first RDN is "ou" can be accounts, and no search is sent for any
                // other DN. This is also what stops the climb at the domain components.
                if (string.IsNullOrEmpty(distinguishedName) || !string.Equals(GetRdnType(distinguishedName), ORGANIZATIONAL_UNIT_RDN, StringComparison.OrdinalIgnoreCase))
                    return null;

                Account account;
                if (_accounts.TryGetValue(distinguishedName, out account))
                    return account;

                SearchResultEntry entry;
                try {
                    // A base-scope search applies the filter to this one entry only, so the parent
                    // counts as an account only if the accounts filter matches it. If _filter is
                    // null, SearchRequest is handed a null filter.
                    entry = _searcher.Search(distinguishedName, _filter, SearchScope.Base, _searcher.AccountAttributes()).FirstOrDefault();
                }
                catch (LdapSearchException e) {
                    DirectoryOperationException operationException = e.InnerException as DirectoryOperationException;
                    // A DN that does not exist (NoSuchObject) simply means no account. Any other
                    // failure is passed on to the caller.
                    if (operationException == null || operationException.Response.ResultCode != ResultCode.NoSuchObject)
                        throw;
                    entry = null;
                }

                if (entry == null) {
                    // The miss is cached as null so the same DN is not searched again during this
                    // cache's life.
                    _accounts[distinguishedName] = null;
                    return null;
                }
                // Get(entry) builds the account and continues the climb toward its own parent.
                return Get(entry);
            }
        }
    }
}
