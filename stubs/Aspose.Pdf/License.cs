// Stand-in for Aspose.Pdf (Aspose.PDF for .NET): the licence call that 071's PdfConverter makes
// before every conversion. Like the library, SetLicense looks for the named file as given, beside
// this assembly, beside the calling assembly and beside the entry assembly, and fails when it is
// not there. This stand-in can verify no licence, so a file that is found is refused as well: the
// component stays unlicensed (evaluation mode: only the first four pages of a document are
// rendered).
using System;
using System.IO;
using System.Reflection;

namespace Aspose.Pdf
{
    /// <summary>
    /// Applies a licence to the component.
    /// </summary>
    public class License
    {
        /// <summary>
        /// True once a licence was applied; the stand-in never applies one.
        /// </summary>
        internal static bool IsLicensed
        {
            get { return false; }
        }

        /// <summary>
        /// Applies the licence in file <paramref name="licenseName"/> (a full path or a bare file
        /// name). Throws FileNotFoundException when the file cannot be found and
        /// InvalidOperationException when it holds no valid licence.
        /// </summary>
        public void SetLicense(string licenseName)
        {
            if (licenseName == null)
                throw new ArgumentNullException("licenseName");

            string path = Find(licenseName, Assembly.GetCallingAssembly());
            if (path == null)
                throw new FileNotFoundException("Cannot find license '" + licenseName + "'.", licenseName);

            throw new InvalidOperationException("The license '" + path + "' is not valid: it cannot be verified.");
        }

        private static string Find(string licenseName, Assembly caller)
        {
            if (File.Exists(licenseName))
                return Path.GetFullPath(licenseName);

            string fileName = Path.GetFileName(licenseName);
            foreach (Assembly assembly in new[] { typeof(License).Assembly, caller, Assembly.GetEntryAssembly() })
            {
                if (assembly == null || string.IsNullOrEmpty(assembly.Location))
                    continue;
                string candidate = Path.Combine(Path.GetDirectoryName(assembly.Location), fileName);
                if (File.Exists(candidate))
                    return candidate;
            }
            return null;
        }
    }
}
