/*
 * Reads page counters from one printer over SNMP and registers each as a Counter against that
 * device through Statistic.AddCounter. The constructor stores the device, and every later query
 * and registration targets it. LoadCountersList first records a fixed set of job counters, then
 * probes a table entry to decide which of two row layouts the device exposes, and reads rows with
 * total, mono and color columns in that layout. LoadSuppliesList adds nothing of its own and runs
 * the inherited supplies logic.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;

    /// <summary>
    /// A model-specific variant of JalrovikStatistics. Only the counter OIDs and their mapping to
    /// CounterType values differ here.
    /// </summary>
    internal class JalrovikTaskAlfa4500i : JalrovikStatistics
    {
        /// <summary>
        /// Keeps the device in the inherited _printerDevice field. Every SnmpHelper call and every
        /// AddCounter call in this class passes that field, so it must be set before
        /// LoadCountersList runs.
        /// </summary>
        public JalrovikTaskAlfa4500i(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Registers a counter that has only a Total reading. When apply is true, Mono is set equal
        /// to Total before registration, so a single-column reading also fills the mono figure.
        /// When apply is false, Mono keeps whatever value the new Counter starts with.
        /// </summary>
        private void ApplyMonoAndAdd(Counter counter, bool apply)
        {
            if (apply)
                counter.Mono = counter.Total;

            Statistic.AddCounter(this._printerDevice, counter);
        }

        /// <summary>
        /// Creates a new Counter instance for every registration before assigning it to c again. A
        /// counter already handed to AddCounter is therefore never changed by the reads that follow
        /// it.
        /// </summary>
        public override void LoadCountersList()
        {
            // The overall total comes from the OID the base class exposes as OIDGeneral rather
            // than from a literal, so it follows whatever the base defines. Mono is copied from
            // it.
            Counter c = new Counter(CounterType.TotalCounter);

            c.Total = SnmpHelper.GetResponseInt32(base.OIDGeneral, this._printerDevice);
            ApplyMonoAndAdd(c, true);

            // The next two counters, TotalCopy and CopyAused, also copy Total into Mono. From
            // CopyAsingle onward, apply is false, so those counters carry only Total.
            c = new Counter(CounterType.TotalCopy);
            c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", this._printerDevice);
            ApplyMonoAndAdd(c, true);

            c = new Counter(CounterType.CopyAused);
            c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", this._printerDevice);
            ApplyMonoAndAdd(c, true);

            c = new Counter(CounterType.CopyAsingle);
            c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", this._printerDevice);
            ApplyMonoAndAdd(c, false);

            c = new Counter(CounterType.PrintCounter);
            c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", this._printerDevice);
            ApplyMonoAndAdd(c, false);

            c = new Counter(CounterType.ScanCounter);
            c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.3.1.4.1.1.4", this._printerDevice);
            ApplyMonoAndAdd(c, false);

            c = new Counter(CounterType.MfpCounter);
            c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", this._printerDevice);
            ApplyMonoAndAdd(c, false);

            int d = 0;

            // Probes entry 11 of the column-6 table. The check passes only if the reply's string
            // form parses as an integer. When it does, the longer layout with row indices 1 to 12
            // is read. Otherwise the shorter layout with indices 1 to 9 is read. The same row
            // index maps to different counter types in the two branches: index 1 is ColorPages
            // here but BlackPages below.
            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", this._printerDevice).ToString(), out d))
            {
                // Every counter in this branch reads one row index from three columns. Column 6
                // gives Total, column 7 gives Mono, and column 8 gives Color. For example, row 2
                // feeds PrintColorPages from 6.1.2, 7.1.2 and 8.1.2.
                c = new Counter(CounterType.ColorPages);
                c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", this._printerDevice);
                // Mono is assigned from Total and then replaced on the next line by the column-7
                // reading. Only the column-7 value reaches AddCounter.
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, c);

                c = new Counter(CounterType.PrintColorPages);
                c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", this._printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, c);

                c = new Counter(CounterType.BlackPages);
                c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", this._printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, c);

                c = new Counter(CounterType.PrintBlackPages);
                c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", this._printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, c);

                c = new Counter(CounterType.NoCopyBlackPages);
                c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", this._printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, c);

                c = new Counter(CounterType.NoPrintCopyColorPages);
                c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", this._printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, c);

                c = new Counter(CounterType.NoPrintCopyBlackPages);
                c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", this._printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, c);

                c = new Counter(CounterType.NoPrintBlackPages);
                c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", this._printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, c);

                c = new Counter(CounterType.NoPrintColorPages);
                c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", this._printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, c);

                c = new Counter(CounterType.NoCopyColorPages);
                c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", this._printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, c);

                // ImpressoesCor combines two rows, 11 and 12, into one counter. Each of Total,
                // Mono and Color is the sum of its column across both rows. For example, 6.1.11 =
                // 40 and 6.1.12 = 60 give Total = 100.
                c = new Counter(CounterType.ImpressoesCor);
                c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", this._printerDevice);
                c.Total += SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", this._printerDevice);
                // Mono first takes Total and is then replaced by row 11's column-7 value. Row 12's
                // column-7 value is then added to it, so Mono ends as the sum of the two column-7
                // readings.
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", this._printerDevice);
                c.Mono += SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", this._printerDevice);
                c.Color += SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, c);
            }
            else
            {
                // Shorter layout. It has no ColorPages, PrintColorPages or NoPrintCopyBlackPages
                // rows, and the remaining types shift down so that BlackPages starts at index 1.
                // Here Mono is read directly from column 7 without being set from Total first.
                c = new Counter(CounterType.BlackPages);
                c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", this._printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, c);

                c = new Counter(CounterType.PrintBlackPages);
                c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", this._printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, c);

                c = new Counter(CounterType.NoCopyBlackPages);
                c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", this._printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, c);

                c = new Counter(CounterType.NoPrintCopyColorPages);
                c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", this._printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, c);

                c = new Counter(CounterType.NoPrintBlackPages);
                c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", this._printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, c);

                c = new Counter(CounterType.NoPrintColorPages);
                c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", this._printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, c);

                c = new Counter(CounterType.NoCopyColorPages);
                c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", this._printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, c);

                // As in the longer layout, ImpressoesCor sums two rows per column. Here those rows
                // are indices 8 and 9 instead of 11 and 12.
                c = new Counter(CounterType.ImpressoesCor);
                c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", this._printerDevice);
                c.Total += SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", this._printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", this._printerDevice);
                c.Mono += SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", this._printerDevice);
                c.Color += SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, c);
            }
        }

        /// <summary>
        /// No supplies are read specially for this model. The call passes straight through to the
        /// base implementation.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
