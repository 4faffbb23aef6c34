/*
 * Runs scan-to-flow batches end to end through the services in a ScanFlowEnvironment's kernel.
 * AddFlow stores a flow, and its optional callback adds destination settings first. SendBatch then
 * starts, fills and commits a batch the way a device does, and SendCommittedFiles runs one
 * delivery pass. Status reads the batch's outcome back. Local listeners (a folder, an FTP server,
 * an SMTP listener, a cloud server) receive each delivery, so the assertions can read what
 * arrived. Further tests check OCR, reading tags again within one unit of work, and that listing
 * API flows leaves no ambient context open.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using CloudServices;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host._360.Application.ScanFlows;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowDestinationModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowSharePointModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host.Domain.HttpModule;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using Ninject;
using Xunit;
using Flow = JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlow;

namespace ScanFlow.Tests
{
    /// <summary>
    /// Scan-to-flow batches through the product's services: a device starts a batch, sends its
    /// file and commits it; the destination manager then delivers it to a folder, an FTP server, a
    /// mail server or SharePoint. Also OCR of a scanned page and a failed delivery.
    /// </summary>
    public class ScanFlowDestinationTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so each test gets its own
        /// environment and kernel.
        /// </summary>
        private readonly ScanFlowEnvironment _env = new ScanFlowEnvironment();

        /// <summary>
        /// Resolved from the kernel on every access rather than held in a field, so each call uses
        /// the environment's current binding.
        /// </summary>
        private IScanFlowBatchesService Batches => _env.Kernel.Get<IScanFlowBatchesService>();

        /// <summary>
        /// The setup callback runs inside the same unit of work and before the flow is added, so
        /// settings it adds and commits already exist when the flow refers to them. The flow is
        /// returned so its ScanFlowID can start batches.
        /// </summary>
        private Flow AddFlow(DestinationType destinationType, Action<Flow, IHost360UnitOfWork> setup = null)
        {
            // PrimaryKeyDC is a random value from 1 to 999999, because the upper bound of
            // Random.Next is exclusive.
            var flow = new Flow { PrimaryKeyDC = new Random().Next(1, 1000000), Name = "Invoices", ScanFlowGroupName = "Finance", ApplicableToAll = true };
            flow.Destination.DestinationType = destinationType;
            using (var unitOfWork = _env.Kernel.Get<IHost360UnitOfWorkFactory>().Create())
            {
                // Setup is optional; with no callback the flow is stored with only its destination
                // type.
                setup?.Invoke(flow, unitOfWork);
                unitOfWork.ScanFlows.Add(flow);
                unitOfWork.Commit();
            }
            return flow;
        }

        /// <summary>
        /// As a device does it: start the batch, send "scan.pdf" (to be named "Invoice-001.pdf")
        /// and commit it with the destination value.
        /// </summary>
        private Guid SendBatch(Flow flow, BatchDestinationType destinationType, string destinationValue)
        {
            // The returned batch ID is the key for the file, the commit and the later status
            // lookup.
            Guid batchID = Batches.StartScanFlowBatch(new ScanFlowBatch
            {
                ScanFlowID = flow.ScanFlowID, DestinationType = destinationType, UserLogon = "alice", DomainName = "CORP", PrinterSerialNumber = "SN-1"
            });
            // The stream is disposed as soon as SaveFile returns, so SaveFile must have read the
            // content by then; the 21 ASCII bytes are what every delivery test later compares
            // against.
            using (var content = new MemoryStream(Encoding.ASCII.GetBytes("%PDF-1.4 scanned page")))
                Batches.SaveFile(new ScanFlowFile
                {
                    ScanFlowBatchID = batchID, FileName = "scan.pdf", DestinationFileName = "Invoice-001.pdf", Type = ScanFlowFileType.Scan
                }, new HttpFile { Name = "scan.pdf", Value = content });
            // What the destination value means depends on the type: a folder path, an FTP path
            // such as "/inbox", a mail address, or a folder inside the SharePoint library. The
            // last argument is the address that failure notices go to.
            Batches.CommitScanFlowBatchFiles(batchID, destinationValue, "SN-1", "alice@scan.test");
            return batchID;
        }

        /// <summary>
        /// Single throws if no batch, or more than one, has this ID, so a missing batch fails the
        /// test at this point.
        /// </summary>
        private ScanFlowBatchStatus Status(Guid batchID) => Batches.GetScanFlowBatches().Single(b => b.ScanFlowBatchID == batchID).Status;

        /// <summary>
        /// Runs one delivery pass synchronously, so the tests can assert right after it returns.
        /// </summary>
        private void SendCommittedFiles() => _env.Kernel.Get<IScanFlowDestinationManager>().SendCommittedFiles();

        [Fact]
        public void FolderBatchLandsUnderItsDestinationName()
        {
            string destination = _env.NewFolder("share");
            Guid batchID = SendBatch(AddFlow(DestinationType.DefaultFolder), BatchDestinationType.DefaultFolder, destination);

            SendCommittedFiles();

            Assert.Equal(ScanFlowBatchStatus.Finished, Status(batchID));
            Assert.Equal("%PDF-1.4 scanned page", File.ReadAllText(Path.Combine(destination, "Invoice-001.pdf")));
            // Checks that no copy under the destination name is left in the work folder after
            // delivery.
            Assert.False(File.Exists(Path.Combine(Settings.ScanToFlowWorkFolder, "Invoice-001.pdf")));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FtpBatchIsUploadedByEitherProvider(bool useFluentFtp)
        {
            // The flag is stored as "True" or "False" (Boolean.ToString), and each case of the
            // theory chooses one FTP provider.
            Registry.Write(RegistryRoot.LocalMachine, @"SOFTWARE\JalvaTec\tormeTro\Host", "UseFluentFtpProvider", useFluentFtp.ToString());
            string root = _env.NewFolder("ftp");
            // The destination "/inbox" resolves against the server root, so the folder must exist
            // before the upload.
            Directory.CreateDirectory(Path.Combine(root, "inbox"));
            using (var ftp = new FtpServer(root, "scanner", "s3cret"))
            {
                Flow flow = AddFlow(DestinationType.Ftp, (f, unitOfWork) =>
                {
                    // The password is stored encrypted with AesCryptography, so the delivery has
                    // to decrypt it to log in as "scanner".
                    var settings = new ScanFlowFtpSettings { Address = "127.0.0.1", Port = ftp.Port, User = "scanner", Password = AesCryptography.Encrypt("s3cret") };
                    unitOfWork.ScanFlowFtpSettings.Add(settings);
                    // Committed before the flow refers to it; AddFlow then adds and commits the
                    // flow in the same unit of work.
                    unitOfWork.Commit();
                    f.ScanFlowFtpSettings = settings;
                });
                Guid batchID = SendBatch(flow, BatchDestinationType.Ftp, "/inbox");

                SendCommittedFiles();

                Assert.Equal(ScanFlowBatchStatus.Finished, Status(batchID));
                Assert.Equal("%PDF-1.4 scanned page", File.ReadAllText(Path.Combine(root, "inbox", "Invoice-001.pdf")));
            }
        }

        [Fact]
        public void MailBatchIsSentWithItsFiles()
        {
            using (var smtp = new SmtpListener())
            {
                // The third argument is false here and true in both failure tests.
                _env.SetMailServer("127.0.0.1", smtp.Port, false);
                Guid batchID = SendBatch(AddFlow(DestinationType.Email), BatchDestinationType.Email, "bob@scan.test");

                SendCommittedFiles();

                Assert.Equal(ScanFlowBatchStatus.Finished, Status(batchID));
                string message = smtp.NextMessage();
                Assert.NotNull(message);
                // The angle brackets match the address as it appears in a mail header or an SMTP
                // envelope command, not just anywhere in the text.
                Assert.Contains("<bob@scan.test>", message);
                Assert.Contains("Subject: Invoices", message);
                Assert.Contains("Invoice-001.pdf", message);
                // The attachment arrives base64-encoded and may be broken into lines, so line
                // breaks are removed before the search; the 21 content bytes encode to 28
                // characters without padding.
                Assert.Contains(Convert.ToBase64String(Encoding.ASCII.GetBytes("%PDF-1.4 scanned page")), message.Replace("\r\n", "").Replace("\n", ""));
            }
        }

        /// <summary>
        /// The FTP server is gone: the batch fails, its file goes to the error folder with a time
        /// prefix, and the user is told by mail.
        /// </summary>
        [Fact]
        public void FailedDeliveryMovesTheFilesToTheErrorFolderAndNotifies()
        {
            using (var smtp = new SmtpListener())
            {
                _env.SetMailServer("127.0.0.1", smtp.Port, true);
                Flow flow = AddFlow(DestinationType.Ftp, (f, unitOfWork) =>
                {
                    // Nothing listens on this port, so the connection fails and the batch goes
                    // down the failure path.
                    var settings = new ScanFlowFtpSettings { Address = "127.0.0.1", Port = ScanFlowEnvironment.FreePort(), UseAnonymousUser = true };
                    unitOfWork.ScanFlowFtpSettings.Add(settings);
                    unitOfWork.Commit();
                    f.ScanFlowFtpSettings = settings;
                });
                Guid batchID = SendBatch(flow, BatchDestinationType.Ftp, "/inbox");

                SendCommittedFiles();

                Assert.Equal(ScanFlowBatchStatus.Failure, Status(batchID));
                string errorFolder = Path.Combine(Settings.ScanToFlowWorkFolder, "ErrorFiles");
                // Only the suffix is matched, because the prefix added in front of the file name
                // changes from run to run.
                Assert.Contains(Directory.GetFiles(errorFolder), f => Path.GetFileName(f).EndsWith("_Invoice-001.pdf"));
                string message = smtp.NextMessage();
                Assert.NotNull(message);
                // The failure notice goes to the address given as the last argument of
                // CommitScanFlowBatchFiles in SendBatch.
                Assert.Contains("<alice@scan.test>", message);
                Assert.Contains("failed to send the scan by FTP", message);
            }
        }

        /// <summary>
        /// The mail server is gone and failures are to be notified: the notification fails as well,
        /// yet the batch still ends as a failure and the run completes.
        /// </summary>
        [Fact]
        public void MailBatchToAnUnreachableServerFailsWithoutStoppingTheRun()
        {
            // No server listens on this port, so both the mail delivery and the failure notice
            // fail during the same pass.
            _env.SetMailServer("127.0.0.1", ScanFlowEnvironment.FreePort(), true);
            Guid batchID = SendBatch(AddFlow(DestinationType.Email), BatchDestinationType.Email, "bob@scan.test");

            SendCommittedFiles();

            Assert.Equal(ScanFlowBatchStatus.Failure, Status(batchID));
        }

        /// <summary>
        /// The query for the files waiting for OCR fails (the database cannot be reached): that run
        /// fails, and OCR is not left marked as running, which would turn every later run away.
        /// </summary>
        [Fact]
        public void OcrIsNotLeftRunningAfterItsQueryFails()
        {
            // Only the unit-of-work factory is supplied and the other dependencies are null, so
            // DoOcr has to fail at Create before it uses any of them.
            var ocr = new ScanFlowOcrService(new UnreachableHost360Database(), null, null, null, null);

            // ThrowsAny accepts any exception type, so the test still passes whether DoOcr
            // rethrows or wraps the InvalidOperationException.
            Assert.ThrowsAny<Exception>(() => ocr.DoOcr());
            Assert.False(ocr.IsExecuting());
        }

        private class UnreachableHost360Database : IHost360UnitOfWorkFactory
        {
            public IHost360UnitOfWork Create() => throw new InvalidOperationException("The Host 360 database cannot be reached.");
        }

        [Fact]
        public void SharePointBatchIsUploadedToTheLibrary()
        {
            string data = _env.NewFolder("cloud");
            using (var cloud = new CloudServer(data))
            {
                // Started with 0, and the address is then taken from BaseAddress rather than a
                // fixed port.
                cloud.Start(0);
                Flow flow = AddFlow(DestinationType.SharePoint, (f, unitOfWork) =>
                {
                    var settings = new ScanFlowSharePointSettings { ServerUrl = cloud.BaseAddress + "sharepoint", Login = "scanner", Password = AesCryptography.Encrypt("s3cret") };
                    unitOfWork.ScanFlowSharePointSettings.Add(settings);
                    unitOfWork.Commit();
                    f.ScanFlowSharePointSettings = settings;
                    // Together with ServerUrl and the destination "inbox", these give the folder
                    // that is checked under the cloud server's data folder:
                    // sharepoint/sites/scan/Shared Documents/inbox.
                    f.Destination.SharePointProperties.Site = "sites/scan";
                    f.Destination.SharePointProperties.Library = "Shared Documents";
                });
                Guid batchID = SendBatch(flow, BatchDestinationType.SharePoint, "inbox");

                SendCommittedFiles();

                Assert.Equal(ScanFlowBatchStatus.Finished, Status(batchID));
                Assert.Equal("%PDF-1.4 scanned page",
                    File.ReadAllText(Path.Combine(data, "sharepoint", "sites", "scan", "Shared Documents", "inbox", "Invoice-001.pdf")));
            }
        }

        /// <summary>
        /// Flows read more than once in one unit of work (GetScanFlows reads those open to all and
        /// then the user's) keep their one integration tag.
        /// </summary>
        [Fact]
        public void AFlowReadAgainInOneUnitOfWorkKeepsItsTags()
        {
            Flow flow = AddFlow(DestinationType.DefaultFolder, (f, unitOfWork) =>
                f.Destination.IntegrationBehavior.XMLTags.Add(new ScanFlowXMLTag { Key = "Department", Value = "Finance" }));

            using (var unitOfWork = _env.Kernel.Get<IHost360UnitOfWorkFactory>().Create())
            {
                // The flow is read three times within one unit of work, so any tags added on a
                // repeat read would collect on the same tracked object.
                unitOfWork.ScanFlows.RetrieveAll();
                unitOfWork.ScanFlows.RetrieveApplicableToAll();
                Flow read = unitOfWork.ScanFlows.RetrieveAll().Single(f => f.ScanFlowID == flow.ScanFlowID);

                // Assert.Single fails if the one tag added in AddFlow appears more than once after
                // the repeated reads.
                Assert.Single(read.Destination.IntegrationBehavior.XMLTags);
            }
        }

        /// <summary>
        /// Listing the API flows, or their groups, leaves no unit of work open for later ones to
        /// join.
        /// </summary>
        [Fact]
        public void ListingTheApiFlowsLeavesNoUnitOfWorkOpen()
        {
            var scanFlows = _env.Kernel.Get<IScanFlowsService>();
            // The results are discarded; only what the two calls leave behind in the kernel is
            // checked.
            scanFlows.GetScanFlows(IntegrationDestinationType.Api);
            scanFlows.GetApiScanFlowGroups();

            // A null here means the locator finds no ambient Host360Context still open after both
            // listings.
            Assert.Null(_env.Kernel.Get<IAmbientDbContextLocator>().Get<Host360Context>());
        }

        /// <summary>
        /// A scanned TIFF page becomes a searchable PDF of the same name (Debian's tesseract).
        /// </summary>
        [Fact]
        public void OcrTurnsTheScannedPageIntoASearchablePdf()
        {
            string folder = _env.NewFolder("ocr");
            string image = Path.Combine(folder, "scan.tiff");
            // A 1200 by 300 white image with the text in 72-point black is saved as TIFF, which is
            // the input to OCR.
            using (var bitmap = new Bitmap(1200, 300))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 72))
            {
                graphics.Clear(Color.White);
                graphics.DrawString("INVOICE 42", font, Brushes.Black, 40, 80);
                bitmap.Save(image, ImageFormat.Tiff);
            }

            // The input file is scan.tiff, but FileName says scan.pdf, and the result is expected
            // in the image's own folder under that name.
            FileInfo pdf = _env.Kernel.Get<IScanFlowFilesService>().ApplyOCRInFile(
                new ScanFlowFile { FileName = "scan.pdf", OCRIsRequired = true, OCRLanguage = ScanFlowFileOCRLanguage.English },
                new FileInfo(image), new JalvaTec.tormeTro.Host.Domain.ScanFlowModule.ScanFlowSettings());

            Assert.Equal(Path.Combine(folder, "scan.pdf"), pdf.FullName);
            // The "-" argument makes pdftotext write the text to standard output, and the path is
            // quoted in case the temp folder contains spaces.
            var pdftotext = Process.Start(new ProcessStartInfo("pdftotext", $"\"{pdf.FullName}\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string text = pdftotext.StandardOutput.ReadToEnd();
            // Output is read to the end before waiting for exit, so a full output pipe cannot
            // block the child while the test waits on it.
            pdftotext.WaitForExit();
            Assert.Contains("INVOICE 42", text);
        }
    }
}
