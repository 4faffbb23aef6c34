/*
 * These tests check that quota files survive a round trip. A writer QuoteManager gets a path, an
 * enterprise key, a quota type and its account quotas, and Save writes them out. A second
 * QuoteManager is then built from that path, or from the packed ContentXML, and must give back the
 * same values. The second test repeats the round trip under a culture whose number and date
 * formats differ from the invariant ones.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using JalvaTec.tormeTro.Common.Metadata.General;
using JalvaTec.tormeTro.Common.Metadata.QuotasData2;
using JalvaTec.tormeTro.Common.Metadata.QuotasData2.ObjectsQuota;
using Xunit;

namespace Metadata.Tests
{
    public class QuotasDataTests
    {
        [Fact]
        public void Save_WritesAQtdFile_ThatThePathConstructorReadsBack_AndContentXMLCarriesTheSameAccounts()
        {
            string folder = TestFolder.Create();
            var writer = new QuoteManager();
            // Generate builds the file name from the address, time, compression and cryptography.
            // The reader finds the file only through the "*.qtd" pattern, so the test relies on
            // that name carrying the extension and being the only such file in the new folder.
            writer.FullPathXML = Path.Combine(folder, writer.Generate("10.1.2.3", DateTime.Now, CompressionMethod.cmpGZipStream, CryptographyMethod.crtNone));
            writer.EnterpriseKey = "EK-QTD";
            writer.ObjectsQuotaType = ObjectsQuotaTypes.Account;
            writer.ObjectsQuotasList.Add(new AccountQuota { Code = "A1", Name = "Sales", PagesBoth = 100, PagesMono = 80, PagesColor = 20, PagesValue = 12.5 });
            // The "&" checks that a name with a character XML must escape reads back unchanged,
            // and the unlimited account has every page count at zero.
            writer.ObjectsQuotasList.Add(new AccountQuota { Code = "A2", Name = "R&D", IsUnlimited = true, PagesBoth = 0, PagesMono = 0, PagesColor = 0, PagesValue = 0 });
            writer.Save();

            var reader = new QuoteManager(Directory.GetFiles(folder, "*.qtd")[0]);
            // The writer's ContentXML is packed with the same GZip and no-cryptography settings as
            // the saved file, so the same accounts must come back without reading the disk.
            var fromContent = new QuoteManager("content.qtd", Manager.SetDataFile(writer.ContentXML, CompressionMethod.cmpGZipStream, CryptographyMethod.crtNone));

            Assert.Equal("EK-QTD", reader.EnterpriseKey);
            // Folder comes from the path passed to the constructor, so it must match the temp
            // folder.
            Assert.Equal(folder, reader.Folder);
            AccountQuota[] accounts = reader.ObjectsQuotasList.Cast<AccountQuota>().ToArray();
            Assert.Equal(new[] { "A1", "A2" }, accounts.Select(a => a.Code));
            Assert.Equal(new[] { "Sales", "R&D" }, accounts.Select(a => a.Name));
            Assert.Equal(12.5, accounts[0].PagesValue);
            Assert.True(accounts[1].IsUnlimited);
            Assert.Equal(new[] { "Sales", "R&D" }, fromContent.ObjectsQuotasList.Cast<AccountQuota>().Select(a => a.Name));
        }

        [Fact]
        public void AnAccountQuotaSavedReadsBackTheSameValueAndDateOnAPortugueseHost()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // pt-BR writes 1.5 as "1,5" and puts the day before the month, so any value saved or
            // parsed with the current culture would read back wrong.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                var writer = new QuoteManager();
                writer.FullPathXML = Path.Combine(TestFolder.Create(), "quotas.qtd");
                writer.ObjectsQuotaType = ObjectsQuotaTypes.Account;
                writer.ObjectsQuotasList.Add(new AccountQuota { Code = "A1", Name = "Sales", IsExpireQuota = true, DateExpire = new DateTime(2030, 12, 31), PagesValue = 1.5 });
                writer.Save();

                // Single also requires exactly one quota to have been saved.
                AccountQuota read = (AccountQuota)new QuoteManager(writer.FullPathXML).ObjectsQuotasList.Single();
                Assert.Equal(1.5, read.PagesValue);
                Assert.Equal(new DateTime(2030, 12, 31), read.DateExpire);
            }
            finally
            {
                // The culture is restored in finally so a failed assertion does not leave pt-BR on
                // a thread that other tests reuse.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
