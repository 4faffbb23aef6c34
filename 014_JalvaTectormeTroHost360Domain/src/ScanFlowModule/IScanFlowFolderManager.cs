/*
 * File operations for scan flows against folder paths: send, move, delete and list files, each in
 * two overloads, one of which also takes a NetworkCredential for locations that need credentials.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule
{
    public interface IScanFlowFolderManager
    {
        /// <summary>
        /// Send and move are separate operations; only the move overloads take a file name prefix,
        /// placed as the last parameter.
        /// </summary>
        void SendFileToFolder(FileInfo fileInfo, string destinationPath);
        void SendFileToFolder(FileInfo fileInfo, String destinationPath, NetworkCredential credentials);
        void MoveFileToFolder(FileInfo fileInfo, string destinationPath, String fileNamePrefix = "");
        void MoveFileToFolder(FileInfo fileInfo, string destinationPath, NetworkCredential credentials, String fileNamePrefix = "");
        void DeleteFile(FileInfo fileInfo);
        void DeleteFile(FileInfo fileInfo, NetworkCredential credentials);
        List<FileInfo> GetFiles(string path);
        List<FileInfo> GetFiles(string path, NetworkCredential credentials);
    }
}
