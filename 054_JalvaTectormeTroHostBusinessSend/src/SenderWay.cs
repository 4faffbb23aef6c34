using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.SendFile.SenderWays;

namespace JalvaTec.tormeTro.Host.Business.SendFile
{
    /// <summary>
    /// How queued files reach the data center. The only way is the FilesTransfer web service
    /// (<see cref="Ws"/>).
    /// </summary>
    public abstract class SenderWay
    {
        protected ObjectToSend ObjectToSendInstance { get; set; }

        /// <summary>
        /// Proxy of the nHWS_5 service, which takes every file kind but NPA.
        /// </summary>
        protected WsNsl.FilesTransfer NslFilesTransfer { get; set; }

        /// <summary>
        /// Proxy of the nAWS_5 service, which takes the NPA (events) files.
        /// </summary>
        protected WsNpa.FilesTransfer NpaFilesTransfer { get; set; }

        public static SenderWay CreateSenderWay(ObjectToSend objectToSend)
        {
            return new Ws(objectToSend);
        }

        /// <summary>
        /// Uploads the queued files; raiseException makes failures throw instead of only being
        /// logged, retries bounds the attempts.
        /// </summary>
        public abstract void Send(bool raiseException, int retries);

        /// <summary>
        /// The next batch: the first requestSize files of the list.
        /// </summary>
        protected List<FileInfo> GetFilesToSend(List<string> files, int requestSize)
        {
            return files.Take(requestSize).Select(file => new FileInfo(file)).ToList();
        }
    }
}
