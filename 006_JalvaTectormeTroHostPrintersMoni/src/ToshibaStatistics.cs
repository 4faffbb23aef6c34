/*
 * Collects Toshiba printer data over SNMP for one PrinterDevice. The static factory runs
 * LoadModelName on the device, lowercases its Model and picks a model-specific subclass, falling
 * back to ToshibaDefaultEngine2. The overrides here read counters, supplies, serial number,
 * firmware and duplex state through SnmpHelper against the protected _printerDevice, and store the
 * results on that device. Counters go through Statistic.AddCounter, and two derived counters are
 * then summed by reading CountersList back. Because of that, the steps in LoadCountersList must
 * keep their order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    /// <summary>
    /// Abstract base for the per-model Toshiba readers; a subclass inherits every SNMP reading
    /// below unless it overrides it.
    /// </summary>
    public abstract class ToshibaStatistics:Statistic
    {
        /// <summary>
        /// The model is matched in lowercase, so "E-Studio3520C" selects ToshibaStudio3520c, while
        /// a model with no case, such as "e-studio999", gets ToshibaDefaultEngine2. Model must not
        /// be null once LoadModelName returns, since ToLower is called on it directly.
        /// </summary>
        internal static ToshibaStatistics GetToshibaInstance(PrinterDevice printerDevice)
        {
            // This must run before the switch so that Model is set. Because the argument is passed
            // by ref, LoadModelName may replace the local printerDevice, and whatever it leaves
            // there is the instance handed to the subclass constructor.
            LoadModelName(ref printerDevice);
            ToshibaStatistics toshibaStat = null;
            switch (printerDevice.Model.ToLower())
            {
                case "e-studio3520c":
                    toshibaStat = new ToshibaStudio3520c(printerDevice); break;
                case "e-studio500s":
                    toshibaStat = new ToshibaeStudio500s(printerDevice); break;
                
                case "e-studio263cs":
                    toshibaStat = new Toshiba263cs(printerDevice); break;
                
                case "e-studio264cs":
                    toshibaStat = new Toshiba264cs(printerDevice); break;
                                
                // The fall-through case labels let e-studio382p and e-studio383p share the
                // Toshiba382p reader.
                case "e-studio382p":                
                case "e-studio383p":
                    toshibaStat = new Toshiba382p(printerDevice); break;
                
                case "e-studio403s":
                    toshibaStat = new Toshiba403s(printerDevice); break;
                
                case "e-studio430s":
                case "e-studio530s":
                    toshibaStat = new Toshiba430S(printerDevice); break;
                
                case "e-studio477s":
                    toshibaStat = new ToshibaeStudio477s(printerDevice); break;
                
                case "e-studio2555c":
                    toshibaStat = new ToshibaeStudio2555c(printerDevice); break;
                
                case "e-studio306lp":
                    toshibaStat = new ToshibaeStudio306lp(printerDevice); break;
                                
                case "e-studio233":
                    toshibaStat = new ToshibaeStudio233(printerDevice); break;
                
                case "e-studio256":
                    toshibaStat = new ToshibaeStudio256(printerDevice); break;
                
                case "e-studio2540c":
                    toshibaStat = new ToshibaeStudio2540c(printerDevice); break;
                
                case "e-studio856":
                    toshibaStat = new ToshibaeStudio856(printerDevice); break;
                
                case "e-studio350":
                    toshibaStat = new ToshibaeStudio350(printerDevice); break;
                
                case "e-studio6540c":
                    toshibaStat = new ToshibaeStudio6540c(printerDevice); break;
                
                case "e-studio3555c":
                    toshibaStat = new ToshibaeStudio3555c(printerDevice); break;
                
                case "e-studio2050c":
                    toshibaStat = new ToshibaeStudio2050c(printerDevice); break;
                
                case "e-studio527s":
                    toshibaStat = new ToshibaeStudio527s(printerDevice); break;
                
                case "e-studio262cp":
                    toshibaStat = new ToshibaeStudio262CP(printerDevice); break;
                
                // Three model strings fall through to the same ToshibaeStudio385s reader.
                case "e-studio385s":
                case "e-studio305cs":
                case "e-studio305cp":
                    toshibaStat = new ToshibaeStudio385s(printerDevice); break;
                
                case "e-studio2550c":
                    toshibaStat = new ToshibaeStudio2550C(printerDevice); break;

                case "e-studio6560c":
                    toshibaStat = new ToshibaeStudio6560C(printerDevice); break;
                
                case "e-studio855":
                    toshibaStat = new ToshibaeStudios855(printerDevice); break;
                case "e-studio456":
                    toshibaStat = new ToshibaeStudio456(printerDevice); break;
                case "e-studio457":
                    toshibaStat = new ToshibaeStudio457(printerDevice); break;
                case "ToshibaDefaultEngine":
                    toshibaStat = new ToshibaDefaultEngine2(printerDevice); break;
                case "e-studio3040c":
                    toshibaStat = new ToshibaeStudio3040c(printerDevice); break;
                case "e-studio857":
                    toshibaStat = new ToshibaeStudio857(printerDevice); break;
                case "e-studio6508a":
                    toshibaStat = new ToshibaeStudio6508a(printerDevice); break;
                case "e-studio287cs":
                    toshibaStat = new ToshibaeStudio287cs(printerDevice); break;
                case "e-studio408s":
                    toshibaStat = new ToshibaeStudio408S(printerDevice); break;
                // Unknown models get the default reader instead of null, so callers receive an
                // instance whenever the constructor succeeds.
                default:
                    toshibaStat = new ToshibaDefaultEngine2(printerDevice); break;
            }
            return toshibaStat;
        }
        public override void LoadCountersList()
        {
            // Only Total is set for this counter, from a single reading of OIDGeneral.
            Counter cTotal = new Counter(CounterType.TotalBWPages);
            cTotal.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, cTotal);

            Counter cCopy = new Counter(CounterType.TotalCopyAndPrint);
            // Color adds two readings (suffixes .1 and .2), while Mono (.3) and Total (.4) are
            // read directly. Total is therefore the device's own figure and is not recomputed from
            // Color plus Mono. The same suffix layout recurs in several blocks below.
            cCopy.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.207.1.1", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.207.1.2", _printerDevice);
            cCopy.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.207.1.3", _printerDevice);
            cCopy.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.207.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, cCopy);

            Counter cCopyDup = new Counter(CounterType.TotalCopiedDuplex);
            cCopyDup.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.208.1.1", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.208.1.2", _printerDevice);
            cCopyDup.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.208.1.3", _printerDevice);
            cCopyDup.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.208.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, cCopyDup);

            // Unlike the copy counters, Color here takes only suffix .1, and no .2 reading is
            // added to it.
            Counter cpages26by100 = new Counter(CounterType.PagesBetween26by100);            
            cpages26by100.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.209.1.1", _printerDevice);
            cpages26by100.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.209.1.3", _printerDevice);
            cpages26by100.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.209.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, cpages26by100);

            Counter cCopyLess25 = new Counter(CounterType.PagesLessOrEqualsThen25);
            cCopyLess25.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.210.1.1", _printerDevice);
            cCopyLess25.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.210.1.3", _printerDevice);
            cCopyLess25.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.210.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, cCopyLess25);

            //Calc sum of color and mono status for Page25:26          
            Counter cTotalPrintPages25 = new Counter(CounterType.TotalDirectPrinted);
            // This scan reads CountersList as it stands after the AddCounter calls above, so it
            // has to stay after them, or those counters would be missed. Every counter of either
            // type in the list is summed, so any duplicate entries of these types would be counted
            // more than once.
            foreach (Counter cPrint in _printerDevice.CountersList)
            {
                if (cPrint.Type == CounterType.PagesLessOrEqualsThen25 || cPrint.Type == CounterType.PagesBetween26by100)
                {
                    // Each source counter adds its Color and its Mono, each when positive.
                    if (cPrint.Color > 0)
                    {
                        cTotalPrintPages25.Color += cPrint.Color;
                    }
                    if (cPrint.Mono > 0)
                    {
                        cTotalPrintPages25.Mono += cPrint.Mono;
                    }
                    // Total is recomputed from the running sums, so it holds Mono plus Color after
                    // the last match; with sources (Color 5, Mono 40) and (Color 0, Mono 12), the
                    // result is Color 5, Mono 52 and Total 57.
                    cTotalPrintPages25.Total = cTotalPrintPages25.Mono + cTotalPrintPages25.Color;
                }
            }

            // If neither source type is in the list, the new counter keeps its initial values.
            Statistic.AddCounter(_printerDevice, cTotalPrintPages25);

            // Same layout as the copy counters: Color is built from suffixes .1 and .2 in two
            // statements, and Mono and Total come straight from .3 and .4.
            Counter cTotalPaperFeed = new Counter(CounterType.PagesBetween100and501);

            cTotalPaperFeed.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.211.1.1", _printerDevice);
            cTotalPaperFeed.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.211.1.2", _printerDevice);
            cTotalPaperFeed.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.211.1.3", _printerDevice);
            cTotalPaperFeed.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.211.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, cTotalPaperFeed);

            Counter cTotalFaxReceived = new Counter(CounterType.TotalFaxesReceived);

            cTotalFaxReceived.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.212.1.1", _printerDevice);
            cTotalFaxReceived.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.212.1.2", _printerDevice);
            cTotalFaxReceived.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.212.1.3", _printerDevice);
            cTotalFaxReceived.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.212.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, cTotalFaxReceived);

            //Calc sum of color and mono status for Page0         
            Counter cTotalPrintPages0 = new Counter(CounterType.TotalPagesPrintedFromPage0);
            // Sums TotalFaxesReceived and PagesBetween100and501, so it must stay after both
            // AddCounter calls above. With sources (Color 0, Mono 30) and (Color 10, Mono 200),
            // the result is Color 10, Mono 230 and Total 240.
            foreach (Counter cPrint in _printerDevice.CountersList)
            {
                if (cPrint.Type == CounterType.TotalFaxesReceived || cPrint.Type == CounterType.PagesBetween100and501)
                {
                    // Both sides are added as above.
                    if (cPrint.Color > 0)
                    {
                        cTotalPrintPages0.Color += cPrint.Color;
                    }
                    if (cPrint.Mono > 0)
                    {
                        cTotalPrintPages0.Mono += cPrint.Mono;
                    }
                    cTotalPrintPages0.Total = cTotalPrintPages0.Mono + cTotalPrintPages0.Color;
                }                
            }
            Statistic.AddCounter(_printerDevice, cTotalPrintPages0);

            // The colour and mono impression counters carry only Total, each from one reading.
            Counter cColorPages = new Counter(CounterType.ColorImpressions);
            cColorPages.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.217.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, cColorPages);

            Counter cMonoPages = new Counter(CounterType.MonoImpressions);            
            cMonoPages.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.218.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, cMonoPages);

            // Total adds two separate readings, so readings of 1200 and 300 give 1500; Color and
            // Mono are left unset.
            Counter cDirectPrint = new Counter(CounterType.DirectPrintPages);
            cDirectPrint.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.219.1.4", _printerDevice);
            cDirectPrint.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.220.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, cDirectPrint);

            // Same two-reading sum as the direct print counter, for example 40 plus 60 gives Total
            // 100.
            Counter cDirectPrintDuplex = new Counter(CounterType.TotalDirectPrintDuplex);
            cDirectPrintDuplex.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.223.1.4", _printerDevice);
            cDirectPrintDuplex.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.224.1.4", _printerDevice);

            Statistic.AddCounter(_printerDevice, cDirectPrintDuplex);
        }

        /// <summary>
        /// Maps a free-text colorant name to a fixed label using case-insensitive substring tests.
        /// The tests run in a fixed order and the first match wins, so a name containing both
        /// "black" and "cyan" yields Black. Spanish and Portuguese words are checked only for
        /// black, cyan and yellow. Text that matches nothing returns NoApply, and a null argument
        /// throws at ToLower.
        /// </summary>
        private string GetColorantValue(string lexColorValue)
        {
            if (lexColorValue.ToLower().IndexOf("black") > -1 || lexColorValue.ToLower().Contains("negro") || lexColorValue.ToLower().Contains("preto"))
            {
                return "Black";
            }
            if (lexColorValue.ToLower().IndexOf("cyan") > -1 || lexColorValue.ToLower().Contains("ciano"))
            {
                return "Cyan";
            }
            if (lexColorValue.ToLower().IndexOf("magenta") > -1)
            {
                return "Magenta";
            }
            if (lexColorValue.ToLower().IndexOf("yellow") > -1 || lexColorValue.ToLower().Contains("amarillo") || lexColorValue.ToLower().Contains("amarelo"))
            {
                return "Yellow";
            }
            if (lexColorValue.ToLower().IndexOf("white") > -1)
            {
                return "White";
            }
            if (lexColorValue.ToLower().IndexOf("red") > -1)
            {
                return "Red";
            }
            if (lexColorValue.ToLower().IndexOf("green") > -1)
            {
                return "Green";
            }
            if (lexColorValue.ToLower().IndexOf("blue") > -1)
            {
                return "Blue";
            }
            return "NoApply";
        }

        /// <summary>
        /// Walks the supply table with repeated GET-NEXT requests along the description column. For
        /// each row it reads the other columns using that row's index, and it builds SuppliesList
        /// again from scratch on every call. The loop relies on GetNextResponse advancing
        /// firstIndex, which is passed by ref, to the OID it returned.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // Replacing the list means supplies from an earlier call are not kept or duplicated.
            _printerDevice.SuppliesList = new List<Supply>();

            string firstIndex = ".1.3.6.1.2.1.43.11.1.1.6.1";
            while (true) //for supply in supplies
            {
                Supply supply = new Supply();
                // previousIndex is what lets the loop stop when the walk fails to advance, which
                // would otherwise repeat the same row without end.
                string previousIndex = firstIndex;
                // The walk stops once the returned OID leaves the description column or equals the
                // previous one. The Supply created for that final step is discarded without being
                // added.
                supply.Description = SnmpHelper.GetNextResponse(ref firstIndex, _printerDevice).ToString();
                //limita o a quantidade de suprimentos que deve retornar                
                if (!firstIndex.Contains("1.3.6.1.2.1.43.11.1.1.6.1") || firstIndex == previousIndex)
                    break;
                
                // The row index is the last dotted component of the returned OID, so
                // ".1.3.6.1.2.1.43.11.1.1.6.1.3" gives 3. That index then addresses the type,
                // colorant, level, capacity and unit readings of the same row, and Convert.ToInt32
                // throws if the component is not numeric.
                int indexSupply = Convert.ToInt32(firstIndex.Substring(firstIndex.LastIndexOf(".") + 1));
                supply.ClientControlID = indexSupply.ToString();
                supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.5.1." + indexSupply.ToString(), _printerDevice);
                // The colorant text comes from a different table under the same row index and is
                // normalized by GetColorantValue.
                supply.ColorantValue = GetColorantValue(SnmpHelper.GetResponse(".1.3.6.1.2.1.43.12.1.1.4.1." + indexSupply.ToString(), _printerDevice).ToString());
                supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1." + indexSupply.ToString(), _printerDevice);
                supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1." + indexSupply.ToString(), _printerDevice);
                supply.Unit = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.7.1." + indexSupply.ToString(), _printerDevice);                

                // Unit 19 is special-cased: the raw Level goes straight to StatusRemain instead of
                // going through CalcStatusSupply, and MaxCapacity is then overwritten with -2. For
                // example, Unit 19 with Level 60 ends with StatusRemain 60 and MaxCapacity -2.
                if (supply.Unit != 19)
                {
                    supply.CalcStatusSupply();                    
                }
                else
                {
                    supply.StatusRemain = supply.Level;
                }

                if (supply.Unit == 19)
                {
                    supply.MaxCapacity = -2;
                }                

                // For a model name containing "series printer", StatusRemain is forced to the raw
                // Level. This runs after the unit handling, so it overrides whatever
                // CalcStatusSupply produced.
                if (_printerDevice.Model.ToLower().IndexOf("series printer") > -1)
                {
                    supply.StatusRemain = supply.Level;
                }

                _printerDevice.SuppliesList.Add(supply);
            }
        }

        public override string GetSerialNumber()
        {
            // The first reading is replaced by a second one when the first is empty, or when the
            // lowercased model has "382p", "403s" or "263" past its first character. Either result
            // then passes through ClearSerialNumber.
            string serialRet = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.17.1", _printerDevice).ToString();
            //Pattern to get this model(new engine model) serialNumber
            if (_printerDevice.Model.ToLower().IndexOf("382p") > 0 || _printerDevice.Model.ToLower().IndexOf("403s") > 0 || serialRet.Length == 0 || _printerDevice.Model.ToLower().IndexOf("263") > 0)
            {
                serialRet = SnmpHelper.GetResponse(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.45.0", _printerDevice).ToString();
            }
            serialRet = ClearSerialNumber(serialRet);
            return serialRet;
        }

        /// <summary>
        /// Any exception from the SNMP read is swallowed, so the method returns an empty string
        /// instead of propagating the error.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            string firmVersionRet = "";
            try
            {
                firmVersionRet = SnmpHelper.GetResponse(".1.3.6.1.4.1.1129.2.3.50.1.2.4.1.8.1.1", _printerDevice).ToString();
            }
            catch 
            {            
            }   
            return firmVersionRet;                     
        }

        /// <summary>
        /// The base detection runs first, then IsDuplex is forced to true for any model name
        /// containing "282". This override can only turn duplex on, never off.
        /// </summary>
        public override void GetIsDuplex()
        {
            base.GetIsDuplex();
            if (_printerDevice.Model.ToLower().Contains("282"))
            {
                _printerDevice.IsDuplex = true;
            }
        }
        /// <summary>
        /// Clamps a negative Color to 0 and leaves other values unchanged, so -1 becomes 0 and 15
        /// stays 15. Mono and Total are not touched.
        /// </summary>
        public static void CheckNegativeValueOnColorCounter(Counter c)
        {
            c.Color = c.Color < 0 ? 0 : c.Color;
        }
    }
}
