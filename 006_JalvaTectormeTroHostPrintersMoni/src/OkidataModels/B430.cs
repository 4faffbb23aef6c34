/*
 * Builds the toner and drum supply entries and the counters for one printer model over SNMP. Each
 * supply is read in its own try block: its description, capacity and level are fetched, a level of
 * -3 is recast to -100, a status is derived, and the supply goes to Statistic.AddSupply. A failure
 * in one block is swallowed by its empty catch, so the toner entry can be lost while the drum is
 * still tried. Counters are delegated to C610 for the same device, and afterwards engine counters
 * keep only their total.
 */
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using SnmpJalvaTec = JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    internal class b430 : OkidataStatistics
    {
        public b430(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            try
            {
                // CARGA TONER

                var supple = new Supply();
                //Descrição
                var descriptionO = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice);
                // The description may come back as a plain string or as an SNMP octet string; the
                // latter is turned into text through hexToString. Both paths apply the same
                // character replacements, and a response of any other type leaves Description
                // unset.
                if (descriptionO is string)
                {
                    supple.Description = descriptionO.ToString();
                    supple.Description = supple.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ","ã");
                }
                else if (descriptionO is SnmpJalvaTec.SnmpV3.OctetString)
                {
                    if (descriptionO as SnmpJalvaTec.SnmpV3.OctetString != null)
                    {
                        supple.Description = hexToString(descriptionO);
                    }
                    supple.Description = supple.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                }
                // oid para descrição
                supple.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.1";
                // Cor
                supple.ColorantValue = "black";
                // Capacidade Máxima
                supple.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.110.1", _printerDevice);
                //  unidade de medida
                supple.Unit = 7;
                //Nível Atual
                supple.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.3.1", _printerDevice);
                // The -3 reading is remapped before the range test, so the branch below stores it
                // as -100 and keeps that as the status.
                if (supple.Level == -3)
                {
                    supple.Level = -100;
                }
                //Tipo do suprimento
                supple.Type = SupplyType.Toner;

                // Out of range means below zero or above capacity. The -1, -2 and -100 codes are
                // stored as-is; any other value goes through the waste check, which sets -2 or
                // 0.
                if (supple.Level > supple.MaxCapacity || supple.Level < 0)
                {
                    if (supple.Level == -1 || supple.Level == -2 || supple.Level == -100)
                    {
                        supple.StatusRemain = supple.Level;
                    }
                    else if (supple.Type == SupplyType.WasteTonerContainer || supple.Description.ToLower().IndexOf("waste") > -1)
                    {
                        supple.StatusRemain = -2;
                    }
                    else
                    {
                        supple.StatusRemain = 0;
                    }
                }
                else
                {
                    // In range, the raw level becomes the status: capacity 3000 and level 1200
                    // give StatusRemain 1200.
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
                // The drum follows the toner's pattern but uses the next description index, a
                // separate capacity and level table, and ColorantValue "NoApply".
                var supple = new Supply();
                //Descrição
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
                //  unidade de medida
                supple.Unit = 7;
                //Nível Atual
                supple.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.3.1", _printerDevice);
                if (supple.Level == -3)
                {
                    supple.Level = -100;
                }
                //Tipo do suprimento
                supple.Type = SupplyType.DrumUnit;

                // For the drum, any out-of-range value other than -1, -2 and -100 becomes 0; there
                // is no waste check here.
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
                    // In range, the drum status is computed by CalcStatusSupply from capacity and
                    // level instead of being copied from the raw level as for the toner.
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
            // Counter reading is handed to a C610 instance built on the same device, so the work
            // runs against this device.
            var c610 = new C610(_printerDevice);
            c610.LoadCountersList();

            // Runs after C610 finishes, so every Engine counter then in the list, whoever added
            // it, keeps its Total but has Mono and Color reset to 0.
            foreach (var item in _printerDevice.CountersList)
            {
                if (item.Type == CounterType.Engine)
                {
                    item.Mono = 0;
                    item.Color = 0;
                }
            }
        }
    }
}
