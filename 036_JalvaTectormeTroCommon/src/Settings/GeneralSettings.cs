/*
 * Exposes the WorkFolder setting stored under the local-machine registry key
 * Software\JalvaTec\tormeTro. Each get or set goes straight to the registry through Read64 and
 * Write64, with no caching.
 */
using JalvaTec.Core.Win32;

namespace JalvaTec.tormeTro.Common.Settings
{
    public class GeneralSettings
    {
        #region Properties

        private const RegistryRoot HKLM = RegistryRoot.LocalMachine;
        private const string PATH_KEY_TORMETRO_SERVER_MAIL = @"Software\JalvaTec\tormeTro\Server\Mail";
        private const string PATH_KEY_TORMETRO = @"Software\JalvaTec\tormeTro";

        #endregion Properties

        #region Methods

        public GeneralSettings()
        {}

        #endregion Methods

        #region Properties(_Internal)

        public static string WorkFolder
        {
            get
            {
                // Passes string.Empty as the fallback value, and ToString turns the returned
                // object into the folder path.
                return Registry.Read64(HKLM, PATH_KEY_TORMETRO, "WorkFolder", string.Empty).ToString();
            }
            set
            {
                Registry.Write64(HKLM, PATH_KEY_TORMETRO, "WorkFolder", value);
            }
        }

        #endregion Properties(_Internal)
    }
}
