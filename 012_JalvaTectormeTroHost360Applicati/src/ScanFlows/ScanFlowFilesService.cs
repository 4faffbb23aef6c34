/*
 * Handles scan-flow files on disk. It builds their paths in the shared folder or the work folder,
 * renames them to their destination names, deletes them, moves failed ones to an ErrorFiles folder
 * under the work folder, purges old ones, reads a batch's Xml file and runs OCR on images.
 * Listing, moving and deleting go through the folder manager, with a NetworkCredential built from
 * the scan-flow settings when UseAuthentication is set. Renaming in VerifyFileName uses System.IO
 * directly. The retention limit is a database parameter read through a new unit of work.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.Exceptions.Errors;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host._360.Application.ScanFlows
{
    public class ScanFlowFilesService : IScanFlowFilesService
    {
        private readonly Logger _logger;

        private readonly IScanFlowFolderManager _scanFlowFolderManager;

        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        private readonly IScanFlowsService _scanFlowsService;

        private readonly IScanFlowOcrManager _scanFlowOcrManager;

        /// <summary>
        /// Rebuilt from Settings on each access, so it follows the current work folder.
        /// </summary>
        private string ScanFlowErrorFolder => Path.Combine(Settings.ScanToFlowWorkFolder, "ErrorFiles");

        /// <summary>
        /// Atualmente, estas são as extensões que o TesseractOCR reconhece como válidas.
        /// </summary>
        private readonly IList<string> _supportedImageExtensions = new List<string>() { ".tif", ".tiff" };

        public ScanFlowFilesService(IHost360UnitOfWorkFactory host360UnitOfWorkFactory, IScanFlowFolderManager scanFlowFolderManager, IScanFlowsService scanFlowsService, IScanFlowOcrManager scanFlowOcrManager)
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _scanFlowFolderManager = scanFlowFolderManager;
            _scanFlowsService = scanFlowsService;
            _scanFlowOcrManager = scanFlowOcrManager;
            _logger = Logger.GetLogger(LogType.Host360Jobs);
        }

        /// <summary>
        /// Each file is moved with a prefix of the current time to the millisecond, fifteen digits
        /// then an underscore. The prefix is taken separately per file, so files in one call may
        /// get different prefixes. The credential branch returns early so no file is moved twice.
        /// </summary>
        public void SendFilesToErrorFolder(List<FileInfo> fileInfoList, ScanFlowSettings scanFlowSettings)
        {
            _logger.Info("Enviando arquivos com falha para diretório de erro.");
            if (scanFlowSettings.UseAuthentication)
            {
                var netCredential = new NetworkCredential(scanFlowSettings.AuthenticationUser, scanFlowSettings.AuthenticationPassword);

                foreach (var file in fileInfoList)
                {
                    _scanFlowFolderManager.MoveFileToFolder(file, ScanFlowErrorFolder, netCredential, DateTime.Now.ToString("yyMMddHHmmssfff") + "_");
                }
                return;
            }

            foreach (var file in fileInfoList)
            {
                _scanFlowFolderManager.MoveFileToFolder(file, ScanFlowErrorFolder, DateTime.Now.ToString("yyMMddHHmmssfff") + "_");
            }
        }

        /// <summary>
        /// Lists files in the work folder, the shared folder (the blank default path of
        /// GetFilesInFolder) and the error folder. It deletes those whose last access time is older
        /// than the parameter's number of days. With the parameter at 30, a file last accessed 31
        /// days ago is deleted and one accessed 29 days ago is kept. Any exception, such as a value
        /// Convert.ToInt32 cannot convert, is logged and swallowed, so callers never see it.
        /// </summary>
        public void ClearObsoleteFilesFromFolder()
        {
            try
            {
                _logger.Info("Buscando configuração de limite de dias para guardar os arquivos do ScanFlow no banco de dados");
                var days = _host360UnitOfWorkFactory.Create().Parameters.Retrieve(ParameterType.KeepScanFlowFilesLimitDays).ParameterValue;

                var scanFlowSettings = _scanFlowsService.GetScanFlowSettings();

                var workFolderFiles = new List<FileInfo>(GetFilesInFolder(scanFlowSettings, Settings.ScanToFlowWorkFolder));
                workFolderFiles.AddRange(GetFilesInFolder(scanFlowSettings));
                workFolderFiles.AddRange(GetFilesInFolder(scanFlowSettings, ScanFlowErrorFolder));

                // ToList runs the filter over all files before the first delete, so a bad day
                // count throws before anything is deleted. A delete failure ends the loop and
                // leaves the remaining old files in place.
                workFolderFiles.Where(file => file.LastAccessTime < DateTime.Now.AddDays(-1 * Convert.ToInt32(days))).ToList().ForEach(
                    file => DeleteSuccessfulFile(file, scanFlowSettings));
                _logger.Info("Deletado os arquivos que passaram do tempo limite de " + days + " dias.");
            }
            catch (Exception exception)
            {
                _logger.Error(string.Format("Falha ao limpar os arquivos do ScanFlow. Exceção: {0}", exception));
            }

        }

        /// <summary>
        /// Used after a successful mail and by the cleanup above; with UseAuthentication the
        /// credential overload is used and the method returns.
        /// </summary>
        public void DeleteSuccessfulFile(FileInfo fileInfoToDelete, ScanFlowSettings scanFlowSettings)
        {
            if (scanFlowSettings.UseAuthentication)
            {
                var netCredential = new NetworkCredential(scanFlowSettings.AuthenticationUser, scanFlowSettings.AuthenticationPassword);
                _scanFlowFolderManager.DeleteFile(fileInfoToDelete, netCredential);
                return;
            }

            _scanFlowFolderManager.DeleteFile(fileInfoToDelete);
        }

        /// <summary>
        /// Unlike the two path builders below, this changes the disk, because VerifyFileName may
        /// rename the file before the FileInfo is made. Any DestinationFolder other than
        /// SharedFolder falls to the given work folder.
        /// </summary>
        public FileInfo GetFileInfoRenamingFileName(ScanFlowFile scanFlowFile, ScanFlowSettings scanFlowSettings, string workFolder)
        {
            switch (scanFlowFile.DestinationFolder)
            {
                case ScanFlowFileDestinationFolder.SharedFolder:
                    return new FileInfo(VerifyFileName(scanFlowFile, scanFlowSettings.SharedFolder));

                case ScanFlowFileDestinationFolder.WorkFolder:
                default:
                    return new FileInfo(VerifyFileName(scanFlowFile, workFolder));
            }
        }

        public List<FileInfo> GetFileInfosWithDestinationFileName(List<ScanFlowFile> scanFlowFilesToParse, ScanFlowSettings scanFlowSettings, string workFolder)
        {
            var result = new List<FileInfo>();
            foreach (var scanFlowFile in scanFlowFilesToParse)
            {
                result.Add(GetFileInfoWithDestinationFileName(scanFlowFile, scanFlowSettings, workFolder));
            }
            return result;
        }

        /// <summary>
        /// Builds the path only, assuming the file already carries its destination name; nothing on
        /// disk is checked or changed.
        /// </summary>
        public FileInfo GetFileInfoWithDestinationFileName(ScanFlowFile scanFlowFile, ScanFlowSettings scanFlowSettings, string workFolder)
        {
            switch (scanFlowFile.DestinationFolder)
            {
                case ScanFlowFileDestinationFolder.SharedFolder:
                    return new FileInfo(Path.Combine(scanFlowSettings.SharedFolder, scanFlowFile.DestinationFileName));
                case ScanFlowFileDestinationFolder.WorkFolder:
                default:
                    return new FileInfo(Path.Combine(workFolder, scanFlowFile.DestinationFileName));
            }
        }

        /// <summary>
        /// Points at the name the file had before any rename, so once GetFileInfoRenamingFileName
        /// has renamed it, this path may no longer exist.
        /// </summary>
        public FileInfo GetFileInfoWithOriginalFileName(ScanFlowFile scanFlowFile, ScanFlowSettings scanFlowSettings, string workFolder)
        {
            switch (scanFlowFile.DestinationFolder)
            {
                case ScanFlowFileDestinationFolder.SharedFolder:
                    return new FileInfo(Path.Combine(scanFlowSettings.SharedFolder, scanFlowFile.FileName));
                case ScanFlowFileDestinationFolder.WorkFolder:
                default:
                    return new FileInfo(Path.Combine(workFolder, scanFlowFile.FileName));
            }
        }

        /// <summary>
        /// Takes the first Xml-typed record of the batch and loads it from its original file name.
        /// </summary>
        public ScanFlowXmlContent GetXmlContentByBatchID(Guid scanFlowBatchID)
        {
            var scanFlowFiles = _host360UnitOfWorkFactory.Create().ScanFlowFiles.RetrieveAllByBatchId(scanFlowBatchID);

            var scanFlowFile = scanFlowFiles.FirstOrDefault(f => f.Type == ScanFlowFileType.Xml);
            if (scanFlowFile == null)
            {
                // A batch must have an Xml file record, or this throws.
                throw new ObjNotFoundException("ScanFlowFile not found on database", ErrorCode.BadRequest);
            }


            var scanFlowSettings = _scanFlowsService.GetScanFlowSettings();
            var workFolder = Settings.ScanToFlowWorkFolder;

            FileInfo fileInfo = GetFileInfoWithOriginalFileName(scanFlowFile, scanFlowSettings, workFolder);

            ScanFlowXmlContent xmlContent = new ScanFlowXmlContent();
            xmlContent.LoadXmlContent(fileInfo);

            return xmlContent;
        }


        /// <summary>
        /// A blank or whitespace path means the shared folder from the settings.
        /// </summary>
        private List<FileInfo> GetFilesInFolder(ScanFlowSettings scanFlowSettings, string path = "")
        {
            var folderToFindFiles = string.IsNullOrWhiteSpace(path) ? scanFlowSettings.SharedFolder : path;

            if (scanFlowSettings.UseAuthentication)
            {
                var netCredential = new NetworkCredential(scanFlowSettings.AuthenticationUser, scanFlowSettings.AuthenticationPassword);
                return _scanFlowFolderManager.GetFiles(folderToFindFiles, netCredential);
            }

            return _scanFlowFolderManager.GetFiles(folderToFindFiles);
        }

        /// <summary>
        /// Returns the path to use for the file. No rename happens when both names match ignoring
        /// case, as with FileName scan.TIF and DestinationFileName SCAN.tif. It is also skipped
        /// when the destination name is null, empty or whitespace; Equals gives false for null, so
        /// the blank check catches that case.
        /// </summary>
        private string VerifyFileName(ScanFlowFile scanFlowFile, string path)
        {
            if (scanFlowFile.FileName.Equals(scanFlowFile.DestinationFileName, StringComparison.InvariantCultureIgnoreCase) || string.IsNullOrWhiteSpace(scanFlowFile.DestinationFileName))
            {
                return Path.Combine(path, scanFlowFile.FileName);
            }

            var destinationFileName = Path.Combine(path, scanFlowFile.DestinationFileName);
            var sourceFileName = Path.Combine(path, scanFlowFile.FileName);

            // A file already at the destination is deleted first, because File.Move without an
            // overwrite flag throws when the target exists.
            if (File.Exists(destinationFileName))
            {
                File.Delete(destinationFileName);
            }

            File.Move(sourceFileName, destinationFileName);
            return destinationFileName;
        }

        /// <summary>
        /// The extension is lower-cased before the check, so image.TIF passes while image.png
        /// throws a localized message before OCR starts. OCRLanguage must have a value, since
        /// reading Value of an empty nullable throws InvalidOperationException.
        /// </summary>
        public FileInfo ApplyOCRInFile(ScanFlowFile scanFlowFile, FileInfo imageFile, ScanFlowSettings scanFlowSettings)
        {
            _logger.Info("Iniciando processamento do OCR.");
            if (!_supportedImageExtensions.Contains(imageFile.Extension.ToLower()))
            {
                throw new Exception(ResourceHelper.GetString("TesseractOCRInvalidImageExtension"));
            }

            // Three-letter language code handed to the OCR manager; any language not listed below
            // keeps the starting value por.
            var numLanguage = "por";
            switch (scanFlowFile.OCRLanguage.Value)
            {
                case ScanFlowFileOCRLanguage.English:
                    numLanguage = "eng";
                    break;
                case ScanFlowFileOCRLanguage.Spanish:
                    numLanguage = "spa";
                    break;
                case ScanFlowFileOCRLanguage.Italian:
                    numLanguage = "ita";
                    break;
                case ScanFlowFileOCRLanguage.French:
                    numLanguage = "fra";
                    break;
                case ScanFlowFileOCRLanguage.Catalan:
                    numLanguage = "cat";
                    break;
                case ScanFlowFileOCRLanguage.German:
                    numLanguage = "deu";
                    break;
                default:
                    break;
            }

            var fileInfo = _scanFlowOcrManager.ApplyTesseractOcrInFile(imageFile, numLanguage, scanFlowSettings);
            _logger.Info("Finalizou o processamento do OCR.");
            return fileInfo;

        }
    }
}
