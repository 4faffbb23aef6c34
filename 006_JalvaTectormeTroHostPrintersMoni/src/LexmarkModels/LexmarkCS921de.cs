/*
 * Fills in a printer device record for one Lexmark color model over SNMP. The capability methods
 * write fixed flags onto the device instead of querying it. GetFirmwareVersion reads nine paired
 * rows from two SNMP columns and joins them into one ¬-separated string. LoadSuppliesList lets the
 * base class build the supply list first. It then retypes some entries by their description and,
 * for each kind it recognizes, reads capacity and level from a fixed row and recomputes the
 * supply's status. Every method acts on the device object passed to the constructor.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkCS921de : LexmarkStatistics
    {
        /// <summary>
        /// Stores the device that every override below reads from and writes to; no SNMP traffic
        /// happens here.
        /// </summary>
        public LexmarkCS921de(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Capability flags are constants for this model: copier, fax and scan are false, and color
        /// and duplex are true.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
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
            _printerDevice.IsScan = false;
        }

        public override string GetFirmwareVersion()
        {
            // Each of rows 1 to 9 adds "<column 6 value> <column 7 value>¬", so two rows giving
            // A/1 and B/2 would build "A 1¬B 2¬" before the trim on return.
            string returnValue = "";
            string snmpONumber = ".1.3.6.1.4.1.641.6.3.3.1.6.1.";
            string snmpName = ".1.3.6.1.4.1.641.6.3.3.1.7.1.";
            for (int i = 1; i <= 9; i++)
            {
                returnValue += SnmpHelper.GetResponse(snmpONumber + i.ToString(), _printerDevice).ToString() + " " + SnmpHelper.GetResponse(snmpName + i.ToString(), _printerDevice).ToString() + "¬";
            }
            // After the loop the string always ends with ¬, so removing its last character leaves
            // the rows separated but not terminated.
            return returnValue.Remove(returnValue.Length - 1);
        }

        public override void LoadSuppliesList()
        {
            // The base load must run first, because it fills SuppliesList and sets the Type values
            // that the OpcUnit, Toner and WasteToner tests below depend on.
            base.LoadSuppliesList();

            // Each block below is a separate if, so one supply can match several, and blocks later
            // in this body overwrite the MaxCapacity, Level and Type set by earlier ones.
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Throughout this method, capacity comes from the .8 column and level from the .9
                // column, with the final number picking the row. CalcStatusSupply is called after
                // both reads so the status uses the fresh pair.
                if (supply.Description.ToLower().Contains("maintenance kit"))
                {
                    supply.Type = SupplyType.MaintenanceKit;
                    // A maintenance kit description holding more than one of "hcf", "mfp" and
                    // "300" is read once per match, and the last read is the one that stays (row 3
                    // when "300" is present).
                    if (supply.Description.ToLower().Contains("hcf"))
                    {
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.1", _printerDevice);
                        supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", _printerDevice);
                        CalcStatusSupply(supply);
                    }
                    if (supply.Description.ToLower().Contains("mfp"))
                    {
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.2", _printerDevice);
                        supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.2", _printerDevice);
                        CalcStatusSupply(supply);
                    }
                    if (supply.Description.ToLower().Contains("300"))
                    {
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.3", _printerDevice);
                        supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.3", _printerDevice);
                        CalcStatusSupply(supply);
                    }
                }
                // Black developer is chosen by colorant and reads row 4. Any other developer reads
                // row 7 only if its description also says "color developer"; otherwise it keeps
                // the values from the base load.
                if (supply.Description.ToLower().Contains("developer"))
                {
                    supply.Type = SupplyType.Developer;
                    if (supply.ColorantValue.ToLower().Contains("black"))
                    {
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.4", _printerDevice);
                        supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.4", _printerDevice);
                        CalcStatusSupply(supply);
                    }
                    else if (supply.Description.ToLower().Contains("color developer"))
                    {
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.7", _printerDevice);
                        supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.7", _printerDevice);
                        CalcStatusSupply(supply);
                    }
                }
                // Nothing in this method sets OpcUnit, so this test sees the type left by the base
                // load. Rows are 5, 8, 11 and 14 for black, cyan, magenta and yellow.
                if (supply.Type.Equals(SupplyType.OpcUnit))
                {
                    if (supply.ColorantValue.ToLower().Contains("black"))
                    {
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.5", _printerDevice);
                        supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.5", _printerDevice);
                        CalcStatusSupply(supply);
                    }
                    if (supply.ColorantValue.ToLower().Contains("cyan"))
                    {
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.8", _printerDevice);
                        supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.8", _printerDevice);
                        CalcStatusSupply(supply);
                    }
                    if (supply.ColorantValue.ToLower().Contains("magenta"))
                    {
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.11", _printerDevice);
                        supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.11", _printerDevice);
                        CalcStatusSupply(supply);
                    }
                    if (supply.ColorantValue.ToLower().Contains("yellow"))
                    {
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.14", _printerDevice);
                        supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.14", _printerDevice);
                        CalcStatusSupply(supply);
                    }
                }
                // Toner rows follow the same colour order as the OPC units, one higher each: 6, 9,
                // 12 and 15.
                if (supply.Type.Equals(SupplyType.Toner))
                {
                    if (supply.ColorantValue.ToLower().Contains("black"))
                    {
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.6", _printerDevice);
                        supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.6", _printerDevice);
                        CalcStatusSupply(supply);
                    }
                    if (supply.ColorantValue.ToLower().Contains("cyan"))
                    {
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.9", _printerDevice);
                        supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.9", _printerDevice);
                        CalcStatusSupply(supply);
                    }
                    if (supply.ColorantValue.ToLower().Contains("magenta"))
                    {
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.12", _printerDevice);
                        supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.12", _printerDevice);
                        CalcStatusSupply(supply);
                    }
                    if (supply.ColorantValue.ToLower().Contains("yellow"))
                    {
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.15", _printerDevice);
                        supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.15", _printerDevice);
                        CalcStatusSupply(supply);
                    }
                }
                // This test runs after the toner and OPC blocks, so any description with "fuser
                // kit" becomes FuserKit whatever type it had, and it reads row 10.
                if (supply.Description.ToLower().Contains("fuser kit"))
                {
                    supply.Type = SupplyType.FuserKit;
                    supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.10", _printerDevice);
                    supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.10", _printerDevice);
                    CalcStatusSupply(supply);
                }
                // Only a supply still typed WasteToner after the blocks above reaches this step,
                // and it reads row 13.
                if (supply.Type.Equals(SupplyType.WasteToner))
                {
                    supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.13", _printerDevice);
                    supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.13", _printerDevice);
                    CalcStatusSupply(supply);
                }
            }
        }

        /// <summary>
        /// Sets the remaining percentage with integer division. For example, level 4500 of 15000
        /// gives 30. With no MaxCapacity above zero, or a negative level, the level is kept.
        /// </summary>
        private void CalcStatusSupply(Host.Business.Supplies.Supply item)
        {
            // Only forwards to the supply's own method, so this class adds no rule to the status
            // calculation.
            item.CalcStatusSupply();
        }
    }
}
