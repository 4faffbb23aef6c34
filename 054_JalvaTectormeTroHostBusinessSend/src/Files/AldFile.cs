/*
 * Gathers alias files for upload. The constructor picks an enterprise key and a FilesTransfer
 * service URL from the configured server type. GetArrayFilesToSend lists the ".ald" files waiting
 * in the importer's Aliases folder under the work folder.
 */
using System.Collections.Generic;
using System.IO;
using JalvaTec.tormeTro.Host.Business.ServerSettings;

namespace JalvaTec.tormeTro.Host.Business.SendFile.Files
{
    public class AldFile : ObjectToSend
    {
        private const string FILE_EXTESION = ".ald";
        private readonly string _aliasesFolderPath;

        public AldFile()
        {
            // The path is joined with backslashes, so it assumes Windows path separators.
            _aliasesFolderPath = Settings.WorkFolder + "\\Importer\\Aliases";

            // There is no default branch, so a server type not listed here leaves _key and
            // _fullURL unset by this constructor.
            switch (Settings.ServerType)
            {
                case ServerType.Cloud:
                    _key = CloudTormetro.EnterpriseKeyCloud;
                    _fullURL = CloudTormetro.IsUseHTTPSCloud ? "https://" : "http://";
                    if(CloudTormetro.IsDatacenterJalvaTecCloud)
                        _fullURL += URlsDatacenterJalvaTec.NPL_JalvaTec_Server + "/nHWS_5/FilesTransfer.asmx";
                    else
                        _fullURL += CloudTormetro.OtherAddressCloud + "/nHWS_5/FilesTransfer.asmx";
                    break;
                case ServerType.Hybrid:
                    // In Hybrid mode the key is the 360 enterprise key only when that option is
                    // enabled; otherwise an empty key is sent.
                    _key = HybridTormetro.IsUseEnterpriseKeyFor360 ? HybridTormetro.EnterpriseKey360 : string.Empty;
                    _fullURL = HybridTormetro.IsUseHTTPS360 ? "https://" : "http://";
                    _fullURL = _fullURL + HybridTormetro.OtherAddress360 + "/nHWS_5/FilesTransfer.asmx";
                    break;
                case ServerType.Local:                    
                    _key = string.Empty;
                    _fullURL = LocalTormetro.UseHTTPS ? "https://" : "http://";
                    _fullURL = _fullURL + LocalTormetro.ServerAddress + "/nHWS_5/FilesTransfer.asmx";
                    break;
            }
        }

        public override List<string> GetArrayFilesToSend()
        {
            // Creating the folder first means a fresh installation returns an empty list instead
            // of failing to list a missing folder.
            if (!Directory.Exists(_aliasesFolderPath))
                Directory.CreateDirectory(_aliasesFolderPath);

            // The result is copied into a new list, so callers may change it without touching what
            // GetFilesFromFolder returned.
            return new List<string>(GetFilesFromFolder(_aliasesFolderPath, FILE_EXTESION));
        }
    }
}
