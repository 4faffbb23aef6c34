/*
 * Adjusts the base class's SNMP statistics for another printer model, writing all results to the
 * PrinterDevice given to the constructor. LoadSuppliesList and LoadCountersList each call the base
 * version first and then correct its output. Toner part numbers are re-read per colour, some
 * counters are removed or reset, and further counters are added. GetFirmwareVersion reads sixteen
 * consecutive OIDs into one "¬"-separated string, and the capability methods set their flags
 * without querying the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.PrintBoard;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Retry;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Retry.Retry;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Retry.Strategies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.SNMP;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.WebQuery;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikTaskAlfa2553ci : JalrovikStatistics
    {
        public JalrovikTaskAlfa2553ci(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            // The loop appends the indexes 1 to 16 to this prefix, one SNMP query per index.
            string initOID = ".1.3.6.1.4.1.1347.42.5.11.1.3.";
            string retorno = "";
            for (int i = 1; i <= 16; i++)
            {
                // A null response adds nothing, because ?. yields null and concatenating null adds
                // no text. The separator is still written, so the result always holds fifteen "¬"
                // separators and value i stays the i-th field even when some fields are empty.
                retorno += SnmpHelper.GetResponse(initOID + i, _printerDevice)?.ToString();
                if (i != 16)
                {
                    retorno += "¬";
                }
            }

            return retorno;
        }


        #region GetFeatures
        /// <summary>
        /// Each capability flag in this region is set to true without asking the device.
        /// </summary>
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
        #endregion

        #region Solving not provider counters and supplies

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            // Runs after base.LoadSuppliesList, so these part numbers replace whatever the base
            // class set. Each toner cartridge whose ColorantValue contains cyan, magenta, yellow
            // or black gets its part number from index 1, 2, 3 or 4 of the same OID column. The
            // match is case-sensitive.
            foreach (var supply in _printerDevice.SuppliesList)
            {
                if (supply.Type.Equals(SupplyType.TonerCartridge) && supply.ColorantValue.Contains("cyan"))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                }
                if (supply.Type.Equals(SupplyType.TonerCartridge) && supply.ColorantValue.Contains("magenta"))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
                }
                if (supply.Type.Equals(SupplyType.TonerCartridge) && supply.ColorantValue.Contains("yellow"))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();
                }
                if (supply.Type.Equals(SupplyType.TonerCartridge) && supply.ColorantValue.Contains("black"))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
            // ToList iterates over a copy, so the loop can remove entries from CountersList
            // without changing the sequence it is walking. Every ScanTotalCounter entry is
            // dropped. A PageTotalCounter keeps its Total but has Color and Mono set to 0.
            foreach (var existingCounter in _printerDevice.CountersList.ToList())
            {
                if (existingCounter.Type.Equals(CounterType.ScanTotalCounter))
                {
                    _printerDevice.CountersList.Remove(existingCounter);
                }
                if (existingCounter.Type.Equals(CounterType.PageTotalCounter))
                    existingCounter.Color = existingCounter.Mono = 0;
            }

            // The counters below are added after the base counters have been adjusted.
            // RemoteFaxCounter here reads a single OID.
            Counter counterSup = new Counter(CounterType.RemoteFaxCounter);//OK
            counterSup.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterSup);


            Counter counter = new Counter(CounterType.PageCopyCounter);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);


            //ok
            counter = new Counter(CounterType.ColorPageCounterTotalColor);
            // For each colour page counter, Color is set equal to Total, so a reading of 500 gives
            // Total 500 and Color 500. The Total/Color pairs differ only in the last OID index, 2
            // or 1.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.2", _printerDevice);
            counter.Color = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ColorPageCopyCounterColor);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.2", _printerDevice);
            counter.Color = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ColorPagePrintCounterColor);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.2", _printerDevice);
            counter.Color = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ColorPageCounter);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.1", _printerDevice);
            counter.Color = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ColorPageCopyCounter);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.1", _printerDevice);
            counter.Color = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ColorPagePrintCounter);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.1", _printerDevice);
            counter.Color = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
        }
        #endregion

    }
}
