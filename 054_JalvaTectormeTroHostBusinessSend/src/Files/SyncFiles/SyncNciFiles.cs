/*
 * Points the inherited NciFile sending at the Sync\Credentials folder under the work folder, which
 * GetArrayFilesToSend creates when absent before listing files with the inherited extension.
 */
using System.Collections.Generic;
using System.IO;
using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.Business.SendFile.Files.SyncFiles
{
    public class SyncNciFiles : NciFile
    {
        public SyncNciFiles()
        {
            UsersImporterPhysicalFolderPath = Settings.WorkFolder + @"\Sync\Credentials";
        }

        public override List<string> GetArrayFilesToSend()
        {
            if (!Directory.Exists(this.UsersImporterPhysicalFolderPath))
                Directory.CreateDirectory(this.UsersImporterPhysicalFolderPath);

            return GetFilesFromFolder(this.UsersImporterPhysicalFolderPath, FileExtesion);
        }
    }
}
