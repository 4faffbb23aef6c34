/*
 * Reports device capabilities, supplies and counters for another model, writing everything onto
 * the PrinterDevice given to the constructor. The capability methods set fixed flags without
 * querying the device. LoadSuppliesList parses the same maintenance string used by the other
 * models through PrivateMibInfoMaintenance, drops ink and unit entries and assigns supply types
 * from description keywords. LoadCountersList reads fixed private OIDs only and does not walk the
 * code/value table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using System.Globalization;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    public class MFCL9570CDW : BrotherStatistics
    {
        public MFCL9570CDW(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        /// <summary>
        /// Each capability getter sets a fixed value: copier, fax, colour, duplex and scan are all
        /// reported as true.
        /// </summary>
        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            this._printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }

        /// <summary>
        /// Unlike the other model's version, this does not clear SuppliesList first. The device's
        /// list is replaced only at the end of a successful parse or by the base class fallback.
        /// </summary>
        public override void LoadSuppliesList()
        {
            string brInfoMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", this._printerDevice).ToString();

            if (brInfoMaintenance.Trim() == "")
            {  
                base.LoadSuppliesList();
                return;
            }

            try
            {
                string[] brInfoMaintenanceHex = null;

                // The same hex conversion and 20-to-00 rewrites as the other model's version, used
                // when the response is not already hex text.
                if (!(brInfoMaintenance.ToLower().Contains(" ff") || brInfoMaintenance.ToLower().Contains("-ff")))
                {
                    brInfoMaintenance = BitConverter.ToString(System.Text.Encoding.GetEncoding(28591).GetBytes(brInfoMaintenance.Trim()));

                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00")
                        .Replace("01-04-20-20", "01-04-00-00")
                        .Replace("01-04-20", "01-04-00");

                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00")
                                            .Replace("01-03-20", "01-03-00");

                    brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");
                }

                brInfoMaintenanceHex = brInfoMaintenance.Trim().Split('-');

                if (brInfoMaintenanceHex.Length == 1)
                    brInfoMaintenanceHex = brInfoMaintenance.Trim().Split(' ');

                List<byte> ldata = new List<byte>();

                foreach (string brInfoMaintenanceHexByte in brInfoMaintenanceHex)
                    ldata.Add(byte.Parse(brInfoMaintenanceHexByte, System.Globalization.NumberStyles.HexNumber));

                PrivateMibInfoMaintenance lcPrivateMibInfoMaintenance = new PrivateMibInfoMaintenance(ldata);
                lcPrivateMibInfoMaintenance.DoParser();

                // Loops over a copy so entries can be removed from the parser's own list during
                // the loop.
                foreach (Supply supply in new List<Supply>(lcPrivateMibInfoMaintenance.SuppliesList))
                {
                    // "ink" also matches "toner/ink", and "unit" matches belt units, so a
                    // description like "Belt Unit" is removed before its type is set.
                    if (supply.Description.ToLower().Contains("ink") || supply.Description.ToLower().Contains("unit"))
                    {
                        lcPrivateMibInfoMaintenance.SuppliesList.Remove(supply);
                    }

                    // The keyword checks run in order, so a description containing both "laser"
                    // and "pf kit" ends up as FUSER_UNIT.
                    if (supply.Description.ToLower().Contains("belt"))
                        supply.Type = SupplyType.Belt_Unit;

                    if (supply.Description.ToLower().Contains("laser"))
                        supply.Type = SupplyType.Laser;

                    if (supply.Description.ToLower().Contains("pf kit"))
                        supply.Type = SupplyType.FUSER_UNIT;
                }
                // The parser's filtered list becomes the device's supply list as-is, not a copy.
                this._printerDevice.SuppliesList = lcPrivateMibInfoMaintenance.SuppliesList;
            }
            catch (Exception ex)
            {
                throw new Exception("brInfoMaintenance = " + brInfoMaintenance + "\r\n" + "Falha ao realizar parser do info maintenance: " + ex.Message + " Stack trace: " + ex.StackTrace);
            }
            
        }

        /// <summary>
        /// Each counter is registered separately with Statistic.AddCounter, and no colour-based
        /// Mono rule is applied.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counter = new Counter(CounterType.Copy) { Total = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice) };

            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.Print)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", this._printerDevice),
                Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", this._printerDevice),
                Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", this._printerDevice)
            };

            Statistic.AddCounter(this._printerDevice, counter);

            // The Fax counter uses OIDs .7 to .9 of the .52.21.1.3 series.
            counter = new Counter(CounterType.Fax)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.7", this._printerDevice),
                Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.8", this._printerDevice),
                Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.9", this._printerDevice)
            };

            Statistic.AddCounter(this._printerDevice, counter);

            // DIGITALIZATION is the sum of the three .54.2.2.1.3 rows 1 to 3.
            counter = new Counter(CounterType.DIGITALIZATION)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", this._printerDevice)
            };

            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", this._printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3", this._printerDevice);

            Statistic.AddCounter(this._printerDevice, counter);

            // Each scan figure adds two OIDs: Color is .5 plus .11, and Mono is .6 plus .12.
            counter = new Counter(CounterType.SCAN) 
            { 
                Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5", this._printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.11", this._printerDevice),
                Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.6", this._printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.12", this._printerDevice) 
            };
            // Total is derived rather than read. Color 40 + 10 and Mono 100 + 50 give Total 200.
            counter.Total = counter.Color + counter.Mono;            
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PRINT_BLACK_WHITE)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.17", this._printerDevice),
                Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.18", this._printerDevice),
                Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.19", this._printerDevice)
            };

            Statistic.AddCounter(_printerDevice, counter);

            // Reads the count in row 1 of the .52.1.1.3 column directly, without checking that
            // row's code in the .2 column.
            counter = new Counter(CounterType.ERROR_PRINT) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.1", this._printerDevice) };
            Statistic.AddCounter(_printerDevice, counter);
        }
    }
}
