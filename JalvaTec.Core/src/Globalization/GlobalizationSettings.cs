using System.Globalization;
using System.Threading;
using JalvaTec.Core.Win32;

namespace JalvaTec.Core.Globalization
{
    /// <summary>
    /// The user interface language, kept in HKLM\SOFTWARE\JalvaTec\Framework\Globalization\LocalizeLanguage.
    /// </summary>
    public static class GlobalizationSettings
    {
        private const string GLOBALIZATION_KEY = @"SOFTWARE\JalvaTec\Framework\Globalization";
        private const string LOCALIZE_LANGUAGE = "LocalizeLanguage";

        /// <summary>
        /// Culture name set for the product (e.g. "pt-BR", "en-US", "es-ES"). When none is set, the
        /// current user interface culture of the thread.
        /// </summary>
        public static string LocalizeLanguage
        {
            get
            {
                string language = Registry.Read64(RegistryRoot.LocalMachine, GLOBALIZATION_KEY, LOCALIZE_LANGUAGE, string.Empty);
                return string.IsNullOrEmpty(language) ? Thread.CurrentThread.CurrentUICulture.Name : language;
            }
        }

        /// <summary>
        /// Applies <see cref="LocalizeLanguage"/> to the culture and user interface culture of the
        /// current thread.
        /// </summary>
        public static void InitializeCulture()
        {
            CultureInfo culture = new CultureInfo(LocalizeLanguage);
            InitializeCulture(culture, culture);
        }

        /// <summary>
        /// Applies the given cultures to the current thread.
        /// </summary>
        public static void InitializeCulture(CultureInfo culture, CultureInfo uiCulture)
        {
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = uiCulture;
        }
    }
}
