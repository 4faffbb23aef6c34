/*
 * Unpacks a zip archive into one flat destination folder, writing each file entry by its bare name
 * and returning the full paths written, in archive order; an entry resolving outside that folder
 * aborts the call with an IOException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace tormeTro.Host.Infra.Framework.FileHelper
{
    /// <summary>
    /// File helper
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// Extracts to directory.
        /// </summary>
        /// <param name="zipFile">The zip file.</param>
        /// <param name="destinationDirectoryName">Destination directory name.</param>
        /// <returns>List. </returns>
        public static List<string> ExtractToDirectory(string zipFile, string destinationDirectoryName)
        {
            using (ZipArchive archive = ZipFile.OpenRead(zipFile))
            {
                // Ending the prefix with a separator keeps C:\out from matching a sibling such as
                // C:\out2\a.txt in the containment checks.
                string targetDir = Directory.CreateDirectory(destinationDirectoryName).FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

                List<string> unzippedFiles = new List<string>();

                // extract all files
                foreach (ZipArchiveEntry file in archive.Entries)
                {
                    // Folder entries such as docs/ have an empty Name and are skipped.
                    if (string.IsNullOrEmpty(file.Name))
                    {
                        continue;
                    }

                    // check if file is on the destination directory
                    if ((Path.GetFullPath(Path.Combine(targetDir, file.Name)).StartsWith(targetDir, StringComparison.OrdinalIgnoreCase)) == false)
                    {
                        // file outside of targetDir.
                        throw new IOException("Trying to extract file outside of destination directory.");
                    }

                    string targetFileFullName = Path.GetFullPath(Path.Combine(targetDir, file.Name));

                    if (targetFileFullName.StartsWith(targetDir, StringComparison.Ordinal))
                    {
                        // Because only Name is used, a/x.txt and b/x.txt both land on x.txt; the
                        // later entry overwrites the earlier and both paths are listed.
                        file.ExtractToFile(targetFileFullName, true);

                        unzippedFiles.Add(targetFileFullName);
                    }
                }

                return unzippedFiles;
            }
        }
    }
}
