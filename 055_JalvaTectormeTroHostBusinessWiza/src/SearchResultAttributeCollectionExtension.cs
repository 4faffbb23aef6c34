using System.DirectoryServices.Protocols;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter
{
    /// <summary>
    /// Contains(attributeName) of the LDAP result attributes, which the card ID import asks before
    /// reading an attribute; the System.DirectoryServices.Protocols stand-in has only the indexer,
    /// which gives null for an attribute the entry lacks. An instance Contains, once the stand-in
    /// has one, takes precedence over this.
    /// </summary>
    internal static class SearchResultAttributeCollectionExtension
    {
        public static bool Contains(this SearchResultAttributeCollection attributes, string attributeName)
        {
            return attributes[attributeName] != null;
        }
    }
}
