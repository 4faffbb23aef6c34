/*
 * Adapts the inherited Xerox statistics to a monochrome model. Firmware comes from one vendor OID,
 * and toner supplies get a part number and capacity by SNMP. The print sheet counter keeps only
 * its total, and an image counter is added. Capability flags are fixed constants.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxWorkCenter3325 : XeroxStatistics
    {
        public XeroxWorkCenter3325(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Returns an empty string when the SNMP read or its conversion throws.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.31.1.7.0", _printerDevice).ToString();
            }
            catch
            {
                return "";
            }
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        #region LoadSuppliesList

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Every toner entry reads the same supply row 1.1 for both values, so several
                // toner entries would all get the same part number and capacity.
                if (supply.Type == SupplyType.TonerCartridge)
                {
                    supply.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.1");
                    supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.1", _printerDevice);
                }
            }
        }

        /// <summary>
        /// Cuts the text from "PN" (case-sensitive) up to the first ";" and drops its first three
        /// characters. Example: "Toner PN ABC123;Other" gives "PN ABC123" and then "ABC123". If
        /// either marker is missing or the ";" comes first, the length is invalid, Substring
        /// throws, and the result is empty.
        /// </summary>
        private string GetPartNumber(string oid)
        {
            try
            {
                string partNumber = SnmpHelper.GetResponse(oid, _printerDevice).ToString();
                int pnPos = partNumber.IndexOf("PN");
                int pnLength = partNumber.IndexOf(";") - pnPos;
                return partNumber.Substring(pnPos, pnLength).Remove(0, 3);
            }
            catch
            {
                return "";
            }
        }

        #endregion

        #region LoadCounterList

        public override void LoadCountersList()
        {
            // Base counters come first. Only the PrintSheetCounter entries are changed, and a
            // TotalImageCounter is added after the loop.
            base.LoadCountersList();

            foreach (Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.PrintSheetCounter)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                }
            }

            Counter printImage = new Counter(CounterType.TotalImageCounter);
            printImage.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.7.20.23", _printerDevice);
            Statistic.AddCounter(_printerDevice, printImage);
        }

        #endregion
    }
}
