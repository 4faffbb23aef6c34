/*
 * Runs one sending pass over the email, folder, FTP and SharePoint destination services, in that
 * fixed order. It also exposes a flag that is true while a pass is in progress, so that callers
 * can tell whether one is running.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowDestinationModule;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;

namespace JalvaTec.tormeTro.Host._360.Application.ScanFlows
{
    public class ScanFlowDestinationManager : IScanFlowDestinationManager
    {
        private readonly List<IScanFlowDestinationService> _destinationServices;
        private readonly Logger _logger;
        /// <summary>
        /// Set at the start of a pass and cleared in finally, so an exception from any service
        /// still resets it.
        /// </summary>
        private bool _isSendingFiles;
        
        public ScanFlowDestinationManager(IScanFlowEmailDestinationService emailDestinationService, 
            IScanFlowFolderDestinationService folderDestinationService, IScanFlowFtpDestinationService ftpDestinationService,
            IScanFlowSharePointDestinationService sharepointDestinationService)
        {
            _destinationServices = new List<IScanFlowDestinationService>()
            {
                emailDestinationService,
                folderDestinationService,
                ftpDestinationService,
                sharepointDestinationService
            };
            
            _logger = Logger.GetLogger(LogType.FileEDocument);
        }

        /// <summary>
        /// If one service throws, the services after it are skipped for this pass and the exception
        /// propagates to the caller.
        /// </summary>
        public void SendCommittedFiles()
        {
            try
            {
                _isSendingFiles = true;
                _logger.Info("Iniciando processo de envio dos arquivos.");
                foreach (var destinationService in _destinationServices)
                {
                    destinationService.SendCommitted();
                }

                _logger.Info("Envio dos arquivos pendentes finalizado.");
            }
            finally
            {
                _isSendingFiles = false;
            }
        }

        public bool IsExecuting()
        {
            return _isSendingFiles;
        }
    }
}
