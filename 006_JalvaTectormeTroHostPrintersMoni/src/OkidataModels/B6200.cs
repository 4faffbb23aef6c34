/*
 * Builds fuser and toner entries for one printer model from SNMP reads and leaves counters to the
 * base class. Each supply is read in its own try block: the description at its supply index, then
 * the capacity, then the level. A -3 level is recast to -100 before a range test picks the status.
 * Either supply can be dropped by its empty catch without affecting the other.
 */
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using SnmpJalvaTec = JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    internal class b6200 : OkidataStatistics
    {
        public b6200(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            // CARGA FUSER
            try
            {
                // The fuser uses supply index 12 for its description and capacity, and its level
                // comes from a separate OID.
                var supple = new Supply(SupplyType.Fuser);
              
                //Descrição
                var nameO = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.12", _printerDevice);
                // String responses are used as-is and octet strings go through hexToString, with
                // the same character replacements on both paths. Any other type leaves Description
                // unset.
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
                // oid para descrição
                supple.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.12";
                // Cor
                supple.ColorantValue = "NoApply";
                // Capacidade Máxima
                supple.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.12", _printerDevice);
                // unidade de medida
                supple.Unit = 7;
                // Nível Atual
                supple.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.4.1", _printerDevice);
                if (supple.Level == -3)
                {
                    supple.Level = -100;
                }

                // && binds before ||, so only levels above capacity, or negative levels other than
                // -100, count as out of range. Those, including -1 and -2, become 0.
                if (supple.Level > supple.MaxCapacity || supple.Level < 0 && supple.Level != -100)
                {
                    supple.StatusRemain = 0;
                }
                else
                {
                    // -100 and in-range levels are copied as-is: capacity 100000 and level 40000
                    // give 40000.
                    supple.StatusRemain = supple.Level;
                }

                Statistic.AddSupply(_printerDevice, supple);
            }
            catch
            {
            }

            // CARGA TONER
            try
            {
                // The toner uses supply index 25 and the TonerCartridge type.
                var supple = new Supply(SupplyType.TonerCartridge);
                // Descrição
                var descO = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.25", _printerDevice);
                if (descO is string)
                {
                    supple.Description = descO.ToString();
                    supple.Description = supple.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                }
                else if (descO is SnmpJalvaTec.SnmpV3.OctetString)
                {
                    if (descO as SnmpJalvaTec.SnmpV3.OctetString != null)
                    {
                        supple.Description = hexToString(descO);
                    }
                    supple.Description = supple.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                }

                // oid para descrição
                supple.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.25";
                // Cor
                supple.ColorantValue = "black";
                // Capacidade Máxima
                supple.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.25", _printerDevice);
                // unidade de medida
                supple.Unit = 7;
                // Nível Atual
                supple.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.3.1", _printerDevice);
                if (supple.Level == -3)
                {
                    supple.Level = -100;
                }

                // Here -1, -2 and -100 are all kept, so the two supplies report a -1 reading
                // differently: the toner keeps -1 while the fuser gets 0.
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
                    // The in-range toner status is the raw level, not a CalcStatusSupply result.
                    supple.StatusRemain = supple.Level;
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
