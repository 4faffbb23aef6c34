/*
 * Runs the integrations runner over a Cypress CSV export and a generic jobs file, then reads the
 * .npl logs it writes to Logs/FilesToSend back through LogsManager. NewCypressExport clears that
 * output folder, sets the static Cypress settings, writes the queues file and returns a 35-column
 * job line. Tests fill in the queue columns, write jobs.csv and process. The checks cover job
 * counts, titles, page counts, the deletion of converted source files, and each job keeping the
 * printer of its own queue across runs.
 */
using System;
using System.IO;
using System.Linq;
using JalvaTec.tormeTro.Common.Metadata.PrintLogs9;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.ErpSettings;
using JalvaTec.tormeTro.Host.Business.Integrations;
using JalvaTec.tormeTro.Host.Business.ServerSettings;
using Xunit;

namespace SendFile.Tests
{
    [Collection("Host")]
    public class IntegrationsTests
    {
        private readonly HostFixture _host;

        public IntegrationsTests(HostFixture host)
        {
            _host = host;
        }

        [Fact]
        public void ACypressCsvAndAGenericJobsFileBecomePrintLogsToSend()
        {
            string filesToSend, cypressFolder;
            // The extra queue adds Desk on port 515 next to the default Hall queue.
            string[] columns = NewCypressExport(out filesToSend, out cypressFolder,
                "<DEVICE OBJ_NAME=\"Desk\"><GENERAL><HOST>10.1.2.51</HOST><UNIT>515</UNIT><DEVICE_DLL>pcl.dll</DEVICE_DLL></GENERAL></DEVICE>");
            // Each line's title is its queue, so a job read back shows whether it kept its printer.
            Func<string, string> line = queue =>
            {
                // Both queue columns, 10 and 33, are set on the shared array, so each call
                // overwrites the previous line's values before joining.
                columns[10] = columns[33] = "\"" + queue + "\"";
                return string.Join(",", columns) + "\r\n";
            };
            // The two jobs are Hall then Desk, each a copy of the template with only the queue
            // changed.
            File.WriteAllText(Path.Combine(cypressFolder, "jobs.csv"), line("Hall") + line("Desk"));

            string genericFolder = _host.NewFolder("generic");
            // These settings are static, so they stay set for any later test in the same process.
            GenericJobsSettings.GenericJobsEnabled = true;
            GenericJobsSettings.GenericJobsFolder = genericFolder;
            File.WriteAllText(Path.Combine(genericFolder, "day.gld"),
                "PC1;10.1.2.3;5;Lobby;Model X;drv;10.1.2.60:9100;;0;9;;1;3;2024/05/06;07:08:09;DOM;bob;Budget\r\n");

            new IntegrationsRunner().Process();

            // One log per plugin: exactly two files, told apart by ProductName.
            LogsManager[] logs = Directory.GetFiles(filesToSend, "*.npl").Select(f => new LogsManager(f)).ToArray();
            Assert.Equal(2, logs.Length);
            PrintJob cypressJob = logs.Single(l => l.ProductName == "CypressPlugin").PrintJobs.First();
            Assert.Equal("Hall", cypressJob.Data.Title);
            // 11 comes from column 24 of the template.
            Assert.Equal(11u, cypressJob.Data.PagesMono);
            Assert.True(cypressJob.Data.Duplex);
            PrintJob genericJob = logs.Single(l => l.ProductName == "GenericsJobPlugin").PrintJobs.Single();
            Assert.Equal("Budget", genericJob.Data.Title);
            Assert.Equal(3u, genericJob.Data.PagesMono);
            // Both source files are removed once converted, so a second run does not convert them
            // again.
            Assert.False(File.Exists(Path.Combine(cypressFolder, "jobs.csv")));
            Assert.False(File.Exists(Path.Combine(genericFolder, "day.gld")));

            // A later export is converted too, and every job keeps its own queue's printer.
            File.WriteAllText(Path.Combine(cypressFolder, "jobs.csv"), line("Desk") + line("Hall"));
            new IntegrationsRunner().Process();

            LogsManager[] cypressLogs = Directory.GetFiles(filesToSend, "*.npl").Select(f => new LogsManager(f))
                .Where(l => l.ProductName == "CypressPlugin").ToArray();
            // Two Cypress logs now exist, one from each run, holding 2 + 2 = 4 jobs in all.
            Assert.Equal(2, cypressLogs.Length);
            Assert.Equal(4, cypressLogs.Sum(l => l.PrintJobs.Count));
            foreach (LogsManager log in cypressLogs)
                foreach (PrintJob job in log.PrintJobs)
                    Assert.Equal(job.Data.Title, log.FindPrinter(job.Data.PrinterID).QueueName);
        }

        [Fact]
        public void ACypressCsvWithAnEmptyLineKeepsTheJobsAfterIt()
        {
            string filesToSend, cypressFolder;
            string[] columns = NewCypressExport(out filesToSend, out cypressFolder);
            columns[10] = columns[33] = "\"Hall\"";
            string line = string.Join(",", columns) + "\r\n";
            // The blank line sits between two identical job lines; the assertion below expects
            // both jobs, not just the first.
            File.WriteAllText(Path.Combine(cypressFolder, "jobs.csv"), line + "\r\n" + line);

            new IntegrationsRunner().Process();

            Assert.Equal(2, Directory.GetFiles(filesToSend, "*.npl").Select(f => new LogsManager(f))
                .Where(l => l.ProductName == "CypressPlugin").Sum(l => l.PrintJobs.Count));
        }

        // A local host, as the administration sets it up (the logs carry its empty enterprise key),
        // with the Cypress export on and its queues file holding Hall and the queues given; returns
        // the columns of a job line of 5 sheets and 11 pages by ann.
        private string[] NewCypressExport(out string filesToSend, out string cypressFolder, params string[] queues)
        {
            // Deleting the output folder limits the counts to logs written by the current test.
            filesToSend = Path.Combine(_host.Folder, "Logs", "FilesToSend");
            if (Directory.Exists(filesToSend))
                Directory.Delete(filesToSend, true);

            // The host is set to local before the runner starts.
            Settings.ServerType = ServerType.Local;
            cypressFolder = _host.NewFolder("cypress");
            ErpCypressSettings.ErpCypressEnabled = true;
            ErpCypressSettings.CypressFolder = cypressFolder;
            ErpCypressSettings.CypressFileName = "jobs.csv";
            ErpCypressSettings.CypressQueuesFileName = "queues.xml";
            ErpCypressSettings.CypressDomain = "ERPDOM";
            File.WriteAllText(Path.Combine(cypressFolder, "queues.xml"),
                "<DEVICE OBJ_NAME=\"Hall\"><GENERAL><HOST>10.1.2.50</HOST><UNIT>9100</UNIT><DEVICE_DLL>pcl.dll</DEVICE_DLL></GENERAL></DEVICE>" +
                string.Concat(queues));
            // Every column starts as "0"; columns 10 and 33 are left for callers to set.
            string[] columns = Enumerable.Repeat("0", 35).ToArray();
            columns[19] = "2024-05-06 07:08:09";
            columns[23] = "5";
            columns[24] = "11";
            columns[34] = "\"ann\"";
            return columns;
        }
    }
}
