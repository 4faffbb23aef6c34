/*
 * Tests FileHelper.ExtractToDirectory on zips built at run time. One test checks that folder paths
 * are flattened and folder entries skipped. The other checks that entries resolving outside the
 * target, including a sibling whose name shares the target's prefix, throw IOException.
 */
using System;
using System.IO;
using System.IO.Compression;
using tormeTro.Host.Infra.Framework.FileHelper;
using Xunit;

namespace Infra.Tests
{
    public class FileHelperTests
    {
        /// <summary>
        /// Each entry's content is its own name, so an extracted file shows which entry it came
        /// from.
        /// </summary>
        private static string MakeZip(params string[] entries)
        {
            string zip = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                foreach (string entry in entries)
                {
                    using (StreamWriter writer = new StreamWriter(archive.CreateEntry(entry).Open()))
                    {
                        writer.Write(entry);
                    }
                }
            }
            return zip;
        }

        [Fact]
        public void ExtractToDirectory_FlattensFoldersAndSkipsFolderEntries()
        {
            string target = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // "certs/" is a folder entry and yields no file. "certs/a/host.pfx" lands directly in
            // the target as host.pfx.
            var files = FileHelper.ExtractToDirectory(MakeZip("certs/", "certs/a/host.pfx", "readme.txt"), target);

            // Returned paths follow archive order.
            Assert.Equal(new[] { Path.Combine(target, "host.pfx"), Path.Combine(target, "readme.txt") }, files);
            Assert.Equal("certs/a/host.pfx", File.ReadAllText(Path.Combine(target, "host.pfx")));
        }

        [Fact]
        public void ExtractToDirectory_RefusesAnEntryThatClimbsOutOfTheTarget()
        {
            string target = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // The ".." entry throws even though "ok.txt" comes before it.
            Assert.Throws<IOException>(() => FileHelper.ExtractToDirectory(MakeZip("ok.txt", ".."), target));
            // A sibling whose name starts with the target's name is outside it too.
            // The archive is marked as made on Unix, so the entry's Name keeps its backslash, as zip tools there write it.
            string zip = MakeZip("..\\prefix-sibling.txt");
            byte[] bytes = File.ReadAllBytes(zip);
            // 0x02014b50 is the zip central directory header signature. The bound keeps both the
            // 4-byte read at i and the write at i + 5 inside the array.
            for (int i = 0; i + 5 < bytes.Length; i++)
            {
                if (BitConverter.ToInt32(bytes, i) == 0x02014b50)
                {
                    // Offset 5 is the high byte of "version made by", the host system. 3 marks
                    // Unix.
                    bytes[i + 5] = 3;
                }
            }
            File.WriteAllBytes(zip, bytes);
            // The target is target/prefix. The entry resolves to target/prefix-sibling.txt, whose
            // path string begins with the target's path but lies outside it.
            Assert.Throws<IOException>(() => FileHelper.ExtractToDirectory(zip, Path.Combine(target, "prefix")));
        }
    }
}
