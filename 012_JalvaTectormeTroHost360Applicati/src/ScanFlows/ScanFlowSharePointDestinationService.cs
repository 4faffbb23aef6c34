/*
 * Loads the committed SharePoint-destination files grouped by batch, and sends the groups one at a
 * time. The scan flow settings, the work folder and every SharePoint settings row are read once
 * per run and passed to each Send. If a batch's flow has no SharePoint settings ID, Send closes
 * the batch as Canceled (destination no longer SharePoint) or Failure (missing credentials)
 * without touching its files. Otherwise the batch is saved as Sending, and each file is uploaded
 * and deleted in turn. The batch then ends as Finished, or on any exception as Failure: the error
 * is logged, an email may be sent, and the files are moved to the error folder.
 */
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowDestinationModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Domain.MailModule;
using JalvaTec.tormeTro.Host.Domain.ScanFlowModule;
using EnvironmentSettings = JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowSharePointModule;
using tormeTro.Host.Antares.Application.Interfaces;

namespace JalvaTec.tormeTro.Host._360.Application.ScanFlows
{
    /// <summary>
    /// Uploads committed SharePoint batches one group at a time, setting each batch to Finished,
    /// Failure or Canceled.
    /// </summary>
    public class ScanFlowSharePointDestinationService : IScanFlowSharePointDestinationService, IScanFlowDestinationService
    {
        /// <summary>
        /// This text goes to the agent warning log and also starts the FailureDescription of a
        /// canceled batch.
        /// </summary>
        private const string SHAREPOINT_TYPE_CHANGED_ON_SERVER_MESSAGE = "Batch canceled because the delivery rules on portal 360 (SharePoint) have been changed. If the user contacts you, ask them to run the flow again.";
        private const string SHAREPOINT_CREDENTIALS_NOT_FOUND_MESSAGE = "No SharePoint credentials were found for delivering the scan flow.";

        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly IScanFlowSharePointManager _scanFlowSharePointManager;
        private readonly IScanFlowsService _scanFlowsService;
        private readonly IScanFlowBatchesService _scanFlowBatchesService;
        private readonly IScanFlowFilesService _scanFlowFilesService;
        private readonly IMailService _mailService;
        private readonly IScanFlowMailSend _scanFlowMailSend;
        private readonly IAgentsSdkManager _agentSdkManager;
        private readonly Logger _logger = Logger.GetLogger(LogType.Host360Application);

        public ScanFlowSharePointDestinationService(IHost360UnitOfWorkFactory host360UnitOfWorkFactory, IScanFlowSharePointManager scanFlowSharePointManager, IScanFlowsService scanFlowsService, IScanFlowBatchesService scanFlowBatchesService, IScanFlowFilesService scanFlowFilesService, IMailService mailService, IScanFlowMailSend scanFlowMailSend, IAgentsSdkManager agentSdkManager)
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _scanFlowSharePointManager = scanFlowSharePointManager;
            _scanFlowsService = scanFlowsService;
            _scanFlowBatchesService = scanFlowBatchesService;
            _scanFlowFilesService = scanFlowFilesService;
            _mailService = mailService;
            _scanFlowMailSend = scanFlowMailSend;
            _agentSdkManager = agentSdkManager;
        }

        public void SendCommitted()
        {
            _logger.Info("Buscando arquivos pendentes para envio.");
            _agentSdkManager.LogInformation("Routine start for sending scan flows by Microsoft SharePoint.");
            // Send reads the batch from the group's first file.
            var filesToBeUploadedGrouped = _host360UnitOfWorkFactory.Create().ScanFlowFiles.RetrieveCommittedFilesByBatchDestinationType(BatchDestinationType.SharePoint).ToList();

            var scanFlowSettings = _scanFlowsService.GetScanFlowSettings();
            var workFolder = EnvironmentSettings.Settings.ScanToFlowWorkFolder;
            // All rows are loaded up front, so Send matches a batch's settings ID in memory rather
            // than querying once per batch.
            var allScanFlowSharePointSettings = _host360UnitOfWorkFactory.Create().ScanFlowSharePointSettings.RetrieveAll();
            _logger.Info("Enviando arquivos pendentes.");
            foreach (IGrouping<Guid, ScanFlowFile> scanFlowFiles in filesToBeUploadedGrouped)
            {
                Send(scanFlowFiles, allScanFlowSharePointSettings, scanFlowSettings, workFolder);
            }
            _agentSdkManager.LogInformation("Routine end for sending scan flows by Microsoft SharePoint.");
        }

        private void Send(IGrouping<Guid, ScanFlowFile> scanFlowFiles, IEnumerable<ScanFlowSharePointSettings> scanFlowSharePointSettings, ScanFlowSettings scanFlowSettings, String workFolder)
        {
            // Every status change below is made on this batch instance and persisted through
            // UpdateScanFlowBatch.
            var scanFlowBatch = scanFlowFiles.FirstOrDefault().ScanFlowBatch;

            // Without a settings ID there are no credentials to upload with, so the batch is
            // closed right away.
            if (!scanFlowBatch.ScanFlow.ScanFlowSharePointSettingsID.HasValue)
            {
                // If the flow's destination is no longer SharePoint, the batch is canceled; if it
                // is still SharePoint, the missing settings count as a failure.
                if (scanFlowBatch.ScanFlow.Destination.DestinationType != DestinationType.SharePoint)
                {
                    // The detail text holds the message, the user as Domain\Logon, the device
                    // serial and each file name. It is both logged and stored as
                    // FailureDescription, while the agent log gets only the short message.
                    var sb = new StringBuilder();
                    sb.AppendLine(SHAREPOINT_TYPE_CHANGED_ON_SERVER_MESSAGE);
                    sb.AppendLine("User: " + scanFlowBatch.DomainName + "\\" + scanFlowBatch.UserLogon);
                    sb.AppendLine("Device Serial Number: " + scanFlowBatch.PrinterSerialNumber);
                    foreach (var scanFlowFile in scanFlowFiles)
                    {
                        sb.AppendLine("File name: " + scanFlowFile.FileName);
                    }
                    _logger.WarnFormat(sb.ToString());
                    _agentSdkManager.LogWarning(SHAREPOINT_TYPE_CHANGED_ON_SERVER_MESSAGE);
                    scanFlowBatch.FailureDescription = sb.ToString();
                    scanFlowBatch.Status = ScanFlowBatchStatus.Canceled;
                }
                else
                {
                    _logger.Error(SHAREPOINT_CREDENTIALS_NOT_FOUND_MESSAGE);
                    _agentSdkManager.LogError(SHAREPOINT_CREDENTIALS_NOT_FOUND_MESSAGE);
                    scanFlowBatch.FailureDescription = SHAREPOINT_CREDENTIALS_NOT_FOUND_MESSAGE;
                    scanFlowBatch.Status = ScanFlowBatchStatus.Failure;
                }
                // One save covers both branches; on this path no file is uploaded, moved or
                // deleted.
                _scanFlowBatchesService.UpdateScanFlowBatch(scanFlowBatch);
                return;
            }

            // Saved before any upload, so a batch in the middle of uploading shows as Sending.
            scanFlowBatch.Status = ScanFlowBatchStatus.Sending;
            _scanFlowBatchesService.UpdateScanFlowBatch(scanFlowBatch);

            // ssfsp is null if no settings row matches the ID, as when a sync removed it during
            // this run. The URL is built inside the try, so such a batch gets the Failure handling
            // below instead of staying Sending.
            var ssfsp = scanFlowSharePointSettings.FirstOrDefault(sfsps => sfsps.ScanFlowSharePointSettingsID == scanFlowBatch.ScanFlow.ScanFlowSharePointSettingsID.Value);

            try
            {
                // UrlCombine trims separators at the join, so "srv/" and "/site" give "srv/site/".
                var urlSite = UrlCombine(ssfsp.ServerUrl, scanFlowBatch.ScanFlow.Destination.SharePointProperties.Site);

                // Each file is uploaded and deleted before the next one starts, so a failure on a
                // later file comes after earlier files have already been uploaded and deleted.
                foreach (ScanFlowFile scanFlowFile in scanFlowFiles)
                {
                    var fileToBeUploaded = _scanFlowFilesService.GetFileInfoRenamingFileName(scanFlowFile, scanFlowSettings, workFolder);

                    _scanFlowSharePointManager.Upload(fileToBeUploaded, ssfsp, urlSite, scanFlowBatch.ScanFlow.Destination.SharePointProperties.Library, scanFlowBatch.DestinationPath, true);

                    _scanFlowFilesService.DeleteSuccessfulFile(fileToBeUploaded, scanFlowSettings);
                }

                // Reached only when every file in the group was uploaded without an exception.
                scanFlowBatch.Status = ScanFlowBatchStatus.Finished;
            }
            catch (Exception ex)
            {
                _logger.Error($"Falha no envio de arquivos do fluxo {scanFlowBatch.ScanFlow.Name} através do Microsoft SharePoint: {ex}");
                _agentSdkManager.LogError($"Failed to send flow {scanFlowBatch.ScanFlow.Name} by Microsoft SharePoint: {ex}");
                _agentSdkManager.EventError("Digital Shift", "Failed to send flow " + scanFlowBatch.ScanFlow.Name + " by Microsoft SharePoint: " + ex.Message);

                //Mail server settings
                var mailServerSettings = _mailService.GetMailServerSettings();

                // A notification goes out only when it is enabled and a non-blank server address
                // is set.
                if (_mailService.ScanFlowMailNotificationEnabled && !string.IsNullOrWhiteSpace(mailServerSettings.ServerAddress))
                {
                    var mailBody = string.Format(ResourceHelper.GetString("ScanFlowSharePointErrorMailNotification"), scanFlowBatch.ScanFlow.Name, ex.Message);
                    // A mail failure is only logged, so the batch still gets Failure and its files
                    // are still moved.
                    try
                    {
                        _scanFlowMailSend.SendErrorNotificationMail(scanFlowBatch.ScanFlow.Name, mailBody, mailServerSettings, scanFlowBatch.EmailToSend);
                    }
                    catch (Exception notificationEx)
                    {
                        _logger.Error($"Falha ao enviar notificação de erro do fluxo {scanFlowBatch.ScanFlow.Name} por e-mail: {notificationEx}");
                    }
                }

                scanFlowBatch.Status = ScanFlowBatchStatus.Failure;
                scanFlowBatch.FailureDescription = ex.ToString();
                // Every file of the group is passed, with FileInfos built from the destination
                // file names.
                _scanFlowFilesService.SendFilesToErrorFolder(_scanFlowFilesService.GetFileInfosWithDestinationFileName(scanFlowFiles.ToList(), scanFlowSettings, workFolder), scanFlowSettings);
            }

            // One save stores either Finished or Failure with its description.
            _scanFlowBatchesService.UpdateScanFlowBatch(scanFlowBatch);
        }

        /// <summary>
        /// A blank second part returns the first part unchanged, with no trailing slash. Otherwise
        /// the trailing slashes or backslashes of the first part and the leading ones of the second
        /// are removed, and a trailing slash is added, so "srv\" and "site" give "srv/site/".
        /// </summary>
        private string UrlCombine(string url1, string url2)
        {
            if (String.IsNullOrWhiteSpace(url2))
            {
                return url1;
            }
            url1 = url1.TrimEnd('/', '\\');
            url2 = url2.TrimStart('/', '\\');
            return string.Format("{0}/{1}/", url1, url2);
        }

    }
}
