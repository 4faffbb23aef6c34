/*
 * Gathers ".nci" user-import files for upload from three importer folders under the work folder:
 * PhysicalAccess, PINCodes and Passwords. The constructor builds those folder paths. It also
 * chooses the enterprise key and FilesTransfer service URL from the server type, in the same way
 * as the other file kinds. GetArrayFilesToSend makes sure all three folders exist and returns
 * their matching files as one combined list.
 */
using System.Collections.Generic;
using System.IO;
using JalvaTec.tormeTro.Host.Business.ServerSettings;

namespace JalvaTec.tormeTro.Host.Business.SendFile.Files
{
    public class NciFile : ObjectToSend
    {
        /// <summary>
        /// The constant is protected, so subclasses can look up files with the same extension.
        /// </summary>
        protected const string FileExtesion = ".nci";

        /// <summary>
        /// Unlike the PIN and password paths, this folder path is a protected field, so a subclass
        /// can replace it before files are listed.
        /// </summary>
        protected string UsersImporterPhysicalFolderPath;

        private string _usersImporterPINFolderPath;
        private string _usersImporterPasswordsFolderPath;

        private int _sendFilesErrorControl;

        public NciFile()
        {
            UsersImporterPhysicalFolderPath = Settings.WorkFolder + "\\Importer\\PhysicalAccess";
            _usersImporterPINFolderPath = Settings.WorkFolder + "\\Importer\\PINCodes";
            _usersImporterPasswordsFolderPath = Settings.WorkFolder + "\\Importer\\Passwords";
            _sendFilesErrorControl = 0;

            // The switch has no default branch. With any other server type, _key and _fullURL keep
            // whatever value they had before this constructor ran.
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
                    // With Hybrid, an empty key is used unless the 360 enterprise key option is
                    // turned on.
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
            // Each of the three folders is created if it is missing, so listing them never fails
            // because a folder does not exist yet.
            if (!Directory.Exists(UsersImporterPhysicalFolderPath))
                Directory.CreateDirectory(UsersImporterPhysicalFolderPath);

            if (!Directory.Exists(_usersImporterPINFolderPath))
                Directory.CreateDirectory(_usersImporterPINFolderPath);

            if (!Directory.Exists(_usersImporterPasswordsFolderPath))
                Directory.CreateDirectory(_usersImporterPasswordsFolderPath);

            // The list starts with physical-access files, then PIN files, then password files.
            // AddRange grows this same list instead of building a new one.
            var fileArray = GetFilesFromFolder(UsersImporterPhysicalFolderPath, FileExtesion);

            fileArray.AddRange(GetFilesFromFolder(_usersImporterPINFolderPath, FileExtesion));
            fileArray.AddRange(GetFilesFromFolder(_usersImporterPasswordsFolderPath, FileExtesion));

            return fileArray;
        }
    }
}
