using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.SendFile.SenderWays;
using JalvaTec.tormeTro.Host.ContractManager.Business;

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

        /// <summary>
        /// The administration's send-now and the monitor service's send of the queued printer data.
        /// NSL files are sent one per enterprise when contracts are enabled, and then the file for
        /// data without a contract is always sent. Nothing here catches errors, so an exception
        /// stops the remaining sends and reaches the caller's catch.
        /// </summary>
        public static void SendPrintersDataFiles()
        {
            if (Settings.EnablePrintersByContract)
            {
                // The contract file is loaded afresh here and again for the logs below. Nothing is
                // shared with the consolidation step.
                Manager oManager = new Manager();
                oManager.LoadFile();

                foreach (var enterprise in oManager.EnterpriseList)
                {
                    SenderWay.CreateSenderWay(ObjectToSend.CreateObjectToSend(Business.SendFile.Files.FileTypes.NSL, enterprise)).Send(false, 15);
                }
            }
            // Para aqueles que o contrato estiver desativado ou não possuir para o host.
            SenderWay.CreateSenderWay(ObjectToSend.CreateObjectToSend(Business.SendFile.Files.FileTypes.NSL, false)).Send(false, 15);

            // Event logs are sent only when events monitoring is enabled. They follow the same
            // order as the NSL files: per enterprise first, then the general file.
            if (AdvancedSettings.MonitorationSettings.EventsMonitorEnabled)
            {
                if (Settings.EnablePrintersByContract)
                {
                    Manager oManager = new Manager();
                    oManager.LoadFile();

                    foreach (var enterprise in oManager.EnterpriseList)
                    {
                        SenderWay.CreateSenderWay(ObjectToSend.CreateObjectToSend(Business.SendFile.Files.FileTypes.LOGS, enterprise)).Send(false, 15);
                    }
                }

                SenderWay.CreateSenderWay(ObjectToSend.CreateObjectToSend(Business.SendFile.Files.FileTypes.LOGS, false)).Send(false, 15);
            }
        }
    }
}
