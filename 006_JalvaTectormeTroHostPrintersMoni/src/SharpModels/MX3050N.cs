/*
 * Sharp MX 3050N profile with fixed capability flags, a firmware string read over SNMP, and
 * supplies taken from the base class with one type remapped. Counters are delegated to the shared
 * Sharp engine.
 */
using System;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
    using Supplies = JalvaTec.tormeTro.Host.Business.Supplies;
    /// <summary>
    /// Classe de tratamento dos dados do Sharp MX 3050N
    /// </summary>
    public class MX3050N : SharpStatistics
    {
        public MX3050N(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #region "get VisCaracteristicas"
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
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
            _printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {
            // The assignment stores the string on the device and returns it in one expression. No
            // try block surrounds the read, so an exception from it reaches the caller and
            // FirmwareVersion keeps its previous value.
            return _printerDevice.FirmwareVersion = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.15.1.1.6.1.1", _printerDevice).ToString();
        }
        #endregion

        #region "Supplies"
        public override void LoadSuppliesList()
        {
            // The base fills SuppliesList first; the loop below only rewrites entries already in
            // it.
            base.LoadSuppliesList();
            foreach (var supply in _printerDevice.SuppliesList)
            {
                // Changing Type on an item does not alter the list itself, so this edit inside
                // foreach is allowed. Every WasteToner entry becomes FuserKit, and all other types
                // pass through unchanged.
                switch (supply.Type)
                {
                    case Supplies.SupplyType.WasteToner:
                        supply.Type = Supplies.SupplyType.FuserKit;
                        break;
                }
            }
        }
        #endregion

        #region " Counters"
        public override void LoadCountersList()
        {
            new SharpDefaultEngine(_printerDevice).LoadCountersList();
        }
        #endregion        
    }
}
