/*
 * Reads firmware details and page counters for one device over SNMP, and reports fixed capability
 * flags for it. The constructor keeps the device in the inherited _printerDevice field, which
 * every read and every flag setter uses. LoadCountersList records the grand total split into mono
 * and colour, several other split counters, and scan, fax, duplex and other single-value counters,
 * passing each to Statistic.AddCounter in a fixed order. The capability overrides never query the
 * device; each one sets its flag on the device to true.
 */
using JalvaTec.Core.Classes;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class Ricoh4503 : RicohStatistics
    {
        public Ricoh4503(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
         /// <summary>
         /// Returns the string forms of two SNMP responses joined by a '¬' separator, with the
         /// version first and the product id second. For example, responses V1 and P2 give V1¬P2.
         /// </summary>
         public override string GetFirmwareVersion()
        {
            string versao =  SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.6.1.1.4.1", _printerDevice).ToString();
            string idProduto = SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0",_printerDevice).ToString();
            return versao + "¬" + idProduto;
        }


        /// <summary>
        /// Carrega as contagens de páginas contabilizadas em um array único.
        /// </summary>
        public override void LoadCountersList()
        {

            Counter total = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.TotalPrints);
            // Color is not read for the total; it is Total minus Mono. For example, 5000 and 3200
            // give 1800.
            total.Total = SnmpHelper.GetResponseInt32(OIDGeneral,_printerDevice);
            total.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.22",_printerDevice);
            total.Color = total.Total - total.Mono;
            Statistic.AddCounter(_printerDevice,total);

            // Copies and prints each read colour and mono separately and sum them into Total.
            Counter c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.ColorCopies);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.19",_printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.20",_printerDevice);
            c.Total = c.Mono + c.Color;

            Statistic.AddCounter(_printerDevice,c);

            c= new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.ColorPrints);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.17",_printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.18",_printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice,c);

            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.MonoCopies);
            // Unlike the two counters above, MonoCopies reads Total and Mono and derives Color by
            // subtraction.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.6",_printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.7",_printerDevice);
            c.Color = c.Total - c.Mono;
            Statistic.AddCounter(_printerDevice, c);

            // From here on, counters hold only Total, except for the partial-total split that
            // follows.
            c= new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.PartialPrints);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.47",_printerDevice);
            Statistic.AddCounter(_printerDevice,c);

            // Color and Mono come from adjacent OIDs, with colour first, and Total is their sum.
            c= new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.ColorPartialTotalPrints);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.74",_printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.75",_printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice,c);

            // The duplex, scan and fax counters each carry a single Total value read from its own
            // OID.
            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType._2FaceCount);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.46", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType._2303);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.23", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.NPagesScannedReducedImage);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.85", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

             c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.NPagesScannedFullImage);
             c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.86", _printerDevice);
             Statistic.AddCounter(_printerDevice, c);

            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.NPagesReceivedByFAX);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.87", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
        }

        /// <summary>
        /// These flags are set without any device query, so every device handled by this class is
        /// reported as copier, duplex, colour, fax and scanner capable.
        /// </summary>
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
            _printerDevice.IsColor = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }
    }
}
