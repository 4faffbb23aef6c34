/*
 * Describes a Lexmark color model with fixed capability flags and otherwise relies on the base
 * class. Firmware text comes from ten paired SNMP rows. Supplies built by the base load are only
 * retyped by keywords in their description, and no capacity or level is read here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkCS923de : LexmarkStatistics
    {
        public LexmarkCS923de(JalvaTec.tormeTro.Host.Business.PrinterDevice pd)
        {
            this._printerDevice = pd;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override string GetFirmwareVersion()
        {
            string snmpONumber = ".1.3.6.1.4.1.641.6.3.3.1.6.1.";
            string snmpName = ".1.3.6.1.4.1.641.6.3.3.1.7.1.";
            // Rows 1 to 10 each add "<column 6>: <column 7>¬", and the final ¬ is removed on
            // return. Entries end up split by ¬, with a colon inside each.
            string strVersion = "";
            for (int i = 1; i <= 10; i++)
            {
                strVersion += SnmpHelper.GetResponse(snmpONumber + i.ToString(), _printerDevice).ToString() + ": " + SnmpHelper.GetResponse(snmpName + i.ToString(), _printerDevice).ToString() + "¬";
            }

            return strVersion.Remove(strVersion.Length - 1, 1);
        }

        /// <summary>
        /// Adds nothing beyond the base counter load.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // The checks are independent ifs in this order, so a description matching several
                // keywords keeps the last one. For example, a description holding both "developer"
                // and "photoconductor" ends as OpcUnit.
                if (supply.Description.ToLower().Contains("maintenance kit"))
                {
                    supply.Type = SupplyType.MaintenanceKit;
                }
                if (supply.Description.ToLower().Contains("developer"))
                {
                    supply.Type = SupplyType.Developer;
                }
                if (supply.Description.ToLower().Contains("photoconductor"))
                {
                    supply.Type = SupplyType.OpcUnit;
                }
                if (supply.Description.ToLower().Contains("fuser kit"))
                {
                    supply.Type = SupplyType.FuserKit;
                }
            }
        }
    }
}
