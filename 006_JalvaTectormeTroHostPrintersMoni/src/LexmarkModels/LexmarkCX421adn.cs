/*
 * Gives a Lexmark model its firmware text, counters and supply types, and leaves the capability
 * flags to the base class. Counters come from the base load followed by the LexmarkScan load on
 * the same device. Supplies come from the base load with two keyword retypings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkCX421adn : LexmarkStatistics
    {
        public LexmarkCX421adn(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            // Any exception while reading or joining the ten rows makes the method return an empty
            // string rather than a partial one.
            try
            {
                string snmpONumber = ".1.3.6.1.4.1.641.6.3.3.1.6.1.";
                string snmpName = ".1.3.6.1.4.1.641.6.3.3.1.7.1.";
                string strVersion = "";
                for (int i = 1; i <= 10; i++)
                {
                    strVersion += SnmpHelper.GetResponse(snmpONumber + i.ToString(), _printerDevice).ToString() + " " + SnmpHelper.GetResponse(snmpName + i.ToString(), _printerDevice).ToString() + "¬";
                }
                return strVersion.Remove(strVersion.Length - 1, 1);
            }
            catch
            {
                return String.Empty;
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
            // LexmarkScan is given the same device object and runs only after the base counter
            // load has finished.
            LexmarkScan lexmarkScan = new LexmarkScan(_printerDevice);
            lexmarkScan.LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Description.ToLower().Contains("transfer module"))
                    supply.Type = SupplyType.TransferModule;

                // This test runs after the transfer module test, so a description with both
                // phrases ends as MaintenanceKit.
                if (supply.Description.ToLower().Contains("maintenance kit"))
                    supply.Type = SupplyType.MaintenanceKit;

            }
        }
    }
}
