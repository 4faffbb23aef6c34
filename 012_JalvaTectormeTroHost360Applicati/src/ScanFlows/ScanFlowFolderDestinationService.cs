/*
 * Sends committed scan files to network folders and records each batch's outcome. SendCommitted
 * loads the committed files grouped by batch ID, reads the scan-flow settings and work folder
 * once, and calls Send for each group in turn. Send saves the batch as Sending before copying
 * anything, so a stopped process leaves a Sending record that ScanFlowsAbortService turns into
 * Failure at the next start. Each file is renamed, copied to the batch's destination path (with
 * credentials when authentication is on) and then deleted. Any exception ends the batch: it is
 * logged and reported, optionally mailed, and the group's files go to the error folder before
 * Failure is saved.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowDestinationModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Domain;
using JalvaTec.tormeTro.Host.Domain.MailModule;
using JalvaTec.tormeTro.Host.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using tormeTro.Host.Antares.Application.Interfaces;
using NetworkCredential = System.Net.NetworkCredential;

namespace JalvaTec.tormeTro.Host._360.Application.ScanFlows
{
    /// <summary>
    /// Sends committed scan files to each batch's network folder, one batch at a time, recording
    /// each batch as Sending, then Finished or Failure.
    /// </summary>
    public class ScanFlowFolderDestinationService : IScanFlowFolderDestinationService
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly IScanFlowFolderManager _scanFlowFolderManager;
        private readonly IScanFlowsService _scanFlowsService;
        private readonly IScanFlowBatchesService _scanFlowBatchesService;
        private readonly IScanFlowFilesService _scanFlowFilesService;
        private readonly IMailService _mailService;
        private readonly IScanFlowMailSend _scanFlowMailSend;

        /// <summary>
        /// Agent-side logging and events, used next to _logger; run start, run end and failures are
        /// reported here as well as in the local log.
        /// </summary>
        private readonly IAgentsSdkManager _agentSdkManager;
        private readonly Infra.Framework.Logger.Logger _logger;


        public ScanFlowFolderDestinationService(IHost360UnitOfWorkFactory host360UnitOfWorkFactory, 
                                          IScanFlowFolderManager scanFlowFolderManager, 
                                          IScanFlowsService scanFlowsService, 
                                          IScanFlowBatchesService scanFlowBatchesService, 
                                          IScanFlowFilesService scanFlowFilesService, 
                                          IMailService mailService, 
                                          IScanFlowMailSend scanFlowMailSend, 
                                          IAgentsSdkManager agentSdkManager
                                           )
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _scanFlowFolderManager = scanFlowFolderManager;
            _scanFlowsService = scanFlowsService;
            _scanFlowBatchesService = scanFlowBatchesService;
            _scanFlowFilesService = scanFlowFilesService;
            _mailService = mailService;
            _scanFlowMailSend = scanFlowMailSend;
            _agentSdkManager = agentSdkManager;

            _logger = Infra.Framework.Logger.Logger.GetLogger();
        }

        public void SendCommitted()
        {
            _logger.Debug("Buscando arquivos pendentes para envio.");
            _agentSdkManager.LogInformation("Routine start for sending scan flows to directory.");
            // ToList reads every group before any batch is sent, so the status updates made by
            // Send do not affect the groups being iterated.
            var scanFlowFilesGroupedByScanFlowBatchId = _host360UnitOfWorkFactory.Create().ScanFlowFiles.RetrieveCommittedFilesOnFolderBatches().ToList();
            // Settings and the work folder are read once per run and shared by every batch, so a
            // settings change takes effect only on the next call.
            var scanFlowSettings = _scanFlowsService.GetScanFlowSettings();
            var workFolder = Settings.ScanToFlowWorkFolder;
            _logger.Info("Enviando arquivos pendentes.");

            foreach (var scanFlowFiles in scanFlowFilesGroupedByScanFlowBatchId)
            {
                Send(scanFlowFiles, scanFlowSettings, workFolder);
            }
            _agentSdkManager.LogInformation("Routine end for sending scan flows to directory.");
        }

        /// <summary>
        /// The grouping key is the batch ID, so every file in the group belongs to the same batch
        /// and the first file's ScanFlowBatch stands for the whole batch.
        /// </summary>
        void Send(IGrouping<Guid, ScanFlowFile> scanFlowFiles, ScanFlowSettings scanFlowSettings, string workFolder)
        {
            var scanFlowBatch = scanFlowFiles.FirstOrDefault().ScanFlowBatch;
            _logger.Debug($"ScanFlowBatch do usuário {scanFlowBatch.UserLogon} do domínio {scanFlowBatch.DomainName}");
            _logger.Debug($"Quantidade de arquivos para envio: {scanFlowFiles.Count()}");

            _logger.Info("Enviando arquivos para diretório");
            _logger.Debug("Diretório de destino: " + scanFlowBatch.DestinationPath);

            // Sending is saved before the try block, so it is persisted even if the first copy
            // fails.
            scanFlowBatch.Status = ScanFlowBatchStatus.Sending;
            _scanFlowBatchesService.UpdateScanFlowBatch(scanFlowBatch);

            try
            {
                // Built once per batch and stays null when authentication is off; in that case the
                // overload without credentials is used.
                NetworkCredential authenticationCredentials = null;
                if (scanFlowSettings.UseAuthentication)
                {
                    authenticationCredentials = new NetworkCredential(scanFlowSettings.AuthenticationUser, scanFlowSettings.AuthenticationPassword);
                }

                foreach (var scanFlowFile in scanFlowFiles)
                {
                    // Gets the FileInfo to send, renamed according to the settings, from the work
                    // folder.
                    var fileInfo = _scanFlowFilesService.GetFileInfoRenamingFileName(scanFlowFile, scanFlowSettings, workFolder);
                    if (scanFlowSettings.UseAuthentication)
                    {
                        _scanFlowFolderManager.SendFileToFolder(fileInfo, scanFlowBatch.DestinationPath, authenticationCredentials);
                    }
                    else
                    {
                        _scanFlowFolderManager.SendFileToFolder(fileInfo, scanFlowBatch.DestinationPath);
                    }

                    // Each file is deleted right after its own copy succeeds, so when a later file
                    // fails, the files copied before it are already deleted.
                    _scanFlowFilesService.DeleteSuccessfulFile(fileInfo, scanFlowSettings);
                }

                // Reached only if every file of the group was copied and deleted without an
                // exception.
                scanFlowBatch.Status = ScanFlowBatchStatus.Finished;
            }
            catch (Exception e)
            {
                // The local log and the agent log get the full exception text, while the agent
                // event gets only e.Message.
                _logger.Error($"Falha no envio de arquivos do fluxo {scanFlowBatch.ScanFlow.Name} para diretório: {e}");
                _agentSdkManager.LogError($"Failed to send flow {scanFlowBatch.ScanFlow.Name} to directory: {e}");
                _agentSdkManager.EventError("Digital Shift", $"Failed to send flow {scanFlowBatch.ScanFlow.Name} to directory: {e.Message}");

                var mailServerSettings = _mailService.GetMailServerSettings();
                // A mail is attempted only when scan-flow notifications are enabled and a mail
                // server address is set.
                if (_mailService.ScanFlowMailNotificationEnabled && !string.IsNullOrWhiteSpace(mailServerSettings.ServerAddress))
                {
                    var mailMessage = string.Format(ResourceHelper.GetString("ScanFlowFolderErrorMailNotification"), scanFlowBatch.ScanFlow.Name, e.Message);
                    // The inner try keeps a mail failure from replacing the original error; it is
                    // only logged, and the batch is still marked Failure.
                    try
                    {
                        _scanFlowMailSend.SendErrorNotificationMail(scanFlowBatch.ScanFlow.Name, mailMessage, mailServerSettings, scanFlowBatch.EmailToSend);
                    }
                    catch (Exception notificationEx)
                    {
                        _logger.Error($"Falha ao enviar notificação de erro do fluxo {scanFlowBatch.ScanFlow.Name} por e-mail: {notificationEx}");
                    }
                }

                scanFlowBatch.Status = ScanFlowBatchStatus.Failure;
                // Stores e.ToString(), so the description includes the exception type and stack
                // trace, not just the message.
                scanFlowBatch.FailureDescription = e.ToString();

                // Destination names are computed for every file of the group, including files
                // already copied and deleted. If this call throws, the exception leaves Send
                // before the save below, and the batch keeps the Sending status written earlier.
                _scanFlowFilesService.SendFilesToErrorFolder(
                    _scanFlowFilesService.GetFileInfosWithDestinationFileName(scanFlowFiles.ToList(), scanFlowSettings, workFolder),
                    scanFlowSettings
                );
            }

            // Saves the final status, Finished or Failure, in both paths; if this save throws, the
            // exception leaves the method and stops the loop in SendCommitted.
            _scanFlowBatchesService.UpdateScanFlowBatch(scanFlowBatch);

        }
    }
}
