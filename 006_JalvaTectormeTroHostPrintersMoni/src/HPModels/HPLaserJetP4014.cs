/*
 * Adapts the base statistics for one monochrome printer model. Capability flags are fixed rather
 * than queried, and the serial number comes from one SNMP OID. Supply types reported by the device
 * are remapped after the base loader runs, and counters from the base and A4-units loaders are
 * adjusted afterward.
 */
using System;

using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJetP4014 : HPStatistics
    {
        public HPLaserJetP4014(Host.Business.PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override string GetSerialNumber()
        {
            // The serial number is stored on the device and returned in one expression.
            return _printerDevice.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.17.1", _printerDevice).ToString();
        }

        public override void GetIsCopier()
        {
            // No query is made here; this flag and the four set below are constants for this
            // model.
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override void LoadSuppliesList()
        {
            #region Supply ...

            base.LoadSuppliesList();

            //OID_Types Correcting
            foreach (Supply supplyItem in _printerDevice.SuppliesList)
            {
                // After this loop, the supplies present at that point include no ImagingUnit or
                // TransferKit entries, because they become toner cartridges and transfer rollers.
                if (supplyItem.Type == SupplyType.ImagingUnit)
                    supplyItem.Type = SupplyType.TonerCartridge;

                if (supplyItem.Type == SupplyType.TransferKit)
                    supplyItem.Type = SupplyType.TransferRoller;
            }
            #endregion Supply ...
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            new HPNewA4Units(_printerDevice).LoadCountersList();

            // Runs after both loaders so that their Total counters are included. Each Total
            // counter keeps its Total value, but its Mono and Color are zeroed.
            foreach (Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.Total)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                }
            }
        }
    }
}
