/*
 * Loads the top node of an organizational-unit tree for the directory configured in a Manager.
 * GetInfoAdbyOU picks the path by the manager's access provider. The framework path creates
 * DirectoryEntry objects for the server and domain, while the OpenLDAP path binds an
 * LdapConnection, with SSL when set, and reads the base DN entry. Either way the tree is cleared
 * and gets one root node labelled with the domain, and failures return false with the message in
 * MsgError.
 */
using System;
using System.Windows.Forms;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter.AccessAD
{
    public class OrganizationalUnit
    {
        private TreeView _treByOU;
        private ListView _lvwByOU;
        private ListViewColumnSorter _lvwColumnSorter;
        private System.DirectoryServices.DirectoryEntry _adRootDSE;
        private System.DirectoryServices.DirectoryEntry _adRoot;
        private string _msgError;
        private Manager _objMgr;

        /// <summary>
        /// Keeps references to the caller's controls and manager; nothing is loaded until
        /// GetInfoAdbyOU is called.
        /// </summary>
        public OrganizationalUnit(TreeView treByOU, ListView lvwByOU, Manager objMgr)
        {
            _treByOU = treByOU;
            _lvwByOU = lvwByOU;
            _objMgr = objMgr;
        }

        public string MsgError
        {
            get { return _msgError; }
        }

        public TreeView TreByOU
        {
            get { return _treByOU; }
        }

        /// <summary>
        /// Returns false without setting MsgError when the provider number matches neither known
        /// provider.
        /// </summary>
        public bool GetInfoAdbyOU()
        {
            if (_objMgr.ADAccessProvider == (int) UserImporterSettings.ActiveDirectoryAccessProvider.ActiveDirectoryFrameworkAccess)
            {
                return GetInfoADByOUByLDAP();
            }

            if (_objMgr.ADAccessProvider == (int) UserImporterSettings.ActiveDirectoryAccessProvider.OpenLDAPProtocolAccess)
            {
                return GetInfoADByOUByOpenLDAP();
            }

            return false;
        }

        private bool GetInfoADByOUByLDAP()
        {
            // A new sorter is attached to the list view on each load, so any earlier sort order is
            // replaced.
            _lvwColumnSorter = new ListViewColumnSorter();
            _lvwByOU.ListViewItemSorter = _lvwColumnSorter;

            try
            {
                // The user name here is prefixed with the server address and a backslash, unlike
                // the domain entry below, which uses the plain name.
                _adRootDSE = new System.DirectoryServices.DirectoryEntry("LDAP://" + _objMgr.ADServerAddress,
                                                                         _objMgr.ADServerAddress + "\\" + _objMgr.ADUsername,
                                                                         _objMgr.ADPassword);

                _adRoot = new System.DirectoryServices.DirectoryEntry("LDAP://" + _objMgr.ADDomain, _objMgr.ADUsername,
                                                                      _objMgr.ADPassword);

                TreeNode newRootNode = new TreeNode(_objMgr.ADDomain, 0, 0);
                // Later code that expands the tree must expect a DirectoryEntry in the root Tag
                // for this provider.
                newRootNode.Tag = _adRoot;

                _treByOU.Nodes.Clear();
                _treByOU.Nodes.Add(newRootNode);

            }
            catch (System.Exception ex)
            {
                _msgError = ResourceHelper.GetString("ConnectionWithFromADfailled") + "\r\n" + ex.Message;
                return false;
            }

            return true;
        }

        private bool GetInfoADByOUByOpenLDAP()
        {
            _lvwColumnSorter = new ListViewColumnSorter();
            _lvwByOU.ListViewItemSorter = _lvwColumnSorter;

            try
            {
                var connection = new System.DirectoryServices.Protocols.LdapConnection($"{_objMgr.ADServerAddress}:{_objMgr.ADPort}");
                connection.AuthType = System.DirectoryServices.Protocols.AuthType.Basic;
                connection.SessionOptions.ProtocolVersion = 3;
                // Allows up to ten minutes per request, much longer than the Settings.LdapsTimeout
                // used by Manager.Authenticate.
                connection.Timeout = TimeSpan.FromMinutes(10);

                if (_objMgr.ADUseSSL)
                {
                    connection.SessionOptions.SecureSocketLayer = true;

                    // Without certificate validation, every server certificate is accepted.
                    if (!_objMgr.ADValidateCertificate)
                        connection.SessionOptions.VerifyServerCertificate = (con, cert) => true;
                }


                connection.Bind(new System.Net.NetworkCredential(_objMgr.ADUsername, _objMgr.ADPassword));

                var filter = "(objectClass=*)";

                // Base scope returns only the entry named by ADBaseDN itself, not its children.
                var request = new System.DirectoryServices.Protocols.SearchRequest(_objMgr.ADBaseDN, filter,
                    System.DirectoryServices.Protocols.SearchScope.Base, "*");

                var pageResultRequestControl = new System.DirectoryServices.Protocols.PageResultRequestControl(500);
                request.Controls.Add(pageResultRequestControl);

                var response = (System.DirectoryServices.Protocols.SearchResponse)connection.SendRequest(request);

                TreeNode newRootNode = new TreeNode(_objMgr.ADDomain, 0, 0);
                // The root Tag holds a SearchResultEntry here; if the base DN returns no entry,
                // indexing throws and the catch reports the failure.
                newRootNode.Tag = response.Entries[0];

                _treByOU.Nodes.Clear();
                _treByOU.Nodes.Add(newRootNode);

            }
            catch (System.Exception ex)
            {
                _msgError = ResourceHelper.GetString("ConnectionWithFromADfailled") + "\r\n" + ex.Message;
                return false;
            }

            return true;
        }
    }
}
