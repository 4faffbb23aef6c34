/*
 * Builds Riso statistics. The factory reads the model through this class's own lookup, falls back
 * to the shared lookup when that yields nothing, and picks a model class by name. Counters are
 * gathered by the Counters property, which fills the device's CountersList in place and returns
 * it. Every device is reported as a copier and as colour, and as a scanner unless it is series
 * 3050.
 */
using System.Collections.Generic;

using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RisoModels;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    public abstract class RisoStatistics : Statistic, IRisoCounterProvider
    {          
        internal static RisoStatistics GetRisoInstance(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            // Called unqualified, this resolves to the static LoadModelName below, which hides the
            // base one. Statistic.LoadModelName is tried only when the result is empty.
            LoadModelName(ref printerDevice);

            if(printerDevice.Model.Length == 0)
                Statistic.LoadModelName(ref printerDevice);

            switch(printerDevice.Model.ToLower())
            {
                case "comcolor 7050r":
                    return new RisoComColor7050R(printerDevice);
                case "comcolor 7150r":
                    return new RisoComColor7150R(printerDevice);
                default:
                    return new RisoDefaultModel(printerDevice);
            }           
        } 

        /// <summary>
        /// A null or empty reply is stored as an empty string, which lets the factory test Length
        /// and call ToLower.
        /// </summary>
        public static void LoadModelName(ref JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            printerDevice.Model = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();

            if(string.IsNullOrEmpty(printerDevice.Model))
                printerDevice.Model = "";
        }

        public override string GetSerialNumber()
        {
            string serialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.24807.1.2.2.1.1.2.1.2.1", _printerDevice).ToString();

            serialNumber = ClearSerialNumber(serialNumber);

            return serialNumber;
        }

        public override void LoadCountersList()
        {
            ModelHelper modelHelper = new ModelHelper(_printerDevice.Model);
            // Reading Counters fills CountersList as a side effect and returns that list, so this
            // assignment stores the same list back.
            _printerDevice.CountersList = Counters;                            
        }           


        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;          
        }
        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
            
        }
        public override void GetIsScan()
        {
            ModelHelper modelHelper = new ModelHelper(_printerDevice.Model);
            // ModelHelper derives Series from the model name. Only series 3050 is marked as not
            // scanning.
            if (modelHelper.Series == 3050)
            {
                _printerDevice.IsScan = false;
                return;
            }

            _printerDevice.IsScan = true;
            return;
        }

        public List<Counter> Counters
        {
            get
            {
                Counter counter = new Counter(CounterType.Impressions);
                counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

                // Because of this reset, the Impressions entry always carries a zero total.
                counter.Total = 0;//Solution to identified the counter
                AddCounter(_printerDevice, counter);

                // OverA3 first gets the general total. The calls for ids 2 and 9 then find this
                // same entry and replace its Total with Mono + Color.
                counter = new Counter(CounterType.OverA3);
                counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
                AddCounter(_printerDevice, counter);

                // Each type is read as a pair. Ids 1 to 4 fill Color and ids 8 to 11 fill Mono,
                // and the second call of a pair updates the counter the first one left in the
                // list.
                GetSingleCounter(1, CounterType.CopiesA3, false, true);
                GetSingleCounter(8, CounterType.CopiesA3, true, false);

                GetSingleCounter(2, CounterType.OverA3, false, true);
                GetSingleCounter(9, CounterType.OverA3, true, false);

                GetSingleCounter(3, CounterType.NinetyFiveGrammsPaperPrinted, false, true);
                GetSingleCounter(10, CounterType.NinetyFiveGrammsPaperPrinted, true, false);

                GetSingleCounter(4, CounterType.Env, false, true);
                GetSingleCounter(11, CounterType.Env, true, false);

                return _printerDevice.CountersList;
            }
        }

        #region Protected 
        /// <summary>
        /// Finds the first counter of the given type or creates one, then fills Mono or Color from
        /// the OID ending in id and recomputes Total. For example, if id 1 gives Color 200 and id 8
        /// gives Mono 300, the second call sets Total to 500.
        /// </summary>
        private void GetSingleCounter(int id, CounterType type, bool mono, bool color)
        {
            // try find counter in existing counters list
            Counter counter = null;
            foreach(var cnt in _printerDevice.CountersList)
            {
                if(cnt.Type == type)
                {
                    counter = cnt;
                    break;
                }
            }
            // if counter not found, create a new one
            if(counter == null)
            {
                counter = new Counter(type);        
                AddCounter(_printerDevice, counter);
            }


            // get counters                
            string oidCounter = string.Format(".1.3.6.1.4.1.24807.1.2.2.3.2.1.2.{0}", id);            
            if(mono)
                counter.Mono = SnmpHelper.GetResponseInt32(oidCounter, _printerDevice);
            
            if(color)
                counter.Color = SnmpHelper.GetResponseInt32(oidCounter, _printerDevice);

            // A counter totalling zero or less is dropped. If that happens on a pair's first call,
            // the second call starts a fresh counter.
            counter.Total = counter.Mono + counter.Color;

            // remove counter from counters list when it has no value
            if(counter.Total <= 0)
                _printerDevice.CountersList.Remove(counter);
        }    
        #endregion
    }
}
