/*
 * Checks that AliasesManager.Save writes a gzip-compressed .ald file that the content constructor
 * reads back into the enterprise key and alias list.
 */
using System.IO;
using System.Text;
using JalvaTec.tormeTro.Common.Metadata.AliasesData;
using Xunit;

namespace Metadata.Tests
{
    public class AliasesDataTests
    {
        [Fact]
        public void Save_WritesAGZippedAldFile_ThatTheContentConstructorReadsBack()
        {
            string folder = TestFolder.Create();
            // Generate supplies the file name, whose prefix is asserted below.
            string name = new AliasesManager().Generate();

            var writer = new AliasesManager();
            writer.EnterpriseKey = "EK-ALD";
            writer.FullPathALD = Path.Combine(folder, name);
            writer.AliasCollection = new Aliases();
            writer.AliasCollection.Add(new Alias { MainDomainName = "MAIN", MainLogonName = "ann", MainFullName = "Ann Lee", SlaveDomainName = "BRANCH", SlaveLogonName = "alee" });
            writer.AliasCollection.Add(new Alias { MainDomainName = "MAIN", MainLogonName = "bob", SlaveDomainName = "BRANCH", SlaveLogonName = "bsmith" });
            writer.Save();

            // The file is found by extension, and its path is what the reader must report.
            string file = Directory.GetFiles(folder, "*.ald")[0];
            Assert.StartsWith("01-10-AliasesData-", name);
            // 0x1f is the first byte of a gzip header.
            Assert.Equal(0x1f, File.ReadAllBytes(file)[0]);

            // Code page 28591 maps each byte to one character of the same value, so the compressed
            // bytes reach the constructor unchanged.
            var reader = new AliasesManager(file, File.ReadAllText(file, Encoding.GetEncoding(28591)));

            Assert.Equal(file, reader.FullPathALD);
            Assert.Equal("EK-ALD", reader.EnterpriseKey);
            Assert.Equal(2, reader.AliasCollection.Count);
            Assert.Equal("Ann Lee", reader.AliasCollection[0].MainFullName);
            Assert.Equal("alee", reader.AliasCollection[0].SlaveLogonName);
            // An alias saved without MainFullName reads back as an empty string, not null.
            Assert.Equal("", reader.AliasCollection[1].MainFullName);
            Assert.Equal("bsmith", reader.AliasCollection[1].SlaveLogonName);
        }
    }
}
