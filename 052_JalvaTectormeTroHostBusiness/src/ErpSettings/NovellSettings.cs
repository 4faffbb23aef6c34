namespace JalvaTec.tormeTro.Host.Business.ErpSettings
{
    /// <summary>
    /// Novell print log import: folder, domain, whether history is kept and the job titles left out.
    /// </summary>
    public class NovellSettings : Settings
    {
        public static bool NovellEnabled
        {
            get { return GetBool("NovellEnabled", false); }
            set { Set("NovellEnabled", value.ToString()); }
        }

        public static bool NovellEnabledHistory
        {
            get { return GetBool("NovellEnabledHistory", false); }
            set { Set("NovellEnabledHistory", value.ToString()); }
        }

        public static string NovellFolder
        {
            get { return Get("NovellFolder") ?? string.Empty; }
            set { Set("NovellFolder", value); }
        }

        public static string NovellDomain
        {
            get { return Get("NovellDomain") ?? string.Empty; }
            set { Set("NovellDomain", value); }
        }

        /// <summary>
        /// Kept as one '|'-separated row; no row is an empty list.
        /// </summary>
        public static string[] NovellBlockedTitle
        {
            get
            {
                string value = Get("NovellBlockedTitle");
                return string.IsNullOrEmpty(value) ? new string[0] : value.Split('|');
            }
            set { Set("NovellBlockedTitle", string.Join("|", value ?? new string[0])); }
        }
    }
}
