/*
 * Exposes SAP integration settings as static properties, each reading and writing one named key
 * through the inherited Settings helpers; this class keeps no state of its own, so every access
 * calls those helpers again.
 */
using System;

namespace JalvaTec.tormeTro.Host.Business.ErpSettings
{
    /// <summary>
    /// SAP ERP integration: the spool folder, the users' domain and the daily processing time.
    /// </summary>
    public class ErpSapSettings : Settings
    {
        public static bool ErpSAPEnabled
        {
            get { return GetBool("ErpSAPEnabled", false); }
            // The flag is stored as the text from bool.ToString, that is "True" or "False".
            set { Set("ErpSAPEnabled", value.ToString()); }
        }

        public static string SAPFolder
        {
            // A null from Get becomes an empty string, so callers of this property never receive
            // null.
            get { return Get("SAPFolder") ?? string.Empty; }
            set { Set("SAPFolder", value); }
        }

        public static string SAPDomain
        {
            get { return Get("SAPDomain") ?? string.Empty; }
            set { Set("SAPDomain", value); }
        }

        /// <summary>
        /// Only the time of day is used.
        /// </summary>
        public static DateTime ERPProcessTime
        {
            get { return GetDate("ERPProcessTime"); }
            set { SetDate("ERPProcessTime", value); }
        }

        public static bool SAPAutoSearchEnabled
        {
            get { return GetBool("SAPAutoSearchEnabled", false); }
            set { Set("SAPAutoSearchEnabled", value.ToString()); }
        }

        public static bool SAPEnabledLOCL
        {
            get { return GetBool("SAPEnabledLOCL", false); }
            set { Set("SAPEnabledLOCL", value.ToString()); }
        }
    }
}
