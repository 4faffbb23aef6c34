/*
 * Gathers .qtd quota files from the Importer\Quotas folder under the work folder and sets the key
 * and FilesTransfer address used to send them. The constructor fills the path, key and URL;
 * GetArrayFilesToSend creates the folder if it is missing and returns its matching files as a new
 * list.
 */
using System.Collections.Generic;
using System.IO;
using JalvaTec.tormeTro.Host.Business.ServerSettings;

namespace JalvaTec.tormeTro.Host.Business.SendFile.Files
{
    public class QtdFile : ObjectToSend
    {
        private const string FileExtesion = ".qtd";
        /// <summary>
        /// Holds the Importer\Quotas path set in the constructor, not a users folder.
        /// </summary>
        private readonly string _usersImporterFolderPath;

        public QtdFile()
        {
            _usersImporterFolderPath = Settings.WorkFolder + @"\Importer\Quotas";
            // Key and URL are chosen as in NuiFile: Cloud may use the datacenter constant, Hybrid
            // sends the 360 key only when enabled, Local uses no key, and other server types get
            // neither value here.
            switch (Settings.ServerType)
            {
                case ServerType.Cloud:
                    _key = (CloudTormetro.EnterpriseKeyCloud);
                    _fullURL = CloudTormetro.IsUseHTTPSCloud ? @"https://" : @"http://";
                    if (CloudTormetro.IsDatacenterJalvaTecCloud)
                    {
                        _fullURL += URlsDatacenterJalvaTec.NPL_JalvaTec_Server + @"/nHWS_5/FilesTransfer.asmx";
                    }
                    else
                    {
                        _fullURL += CloudTormetro.OtherAddressCloud + @"/nHWS_5/FilesTransfer.asmx";
                    }
                    break;
                case ServerType.Hybrid:
                    _key = HybridTormetro.IsUseEnterpriseKeyFor360 ? HybridTormetro.EnterpriseKey360 : string.Empty;
                    _fullURL = HybridTormetro.IsUseHTTPS360 ? @"https://" : @"http://";
                    _fullURL += HybridTormetro.OtherAddress360 + @"/nHWS_5/FilesTransfer.asmx";
                    break;
                case ServerType.Local:
                    _key = string.Empty;
                    _fullURL = LocalTormetro.UseHTTPS ? @"https://" : @"http://";
                    _fullURL += LocalTormetro.ServerAddress + @"/nHWS_5/FilesTransfer.asmx";
                    break;
            }
        }

        public override List<string> GetArrayFilesToSend()
        {
            // The folder is created first so that the scan always runs on an existing directory.
            if (!Directory.Exists(_usersImporterFolderPath))
                Directory.CreateDirectory(_usersImporterFolderPath);

            return new List<string>(GetFilesFromFolder(_usersImporterFolderPath, FileExtesion));
        }
    }
}
