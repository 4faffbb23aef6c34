/*
 * Builds statistics for a device reported as a monochrome copier, fax and scanner with duplex.
 * Firmware, serial number and the base counter list are delegated to one EpsonDefaultEngine
 * created in the constructor for the same device. Counter loading lets that engine fill the list,
 * then overwrites any CopyFrente counter with SNMP values and appends a fax counter and a ScanCor
 * counter. Supplies are two entries read directly by SNMP.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    public class EpsonM3180 : EpsonStatistics
    {
        /// <summary>
        /// Created once per instance and bound to the same PrinterDevice, so every delegated call
        /// writes into the same device lists.
        /// </summary>
        private EpsonDefaultEngine epsonDefaultEngine;
        public EpsonM3180(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            epsonDefaultEngine = new EpsonDefaultEngine(_printerDevice);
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
        public override string GetFirmwareVersion()
        {
            return epsonDefaultEngine.GetFirmwareVersion();
        }
        public override string GetSerialNumber()
        {
            return epsonDefaultEngine.GetSerialNumber();
        }

        public override void LoadSuppliesList()
        {
            // Both supplies fix MaxCapacity at -2, and this method does not set their Level.
            Supply supply = new Supply(SupplyType.BlackToner)
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", _printerDevice),
                MaxCapacity = -2,
                ColorantValue = "Black"
            };

            Statistic.AddSupply(_printerDevice, supply);
            Supply supply1 = new Supply(SupplyType.MaintenanceKit)
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.5.1.2", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.2", _printerDevice),
                MaxCapacity = -2,
                ColorantValue = "NoApply"
            };
            // The part number is the third space-separated word of the description. With fewer
            // than three words the index throws, the empty catch swallows it and PartNumber is not
            // set. A null description also ends up in the catch.
            try
            {
                string[] words = supply1.Description.Split(' ');
                supply1.PartNumber = words[2];
            }
            catch { }
            Statistic.AddSupply(_printerDevice, supply1);



        }


        public override void LoadCountersList()
        {
            // This must run first, because the loop below only adjusts counters that the engine
            // has already added.
            epsonDefaultEngine.LoadCountersList();

            foreach (Counter counter in _printerDevice.CountersList)
            {
                // Every CopyFrente counter in the list gets the same SNMP value. If the engine
                // added none, nothing changes here.
                if (counter.Type.Equals(CounterType.CopyFrente))
                {
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.4.1.1.1", _printerDevice);
                    counter.Mono = counter.Total;
                    counter.Color = 0;
                }
            }

            Counter counterSentFax = new Counter(CounterType.FaxSentQtde);
            // The fax total is the sum of two SNMP reads, so 40 and 5 give 45.
            counterSentFax.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.1", _printerDevice);
            counterSentFax.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterSentFax);

            // This ScanCor counter carries its whole total as Mono.
            Counter counterCopyQtde = new Counter(CounterType.ScanCor);
            counterCopyQtde.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.8", _printerDevice);
            counterCopyQtde.Mono = counterCopyQtde.Total;
            Statistic.AddCounter(_printerDevice, counterCopyQtde);

        }
    }

}
