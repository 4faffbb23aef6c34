// Stand-in for System.DirectoryServices.Protocols (over Mono's Novell.Directory.Ldap): the search
// request that 009, 055 and 056 send through LdapConnection.SendRequest.
using System.Collections.Specialized;
using System.ComponentModel;

namespace System.DirectoryServices.Protocols
{
    /// <summary>
    /// A request sent with LdapConnection.SendRequest.
    /// </summary>
    public abstract class DirectoryRequest
    {
        private readonly DirectoryControlCollection _controls = new DirectoryControlCollection();

        internal DirectoryRequest()
        {
        }

        /// <summary>The controls sent with the request.</summary>
        public DirectoryControlCollection Controls
        {
            get { return _controls; }
        }
    }

    /// <summary>
    /// An LDAP search.
    /// </summary>
    public class SearchRequest : DirectoryRequest
    {
        /// <param name="distinguishedName">Base entry of the search.</param>
        /// <param name="ldapFilter">RFC 4515 filter; null or empty means (objectClass=*).</param>
        /// <param name="searchScope">Depth of the search.</param>
        /// <param name="attributeList">Attributes to return; none means all user attributes.</param>
        public SearchRequest(string distinguishedName, string ldapFilter, SearchScope searchScope, params string[] attributeList)
        {
            if (searchScope < SearchScope.Base || searchScope > SearchScope.Subtree)
                throw new InvalidEnumArgumentException("searchScope", (int)searchScope, typeof(SearchScope));
            DistinguishedName = distinguishedName;
            Filter = ldapFilter;
            Scope = searchScope;
            Attributes = new StringCollection();
            if (attributeList != null)
            {
                foreach (string attribute in attributeList)
                {
                    if (attribute == null)
                        throw new ArgumentException("An attribute name is null.", "attributeList");
                    Attributes.Add(attribute);
                }
            }
        }

        internal string DistinguishedName { get; private set; }

        internal string Filter { get; private set; }

        internal SearchScope Scope { get; private set; }

        internal StringCollection Attributes { get; private set; }
    }
}
