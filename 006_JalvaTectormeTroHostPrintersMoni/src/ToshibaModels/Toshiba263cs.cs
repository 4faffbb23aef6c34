/*
 * Reads one printer's supplies and page counters over SNMP and records them on the PrinterDevice
 * given to the constructor, through Statistic.AddSupply and Statistic.AddCounter. LoadSuppliesList
 * first walks the description column row by row until a read throws or returns an empty
 * description. It then makes three passes over _printerDevice.SuppliesList to fill in colorant,
 * type, capacity and level, and each pass uses the list position plus one as the SNMP row number.
 * The description walk therefore has to run first, and the list order has to match the row order.
 * LoadCountersList reads fixed columns and derives the two-pages-per-sheet counters by subtracting
 * and doubling.
 */
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    public class Toshiba263cs : ToshibaStatistics
    {
        /// <summary>
        /// Every SNMP read in this class goes to this device, and every supply and counter is
        /// attached to it.
        /// </summary>
        public Toshiba263cs(tormeTro.Host.Business.PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadSuppliesList()
        {
            // Rows are queried from 1 upward. The value of i is appended to the inherited
            // description column prefix.
            int i = 1;
            while (true)
            {
                JalvaTec.tormeTro.Host.Business.Supplies.Supply s = new JalvaTec.tormeTro.Host.Business.Supplies.Supply();
                // Any exception from the read or from hexToString ends the walk. If row 1 already
                // fails, no supply is added.
                try
                {
                    var t = SnmpHelper.GetResponse(oIDDescriptionInitial + i, _printerDevice);
                    // A plain string reply is used as it is, and an OctetString reply is converted
                    // by hexToString. Both paths then map '?' and '‡' to 'ç' and 'Æ' to 'ã'.
                    if (t is string)
                    {
                        s.Description = t.ToString();
                        s.Description = s.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else
                    {
                        if (t is JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
                        {
                            var a = t as JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString;
                            if (a != null)
                            {
                                s.Description = hexToString(t);
                            }
                            s.Description = s.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                        }
                    }
                }
                catch
                {
                    break;
                }

                // An empty description ends the table, and that row is not added.
                if (s.Description.Length == 0) break;

                // Supplies are added in order of i. The passes below rely on this when they treat
                // list position 0 as row 1, position 1 as row 2, and so on.
                Statistic.AddSupply(_printerDevice, s);
                i++;
            }
            string cvc145 = @".1.3.6.1.2.1.43.11.1.1.3.1.";
            for (int i2 = 0; i2 < _printerDevice.SuppliesList.Count; i2++)
            {
                JalvaTec.tormeTro.Host.Business.Supplies.Supply s = _printerDevice.SuppliesList[i2];
                // The colorant index comes from the Printer-MIB supplies colorant-index column.
                // ClientControlID stores the description OID of the same row, so position 0 gets
                // the prefix followed by "1".
                s.ColorantIndex = SnmpHelper.GetResponseInt32(cvc145 + Convert.ToString(i2 + 1), _printerDevice);
                s.ClientControlID = oIDDescriptionInitial + Convert.ToString(i2 + 1);
            }

            string cvc146 = @".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int i3 = 0; i3 < _printerDevice.SuppliesList.Count; i3++)
            {
                JalvaTec.tormeTro.Host.Business.Supplies.Supply s = _printerDevice.SuppliesList[i3];
                // An index of 0 is not looked up and gets the fixed text NoApply. Any other index
                // selects a row of the colorant value column: index 3, for example, reads
                // ".1.3.6.1.2.1.43.12.1.1.4.1.3".
                if (s.ColorantIndex == 0)
                {
                    s.ColorantValue = "NoApply";
                }
                else
                {
                    s.ColorantValue = SnmpHelper.GetResponse(cvc146 + s.ColorantIndex, _printerDevice).ToString();
                }
            }

            string cvc147 = @".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.100.";
            string cvc148 = @".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.3.";
            string cvc149 = @".1.3.6.1.2.1.43.11.1.1.5.1.";
            for (int i4 = 0; i4 < _printerDevice.SuppliesList.Count; i4++)
            {
                JalvaTec.tormeTro.Host.Business.Supplies.Supply s = _printerDevice.SuppliesList[i4];
                // MaxCapacity is read first from the vendor column. A result of 0 or less falls
                // back to the Printer-MIB max-capacity column. The Unit set in this step is always
                // overwritten at the level step below, so only the level path decides the final
                // Unit.
                s.MaxCapacity = SnmpHelper.GetResponseInt32(cvc147 + Convert.ToString(i4 + 1), _printerDevice);
                s.Unit = SupplyUnit.Percent;
                if (s.MaxCapacity <= 0)
                {
                    s.MaxCapacity = SnmpHelper.GetResponseInt32(@".1.3.6.1.2.1.43.11.1.1.8.1." + Convert.ToString(i4 + 1), _printerDevice);
                    s.Unit = SupplyUnit.Other;
                }
                // The raw integer from the supply type column is cast straight to SupplyType, so
                // the enum values must match the numbers the device returns.
                s.Type = (tormeTro.Host.Business.Supplies.SupplyType) SnmpHelper.GetResponseInt32(cvc149 + Convert.ToString(i4 + 1), _printerDevice);

                s.Level = SnmpHelper.GetResponseInt32(cvc148 + Convert.ToString(i4 + 1), _printerDevice);
                // The vendor level is normalised before use. For example, -5 becomes -2, -3
                // becomes -100, and -100, -2, -1 and 0 pass through unchanged.
                if ((s.Level < -3) && (s.Level != -100)) { s.Level = -2; }
                else if (s.Level == -3) { s.Level = -100; }
                
                s.Unit = SupplyUnit.Other;
                // A positive vendor level is kept with Unit Other. A level of 0 or less, including
                // the -2 and -100 produced above, is replaced by the Printer-MIB level column,
                // where -3 again becomes -100, and Unit switches to Percent.
                if (s.Level <= 0)
                {
                    s.Level = SnmpHelper.GetResponseInt32(@".1.3.6.1.2.1.43.11.1.1.9.1." + Convert.ToString(i4 + 1), _printerDevice);
                    if (s.Level == -3)
                    {
                        s.Level = -100;
                    }
                    s.Unit = SupplyUnit.Percent;
                }
                // Only the Percent path gets its status from CalcStatusSupply. On the Other path
                // StatusRemain copies the raw level; a vendor reading of 40, for example, gives a
                // StatusRemain of 40.
                if (s.Unit != SupplyUnit.Other)
                {
                    s.CalcStatusSupply();
                }
                else
                {
                    s.StatusRemain = s.Level;
                }
            }
        }

        public override void LoadCountersList()
        {
            // The overall total comes from the inherited OIDGeneral column. Most reads in this
            // method pass a trailing 0 argument, but the last two do not.
            JalvaTec.tormeTro.Host.Business.Counters.Counter c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Total);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, c);

            //Printer TBs
            JalvaTec.tormeTro.Host.Business.Counters.Counter printerTotal = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Printer_TotalBW);
            // printerTotal is kept in a local only so that the next block can subtract from it.
            // Its own Total is Mono plus Color.
            printerTotal.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.100", _printerDevice, 0);
            printerTotal.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.100", _printerDevice, 0);
            printerTotal.Total = printerTotal.Mono + printerTotal.Color;
            
            //Printer TBs 2x2
            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Printer_Total2PagesSheetBW);
            c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.7.100", _printerDevice, 0);
            c.Color += SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.100", _printerDevice, 0);
            // The two-pages-per-sheet figure is the total minus the sum of two sub-columns,
            // doubled. For example, a color total of 1000 with sub-columns of 300 and 100 gives
            // (1000 - 400) * 2 = 1200. Mono follows the same rule with columns 9 and 10.
            c.Color = (printerTotal.Color - c.Color) * 2;
            c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.9.100", _printerDevice, 0);
            c.Mono += SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.100", _printerDevice, 0);
            c.Mono = (printerTotal.Mono - c.Mono) * 2;
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            //Copier TBs
            JalvaTec.tormeTro.Host.Business.Counters.Counter copierTotal = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Copier_TotalBW);
            // The copier counters use the same columns as the printer block, but with row suffix
            // .3 instead of .100.
            copierTotal.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.3", _printerDevice, 0);
            copierTotal.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.3", _printerDevice, 0);
            copierTotal.Total = copierTotal.Mono + copierTotal.Color;
            Statistic.AddCounter(_printerDevice, copierTotal);

            //Copier TBs 2x2
            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Copier_Total2PagesSheetBW);
            c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.7.3", _printerDevice, 0);
            c.Color += SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.3", _printerDevice, 0);
            // The copier two-pages-per-sheet counters use the same subtract-and-double rule
            // against copierTotal, which has to be filled first.
            c.Color = (copierTotal.Color - c.Color) * 2;
            c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.9.3", _printerDevice, 0);
            c.Mono += SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.3", _printerDevice, 0);
            c.Mono = (copierTotal.Mono - c.Mono) * 2;
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            //Counters
            //Printer PBs
            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Printer_PagesBW);
            c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.6.1", _printerDevice, 0);
            c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.7.1", _printerDevice, 0);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            // This block reads the same two columns as the Printer_PagesBW block above, so both
            // counters carry equal Color, Mono and Total.
            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Printer_TotalBW);
            c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.6.1", _printerDevice, 0);
            c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.7.1", _printerDevice, 0);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            //Printer PBs 2x2
            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Printer_Page2SheetBW);
            // The two-pages-per-sheet and page-sides counters below each take Color and Mono from
            // separate columns, and Total is always their sum.
            c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.14.1", _printerDevice, 0);
            c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.16.1", _printerDevice, 0);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            //Printer Sides
            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Printer_PagesPageSidesBW);
            c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.15.1", _printerDevice, 0);
            c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.17.1", _printerDevice, 0);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            //Printer TBs Sides
            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Printer_PageSidesTotalBW);
            c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.18.1", _printerDevice, 0);
            c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.20.1", _printerDevice, 0);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            //Copier TBs Sides
            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Copier_PageSidesTotalBW);
            c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.19.1", _printerDevice, 0);
            c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.21.1", _printerDevice, 0);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            //Digital Sends
            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Scanner_DigitalSent);
            // Digital sends and the report counters below have only a Total and leave Color and
            // Mono unset.
            c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.22.1", _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, c);

            //Efaturamentos
            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Printer_ReportPrintsPdfGenerated);
            c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.23.1", _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, c);

            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Printer_ReportPrints);
            c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.24.1", _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, c);

            // A second Printer_ReportPrints counter is added here, read from a different column
            // and without the trailing 0 argument.
            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Printer_ReportPrints);
            c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.4.2.1.3.10.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Copier_ReportPrints);
            c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.4.2.1.3.20.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
        }
    }
}
