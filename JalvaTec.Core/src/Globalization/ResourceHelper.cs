using System.Globalization;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;

namespace JalvaTec.Core.Globalization
{
    /// <summary>
    /// Looks up the product's user interface texts (Strings.resx) in the current user interface
    /// culture.
    /// </summary>
    public static class ResourceHelper
    {
        private static readonly ResourceManager _resourceManager =
            new ResourceManager("JalvaTec.Core.Globalization.Strings", typeof(ResourceHelper).Assembly) { IgnoreCase = true };

        private static readonly Regex _argument = new Regex("'([^']*)'");

        /// <summary>
        /// Returns the text of <paramref name="key"/>. A key may carry its arguments after a comma,
        /// each in single quotes (<c>"FileInvalidFormat,'a.txt'"</c>); they fill the text's
        /// placeholders. A key with no text is returned as it is.
        /// </summary>
        public static string GetString(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return key;
            }

            string text = _resourceManager.GetString(key);
            if (text != null)
            {
                return text;
            }

            int comma = key.IndexOf(',');
            if (comma > 0)
            {
                string format = _resourceManager.GetString(key.Substring(0, comma));
                if (format != null)
                {
                    object[] arguments = _argument.Matches(key.Substring(comma + 1)).Cast<Match>().Select(m => (object)m.Groups[1].Value).ToArray();
                    return string.Format(CultureInfo.CurrentCulture, format, arguments);
                }
            }
            return key;
        }
    }
}
