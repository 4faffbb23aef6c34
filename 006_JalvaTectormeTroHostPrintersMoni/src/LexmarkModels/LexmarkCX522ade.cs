/*
 * Describes a Lexmark model with every capability flag set true: copier, fax, color, duplex and
 * scan. Firmware text joins seven paired SNMP rows. Supply types are adjusted by description
 * keywords after the base load. Counters are the base list followed by the LexmarkScan load.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Statistics;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.SNMP;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkCX522ade : LexmarkStatistics
    {
        public LexmarkCX522ade(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {
            string snmpONumber = ".1.3.6.1.4.1.641.6.3.3.1.6.1.";
            string snmpName = ".1.3.6.1.4.1.641.6.3.3.1.7.1.";

            string strVersion = "";
            try
            {
                // Row 1 is written without a separator and rows 2 to 7 each prepend ¬, so no
                // trailing character has to be removed. The ?. operator turns a null response into
                // empty text in the concatenation instead of an exception.
                strVersion = SnmpHelper.GetResponse(snmpONumber + 1.ToString(), _printerDevice)?.ToString() + " " + SnmpHelper.GetResponse(snmpName + 1.ToString(), _printerDevice)?.ToString();
                for (int i = 2; i <= 7; i++)
                {
                    strVersion += "¬" + SnmpHelper.GetResponse(snmpONumber + i.ToString(), _printerDevice)?.ToString() + " " + SnmpHelper.GetResponse(snmpName + i.ToString(), _printerDevice)?.ToString();
                }

                return strVersion;
            }
            catch
            {
                // Any other failure during the reads yields an empty string, not the rows gathered
                // so far.
                return "";
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Description.ToLower().Contains("maintenance kit"))
                    supply.Type = SupplyType.MaintenanceKit;
                // This test runs after the maintenance kit check, so a description naming both
                // ends as TransferModule.
                if (supply.Description.ToLower().Contains("transfer module"))
                    supply.Type = SupplyType.TransferModule;
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
            LexmarkScan lexmarkScan = new LexmarkScan(_printerDevice);
            lexmarkScan.LoadCountersList();
        }
    }
}
