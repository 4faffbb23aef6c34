/*
 * Adapts Konica handling to a Bizhub4050 that reports itself under another model name. The
 * constructor corrects the manufacturer and model before storing the device. The capability
 * methods give fixed answers instead of probing the device, and the firmware string is built from
 * five SNMP pairs. Supplies loaded by the base class are retyped from their localized
 * descriptions. Counters are read over SNMP, with a fallback scan counter used only when no
 * paper-size counter was accepted.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    class Bizhub4050 : KonicaStatistics
    {
        public Bizhub4050(Host.Business.PrinterDevice printerDevice)
        {
            printerDevice.Manufacturer = "Konica";
            // The model is compared lowercased, so "BW MF405-1" in any casing is renamed; other
            // model strings pass through unchanged.
            if (printerDevice.Model.ToLower() == "bw mf405-1")
            {
                //pelo incrivel que parece, as impressoras retornam com o Model = BW MF405-1                
                printerDevice.Model = "bizhub 4050";
            }

            _printerDevice = printerDevice;
        }
        /// <summary>
        /// The capabilities are fixed: copier, fax, duplex and scan are set true and colour is set
        /// false, without any device query.
        /// </summary>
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
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        /// <summary>
        /// Builds five "x y" pairs from OID columns .2 and .3 at indexes 1 to 5 and joins them with
        /// "¬". TrimEnd applies only to the last value read. Any exception from a read turns the
        /// whole result into an empty string.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.2.1", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.1", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.2.2", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.2", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.2.3", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.3", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.2.4", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.4", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.2.5", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.5", _printerDevice).ToString().TrimEnd();
            }
            catch { return string.Empty; }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                // Descriptions are compared whole and lowercased against names in several
                // languages. A partial match or extra spaces leave the type as the base class
                // loaded it.
                if (s.Description.ToLower().Equals("black toner") ||
                    s.Description.ToLower().Equals("toner preto") ||
                    s.Description.ToLower().Equals("toner negro") ||
                    s.Description.ToLower().Equals("toner noir") ||
                    s.Description.ToLower().Equals("tòner negre") ||
                    s.Description.ToLower().Equals("sort toner") ||
                    s.Description.ToLower().Equals("svart toner") ||
                    s.Description.ToLower().Equals("czarny toner") ||
                    s.Description.ToLower().Equals("toner nero"))
                {
                    s.Type = SupplyType.TonerBlack;
                    // MaxCapacity is set to -2 for black toner entries only.
                    s.MaxCapacity = -2;
                }
                if (s.Description.ToLower().Equals("black imaging unit") ||
                    s.Description.ToLower().Equals("unidade de imagem preta") ||
                    s.Description.ToLower().Equals("unidad de imagen negra") ||
                    s.Description.ToLower().Equals("unité d'imagerie noire") ||
                    s.Description.ToLower().Equals("unitat d'imatge negra") ||
                    s.Description.ToLower().Equals("sort billeddannelse") ||
                    s.Description.ToLower().Equals("svart bildeenhet") ||
                    s.Description.ToLower().Equals("czarny zespół obrazowania") ||
                    s.Description.ToLower().Equals("unità immagine nera"))
                {
                    s.Type = SupplyType.ImageUnitBlack;
                }
                // Maintenance kit entries are filed under the Fuser type.
                if (s.Description.ToLower().Equals("maintenance kit") ||
                    s.Description.ToLower().Equals("kit de manutenção") ||
                    s.Description.ToLower().Equals("kit de mantenimiento") ||
                    s.Description.ToLower().Equals("kit de maintenance") ||
                    s.Description.ToLower().Equals("kit de manteniment") ||
                    s.Description.ToLower().Equals("vedligeholdelsessæt") ||
                    s.Description.ToLower().Equals("vedlikeholdssett") ||
                    s.Description.ToLower().Equals("zestaw konserwacyjny") ||
                    s.Description.ToLower().Equals("kit di manutenzione"))
                {
                    s.Type = SupplyType.Fuser;
                }
            }
        }
        public override void LoadCountersList()
        {
            Counter c = new Counter(CounterType.Total);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopyFaxSended);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // formato records whether AddCounter returned true for any of the A3, B4 or B5
            // counters.
            bool formato = false;

            c = new Counter(CounterType.CopyA3);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.7.0", _printerDevice);
            if (Statistic.AddCounter(_printerDevice, c))
                formato = true;


            c = new Counter(CounterType.CopyB4);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.0", _printerDevice);
            if (Statistic.AddCounter(_printerDevice, c))
                formato = true;

            c = new Counter(CounterType.CopyB5);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.0", _printerDevice);
            if (Statistic.AddCounter(_printerDevice, c))
                formato = true;

            // The scan count is read only when none of those counters was accepted. It is added
            // only if the response text parses to a positive number.
            if (!formato)
            {
                int result = 0;
                c = new Counter(CounterType.ScanPages);
                //usado apenas par impressoras mais resumidas, sem divisão por formatos, e sem a nescessidades de usar o manager
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.5.1", _printerDevice).ToString(), out result) && result > 0)
                {
                    c.Total = result;
                    Statistic.AddCounter(_printerDevice, c);
                }
            }

            // Print pages are the sum of entry .2 across rows 1 to 4, so 100 + 0 + 0 + 5 gives
            // 105, and Mono copies the sum.
            c = new Counter(CounterType.ImpPB);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.2", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);


            // Copies are the sum of entry .1 across the same four rows, with Mono set to the same
            // sum.
            c = new Counter(CounterType.Copy);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);
        }
    }
}
