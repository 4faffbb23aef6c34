/*
 * Fixes capability flags for a color model, reads its firmware text, and corrects toner supply
 * data after the base loads it. Each toner cartridge's colorant name is matched against color
 * words in several languages and mapped to one row of a model-specific supply table. The remaining
 * level and the description are then read from that row. Firmware text is the system reading, then
 * "¬", then the control reading, or an empty string if either read fails.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using Snmp = JalvaTec.tormeTro.Host.PrintersMonitor.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    class RicohIMC3500 : RicohStatistics
    {
        public RicohIMC3500(PrinterDevice printerDevice)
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
                // Both reads share one try, so a partial version is never returned.
                string system = Snmp.SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", this._printerDevice).ToString();
                string control = Snmp.SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.6.1.1.4.1", this._printerDevice).ToString();

                return system + "¬" + control;
            }
            catch
            {
                return string.Empty;
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply s in this._printerDevice.SuppliesList)
            {
                // Only toner cartridges are touched; other supply types keep whatever the base
                // set.
                if (s.Type == SupplyType.TonerCartridge)
                {
                    // Matching compares the whole lower-cased ColorantValue, so "Yellow" matches
                    // but "Yellow Toner" does not. A toner whose colorant matches none of the four
                    // lists keeps its base values.
                    if ((s.ColorantValue.ToLower().Equals("yellow")) ||
                        (s.ColorantValue.ToLower().Equals("amarillo")) ||
                        (s.ColorantValue.ToLower().Equals("amarelo")) ||
                        (s.ColorantValue.ToLower().Equals("jaune")) ||
                        (s.ColorantValue.ToLower().Equals("geel")) ||
                        (s.ColorantValue.ToLower().Equals("buí")) ||
                        (s.ColorantValue.ToLower().Equals("żółty")))
                    {
                        // Each color reads the same table row in two columns: the .5 column gives
                        // StatusRemain and the .3 column gives Description. The last index picks
                        // the row: yellow 4, magenta 3, cyan 2, black 1.
                        s.StatusRemain = Snmp.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.4", this._printerDevice);
                        s.Description = Snmp.SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.3.4", this.PrinterDevice).ToString();
                    }
                    // Magenta is matched by this single spelling only.
                    if ((s.ColorantValue.ToLower().Equals("magenta")))
                    {
                        s.StatusRemain = Snmp.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.3", this._printerDevice);
                        s.Description = Snmp.SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.3.3", this.PrinterDevice).ToString();
                    }
                    if ((s.ColorantValue.ToLower().Equals("cyan")) ||
                        (s.ColorantValue.ToLower().Equals("cian")) ||
                        (s.ColorantValue.ToLower().Equals("ciano")) ||
                        (s.ColorantValue.ToLower().Equals("cyan")) ||
                        (s.ColorantValue.ToLower().Equals("cyaan")) ||
                        (s.ColorantValue.ToLower().Equals("cyjan")) ||
                        (s.ColorantValue.ToLower().Equals("cian")))
                    {
                        s.StatusRemain = Snmp.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.2", this._printerDevice);
                        s.Description = Snmp.SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.3.2", this.PrinterDevice).ToString();
                    }
                    // The four checks are independent ifs, but no word appears in more than one
                    // list, so at most one row is read for each toner.
                    if ((s.ColorantValue.ToLower().Equals("black")) ||
                        (s.ColorantValue.ToLower().Equals("negro")) ||
                        (s.ColorantValue.ToLower().Equals("preto")) ||
                        (s.ColorantValue.ToLower().Equals("noir")) ||
                        (s.ColorantValue.ToLower().Equals("zwart")) ||
                        (s.ColorantValue.ToLower().Equals("czarny")) ||
                        (s.ColorantValue.ToLower().Equals("dubh")))
                    {
                        s.StatusRemain = Snmp.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.1", this._printerDevice);
                        s.Description = Snmp.SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.3.1", this.PrinterDevice).ToString();
                    }
                }
            }
        }
    }
}
