/*
 * Reads a Lexmark C950 printer's page counters over SNMP and stores them on the PrinterDevice it
 * was built with. LoadCountersList first adds a total counter and a prints counter, then polls up
 * to 199 indexed table rows. Each row's numeric size code is turned into a CounterType by
 * GetCounterTypeFromIDLexmark. Every counter goes through Statistic.AddCounter. The method then
 * rebuilds the device's CountersList so each counter type appears once, with mono, color and total
 * summed across every entry of that type.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkC950 : LexmarkStatistics
    {
        /// <summary>
        /// The device kept here is passed to every SNMP query in LoadCountersList, and its
        /// CountersList is the list that method rewrites at the end.
        /// </summary>
        public LexmarkC950(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            Counter counterTemp;

            counterTemp = new Counter(CounterType.TotalOfCopyAndPrintsB);
            // Only Total is assigned for this counter; the OIDGeneral query yields one combined
            // figure with no mono or color split.
            counterTemp.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counterTemp);

            counterTemp = new Counter(CounterType.Prints);
            counterTemp.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1.10", _printerDevice);
            counterTemp.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1.11", _printerDevice);
            // The third reading is added into Mono, not Color, so Total is the sum of all three
            // queries. For example, readings 100, 40 and 10 give Mono 110, Color 40 and Total 150.
            counterTemp.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1.13", _printerDevice);
            counterTemp.Total = counterTemp.Mono + counterTemp.Color;
            Statistic.AddCounter(_printerDevice, counterTemp);

            int x, TypeCounter;
            // Indexes 1 through 199 are all queried whether or not the device has that many rows,
            // so one pass costs at least 199 requests plus three more for each row found.
            for (x = 1; x < 200; x++)
            {
                TypeCounter = 0;
                // The response is parsed through its string form. A missing or non-numeric entry
                // fails TryParse and skips the index, so no counter is added for it.
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.2.2.1.2.1." + x.ToString(), _printerDevice).ToString(), out TypeCounter))
                {
                    // Several codes share one CounterType (9 and 13 both give Letter, 64 and 96
                    // both give SRA3), so different indexes can produce counters of the same type.
                    // The merge after this loop exists to combine them.
                    counterTemp = new Counter(GetCounterTypeFromIDLexmark(TypeCounter));

                    // Mono and color for a row come from columns 6 and 7 of the same index x used
                    // for the type code, so the three values stay aligned per row.
                    counterTemp.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.2.1.6.1." + x.ToString(), _printerDevice);
                    counterTemp.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.2.1.7.1." + x.ToString(), _printerDevice);
                    counterTemp.Total = counterTemp.Mono + counterTemp.Color;

                    Statistic.AddCounter(_printerDevice, counterTemp);
                }
            }

            // For every entry, this sums all entries of the same type, itself included, so the
            // work is quadratic in the list size. The result has one merged counter per original
            // entry, not per type. For example, two Letter counters with Mono 5 and 7 become two
            // counters that each hold Mono 12.
            var NonDuplicateCountersList = new List<Counter>();
            Counter counterTemp2;
            foreach (Counter item in _printerDevice.CountersList)
            {
                counterTemp2 = new Counter();
                foreach (Counter item2 in _printerDevice.CountersList)
                {
                    if (item.Type == item2.Type)
                    {
                        // Because item always matches itself in the inner loop, Type is always set
                        // before counterTemp2 is added.
                        counterTemp2.Type = item.Type;
                        counterTemp2.Mono += item2.Mono;
                        counterTemp2.Color += item2.Color;
                        counterTemp2.Total += item2.Total;
                    }
                }
                NonDuplicateCountersList.Add(counterTemp2);
            }

            // The device list is replaced here, so the merged values stand in for everything that
            // was there before, including the total and prints counters added at the top.
            _printerDevice.CountersList = new List<Counter>();
            foreach (Counter counter01 in NonDuplicateCountersList)
            {
                // The copies made for one type carry identical sums, so keeping only the first per
                // type loses nothing. For example, the two Mono 12 Letter counters collapse to
                // one.
                if (!_printerDevice.CountersList.Exists(e => e.Type == counter01.Type))
                {
                    _printerDevice.CountersList.Add(counter01);
                }
            }
        }

        /// <summary>
        /// Maps a size code read from the device to a CounterType. The blocks 64–70, 96–102 and
        /// 136–142 differ only in the first three types. 136–142 has no block matching 80–86 or
        /// 112–118. Codes not listed, such as 0, 71, 79, 103 or 111, fall to Others.
        /// </summary>
        private static CounterType GetCounterTypeFromIDLexmark(int lemarkPaperSizeID)
        {
            CounterType counterType;

            switch (lemarkPaperSizeID)
            {
                case 3:
                    counterType = CounterType.Envelope;
                    break;
                case 4:
                    counterType = CounterType.EnvelopeLarge;
                    break;
                case 8:
                    counterType = CounterType.Legal;
                    break;
                // Code 13 also maps to Letter, so counters from both codes are summed into one
                // Letter entry by the merge in LoadCountersList.
                case 9:
                    counterType = CounterType.Letter;
                    break;
                case 10:
                    counterType = CounterType.Executive;
                    break;
                case 11:
                    counterType = CounterType.A5LEF;
                    break;
                case 12:
                    counterType = CounterType.A5SEF;
                    break;
                case 13:
                    counterType = CounterType.Letter;
                    break;
                case 14:
                    counterType = CounterType.B5Jis;
                    break;
                case 15:
                    counterType = CounterType.A4;
                    break;
                case 16:
                    counterType = CounterType.A3;
                    break;
                case 17:
                    counterType = CounterType.APostcardArea;
                    break;
                case 18:
                    counterType = CounterType.B4;
                    break;
                case 19:
                    counterType = CounterType.B4Jis;
                    break;
                case 20:
                    counterType = CounterType.B5;
                    break;
                case 64:
                    counterType = CounterType.SRA3;
                    break;
                case 65:
                    counterType = CounterType.A4LEF;
                    break;
                case 66:
                    counterType = CounterType.A3WideFormat;
                    break;
                case 67:
                    counterType = CounterType.Folio;
                    break;
                case 68:
                    counterType = CounterType.Tabloid;
                    break;
                case 69:
                    counterType = CounterType.Statement;
                    break;
                case 70:
                    counterType = CounterType.Ledger;
                    break;
                case 72:
                    counterType = CounterType.ExecutiveR;
                    break;
                case 73:
                    counterType = CounterType.A4R;
                    break;
                case 74:
                    counterType = CounterType.B4R;
                    break;
                case 75:
                    counterType = CounterType.A5;
                    break;
                case 76:
                    counterType = CounterType.B5R;
                    break;
                case 77:
                    counterType = CounterType.A3WideFormatR;
                    break;
                case 78:
                    counterType = CounterType.EnvelopeR;
                    break;
                case 80:
                    counterType = CounterType.LetterR;
                    break;
                case 81:
                    counterType = CounterType.WorldLetter;
                    break;
                case 82:
                    counterType = CounterType.LegalR;
                    break;
                case 83:
                    counterType = CounterType.ExecutiveLEF;
                    break;
                case 84:
                    counterType = CounterType.BPostcardArea;
                    break;
                case 85:
                    counterType = CounterType.DoublePostcardArea;
                    break;
                case 86:
                    counterType = CounterType.CustomSize;
                    break;
                case 96:
                    counterType = CounterType.SRA3;
                    break;
                case 97:
                    counterType = CounterType.A4LEF;
                    break;
                case 98:
                    counterType = CounterType.A3WideFormat;
                    break;
                case 99:
                    counterType = CounterType.Folio;
                    break;
                case 100:
                    counterType = CounterType.Tabloid;
                    break;
                case 101:
                    counterType = CounterType.Statement;
                    break;
                case 102:
                    counterType = CounterType.Ledger;
                    break;
                case 104:
                    counterType = CounterType.ExecutiveR;
                    break;
                case 105:
                    counterType = CounterType.A4R;
                    break;
                case 106:
                    counterType = CounterType.B4R;
                    break;
                case 107:
                    counterType = CounterType.A5;
                    break;
                case 108:
                    counterType = CounterType.B5R;
                    break;
                case 109:
                    counterType = CounterType.A3WideFormatR;
                    break;
                case 110:
                    counterType = CounterType.EnvelopeR;
                    break;
                case 112:
                    counterType = CounterType.LetterR;
                    break;
                case 113:
                    counterType = CounterType.WorldLetter;
                    break;
                case 114:
                    counterType = CounterType.LegalR;
                    break;
                case 115:
                    counterType = CounterType.ExecutiveLEF;
                    break;
                case 116:
                    counterType = CounterType.BPostcardArea;
                    break;
                case 117:
                    counterType = CounterType.DoublePostcardArea;
                    break;
                case 118:
                    counterType = CounterType.CustomSize;
                    break;
                case 136:
                    counterType = CounterType.ExecutiveR;
                    break;
                case 137:
                    counterType = CounterType.A4R;
                    break;
                case 138:
                    counterType = CounterType.B4R;
                    break;
                case 139:
                    counterType = CounterType.A5;
                    break;
                case 140:
                    counterType = CounterType.B5R;
                    break;
                case 141:
                    counterType = CounterType.A3WideFormatR;
                    break;
                case 142:
                    counterType = CounterType.EnvelopeR;
                    break;
                // Unlisted codes all land here, so readings for any size not in the table are
                // pooled into a single Others counter after merging.
                default:
                    counterType = CounterType.Others;
                    break;
            }
            return counterType;
        }
    }
}
