/*
 * Reads a toner supply and four usage counters for an HP LaserJet model entirely over SNMP.
 * LoadSuppliesList appends a toner entry, then fills every entry in SuppliesList from indexed
 * OIDs. LoadCountersList issues one request per counter and hands each counter to Statistic.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPLaserjet3055 : HPStatistics
    {
        public HPLaserjet3055(PrinterDevice printerDevice) { this._printerDevice = printerDevice; }

        public override void LoadSuppliesList()
        {
            // SuppliesList must already exist. The new entry is appended, so any entries already
            // present are refreshed by the loop too.
            _printerDevice.SuppliesList.Add(new Supply()
            {
                Description = "Toner",
            });

            string oidMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string oidLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string oidType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string oidUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";

            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = _printerDevice.SuppliesList[i];
                // Each OID base ends in a dot and gets the one-based position appended, so the
                // first supply (i = 0) is read with suffix 1. The integer type reading is cast
                // straight to SupplyType, and every entry is labelled black.
                supply.MaxCapacity = SnmpHelper.GetResponseInt32(oidMaxCapacity + Convert.ToString(i + 1), _printerDevice);
                supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(oidType + Convert.ToString(i + 1), _printerDevice);
                supply.Level = SnmpHelper.GetResponseInt32(oidLevel + Convert.ToString(i + 1), _printerDevice);
                supply.Unit = SnmpHelper.GetResponseInt32(oidUnit + Convert.ToString(i + 1), _printerDevice);
                supply.ColorantValue = "black";
            }


        }

        public override void LoadCountersList()
        {
            Counter counter = new Counter();


            //Total
            counter = new Counter(CounterType.Total);
            // Total and Mono read the same OID in two separate requests, so their values can
            // differ if the device counts between them.
            counter.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counter);

            //Mono
            counter = new Counter(CounterType.Mono);
            counter.Total = counter.Mono = SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counter);

            //Scan
            counter = new Counter(CounterType.Scan);
            // Scan and Copy each take a single model-specific OID into Total, with no zero check
            // before adding.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.44.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counter);

            //Copy
            counter = new Counter(CounterType.Copy);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.3.7.1.32.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counter);


        }
    }
}
