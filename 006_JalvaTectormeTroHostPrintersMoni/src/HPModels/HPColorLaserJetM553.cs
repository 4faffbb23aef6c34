/*
 * Adapts the generic HP statistics to one color laser model with fixed capability flags, a
 * firmware read over SNMP, supply post-processing, and counter loading handed to
 * HPFutureSmartDefault. LoadSuppliesList lets the base class fill SuppliesList, then rewrites each
 * supply's type and part number from its Description text.
 */
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPColorLaserJetM553 : HPStatistics
    {
        public HPColorLaserJetM553(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                // The first two characters of the converted response are dropped. Any failure,
                // including a response shorter than two characters, yields an empty string.
                return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice)).ToString().Remove(0, 2);
            }
            catch { return ""; }
        }

        /// <summary>
        /// Capability flags are fixed rather than queried: color and duplex are true, and copier,
        /// fax and scan are false.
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

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply _supply in _printerDevice.SuppliesList)
            {
                try
                {
                    // Unknown types default to waste toner before the description keywords below
                    // get a chance to override them.
                    if(_supply.Type == SupplyType.PRINTER_UNKNOWN)
                    {
                        _supply.Type = SupplyType.TONER_WASTE;
                    }

                    // The part number is the last space-separated word, e.g. for "Toner preto
                    // CF360A" the space is at 11 and the length is 18, so Substring(11, 7) trimmed
                    // gives CF360A. With no space, LastIndexOf returns -1, Substring throws and
                    // the catch clears PartNumber.
                    var _posstart = _supply.Description.LastIndexOf(" ");
                    var _posend = _supply.Description.Length - _posstart;
                    var _partnumber = _supply.Description.Substring(_posstart, _posend).Trim();
                    // A word of up to nine characters is stored unless it contains "none" in any
                    // case, which leaves PartNumber unchanged; longer words clear it.
                    if(_partnumber.Length <= 9)
                    {
                        if (_partnumber.ToLower().Contains("none") == false)
                        {
                            _supply.PartNumber = _partnumber;
                        }
                    }
                    else
                    {
                        _supply.PartNumber = "";
                    }
                }
                catch
                {
                    _supply.PartNumber = "";
                }

                // The keyword checks run in order, so a description matching both ends as
                // WASTE_TANK.
                if (_supply.Description.ToLower().Contains("kit do fusor"))
                {
                    _supply.Type = SupplyType.Fuser;
                }

                if (_supply.Description.ToLower().Contains("unidade de coleta"))
                {
                    _supply.Type = SupplyType.WASTE_TANK;
                }
            }
        }

        public override void LoadCountersList()
        {
            // Counters for this model come entirely from HPFutureSmartDefault for the same device.
            new HPFutureSmartDefault(_printerDevice).LoadCountersList();
        }
    }
}
