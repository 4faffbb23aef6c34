/*
 * Returns the whole text of Settings.config, read relative to the working directory, as the
 * culture name. Returns "pt-BR" when reading fails for any reason.
 */
using System;
using System.IO;

namespace tormeTro.Host.Tools.TroubleshootTool.Language
{
    public class LanguageSetting
    {
        public static string LoadCulture()
        {
            try
            {
                return File.ReadAllText(@"Settings.config");
            }
            catch (Exception)
            {
                return "pt-BR";
            }
        }
    }
}
