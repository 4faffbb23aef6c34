using System.Collections.Generic;

namespace dalvaLin.Agent.SDK.Common.Helpers
{
    internal static class StringHelper
    {
        /// <summary>
        /// Joins the values with the separator; a null list gives an empty string.
        /// </summary>
        public static string ConcatenateStrings(IEnumerable<string> values, string separator)
        {
            return values == null ? string.Empty : string.Join(separator, values);
        }
    }
}
