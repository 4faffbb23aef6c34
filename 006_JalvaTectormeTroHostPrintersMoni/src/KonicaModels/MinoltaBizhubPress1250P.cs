/*
 * Reads one printer model's page counters and supply table over SNMP and stores them on the
 * PrinterDevice given to the constructor. LoadCountersList takes four single-OID readings and
 * hands each to Statistic.AddCounter. LoadSuppliesList walks the supply description column with
 * get-next calls, then reads the sibling columns for each row index it finds. Both methods rely on
 * the constructor having set _printerDevice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    class MinoltaBizhubPress1250P : KonicaStatistics
    {
        public MinoltaBizhubPress1250P(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {

            var counterTotalPrinted = new Counter(CounterType.TotalOfPrints);
            // OIDGeneral comes from the base class and is the only counter OID here not written
            // inline.
            counterTotalPrinted.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counterTotalPrinted);

            /*** Printer ***/
            var counterPrinted = new Counter(CounterType.Printable);
            // Mono and Total are both set from one reading, so this model's printed pages are
            // recorded as all mono; the copier and paper-size counters below follow the same
            // pattern.
            counterPrinted.Mono = counterPrinted.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterPrinted);

            /*** Copier ***/
            var counterAllCopies = new Counter(CounterType.PagePrints);
            counterAllCopies.Mono = counterAllCopies.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAllCopies);

            /*** Paper Size Counters ***/
            var counterPaperSize = new Counter(CounterType.PrintedPagesColor);
            counterPaperSize.Mono = counterPaperSize.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterPaperSize);
        }

        public override void LoadSuppliesList()
        {
            // An existing list is kept, and rows found below are appended after its entries.
            if (_printerDevice.SuppliesList == null)
            {
                _printerDevice.SuppliesList = new List<Supply>();
            }

            // Only the description OID is a full starting point and is advanced by ref each pass;
            // the other strings are prefixes ending in a dot, to which a row or colorant index is
            // appended.
            string SuppliesDescriptionOID = ".1.3.6.1.2.1.43.11.1.1.6.1"; //tonerDescription
            string SuppliesColorantIndexOID = ".1.3.6.1.2.1.43.11.1.1.3.1."; //tonerColorant
            string ColorantValueOID = ".1.3.6.1.2.1.43.12.1.1.4.1."; //tonerColorantName
            string SuppliesMaxCapacityOID = ".1.3.6.1.2.1.43.11.1.1.8.1."; //tonerFullCap
            string SuppliesMinCapacityOID = ".1.3.6.1.2.1.43.11.1.1.9.1."; //tonerCurrLevel
            string SuppliesTypeOID = ".1.3.6.1.2.1.43.11.1.1.5.1."; //tonerType
            string SuppliesUnitOID = ".1.3.6.1.2.1.43.11.1.1.7.1."; //Yield

            while (true)
            {
                Supply newSupply = new Supply();
                newSupply.Description = SnmpHelper.GetNextResponse(ref SuppliesDescriptionOID, _printerDevice).ToString();

                // The loop ends only when get-next returns an OID outside the description column,
                // e.g. one starting with .1.3.6.1.2.1.43.11.1.1.7.1; the Description read on that
                // final pass is dropped with newSupply.
                if (!SuppliesDescriptionOID.Contains("1.3.6.1.2.1.43.11.1.1.6.1")) break;

                // The row index is the last arc of the returned OID, e.g. ...43.11.1.1.6.1.3 gives
                // 3.
                int index = Convert.ToInt32(SuppliesDescriptionOID.Substring(SuppliesDescriptionOID.LastIndexOf(".") + 1));
                newSupply.ClientControlID = index.ToString();

                newSupply.ColorantIndex = SnmpHelper.GetResponseInt32(SuppliesColorantIndexOID + Convert.ToString(index), _printerDevice);
                // This replaces the index set two lines above, so ClientControlID ends up as the
                // full description OID without its leading dot.
                newSupply.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(index);
                // With colorant index 0 there is no colorant row to read, so the colour is guessed
                // from English, Spanish or Portuguese words in the description; the first match in
                // order wins, and anything else becomes "NoApply".
                if (newSupply.ColorantIndex == 0)
                {
                    if (newSupply.Description.ToLower().IndexOf("black") > -1 ||
                        newSupply.Description.ToLower().Contains("negro") ||
                        newSupply.Description.ToLower().Contains("preto"))
                    {
                        newSupply.ColorantValue = "black";
                    }
                    else if (newSupply.Description.ToLower().IndexOf("cyan") > -1 ||
                             newSupply.Description.ToLower().Contains("ciano"))
                    {
                        newSupply.ColorantValue = "cyan";
                    }
                    else if (newSupply.Description.ToLower().IndexOf("magenta") > -1)
                    {
                        newSupply.ColorantValue = "magenta";
                    }
                    else if (newSupply.Description.ToLower().IndexOf("yellow") > -1 ||
                             newSupply.Description.ToLower().Contains("amarillo") ||
                             newSupply.Description.ToLower().Contains("amarelo"))
                    {
                        newSupply.ColorantValue = "yellow";
                    }
                    else
                    {
                        newSupply.ColorantValue = "NoApply";
                    }
                }
                else
                {
                    try
                    {
                        // The colorant name is looked up by the colorant index, not the row index;
                        // if the call throws, ColorantValue stays unset.
                        newSupply.ColorantValue = SnmpHelper
                            .GetResponse(ColorantValueOID + newSupply.ColorantIndex.ToString(), _printerDevice)
                            .ToString();
                    }
                    catch
                    {
                    }
                }

                newSupply.MaxCapacity = SnmpHelper.GetResponseInt32(SuppliesMaxCapacityOID + Convert.ToString(index), _printerDevice);
                newSupply.Unit = SnmpHelper.GetResponseInt32(SuppliesUnitOID + Convert.ToString(index), _printerDevice);
                // For unit code 19, MaxCapacity becomes -2 and StatusRemain later takes the raw
                // level instead of the CalcStatusSupply result.
                if (newSupply.Unit == 19)
                {
                    newSupply.MaxCapacity = -2;
                }

                newSupply.Type =
                    (SupplyType)
                    SnmpHelper.GetResponseInt32(SuppliesTypeOID + Convert.ToString(index), _printerDevice);
                newSupply.Level =
                    SnmpHelper.GetResponseInt32(SuppliesMinCapacityOID + Convert.ToString(index), _printerDevice);

                if (newSupply.Unit != 19)
                {
                    newSupply.CalcStatusSupply();
                }
                else
                {
                    newSupply.StatusRemain = newSupply.Level;
                }

                // For models whose name contains "series printer", in any case, the raw level
                // overrides whatever StatusRemain was set above.
                if (_printerDevice.Model.ToLower().IndexOf("series printer") > -1)
                {
                    newSupply.StatusRemain = newSupply.Level;
                }

                _printerDevice.SuppliesList.Add(newSupply);
            }
        }
    }
}
