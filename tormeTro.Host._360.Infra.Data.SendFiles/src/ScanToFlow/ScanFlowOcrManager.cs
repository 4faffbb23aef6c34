using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host.Domain.ScanFlowModule;
using SimpleImpersonation;
using System;
using System.Diagnostics;
using System.IO;

namespace tormeTro.Host._360.Infra.Data.SendFiles.ScanToFlow
{
    /// <summary>
    /// Runs the tesseract program on the image and returns the searchable PDF it writes beside the
    /// image (same name, .pdf). With authentication on, the scan folder is reached under its
    /// account, as the other scan-flow file operations do.
    /// </summary>
    public class ScanFlowOcrManager : IScanFlowOcrManager
    {
        private const string TESSERACT = "tesseract";

        public FileInfo ApplyTesseractOcrInFile(FileInfo imageFile, String language, ScanFlowSettings scanFlowSettings)
        {
            FileInfo pdfFile = null;
            if (scanFlowSettings != null && scanFlowSettings.UseAuthentication)
                Impersonation.RunAsUser(new UserCredentials(scanFlowSettings.AuthenticationUser, scanFlowSettings.AuthenticationPassword), LogonType.NewCredentials, () => pdfFile = RunTesseract(imageFile, language));
            else
                pdfFile = RunTesseract(imageFile, language);
            return pdfFile;
        }

        private static FileInfo RunTesseract(FileInfo imageFile, string language)
        {
            var outputBase = Path.Combine(imageFile.DirectoryName, Path.GetFileNameWithoutExtension(imageFile.Name));
            var startInfo = new ProcessStartInfo(TESSERACT, string.Format("\"{0}\" \"{1}\" -l {2} pdf", imageFile.FullName, outputBase, language))
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardError = true
            };

            using (var process = Process.Start(startInfo))
            {
                var error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException("OCR failed for " + imageFile.Name + ": " + error);
            }

            return new FileInfo(outputBase + ".pdf");
        }
    }
}
