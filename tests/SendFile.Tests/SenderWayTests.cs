/*
 * Runs the sending of queued print logs (.npl) and status logs (.nsl) to a local cloud server,
 * plus the splitting of a large master log, consolidation, and the refusal of a wrong enterprise
 * key. The constructor starts a fresh cloud server for each test and empties both FilesToSend
 * queues in the shared installation. Server settings are static, so each test sets the server type
 * and addresses it relies on before sending.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using CloudServices;
using JalvaTec.tormeTro.Common.Metadata.General;
using JalvaTec.tormeTro.Common.Metadata.PrintLogs9;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.SendFile;
using JalvaTec.tormeTro.Host.Business.SendFile.Files;
using JalvaTec.tormeTro.Host.Business.ServerSettings;
using Xunit;

namespace SendFile.Tests
{
    [Collection("Host")]
    public class SenderWayTests : IDisposable
    {
        private readonly HostFixture _host;
        private readonly CloudServer _cloud;

        public SenderWayTests(HostFixture host)
        {
            _host = host;
            // A new server with its own data folder for each test; Dispose stops it.
            _cloud = new CloudServer(host.NewFolder("cloud"));
            _cloud.Start(0);
            // Queues are deleted and recreated so that files left by earlier tests in the shared
            // installation are neither uploaded nor counted, such as the two files expected at the
            // end of the split test.
            foreach (string queue in new[] { Path.Combine(host.Folder, "Logs", "FilesToSend"), Path.Combine(host.Folder, "StatusLogs", "FilesToSend") })
            {
                if (Directory.Exists(queue))
                    Directory.Delete(queue, true);
                Directory.CreateDirectory(queue);
            }
        }

        public void Dispose()
        {
            _cloud.Dispose();
        }

        private string Queue(string folder, string name, int seed)
        {
            // 700 bytes from a fixed seed give the same content on every run and different content
            // for each seed.
            byte[] content = new byte[700];
            new Random(seed).NextBytes(content);
            string path = Path.Combine(_host.Folder, folder, "FilesToSend", name);
            File.WriteAllBytes(path, content);
            return path;
        }

        private string Received(string fileType, string name)
        {
            // The received file is found under a folder for the file type: "2" for print logs and
            // "5" for status logs, as the assertions below expect.
            return Path.Combine(_cloud.DataFolder, "filestransfer", "received", "nHWS_5", fileType, name);
        }

        [Fact]
        public void QueuedPrintAndStatusLogsAreUploadedAndDeletedLocally()
        {
            // Hybrid host whose 360 server takes no enterprise key: the code checks no key.
            Settings.ServerType = ServerType.Hybrid;
            // Every 360 and MPS address points at the local server over plain HTTP.
            HybridTormetro.IsUseEnterpriseKeyFor360 = false;
            HybridTormetro.IsUseHTTPS360 = false;
            HybridTormetro.OtherAddress360 = "127.0.0.1:" + _cloud.Port;
            HybridTormetro.IsDatacenterJalvaTecMPS = false;
            HybridTormetro.IsUseHTTPSMPS = false;
            HybridTormetro.OtherAddressMPS = "127.0.0.1:" + _cloud.Port;
            string[] queued =
            {
                Queue("Logs", "09-11-20240506070809000-010001002003-A1B.npl", 1),
                Queue("Logs", "09-11-20240506070810000-010001002003-C2D.npl", 2),
                Queue("StatusLogs", "06-11-20240506070811000-010001002003-E3F.nsl", 3)
            };
            // The contents are read before sending, because the queued files are deleted after
            // upload.
            byte[][] contents = Array.ConvertAll(queued, File.ReadAllBytes);

            SenderWay.CreateSenderWay(ObjectToSend.CreateObjectToSend(FileTypes.NPL, false)).Send(true, 1);
            SenderWay.CreateSenderWay(ObjectToSend.CreateObjectToSend(FileTypes.NSL, false)).Send(true, 1);

            Assert.Equal(contents[0], File.ReadAllBytes(Received("2", Path.GetFileName(queued[0]))));
            Assert.Equal(contents[1], File.ReadAllBytes(Received("2", Path.GetFileName(queued[1]))));
            Assert.Equal(contents[2], File.ReadAllBytes(Received("5", Path.GetFileName(queued[2]))));
            // After a successful upload, none of the three queued files is left in its queue.
            Assert.All(queued, file => Assert.False(File.Exists(file)));
        }

        [Fact]
        public void AMasterOfOverAThousandJobsWithNoTimestampAtTheDatePositionIsSplitIntoNamedBatches()
        {
            // The wider attribute field moves the date off the position that the host date is read from.
            string name = "09-110-20240506070809000-010001002003-A1B.npl";
            LogsManager master = new LogsManager { Folder = Path.Combine(_host.Folder, "Logs"), LogName = name, FileLogInfo = new FileLogInfo(name) };
            master.Users.Add(new User { UserID = 1, LogonName = "ann", DomainName = "DOM", FullName = "Ann Lee" });
            // 1001 jobs, one more than a thousand, all for the single user added above; the test
            // expects them to end up in two queued files.
            for (int i = 0; i < 1001; i++)
            {
                PrintJob job = new PrintJob();
                job.Data.AccountID = 1;
                master.PrintJobs.Add(job);
            }
            NplFile npl = new NplFile();
            npl.LoadFilesToConsolidate();

            // BreakLogs is private, so it is called through reflection; running it on a task with
            // a 60-second wait makes a hang fail the assertion rather than block the run.
            Assert.True(Task.Run(() => typeof(NplFile).GetMethod("BreakLogs", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(npl, new object[] { Path.Combine(master.Folder, name), master })).Wait(60000));

            Assert.Equal(2, Directory.GetFiles(Path.Combine(_host.Folder, "Logs", "FilesToSend"), "*.npl").Length);
        }

        [Fact]
        public void APrintLogConsolidatedOnAHostWithNoServerTypeKeepsItsJobs()
        {
            Settings.ServerType = 0;
            string logs = Path.Combine(_host.Folder, "Logs");
            // A log named from an IP address and the current time, with GZip compression and
            // TripleDES encryption.
            FileLogInfo info = new FileLogInfo("10.1.2.3", DateTime.Now, CompressionMethod.cmpGZipStream, CryptographyMethod.crtTripleDES);
            LogsManager log = new LogsManager { Folder = logs, LogName = info.Name, FileLogInfo = info, ProductName = "tormeTro Client" };
            log.Users.Add(new User { UserID = 1, LogonName = "ann", DomainName = "DOM", FullName = "Ann Lee" });
            PrintJob job = new PrintJob();
            job.Data.AccountID = 1;
            job.Data.DatePrinted = DateTime.Now;
            job.Data.Title = "Report";
            log.PrintJobs.Add(job);
            log.WriteFile();

            new NplFile().ConsolidateFilesToSend();

            // Single also requires exactly one queued .npl file holding exactly one job, so any
            // lost or duplicated job fails here.
            Assert.Equal("Report", new LogsManager(Directory.GetFiles(Path.Combine(logs, "FilesToSend"), "*.npl").Single()).PrintJobs.Single().Data.Title);
        }

        [Fact]
        public void AWrongEnterpriseKeyIsRefusedBeforeAnyUpload()
        {
            Settings.ServerType = ServerType.Cloud;
            CloudTormetro.IsDatacenterJalvaTecCloud = false;
            CloudTormetro.IsUseHTTPSCloud = false;
            CloudTormetro.OtherAddressCloud = "127.0.0.1:" + _cloud.Port;
            CloudTormetro.EnterpriseKeyCloud = "NOT-A-KEY";
            string queued = Queue("Logs", "09-11-20240506070809000-010001002003-A1B.npl", 4);

            // Assert.Throws requires the exact type Exception, so a derived exception type would
            // fail the test.
            Exception error = Assert.Throws<Exception>(() =>
                SenderWay.CreateSenderWay(ObjectToSend.CreateObjectToSend(FileTypes.NPL, false)).Send(true, 0));

            Assert.Equal("Chave da empresa não existente no servidor.", error.Message);
            // The refused file stays in its queue for a later attempt.
            Assert.True(File.Exists(queued));
            // The server log shows that the key was checked with the wrong key and that no upload
            // call followed, so the check comes before any upload.
            Assert.Contains(_cloud.Received, r => r.Body.Contains("ExistsEnterprise") && r.Body.Contains("NOT-A-KEY"));
            Assert.DoesNotContain(_cloud.Received, r => r.Body.Contains("UploadFilesToInput"));
        }
    }
}
