/*
 * Static properties over the shared Settings store for the Cypress ERP integration; each one reads
 * or writes a single named key. The enable switch defaults to false when the key is unset.
 */
namespace JalvaTec.tormeTro.Host.Business.ErpSettings
{
    /// <summary>
    /// Cypress ERP integration: where its job files are dropped and which domain the users get.
    /// </summary>
    public class ErpCypressSettings : Settings
    {
        public static bool ErpCypressEnabled
        {
            get { return GetBool("ErpCypressEnabled", false); }
            // bool.ToString stores the text "True" or "False".
            set { Set("ErpCypressEnabled", value.ToString()); }
        }

        public static string CypressFolder
        {
            // A missing key reads as an empty string rather than null, and the same holds for the
            // three string settings below.
            get { return Get("CypressFolder") ?? string.Empty; }
            set { Set("CypressFolder", value); }
        }

        public static string CypressDomain
        {
            get { return Get("CypressDomain") ?? string.Empty; }
            set { Set("CypressDomain", value); }
        }

        public static string CypressFileName
        {
            get { return Get("CypressFileName") ?? string.Empty; }
            set { Set("CypressFileName", value); }
        }

        public static string CypressQueuesFileName
        {
            get { return Get("CypressQueuesFileName") ?? string.Empty; }
            set { Set("CypressQueuesFileName", value); }
        }
    }
}
