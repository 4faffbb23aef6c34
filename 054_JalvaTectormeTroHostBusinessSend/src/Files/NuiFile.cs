/*
 * Gathers .nui import files from four Importer subfolders under the work folder (users, groups,
 * accounts and selectable accounts) and sets the key and FilesTransfer address they are sent to.
 * The constructor fixes the paths and picks the key and URL by server type. GetArrayFilesToSend
 * first creates any missing folder through VerifyPaths and then concatenates the files of the four
 * folders in that order.
 */
using System.Collections.Generic;
using System.IO;
using JalvaTec.tormeTro.Host.Business.ServerSettings;

namespace JalvaTec.tormeTro.Host.Business.SendFile.Files
{
    public class NuiFile : ObjectToSend
    {
        private const string FileExtesion = ".nui";
        private string _usersImporterFolderPath;
        private string _groupsImporterFolderPath;
        private string _accountsImporterFolderPath;
        private string _selectableAccountsImporterFolderPath;

        public NuiFile()
        {
            _usersImporterFolderPath = Settings.WorkFolder + @"\Importer\Users";
            _groupsImporterFolderPath = Settings.WorkFolder + @"\Importer\Groups";
            _accountsImporterFolderPath = Settings.WorkFolder + @"\Importer\Accounts";
            _selectableAccountsImporterFolderPath = Settings.WorkFolder + @"\Importer\SelectableAccounts";

            // Only Cloud, Hybrid and Local are handled; for any other server type this constructor
            // assigns neither _key nor _fullURL.
            switch (Settings.ServerType)
            {
                case ServerType.Cloud:
                    _key = (CloudTormetro.EnterpriseKeyCloud);
                    _fullURL = CloudTormetro.IsUseHTTPSCloud ? @"https://" : @"http://";
                    if (CloudTormetro.IsDatacenterJalvaTecCloud)
                    {
                        // Cloud uses NPL_JalvaTec_Server when the datacenter option is on and
                        // otherwise the custom cloud address; the service path is nHWS_5, not the
                        // nAWS_5 used for .npa files.
                        _fullURL += URlsDatacenterJalvaTec.NPL_JalvaTec_Server + @"/nHWS_5/FilesTransfer.asmx";
                    }
                    else
                    {
                        _fullURL += CloudTormetro.OtherAddressCloud + @"/nHWS_5/FilesTransfer.asmx";
                    }
                    break;
                case ServerType.Hybrid:
                    // Hybrid sends the 360 key only when IsUseEnterpriseKeyFor360 is set and an
                    // empty key otherwise; it always targets OtherAddress360, with no datacenter
                    // choice.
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

        /// <summary>
        /// Creates each importer folder that does not yet exist; CreateDirectory also creates
        /// missing parents such as Importer.
        /// </summary>
        private void VerifyPaths()
        {
            if (!Directory.Exists(_usersImporterFolderPath))
                Directory.CreateDirectory(_usersImporterFolderPath);

            if (!Directory.Exists(_groupsImporterFolderPath))
                Directory.CreateDirectory(_groupsImporterFolderPath);

            if (!Directory.Exists(_accountsImporterFolderPath))
                Directory.CreateDirectory(_accountsImporterFolderPath);

            if (!Directory.Exists(_selectableAccountsImporterFolderPath))
                Directory.CreateDirectory(_selectableAccountsImporterFolderPath);
        }

        public override List<string> GetArrayFilesToSend()
        {
            VerifyPaths();

            // Copying into a new list lets the other results be appended; users files come first,
            // then groups, accounts and selectable accounts.
            var folders = new List<string>(GetFilesFromFolder(_usersImporterFolderPath, FileExtesion));
            folders.AddRange(GetFilesFromFolder(_groupsImporterFolderPath, FileExtesion));
            folders.AddRange(GetFilesFromFolder(_accountsImporterFolderPath, FileExtesion));
            folders.AddRange(GetFilesFromFolder(_selectableAccountsImporterFolderPath, FileExtesion));

            return folders;
        }
    }
}
