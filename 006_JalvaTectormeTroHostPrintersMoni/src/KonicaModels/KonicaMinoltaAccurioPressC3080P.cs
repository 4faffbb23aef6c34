/*
 * Describes one press model to the monitor by overriding KonicaStatistics hooks on the
 * PrinterDevice in _printerDevice. Capability flags are fixed constants, not device queries.
 * Firmware text, supplies and counters come over SNMP through SnmpHelper or from shared Konica
 * code, then get adjusted. Counters come first from KonicaDefaultEngine, and a derived counter is
 * then computed from two of the counters in CountersList, so that call must run before the
 * derivation.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    public class KonicaMinoltaAccurioPressC3080P : KonicaStatistics
    {
        /// <summary>
        /// The constructor only stores the device; every override reads and writes that same
        /// instance.
        /// </summary>
        public KonicaMinoltaAccurioPressC3080P(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// These capability getters return nothing; they report by setting flags on the device
        /// without contacting it.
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
            try
            {
                // Ten labelled values are joined with '¬' as separator, e.g. "Image Control I1
                // x¬Image Control I2 y¬...". If any query or ToString throws, the catch discards
                // every part and returns an empty string.
                return "Image Control I1 " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.1", _printerDevice).ToString() +
                    "¬" + "Image Control I2 " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.2", _printerDevice).ToString() +
                    "¬" + "Image Control I3 " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.3", _printerDevice).ToString() +
                    "¬" + "Image Control I4 " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.4", _printerDevice).ToString() +
                    "¬" + "Image Control I5 " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.5", _printerDevice).ToString() +
                    "¬" + "Tonic T " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.10", _printerDevice).ToString() +
                    "¬" + "Printer Control C " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.11", _printerDevice).ToString() +
                    "¬" + "Controller P1 " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.35", _printerDevice).ToString() +
                    "¬" + "Controller P2 " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.36", _printerDevice).ToString() +
                    "¬" + "Browser W " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.37", _printerDevice).ToString();
            }
            catch
            {
                return "";
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            string PRINTER_DESCRIPTION_TONER = "toner";

            foreach (Supply supplyData in _printerDevice.SuppliesList)
            {
                // Marker supplies whose description lacks "detail", in any case, are treated as
                // toner.
                if (supplyData.Type == SupplyType.MarkerStdSupplyUnit && !supplyData.Description.ToLower().Contains("detail"))
                {
                    supplyData.Type = SupplyType.TonerCartridge;
                    // Drops as many leading characters as "toner" has, five, then any leading
                    // blanks, so "Toner Cyan" becomes "Cyan". The characters are removed by count,
                    // not matched against the word.
                    supplyData.Description = supplyData.Description.Remove(0, PRINTER_DESCRIPTION_TONER.Length).TrimStart();
                }
            }
        }

        public override void LoadCountersList()
        {
            new KonicaDefaultEngine(_printerDevice).LoadCountersList();

            try
            {
                // Derived value is the PageCountForImageArea total minus the
                // CountersTotalMonochrome total, e.g. 10000 - 4000 = 6000, stored as both Total
                // and Color of an AverageCounter. If either counter is absent, Find yields null,
                // the dereference throws, and the empty catch leaves the list without the derived
                // counter.
                Counter counterAverege = _printerDevice.CountersList.Find(x => x.Type == CounterType.PageCountForImageArea);
                Counter counterColor = _printerDevice.CountersList.Find(x => x.Type == CounterType.CountersTotalMonochrome);
                int totalFromAverege = counterAverege.Total - counterColor.Total;
                Counter counterAspnmFromAverege = new Counter(CounterType.AverageCounter)
                {
                    Total = totalFromAverege,
                    Color = totalFromAverege,
                };
                Statistic.AddCounter(_printerDevice, counterAspnmFromAverege);
            }
            catch (Exception)
            {
            };
            
        }
    }
}
