/*
 * PrinterDeviceConsolidation repository contract that adds only removal of all records.
 */
namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioPrinterDeviceConsolidation : IRepositorio<PrinterDeviceConsolidation>
    {
        void RemoveAll();
    }
}
