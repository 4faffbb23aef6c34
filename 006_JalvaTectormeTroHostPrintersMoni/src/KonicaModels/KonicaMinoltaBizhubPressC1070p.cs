/*
 * Describes one Konica press model: fixed capability flags, a firmware report built from a table
 * of labels and OID indices read over SNMP, and the default engine's counters plus a color-sent
 * counter equal to total sent minus black-and-white.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    public class KonicaMinoltaBizhubPressC1070p : KonicaStatistics
    {
        public KonicaMinoltaBizhubPressC1070p(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Each flag override assigns a constant without querying the device: copier, fax and scan
        /// are false, and color and duplex are true.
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
            var retorno = string.Empty;
            var response = string.Empty;
            var result = string.Empty;
            // Maps each report label to the final index appended to the shared OID prefix in the
            // loop below.
            var dic = new Dictionary<string, int>();
            dic.Add("Image Control I1", 1);
            dic.Add("Image Control I2", 2);
            dic.Add("Image Control I3", 3);
            dic.Add("Image Control I4", 4);
            dic.Add("Image Control I5", 5);
            dic.Add("Tonic T", 10);
            dic.Add("Controller P1", 28);
            dic.Add("Controller P2", 29);
            dic.Add("Printer Sub CPU D", 30);
            dic.Add("Browser W", 31);
            dic.Add("Printer Control C", 32);

            try
            {
                foreach (var firm in dic)
                {
                    response = SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3." + firm.Value, _printerDevice).ToString();
                    // Every segment ends in ¬, giving for example "Image Control I1 v1¬Image
                    // Control I2 v2¬" before the trailing separator is cut.
                    result = firm.Key + " " + response + "¬";
                    retorno = retorno + result;
                }

                // Drops the final ¬ so the returned string neither starts nor ends with a
                // separator.
                retorno = retorno.Remove(retorno.Length - 1);

                return retorno;
            }
            catch
            {
                // Any failure during a read or a string step discards the segments already
                // gathered and returns an empty string.
                return string.Empty;
            }
        }

        public override void LoadCountersList()
        {
            var engine = new KonicaDefaultEngine(_printerDevice);
            engine.LoadCountersList();

            var total = _printerDevice.CountersList
                .Find(x => x.Type == CounterType.TotalSent).Total;

            var totalPaginas = _printerDevice.CountersList
                .Find(x => x.Type == CounterType.BlackAndWhite).Total;

            // E.g. a total of 4000 and black-and-white of 2500 give 1500; the engine must have
            // added both counters before this point.
            var impressoesTotal = total - totalPaginas;

            var c1 = new Counter(CounterType.ColorSent)
            {
                Total = impressoesTotal,
                Color = impressoesTotal
            };
            Statistic.AddCounter(_printerDevice, c1);
        }
    }
}
