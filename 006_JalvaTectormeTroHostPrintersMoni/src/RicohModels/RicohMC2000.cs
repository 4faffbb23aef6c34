/*
 * Fixes capability flags for a color model, reads its firmware text, loads counters through
 * RicohDefaultEngine, and corrects supplies after the base loads them. Toner cartridges are
 * matched by color words found anywhere in their Description. Each match gets its remaining level
 * from one row of a model-specific table. Waste cartridges get a fixed colorant marker.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using Snmp = JalvaTec.tormeTro.Host.PrintersMonitor.Business;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    class RicohMC2000 : RicohStatistics
    {
        public RicohMC2000(PrinterDevice printerDevice)
            : base()
        {
            this._printerDevice = printerDevice;
        }

        public override void GetIsColor()
        {
            this._printerDevice.IsColor = true;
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
        
        public override string GetFirmwareVersion()
        {
            try
            {
                // Firmware is the system reading alone; any exception gives an empty string
                // instead.
                return Snmp.SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", this._printerDevice).ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // The loop iterates a ToList copy of the supplies, while each Supply entry is changed
            // in place.
            foreach (Supply s in this._printerDevice.SuppliesList.ToList())
            {
                if (s.Type == SupplyType.TonerCartridge)
                {
                    // Contains matches substrings, so "Black Toner" and "toner negro" both
                    // qualify. The color checks run as separate ifs in the order black, cyan,
                    // magenta, yellow. If a description held words from more than one list, the
                    // last matching check would set StatusRemain.
                    if (s.Description.ToLower().Contains("black") ||
                        s.Description.ToLower().Contains("negro") ||
                        s.Description.ToLower().Contains("preto") ||
                        s.Description.ToLower().Contains("czarny") ||
                        s.Description.ToLower().Contains("svart") ||
                        s.Description.ToLower().Contains("sort") ||
                        s.Description.ToLower().Contains("negre") ||
                        s.Description.ToLower().Contains("nero") ||
                        s.Description.ToLower().Contains("noir"))
                    {
                        // The row order differs from RicohIMC3500: here black reads row 4, cyan
                        // row 1, magenta row 2 and yellow row 3.
                        s.StatusRemain = Snmp.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.4", this._printerDevice);
                    }
                }

                // Like the black check, the color checks are limited to toner cartridges, so
                // only toner supplies whose description has a color word are overwritten.
                if (s.Type == SupplyType.TonerCartridge && (s.Description.ToLower().Contains("cyan") ||
                    s.Description.ToLower().Contains("cyjan") ||
                    s.Description.ToLower().Contains("ciano") ||
                    s.Description.ToLower().Contains("cian")))
                {
                    s.StatusRemain = Snmp.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.1", this._printerDevice);
                }
                if (s.Type == SupplyType.TonerCartridge && s.Description.ToLower().Contains("magenta"))
                {
                    s.StatusRemain = Snmp.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.2", this._printerDevice);
                }
                if (s.Type == SupplyType.TonerCartridge && (s.Description.ToLower().Contains("yellow") ||
                    s.Description.ToLower().Contains("amarillo") ||
                    s.Description.ToLower().Contains("amarelo") ||
                    s.Description.ToLower().Contains("żółty") ||
                    s.Description.ToLower().Contains("gul") ||
                    s.Description.ToLower().Contains("groc") ||
                    s.Description.ToLower().Contains("giallo") ||
                    s.Description.ToLower().Contains("jaune")))
                {
                    s.StatusRemain = Snmp.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.3", this._printerDevice);
                }

                // Waste cartridges get the fixed colorant text "NoApply" in place of whatever the
                // base set.
                if (s.Type == SupplyType.WasteCartridge)
                {
                    s.ColorantValue = "NoApply";
                }
            }
        }

        public override void LoadCountersList()
        {
            // Counters come only from the engine; base.LoadCountersList is not called.
            RicohDefaultEngine engine = new RicohDefaultEngine(this._printerDevice);
            engine.LoadCountersList();
        }
    }
}
