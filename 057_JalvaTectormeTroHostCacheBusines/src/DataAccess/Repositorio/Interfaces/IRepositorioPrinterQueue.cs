/*
 * PrinterQueue repository contract adding lookup by share name with server, lookup by cluster
 * name, and removal of all records.
 */
namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioPrinterQueue : IRepositorio<PrinterQueue>
    {
        PrinterQueue RetrieveByShareNameAndServer( string shared, string server);
        PrinterQueue RetrieveByClusterName( string cluesterName);
        void RemoveAll();
    }
}
