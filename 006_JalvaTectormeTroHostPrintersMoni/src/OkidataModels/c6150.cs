/*
 * Builds the supply list and counters for one printer model. Supplies are discovered by walking
 * description indexes until a read fails or comes back empty. Fixed positions are then
 * overwritten: 0-3 as toner, 4-7 as drums, 8 and 9 from vendor tables with the standard type code,
 * and 10 as a fixed waste-toner placeholder. Most per-entry reads are wrapped so that a failure
 * stores a fallback (0, "NoApply" or -2) instead of aborting, but the reads for positions 8 and 9
 * are not wrapped. Counters come from a general OID plus vendor mono, colour and duplex-job OIDs.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Text.RegularExpressions;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Utils;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    class c6150 : OkidataStatistics
    {
        public c6150(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            // Device indexes start at 1, so list position i matches device index i + 1 throughout.
            int currentItem = 1;
            string oidColorantIndex;
            string oidColor;
            string oidUnitMaxCapacity, oidLevel;

            while (true)
            {
                Supply supply = new Supply();
                try
                {
                    object result = SnmpHelper.GetResponse(oIDDescriptionInitial + currentItem.ToString(), _printerDevice);

                    if (result is String)
                    {
                        supply.Description = result.ToString();
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (result is OctetString)
                    {
                        if (result as OctetString != null)
                            supply.Description = hexToString(result);

                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {
                    // Discovery stops at the first failed read, and any supplies added so far stay
                    // in the list.
                    break;
                }
                if (supply.Description.Length == 0)
                {
                    break;
                }
                Statistic.AddSupply(_printerDevice, supply);
                currentItem++;
            }

            oidColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                var s = _printerDevice.SuppliesList[i];

                try
                {
                    s.ColorantIndex = SnmpHelper.GetResponseInt32(oidColorantIndex + Convert.ToString(i + 1), _printerDevice);
                    // ClientControlID is set only when the colorant index read succeeds, because
                    // it follows that read inside the same try.
                    s.ClientControlID = oIDDescriptionInitial + Convert.ToString(i + 1);
                }
                catch
                {
                    // A failed read is treated like index 0, which the next loop turns into
                    // "NoApply".
                    s.ColorantIndex = 0;
                }
            }

            oidColor = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                var s = _printerDevice.SuppliesList[i];

                try
                {
                    if (s.ColorantIndex == 0)
                    {
                        s.ColorantValue = "NoApply";
                    }
                    else
                    {
                        s.ColorantValue = SnmpHelper.GetResponse(oidColor + s.ColorantIndex.ToString(), _printerDevice).ToString();
                    }
                }
                catch
                {
                    // An index of 0 and a failed colorant-name read both leave the entry as
                    // "NoApply".
                    s.ColorantValue = "NoApply";
                }

            }

            #region  Usando os OIDs de "Printer-Specific MIB Objects (See http://www.oid-info.com/get/1.3.6.1.4.1.2001).(Supports all Okidata printers)"

            oidUnitMaxCapacity = ".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.100.";
            oidLevel = ".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.3.";

            // Positions 0-7 are indexed without a count check, so discovery must have found at
            // least eight supplies, and positions 8-10 further down need eleven.
            for (int i = 0; i < 4; i++)
            {
                var s = _printerDevice.SuppliesList[i];

                try
                {
                    s.MaxCapacity = SnmpHelper.GetResponseInt32(oidUnitMaxCapacity + Convert.ToString(i + 1), _printerDevice);
                }
                catch
                {
                    // -2 is the value used throughout this method for a reading that could not be
                    // taken.
                    s.MaxCapacity = -2;
                }

                s.Type = SupplyType.Toner;
                s.Unit = 19;
                try
                {
                    s.Level = SnmpHelper.GetResponseInt32(oidLevel + Convert.ToString(i + 1), _printerDevice);
                    if (s.Level == -3)
                        s.Level = -100;
                }
                catch
                {
                    s.Level = -2;
                }

                // Toner status is the raw level with no range check, so -100 and -2 pass straight
                // through.
                s.StatusRemain = s.Level;
            }

            // Usando os oids FDEFL/Printer - OID Supplies/ Descriptions/
            //Etc - Device ID tables - Group 2.

            for (int i = 0; i < 4; i++)
            {
                // cont is the list position: the vendor drum table row is i + 1, while the
                // standard supplies row is cont + 1.
                int cont = i + 4;
                var s = _printerDevice.SuppliesList[cont];

                try
                {
                    s.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.4." + Convert.ToString(i + 1), _printerDevice);
                }
                catch
                {
                    s.MaxCapacity = -2;
                }

                s.Unit = 7;
                s.Type = SupplyType.Drum;
                try
                {
                    // Standard Printer MIB level column 9 is preferred when it lies between 1 and
                    // MaxCapacity. For example, MaxCapacity 20000 and a reading of 15000 set Level
                    // to 15000 and let CalcStatusSupply compute the status.
                    int calcPageRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1." + (cont + 1).ToString(), _printerDevice);
                    if (calcPageRemain > 0 && calcPageRemain <= s.MaxCapacity)
                    {
                        s.Level = calcPageRemain;
                        s.CalcStatusSupply();
                    }
                    else
                    {
                        // Otherwise the vendor value is read and subtracted from 100: a reading of
                        // 30 gives Level 70 and StatusRemain 70.
                        s.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.7." + Convert.ToString(i + 1), _printerDevice);
                        if (s.Level == -3)
                            s.Level = -100;

                        // When the read returned -3, the level stays at -100; other values are inverted.
                        else
                            s.Level = 100 - s.Level;
                        s.StatusRemain = s.Level;
                    }
                }
                catch
                {
                    // On failure only Level is set; StatusRemain keeps whatever value it already
                    // had.
                    s.Level = -2;
                }

            }

            string oidWasteMaxCapacity;

            oidWasteMaxCapacity = ".1.3.6.1.4.1.2001.1.1.1.1.100.5.1.1.4.1";
            // Position 8 is read without a try, so if this read throws, the method exits before
            // positions 9 and 10 are updated.
            _printerDevice.SuppliesList[8].MaxCapacity = SnmpHelper.GetResponseInt32(oidWasteMaxCapacity, _printerDevice);

            // A capacity of 0 or less triggers one retry with an extra .1 appended to the OID.
            if (_printerDevice.SuppliesList[8].MaxCapacity <= 0)
            {
                _printerDevice.SuppliesList[8].MaxCapacity = SnmpHelper.GetResponseInt32(oidWasteMaxCapacity + ".1", _printerDevice);
            }

            _printerDevice.SuppliesList[8].Unit = 7;
            // Type is cast from the standard type column at row 9, which is the device index for
            // list position 8.
            _printerDevice.SuppliesList[8].Type = (SupplyType)SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.5.1.9", _printerDevice);
            _printerDevice.SuppliesList[8].Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.5.1.1.3.1", _printerDevice);
            if (_printerDevice.SuppliesList[8].Level == -3)
                _printerDevice.SuppliesList[8].Level = -100;

            _printerDevice.SuppliesList[8].CalcStatusSupply(_printerDevice.SuppliesList[8].MaxCapacity, _printerDevice.SuppliesList[8].Level, false);

            _printerDevice.SuppliesList[9].MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.6.1.1.4.1", _printerDevice);
            _printerDevice.SuppliesList[9].Unit = 7;
            // Position 9 follows the same pattern from the next vendor table, with no capacity
            // retry and its type taken from row 10.
            _printerDevice.SuppliesList[9].Type = (SupplyType)SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.5.1.10", _printerDevice);
            _printerDevice.SuppliesList[9].Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.6.1.1.3.1", _printerDevice);
            if (_printerDevice.SuppliesList[9].Level == -3)
                _printerDevice.SuppliesList[9].Level = -100;

            _printerDevice.SuppliesList[9].CalcStatusSupply(_printerDevice.SuppliesList[9].MaxCapacity, _printerDevice.SuppliesList[9].Level, false);

            // Position 10 is not read at all: it is fixed as waste toner with unit 18 and -2 for
            // capacity, level and status.
            _printerDevice.SuppliesList[10].MaxCapacity = -2;
            _printerDevice.SuppliesList[10].Unit = 18;
            _printerDevice.SuppliesList[10].Type = SupplyType.WasteToner;


            _printerDevice.SuppliesList[10].Level = -2;
            _printerDevice.SuppliesList[10].StatusRemain = -2;

            #endregion
        }

        /// <summary>
        /// Each counter is registered with Statistic.AddCounter as soon as it is filled; only the
        /// printed-media counter carries separate Mono and Color values.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter totalGeneralCounter = new Counter();
            totalGeneralCounter.Type = CounterType.PaperFeeding;
            totalGeneralCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            Statistic.AddCounter(_printerDevice, totalGeneralCounter);

            // TOTAL IMPRESSOES

            Counter imprCounterTotal = new Counter(CounterType.TotalPrintedMediaFromPrintableSurfaceToPaperMediaInDBFormat);
            imprCounterTotal.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.130.0", _printerDevice);
            imprCounterTotal.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.140.0", _printerDevice);
            // Total is the sum of the mono and colour reads; for example, 4000 and 1500 give 5500.
            imprCounterTotal.Total = imprCounterTotal.Mono + imprCounterTotal.Color;
            Statistic.AddCounter(_printerDevice, imprCounterTotal);

            imprCounterTotal = new Counter();
            imprCounterTotal.Type = CounterType.PrintTotalMiniDuplexLocalJobs;
            // The two duplex local-job counters read rows 1 and 2 of the same vendor column and
            // set only Total.
            imprCounterTotal.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.2.1.1.7.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, imprCounterTotal);

            imprCounterTotal = new Counter();
            imprCounterTotal.Type = CounterType.PrintTotalFastDuplexLocalJobs;
            imprCounterTotal.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.2.1.1.7.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, imprCounterTotal);

        }

    }
}
