/*
 * Reports a colour copier with fax, scan and duplex, and hands firmware, serial number, counters
 * and supplies to one EpsonDefaultEngine created in the constructor. The only local change is in
 * supply loading, where black ink cartridges are relabelled after the engine fills the list.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Linq;
using System.Security;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    public class EpsonWFC17590 : EpsonStatistics
    {
        private EpsonDefaultEngine _epsonDefaultEngine;
        public EpsonWFC17590(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            _epsonDefaultEngine = new EpsonDefaultEngine(_printerDevice);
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

        public override string GetSerialNumber()
        {
            return _epsonDefaultEngine.GetSerialNumber();
        }
        public override string GetFirmwareVersion()
        {
            return _epsonDefaultEngine.GetFirmwareVersion();
        }

        public override void LoadCountersList()
        {
            _epsonDefaultEngine.LoadCountersList();
        }
        public override void LoadSuppliesList()
        {
            _epsonDefaultEngine.LoadSuppliesList();
            // Each black cartridge gets an increasing suffix in list order, so two black
            // cartridges become "... [K1]" and "... [K2]", and its part number is cleared.
            int indexBlack = 0;

            foreach (var supply in _printerDevice.SuppliesList)
            {
                // The match lowers ColorantValue, so case does not matter, and Contains also
                // accepts any name that merely includes "black". A null ColorantValue would throw
                // here.
                if (supply.Type.Equals(SupplyType.InkCartridge) && supply.ColorantValue.ToLower().Contains("black"))
                {
                    supply.PartNumber = String.Empty;
                    supply.Description += " [K" + (++indexBlack) + "]";
                }
            }
        }

    }
}
