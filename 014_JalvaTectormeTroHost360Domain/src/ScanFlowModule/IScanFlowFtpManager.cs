/*
 * Uploads a file to an FTP server using a flow's FTP settings and a destination path, with a flag
 * choosing the FluentFTP provider.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule;
using System;
using System.IO;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule
{
    public interface IScanFlowFtpManager
    {
        void UploadFileToFtpServer(FileInfo fileInfo, ScanFlowFtpSettings scanFlowFtpSettings, String destinationPath, bool useFluentFtpProvider);
    }
}
