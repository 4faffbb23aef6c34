/*
 * Builds toner and drum entries and an engine counter for one printer model over SNMP.
 * Descriptions are fixed text rather than read from the device, while capacity and level are
 * queried. Each supply sits in its own try block with an empty catch, so a failed read drops only
 * that supply. The single counter copies the general total into Mono.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    internal class b4350 : OkidataStatistics
    {
        public b4350(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            // CARGA TONER
            try
            {
                var supple = new Supply();
                // Descrição
                supple.Description = " Toner Cartridge OKI DATA CORP";
                // oid para descrição
                supple.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.1";
                // Cor
                supple.ColorantValue = "black";
                // Capacidade Máxima
                supple.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.1", _printerDevice);
                // unidade de medida
                supple.Unit = 7;
                // Nível Atual
                supple.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.3.1", _printerDevice);
                // -3 becomes -100, and that code is kept as the status, as for the drum.
                if (supple.Level == -3)
                {
                    supple.Level = -100;
                }
                // Tipo do suprimento
                supple.Type = SupplyType.Toner;

                // && binds tighter than ||, so the test reads "above capacity, or negative and not
                // -100". A level of -100 therefore reaches the else and is copied as the status,
                // while -1 and -2 count as out of range here, unlike in the drum block.
                if (supple.Level > supple.MaxCapacity || supple.Level < 0 && supple.Level != -100)
                {
                    if (supple.Type == SupplyType.WasteTonerContainer || supple.Description.ToLower().IndexOf("waste") > -1)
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
                // The drum reads level and capacity from a separate table. In range,
                // CalcStatusSupply derives its status instead of the raw level being copied.
                var supple = new Supply();
                // Descrição
                supple.Description = " Image Drum Unit OKI DATA CORP";
                // oid para descrição
                supple.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.2";
                // Cor
                supple.ColorantValue = "black";
                //Capacidade Máxima
                supple.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.4.1", _printerDevice);
                // unidade de medida
                supple.Unit = 7;
                // Nível Atual
                supple.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.3.1", _printerDevice);
                if (supple.Level == -3)
                {
                    supple.Level = -100;
                }
                // Tipo do suprimento
                supple.Type = SupplyType.DrumUnit;

                // -1, -2 and -100 pass through unchanged; other out-of-range values, such as level
                // 5000 with capacity 4000, give 0.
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
            Counter counter = new Counter(CounterType.Engine);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            // Only Mono is filled from the total; Color stays as the Counter constructor leaves
            // it.
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
        }
    }
}
