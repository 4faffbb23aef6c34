/*
 * PrinterDeviceGroup repository contract adding retrieval of the default group and removal of all
 * records.
 */
namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioPrinterDeviceGroup : IRepositorio<PrinterDeviceGroup>
    {
        PrinterDeviceGroup RetrieveDefault();
        void RemoveAll();
    }
}
