/*
 * Loads a single-toner supply entry and its capacity, type, level and unit from SNMP row 1.
 * Counter loading is delegated to a HPFutureSmartDefault instance built over the same device.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.Core.Net.Protocols.SNMP;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
     class HPLaserjet3052 : HPStatistics
    {
        public HPLaserjet3052(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            // Replaces any existing list with exactly one supply, so the loop below only queries
            // row 1.
            _printerDevice.SuppliesList = new List<Supply>();
            _printerDevice.SuppliesList.Add(new Supply { Description = "Toner" });

            string prPathMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string prPathLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string prPathType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string prPathUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";

            //MaxCapacity, Type, Level e Unit
            for (int  i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                // Fills capacity, type, level and unit from the same columns as the other models,
                // indexed by list position plus one.
                Supply obj = _printerDevice.SuppliesList[i];
                obj.MaxCapacity = SnmpHelper.GetResponseInt32(prPathMaxCapacity + Convert.ToString(i + 1), _printerDevice);
                obj.Type = (SupplyType)SnmpHelper.GetResponseInt32(prPathType + Convert.ToString(i + 1), _printerDevice);
                obj.Level = SnmpHelper.GetResponseInt32(prPathLevel + Convert.ToString(i + 1), _printerDevice);
                obj.Unit = SnmpHelper.GetResponseInt32(prPathUnit + Convert.ToString(i + 1), _printerDevice);
                // The colour is fixed rather than queried, because the list only ever holds the
                // one toner.
                obj.ColorantValue = "black";

                // The raw level is used directly as the remaining status, without calling
                // CalcStatusSupply.
                obj.StatusRemain = obj.Level;
            }
        }

        public override void LoadCountersList()
        {
            // A new HPFutureSmartDefault is created over the same device on each call, and its
            // counter loading is used in place of this class's own.
            HPFutureSmartDefault future = new HPFutureSmartDefault(_printerDevice);
            future.LoadCountersList();
        }

    }
}
