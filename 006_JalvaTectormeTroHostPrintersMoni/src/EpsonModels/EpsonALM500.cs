/*
 * Epson model statistics that walk the full supplies table. The serial is read from a vendor OID
 * and cleaned, and counters come from EpsonDefaultEngine plus a recent-page counter that sums
 * vendor mono and color readings. Supplies are found by reading description rows 1, 2, 3 and
 * onward until a read fails or comes back empty. Later passes then fill colorant, capacity, part
 * number, unit, type and level, matching list position x to table row x+1. That match holds only
 * if SuppliesList was empty before this call, so the passes must run after the walk and in this
 * order.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using OctetString = JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    internal class EpsonALM500 : EpsonStatistics
    {
        public EpsonALM500(PrinterDevice printer)
        {
            _printerDevice = printer;
        }

        public override string GetSerialNumber()
        {
            string serialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.1.1.1.5.1", _printerDevice).ToString();

            serialNumber = ClearSerialNumber(serialNumber);

            return serialNumber;
        }

        public override void LoadCountersList()
        {
            new EpsonDefaultEngine(_printerDevice).LoadCountersList();

            Counter counterBW = new Counter(CounterType.RecentPageCounter);
            counterBW.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.1.1.3.1.1", _printerDevice);
            counterBW.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.1.1.4.1.1", _printerDevice);

            // Total is mono plus color, for example 900 and 100 give 1000.
            counterBW.Total = counterBW.Mono + counterBW.Color;

            Statistic.AddCounter(_printerDevice, counterBW);
        }

        public override void LoadSuppliesList()
        {
            if (_printerDevice.SuppliesList == null)
            {
                _printerDevice.SuppliesList = new List<Supply>();
            }

            // The prefix for the description column; each pass appends the row number to it.
            string oidSuppDescricao = oIDDescriptionInitial;
            string oIDLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string oidCapacidadeMaxima = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string oidSupplyType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string oidUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            string oidColorantValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            string oIDColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            string oIDFormula = ".1.3.6.1.4.1.1248.1.2.2.28.1.1.5.1.";

            // Row numbers start at 1 and rise by one for each supply added.
            int counter = 1;

            // The walk ends on the first exception while reading or handling a description, or on
            // an empty description.
            while (true)
            {
                Supply supp = new Supply();

                try
                {
                    var bufferDescricao = SnmpHelper.GetResponse(oidSuppDescricao + counter.ToString(), _printerDevice);

                    // A plain string has three characters replaced: "?" and "‡" become "ç", and
                    // "Æ" becomes "ã". An OctetString is first turned into text by hexToString and
                    // then gets the same replacements.
                    if(bufferDescricao is String)
                    {
                        supp.Description = bufferDescricao.ToString();
                        supp.Description = supp.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if(bufferDescricao is OctetString)
                    {
                        if((bufferDescricao as OctetString) != null)
                        {
                            supp.Description = hexToString(bufferDescricao);
                        }
                        supp.Description = supp.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {
                    break;
                }

                if (supp.Description.Length == 0)
                {
                    break;
                }

                Statistic.AddSupply(_printerDevice, supp);
                counter += 1;
            }

            for (int x = 0; x < _printerDevice.SuppliesList.Count; x++)
            {
                Supply p = _printerDevice.SuppliesList[x];
                // ColorantIndex points into the colorant table, and ClientControlID records the
                // row's description OID without its leading dot.
                p.ColorantIndex = SnmpHelper.GetResponseInt32(oIDColorantIndex + Convert.ToString(x + 1), _printerDevice);
                p.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(x + 1);
            }

            for (int x = 0; x < _printerDevice.SuppliesList.Count; x++)
            {
                Supply p = _printerDevice.SuppliesList[x];
                // With index 0 the color is guessed from description keywords, the first match
                // winning in the order black, cyan, magenta, yellow, and "NoApply" otherwise. With
                // any other index the value comes from the colorant table, and a failed read
                // leaves ColorantValue unchanged.
                if (p.ColorantIndex == 0)
                {
                    if (p.Description.ToLower().IndexOf("black") > -1 || p.Description.ToLower().Contains("negro") || p.Description.ToLower().Contains("preto"))
                    { p.ColorantValue = "black"; }
                    else if (p.Description.ToLower().IndexOf("cyan") > -1 || p.Description.ToLower().Contains("ciano"))
                    { p.ColorantValue = "cyan"; }
                    else if (p.Description.ToLower().IndexOf("magenta") > -1)
                    { p.ColorantValue = "magenta"; }
                    else if (p.Description.ToLower().IndexOf("yellow") > -1 || p.Description.ToLower().Contains("amarillo") || p.Description.ToLower().Contains("amarelo"))
                    { p.ColorantValue = "yellow"; }
                    else
                    { p.ColorantValue = "NoApply"; }
                }
                else
                {
                    try
                    {
                        p.ColorantValue = SnmpHelper.GetResponse(oidColorantValue + p.ColorantIndex.ToString(), _printerDevice).ToString();
                    }
                    catch { }
                }
            }

            // Contadores da Impressora
            // Level ( .1.3.6.1.2.1.43.11.1.1.9.1.10 )
            // MaxCapacity( .1.3.6.1.2.1.43.11.1.1.8.1.10 )
            // SupplyType( .1.3.6.1.2.1.43.11.1.1.5.1.9 )
            // Description( .1.3.6.1.2.1.43.11.1.1.6.1.9 )
            // StatusRemain( Level/MaxCapacity*100 )
            for (int x = 0; x < _printerDevice.SuppliesList.Count; x++)
            {
                Supply p = _printerDevice.SuppliesList[x];
                p.MaxCapacity = SnmpHelper.GetResponseInt32(oidCapacidadeMaxima + Convert.ToString(x + 1), _printerDevice);
                // The part number comes from a vendor OID indexed by the same row number as the
                // other columns.
                p.PartNumber = SnmpHelper.GetResponse(oIDFormula + Convert.ToString(x + 1), _printerDevice).ToString();
                p.Unit = SnmpHelper.GetResponseInt32(oidUnit + Convert.ToString(x + 1), _printerDevice);
                // A unit reading of 19 replaces the capacity just read with -2.
                if (p.Unit == 19)
                    p.MaxCapacity = -2;
                p.Type = (SupplyType)SnmpHelper.GetResponseInt32(oidSupplyType + Convert.ToString(x + 1), _printerDevice);
                // A "maintenance cartridge" description forces Tank, whatever type the agent
                // reported.
                if (p.Description.ToLower().Contains("maintenance cartridge"))
                {
                    p.Type = SupplyType.Tank;
                }

                p.Level = SnmpHelper.GetResponseInt32(oIDLevel + Convert.ToString(x + 1), _printerDevice);
                // CalcStatusSupply runs after Level and MaxCapacity are set. The WasteToner
                // override to -2 and -3 comes after it, so those values do not feed that call.
                p.CalcStatusSupply();
                if (p.Type == SupplyType.WasteToner)
                {
                    p.MaxCapacity = -2;
                    p.Level = -3;
                }
            }

            // Part numbers are cleaned according to the description. "initial" entries are blanked
            // first, maintenance cartridges lose that phrase with no Trim, ink cartridges lose
            // their color name and the phrase, and every other entry is blanked. Example:
            // description "Black Ink Cartridge", ColorantValue "black" and part number "AB12 Black
            // Ink Cartridge" become "AB12  " after both removals, then "AB12" after Trim.
            foreach (Supply sup in _printerDevice.SuppliesList)
            {
                if(sup.Description.ToLower().Contains("initial"))
                {
                    //Limpar o numero de partnumber se o suprimento for o Initial
                    sup.PartNumber = "";
                }
                if (sup.Description.ToLower().Contains("maintenance cartridge"))
                {
                    sup.PartNumber = sup.PartNumber.ToUpper().Replace("MAINTENANCE CARTRIDGE", "");
                }
                else if(sup.Description.ToLower().Contains("ink cartridge"))
                {
                    //Verifica se a cor do toner está no PartNumber
                    if (!string.IsNullOrEmpty(sup.ColorantValue))
                        sup.PartNumber = sup.PartNumber.ToUpper().Replace(sup.ColorantValue.ToUpper(), "");
                    sup.PartNumber = sup.PartNumber.ToUpper().Replace("INK CARTRIDGE", "").Trim();
                }
                else
                {
                    sup.PartNumber = "";
                }
            }
        }
    }
}
