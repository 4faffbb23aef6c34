/*
 * Adapts the shared statistics class to one color model: capability checks are hard-coded instead
 * of queried, and the firmware version comes from one SNMP query. After the base class loads the
 * supplies, they are reclassified by words in their description. Every override except
 * GetFirmwareVersion writes its result onto the stored PrinterDevice rather than returning it.
 */
using System;
using System.Xml.XPath;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.HtmlHelpers;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkCS521dn : LexmarkStatistics
    {
        public LexmarkCS521dn(PrinterDevice printerDevice)
            : base()
        {
            _printerDevice = printerDevice;
        }


        #region Load Attributes
        public override String GetFirmwareVersion()
        {
            try
            {
                // Any failure, including a null response whose ToString throws, yields an empty
                // version string.
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.641.1.1.1.0", _printerDevice).ToString();
            }
            catch { return String.Empty; }
        }

        public override void GetIsCopier()
        {
            // Always is not a copier
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            // Always is not a fax
            _printerDevice.IsFax = false;
        }

        public override void GetIsColor()
        {
            // Always is a color printer
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            // Always is duplex
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            // Always is not scan
            _printerDevice.IsScan = false;
        }

        /// <summary>
        /// The base call fills SuppliesList first. The checks then run in order on every supply, so
        /// a description containing both "imaging" and "transfer" ends as Transfer, and a null
        /// Description throws out of the loop.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // Filtrando descrições para tipo
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Tratando inconsistencias do Supply e seus tipos, onde a lexmark retorna imaging como other e outros genericos
                if ((supply.Description.ToLower().Contains("imaging")))
                {
                    supply.Type = SupplyType.ImagingKitCartridge;
                    // Only imaging supplies have ColorantValue changed; the other two matches keep
                    // the colorant the base class set.
                    supply.ColorantValue = "NoApply";
                }

                if ((supply.Description.ToLower().Contains("maintenance")))
                    supply.Type = SupplyType.MaintenanceKit;

                if ((supply.Description.ToLower().Contains("transfer")))
                    supply.Type = SupplyType.Transfer;
            }
        }
        #endregion
    }
}
