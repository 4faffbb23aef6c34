/*
 * Handles the MX522adhe, reporting copier, fax, scan and duplex as true and color as false.
 * Firmware is assembled from eleven SNMP table rows. Supply types are remapped by enum value
 * rather than by description, and counters come from the base class plus a LexmarkScan pass on the
 * same device.
 */
using System;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkMX522adhe : LexmarkStatistics
    {
        public LexmarkMX522adhe(JalvaTec.tormeTro.Host.Business.PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        /// <summary>
        /// Each row i pairs the .6 column value with the .7 column value as "a: b¬". Eleven rows
        /// give eleven entries, and the final ¬ is removed on return, leaving ten separators.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            string removableOid = ".1.3.6.1.4.1.641.6.3.3.1.6.1.";
            string installedOid = ".1.3.6.1.4.1.641.6.3.3.1.7.1.";

            string removable = "";
            for (int i = 1; i <= 11; i++)
            {
                removable += SnmpHelper.GetResponse(removableOid + i.ToString(), _printerDevice).ToString() + ": " +
                             SnmpHelper.GetResponse(installedOid + i.ToString(), _printerDevice).ToString() + "¬";
            }

            return removable.Remove(removable.Length - 1, 1);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                // Supplies the base classified as Other become Drum; all other types are kept
                // except Fuser.
                if (s.Type == SupplyType.Other)
                {
                    s.Type = SupplyType.Drum;
                }

                // Fuser entries become MaintenanceKit. An entry turned into Drum above is not
                // Fuser, so the two rules never both apply.
                if (s.Type == SupplyType.Fuser)
                {
                    s.Type = SupplyType.MaintenanceKit;
                }
            }
        }

        public override void LoadCountersList()
        {
            // The base counters load first, then the scan counters run on the same device.
            base.LoadCountersList();

            LexmarkScan lexmarkScan = new LexmarkScan(_printerDevice);
            lexmarkScan.LoadCountersList();
        }
    }
}
