/*
 * Checks how LogFileService stores base64 log content under the work folder. Print logs go to
 * "Logs" and status logs go to "StatusLogs". A name that climbs out of the folder is refused
 * before anything is written.
 */
using System;
using System.IO;
using System.Text;
using Antares.Tests;
using tormeTro.Host.Application.LogFiles;
using tormeTro.Host.Infra.Data.LogFiles;
using Xunit;

namespace HostServices.Tests
{
    public class LogFileServiceTests
    {
        /// <summary>
        /// Folder that print logs are expected to land in.
        /// </summary>
        private readonly string _logs = Path.Combine(HostEnvironment.WorkFolder, "Logs");

        [Fact]
        public void PrintLogSentAsBase64IsSavedUnderTheWorkFolderLogs()
        {
            // Code page 28591 gives one byte per character. The assertion compares bytes, so the
            // service must write the decoded base64 unchanged, without re-encoding it as text.
            byte[] log = Encoding.GetEncoding(28591).GetBytes("2024-05-01;João;Relatório.pdf;3\r\n");
            var service = new LogFileService(new LogFileRepositoryFactory());

            service.SavePrintLogsFiles("print-0001.log", Convert.ToBase64String(log));

            Assert.Equal(log, File.ReadAllBytes(Path.Combine(_logs, "print-0001.log")));
        }

        [Fact]
        public void StatusLogIsSavedInTheStatusLogsFolderTheSenderTakesItFrom()
        {
            var service = new LogFileService(new LogFileRepositoryFactory());

            service.SaveStatusLogsFiles("status-0001.nsl", Convert.ToBase64String(Encoding.ASCII.GetBytes("status")));

            // The status log goes to the StatusLogs folder, not the Logs folder that print logs
            // use.
            Assert.Equal("status", File.ReadAllText(Path.Combine(HostEnvironment.WorkFolder, "StatusLogs", "status-0001.nsl")));
        }

        [Fact]
        public void NameLeadingOutOfTheLogsFolderIsRefused()
        {
            var service = new LogFileService(new LogFileRepositoryFactory());

            // "../escaped.log" would resolve to the work folder itself, one level above Logs.
            Assert.Throws<ArgumentException>(() => service.SavePrintLogsFiles("../escaped.log", Convert.ToBase64String(new byte[] { 65 })));
            // Nothing may be written even though the call throws.
            Assert.False(File.Exists(Path.Combine(HostEnvironment.WorkFolder, "escaped.log")));
        }
    }
}
