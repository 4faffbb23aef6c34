/*
 * Adapts the shared Konica statistics behaviour for one model. The capability overrides set the
 * copier, fax, colour, duplex and scan flags to true without querying the device. LoadSuppliesList
 * lets the base class fill SuppliesList, then retypes entries by matching substrings of their
 * lower-cased descriptions in several languages. LoadCountersList takes the counters produced by
 * KonicaDefaultEngine, removes the Paper_Other and Paper_Iso_A3 entries, and then adds fax
 * counters and paper counters read from fixed slot indexes 14 to 22 through Statistic.AddCounter.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    internal class MinoltaBizhubC308 : KonicaStatistics
    {
        private JalvaTec.tormeTro.Host.Business.Tracer.TraceHelper _trace;
        public MinoltaBizhubC308(PrinterDevice printerDevice)
        {
            _trace = new JalvaTec.tormeTro.Host.Business.Tracer.TraceHelper("Monitoration", printerDevice.AddressName);
            this._printerDevice = printerDevice;
        }

        /// <summary>
        /// These capability overrides assert fixed values for this model instead of reading them
        /// from the device.
        /// </summary>
        public override void GetIsCopier()
        { 
            _printerDevice.IsCopier = true;
            
        }

        public override void GetIsFax()
        { 
            _printerDevice.IsFax = true;
            
        }

        public override void GetIsColor()
        { 
            _printerDevice.IsColor = true;
            
        }

        public override void GetIsDuplex()
        { 
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void LoadSuppliesList()
        {
            // The base call must run first, because the loop only retypes entries already present
            // in _printerDevice.SuppliesList; it never adds or removes any.
            base.LoadSuppliesList();

            foreach (var supply in _printerDevice.SuppliesList)
            {

                // ToLower uses the current culture and the phrases are lower-case, so matching
                // ignores letter case. Any listed phrase anywhere in the description retypes the
                // supply to Belt_Unit.
                if (supply.Description.ToLower().Contains("image transfer belt unit")
                    || supply.Description.ToLower().Contains("unidade de correia de transferência de imagem")
                    || supply.Description.ToLower().Contains("unité de courroie de transfert d'image")
                    || supply.Description.ToLower().Contains("unidad de cinta de transferencia de imagenes")
                    || supply.Description.ToLower().Contains("transportband voor afbeeldingen")
                    || supply.Description.ToLower().Contains("zespó pasa przenoszącego obraz")
                    || supply.Description.ToLower().Contains("unitat de cinturó de transferència d’imatges")
                    || supply.Description.ToLower().Contains("unità cinghia di trasferimento immagine")
                    || supply.Description.ToLower().Contains("aonad crios aistrithe íomhá"))
                {
                    supply.Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.Belt_Unit;

                }

                // This check runs after the belt check and is independent of it, so a description
                // containing phrases from both groups ends up as Drum_Roller_Unit.
                if (supply.Description.ToLower().Contains("transfer roller unit")
                    || supply.Description.ToLower().Contains("unidade de rolo de transferência")
                    || supply.Description.ToLower().Contains("unité de rouleau de transfert")
                    || supply.Description.ToLower().Contains("document feeder kit")
                    || supply.Description.ToLower().Contains("documentinvoerkit")
                    || supply.Description.ToLower().Contains("zestaw podajnika dokumentów")
                    || supply.Description.ToLower().Contains("unitat de rodet de transferència")
                    || supply.Description.ToLower().Contains("unità rullo di trasferimento")
                    || supply.Description.ToLower().Contains("aonad sorcóir aistrithe"))
                {
                    supply.Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.Drum_Roller_Unit;

                }

            }


        }
        public override void LoadCountersList()
        {
            // Fills _printerDevice.CountersList with the default engine's counters; the
            // model-specific adjustments that follow operate on that list.
            new KonicaDefaultEngine(_printerDevice).LoadCountersList();

            // The loop enumerates a copy, so removing entries from the real CountersList does not
            // disturb the enumeration.
            foreach (Counter item in new List<Counter>(_printerDevice.CountersList))
            {
                if (item.Type == CounterType.Paper_Other)
                    _printerDevice.CountersList.Remove(item);

                if (item.Type == CounterType.Paper_Iso_A3)
                    _printerDevice.CountersList.Remove(item);
            }

            Counter counter;

            // From here on, counters are read with GetResponseInt32 and handed to
            // Statistic.AddCounter rather than added to the list directly.
            counter = new Counter(CounterType.Fax_Sent);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Fax_Recived);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Paper_Iso_A3 is re-added here from slot index 14, replacing the entry removed above.
            // The paper OIDs use fixed indexes 14 to 22 rather than looking up a type code per
            // slot.
            counter = new Counter(CounterType.Paper_Iso_A3);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.14", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Paper_Iso_A4);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.15", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Paper_Jis_B4);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.16", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Paper_Jis_B5);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.17", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Paper_Statement);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.18", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PAPER_EXECUTIVE);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.19", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Paper_Folio);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.20", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Paper_Envelope);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.21", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Paper_Postcard);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.22", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
        }
    }
}
