/*
 * Resolves an incoming printer description to a stored printer device by trying repository lookups
 * in a fixed order, from the most specific identifier down to the network address, and returns the
 * first hit or null. Which chain of lookups runs depends only on whether serialNumber and
 * macAddress are non-empty, so both must be non-null strings. The repository is fetched from
 * CacheRepositoryIoC on each call, and this class keeps no state beyond the description passed in.
 */
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;
using JalvaTec.tormeTro.Host.Cache.Business;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class LocalPrinterManager
    {
        private AccessPrinterInfo objAccessPrinterInfo;

        public LocalPrinterManager(AccessPrinterInfo _objAccessPrinterInfo)
        {
            objAccessPrinterInfo = _objAccessPrinterInfo;
        }

        public PrinterDevice GetPrinter()
        {
            PrinterDevice objPrinterDevice = null;
            IRepositorioPrinterDevice repositorioPrinterDevice = CacheRepositoryIoC.GetInstance().Get<IRepositorioPrinterDevice>();

            // With a serial number, the serial alone is tried first, and the fallbacks below pass
            // empty strings in place of the other identifiers.
            if (objAccessPrinterInfo.serialNumber.Length > 0)
            {
                objPrinterDevice = repositorioPrinterDevice.RetrieveBySerialNumber(objAccessPrinterInfo.serialNumber);
                if (objPrinterDevice != null)
                    return objPrinterDevice;

                // When a MAC address is also present, it is tried before the address-based
                // lookups; the final fallback passes only the address, with no port or model.
                if (objAccessPrinterInfo.macAddress.Length > 0)
                {
                    objPrinterDevice = repositorioPrinterDevice.RetrieveByMacAddressAndSerialNumber(objAccessPrinterInfo.macAddress, "");
                    if (objPrinterDevice != null)
                        return objPrinterDevice;

                    objPrinterDevice = repositorioPrinterDevice.RetrieveByAddressModelAndSerialNumber(objAccessPrinterInfo.address, objAccessPrinterInfo.addressPort, objAccessPrinterInfo.model, "");
                    if (objPrinterDevice != null)
                        return objPrinterDevice;

                    objPrinterDevice = repositorioPrinterDevice.RetrieveByAddressAndSerialNumber(objAccessPrinterInfo.address, "", "");
                    if (objPrinterDevice != null)
                        return objPrinterDevice;
                }
                else
                {
                    // Without a MAC address, the same address-based fallbacks run with the MAC
                    // step skipped.
                    objPrinterDevice = repositorioPrinterDevice.RetrieveByAddressModelAndSerialNumber(objAccessPrinterInfo.address, objAccessPrinterInfo.addressPort, objAccessPrinterInfo.model, "");
                    if (objPrinterDevice != null)
                        return objPrinterDevice;

                    objPrinterDevice = repositorioPrinterDevice.RetrieveByAddressAndSerialNumber(objAccessPrinterInfo.address, "", "");
                    if (objPrinterDevice != null)
                        return objPrinterDevice;
                }
            }
            else if (objAccessPrinterInfo.macAddress.Length > 0)
            {
                // With no serial but a MAC address, the MAC alone is tried first, then address,
                // port and model, then address and port.
                objPrinterDevice = repositorioPrinterDevice.RetrieveByMacAddress(objAccessPrinterInfo.macAddress);
                if (objPrinterDevice != null)
                    return objPrinterDevice;

                objPrinterDevice = repositorioPrinterDevice.RetrieveByAddressModelAndMacAddress(objAccessPrinterInfo.address, objAccessPrinterInfo.addressPort, objAccessPrinterInfo.model, "");
                if (objPrinterDevice != null)
                    return objPrinterDevice;

                objPrinterDevice = repositorioPrinterDevice.RetrieveByAddressAndMacAddress(objAccessPrinterInfo.address, objAccessPrinterInfo.addressPort, "");
                if (objPrinterDevice != null)
                    return objPrinterDevice;
            }
            else
            {
                // With neither identifier, the lookups use address, port and model first, then
                // only address and port.
                objPrinterDevice = repositorioPrinterDevice.RetrieveByAddressAndModel(objAccessPrinterInfo.address, objAccessPrinterInfo.addressPort, objAccessPrinterInfo.model);
                if (objPrinterDevice != null)
                    return objPrinterDevice;

                objPrinterDevice = repositorioPrinterDevice.RetrieveByAddress(objAccessPrinterInfo.address, objAccessPrinterInfo.addressPort);
                if (objPrinterDevice != null)
                    return objPrinterDevice;
            }

            return null;
        }
    }
    
}
