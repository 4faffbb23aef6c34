/*
 * Builds the toner and drum entries for one printer model from SNMP reads and leaves counters to
 * the base class. Each supply gets its type from the Supply constructor, plus a description read
 * from the device, a capacity and a level. A -3 level becomes -100 before the range test. Toner
 * and drum then map the level to a status by different rules. Each is added through
 * Statistic.AddSupply inside its own try block, so one failed read does not stop the other.
 */
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using SnmpJalvaTec = JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    internal class b4600 : OkidataStatistics
    {
        public b4600(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            // CARGA TONER
            try
            {
                var supple = new Supply(SupplyType.Toner);
                //Descrição 
                var nameO = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice);
                // String responses are used directly and octet strings go through hexToString;
                // both then get the same character replacements. Any other response type leaves
                // Description unset.
                if (nameO is string)
                {
                    supple.Description = nameO.ToString();
                    supple.Description = supple.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                }
                else if (nameO is SnmpJalvaTec.SnmpV3.OctetString)
                {
                    if (nameO as SnmpJalvaTec.SnmpV3.OctetString != null)
                    {
                        supple.Description = hexToString(nameO);
                    }
                    supple.Description = supple.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                }
							
                //oid para descrição
                supple.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.1";
                // Cor
                supple.ColorantValue = "black";
                // Capacidade Máxima
                supple.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.110.1", _printerDevice);
                // unidade de medida
                supple.Unit = 7;
                // Nível Atual
                supple.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.3.1", _printerDevice);
                // Remapping first means both range tests below treat -3 exactly like -100.
                if (supple.Level == -3)
                {
                    supple.Level = -100;
                }

                // Any out-of-range toner level other than the -100 set above becomes
                // StatusRemain 0.
                if (supple.Level > supple.MaxCapacity || supple.Level < 0 && supple.Level != -100)
                {
                    supple.StatusRemain = 0;
                }
                else
                {
                    // In range, the raw level is copied: capacity 2500 and level 900 give 900. A
                    // level of -100 also lands here, because the negative test excludes it.
                    supple.StatusRemain = supple.Level;
                }

                Statistic.AddSupply(_printerDevice, supple);
            }
            catch
            {
            }

            // CARGA DRUM
            try
            {
                // The drum reads the second description index and a separate capacity and level
                // table, and it uses ColorantValue "NoApply".
                var supple = new Supply(SupplyType.DrumUnit);
                // Descrição
                var drumDescO = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice);
                if (drumDescO is string)
                {
                    supple.Description = drumDescO.ToString();
                    supple.Description = supple.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                }
                else if (drumDescO is SnmpJalvaTec.SnmpV3.OctetString)
                {
                    if (drumDescO as SnmpJalvaTec.SnmpV3.OctetString != null)
                    {
                        supple.Description = hexToString(drumDescO);
                    }
                    supple.Description = supple.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                }
							
                // oid para descrição
                supple.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.2";
                // Cor
                supple.ColorantValue = "NoApply";
                // Capacidade Máxima
                supple.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.4.1", _printerDevice);
                // unidade de medida
                supple.Unit = 7;
                // Nível Atual
                supple.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.3.1", _printerDevice);
                if (supple.Level == -3)
                {
                    supple.Level = -100;
                }

                // Unlike the toner, the drum keeps -1 and -2 as its status: level -2 gives
                // StatusRemain -2 here but 0 in the toner block.
                if (supple.Level > supple.MaxCapacity || supple.Level < 0)
                {
                    if (supple.Level == -1 || supple.Level == -2 || supple.Level == -100)
                    {
                        supple.StatusRemain = supple.Level;
                    }
                    else
                    {
                        supple.StatusRemain = 0;
                    }
                }
                else
                {
                    // In-range drum levels go through CalcStatusSupply with the capacity and level
                    // instead of being copied.
                    supple.CalcStatusSupply(supple.MaxCapacity, supple.Level, false);
                }

                Statistic.AddSupply(_printerDevice, supple);
            }
            catch
            {
            }
        }

        public override void LoadCountersList()
        {
            // Counters come entirely from the base implementation.
            base.LoadCountersList();
        }
    }
}
