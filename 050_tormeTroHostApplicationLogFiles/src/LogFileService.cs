/*
 * Decodes Base64 log content and writes it under one of two subfolders of the configured work
 * folder, one per log kind. Each save first checks that the resolved file path stays inside its
 * subfolder, then decodes the content, then asks the factory for the repository matching the log
 * kind, which writes the file.
 */
using System;
using System.IO;
using tormeTro.Host.Application.LogFiles.Interfaces;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.LogFileModule;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Converter;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;

namespace tormeTro.Host.Application.LogFiles
{
    public class LogFileService : ILogFileService
    {
        private readonly string _hostWorkFolder;
        private readonly string _printLogsFolder;
        private readonly string _statusLogsFolder;
        private readonly ILogFileRepositoryFactory _logFileRepositoryFactory;

        public LogFileService(ILogFileRepositoryFactory logFileRepositoryFactory)
        {
            _hostWorkFolder = Settings.WorkFolder;
            // Paths are built once here; with WorkFolder "C:\Host" the print folder is
            // "C:\Host\Logs".
            _printLogsFolder = _hostWorkFolder + @"\Logs";
            _statusLogsFolder = _hostWorkFolder + @"\StatusLogs";
            _logFileRepositoryFactory = logFileRepositoryFactory;
        }

        public void SavePrintLogsFiles(string fileName, string fileContent)
        {
            // The check runs first, so a rejected name never reaches decoding or the repository
            // factory.
            EnsureInsideFolder(_printLogsFolder, fileName);
            var logFileContent = fileContent.FromBase64ToString();
            var repository = _logFileRepositoryFactory.Create(LogFileType.PrintLog);
            repository.WriteLogFile(_printLogsFolder, fileName, logFileContent);
        }

        public void SaveStatusLogsFiles(string fileName, string fileContent)
        {
            EnsureInsideFolder(_statusLogsFolder, fileName);
            var logFileContent = fileContent.FromBase64ToString();
            var repository = _logFileRepositoryFactory.Create(LogFileType.StatusLog);
            repository.WriteLogFile(_statusLogsFolder, fileName, logFileContent);
        }

        private static void EnsureInsideFolder(string folder, string fileName)
        {
            // The appended separator stops a sibling like "C:\Host\LogsOld\x" from matching base
            // "C:\Host\Logs\".
            var baseFull = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // GetFullPath resolves ".." segments, so "..\a.txt" becomes "C:\Host\a.txt" and fails
            // the prefix test.
            var target = Path.GetFullPath(Path.Combine(folder, fileName));
            if (!target.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("The log file name must refer to a file inside the logs folder.", "fileName");
            }
        }

    }
}
