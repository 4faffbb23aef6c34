using System.Collections.Generic;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxColorQube8900S : XeroxStatistics, IColorLevelBehavior
    {
        public XeroxColorQube8900S(PrinterDevice pd)
        {
            _printerDevice = pd;            
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in this._printerDevice.SuppliesList)
            {
                //Descrição sem o nome da cor entre (..)
                if (supply.Description.Contains("(") && supply.Description.Contains(")") && supply.Description.IndexOf("(") < supply.Description.IndexOf(")"))
                {
                    supply.Description = supply.Description.Substring(0, supply.Description.IndexOf("(")).Trim();
                }
                //Número da Parte
                if (supply.PartNumber.ToLower().Contains("unknow"))
                {
                    supply.PartNumber = string.Empty;
                }
            }
        }

        /// <summary>
        /// Mapeamento de contadores específico para impressoras Color 
        /// Utiliza-os para gerar a medição do Nível de Cor do Consumo
        /// </summary>
        public List<Counter> GetColorLevelListCounters()
        {
            List<Counter> counters = new List<Counter>();
            Counter c = new Counter();

            int monoHardCopy = 0;
            int fullColorFaceUp = 0;
            int singleColorFaceUp = 0;

            c = new Counter(CounterType.ColorFullFaceUp);
            // A4 mono hard copies are subtracted from the full-colour sheet count, e.g. 5000 -
            // 1200 = 3800.
            monoHardCopy = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.34", this._printerDevice); // TOTAL IMPRESSAS HARD COPY A4
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.80", this._printerDevice) - monoHardCopy;//Full Colour impressas folha RT
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorSingleFaceUp);
            // The variable names are swapped against what they hold: fullColorFaceUp holds the
            // one-colour count (.81) and singleColorFaceUp holds the mono count (.82).
            c.Total = fullColorFaceUp = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.81", this._printerDevice);//One Colour Impressa folha RT
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorMonoPageRT);
            c.Total = singleColorFaceUp = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.82", this._printerDevice);//Mono Impressas folha RT
            Statistic.AddCounter(this._printerDevice, c);
           
            c = new Counter(CounterType.ColorExternalColorPrinted);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.80", this._printerDevice);//Carta H/T - Impressas Full Color
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorExternalOneColorPrinted);
            // One-colour output is one-colour plus mono sheets, e.g. 300 + 700 = 1000.
            c.Total = fullColorFaceUp + singleColorFaceUp;//Carta H/T - Impressas One Color
            Statistic.AddCounter(this._printerDevice, c);

            return counters;
        }

        public override void LoadCountersList()
        {
            //Apenas para forçar que passe pela classe de base
            base.LoadCountersList();
        }
    }

}
