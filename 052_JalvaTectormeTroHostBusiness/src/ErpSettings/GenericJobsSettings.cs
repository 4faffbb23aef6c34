/*
 * Two static settings for importing generic job files, kept in the shared Settings store. The
 * switch defaults to false and the folder to an empty string.
 */
namespace JalvaTec.tormeTro.Host.Business.ErpSettings
{
    /// <summary>
    /// Generic job files (.gld) import.
    /// </summary>
    public class GenericJobsSettings : Settings
    {
        public static bool GenericJobsEnabled
        {
            get { return GetBool("GenericJobsEnabled", false); }
            set { Set("GenericJobsEnabled", value.ToString()); }
        }

        public static string GenericJobsFolder
        {
            get { return Get("GenericJobsFolder") ?? string.Empty; }
            set { Set("GenericJobsFolder", value); }
        }
    }
}
