/*
 * Fetches the people in the configured directory, keeps those whose location lies under one of the
 * chosen OU paths, and fills a DataSet table named Usuarios with a Name and a Property column for
 * each. GetInfoADByProperty searches through DirectorySearcher, unless SSL is on, in which case
 * GetInfoADByPropertySsl pages through an LdapConnection search instead. Both turn each entry's
 * distinguished name into a backslash path with GetObjectPath and test it against the filter list
 * in ValidateObjectPath. A missing attribute becomes "-", and loading stops after 510 rows. Errors
 * return false with the exception message in MsgError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.UsersImporter.AccessAD
{
    public class Property
    {
        private Manager _objMgr;
        private string _msgError;
        private System.Data.DataSet _dsUsers;

        public Property(Manager objMgr)
        {
            _objMgr = objMgr;
            // The DataSet is created once per instance, and each successful load adds its table to
            // it.
            _dsUsers = new System.Data.DataSet();
        }

        public string MsgError
        {
            get { return _msgError; }
        }

        public System.Data.DataSet DSUsers
        {
            get { return _dsUsers; }
        }

        /// <summary>
        /// Valida se o objeto pertence as OUPaths que convém a importação
        /// </summary>
        /// <param name="checkedListOUFilter"></param>
        /// <param name="distinguishedName"></param>
        /// <returns></returns>
        private bool ValidateObjectPath(string distinguishedName, List<string> checkedListOUFilter)
        {
            var objPath = GetObjectPath(distinguishedName);

            foreach (var ouPath in checkedListOUFilter)
            {
                if (objPath.StartsWith(ouPath, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        private string GetObjectPath(string distinguishedName)
        {
            StringBuilder sb = new StringBuilder();

            var baseIndex = distinguishedName.IndexOf("DC=", StringComparison.InvariantCultureIgnoreCase);
            // A name that starts with DC= has no OU part, so it maps to the root path \.
            if (baseIndex == 0)
                return @"\";

            // The Substring stops one character early so the comma before DC= is not kept; with no
            // DC= at all the whole name is used.
            if (baseIndex > 0)
                distinguishedName = distinguishedName.Substring(0, baseIndex - 1);

            var splits = distinguishedName.Split('=', ',').ToList();
            splits.Reverse();

            for (var i = 0; i < splits.Count; i++)
            {
                if (i % 2 == 0)
                {
                    sb.Append(@"\").Append(splits[i]);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Must run once per instance: a second successful search would add another table named
        /// Usuarios, which the DataSet rejects with an exception that the catch turns into false.
        /// </summary>
        public bool GetInfoADByProperty(List<string> checkedListOUFilter)
        {
            if (_objMgr.ADUseSSL)
            {
                return GetInfoADByPropertySsl(checkedListOUFilter);
            }

            System.Data.DataTable dt = new System.Data.DataTable("Usuarios");
            dt.Columns.Add("Name", Type.GetType("System.String"));
            dt.Columns.Add("Property", Type.GetType("System.String"));


            System.Data.DataRow dr;
            System.DirectoryServices.DirectoryEntry oRoot = null;

            try
            {
                if (_objMgr.ADAccessProvider == (int) UserImporterSettings.ActiveDirectoryAccessProvider.ActiveDirectoryFrameworkAccess)
                {
                    oRoot = new System.DirectoryServices.DirectoryEntry("LDAP://" + _objMgr.ADDomain, _objMgr.ADUsername,
                                                                    _objMgr.ADPassword);
                }
                else if (_objMgr.ADAccessProvider == (int) UserImporterSettings.ActiveDirectoryAccessProvider.OpenLDAPProtocolAccess)
                {
                    // The OpenLDAP entry includes the port and base DN in its path and uses a
                    // simple bind.
                    oRoot = new System.DirectoryServices.DirectoryEntry($"LDAP://{_objMgr.ADServerAddress}:{_objMgr.ADPort}/{_objMgr.ADBaseDN}", _objMgr.ADUsername, _objMgr.ADPassword, System.DirectoryServices.AuthenticationTypes.None);
                }


                System.DirectoryServices.DirectorySearcher dsSearcher = new System.DirectoryServices.DirectorySearcher(oRoot);

                if (_objMgr.ADAccessProvider == (int) UserImporterSettings.ActiveDirectoryAccessProvider.ActiveDirectoryFrameworkAccess)
                {
                    dsSearcher.Filter = "(& (objectclass=user)(objectcategory=person))";
                }
                else
                {
                    dsSearcher.Filter = "(|(objectClass=OpenLDAPperson)(objectClass=person))";
                }

                dsSearcher.SearchScope = System.DirectoryServices.SearchScope.Subtree;
                // Page size lets the searcher fetch results in batches, while SizeLimit caps how
                // many the server returns in total.
                dsSearcher.PageSize = _objMgr.ADPageSize;
                dsSearcher.SizeLimit = _objMgr.ADSizeLimit;

                System.DirectoryServices.SearchResultCollection results = dsSearcher.FindAll();

                int iIndexCategory;
                int iCont = 0;
                foreach (System.DirectoryServices.SearchResult oResult in results)
                {
                    var path = oResult.Path;
                    var baseIndex = path.IndexOf('/', 7);
                    if (baseIndex >= 0 && path.Length > + baseIndex + 1)
                        path = path.Substring(baseIndex + 1);

                    if (ValidateObjectPath(path, checkedListOUFilter))
                    {
                        iIndexCategory = 0;
                        if (_objMgr.ADAccessProvider == (int) UserImporterSettings.ActiveDirectoryAccessProvider.ActiveDirectoryFrameworkAccess)
                        {
                            // For the framework provider an entry is kept only when its
                            // objectcategory value contains CN=Person; otherwise IndexOf gives -1
                            // and the row is skipped.
                            iIndexCategory = oResult.Properties["objectcategory"][0].ToString().IndexOf("CN=Person", 0, StringComparison.Ordinal);
                        }

                        if (iIndexCategory >= 0 || _objMgr.ADAccessProvider == (int) UserImporterSettings.ActiveDirectoryAccessProvider.OpenLDAPProtocolAccess)
                        {
                            dr = dt.NewRow();
                            try
                            {
                                // A missing attribute yields an empty value collection, so
                                // indexing [0] throws and the catch writes "-".
                                dr["Name"] = oResult.Properties[_objMgr.ADPropertyFullName][0];
                            }
                            catch
                            {
                                dr["Name"] = "-";
                            }
                            try
                            {
                                dr["Property"] = oResult.Properties[_objMgr.ADPropertyName][0];
                            }
                            catch
                            {
                                dr["Property"] = "-";
                            }

                            dt.Rows.Add(dr);
                            iCont++;

                            // Stops after 510 accepted rows, counting only entries that passed the
                            // OU filter.
                            if (iCont >= 510)
                                break;
                        }
                    }
                }

                _dsUsers.Tables.Add(dt);
            }
            catch (System.Exception ex)
            {
                _msgError = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs for either access provider whenever SSL is on, and always uses the
        /// person/OpenLDAPperson filter without the objectcategory check.
        /// </summary>
        private bool GetInfoADByPropertySsl(List<string> checkedListOUFilter)
        {
            System.Data.DataTable dt = new System.Data.DataTable("Usuarios");
            dt.Columns.Add("Name", Type.GetType("System.String"));
            dt.Columns.Add("Property", Type.GetType("System.String"));


            try
            {

                var connection = new System.DirectoryServices.Protocols.LdapConnection($"{_objMgr.ADServerAddress}:{_objMgr.ADPort}");
                connection.AuthType = System.DirectoryServices.Protocols.AuthType.Basic;
                connection.SessionOptions.ProtocolVersion = 3;

                if (_objMgr.ADUseSSL)
                {
                    connection.SessionOptions.SecureSocketLayer = true;

                    if (!_objMgr.ADValidateCertificate)
                        connection.SessionOptions.VerifyServerCertificate = (con, cert) => true;
                }

                connection.Bind(new System.Net.NetworkCredential(_objMgr.ADUsername, _objMgr.ADPassword));

                var filter = "(|(objectClass=OpenLDAPperson)(objectClass=person))";

                // Only the full-name and property attributes are requested, the same two columns
                // filled below.
                var request = new System.DirectoryServices.Protocols.SearchRequest(_objMgr.ADBaseDN, filter,
                    System.DirectoryServices.Protocols.SearchScope.Subtree, _objMgr.ADPropertyFullName, _objMgr.ADPropertyName);



                var entries = new List<System.DirectoryServices.Protocols.SearchResultEntry>();
                var pageControl = new System.DirectoryServices.Protocols.PageResultRequestControl(_objMgr.ADPageSize);
                request.Controls.Add(pageControl);

                // Pages through the results: each response's cookie is sent back with the next
                // request, and an absent or empty cookie means the last page has arrived.
                while (true)
                {
                    var response = (System.DirectoryServices.Protocols.SearchResponse)connection.SendRequest(request);
                    // Every page is collected before filtering, so the 510-row cap below does not
                    // shorten the search itself.
                    entries.AddRange(response.Entries.Cast<System.DirectoryServices.Protocols.SearchResultEntry>());

                    var pageResponse = response.Controls.OfType<System.DirectoryServices.Protocols.PageResultResponseControl>().FirstOrDefault();
                    if (pageResponse == null || pageResponse.Cookie == null || pageResponse.Cookie.Length == 0)
                        break;

                    pageControl.Cookie = pageResponse.Cookie;
                }

                int iCont = 0;
                foreach (System.DirectoryServices.Protocols.SearchResultEntry result in entries)
                {
                    // SearchResultEntry already carries the distinguished name, so no LDAP URL
                    // prefix has to be removed here.
                    if (ValidateObjectPath(result.DistinguishedName, checkedListOUFilter))
                    {
                        var dr = dt.NewRow();

                        try
                        {
                            // A missing attribute makes the indexer return null, the [0] access
                            // throws, and the catch writes "-".
                            dr["Name"] = result.Attributes[_objMgr.ADPropertyFullName][0].ToString();
                        }
                        catch
                        {
                            dr["Name"] = "-";
                        }

                        try
                        {
                            dr["Property"] = result.Attributes[_objMgr.ADPropertyName][0].ToString();
                        }
                        catch
                        {
                            dr["Property"] = "-";
                        }


                        dt.Rows.Add(dr);
                        iCont++;

                        if (iCont >= 510)
                            break;

                    }
                }

                _dsUsers.Tables.Add(dt);
            }
            catch (System.Exception ex)
            {
                _msgError = ex.Message;
                return false;
            }

            return true;
        }
    }
}
