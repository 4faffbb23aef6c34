/*
 * File handling for scan flow processing under ScanFlowSettings: sends files to an error folder,
 * deletes successful files, clears obsolete files, builds FileInfos for scan flow files in a work
 * folder under destination or original names, reads a batch's XML content and applies OCR.
 */
using JalvaTec.tormeTro.Host.Domain.ScanFlowModule;
using System;
using System.Collections.Generic;
using System.IO;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule
{
    public interface IScanFlowFilesService
    {
        void SendFilesToErrorFolder(List<FileInfo> fileInfoList, Host.Domain.ScanFlowModule.ScanFlowSettings scanFlowSettings);
        void ClearObsoleteFilesFromFolder();
        void DeleteSuccessfulFile(FileInfo fileInfoToDelete, Host.Domain.ScanFlowModule.ScanFlowSettings scanFlowSettings);
        /// <summary>
        /// This method and GetFileInfoWithOriginalFileName each resolve one file inside workFolder;
        /// GetFileInfosWithDestinationFileName does the same for a list of files.
        /// </summary>
        FileInfo GetFileInfoRenamingFileName(ScanFlowFile scanFlowFile, ScanFlowSettings scanFlowSettings, string workFolder);
        List<FileInfo> GetFileInfosWithDestinationFileName(List<ScanFlowFile> scanFlowFilesToParse, Host.Domain.ScanFlowModule.ScanFlowSettings scanFlowSettings, string workFolder);
        FileInfo GetFileInfoWithOriginalFileName(ScanFlowFile scanFlowFile, ScanFlowSettings scanFlowSettings, string workFolder);
        ScanFlowXmlContent GetXmlContentByBatchID(Guid scanFlowBatchID);

        FileInfo ApplyOCRInFile(ScanFlowFile scanFlowFile, FileInfo imageFile, Host.Domain.ScanFlowModule.ScanFlowSettings scanFlowSettings);
    }
}
