/*
 * Sends committed scan-flow files whose batch destination is e-mail. SendCommitted loads the
 * pending files as groups keyed by a Guid. It reads the scan-flow settings, work folder and mail
 * server settings once, then hands each group to Send. Send marks the group's batch Sending and
 * saves it, renames each file on disk to its destination name, mails them all in one call to the
 * address stored on the batch, then deletes them. On failure it logs, optionally mails an error
 * notice, marks the batch Failure and moves the renamed files to the error folder; in both cases
 * the batch is saved again at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowDestinationModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Domain.MailModule;
using JalvaTec.tormeTro.Host.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using tormeTro.Host.Antares.Application.Interfaces;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host._360.Application.ScanFlows
{
    public class ScanFlowEmailDestinationService : IScanFlowEmailDestinationService
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        private readonly IScanFlowsService _scanFlowsService;

        private readonly IMailService _mailService;

        private readonly IScanFlowBatchesService _scanFlowBatchService;

        private readonly IScanFlowFilesService _scanFlowFilesService;

        private readonly IScanFlowMailSend _scanFlowMailSend;

        private readonly IAgentsSdkManager _agentSdkManager;

        private readonly Logger _logger;

        public ScanFlowEmailDestinationService(IHost360UnitOfWorkFactory host360UnitOfWorkFactory, IScanFlowsService scanFlowsService, IMailService mailService, IScanFlowBatchesService scanFlowBatchService, IScanFlowFilesService scanFlowFilesService, IScanFlowMailSend scanFlowMailSend, IAgentsSdkManager agentSdkManager)
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _scanFlowsService = scanFlowsService;
            _mailService = mailService;
            _scanFlowBatchService = scanFlowBatchService;
            _scanFlowFilesService = scanFlowFilesService;
            _scanFlowMailSend = scanFlowMailSend;
            _agentSdkManager = agentSdkManager;
            _logger = Logger.GetLogger(LogType.Host360Jobs);
        }

        /// <summary>
        /// The mail server check runs only when something is pending, so an empty queue ends
        /// without error even if no server address is set. With files pending and no address, it
        /// throws before any batch is touched. An exception raised in Send outside its try block
        /// stops the loop and leaves the later groups unsent.
        /// </summary>
        public void SendCommitted()
        {
            _agentSdkManager.LogInformation("Routine start for sending scan flows by e-mail.");
            _logger.Debug("Buscando arquivos pendentes para envio.");
            var scanFlowFilesToSend = _host360UnitOfWorkFactory.Create().ScanFlowFiles.RetrieveCommittedFilesByBatchDestinationType(BatchDestinationType.Email).ToList();
            var scanFlowSettings = _scanFlowsService.GetScanFlowSettings();
            var workFolder = Settings.ScanToFlowWorkFolder;

            _logger.Info("Carregando configurações de scan para e-mail.");
            var mailServerSettings = _mailService.GetMailServerSettings();
            _logger.Debug("Verificando se o e-mail está configurado");
            if (scanFlowFilesToSend.Any() && string.IsNullOrWhiteSpace(mailServerSettings.ServerAddress))
            {
                _logger.Error("Servidor de e-mail não configurado no tormeTro Host.");
                _agentSdkManager.LogError("Mail server is not configured.");
                throw new InvalidDataException("Mail server is not configured.");
            }
            _logger.Info("Enviando arquivos pendentes.");
            foreach (var file in scanFlowFilesToSend)
            {
                Send(file, scanFlowSettings, mailServerSettings, workFolder);
            }
            _agentSdkManager.LogInformation("Routine end for sending scan flows by e-mail.");
        }

        /// <summary>
        /// The whole group is handled as one batch: the batch object is read from the group's first
        /// file, so the group must hold at least one file, and every file goes out in a single
        /// mail.
        /// </summary>
        private void Send(IGrouping<Guid,ScanFlowFile> scanFlowFiles, ScanFlowSettings scanFlowSettings, MailServerSettings mailServerSettings, string workFolder)
        {
            var scanFlowBatch = scanFlowFiles.FirstOrDefault().ScanFlowBatch;
            _logger.Debug("ScanFlowBatch do usuário " + scanFlowBatch.UserLogon + " do domínio " + scanFlowBatch.DomainName);
            _logger.Debug(string.Format("Quantidade de arquivos para envio: {0}", scanFlowFiles.Count()));
            _logger.Info("Enviando arquivos por e-mail");

            // Sending is saved before any file work, so the status stays there if this process
            // stops before the final update.
            scanFlowBatch.Status = ScanFlowBatchStatus.Sending;
            _scanFlowBatchService.UpdateScanFlowBatch(scanFlowBatch);

            _logger.Debug("E-mail de destino: " + scanFlowBatch.EmailToSend);

            var fileInfoList = new List<FileInfo>();

            // Renaming is inside the try, so a failure partway leaves fileInfoList holding only
            // the files already renamed. Only those are moved to the error folder; the rest stay
            // where they are.
            try
            {
                foreach (var scanFlowFile in scanFlowFiles)
                {
                    var fileInfo = _scanFlowFilesService.GetFileInfoRenamingFileName(scanFlowFile, scanFlowSettings, workFolder);
                    fileInfoList.Add(fileInfo);
                }

                _scanFlowMailSend.SendByMail(scanFlowBatch.ScanFlow.Name, fileInfoList, mailServerSettings, scanFlowBatch.EmailToSend);
                // Files are deleted only after SendByMail returns, so a mail failure keeps them on
                // disk for the error folder.
                fileInfoList.ForEach(f => _scanFlowFilesService.DeleteSuccessfulFile(f, scanFlowSettings));

                scanFlowBatch.Status = ScanFlowBatchStatus.Finished;
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format("Falha no envio de arquivos do fluxo {0} por e-mail: {1}", scanFlowBatch.ScanFlow.Name, ex));
                _agentSdkManager.LogError(string.Format("Failed to send flow {0} files by email: {1}", scanFlowBatch.ScanFlow.Name, ex));
                _agentSdkManager.EventError("Digital Shift", "Failed to send flow " + scanFlowBatch.ScanFlow.Name + " files by email: " + ex.Message);

                if (_mailService.ScanFlowMailNotificationEnabled)
                {
                    var emailBody = string.Format(ResourceHelper.GetString("ScanFlowEmailErrorMailNotification"), scanFlowBatch.ScanFlow.Name, ex.Message);
                    // The notification has its own try, so a failure there is only logged and the
                    // batch is still marked Failure and saved.
                    try
                    {
                        _scanFlowMailSend.SendErrorNotificationMail(scanFlowBatch.ScanFlow.Name, emailBody, mailServerSettings, scanFlowBatch.EmailToSend);
                    }
                    catch (Exception notificationEx)
                    {
                        _logger.Error(string.Format("Falha ao enviar notificação de erro do fluxo {0} por e-mail: {1}", scanFlowBatch.ScanFlow.Name, notificationEx));
                    }
                }

                scanFlowBatch.Status = ScanFlowBatchStatus.Failure;
                // The full exception text, stack trace included, is stored, while the event and
                // the notification carry only ex.Message.
                scanFlowBatch.FailureDescription = ex.ToString();

                _scanFlowFilesService.SendFilesToErrorFolder(fileInfoList, scanFlowSettings);
            }

            // One update covers both outcomes: Finished on success, or Failure with the full
            // exception text.
            _scanFlowBatchService.UpdateScanFlowBatch(scanFlowBatch);
        }
    }
}
