/*
 * Checks the version 9 print log. WriteFile stores printers, users and jobs in a
 * TripleDES-encrypted .npl file, and the path constructor reads them back. A second test checks
 * that VerifyJobData accepts a job with bureau fields when its printer and account exist in the
 * given lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JalvaTec.tormeTro.Common.Metadata.General;
using JalvaTec.tormeTro.Common.Metadata.PrintLogs9;
using Xunit;

namespace Metadata.Tests
{
    public class PrintLogsTests
    {
        /// <summary>
        /// Every job points at printer 7 and account 3 with a fixed date, matching the printer and
        /// user the tests supply.
        /// </summary>
        private static PrintJob Job(string title, uint mono, uint color)
        {
            var job = new PrintJob();
            job.Data.PrinterID = 7;
            job.Data.AccountID = 3;
            job.Data.PagesMono = mono;
            job.Data.PagesColor = color;
            job.Data.DatePrinted = new DateTime(2024, 5, 6, 7, 8, 9);
            job.Data.Title = title;
            return job;
        }

        [Fact]
        public void WriteFile_WritesAVersion9NplFile_ThatThePathConstructorReadsBack()
        {
            string folder = TestFolder.Create();
            // TripleDES here, unlike the Rijndael used by the other metadata tests.
            var info = new FileLogInfo("10.1.2.3", DateTime.Now, CompressionMethod.cmpGZipStream, CryptographyMethod.crtTripleDES);

            var writer = new LogsManager();
            writer.Folder = folder;
            writer.LogName = info.Name;
            writer.FileLogInfo = info;
            writer.EnterpriseKey = "EK-NPL";
            writer.ProductName = "tormeTro Host";
            writer.Computer.ComputerName = "HOST1";
            writer.Printers.Add(new Printer { ID = 7, PrinterType = PrinterTypes.Network, QueueName = "Hall", AddressName = "10.1.2.50", AddressMAC = "00-AA-BB-CC-DD-EE" });
            writer.Users.Add(new User { UserID = 3, LogonName = "ann", DomainName = "DOM", FullName = "Ann Lee" });
            writer.PrintJobs.Add(Job("Report", 5, 0));
            writer.PrintJobs.Add(Job("Slides", 2, 4));
            writer.WriteFile();

            var reader = new LogsManager(Directory.GetFiles(folder, "*.npl")[0]);

            // Version 9 is read from the file.
            Assert.Equal(9, reader.Version);
            Assert.Equal(CryptographyMethod.crtTripleDES, reader.FileLogInfo.CryptoMethod);
            Assert.Equal("EK-NPL", reader.EnterpriseKey);
            Assert.Equal("Hall", Assert.Single(reader.Printers).QueueName);
            Assert.Equal("ann", Assert.Single(reader.Users).LogonName);
            Assert.Equal(2, reader.PrintJobs.Count);
            Assert.Equal("Report", reader.PrintJobs[0].Data.Title);
            // Pages are unsigned, hence 4u.
            Assert.Equal(4u, reader.PrintJobs[1].Data.PagesColor);
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), reader.PrintJobs[1].Data.DatePrinted);
            // Both jobs use printer 7, so the distinct list holds it once.
            Assert.Equal(new[] { 7 }, reader.DistinctPrintersList);
        }

        [Fact]
        public void VerifyJobData_AcceptsAJobWithABureauCost()
        {
            PrintJob job = Job("Invoice", 3, 0);
            // Bureau cost is a string, "1.25".
            job.Data.BureauID = "B-1";
            job.Data.BureauCost = "1.25";

            // The lists hold printer 7 and user 3, exactly the IDs the job refers to.
            job.VerifyJobData(new List<Printer> { new Printer { ID = 7 } }, new List<User> { new User { UserID = 3 } });

            Assert.Equal(PrintJobStatus.pjOK, job.Status);
            // An accepted job has an empty error resource string, not null.
            Assert.Equal("", job.ErrorResourceString);
        }
    }
}
