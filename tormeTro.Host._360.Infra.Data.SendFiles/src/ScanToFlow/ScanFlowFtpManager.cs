/*
 * Uploads one scanned file to an FTP server by one of two clients, picked per call by a flag.
 * UploadFileToFtpServer builds the login and a rooted remote path once, then hands both to either
 * the FluentFTP routine, which maps the settings' encryption mode onto the client's, or the
 * FtpWebRequest routine, which streams the file into a request. No state is kept between calls,
 * and each call opens its own client or request.
 */
using FluentFTP;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule;
using System;
using System.IO;
using System.Net;

namespace tormeTro.Host._360.Infra.Data.SendFiles.ScanToFlow
{
    /// <summary>
    /// Uploads to destinationPath on the FTP server, replacing a file of the same name, either
    /// through FluentFTP (which also creates missing folders) or through the framework's
    /// FtpWebRequest (the folder must exist). An anonymous target logs in as "anonymous"; a user
    /// with a domain logs in as DOMAIN\user.
    /// </summary>
    public class ScanFlowFtpManager : IScanFlowFtpManager
    {
        public void UploadFileToFtpServer(FileInfo fileInfo, ScanFlowFtpSettings scanFlowFtpSettings, String destinationPath, bool useFluentFtpProvider)
        {
            var credential = GetCredential(scanFlowFtpSettings);
            // The leading slash is added only after trimming, so a null or empty destination does
            // not give a double slash. For example, "/scans/in/" with "a.pdf" gives
            // "/scans/in/a.pdf", while null gives "/a.pdf".
            var remoteFile = "/" + ((destinationPath ?? string.Empty).Trim('/') + "/" + fileInfo.Name).TrimStart('/');

            if (useFluentFtpProvider)
                UploadWithFluentFtp(fileInfo, scanFlowFtpSettings, credential, remoteFile);
            else
                UploadWithFtpWebRequest(fileInfo, scanFlowFtpSettings, credential, remoteFile);
        }

        private static NetworkCredential GetCredential(ScanFlowFtpSettings settings)
        {
            if (settings.UseAnonymousUser)
                return new NetworkCredential("anonymous", string.Empty);
            var userName = string.IsNullOrEmpty(settings.Domain) ? settings.User : settings.Domain + "\\" + settings.User;
            return new NetworkCredential(userName, settings.DecryptedPassword);
        }

        private static void UploadWithFluentFtp(FileInfo fileInfo, ScanFlowFtpSettings settings, NetworkCredential credential, string remoteFile)
        {
            using (var client = new FtpClient(settings.Address, settings.Port, credential))
            {
                // A mode of None matches no case, so the client keeps its default encryption mode.
                switch (settings.EncryptionMode)
                {
                    case ScanFlowFtpEncryptionMode.Implicit:
                        client.EncryptionMode = FtpEncryptionMode.Implicit;
                        break;
                    case ScanFlowFtpEncryptionMode.Explicit:
                        client.EncryptionMode = FtpEncryptionMode.Explicit;
                        break;
                    case ScanFlowFtpEncryptionMode.Auto:
                        client.EncryptionMode = FtpEncryptionMode.Auto;
                        break;
                }
                client.ValidateAnyCertificate = settings.EncryptionMode != ScanFlowFtpEncryptionMode.None;
                // If UploadFile throws, Disconnect is skipped, but the using block still disposes
                // the client.
                client.Connect();
                client.UploadFile(fileInfo.FullName, remoteFile, FtpRemoteExists.Overwrite, true);
                client.Disconnect();
            }
        }

        /// <summary>
        /// FtpWebRequest knows only explicit TLS, which every encryption mode but None asks for.
        /// </summary>
        private static void UploadWithFtpWebRequest(FileInfo fileInfo, ScanFlowFtpSettings settings, NetworkCredential credential, string remoteFile)
        {
            var port = settings.Port > 0 ? settings.Port : 21;
            var request = (FtpWebRequest)WebRequest.Create(new UriBuilder("ftp", settings.Address, port, remoteFile).Uri);
            request.Method = WebRequestMethods.Ftp.UploadFile;
            request.Credentials = credential;
            // Binary mode sends the bytes as they are, with no ASCII line-ending conversion that
            // could corrupt image or PDF data.
            request.UseBinary = true;
            request.EnableSsl = settings.EncryptionMode != ScanFlowFtpEncryptionMode.None;

            // The whole body must be written and the stream closed before GetResponse, which
            // completes the transfer.
            using (var source = fileInfo.OpenRead())
            using (var target = request.GetRequestStream())
                source.CopyTo(target);

            // GetResponse makes the server's reply surface, throwing a WebException on an FTP
            // error status. Nothing is read from the reply, so it is disposed at once.
            using (request.GetResponse())
            {
            }
        }
    }
}
