/*
 * Contract with a single operation that sends releaser license printers.
 */
namespace JalvaTec.tormeTro.Host.Cache.Sync.Business
{
    public interface ISyncReleaserLicensePrinters
    {
        void SendReleaserLicensePrinters();
    }
}
