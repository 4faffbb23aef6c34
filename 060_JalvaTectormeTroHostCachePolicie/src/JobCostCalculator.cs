/*
 * Prices a print job from the per-page rates of the printer's device group. The device is found by
 * serial number, then GetCost picks a cost row by falling back in turn: the device's group with
 * the exact paper size, then that group's default row, then the default group with the same two
 * steps. With no row, or on any error, the price is zero. Duplex jobs with an odd page count pay
 * the simplex rate for the single-sided last page.
 */
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class JobCostCalculator
    {
        /// <summary>
        /// A null or unknown serial, or a failed lookup, gives a null device, and the job is then
        /// priced from the default group.
        /// </summary>
        public decimal Calculate(Job objJob, string deviceSerialNumber)
        {
            var objPrinterDevice = GetDevice(deviceSerialNumber);

            return Calculate(objJob, objPrinterDevice);
        }

        public decimal Calculate(Job objJob, JalvaTec.tormeTro.Host.Cache.Business.PrinterDevice objPrinterDevice)
        {
            try
            {
                // Zero or negative copies count as one.
                var copies = (objJob.copies > 0) ? objJob.copies : 1;
                var cost = GetCost(objJob.paperSize, objPrinterDevice);

                if (cost == null)
                    return decimal.Zero;

                // For example, duplex with 3 color and 2 mono pages, last page color, duplex color
                // 0.50, duplex mono 0.10, simplex color 0.80 and 2 copies gives (2 × 0.50 + 2 ×
                // 0.10 + 0.80) × 2 = 4.00.
                if ((objJob.duplex) && ((objJob.colorPages + objJob.monoPages) % 2 == 1))
                {
                    if (objJob.lastPageColor)
                    {
                        var colorPaid = (decimal)(objJob.colorPages - 1) * cost.CostDuplexColor;
                        var monoPaid = (decimal)(objJob.monoPages) * cost.CostDuplexMono;
                        var lastColor = cost.CostColor;

                        return (colorPaid + monoPaid + lastColor) * copies;
                    }

                    // Otherwise the last page is mono and is taken out of the mono count.
                    var monoPaidDuplex = (decimal)(objJob.monoPages - 1) * cost.CostDuplexMono;
                    var lastMono = cost.CostMono;
                    var colorPaidDuplex = (decimal)(objJob.colorPages) * cost.CostDuplexColor;
                    
                    return (lastMono + monoPaidDuplex + colorPaidDuplex) * copies;
                }

                if (objJob.duplex)
                {
                    var resultColor = cost.CostDuplexColor * objJob.colorPages;
                    var resultMono = cost.CostDuplexMono * objJob.monoPages;

                    return (resultColor + resultMono) * copies;
                }

                var resultColorNormal = cost.CostColor * objJob.colorPages;
                var resultMonoNormal = cost.CostMono * objJob.monoPages;

                return (resultColorNormal + resultMonoNormal) * copies;
            }
            catch
            {
            }

            return decimal.Zero;
        }

        /// <summary>
        /// A device with no group, or a group with no matching row, falls through to the default
        /// group.
        /// </summary>
        private Costs GetCost(int paperSizeId, PrinterDevice objPrinterDevice)
        {
            var objDeviceGroupRepository = CacheRepositoryIoC.GetInstance().Get<IRepositorioPrinterDeviceGroup>();

            if ((objPrinterDevice != null) && (objPrinterDevice.PrinterDeviceGroup != null))
            {
                var objCost = GetGroupCost(paperSizeId, objPrinterDevice.PrinterDeviceGroup);
                if (objCost != null)
                    return objCost;
            }

            var objDefaultPrinterDeviceGroup = objDeviceGroupRepository.RetrieveDefault();
            if (objDefaultPrinterDeviceGroup != null)
            {
                var objCost = GetGroupCost(paperSizeId, objDefaultPrinterDeviceGroup);
                if (objCost != null)
                    return objCost;
            }

            return null;
        }

        private Costs GetGroupCost(int paperSizeId, PrinterDeviceGroup objDeviceGroup)
        {
            var objCostRepository = CacheRepositoryIoC.GetInstance().Get<IRepositorioCosts>();

            var objCost = objCostRepository.RetrieveByGroupIDAndPaperSizeID(objDeviceGroup.PrinterDeviceGroupID, paperSizeId);
            if (objCost != null)
                return objCost;

            // Paper size -1 is the group's row used when the job's size has no row of its own.
            objCost = objCostRepository.RetrieveByGroupIDAndPaperSizeID(objDeviceGroup.PrinterDeviceGroupID, -1);
            if (objCost != null)
                return objCost;

            return null;
        }

        private PrinterDevice GetDevice(string deviceSerialNumber)
        {
            try
            {
                if (deviceSerialNumber != null)
                    return CacheRepositoryIoC.GetInstance().Get<IRepositorioPrinterDevice>().RetrieveBySerialNumber(deviceSerialNumber);
            }
            catch
            {
            }

            return null;
        }
    }
}
