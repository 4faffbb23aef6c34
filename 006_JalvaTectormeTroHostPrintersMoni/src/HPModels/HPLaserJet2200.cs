/*
 * Provides the serial number, firmware text, supply list and counters for one printer model,
 * mostly through SNMP. Every supply that is a toner cartridge is given fixed placeholder values of
 * -2 after the base class loads the list.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.Core.Net.Protocols.SNMP;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJet2200 : HPStatistics
    {
        public HPLaserJet2200(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetSerialNumber()
        {
            try { 
            // A failed query returns an empty string instead of throwing.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.4.3.1.25.0", _printerDevice).ToString();
            }
            catch
            {
                return "";
            }
        }

        public override string GetFirmwareVersion()
        {
            try { 
                // Drops the first 30 characters of the response. A shorter response makes Remove
                // throw, and the method returns an empty string.
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.4.3.1.12.1.2.6", _printerDevice).ToString().Remove(0,30);
            }
            catch
            {
                return "";
            }
        }

        public override void LoadSuppliesList()
        {
            // The base class builds the list first. The loop below then adjusts only the toner
            // cartridges.
            base.LoadSuppliesList();

            foreach (Supply obj in _printerDevice.SuppliesList)
            {
                if (obj.Type == SupplyType.TonerCartridge)
                {
                    // MaxCapacity, Level and StatusRemain are all set to -2 for toner, and the
                    // colour is fixed to Black.
                    obj.MaxCapacity = -2;
                    obj.Level = obj.StatusRemain = -2;
                    obj.ColorantValue = "Black";
                }
            }
        }
        /// <summary>
        /// Adds three counters: the total from the base class's general OID, and mono and duplex
        /// counts from separate device OIDs. The mono and duplex counters copy their total into
        /// Mono.
        /// </summary>
        public override void LoadCountersList()
        {            
            Counter counter = new Counter(CounterType.PrintTotal);

            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintMono);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.5.0", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintModeDuplex);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.22.0", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);


        }

    }

}
