/*
 * Manages the lifecycle of scan batches: creating them, recording uploaded or shared-folder files,
 * committing them with a destination, and moving them to canceled or finished. Each database step
 * opens its own unit of work from the factory and commits it. The status set at commit time (files
 * waiting for OCR, or files committed) is what later processing selects on, and the API-committed
 * query reads it. A file's stored DestinationFolder decides where GetScanFlowFileStream looks for
 * its bytes. Every file path passes through GetFullFilePath, which rejects names that would leave
 * the base folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.DevicesModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.Exceptions.Errors;
using JalvaTec.tormeTro.Host.Domain.HttpModule;
using JalvaTec.tormeTro.Host.Domain.MailModule;
using JalvaTec.tormeTro.Host.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using EnvironmentSettings = JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using SimpleImpersonation;

namespace JalvaTec.tormeTro.Host._360.Application.ScanFlows
{
    public class ScanFlowBatchesService : IScanFlowBatchesService
    {
        private readonly Logger _logger;
        private readonly IMailService _mailService;
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly IScanFlowsService _scanFlowsService;

        public ScanFlowBatchesService(IMailService mailService, IHost360UnitOfWorkFactory host360UnitOfWorkFactory,
            IScanFlowsService scanFlowsService)
        {

            _mailService = mailService;
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _scanFlowsService = scanFlowsService;

            _logger = Logger.GetLogger(LogType.FileEDocument);
        }

        /// <summary>
        /// Checks the mail server first when the destination is Email, so a misconfigured host
        /// fails before an ID is generated or anything is stored.
        /// </summary>
        public Guid StartScanFlowBatch(ScanFlowBatch scanFlowBatch)
        {
            _logger.Info(
                $"Iniciando geração de novo lote de digitalização para o usuário {scanFlowBatch.UserLogon} do domínio {scanFlowBatch.DomainName}.");

            if (scanFlowBatch.DestinationType == BatchDestinationType.Email &&
                string.IsNullOrWhiteSpace(_mailService.GetMailServerSettings().ServerAddress))
            {
                _logger.Error("Servidor de e-mail não configurado no tormeTro Host.");
                throw new InvalidDataException("@@MailServerNotConfigured");
            }

            // The ID and New status are set before the unit of work opens, so the returned
            // Guid is the one the stored row carries.
            scanFlowBatch.GenerateBatchID();
            scanFlowBatch.Status = ScanFlowBatchStatus.New;
            _logger.Debug($"ScanFlowBatchID gerado: {scanFlowBatch.ScanFlowBatchID}");

            using (IHost360UnitOfWork _unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                _logger.Debug($"Buscando ScanFlow com ID {scanFlowBatch.ScanFlowID} no banco de dados");

                var scanflow = _unitOfWork.ScanFlows.RetrieveByID(scanFlowBatch.ScanFlowID);

                // Throwing here skips Commit, so no batch row is written, although the caller's
                // object already carries the new ID and New status.
                if (scanflow == null)
                {
                    _logger.Debug("ScanFlow Não encontrado no banco de dados");
                    throw new ObjNotFoundException("ScanFlow not found on database", ErrorCode.InternalServerError);
                }

                _logger.Debug("Adicionando novo lote de digitalização no banco de dados");
                // The batch is linked to the ScanFlow loaded by this same unit of work before it
                // is added.
                scanFlowBatch.ScanFlow = scanflow;
                _unitOfWork.ScanFlowBatches.Add(scanFlowBatch);

                _unitOfWork.Commit();
            }

            _logger.Info("Finalizando processo de geração de novo lote de digitalização");
            return scanFlowBatch.ScanFlowBatchID;
        }

        /// <summary>
        /// A non-null httpFile marks an API upload: its bytes are written to the work folder, and
        /// then the file is checked and recorded. Otherwise the file must already exist in the
        /// shared folder, and is only checked and recorded, under impersonation when configured.
        /// </summary>
        public void SaveFile(ScanFlowFile scanFlowFileToSave, HttpFile httpFile)
        {
            _logger.Info("Iniciando processo de salvamento do arquivo: " + scanFlowFileToSave.FileName + ".");

            ScanFlowSettings scanFlowSettings = _scanFlowsService.GetScanFlowSettings();

            bool isScanToFlowApi = httpFile != null;

            // Files written here go under WorkFolder\ScanToFlow, while GetScanFlowFileStream reads
            // WorkFolder files from ScanToFlowWorkFolder; both settings must name the same
            // place or later reads will not find the file.
            string sharePath = isScanToFlowApi ? Path.Combine(EnvironmentSettings.Settings.WorkFolder, "ScanToFlow") : scanFlowSettings.SharedFolder;

            // GetFullFilePath throws ArgumentException for names that escape the base folder, and
            // it runs before any write or existence check.
            string fullFilePath = GetFullFilePath(sharePath, scanFlowFileToSave.FileName);

            // The stored folder kind is what GetScanFlowFileStream later switches on to find the
            // file.
            scanFlowFileToSave.DestinationFolder = isScanToFlowApi
                ? ScanFlowFileDestinationFolder.WorkFolder
                : ScanFlowFileDestinationFolder.SharedFolder;

            _logger.Debug("Arquivo a ser salvo: " + fullFilePath);
            _logger.Debug($"Usar autenticação: {scanFlowSettings.UseAuthentication}");

            if (isScanToFlowApi)
            {
                WriteFileToDirectory(httpFile, sharePath, fullFilePath);

                // The API branch never impersonates, even when UseAuthentication is set.
                VerifyFileExistenceToSave(scanFlowFileToSave, fullFilePath);

                return;
            }

            // With LogonType.NewCredentials the given credentials are used for outbound network
            // access while the local identity stays the same. Both the existence check and the
            // database insert run inside the delegate.
            if (scanFlowSettings.UseAuthentication)
               Impersonation.RunAsUser(new UserCredentials(scanFlowSettings.AuthenticationUser, scanFlowSettings.AuthenticationPassword), LogonType.NewCredentials, () => VerifyFileExistenceToSave(scanFlowFileToSave, fullFilePath));
            else
                VerifyFileExistenceToSave(scanFlowFileToSave, fullFilePath);
        }


        /// <summary>
        /// An unknown guid returns silently, unlike FinishScanFlowBatch, which throws.
        /// </summary>
        public void CancelScanFlowBatch(Guid guid)
        {
            using (IHost360UnitOfWork _unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                var scanFlowBatch = _unitOfWork.ScanFlowBatches.RetrieveByGuid(guid);
                if (scanFlowBatch == null) return;

                scanFlowBatch.Status = ScanFlowBatchStatus.Canceled;
                _unitOfWork.ScanFlowBatches.Update(scanFlowBatch);

                _unitOfWork.Commit();
            }
        }

        /// <summary>
        /// The batch is committed first, with the device serial number. If that throws, the device
        /// is not counted. The device count is then saved in a separate unit of work, so the two
        /// saves are not atomic.
        /// </summary>
        public void CommitScanFlowBatchFiles(ScanFlowDevice scanFlowDevice, Guid guid,
            string destinationValue, string userEmail = "")
        {
            CommitScanFlowBatchFiles(guid, destinationValue, scanFlowDevice.SerialNumber, userEmail);

            _logger.Info("Iniciando processo de cadastro do dispositivo");

            // The timestamp reaches the database only when the device is new, because an existing
            // record is updated only in its use count.
            scanFlowDevice.EntryDateTime = DateTime.Now;

            _logger.Debug("AddressName : " + scanFlowDevice.AddressName);
            _logger.Debug("Manufacturer : " + scanFlowDevice.Manufacturer);
            _logger.Debug("Model : " + scanFlowDevice.Model);
            _logger.Debug($"{nameof(ScanFlowDevice.DeviceType)} : {scanFlowDevice.DeviceType}");
            _logger.Debug($"{nameof(ScanFlowDevice.EntryDateTime)} : {scanFlowDevice.EntryDateTime}");
            _logger.Debug("UserDomain : " + scanFlowDevice.UserDomain);
            _logger.Debug("UserLogon : " + scanFlowDevice.UserLogon);

            using (IHost360UnitOfWork _unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                var existingScanFlowDevice =
                    _unitOfWork.ScanFlowDevices.RetrieveBySerialNumberAndDeviceType(scanFlowDevice.SerialNumber,
                        scanFlowDevice.DeviceType);

                // Devices match on serial number plus device type. A first use stores the count as
                // 1, and an existing record at 3 becomes 4.
                if (existingScanFlowDevice == null)
                {
                    scanFlowDevice.DeviceUseCount = 1;
                    _unitOfWork.ScanFlowDevices.Add(scanFlowDevice);

                    _unitOfWork.Commit();
                    return;
                }

                existingScanFlowDevice.DeviceUseCount += 1;
                _unitOfWork.ScanFlowDevices.Update(existingScanFlowDevice);

                _unitOfWork.Commit();
            }
        }

        /// <summary>
        /// Loads the batch, checks the destination value where one is required, copies the
        /// destination fields by type, and sets the status from the batch's stored files.
        /// </summary>
        public void CommitScanFlowBatchFiles(Guid guid, string destinationValue, string deviceSerial = "",
            string userEmail = "")
        {
            _logger.Debug($"{nameof(guid)}: {guid}");
            _logger.Debug("userEmail: " + userEmail);

            using (IHost360UnitOfWork _unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                var scanFlowBatch = _unitOfWork.ScanFlowBatches.RetrieveByGuid(guid);

                if (scanFlowBatch == null) throw new ObjNotFoundException("ScanFlowBatch not found on database", ErrorCode.InternalServerError);

                // Only destination types outside Api, DefaultFolder and SharePoint require a
                // non-blank destination value.
                if (VerifyDestinationType(scanFlowBatch) && string.IsNullOrWhiteSpace(destinationValue))
                    throw new ArgumentNullException(nameof(destinationValue),
                        "Destination value cannot be null or empty.");

                // A null value is logged as "API". A blank non-null value logs as blank.
                _logger.Debug($"{nameof(destinationValue)}: " + (destinationValue != null ? destinationValue : "API"));

                // For Email the destination value is the address to mail and
                // DestinationPath is left unchanged; Api matches no case and keeps both fields as
                // stored.
                switch (scanFlowBatch.DestinationType)
                {
                    case BatchDestinationType.Ftp:
                    case BatchDestinationType.DefaultFolder:
                    case BatchDestinationType.UserFolder:
                    case BatchDestinationType.SharePoint:
                        scanFlowBatch.EmailToSend = userEmail;
                        scanFlowBatch.DestinationPath = destinationValue;
                        break;
                    case BatchDestinationType.Email:
                        scanFlowBatch.EmailToSend = destinationValue;
                        break;
                }

                // A blank serial leaves any stored PrinterSerialNumber unchanged.
                if (!string.IsNullOrWhiteSpace(deviceSerial))
                    scanFlowBatch.PrinterSerialNumber = deviceSerial;

                var scanFlowFiles = _unitOfWork.ScanFlowFiles.RetrieveAllByBatchId(scanFlowBatch.ScanFlowBatchID);

                // One file with OCRIsRequired true holds the whole batch in FilesWaitingOCR; a null
                // flag counts as false, and a batch with no files becomes Committed.
                scanFlowBatch.Status = scanFlowFiles.Any(file => file.OCRIsRequired.HasValue && file.OCRIsRequired.Value)
                    ? ScanFlowBatchStatus.FilesWaitingOCR
                    : ScanFlowBatchStatus.FilesCommitted;

                _unitOfWork.ScanFlowBatches.Update(scanFlowBatch);
                _unitOfWork.Commit();
            }
        }

        /// <summary>
        /// Stores the given object as it is, with no existence or status checks.
        /// </summary>
        public void UpdateScanFlowBatch(ScanFlowBatch scanFlowBatch)
        {
            using (IHost360UnitOfWork _unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                _logger.Debug("Atualizando ScanFlowBatch no banco de dados.");

                _unitOfWork.ScanFlowBatches.Update(scanFlowBatch);

                _unitOfWork.Commit();
            }
        }

        public IQueryable<ScanFlowBatch> GetScanFlowBatches()
        {
            return _host360UnitOfWorkFactory.Create().ScanFlowBatches.RetrieveAll().AsQueryable();
        }

        /// <summary>
        /// Selects batches with the Api destination whose files are committed, which means none of
        /// their files required OCR at commit time.
        /// </summary>
        public IQueryable<ScanFlowBatch> GetApiScanFlowBatches()
        {
            return _host360UnitOfWorkFactory.Create().ScanFlowBatches.RetrieveByDestinationTypeAndStatus(BatchDestinationType.Api,
                ScanFlowBatchStatus.FilesCommitted).AsQueryable();
        }

        public List<ScanFlowFile> GetScanFlowFilesByBatch(Guid batchId)
        {
            return _host360UnitOfWorkFactory.Create().ScanFlowFiles.RetrieveAllByBatchId((batchId)).ToList();
        }
        /// <summary>
        /// Throws ObjNotFoundException for an unknown batch id, and otherwise sets the status to
        /// Finished whatever the current status is.
        /// </summary>
        public void FinishScanFlowBatch(Guid batchId)
        {
            using (IHost360UnitOfWork _unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                var scanFlowBatch = _unitOfWork.ScanFlowBatches.RetrieveByGuid(batchId);

                if (scanFlowBatch == null)
                    throw new ObjNotFoundException("ScanFlowBatch not found on database", ErrorCode.InternalServerError);

                scanFlowBatch.Status = ScanFlowBatchStatus.Finished;
                _unitOfWork.ScanFlowBatches.Update(scanFlowBatch);
                _unitOfWork.Commit();
            }
        }

        /// <summary>
        /// A missing record throws rather than returning null, so callers always receive a file.
        /// </summary>
        public ScanFlowFile GetScanFlowFile(int scanFlowFileID)
        {
            ScanFlowFile file;

            file = _host360UnitOfWorkFactory.Create().ScanFlowFiles.Retrieve(scanFlowFileID);

            if (file == null)
                throw new ObjNotFoundException("ScanFlowFile not found on database", ErrorCode.InternalServerError);

            return file;
        }


        /// <summary>
        /// Loads the whole file into memory, and picks the folder from the file's stored
        /// DestinationFolder. A shared-folder read impersonates when UseAuthentication is set, and
        /// the delegate assigns the captured local so that the stream survives the impersonated
        /// call.
        /// </summary>
        public MemoryStream GetScanFlowFileStream(ScanFlowFile scanFlowFile)
        {
            ScanFlowSettings scanFlowSettings = _scanFlowsService.GetScanFlowSettings();
            MemoryStream file = null;

            string fullFilePath = String.Empty;

            switch (scanFlowFile.DestinationFolder)
            {
                case ScanFlowFileDestinationFolder.SharedFolder:
                    fullFilePath = GetFullFilePath(scanFlowSettings.SharedFolder, scanFlowFile.FileName);

                    if (scanFlowSettings.UseAuthentication)
                        Impersonation.RunAsUser(new UserCredentials(scanFlowSettings.AuthenticationUser, scanFlowSettings.AuthenticationPassword), LogonType.NewCredentials, () => file = ReadFileInDirectory(fullFilePath));
                    else
                        file = ReadFileInDirectory(fullFilePath);

                    break;
                // Work-folder files are read from ScanToFlowWorkFolder and never impersonate.
                case ScanFlowFileDestinationFolder.WorkFolder:
                    fullFilePath = GetFullFilePath(EnvironmentSettings.Settings.ScanToFlowWorkFolder,
                        scanFlowFile.FileName);

                    file = ReadFileInDirectory(fullFilePath);

                    break;
                default:
                    file = ReadFileInDirectory(fullFilePath);

                    break;
            }

            return file;
        }

        /// <summary>
        /// The database record is added only after the file is confirmed on disk. A missing file
        /// throws FileNotFoundException carrying the path, and nothing is stored.
        /// </summary>
        private void VerifyFileExistenceToSave(ScanFlowFile scanFlowFileToSave, string fullDirectoryPath)
        {
            if (File.Exists(fullDirectoryPath))
            {
                _logger.Info("Arquivo encontrado no diretório, iniciando salvamento no banco de dados.");
                SaveScanFlowFileToDb(scanFlowFileToSave);

                return;
            }

            _logger.Info("Arquivo não encontrado no diretório.");
            throw new FileNotFoundException("File not found", fullDirectoryPath);
        }

        /// <summary>
        /// The file is attached to the batch loaded in this unit of work. An unknown
        /// ScanFlowBatchID throws before Add, so no orphan record is written.
        /// </summary>
        private void SaveScanFlowFileToDb(ScanFlowFile scanFlowFileToSave)
        {
            _logger.Info("Salvando arquivo no banco de dados.");

            using (IHost360UnitOfWork _unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                var scanFlowBatch = _unitOfWork.ScanFlowBatches.RetrieveByGuid(scanFlowFileToSave.ScanFlowBatchID);

                scanFlowFileToSave.ScanFlowBatch =
                    scanFlowBatch ?? throw new ObjNotFoundException("ScanFlowBatchID not found", ErrorCode.InternalServerError);

                _unitOfWork.ScanFlowFiles.Add(scanFlowFileToSave);

                _unitOfWork.Commit();
            }
        }

        /// <summary>
        /// Creates the folder if needed. File.Create replaces an existing file of the same name, so
        /// a repeated upload overwrites the earlier bytes.
        /// </summary>
        private void WriteFileToDirectory(HttpFile httpFile, string basePath, string fullFilePath)
        {
            if (!Directory.Exists(basePath))
                Directory.CreateDirectory(basePath);

            _logger.Info("Escrevendo arquivo do diretório.");
            using (var fileStream = File.Create(fullFilePath))
            {
                httpFile.Value.CopyTo(fileStream);
                fileStream.Close();
            }
        }

        /// <summary>
        /// Normalizes the base path with a trailing separator and then checks the combined path
        /// against it. For base "C:\scan", "a.pdf" gives "C:\scan\a.pdf" and is accepted.
        /// "..\a.pdf" resolves to "C:\a.pdf" and throws. The separator also stops "C:\scan2\a.pdf"
        /// from matching as a prefix. An empty base resolves to the current directory.
        /// </summary>
        private string GetFullFilePath(string basePath, string fileName)
        {
            string baseFullPath = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string combinedFullPath = Path.GetFullPath(Path.Combine(baseFullPath, fileName));

            if (!combinedFullPath.StartsWith(baseFullPath, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("File name must refer to a file inside the base folder.", nameof(fileName));

            // The returned path joins the original basePath, not the normalized one, so a relative
            // base stays relative.
            return Path.Combine(basePath, fileName);
        }

        private MemoryStream ReadFileInDirectory(string fullFilePath)
            => new MemoryStream(File.ReadAllBytes(fullFilePath));

        /// <summary>
        /// True for Ftp, UserFolder, Email and any other type outside the three listed. Those types
        /// require a non-blank destination value at commit time.
        /// </summary>
        private bool VerifyDestinationType(ScanFlowBatch scanFlowBatch)
            => scanFlowBatch.DestinationType != BatchDestinationType.Api &&
               scanFlowBatch.DestinationType != BatchDestinationType.DefaultFolder &&
               scanFlowBatch.DestinationType != BatchDestinationType.SharePoint;
    }
}
