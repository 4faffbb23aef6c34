/*
 * Describes a monochrome duplex Epson model whose copier, fax, color and scan flags are fixed
 * rather than read from the device. Counters start from the base class list, then the first
 * impression counter's total is copied into a new recent-page counter as mono pages. A single
 * black supply is built from row 1 of the Printer-MIB supplies table, with a percentage worked out
 * from level and capacity. The serial comes from the Printer-MIB general serial number and the
 * firmware from a separate OID.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    public class EpsonALM200DN : EpsonStatistics
    {
        public EpsonALM200DN(PrinterDevice printer)
        {
            _printerDevice = printer;
        }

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
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override void LoadCountersList()
        {
            // The base class fills CountersList first, and the loop below only reads what it
            // added.
            base.LoadCountersList();

            foreach (Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.ImpCounter)
                {
                    // Example: an impression total of 8000 gives a recent-page counter with Mono
                    // and Total 8000, while the impression counter keeps Total 8000 with Mono 0.
                    Counter cRecentPageCounter = new Counter(CounterType.RecentPageCounter);

                    counter.Mono = 0;
                    cRecentPageCounter.Mono = counter.Total;
                    cRecentPageCounter.Total = counter.Total;

                    Statistic.AddCounter(_printerDevice, cRecentPageCounter);

                    // Only the first impression counter is used, and the loop stops right after
                    // AddCounter instead of enumerating further.
                    break;
                }
            }
        }

        public override void LoadSuppliesList()
        {
            // Nesse modelo o SNMP vai trazer a string do estado da recarga, mas não da para fazer a converção
            // para saber a porcentagem do Toner tem que fazer a conta: Level * 100 / MaxCapacity

            Supply supplyBlack = new Supply();

            // Convert.ToInt32 on the response text throws a FormatException if the agent returns
            // something that is not a whole number.
            supplyBlack.MaxCapacity = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.8.1.1", _printerDevice).ToString());
            // The raw supply type number is cast straight to SupplyType, so the enum must use the
            // same numbers the agent returns.
            supplyBlack.Type = (SupplyType)SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.5.1.1", _printerDevice);
            supplyBlack.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
            supplyBlack.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", _printerDevice);
            // Integer percentage: level 3000 of capacity 6000 gives 50. A MaxCapacity of zero
            // gives -2, the unknown value.
            supplyBlack.StatusRemain = supplyBlack.MaxCapacity != 0 ? Convert.ToInt32((supplyBlack.Level * 100) / supplyBlack.MaxCapacity) : -2;
            supplyBlack.ColorantValue = "Black";

            Statistic.AddSupply(_printerDevice, supplyBlack);
        }

        public override string GetSerialNumber()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.17.1", _printerDevice).ToString();
        }

        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.26266.886.300.369.8531.1.2.1.0", _printerDevice).ToString();
        }
    }
}
