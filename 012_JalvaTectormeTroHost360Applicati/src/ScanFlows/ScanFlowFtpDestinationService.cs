/*
 * Delivers committed scan flow files whose batch destination is FTP. SendCommitted loads the
 * pending files grouped by batch, together with all FTP settings, the scan flow settings, the work
 * folder and the FTP provider flag, and passes each group to Send. Send checks that the batch's
 * flow still has FTP settings and cancels or fails the batch when it has none. Otherwise it marks
 * the batch Sending, uploads and deletes each file, and ends with Finished. An upload error marks
 * the batch Failure, raises log, agent and optional mail notifications, and moves the group's
 * files to the error folder.
 */
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowDestinationModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Domain.MailModule;
using JalvaTec.tormeTro.Host.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using tormeTro.Host.Antares.Application.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace JalvaTec.tormeTro.Host._360.Application.ScanFlows
{
    public class ScanFlowFtpDestinationService : IScanFlowFtpDestinationService, IScanFlowDestinationService
    {
        #region Constantes

        /// <summary>
        /// Used when the flow has no FTP settings and its destination is no longer FTP. On its own
        /// it goes to the agent log, while the local log and the batch's failure description get it
        /// followed by user, device and file lines.
        /// </summary>
        private const string FTP_TYPE_CHANGED_ON_SERVER_MESSAGE = "Batch canceled because the delivery rules on portal 360 (FTP) have been changed. If the user contacts you, ask them to run the flow again.";
        /// <summary>
        /// Used when the flow has no FTP settings but its destination is still FTP; it is logged
        /// and becomes the whole failure description.
        /// </summary>
        private const string FTP_CREDENTIALS_NOT_FOUND_MESSAGE = "No FTP credentials were found for delivering the scan flow.";

        #endregion

        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly IScanFlowFtpManager _scanFlowFtpManager;
        private readonly IScanFlowsService _scanFlowsService;
        private readonly IScanFlowBatchesService _scanFlowBatchesService;
        private readonly IScanFlowFilesService _scanFlowFilesService;
        private readonly IMailService _mailService;
        private readonly IScanFlowMailSend _scanFlowMailSend;
        private readonly IAgentsSdkManager _agentSdkManager;
        private readonly Logger _logger;
        public ScanFlowFtpDestinationService(IHost360UnitOfWorkFactory host360UnitOfWorkFactory,
            IScanFlowFtpManager scanFlowFtpManager,
            IScanFlowsService scanFlowsService,
            IScanFlowBatchesService scanFlowBatchesService,
            IScanFlowFilesService scanFlowFilesService,
            IMailService mailService,
            IScanFlowMailSend scanFlowMailSend,
            IAgentsSdkManager agentSdkManager)
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _scanFlowFtpManager = scanFlowFtpManager;
            _scanFlowsService = scanFlowsService;
            _scanFlowBatchesService = scanFlowBatchesService;
            _scanFlowFilesService = scanFlowFilesService;
            _mailService = mailService;
            _scanFlowMailSend = scanFlowMailSend;
            _agentSdkManager = agentSdkManager;
            _logger = Logger.GetLogger(LogType.ScanFlowFtpDestinationService);

        }

        public void SendCommitted()
        {
            _logger.Info("Buscando arquivos pendentes para envio.");
            _agentSdkManager.LogInformation("Routine start for sending scan flows by FTP.");
            // Each group holds the committed files of one batch, keyed by a Guid, so a batch is
            // sent, cancelled or failed as a unit.
            var scanFlowFilesGroupedByBatch = _host360UnitOfWorkFactory.Create()
                                                                       .ScanFlowFiles
                                                                       .RetrieveCommittedFilesByBatchDestinationType(BatchDestinationType.Ftp)
                                                                       .ToList();

            // These values are loaded once per run, so every batch in the run sees the same FTP
            // settings, scan flow settings, work folder and provider choice.
            var scanflowFtpSettings = _host360UnitOfWorkFactory.Create().ScanFlowFtpSettings.RetrieveAll();
            var scanFlowSettings = _scanFlowsService.GetScanFlowSettings();
            var workFolder = Settings.ScanToFlowWorkFolder;
            var useFluentFtpProvider = Settings.UseFluentFtpProvider;

            _logger.Debug($"Usando componente FluentFtp: {useFluentFtpProvider}.");

            _logger.Info($"Enviando arquivos pendentes.");
            foreach (var scanFlowFiles in scanFlowFilesGroupedByBatch)
            {
                // Send catches upload errors itself, so a failing upload does not stop later
                // batches; exceptions raised outside its try block propagate and end this loop.
                Send(scanFlowFiles, scanflowFtpSettings, scanFlowSettings, workFolder, useFluentFtpProvider);
            }
            _agentSdkManager.LogInformation("Routine end for sending scan flows by FTP.");
        }

        private void Send(IGrouping<Guid, ScanFlowFile> scanFlowFiles, IEnumerable<ScanFlowFtpSettings> scanFlowFtpSettings,
                                ScanFlowSettings scanFlowSettings, string workFolder, bool useFluentFtpProvider)
        {
            // The batch is read from the group's first file and stands for the whole group.
            var scanFlowBatch = scanFlowFiles.FirstOrDefault().ScanFlowBatch;
            if (!scanFlowBatch.ScanFlow.ScanFlowFtpSettingsID.HasValue)
            {
                // With no FTP settings ID, the batch is cancelled when the flow now points
                // elsewhere: either its integration is enabled with a non-FTP integration
                // destination, or its destination type is not FTP. For example, destination type
                // FTP with integration disabled reaches the else branch, and the batch fails for
                // missing credentials instead.
                if ((scanFlowBatch.ScanFlow.Destination.IntegrationBehavior.Enabled &&
                     scanFlowBatch.ScanFlow.Destination.IntegrationBehavior.IntegrationDestinationType != IntegrationDestinationType.Ftp) ||
                     scanFlowBatch.ScanFlow.Destination.DestinationType != Domain.ScanFlowModule.DestinationType.Ftp)
                {
                    var errorText = new StringBuilder();
                    errorText.AppendLine(FTP_TYPE_CHANGED_ON_SERVER_MESSAGE);
                    // The user is written as domain\logon, followed by the device serial number
                    // and one line per file name.
                    errorText.AppendLine($"User: {scanFlowBatch.DomainName}\\{scanFlowBatch.UserLogon}");
                    errorText.AppendLine($"Device Serial Number: {scanFlowBatch.PrinterSerialNumber}");
                    foreach (var scanFlowFile in scanFlowFiles)
                    {
                        errorText.AppendLine($"File name: {scanFlowFile.FileName}");
                    }
                    _logger.WarnFormat(errorText.ToString());
                    _agentSdkManager.LogWarning(FTP_TYPE_CHANGED_ON_SERVER_MESSAGE);
                    scanFlowBatch.FailureDescription = errorText.ToString();
                    scanFlowBatch.Status = ScanFlowBatchStatus.Canceled;
                }
                else
                {
                    _logger.Error(FTP_CREDENTIALS_NOT_FOUND_MESSAGE);
                    _agentSdkManager.LogError(FTP_CREDENTIALS_NOT_FOUND_MESSAGE);
                    scanFlowBatch.FailureDescription = FTP_CREDENTIALS_NOT_FOUND_MESSAGE;
                    scanFlowBatch.Status = ScanFlowBatchStatus.Failure;
                }
                // Either status is saved and the method returns without any upload; on this path
                // the files are not moved to the error folder.
                _scanFlowBatchesService.UpdateScanFlowBatch(scanFlowBatch);
                return;
            }
            // The flow's settings ID is matched against the list preloaded in SendCommitted, and
            // the match is passed to every upload of this batch.
            var currentScanflowFtpSettings = scanFlowFtpSettings.FirstOrDefault(sffs => sffs.ScanFlowFtpSettingsID == scanFlowBatch.ScanFlow.ScanFlowFtpSettingsID.Value);

            // The Sending status is stored before the upload starts, so a batch stopped midway
            // is not left looking committed.
            scanFlowBatch.Status = ScanFlowBatchStatus.Sending;

            _scanFlowBatchesService.UpdateScanFlowBatch(scanFlowBatch);
            try
            {

                foreach (var scanFlowFile in scanFlowFiles)
                {
                    // Each file is renamed through the files service before upload, and
                    // DeleteSuccessfulFile runs only after that file's upload returns. An
                    // exception in any upload skips the remaining files of the group.
                    var file = _scanFlowFilesService.GetFileInfoRenamingFileName(scanFlowFile, scanFlowSettings, workFolder);
                    _scanFlowFtpManager.UploadFileToFtpServer(file, currentScanflowFtpSettings, scanFlowBatch.DestinationPath, useFluentFtpProvider);
                    _scanFlowFilesService.DeleteSuccessfulFile(file, scanFlowSettings);
                }

                // Finished is reached only when every file in the group uploaded without an
                // exception.
                scanFlowBatch.Status = ScanFlowBatchStatus.Finished;
            }
            catch (Exception ex)
            {
                _logger.Error($"Falha no envio de arquivos do fluxo {scanFlowBatch.ScanFlow.Name} através do FTP: {ex}");
                _agentSdkManager.LogError($"Failed to send flow {scanFlowBatch.ScanFlow.Name} by FTP: {ex}");
                _agentSdkManager.EventError("Digital Shift", "Failed to send flow " + scanFlowBatch.ScanFlow.Name + " by FTP: " + ex.Message);
                var mailSettings = _mailService.GetMailServerSettings();

                // Mail goes out only when scan flow mail notification is enabled and a server
                // address is set; the body fills the ScanFlowFtpErrorMailNotification resource
                // with the flow name and the exception message.
                if (_mailService.ScanFlowMailNotificationEnabled && !string.IsNullOrWhiteSpace(mailSettings.ServerAddress))
                {
                    var mailbody = string.Format(ResourceHelper.GetString("ScanFlowFtpErrorMailNotification"), scanFlowBatch.ScanFlow.Name, ex.Message);
                    // A mail failure is caught and only logged, so the batch is still marked
                    // Failure and its files still go to the error folder.
                    try
                    {
                        _scanFlowMailSend.SendErrorNotificationMail(scanFlowBatch.ScanFlow.Name, mailbody, mailSettings, scanFlowBatch.EmailToSend);
                    }
                    catch (Exception notificationEx)
                    {
                        _logger.Error($"Falha ao enviar notificação de erro do fluxo {scanFlowBatch.ScanFlow.Name} por e-mail: {notificationEx}");
                    }
                }
                // Atualiza lote de erro para que não possa ser mais utilizado para nenhum destino.
                scanFlowBatch.Status = ScanFlowBatchStatus.Failure;
                // The full exception text, including the stack trace, becomes the failure
                // description stored by the final update.
                scanFlowBatch.FailureDescription = ex.ToString();

                //Envia para pasta de erro
                _scanFlowFilesService.SendFilesToErrorFolder(_scanFlowFilesService.GetFileInfosWithDestinationFileName(scanFlowFiles.ToList(), scanFlowSettings, workFolder), scanFlowSettings);
            }

            // This final update stores either Finished or Failure together with the failure
            // description set in the catch block.
            _scanFlowBatchesService.UpdateScanFlowBatch(scanFlowBatch);
        }
    }
}
