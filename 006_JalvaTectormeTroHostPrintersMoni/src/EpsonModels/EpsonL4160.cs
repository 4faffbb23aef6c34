/*
 * Describes an Epson model with all capabilities set true and refines data loaded elsewhere. The
 * serial number is read from an Epson OID and passed through the inherited ClearSerialNumber.
 * LoadSuppliesList lets the base class fill the list, then replaces Level for the four ink
 * cartridges with values from rows 1 to 4. LoadCountersList lets EpsonDefaultEngine load counters,
 * renames EpsonPageCopied to TotalPagesCopied, and then updates or adds a TotalMono counter from
 * row 1.
 */
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    internal class EpsonL4160 : EpsonStatistics
    {
        public EpsonL4160(PrinterDevice printerDevice)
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

        public override string GetSerialNumber()
        {
            string serial = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.1.1.1.5.1", _printerDevice).ToString();
            serial = this.ClearSerialNumber(serial);

            return serial;

        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var szItem in _printerDevice.SuppliesList)
            {
                // Both tests must pass: the description has to contain the colour followed by "
                // ink", and ColorantValue must equal the lowercase colour exactly, so an entry
                // whose ColorantValue is "Black" keeps its base Level. Matching entries also get
                // MaxCapacity -2.
                if (szItem.Description.ToLower().Contains("black ink")&&szItem.ColorantValue=="black")
                {
                    szItem.Level = SnmpHelper.GetResponseInt32($".1.3.6.1.2.1.43.11.1.1.9.1.1", _printerDevice);
                    szItem.MaxCapacity = -2;
                }
                if (szItem.Description.ToLower().Contains("cyan ink") && szItem.ColorantValue == "cyan")
                {
                    szItem.Level = SnmpHelper.GetResponseInt32($".1.3.6.1.2.1.43.11.1.1.9.1.2", _printerDevice);
                    szItem.MaxCapacity = -2;
                }
                if (szItem.Description.ToLower().Contains("magenta ink") && szItem.ColorantValue == "magenta")
                {
                    szItem.Level = SnmpHelper.GetResponseInt32($".1.3.6.1.2.1.43.11.1.1.9.1.3", _printerDevice);
                    szItem.MaxCapacity = -2;
                }
                if (szItem.Description.ToLower().Contains("yellow ink") && szItem.ColorantValue == "yellow")
                {
                    szItem.Level = SnmpHelper.GetResponseInt32($".1.3.6.1.2.1.43.11.1.1.9.1.4", _printerDevice);
                    szItem.MaxCapacity = -2;
                }
            }
        }

        public override void LoadCountersList()
        {
            new EpsonDefaultEngine(_printerDevice).LoadCountersList();

            // Changing Type in place is allowed during foreach because the list itself is not
            // modified.
            foreach (var item in _printerDevice.CountersList)
            {
                if (item.Type == CounterType.EpsonPageCopied)
                {
                    item.Type = CounterType.TotalPagesCopied;
                }
            }

            var total = SnmpHelper.GetResponseInt32($".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.1", _printerDevice);
            var color = SnmpHelper.GetResponseInt32($".1.3.6.1.4.1.1248.1.4.2.6.1.1.7.3.1", _printerDevice);

            // True when a TotalMono counter already exists. In that case every such counter is
            // overwritten in place; otherwise a new one is added, so this method does not add a
            // second TotalMono.
            var toRemove = _printerDevice.CountersList.Exists(counter => counter.Type == CounterType.TotalMono);

            if (toRemove)
            {
                foreach (var item in _printerDevice.CountersList)
                {
                    if (item.Type == CounterType.TotalMono)
                    {
                        item.Total = total;
                        item.Color = color;                        
                        // Mono is derived, e.g. total 900 and color 350 give 550.
                        item.Mono = total - color;
                    }
                }
            }
            else
            {
                var counterTray1 = new Counter(CounterType.TotalMono);
                counterTray1.Total = total;
                counterTray1.Color = color;               
                counterTray1.Mono = total - color;
                Statistic.AddCounter(_printerDevice, counterTray1);
            }
        }
    }
}
