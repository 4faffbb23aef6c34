using System;
using System.IO;
using System.IO.Compression;
using tormeTro.Host.Infra.Framework.FileHelper;
using Xunit;

namespace Infra.Tests
{
    public class FileHelperTests
    {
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
            var files = FileHelper.ExtractToDirectory(MakeZip("certs/", "certs/a/host.pfx", "readme.txt"), target);

            Assert.Equal(new[] { Path.Combine(target, "host.pfx"), Path.Combine(target, "readme.txt") }, files);
            Assert.Equal("certs/a/host.pfx", File.ReadAllText(Path.Combine(target, "host.pfx")));
        }

        [Fact]
        public void ExtractToDirectory_RefusesAnEntryThatClimbsOutOfTheTarget()
        {
            string target = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Assert.Throws<IOException>(() => FileHelper.ExtractToDirectory(MakeZip("ok.txt", ".."), target));
        }
    }
}
