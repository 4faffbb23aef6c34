/*
 * Drives a directory-browsing window: the user connects on one of two connection tabs, then runs
 * user, account, group or membership searches and sees the results in data grids. A successful
 * Connect stores the connection in _connection and enables the search options and result tabs; a
 * failed one disables them again, so search and fetch handlers only run after some connection
 * reported success. Each search handler validates the option fields, builds a fresh searcher from
 * them, copies the results into _users, _accounts or _groups, and rebuilds the matching DataSet
 * that the grids are bound to. Selecting a row in the account or group grid looks the object up
 * again in those lists to list its users in the second grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JalvaTec.tormeTro.Common.DirectoryHelper.Entities;

namespace JalvaTec.tormeTro.Common.DirectoryHelper.Administration
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Connection settings copied from whichever connection tab was used last; the default tab
        /// sets only the first four.
        /// </summary>
        private string _serverAddress;
        private string _domain;
        private string _username;
        private string _password;
        private string _port;
        private string _connectionTimeout;
        private bool _useOpenLDAP;
        private bool _useSSL;
        /// <summary>
        /// Parsed from the combo box text, so it follows the names produced by Enum.GetNames for
        /// AuthType.
        /// </summary>
        private AuthType _authType;
        private int _protocolVersion;
        /// <summary>
        /// The one connection shared by every searcher built in this form; it is replaced, not
        /// disposed, on each Connect click.
        /// </summary>
        private Contracts.IConnection _connection;
        /// <summary>
        /// Created in Form1_Load, handed to each new searcher, and replaced by whatever the custom
        /// parameters dialog returns.
        /// </summary>
        private Dictionary<Parameters, string> _customParameters;
        private int _pageSize;
        /// <summary>
        /// Written by GetLDAPSearcher and read by the search calls right after it, so
        /// GetLDAPSearcher must run before each search.
        /// </summary>
        private SearchScope _searchScope;
        private int _searchTimeout;
        /// <summary>
        /// Last search results; the grid selection handlers look up nested users here by ID, so
        /// they always reflect the most recent search of that kind.
        /// </summary>
        private List<User> _users = new List<User>();
        private List<Account> _accounts = new List<Account>();
        private List<Group> _groups = new List<Group>();

        public FormMain()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Items are the enum names in Enum.GetNames order, so a combo index matches the
            // position of a name in that list.
            foreach (var authType in Enum.GetNames(typeof(AuthType)))
            {
                cbxAdvancedAuthType.Items.Add(authType);
            }

            // Page and DomainScope controls start checked and critical; an advanced connect later
            // resets all four from the protocol version.
            chkPageIsCritical.Checked = true;
            chkPageServerSide.Checked = true;
            chkDomainScopeServerSide.Checked = true;
            chkDomainScopeIsCritical.Checked = true;
            txtSizeLimit.Text = "0";
            txtAdvancedPort.Text = "389";
            txtAdvancedTimeout.Text = "60";
            // Setting the index raises cbxAdvancedAuthType_SelectedIndexChanged, which at index 0
            // disables the thumbprint box and enables username and password.
            cbxAdvancedAuthType.SelectedIndex = 0;

            // Limits the protocol version to 2 or 3, the only values the advanced connect compares
            // against.
            numProtocolVersion.Maximum = 3;
            numProtocolVersion.Minimum = 2;
            numProtocolVersion.Value = 3;

            foreach (string searchScope in Enum.GetNames(typeof (SearchScope)))
            {
                cbxSearchScope.Items.Add(searchScope);
            }
            // Preselects the third name returned by Enum.GetNames for SearchScope.
            cbxSearchScope.SelectedIndex = 2;
            txtSearchTimeout.Text = "60";
            txtPageSize.Text = "500";

            // Both panels stay disabled until a Connect click succeeds, so no search runs with a
            // null _connection.
            gbxSearchOptions.Enabled = false;
            tabsSearch.Enabled = false;
            // The status label is addressed by its Name in the strip's item collection, which is
            // the same object as lblObjectsFoundCount.
            statusStrip.Items["lblObjectsFoundCount"].Text = "";

            dgvUsers.AutoSizeColumnsMode =
                dgvAccounts.AutoSizeColumnsMode =
                dgvAccountsUsers.AutoSizeColumnsMode =
                dgvGroups.AutoSizeColumnsMode =
                dgvGroupsUsers.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;

            // Matches the filter that tabsSearch_SelectedIndexChanged sets for the Users tab,
            // which is selected first.
            txtFilter.Text = "objectClass=user";

            _customParameters = new Dictionary<Parameters, string>();
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            _serverAddress = txtServerAddress.Text;
            _domain = txtDomain.Text;
            _username = txtUsername.Text;
            _password = txtPassword.Text;

            try
            {
                // The last argument is false, the position the advanced tab fills from the Ignore
                // domain box; port, timeout and session options are left as the connection sets
                // them.
                _connection = new LdapConnection(_serverAddress, _domain, _username, _password, false);
                _connection.Connect();
            }
            catch (ArgumentException argException)
            {
                gbxSearchOptions.Enabled = false;
                tabsSearch.Enabled = false;
                MessageBox.Show(argException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            catch (Exceptions.LdapConnectionException ldapConnectionException)
            {
                gbxSearchOptions.Enabled = false;
                tabsSearch.Enabled = false;
                string exceptionMessage = ldapConnectionException.Message;
                if (ldapConnectionException.InnerException != null)
                {
                    // Inner exception text is appended after a blank line so the library's cause
                    // shows beneath its summary message.
                    exceptionMessage = ldapConnectionException.Message + "\r\n\r\n" +
                                       ldapConnectionException.InnerException.Message;
                }
                MessageBox.Show(exceptionMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            MessageBox.Show("Connection successful.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            gbxSearchOptions.Enabled = true;
            tabsSearch.Enabled = true;
        }

        private void btnAdvancedConnect_Click(object sender, EventArgs e)
        {
            try
            {
                // Validation runs before any field is copied, so a rejected form leaves the stored
                // settings and current connection untouched.
                ValidateConnectionFields();
            }
            catch (ArgumentException argException)
            {
                MessageBox.Show(argException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            _serverAddress = txtAdvancedServerAddress.Text;
            _domain = txtAdvancedDomain.Text;
            _username = txtAdvancedUsername.Text;
            _password = txtAdvancedPassword.Text;
            _port = txtAdvancedPort.Text;
            _connectionTimeout = txtAdvancedTimeout.Text;
            _useOpenLDAP = chkAdvancedUseOpenLDAP.Checked;
            _useSSL = chkAdvancedUseSSL.Checked;
            // SelectedItem holds an enum name added in Form1_Load, so parsing it back cannot fail
            // while the list is unchanged.
            _authType = (AuthType) Enum.Parse(typeof (AuthType), cbxAdvancedAuthType.SelectedItem.ToString());
            _protocolVersion = (int) numProtocolVersion.Value;

            // Ties the four control check boxes to the protocol: version 3 checks all of them,
            // version 2 clears all of them; the user can still change them afterwards.
            chkPageIsCritical.Checked = chkPageServerSide.Checked = chkDomainScopeServerSide.Checked = chkDomainScopeIsCritical.Checked = (_protocolVersion == 3);

            try
            {
                // External authentication binds with client certificates picked by thumbprint;
                // every other auth type uses username and password.
                if (_authType == AuthType.External)
                {
                    var clientCerts = GetRepositoryCertificates(txtThumbPrint.Text);
                    _connection = new LdapConnection(_serverAddress, _domain, _username, _password, clientCerts, _useOpenLDAP);
                }
                else
                {
                    _connection = new LdapConnection(_serverAddress, _domain, _username, _password, _useOpenLDAP);
                }
                // Validation has already confirmed the timeout is an int, so this Parse does not
                // throw; all session settings are applied before Connect so the bind uses them.
                _connection.Timeout = int.Parse(_connectionTimeout);
                _connection.Port = _port;
                _connection.SessionOptions.UseSSL = _useSSL;
                _connection.SessionOptions.ProtocolVersion = (_protocolVersion);
                _connection.AuthType = _authType;
                _connection.Connect();
            }
            catch (ArgumentException argException)
            {
                gbxSearchOptions.Enabled = false;
                tabsSearch.Enabled = false;
                MessageBox.Show(argException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            catch (Exceptions.LdapConnectionException ldapConnectionException)
            {
                gbxSearchOptions.Enabled = false;
                tabsSearch.Enabled = false;
                string exceptionMessage = ldapConnectionException.Message;
                if (ldapConnectionException.InnerException != null)
                {
                    exceptionMessage = ldapConnectionException.Message + "\r\n\r\n" +
                                       ldapConnectionException.InnerException.Message;
                }
                MessageBox.Show(exceptionMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            MessageBox.Show("Connection successful.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            gbxSearchOptions.Enabled = true;
            tabsSearch.Enabled = true;
        }

        /// <summary>
        /// Looks up client certificates for certificate-based binding in the local machine's
        /// personal store.
        /// </summary>
        private System.Security.Cryptography.X509Certificates.X509Certificate2Collection GetRepositoryCertificates(string certificateThumbPrint)
        {
            var store = new System.Security.Cryptography.X509Certificates.X509Store(System.Security.Cryptography.X509Certificates.StoreName.My, System.Security.Cryptography.X509Certificates.StoreLocation.LocalMachine);
            store.Open(System.Security.Cryptography.X509Certificates.OpenFlags.ReadOnly);
            // Passing false for validOnly returns matches even if they fail chain validation; no
            // match yields an empty collection rather than an exception.
            var certificates = store.Certificates.Find(System.Security.Cryptography.X509Certificates.X509FindType.FindByThumbprint, certificateThumbPrint, false);
            // The store is closed as soon as the search is done, before the collection is handed
            // to the connection.
            store.Close();

            return certificates;
        }

        /// <summary>
        /// Builds a bare searcher, so page size, timeout, size limit, control flags and custom
        /// parameters are not applied, and the scope is fixed to Subtree whatever the combo shows;
        /// no field validation runs first.
        /// </summary>
        private void btnSearchIsMemberOf_Click(object sender, EventArgs e)
        {
            Contracts.ISearcher ldapSearcher = new LdapSearcher(_connection);
            bool result = ldapSearcher.IsMemberOf(cbxBaseDN.Text, txtFilter.Text, SearchScope.Subtree);
            // Shows the boolean as text, "True" or "False".
            lblResultIsMemberOf.Text = result.ToString();
        }

        private void btnSearchUsers_Click(object sender, EventArgs e)
        {
            try
            {
                // Validation guarantees the int.Parse calls inside GetLDAPSearcher will succeed.
                ValidateSearchFields();
            }
            catch (ArgumentException argException)
            {
                MessageBox.Show(argException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            Contracts.ISearcher ldapSearcher = GetLDAPSearcher();

            try
            {
                // Result shape follows the Include check boxes; the grid columns for unchosen
                // attributes just come out empty.
                var users = ldapSearcher.SearchUsers(cbxBaseDN.Text, txtFilter.Text, string.Empty, _searchScope,
                    chkIncludeAccounts.Checked, true, false, chkIncludeMail.Checked, chkIncludePIN.Checked, chkIncludeSafePIN.Checked,
                    chkIncludePhysicalIdentifier.Checked, chkIncludeAccounts.Checked);
                // The list is replaced only after the search call returns: if that call throws,
                // the previous results are shown again; if enumeration throws part way, the users
                // collected so far are shown.
                _users = new List<User>();
                foreach (User user in users)
                {
                    _users.Add(user);
                }
            }
            catch (Exceptions.LdapSearchException ldapSearchException)
            {
                string exceptionMessage = ldapSearchException.Message;
                if (ldapSearchException.InnerException != null)
                {
                    exceptionMessage = ldapSearchException.Message + "\r\n\r\n" +
                                       ldapSearchException.InnerException.Message;
                }
                MessageBox.Show(exceptionMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            // Repaints the strip before the grid is rebuilt so the old count is not left half
            // drawn.
            statusStrip.Refresh();

            UpdateUsersView();
            // Writes the base count text that the selection handlers later split on '|' and
            // extend.
            lblObjectsFoundCount.Text = string.Format("{0} users found", _users.Count);
        }

        private void btnSearchAccounts_Click(object sender, EventArgs e)
        {
            try
            {
                ValidateSearchFields();
            }
            catch (ArgumentException argException)
            {
                MessageBox.Show(argException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            Contracts.ISearcher ldapSearcher = GetLDAPSearcher();

            try
            {
                IEnumerable<Account> accounts;
                // With Users checked, each account carries its person users, filtered by a fixed
                // person-and-user filter, for dgvAccounts_SelectionChanged to list.
                if (chkIncludeUsersInAccounts.Checked)
                {
                    accounts = ldapSearcher.SearchAccountsWithUsers(cbxBaseDN.Text, txtFilter.Text, "(&(objectCategory=person)(objectClass=user))", _searchScope);
                }
                else
                {
                    accounts = ldapSearcher.SearchAccounts(cbxBaseDN.Text, txtFilter.Text, _searchScope);
                }

                // Same rule as the users search: a thrown search keeps the previous accounts, a
                // failed enumeration keeps those read so far.
                _accounts = new List<Account>();
                foreach (Account account in accounts)
                {
                    _accounts.Add(account);
                }
            }
            catch (Exceptions.LdapSearchException ldapSearchException)
            {
                string exceptionMessage = ldapSearchException.Message;
                if (ldapSearchException.InnerException != null)
                {
                    exceptionMessage = ldapSearchException.Message + "\r\n\r\n" +
                                       ldapSearchException.InnerException.Message;
                }
                MessageBox.Show(exceptionMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            statusStrip.Refresh();

            UpdateAccountsView();
            lblObjectsFoundCount.Text = string.Format("{0} accounts found", _accounts.Count);
        }

        private void btnSearchGroups_Click(object sender, EventArgs e)
        {
            try
            {
                ValidateSearchFields();
            }
            catch (ArgumentException argException)
            {
                MessageBox.Show(argException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            Contracts.ISearcher ldapSearcher = GetLDAPSearcher();

            try
            {
                IEnumerable<Group> groups;
                // Mirrors the account search: only with Users checked do groups carry members for
                // the selection handler.
                if (chkIncludeUsersInGroups.Checked)
                {
                    groups = ldapSearcher.SearchGroupsWithUsers(cbxBaseDN.Text, txtFilter.Text, "(&(objectCategory=person)(objectClass=user))", _searchScope);
                }
                else
                {
                    groups = ldapSearcher.SearchGroups(cbxBaseDN.Text, txtFilter.Text, _searchScope);
                }

                _groups = new List<Group>();
                foreach (Group group in groups)
                {
                    _groups.Add(group);
                }
            }
            catch (Exceptions.LdapSearchException ldapSearchException)
            {
                string exceptionMessage = ldapSearchException.Message;
                if (ldapSearchException.InnerException != null)
                {
                    exceptionMessage = ldapSearchException.Message + "\r\n\r\n" +
                                       ldapSearchException.InnerException.Message;
                }
                MessageBox.Show(exceptionMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            statusStrip.Refresh();

            UpdateGroupsView();
            lblObjectsFoundCount.Text = string.Format("{0} groups found", _groups.Count);
        }

        private void UpdateUsersView()
        {
            // Clearing the table before rebinding keeps rows from an earlier search out of the
            // grid.
            dsUsers.Tables["Users"].Clear();
            string accountCode = "";
            string accountName = "";
            int accountId = 0;
            // Binding before the rows are added lets the grid pick up the table's columns even
            // when no user is found.
            dgvUsers.DataSource = dsUsers.Tables["Users"];

            foreach (User user in _users)
            {
                // Users without an account keep the blank defaults, giving empty account cells
                // instead of a 0 ID.
                if (user.Account != null)
                {
                    accountCode = user.Account.Code;
                    accountName = user.Account.Name;
                    accountId = user.Account.ID;
                }

                // Values are positional and must keep the column order of the Users table: Logon,
                // FullName, Email, DistinguishedName, Pin, SafePin, AccountID, AccountName,
                // AccountCode, DomainID, DomainName, PhysicalIdentifier.
                dsUsers.Tables["Users"].Rows.Add(user.Logon, user.FullName, user.Email, user.DistinguishedName, user.Pin, user.SecurePin,
                    accountId > 0 ? accountId.ToString() : "", accountName, accountCode,
                    user.Domain.ID, user.Domain.Name, user.PhysicalIdentifier);
                // Resetting after every row stops one user's account from being copied onto the
                // next user that has none.
                accountCode = "";
                accountName = "";
                accountId = 0;
            }

            dgvUsers.Refresh();
        }

        private void UpdateAccountsView()
        {
            // DataSet.Clear empties both tables, so the member grid is also blank until an account
            // is selected again.
            dsAccounts.Clear();
            string accountCode = "";
            string accountName = "";
            int accountId = 0;
            dgvAccounts.DataSource = dsAccounts.Tables["Accounts"];
            // The table named Users in this set is the single-column member list filled by
            // dgvAccounts_SelectionChanged.
            dgvAccountsUsers.DataSource = dsAccounts.Tables["Users"];

            foreach (Account account in _accounts)
            {
                if (account.Parent != null)
                {
                    accountId = account.Parent.ID;
                    accountName = account.Parent.Name;
                    accountCode = account.Parent.Code;
                }

                // Positional like the users row: own ID, name, code, DN, domain ID and name, then
                // the parent's ID, name and code, blank when there is no parent or its ID is 0 or
                // below.
                dsAccounts.Tables["Accounts"].Rows.Add(account.ID, account.Name, account.Code, account.DistinguishedName,
                    account.Domain.ID, account.Domain.Name,
                    accountId > 0 ? accountId.ToString() : "", accountName, accountCode);
                // Reset so a parentless account does not inherit the previous row's parent.
                accountCode = "";
                accountName = "";
                accountId = 0;
            }

            dgvAccounts.Refresh();
        }

        private void UpdateGroupsView()
        {
            // Clears the group table and the member table together, as in UpdateAccountsView.
            dsGroups.Clear();
            dgvGroups.DataSource = dsGroups.Tables["Groups"];
            dgvGroupsUsers.DataSource = dsGroups.Tables["Users"];

            foreach (Group group in _groups)
            {
                // Only group attributes go here; members are added per selection in
                // dgvGroups_SelectionChanged.
                dsGroups.Tables["Groups"].Rows.Add(group.ID, group.Name, group.DistinguishedName,
                    group.Domain.ID, group.Domain.Name);
            }

            dgvGroups.Refresh();
        }

        private Contracts.ISearcher GetLDAPSearcher()
        {
            // Fields are re-read on every search, so changes to page size, scope or timeout take
            // effect on the next click without reconnecting.
            _pageSize = int.Parse(txtPageSize.Text);
            // cbxSearchScope is a drop-down list holding only enum names, so its Text always
            // parses.
            _searchScope = (SearchScope)Enum.Parse(typeof(SearchScope), cbxSearchScope.Text);
            _searchTimeout = int.Parse(txtSearchTimeout.Text);

            Contracts.ISearcher ldapSearcher = new LdapSearcher(_connection);
            ldapSearcher.CustomParameters = _customParameters;
            ldapSearcher.PageSize = _pageSize;
            ldapSearcher.Timeout = _searchTimeout;
            ldapSearcher.PageControlIsCritical = chkPageIsCritical.Checked;
            ldapSearcher.PageControlServerSide = chkPageServerSide.Checked;
            ldapSearcher.SearchOptionsControlIsCritical = chkDomainScopeIsCritical.Checked;
            ldapSearcher.SearchOptionsControlServerSide = chkDomainScopeServerSide.Checked;
            // Size limit is parsed here and not stored; Form1_Load starts it at "0".
            ldapSearcher.SizeLimit = int.Parse(txtSizeLimit.Text);

            return ldapSearcher;
        }

        private void ValidateConnectionFields()
        {
            // Index 2 must stay the position of AuthType.External in the list filled from
            // Enum.GetNames in Form1_Load. The connect step tests the parsed enum value, so
            // reordering AuthType would make this check and the connect branch disagree.
            if (cbxAdvancedAuthType.SelectedIndex == 2)
            {
                if (string.IsNullOrWhiteSpace(txtThumbPrint.Text))
                {
                    throw new ArgumentException("You must enter a value for required fields.");
                }
            }
            else
            {
                if (string.IsNullOrWhiteSpace(txtAdvancedServerAddress.Text) ||
                    string.IsNullOrWhiteSpace(txtAdvancedDomain.Text) ||
                    string.IsNullOrWhiteSpace(txtAdvancedUsername.Text) ||
                    string.IsNullOrWhiteSpace(txtAdvancedPassword.Text))
                {
                    throw new ArgumentException("You must enter a value for required fields.");
                }
            }

            // An empty port has no characters to test and passes.
            string port = txtAdvancedPort.Text;
            for (int i = 0; i < port.Length; i++)
            {
                if (!char.IsDigit(port[i]))
                {
                    throw new ArgumentException("Port field value needs to be a number.");
                }
            }
            // The digit loop rejects signs and spaces; the TryParse below still catches values
            // that are all digits but too large for an int, such as "99999999999", and an empty
            // timeout.
            string timeout = txtAdvancedTimeout.Text;
            for (int i = 0; i < timeout.Length; i++)
            {
                if (!char.IsDigit(timeout[i]))
                {
                    throw new ArgumentException("Timeout field value needs to be a number.");
                }
            }
            int parsedTimeout;
            if (!int.TryParse(timeout, out parsedTimeout))
            {
                throw new ArgumentException("Timeout field value needs to be a number.");
            }
        }

        private void ValidateSearchFields()
        {
            // Whitespace-only filters are rejected as well as empty ones.
            if (string.IsNullOrWhiteSpace(txtFilter.Text))
            {
                throw new ArgumentException("You must specify a filter.");
            }
            int parsedValue;
            // All three fields only need to parse as int; negative values such as "-5" pass.
            if (!int.TryParse(txtPageSize.Text, out parsedValue) ||
                !int.TryParse(txtSearchTimeout.Text, out parsedValue) ||
                !int.TryParse(txtSizeLimit.Text, out parsedValue))
            {
                throw new ArgumentException("Page size, search timeout and size limit need to be numbers.");
            }
        }

        private void dgvGroups_SelectionChanged(object sender, EventArgs e)
        {
            // CurrentRow is null while the grid is empty or being rebound, so the handler does
            // nothing then.
            if (dgvGroups.CurrentRow == null) return;

            int currentGroupID = 0;
            // A cell that does not parse as an int skips the refresh and leaves the current member
            // list in place.
            if (int.TryParse(dgvGroups.CurrentRow.Cells["ID"].Value.ToString(), out currentGroupID))
            {
                dsGroups.Tables["Users"].Clear();
                // Members come from the cached search results, not a new query; if two groups
                // share an ID the first one wins.
                Group currentGroup = _groups.FirstOrDefault(g => g.ID == currentGroupID);

                if (currentGroup != null && currentGroup.Users != null)
                {
                    try
                    {
                        // Rows added before an LdapSearchException from this enumeration stay in
                        // the table and the count below includes them.
                        foreach (User user in currentGroup.Users)
                        {
                            dsGroups.Tables["Users"].Rows.Add(user.DistinguishedName);
                        }
                    }
                    catch (Exceptions.LdapSearchException ldapSearchException)
                    {
                        string exceptionMessage = ldapSearchException.Message;
                        if (ldapSearchException.InnerException != null)
                        {
                            exceptionMessage = ldapSearchException.Message + "\r\n\r\n" +
                                               ldapSearchException.InnerException.Message;
                        }
                        MessageBox.Show(exceptionMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    
                    // Drops any earlier member count: "12 groups found | 3 users found" becomes
                    // "12 groups found" before the new count is appended.
                    lblObjectsFoundCount.Text = lblObjectsFoundCount.Text.Split('|')[0].Trim();
                    // A group with no members leaves just the base count, with no "| 0 users
                    // found" suffix.
                    if (dsGroups.Tables["Users"].Rows.Count > 0)
                    {
                        lblObjectsFoundCount.Text += " | " +
                                                     string.Format("{0} users found",
                                                         dsGroups.Tables["Users"].Rows.Count);
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as dgvGroups_SelectionChanged, against the account results and the Users table
        /// in dsAccounts.
        /// </summary>
        private void dgvAccounts_SelectionChanged(object sender, EventArgs e)
        {
            if (dgvAccounts.CurrentRow == null) return;

            int currentAccountID = 0;
            if (int.TryParse(dgvAccounts.CurrentRow.Cells["ID"].Value.ToString(), out currentAccountID))
            {
                dsAccounts.Tables["Users"].Clear();
                Account currentAccount = _accounts.FirstOrDefault(a => a.ID == currentAccountID);

                if (currentAccount != null && currentAccount.Users != null)
                {
                    try
                    {
                        foreach (User user in currentAccount.Users)
                        {
                            dsAccounts.Tables["Users"].Rows.Add(user.DistinguishedName);
                        }
                    }
                    catch (Exceptions.LdapSearchException ldapSearchException)
                    {
                        string exceptionMessage = ldapSearchException.Message;
                        if (ldapSearchException.InnerException != null)
                        {
                            exceptionMessage = ldapSearchException.Message + "\r\n\r\n" +
                                               ldapSearchException.InnerException.Message;
                        }
                        MessageBox.Show(exceptionMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    
                    // Trims back to the count written by btnSearchAccounts_Click before appending
                    // this account's member count.
                    lblObjectsFoundCount.Text = lblObjectsFoundCount.Text.Split('|')[0].Trim();
                    if (dsAccounts.Tables["Users"].Rows.Count > 0)
                    {
                        lblObjectsFoundCount.Text += " | " +
                                                     string.Format("{0} users found",
                                                         dsAccounts.Tables["Users"].Rows.Count);
                    }
                }
            }
        }

        private void tabsSearch_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching tabs overwrites the filter box with a default for that object class,
            // discarding any filter typed before.
            switch (tabsSearch.SelectedTab.Name)
            {
                case "tabUsers":
                    txtFilter.Text = "objectClass=user";
                    break;
                case "tabAccounts":
                    txtFilter.Text = "objectClass=organizationalUnit";
                    break;
                case "tabGroups":
                    txtFilter.Text = "objectClass=group";
                    break;
                // This label is not the name of any page in tabsSearch, so selecting the
                // IsMemberOf page matches no case and keeps the current filter.
                case "isMemberOf":
                    break;
            }
        }

        private void btnCustomParams_Click(object sender, EventArgs e)
        {
            // The dialog is given the current dictionary to edit.
            var frmCustomParameters = new FormCustomParameters(_customParameters);
            frmCustomParameters.ShowDialog();
            // The returned dictionary is adopted whatever the dialog result, so closing the dialog
            // still replaces the stored parameters with what it holds.
            _customParameters = frmCustomParameters.CustomParameters;
        }

        private void btnFetchDNs_Click(object sender, EventArgs e)
        {
            // The list is rebuilt from scratch on each click, and the user can still type a base
            // DN that is not in it.
            cbxBaseDN.Items.Clear();
            foreach (string baseDN in _connection.FetchDNs())
            {
                cbxBaseDN.Items.Add(baseDN);
            }
            cbxBaseDN.Focus();
            // Opens the drop-down so the fetched DNs are shown at once.
            cbxBaseDN.DroppedDown = true;
        }

        private void cbxAdvancedAuthType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 2 is the same position ValidateConnectionFields treats as certificate binding;
            // there the thumbprint is required and username and password are disabled, otherwise
            // the reverse.
            txtThumbPrint.Enabled = cbxAdvancedAuthType.SelectedIndex == 2;
            txtAdvancedUsername.Enabled = txtAdvancedPassword.Enabled = !txtThumbPrint.Enabled;
        }
    }
}
