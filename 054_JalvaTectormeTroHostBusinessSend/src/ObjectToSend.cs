using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.SendFile.Files;
using JalvaTec.tormeTro.Host.Business.SendFile.Files.SyncFiles;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.ContractManager.Business;

namespace JalvaTec.tormeTro.Host.Business.SendFile
{
    /// <summary>
    /// One kind of queued file to upload: where its files wait, the service address and the
    /// enterprise key they go with. The file classes set _key and _fullURL from the server
    /// settings (or from the contract enterprise) in their constructors.
    /// </summary>
    public abstract class ObjectToSend
    {
        protected string _key;
        protected string _fullURL;

        protected ObjectToSend()
            : this(new TraceHelper("SendFiles"))
        {
        }

        protected ObjectToSend(TraceHelper traceHelper)
        {
            TraceHelper = traceHelper;
        }

        public TraceHelper TraceHelper { get; set; }

        public FileTypes FileType { get; set; }

        /// <summary>
        /// The key the files are sent and checked with; the same value as _key.
        /// </summary>
        public string EnterpriseKey
        {
            get { return _key; }
            set { _key = value; }
        }

        /// <summary>
        /// The contract enterprise the files belong to; null for the host's own files.
        /// </summary>
        public Enterprise Enterprise { get; set; }

        /// <summary>
        /// Address of the FilesTransfer service the files go to.
        /// </summary>
        public string FullURL
        {
            get { return _fullURL; }
        }

        /// <summary>
        /// Path of the service on the server, e.g. "/nHWS_5/FilesTransfer.asmx".
        /// </summary>
        public string FinalUrl { get; set; }

        /// <summary>
        /// Folder the file kind is read from, for the kinds that keep one folder.
        /// </summary>
        public string WorkFolder { get; set; }

        /// <summary>
        /// The files waiting to be sent, oldest name first.
        /// </summary>
        public abstract List<string> GetArrayFilesToSend();

        /// <summary>
        /// The files of the folder with the extension (".npl"), ordered by name; none when the
        /// folder is missing.
        /// </summary>
        protected List<string> GetFilesFromFolder(string path, string extension)
        {
            if (!Directory.Exists(path))
                return new List<string>();

            return Directory.GetFiles(path, "*" + extension)
                .Where(file => file.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
                .OrderBy(file => file, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// The host's own files of a kind. isSync picks the credentials written by the cache
        /// synchronization (Sync\Credentials) instead of the importers' folders.
        /// </summary>
        public static ObjectToSend CreateObjectToSend(FileTypes fileType, bool isSync)
        {
            ObjectToSend objectToSend;
            switch (fileType)
            {
                case FileTypes.NPL:
                    objectToSend = new NplFile();
                    break;
                case FileTypes.NSL:
                    objectToSend = new NslFile();
                    break;
                case FileTypes.QTD:
                    objectToSend = new QtdFile();
                    break;
                case FileTypes.ALD:
                    objectToSend = new AldFile();
                    break;
                case FileTypes.NPA:
                    objectToSend = new NpaFile();
                    break;
                case FileTypes.NUI:
                    objectToSend = new NuiFile();
                    break;
                case FileTypes.NCI:
                    objectToSend = isSync ? new SyncNciFiles() : new NciFile();
                    break;
                default:
                    throw new ArgumentException("Tipo de arquivo sem envio: " + fileType, "fileType");
            }

            objectToSend.FileType = fileType;
            return objectToSend;
        }

        /// <summary>
        /// The status (NSL) or event (NPA) files of one contract enterprise, sent to its address
        /// with its key.
        /// </summary>
        public static ObjectToSend CreateObjectToSend(FileTypes fileType, Enterprise enterprise)
        {
            ObjectToSend objectToSend;
            switch (fileType)
            {
                case FileTypes.NSL:
                    objectToSend = new NslFile(enterprise);
                    break;
                case FileTypes.NPA:
                    objectToSend = new NpaFile(enterprise);
                    break;
                default:
                    throw new ArgumentException("Tipo de arquivo sem envio por empresa: " + fileType, "fileType");
            }

            objectToSend.FileType = fileType;
            return objectToSend;
        }
    }
}
