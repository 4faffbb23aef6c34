/*
 * Reports a monochrome model: its capability flags are fixed rather than queried, and its serial
 * number is read raw from a vendor-private OID. A printer counter is added after the base
 * counters. Two supplies, black toner and fuser, come from the standard Printer MIB supplies
 * table.
 */
using System;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Extensions;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{

    public class EpsonEplN3000 : EpsonStatistics
    {

        public EpsonEplN3000(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetSerialNumber()
        {
            // The device's text is returned without any further cleaning step.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.1.1.1.5.1", _printerDevice).ToString();
        }

        /// <summary>
        /// The capability overrides set fixed values: not a copier, fax, scanner or color device,
        /// but duplex-capable.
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
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override void LoadCountersList()
        {
            // Base counters load first, so the loop below can reach any jobs counter they include.
            base.LoadCountersList();

            Counter __countTotal = new Counter(CounterType.Printer);

            // Total and Mono come from two vendor-private OID columns. Color is not set.
            __countTotal.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.1.1.3.1.1", _printerDevice);
            __countTotal.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.1.1.5.1.1", _printerDevice);

            AddCounter(_printerDevice, __countTotal);

            // Every jobs counter in the list has its Mono cleared, including one added by the base
            // class.
            foreach (var __counter in _printerDevice.CountersList)
            {
                if (__counter.Type == CounterType.BlueTokenJobs)
                {
                    __counter.Mono = 0;
                }
            }
        }

        public override void LoadSuppliesList()
        {
            // The black supply's type is read from column 5 of the supplies table and cast
            // straight to SupplyType, so the device's numeric code becomes the enum value.
            Supply __supply = new Supply();

            __supply.MaxCapacity = -2;

            // Black
            __supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.5.1.1", _printerDevice);
            __supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
            __supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", _printerDevice);
            // Level and StatusRemain hold the same reading from column 9.
            __supply.StatusRemain = __supply.Level;
            __supply.ColorantValue = "Black";

            AddSupply(_printerDevice, __supply);

            // Fuser

            __supply = new Supply();

            __supply.MaxCapacity = -2;

            // The fuser's type is fixed rather than read, and it sits at row 2 of the same table.
            __supply.Type = SupplyType.Fuser;
            __supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
            __supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.2", _printerDevice);
            __supply.StatusRemain = __supply.Level;
            __supply.ColorantValue = "NoApply";

            AddSupply(_printerDevice, __supply);
        }

    }
}
