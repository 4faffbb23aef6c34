/*
 * Collects the .npa files waiting to be sent from an Events folder, either the host's own or one
 * per contract-manager enterprise, and sets the key and web service address used to send them. A
 * constructor picks the two folders, the key and the URL. GetArrayFilesToSend then makes sure both
 * folders exist and returns the matching files from the events folder followed by those from the
 * historic folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.ServerSettings;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.ContractManager.Business;

namespace JalvaTec.tormeTro.Host.Business.SendFile.Files
{
    public class NpaFile : ObjectToSend
    {
        private const string FILE_EXTESION = ".npa";
        private readonly string _eventsFolderPath;
        private readonly string _historicFolderPath;

        public NpaFile() : base(new TraceHelper("SendFiles"))
        {
            // Example: a WorkFolder of C:\Work gives C:\Work\Events\EventsFiles and
            // C:\Work\Events\HistoricFiles.
            string path = Settings.WorkFolder + @"\Events";
            _eventsFolderPath = (path + @"\EventsFiles");
            _historicFolderPath = (path + @"\HistoricFiles");
            FinalUrl = "/nAWS_5/Filestransfer.asmx";
            // Cloud and Hybrid each read their own settings and choose between the datacenter
            // server constant and a custom address; any other server type only gets an empty key
            // here.
            switch (Settings.ServerType)
            {
                case ServerType.Cloud:
                    _key = (CloudTormetro.EnterpriseKeyCloud);
                    _fullURL = CloudTormetro.IsUseHTTPSCloud ? @"https://" : @"http://";
                    if (CloudTormetro.IsDatacenterJalvaTecCloud)
                    {
                        _fullURL += URlsDatacenterJalvaTec.NPA_JalvaTec_Server + @"/nAWS_5/Filestransfer.asmx";
                    }
                    else
                    {
                        _fullURL += CloudTormetro.OtherAddressCloud + @"/nAWS_5/Filestransfer.asmx";
                    }
                    break;
                case ServerType.Hybrid:
                    _key = (HybridTormetro.EnterpriseKeyMPS);
                    _fullURL = (HybridTormetro.IsUseHTTPSMPS ? "https://" : "http://");
                    if (HybridTormetro.IsDatacenterJalvaTecMPS)
                    {
                        _fullURL += URlsDatacenterJalvaTec.NPA_JalvaTec_Server + @"/nAWS_5/Filestransfer.asmx";
                    }
                    else
                    {
                        _fullURL += HybridTormetro.OtherAddressMPS + @"/nAWS_5/Filestransfer.asmx";
                    }
                    break;
                default:
                    _key = "";
                    break;
            }
        }

        /// <summary>
        /// Per-enterprise variant: folders sit under ContractsManager\&lt;enterprise
        /// name&gt;\Events, and no scheme is added, so enterprise.Address is used exactly as given.
        /// </summary>
        public NpaFile(Enterprise enterprise)
        {
            var path = Settings.WorkFolder + @"\ContractsManager\" + enterprise.Name + @"\Events";
            Enterprise = enterprise;
            FinalUrl = "/nAWS_5/Filestransfer.asmx";
            _eventsFolderPath = (path + @"\EventsFiles");
            _historicFolderPath = (path + @"\HistoricFiles");
            _fullURL = enterprise.Address + @"/nAWS_5/Filestransfer.asmx";
            _key = enterprise.EnterpriseKey;
        }

        public override List<string> GetArrayFilesToSend()
        {
            // Missing folders are created first so that the scan below always runs on existing
            // directories, even on first start.
            if (!Directory.Exists(_eventsFolderPath))
                Directory.CreateDirectory(_eventsFolderPath);

            if (!Directory.Exists(_historicFolderPath))
                Directory.CreateDirectory(_historicFolderPath);

            // Events files come first, then historic files.
            var folders = GetFilesFromFolder(_eventsFolderPath, FILE_EXTESION);
            folders.AddRange(GetFilesFromFolder(_historicFolderPath, FILE_EXTESION));

            return folders.ToList();
        }
    }
}
