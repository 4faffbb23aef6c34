/*
 * Reads a color printer's supplies and counters over SNMP into the PrinterDevice given to the
 * constructor. LoadSuppliesList walks the description column until a read throws or returns empty,
 * then fills colorant, type, capacity and level by list position plus one. It applies two extra
 * rules: developer supplies get their remaining percentage inverted, and toner cartridges
 * reporting certain capacities are reset to -2 values. LoadCountersList records three counters
 * whose totals are read from the device rather than summed.
 */
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    class ToshibaeStudio262CP : ToshibaStatistics
    {
        public ToshibaeStudio262CP(tormeTro.Host.Business.PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadSuppliesList()
        {
            int i = 1;
            while (true)
            {
                JalvaTec.tormeTro.Host.Business.Supplies.Supply s = new JalvaTec.tormeTro.Host.Business.Supplies.Supply();
                try
                {
                    // Rows start at 1. A read exception ends the walk, and so does an empty
                    // description, so only rows before the first failure become supplies.
                    var t = SnmpHelper.GetResponse(oIDDescriptionInitial + i, _printerDevice);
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

                if (s.Description.Length == 0) break;

                Statistic.AddSupply(_printerDevice, s);
                i++;
            }
            string cvc145 = @".1.3.6.1.2.1.43.11.1.1.3.1.";
            for (int i2 = 0; i2 < _printerDevice.SuppliesList.Count; i2++)
            {
                JalvaTec.tormeTro.Host.Business.Supplies.Supply s = _printerDevice.SuppliesList[i2];
                // List position plus one is used as the row number, which relies on the walk above
                // having added rows in order.
                s.ColorantIndex = SnmpHelper.GetResponseInt32(cvc145 + Convert.ToString(i2 + 1), _printerDevice);
                s.ClientControlID = oIDDescriptionInitial + Convert.ToString(i2 + 1);
            }

            string cvc146 = @".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int i3 = 0; i3 < _printerDevice.SuppliesList.Count; i3++)
            {
                JalvaTec.tormeTro.Host.Business.Supplies.Supply s = _printerDevice.SuppliesList[i3];
                // Colorant index 0 gets the fixed text NoApply, and any other index is read from
                // that row of the colorant value column.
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
                // A MaxCapacity of 0 or less falls back to the Printer-MIB max-capacity column.
                // The Unit chosen here is overwritten by the level step, which alone decides the
                // final Unit.
                s.MaxCapacity = SnmpHelper.GetResponseInt32(cvc147 + Convert.ToString(i4 + 1), _printerDevice);
                s.Unit = SupplyUnit.Percent;
                if (s.MaxCapacity <= 0)
                {
                    s.MaxCapacity = SnmpHelper.GetResponseInt32(@".1.3.6.1.2.1.43.11.1.1.8.1." + Convert.ToString(i4 + 1), _printerDevice);
                    s.Unit = SupplyUnit.Other;
                }
                s.Type = (tormeTro.Host.Business.Supplies.SupplyType) SnmpHelper.GetResponseInt32(cvc149 + Convert.ToString(i4 + 1), _printerDevice);

                s.Level = SnmpHelper.GetResponseInt32(cvc148 + Convert.ToString(i4 + 1), _printerDevice);
                // For example, -5 becomes -2 and -3 becomes -100. A level of 0 or less then falls
                // back to the Printer-MIB level column and Unit becomes Percent; a positive vendor
                // level stays with Unit Other.
                if ((s.Level < -3) && (s.Level != -100)) { s.Level = -2; }
                else if (s.Level == -3) { s.Level = -100; }
                
                s.Unit = SupplyUnit.Other;
                if (s.Level <= 0)
                {
                    s.Level = SnmpHelper.GetResponseInt32(@".1.3.6.1.2.1.43.11.1.1.9.1." + Convert.ToString(i4 + 1), _printerDevice);
                    if (s.Level == -3)
                    {
                        s.Level = -100;
                    }
                    s.Unit = SupplyUnit.Percent;
                }
                if (s.Unit != SupplyUnit.Other)
                {
                    s.CalcStatusSupply();
                    // Only on the Percent path are developer and developer-cartridge values
                    // flipped after CalcStatusSupply: a computed StatusRemain of 30 becomes 70.
                    if ((s.Type == JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.DEVELOPERCARTRIDGE)
                        || (s.Type == JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.Developer))
                    {
                        s.StatusRemain = 100 - s.StatusRemain;
                    }
                }
                else
                {
                    s.StatusRemain = s.Level;
                }

                // This check runs last, so it overrides every value computed above. A toner
                // cartridge whose MaxCapacity is one of the four listed numbers ends with Level,
                // MaxCapacity and StatusRemain all at -2 and Unit Other.
                if (s.Type == JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.TonerCartridge)
                {
                    if ((s.MaxCapacity == 1577) || (s.MaxCapacity == 6738)
                        || (s.MaxCapacity == 1277) || (s.MaxCapacity == 577))
                    {
                        s.Level = -2;
                        s.MaxCapacity = -2;
                        s.Level = -2;
                        s.StatusRemain = -2;
                        s.Unit = SupplyUnit.Other;
                    }
                }
            }
        }

        public override void LoadCountersList()
        {
            JalvaTec.tormeTro.Host.Business.Counters.Counter c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Total);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, c);

            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Printer_PagesBW);
            // Color and Mono come from their own columns, and Total is read from a third column
            // instead of being summed. Total can therefore differ from Color plus Mono.
            c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.6.1", _printerDevice, 0);
            c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.7.1", _printerDevice, 0);
            c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.8.1", _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, c);

            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Printer_TotalBW);
            // The same pattern applies with the 150 subtree at row suffix .100, where Total comes
            // from column 5.
            c.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.100", _printerDevice, 0);
            c.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.100", _printerDevice, 0);
            c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.5.100", _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, c);
        }
    }
}
