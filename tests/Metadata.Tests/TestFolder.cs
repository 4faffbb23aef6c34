using System;
using System.IO;

namespace Metadata.Tests
{
    internal static class TestFolder
    {
        /// <summary>
        /// A new empty folder under the temp path.
        /// </summary>
        public static string Create()
        {
            string folder = Path.Combine(Path.GetTempPath(), "metadata-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
