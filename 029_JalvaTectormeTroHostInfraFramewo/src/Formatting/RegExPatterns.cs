/*
 * Regex accepting only non-empty strings of ASCII letters and digits.
 */
namespace JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Formatting
{
    public class RegExPatterns
    {
        public static string ValidCard
        {
            get { return @"^[A-Za-z0-9]+$"; }
        }
    }
}
