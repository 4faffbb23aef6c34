/*
 * Finds files waiting for OCR, grouped by batch Guid, and handles one group at a time. For each
 * file that requires OCR, it converts the PDF to TIFF, applies OCR, deletes the TIFF, and then
 * saves the batch status. A boolean flag makes DoOcr return at once while a run is active, and
 * every exit path clears it: a failed query, an empty result, or the finally block. IsExecuting
 * reports that flag. Settings are read once per run and shared by every batch.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Infra;
using JalvaTec.tormeTro.Host.Domain.ScanFlowModule;
using EnvironmentSettings = JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.Application.ScanFlows
{
    /// <summary>
    /// Runs OCR on waiting files one batch at a time and records each batch's status: FilesExecutingOCR,
    /// then FilesCommitted, or Failure.
    /// </summary>
    public class ScanFlowOcrService : IScanFlowOcrService
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly IScanFlowBatchesService _scanFlowBatchesService;
        private readonly IScanFlowFilesService _scanFlowFilesService;
        private readonly IScanFlowsService _scanFlowsService;
        private readonly IPdfConverter _pdfConverter;
        private readonly Logger _logger = Logger.GetLogger(LogType.Host360Application);

        /// <summary>
        /// True from the moment DoOcr passes its guard until it returns; IsExecuting reads this
        /// value.
        /// </summary>
        private bool _isProcessingOcr;

        public ScanFlowOcrService(IHost360UnitOfWorkFactory host360UnitOfWorkFactory, IScanFlowBatchesService scanFlowBatchesService, IScanFlowFilesService scanFlowFilesService, IScanFlowsService scanFlowsService, IPdfConverter pdfConverter)
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _scanFlowBatchesService = scanFlowBatchesService;
            _scanFlowFilesService = scanFlowFilesService;
            _scanFlowsService = scanFlowsService;
            _pdfConverter = pdfConverter;
        }

        public bool IsExecuting() => _isProcessingOcr;

        public void DoOcr()
        {
            _logger.Debug($"Nova tentativa de executar OCR. Status atual: {_isProcessingOcr}");
            if (_isProcessingOcr)
                return;

            // The flag is set before the query, so a call that arrives while the query runs also
            // returns early.
            _isProcessingOcr = true;

            List<IGrouping<Guid, ScanFlowFile>> batchFilesFilesToDoOcrGroupedByBaDestination;
            try
            {
                // ToList runs the query inside this try, so a query error reaches the catch that
                // clears the flag.
                batchFilesFilesToDoOcrGroupedByBaDestination = _host360UnitOfWorkFactory.Create().ScanFlowFiles.RetrieveWaitingOcrByBatchDestinationType().ToList();
            }
            catch
            {
                // A failed query clears the flag, or every later call would return early.
                _isProcessingOcr = false;
                throw;
            }

            // Se não há arquivos para executar o OCR, retornamos.
            if (!batchFilesFilesToDoOcrGroupedByBaDestination.Any())
            {
                // This early return sits outside the later try/finally, so the flag has to be
                // cleared here.
                _isProcessingOcr = false;
                return;
            }

            _logger.Debug($"Quantidade de batches a serem executados pelo processo de OCR: {batchFilesFilesToDoOcrGroupedByBaDestination.Count}.");

            try
            {
                _logger.Info("Iniciando processamento de OCR.");
                // If loading settings throws, the finally below still clears the flag.
                var scanFlowSettings = _scanFlowsService.GetScanFlowSettings();
                foreach (IGrouping<Guid, ScanFlowFile> scanFlowFiles in batchFilesFilesToDoOcrGroupedByBaDestination)
                {
                    ProcessBatchFiles(scanFlowFiles, scanFlowSettings);
                }
            }
            finally
            {
                _logger.Info("Finalizando processamento de OCR.");
                // This runs even when an exception escapes ProcessBatchFiles, for example from
                // RetrieveByGuid or the final update, so the next call can start.
                _isProcessingOcr = false;
            }
        }

        private void ProcessBatchFiles(IGrouping<Guid, ScanFlowFile> scanFlowFiles, ScanFlowSettings scanFlowSettings)
        {
            // The lookup is outside the try, so a failure here leaves the batch status untouched
            // and ends the whole run in DoOcr.
            var scanFlowBatch = _host360UnitOfWorkFactory.Create().ScanFlowBatches.RetrieveByGuid(scanFlowFiles.Key);

            _logger.Debug($"Batch sendo processado: {scanFlowFiles.Key}");

            try
            {
                scanFlowBatch.Status = ScanFlowBatchStatus.FilesExecutingOCR;
                // The FilesExecutingOCR status is saved before any file work, so the batch shows as in
                // progress while OCR runs.
                _scanFlowBatchesService.UpdateScanFlowBatch(scanFlowBatch);

                _logger.Info("Executando processamento de OCR.");
                foreach (ScanFlowFile scanFlowFile in scanFlowFiles)
                {
                    // Files with OCRIsRequired null or false are skipped, but they still count
                    // toward the batch moving to FilesCommitted.
                    if (scanFlowFile.OCRIsRequired.HasValue && scanFlowFile.OCRIsRequired.Value)
                    {
                        // The source file path is the work folder joined with FileName.
                        var fileInfoToDoOcr = new FileInfo(Path.Combine(EnvironmentSettings.Settings.ScanToFlowWorkFolder, scanFlowFile.FileName));

                        _logger.Debug("Executando conversão do PDF para tiff do arquivo " + fileInfoToDoOcr.FullName + ".");
                        // The TIFF is written into the same directory as the source PDF, and the
                        // returned FileInfo is used for OCR and then for deletion.
                        var convertedFile = _pdfConverter.ConvertToTiff(fileInfoToDoOcr.FullName, fileInfoToDoOcr.DirectoryName);

                        _logger.Debug($"Aplicando OCR.");
                        _scanFlowFilesService.ApplyOCRInFile(scanFlowFile, convertedFile, scanFlowSettings);

                        _logger.Debug("Deletando arquivo " + convertedFile.FullName + ".");
                        // Only the converted TIFF is handed over for deletion, not the source PDF.
                        _scanFlowFilesService.DeleteSuccessfulFile(convertedFile, scanFlowSettings);
                    }
                }
                // Reached only if every required file got through without an exception; one
                // failing file sets Failure and skips the rest of the batch.
                scanFlowBatch.Status = ScanFlowBatchStatus.FilesCommitted;
            }
            catch (Exception ex)
            {
                _logger.Error($"Falha no processo de OCR: {ex}");
                scanFlowBatch.Status = ScanFlowBatchStatus.Failure;
                scanFlowBatch.FailureDescription = ex.ToString();
            }

            // One save stores either FilesCommitted or Failure with its description; an exception
            // from this call is not caught here.
            _scanFlowBatchesService.UpdateScanFlowBatch(scanFlowBatch);

            _logger.Debug($"Encerrando processamento dos arquivos do batch {scanFlowFiles.Key}");

        }
    }
}
