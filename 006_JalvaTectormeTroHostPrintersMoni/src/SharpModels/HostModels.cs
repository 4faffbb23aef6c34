/*
 * Per-model statistics readers for one printer family, each a SharpStatistics subclass bound to
 * the PrinterDevice given to its constructor. Models with their own counter logic read numbers
 * with SnmpHelper.GetResponseInt32 against the stored device, fill a Counter's Total, Mono and
 * Color, and pass each finished Counter to Statistic.AddCounter in a fixed sequence. Other models
 * hand counter loading to a SharpDefaultEngine built over the same device, override capability
 * getters with fixed flags, or post-process supplies after the base load. The _printerDevice field
 * set in each constructor is the state that counters, supplies and capability flags read or write.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
    using tormeTro.Host.Business;
    using tormeTro.Host.Business.Counters;
    using tormeTro.Host.Business.Supplies;

    /// <summary>
    /// Builds its counters by hand, and for several counters Total is the sum of separate mono and
    /// color readings rather than a value read from the device.
    /// </summary>
    public class MX2700 : SharpStatistics
    {
        /// <summary>
        /// The device must be stored here before any Load call, because every SNMP read below is
        /// made against _printerDevice.
        /// </summary>
        public MX2700(Host.Business.PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            // The duplex counter uses the inherited OIDGeneral path and sets only Total.
            Counter c = new Counter(CounterType.ctPaperDuplex);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ctPagePrinted);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.61", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.63", _printerDevice);
            // Total is computed, not read: mono 1200 and color 300 give a Total of 1500.
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ctMonoPagePrinted);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.75", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ctImpression);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.61", _printerDevice);
            // Color is built with += from three readings, so it ends as their sum added to
            // whatever Color a new Counter starts with; from zero, readings 100, 20 and 5 give
            // 125, and Total is then Mono plus 125.
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.63", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.64", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.80", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ctPageCopied);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.61", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ctMonoPageCopied);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.51", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ctCopy);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.12.4.51", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.12.4.53", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);
        }

        /// <summary>
        /// Only forwards to the base load, so supplies behave exactly as if this override were
        /// absent.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }

    /// <summary>
    /// Takes its counters from the default engine, relabels supplies by stripping text from their
    /// descriptions, and reports fixed capability flags.
    /// </summary>
    public class MX5111n : SharpStatistics
    {
        public MX5111n(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            // A new engine is created on each call with the same device, so whatever it loads
            // applies to this device.
            new SharpDefaultEngine(_printerDevice).LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            // The loop runs after the base load and rewrites the SuppliesList as it stands at that
            // point, so moving it before base.LoadSuppliesList would act on an earlier state of
            // the list.
            base.LoadSuppliesList();
            foreach (Supply suppply in _printerDevice.SuppliesList)
            {
                if (suppply.Type == SupplyType.stToner)
                {
                    // Replace removes every case-sensitive occurrence before trimming, so "Black
                    // Toner" becomes "Black", while "black toner" is left unchanged.
                    suppply.ColorantValue = suppply.Description.Replace("Toner", "").Trim();
                }
                // The three checks are independent, and a supply has a single Type value, so at
                // most one rewrite applies to each entry.
                if (suppply.Type == SupplyType.stFuser)
                {
                    suppply.ColorantValue = suppply.Description.Replace("Photoconductive Drum", "").Trim();
                }
                if (suppply.Type == SupplyType.stTransferKit)
                {
                    suppply.ColorantValue = suppply.Description.Replace("Developer", "").Trim();
                }
            }
        }

        /// <summary>
        /// The flags are constants for this model rather than values queried from the device.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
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
            _printerDevice.IsScan = true;
        }
    }

    /// <summary>
    /// Sets fixed copier, duplex, scan and fax flags, takes its counters from the default engine,
    /// and keeps the base supply loading and color detection.
    /// </summary>
    public class MXM365N : SharpStatistics
    {
        public MXM365N(Host.Business.PrinterDevice printerDevice)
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

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void LoadCountersList()
        {
            new SharpDefaultEngine(_printerDevice).LoadCountersList();
        }
    }

    /// <summary>
    /// Unlike MX2700, most Totals here are read from their own addresses instead of being summed,
    /// and Color is left unset on those counters.
    /// </summary>
    class MXM453N : SharpStatistics
    {
        public MXM453N(Host.Business.PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            Counter c = new Counter(CounterType.ctPaperDuplex);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ctPagePrinted);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.60", _printerDevice);
            // Total and Mono come from separate reads and are not checked against each other.
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.61", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ctImpression);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.60", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.61", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ctMonoPagePrinted);
            // The chained assignment stores one reading in Mono and then copies the same value
            // into Total.
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.75", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ctScan);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.5.61", _printerDevice);
            // Scans are counted as mono only, so Mono mirrors Total.
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);


            c = new Counter(CounterType.ctCopy);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.9.4.51", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.9.4.53", _printerDevice);
            // Copy Total is derived: 800 mono plus 200 color gives 1000.
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);
        }
    }

    /// <summary>
    /// Reads the widest counter set in this group, with Total, Mono and Color mostly taken from
    /// separate device values rather than derived from each other.
    /// </summary>
    class MXM503N : SharpStatistics
    {
        public MXM503N(Host.Business.PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            Counter c = new Counter(CounterType.ctPaperDuplex);
            // Unlike the other models, the duplex counter also fills Mono with the same reading.
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ctPagePrinted);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.60", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.61", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ctMonoPagePrinted);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.75", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ctImpression);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.60", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.61", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ctScan);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.5.61", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // The document counter is read from this counter group; the copy counter below comes
            // from a different group.
            c = new Counter(CounterType.ctDocument);
            // Total, Mono and Color are three independent reads, so Total need not equal Mono plus
            // Color.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.6.4.50", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.6.4.51", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.6.4.53", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ctMonoPageCopied);
            // The mono copied-page count and the copied-page total below come from the same
            // counter group but different leaf values.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.9.4.51", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ctPageCopied);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.9.4.61", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // Copy counter, taken from a different counter group than the document counter.
            c = new Counter(CounterType.ctCopy);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.50", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.51", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.53", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }

    /// <summary>
    /// Reads the same printed, impression and copy counters as MXM503N, but no scan, document or
    /// copied-page counters.
    /// </summary>
    class MXM623N : SharpStatistics
    {
        public MXM623N(Host.Business.PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            Counter c = new Counter(CounterType.ctPaperDuplex);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ctPagePrinted);
            // Total and Mono are separate reads, with Color left unset.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.60", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.61", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ctImpression);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.60", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.61", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ctMonoPagePrinted);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.75", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ctCopy);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.50", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.51", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.53", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }

    class MXM753N : SharpStatistics
    {
        public MXM753N(Host.Business.PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            Counter c = new Counter(CounterType.ctPaperDuplex);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ctPagePrinted);
            // Printed pages are treated as mono only, so one reading fills both Total and Mono.
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.60", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ctMonoPagePrinted);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.75", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ctImpression);
            // Impressions are also treated as mono only, with one reading stored in both fields.
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.60", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ctPageCopied);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.60", _printerDevice);
            // Any reading of zero or below triggers a second read from another address: if the
            // first value is 0 and the second is 4500, Total and Mono both become 4500; if both
            // are at or below zero, the second value is the one kept.
            if (c.Total <= 0)
                c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.61", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);


            c = new Counter(CounterType.ctCopy);
            // Copy Total, Mono and Color are read independently and not reconciled.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.50", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.51", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.53", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }

    /// <summary>
    /// Overrides only firmware reading and counter loading, keeping the base behaviour for supplies
    /// and capability flags.
    /// </summary>
    class MXM905 : SharpStatistics
    {
        public MXM905(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            // The assignment both stores the string on the device and returns it, so callers and
            // the device see the same firmware value.
            return _printerDevice.FirmwareVersion = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.15.1.1.6.1.1", _printerDevice).ToString();
        }

        public override void LoadCountersList()
        {
            // Counters come from the shared default engine working against the same device.
            new SharpDefaultEngine(_printerDevice).LoadCountersList();
        }
    }
}
