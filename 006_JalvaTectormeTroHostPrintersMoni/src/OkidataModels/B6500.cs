/*
 * Adds a fuser entry to the supplies the base class loads and reads three counters over SNMP for
 * one printer model. The fuser has a fixed description, a queried capacity and level, and a status
 * derived by range checks and CalcStatusSupply. Counters go through Statistic.AddCounter without
 * any zero filtering.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    public class b6500 : OkidataStatistics
    {
        public b6500(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            // Base supplies are loaded first, and the fuser is appended after them.
            base.LoadSuppliesList();

            // CARGA FUSER
            var supple = new Supply(SupplyType.Fuser);
            //Descrição
            supple.Description = "Fuser";
            // oid para descrição
            supple.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.2";
            // Cor
            supple.ColorantValue = "black";
            // Capacidade Máxima
            supple.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.6.1.1.4.1", _printerDevice);
            // unidade de medida
            supple.Unit = 7;
            // Nível Atual
            supple.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.6.1.1.3.1", _printerDevice);
            // -3 is recast to -100 so the branch below keeps it as the status. This block has no
            // try/catch, so an exception from any read here leaves LoadSuppliesList with the base
            // supplies already loaded.
            if (supple.Level == -3)
            {
                supple.Level = -100;
            }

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
                // In range, CalcStatusSupply derives the status from capacity and level;
                // out-of-range values other than -1, -2 and -100 become 0.
                supple.CalcStatusSupply(supple.MaxCapacity, supple.Level, false);
            }

            Statistic.AddSupply(_printerDevice, supple);
        }

        public override void LoadCountersList()
        {
            // Carga total
            Counter counter = new Counter(CounterType.Engine);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Carga Scan
            counter = new Counter(CounterType.ScanningVolume);
            // Scanning reuses OIDGeneral, so it repeats the engine total in a second read and
            // copies it into Mono.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            // CARGA DOCUMENTOS CÓPIA
            counter = new Counter(CounterType.PhotoCopier);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.8.1", _printerDevice);
            // The copy counter's total is also taken as its Mono part; Color stays as constructed.
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
        }
    }
}
