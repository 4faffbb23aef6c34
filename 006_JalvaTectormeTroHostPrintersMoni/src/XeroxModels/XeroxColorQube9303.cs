/*
 * Describes a ColorQube 9303, with every capability flag set true. Firmware text comes from
 * hrSWInstalledName rows 2 to 14, with each ';' turned into ':' and the values joined with "¬".
 * Supplies get colour names from their descriptions. Counters come from an XeroxAltaLinkEngine on
 * the same device, which discovers the copy and scanner subunits, followed by three colour-level
 * counters.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    internal class XeroxColorQube9303 : XeroxStatistics
    {
        public XeroxColorQube9303(PrinterDevice pd)
        {
            _printerDevice = pd;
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

        public override String GetFirmwareVersion()
        {
            // Only rows 2 through 14 are read. The last row gets no trailing "¬", so 13 values
            // produce 12 separators.
            var x = SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.2", _printerDevice).ToString().Replace(";", ":") + "¬";
            var y = SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.3", _printerDevice).ToString().Replace(";", ":") + "¬";
            var z = SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.4", _printerDevice).ToString().Replace(";", ":") + "¬";
            var w = SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.5", _printerDevice).ToString().Replace(";", ":") + "¬";
            var t = SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.6", _printerDevice).ToString().Replace(";", ":") + "¬";
            var s = SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.7", _printerDevice).ToString().Replace(";", ":") + "¬";
            var v = SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.8", _printerDevice).ToString().Replace(";", ":") + "¬";
            var u = SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.9", _printerDevice).ToString().Replace(";", ":") + "¬";
            var a = SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.10", _printerDevice).ToString().Replace(";", ":") + "¬";
            var ab = SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.11", _printerDevice).ToString().Replace(";", ":") + "¬";
            var ac = SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.12", _printerDevice).ToString().Replace(";", ":") + "¬";
            var ad = SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.13", _printerDevice).ToString().Replace(";", ":") + "¬";
            var ae = SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.14", _printerDevice).ToString().Replace(";", ":");
            return x + y + z + w + t + s + v + u + a + ab + ac + ad + ae;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            //Color - fix
            foreach (var suprimento in _printerDevice.SuppliesList)
            {
                // Only SolidWax entries are touched. The checks are independent and run in the
                // order black, cyan, magenta, yellow, so a description with two colour words keeps
                // the later one ("black and yellow" gives "Yellow"). With no colour word,
                // ColorantValue keeps whatever the base load set.
                if (suprimento.Type == SupplyType.SolidWax)
                {
                    if (suprimento.Description.ToLower().Contains("black"))
                    {
                        suprimento.ColorantValue = "Black";
                    }

                    if (suprimento.Description.ToLower().Contains("cyan"))
                    {
                        suprimento.ColorantValue = "Cyan";
                    }

                    if (suprimento.Description.ToLower().Contains("magenta"))
                    {
                        suprimento.ColorantValue = "Magenta";
                    }

                    if (suprimento.Description.ToLower().Contains("yellow"))
                    {
                        suprimento.ColorantValue = "Yellow";
                    }
                }
            }
        }

        public override void LoadCountersList()
        {
            // The engine writes to the same device, so its counters and the ones below are
            // registered together; its subunit walk runs on every call.
            var xeroxaltaLink = new XeroxAltaLinkEngine(_printerDevice);
            xeroxaltaLink.LoadCountersList();

            // Levels are read from subunit 1, items 80, 81 and 82; the magenta and yellow items
            // differ from the ones XeroxColorQube8580DN uses.
            var cyanCounter = new Counter(CounterType.ColorLevelCyan);
            cyanCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.80", _printerDevice);
            Statistic.AddCounter(_printerDevice, cyanCounter);

            var magentaCounter = new Counter(CounterType.ColorLevelMagenta);
            magentaCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.81", _printerDevice);
            Statistic.AddCounter(_printerDevice, magentaCounter);

            var yellowCounter = new Counter(CounterType.ColorLevelYellow);
            yellowCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.82", _printerDevice);
            Statistic.AddCounter(_printerDevice, yellowCounter);
        }
    }
}
