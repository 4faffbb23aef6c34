/*
 * Adapts the base statistics for one printer model over SNMP. Capability flags are constants,
 * serial and firmware strings come from fixed OIDs, and supply types are remapped after the base
 * loader runs. LoadCountersList lets the base and A4-units loaders fill the counter list first. It
 * then rewrites some entries in place using GetCounters and GetValueFromByteArray, and finally
 * appends a Mono counter summed from many OIDs.
 */
using System;
using System.Collections.Generic;

using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJetP4015 : HPStatistics
    {
        public HPLaserJetP4015(Host.Business.PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override string GetSerialNumber()
        {
            return _printerDevice.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.17.1", _printerDevice).ToString();
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                // Each reply is turned into text by hexToString and loses its first two
                // characters, and the two parts are joined with '¬'.
                return this.hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice)).Remove(0, 2) +
                       "¬" +
                       this.hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice)).Remove(0, 2);
            }
            catch
            {
                // Any failure, including a converted reply shorter than two characters, gives an
                // empty version.
                return string.Empty;
            }
        }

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

        public override void LoadSuppliesList()
        {
            #region Supply ...

            base.LoadSuppliesList();

            //OID_Types Correcting
            foreach (Supply supplyItem in _printerDevice.SuppliesList)
            {
                if (supplyItem.Type == SupplyType.ImagingUnit)
                {
                    supplyItem.Type = SupplyType.TonerCartridge;
                    // The part number is derived from the description only for items that arrived
                    // as ImagingUnit; items already typed TonerCartridge keep theirs.
                    supplyItem.PartNumber = GetPartNumberFromDescription(supplyItem.Description);
                }

                if (supplyItem.Type == SupplyType.TransferKit)
                    supplyItem.Type = SupplyType.TransferRoller;
            }
            #endregion Supply ...
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // These are index suffixes for GetCounters: listA4Equivalents drives the scan total,
            // and listCounters drives the appended Mono counter.
            List<int> listCounters = new List<int>() { 1, 2, 3, 10, 15, 17, 18, 24, 25, 26, 34, 45, 71, 72, 80, 81, 89, 90, 91, 100, 101, 32767 };
            List<int> listA4Equivalents = new List<int>() { 1, 2, 3, 10, 17, 18, 25, 26, 34, 45, 89, 101 };

            new HPNewA4Units(_printerDevice).LoadCountersList();

            // Patches the counters already added by the base and A4-units loaders; the Mono
            // counter built after this loop is not touched by it.
            foreach (Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.Total)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                }

                if ((int)counter.Type == 1001)
                {
                    //PageRemovalProcessing
                    counter.Total = GetValueFromByteArray(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.2.0");
                    counter.Mono = counter.Total;
                }

                if (counter.Type == CounterType.Scan)
                {
                    // The scan total is replaced by a sum over listA4Equivalents, querying prefix
                    // + "1.0", prefix + "2.0", prefix + "3.0", prefix + "10.0" and so on.
                    counter.Total = GetCounters(listA4Equivalents, ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.");
                    counter.Mono = counter.Total;
                }

                if (counter.Type == CounterType.Fax || counter.Type == CounterType.copyTotal || counter.Type == CounterType.FaxMono)
                {
                    counter.Mono = counter.Total;
                }
            }

            Counter counterNoA4 = new Counter(CounterType.Mono);
            counterNoA4.Total = GetCounters(listCounters, ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.1.");
            counterNoA4.Mono = counterNoA4.Total;
            Statistic.AddCounter(_printerDevice, counterNoA4);
        }

        private int GetCounters(List<int> oidList, string oid)
        {
            // Sums one Int32 reply per suffix by querying oid + suffix + ".0"; an empty list gives
            // 0.
            int total = 0;
            foreach (int countNumber in oidList)
            {
                total += SnmpHelper.GetResponseInt32(oid + countNumber.ToString() + ".0", _printerDevice);
            }
            return total;
        }

        private int GetValueFromByteArray(string oid)
        {
            #region Byte[] ...
            int result = 0;

            try
            {
                object objectResponse = SnmpHelper.GetResponseArray(oid, _printerDevice);
                if (objectResponse != null)
                {
                    byte[] byteArray = (byte[])objectResponse;
                    // The bytes are reversed before BitConverter.ToSingle reads the first four as
                    // a float. Convert.ToInt32 then rounds that float to the nearest integer, with
                    // ties going to even, so 2.5 gives 2.
                    Array.Reverse(byteArray, 0, byteArray.Length);

                    result = Convert.ToInt32(BitConverter.ToSingle(byteArray, 0), System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            catch (Exception)
            {
            }
            // A null reply or any exception, such as a reply that is not a byte[] or has fewer
            // than four bytes, leaves the result at 0.
            return result;

            #endregion Byte[] ...
        }
    }
}
