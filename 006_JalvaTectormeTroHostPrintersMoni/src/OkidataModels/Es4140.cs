/*
 * Builds this model's two supplies, a black toner and an image drum, from fixed descriptions and
 * single SNMP reads rather than a table walk. It also registers a general counter and a
 * printer-pages counter. Both supplies are read and added in that order on each load.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using HtmlAgilityPack;
using JalvaTec.Core.Net.Protocols.SNMP;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    public class Es4140 : OkidataStatistics
    {
        public Es4140(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            //Toner
            Supply objSupply = new Supply(SupplyType.Toner);
            objSupply.Description = "Toner Cartridge OKI DATA CORP";
            objSupply.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.1";
            objSupply.ColorantValue = "black";
            objSupply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.110.1", this._printerDevice);
            objSupply.Unit = 7;
            // Toner level comes from the standard Printer MIB level column, while capacity comes
            // from a vendor OID. A level of -3 becomes -100. Out-of-range values keep only -1, -2
            // and -100, and anything else becomes 0. An in-range level is stored as-is, so level
            // 30 of capacity 100 gives StatusRemain 30.
            objSupply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", this._printerDevice);
            if (objSupply.Level == -3) objSupply.Level = -100;
            if (objSupply.Level > objSupply.MaxCapacity || objSupply.Level < 0)
            {
                if (objSupply.Level == -1 || objSupply.Level == -2 || objSupply.Level == -100)
                    objSupply.StatusRemain = objSupply.Level;
                else
                    objSupply.StatusRemain = 0;
            }
            else
            {
                objSupply.StatusRemain = objSupply.Level;
            }

            Statistic.AddSupply(this._printerDevice, objSupply);

            //Tambor
            objSupply = new Supply(SupplyType.Drum);
            objSupply.Description = "Image Drum Unit OKI DATA CORP";
            objSupply.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.2.";
            objSupply.ColorantValue = "black";
            objSupply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.4.1", this._printerDevice);
            objSupply.Unit = 7;
            // The drum level is the capacity minus a second vendor reading. For example, capacity
            // 25000 and a reading of 5000 give level 20000, which CalcStatusSupply then turns into
            // a status with its third argument true.
            objSupply.Level = objSupply.MaxCapacity - SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.3.1", this._printerDevice);
            if (objSupply.Level == -3) objSupply.Level = -100;
            objSupply.CalcStatusSupply(objSupply.MaxCapacity, objSupply.Level, true);
            Statistic.AddSupply(this._printerDevice, objSupply);
        }

        public override void LoadCountersList()
        {
            Counter objCounter = new Counter(CounterType.General);
            objCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice);
            objCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.130.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, objCounter);

            // PRINTER_PAGES reads the same OID as the General counter's Mono in a separate request
            // and copies that value into Mono.
            objCounter = new Counter(CounterType.PRINTER_PAGES);
            objCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.130.0", this._printerDevice);
            objCounter.Mono = objCounter.Total;
            Statistic.AddCounter(this._printerDevice, objCounter);
        }
    }
}
