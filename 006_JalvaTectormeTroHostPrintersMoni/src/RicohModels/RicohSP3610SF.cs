/*
 * Reports fixed features for one multifunction printer and reads every counter by SNMP, mostly
 * from the Ricoh counter table, where the last OID component picks the counter. Supplies come from
 * the base class, and then their level fields are overwritten with fixed values. No read is
 * guarded, so a failing SNMP call throws out of the load method, leaving only what was added
 * before it.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class RicohSP3610SF : RicohStatistics
    {
        public RicohSP3610SF(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override void GetIsColor()
        {
            this._printerDevice.IsColor = false;
        }

        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }

        /// <summary>
        /// Counters are added in a fixed order, each right after its read. If a read throws, the
        /// earlier counters stay on the device and the later ones are never added. The general
        /// print counter uses the base class OIDGeneral.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counterIm = new Counter(CounterType.SinglePagePrintedColoredAndMono);
            // Single-colour counters like this one set Mono equal to Total, while the scan and
            // blank-page counters further down set only Total.
            counterIm.Total = counterIm.Mono = SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counterIm);

            Counter COUNTER_COPY = new Counter(CounterType.CopyOtherSizes);
            COUNTER_COPY.Mono = COUNTER_COPY.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.5", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, COUNTER_COPY);

            Counter COUNTER_FAX = new Counter(CounterType.FaxImages);
            COUNTER_FAX.Mono = COUNTER_FAX.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.4", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, COUNTER_FAX);

            Counter COUNTER_IMPRESSOES_DUPLEX = new Counter(CounterType.DuplexImpressions);
            COUNTER_IMPRESSOES_DUPLEX.Mono = COUNTER_IMPRESSOES_DUPLEX.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.7", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, COUNTER_IMPRESSOES_DUPLEX);

            Counter COUNTER_COPY_DUPLEX = new Counter(CounterType.DuplexCopyImpressions);
            COUNTER_COPY_DUPLEX.Mono = COUNTER_COPY_DUPLEX.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.6", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, COUNTER_COPY_DUPLEX);

            Counter SCAN_NORMAL = new Counter(CounterType.ScanImagesNormal);
            SCAN_NORMAL.Mono = SCAN_NORMAL.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.15", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, SCAN_NORMAL);

            // The CounterType, not the variable name, decides how each value is stored. This one,
            // read from suffix 9, is stored as IndividualPaperType, and the suffix 11 read below
            // is stored as BlankImagesDuplex.
            Counter SCAN_DUPLEX = new Counter(CounterType.IndividualPaperType);
            SCAN_DUPLEX.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.9", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, SCAN_DUPLEX);

            Counter SCAN_BLANK = new Counter(CounterType.BlankImages);
            SCAN_BLANK.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.10", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, SCAN_BLANK);

            Counter SCAN_SIMPLEX = new Counter(CounterType.BlankImagesDuplex);
            SCAN_SIMPLEX.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.11", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, SCAN_SIMPLEX);

            Counter COUNTER_SCAN_FRENTE = new Counter(CounterType.ScannedOneSideOnly);
            COUNTER_SCAN_FRENTE.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.12", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, COUNTER_SCAN_FRENTE);

            Counter COUNTER_SCAN_FRENTE_VERSO = new Counter(CounterType.ScannedBothSides);
            COUNTER_SCAN_FRENTE_VERSO.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.13", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, COUNTER_SCAN_FRENTE_VERSO);

            Counter COUNTER_PAGINAS_BRANCAS_SCAN = new Counter(CounterType.ScannedBlankPages);
            COUNTER_PAGINAS_BRANCAS_SCAN.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.14", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, COUNTER_PAGINAS_BRANCAS_SCAN);
        }

        /// <summary>
        /// After the base list loads, every supply gets Level and StatusRemain of -3 and
        /// MaxCapacity of -2, which replaces any levels the base read. Image units also get
        /// ColorantValue "NoApply".
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in this._printerDevice.SuppliesList)
            {
                supply.StatusRemain = supply.Level = -3;
                supply.MaxCapacity = -2;
                if (supply.Type.Equals(SupplyType.ImageUnit))
                {
                    supply.ColorantValue = "NoApply";
                }
            }
        }
    }
}
