using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using SimpleImpersonation;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace tormeTro.Host._360.Infra.Data.SendFiles.ScanToFlow
{
    /// <summary>
    /// File operations of the scan flows on local or shared folders. The overloads with credentials
    /// run the same operation under that account (its network access), as the batches service does.
    /// </summary>
    public class ScanFlowFolderManager : IScanFlowFolderManager
    {
        public void SendFileToFolder(FileInfo fileInfo, string destinationPath)
        {
            Directory.CreateDirectory(destinationPath);
            fileInfo.CopyTo(Path.Combine(destinationPath, fileInfo.Name), true);
        }

        public void SendFileToFolder(FileInfo fileInfo, String destinationPath, NetworkCredential credentials)
        {
            RunAs(credentials, () => SendFileToFolder(fileInfo, destinationPath));
        }

        /// <summary>
        /// A file of the same name at the destination is replaced. A file no longer there (already
        /// delivered and deleted) is passed over, as the destinations hand the whole batch to the
        /// error folder.
        /// </summary>
        public void MoveFileToFolder(FileInfo fileInfo, string destinationPath, String fileNamePrefix = "")
        {
            if (!File.Exists(fileInfo.FullName))
                return;
            Directory.CreateDirectory(destinationPath);
            var destinationFile = Path.Combine(destinationPath, fileNamePrefix + fileInfo.Name);
            if (File.Exists(destinationFile))
                File.Delete(destinationFile);
            fileInfo.MoveTo(destinationFile);
        }

        public void MoveFileToFolder(FileInfo fileInfo, string destinationPath, NetworkCredential credentials, String fileNamePrefix = "")
        {
            RunAs(credentials, () => MoveFileToFolder(fileInfo, destinationPath, fileNamePrefix));
        }

        public void DeleteFile(FileInfo fileInfo)
        {
            fileInfo.Delete();
        }

        public void DeleteFile(FileInfo fileInfo, NetworkCredential credentials)
        {
            RunAs(credentials, () => DeleteFile(fileInfo));
        }

        /// <summary>
        /// A folder that does not exist (yet), such as the error folder, holds no files.
        /// </summary>
        public List<FileInfo> GetFiles(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || !Directory.Exists(path))
                return new List<FileInfo>();
            return new DirectoryInfo(path).GetFiles().ToList();
        }

        public List<FileInfo> GetFiles(string path, NetworkCredential credentials)
        {
            List<FileInfo> files = null;
            RunAs(credentials, () => files = GetFiles(path));
            return files;
        }

        private static void RunAs(NetworkCredential credentials, Action action)
        {
            var userName = string.IsNullOrEmpty(credentials.Domain) ? credentials.UserName : credentials.Domain + "\\" + credentials.UserName;
            Impersonation.RunAsUser(new UserCredentials(userName, credentials.Password ?? string.Empty), LogonType.NewCredentials, action);
        }
    }
}
