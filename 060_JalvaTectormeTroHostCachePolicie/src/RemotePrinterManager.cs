/*
 * Finds the printer device behind a remote print queue identified by server and share name.
 * GetPrinter first looks for a queue that matches the share and server pair. Failing that, it
 * builds a UNC-style cluster name from the same two values and tries again. It returns the device
 * of the first queue found, or null.
 */
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    using JalvaTec.tormeTro.Host.Cache.Business;

	public class RemotePrinterManager
	{
        /// <summary>
        /// The server and share name from the request, set once in the constructor.
        /// </summary>
        AccessRemotePrinterInfo objAccessRemotePrinterInfo;
		
        public RemotePrinterManager(AccessRemotePrinterInfo _objAccessRemotePrinterInfo)
        {
            objAccessRemotePrinterInfo = _objAccessRemotePrinterInfo;
        }

        public PrinterDevice GetPrinter()
        {
            var repo = CacheRepositoryIoC.GetInstance().Get<IRepositorioPrinterQueue>();
            PrinterQueue objPrinterQueue = repo.RetrieveByShareNameAndServer(objAccessRemotePrinterInfo.shared, objAccessRemotePrinterInfo.server);
            if (objPrinterQueue != null)
                return objPrinterQueue.PrinterDevice;

            // Example: server "srv01" and share "hp" give the cluster name @"\\srv01\hp".
            string clusterName = string.Format(@"\\{0}\{1}", objAccessRemotePrinterInfo.server, objAccessRemotePrinterInfo.shared);
            objPrinterQueue = repo.RetrieveByClusterName(clusterName);
            if (objPrinterQueue != null)
                return objPrinterQueue.PrinterDevice;


            // Neither lookup found a queue.
            return null;
        }
	}
}
