/*
 * Fits a monochrome multifunction model by running a fresh XeroxDefaultModel on the same device
 * for both supplies and counters, then correcting its output. Supplies get capacities from the
 * standard printer supplies table, and drum entries are retyped. The ScanCounter entry is removed,
 * the sheet counter's mono/colour split is zeroed, and five single-total counters are added from
 * vendor OIDs. Capability flags are fixed constants.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxWorkCenter3225 : XeroxStatistics
    {
        public XeroxWorkCenter3225(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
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

        #region LoadSuppliesList

        public override void LoadSuppliesList()
        {
            // The helper writes into this same _printerDevice, so the loop below sees the list it
            // built rather than one from XeroxStatistics.
            new XeroxDefaultModel(_printerDevice).LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Every toner entry gets the capacity of supply row 1.1, not of its own row.
                if (supply.Type == SupplyType.TonerCartridge)
                    supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.1", _printerDevice);

                // A supply whose description mentions a drum is retyped, given row 1.2's capacity
                // and the colorant "Black".
                if (supply.Description.ToLower().Contains("drum"))
                {
                    supply.Type = SupplyType.PhotoConductor;
                    supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.2", _printerDevice);
                    supply.ColorantValue = "Black";
                }
            }
        }

        #endregion

        #region LoadCounterList

        public override void LoadCountersList()
        {
            new XeroxDefaultModel(_printerDevice).LoadCountersList();

            // Enumerates a ToList copy because Remove changes CountersList; removing while
            // enumerating the list itself would throw InvalidOperationException.
            foreach (Counter counter in _printerDevice.CountersList.ToList())
            {
                // The sheet counter keeps only its Total.
                if (counter.Type == CounterType.PrintSheetCounter)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                }

                if (counter.Type == CounterType.ScanCounter)
                {
                    _printerDevice.CountersList.Remove(counter);
                }
            }

            // Each counter added from here on carries only a Total read from one vendor OID.
            Counter toner = new Counter(CounterType.TonerCounter);
            toner.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.7.20.23", _printerDevice);
            Statistic.AddCounter(_printerDevice, toner);

            Counter printSheet = new Counter(CounterType.ScanPageCounter);
            printSheet.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.7.20.11", _printerDevice);
            Statistic.AddCounter(_printerDevice, printSheet);

            Counter printImage = new Counter(CounterType.ScanPrintPageCounter);
            printImage.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.7.20.12 ", _printerDevice);
            Statistic.AddCounter(_printerDevice, printImage);

            Counter copySheet = new Counter(CounterType.CopySheetCounter);
            copySheet.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.8.20.13", _printerDevice);
            Statistic.AddCounter(_printerDevice, copySheet);

            Counter copyImage = new Counter(CounterType.CopyImpressionCounter);
            copyImage.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.8.20.14", _printerDevice);
            Statistic.AddCounter(_printerDevice, copyImage);
        }

        #endregion
    }
}
