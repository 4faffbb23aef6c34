/*
 * Builds the full supply and counter lists for one Toshiba model over SNMP and assigns them
 * directly to the device, replacing SuppliesList and CountersList instead of adding through
 * Statistic. Supplies are discovered by walking description indexes from 1 until a read fails or
 * returns empty text. Later passes fill in that list by position, so supply i is queried with
 * index i + 1 in every table. Counters are parsed with int.TryParse, and only those with a
 * positive total are kept.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    public class Toshiba403s : ToshibaStatistics
    {
        public Toshiba403s(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            List<Supply> listSupply = new List<Supply>();
            // oIDDescriptionInitial comes from the base class, and the running index is appended
            // to it, starting at 1.
            string oidSupplyDescription = oIDDescriptionInitial;
            int count = 1;
            // The loop ends on the first read that throws or on the first empty description, so
            // supplies after a gap in the index sequence are never reached.
            while (true)
            {
                Supply supplyTemp = new Supply();
                try
                {
                    supplyTemp.Description = SnmpHelper.GetResponse(oidSupplyDescription + count.ToString(), _printerDevice).ToString();
                    supplyTemp.Description = supplyTemp.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                }
                catch 
                { 
                    break;
                }
                if (supplyTemp.Description.Length == 0)
                {
                    break;
                }
                    
                listSupply.Add(supplyTemp);
                count++;
            }
            string oidSupplyColorant = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            // Colorant indexes are looked up by list position plus one; a failed read or
            // conversion records 0.
            for (int i = 0; i < listSupply.Count; i++)
            {
                Supply supplyTemp = listSupply[i];
                try
                {
                    supplyTemp.ColorantIndex = Convert.ToInt32(SnmpHelper.GetResponse(oidSupplyColorant + Convert.ToString(i + 1), _printerDevice)); 
                }
                catch
                {
                    supplyTemp.ColorantIndex = 0;
                }
            }

            string oidColorantValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int i = 0; i < listSupply.Count; i++)
            {
                Supply supplyTemp = listSupply[i];
                try
                {
                    // Index 0 marks a supply with no colorant and gets 'NoApply' without a query;
                    // a failed lookup gets the same value.
                    if (supplyTemp.ColorantIndex == 0)
                    {
                        supplyTemp.ColorantValue = "NoApply";
                    }
                    else
                    {
                        supplyTemp.ColorantValue = SnmpHelper.GetResponse(oidColorantValue + supplyTemp.ColorantIndex.ToString(), _printerDevice).ToString();
                    }
                }
                catch 
                {
                    supplyTemp.ColorantValue = "NoApply";
                }
            }

            string oidSupplyMax = ".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.110.";
            string oidSupplyLevel = ".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.3.";
            string oidSupplyType = ".1.3.6.1.2.1.43.11.1.1.5.1.";

            for (int i = 0; i < listSupply.Count; i++)
            {
                Supply supplyTemp = listSupply[i];
                // Max capacity is tried first from the enterprise OID, with Unit 7, then from the
                // standard supplies table, with Unit 19. If both fail, MaxCapacity is -2.
                try
                {
                    supplyTemp.MaxCapacity = Convert.ToInt32(SnmpHelper.GetResponse(oidSupplyMax + Convert.ToString(i + 1), _printerDevice));
                    supplyTemp.Unit = 7;
                }
                catch
                {
                    try
                    {
                        supplyTemp.MaxCapacity = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.8.1." + Convert.ToString(i + 1), _printerDevice));
                        supplyTemp.Unit = 19;
                    }                  
                    catch 
                    { 
                        supplyTemp.MaxCapacity = -2;
                    }
                }
                try
                {
                    // The integer is cast straight to SupplyType; an unreadable value falls back
                    // to ImageUnit.
                    supplyTemp.Type = (SupplyType)Convert.ToInt32(SnmpHelper.GetResponse(oidSupplyType + Convert.ToString(i + 1), _printerDevice));
                }
                catch
                {
                    supplyTemp.Type = SupplyType.ImageUnit;
                }
                
                try
                {
                    // The level lookup sets Unit again and overrides what the capacity step chose:
                    // a successful enterprise read gives 19 and the standard fallback gives 7.
                    // Normalisation maps -5 to -2 and -3 to -100, and leaves -100 as it is.
                    supplyTemp.Level = Convert.ToInt32(SnmpHelper.GetResponse(oidSupplyLevel + Convert.ToString(i + 1), _printerDevice));
                    if (supplyTemp.Level < -3 && supplyTemp.Level != -100)
                    {
                        supplyTemp.Level = -2; //unknown
                    }
                    else if (supplyTemp.Level == -3)
                    {
                        supplyTemp.Level = -100;
                    }
                    supplyTemp.Unit = 19;
                }
                catch
                {
                    try
                    {
                        supplyTemp.Level = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.9.1." + Convert.ToString(i + 1), _printerDevice));
                        if (supplyTemp.Level == -3)
                        {
                            supplyTemp.Level = -100;
                        }
                        supplyTemp.Unit = 7;
                    }
                    catch 
                    {
                        // When both level reads fail, Level is -2 and Unit keeps the value from
                        // the capacity step.
                        supplyTemp.Level = -2;
                    }
                }
                // Unit 19 copies Level into StatusRemain; any other unit uses the parameterless
                // CalcStatusSupply.
                if (supplyTemp.Unit != 19)
                {
                    supplyTemp.CalcStatusSupply();
                }
                else
                {
                    supplyTemp.StatusRemain = supplyTemp.Level;
                }
            }
            // The list replaces the device's supplies entirely, including any entries added
            // earlier.
            _printerDevice.SuppliesList = listSupply;
        }

        public override void LoadCountersList()
        {
            List<Counter> listCounter = new List<Counter>();
            int temp = 0;
            Counter newCounter = new Counter(CounterType.Total);
            // Every counter block follows the same pattern: parse the response, copy it into Total
            // (and into Mono for the single-value copy counters), and list the counter only if
            // Total ends up above zero. Zero, negative and unparseable counters are therefore
            // dropped.
            if (int.TryParse(SnmpHelper.GetResponse(OIDGeneral, _printerDevice).ToString(), out temp))
            {
                newCounter.Total = temp;
            }
            if (newCounter.Total > 0)
                listCounter.Add(newCounter);
            
            //COPIER - BLACK(2) - stNumCopyBW
            newCounter = new Counter(CounterType.Media);
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.135.0", _printerDevice).ToString(), out temp))
            {
                newCounter.Total = temp;
                newCounter.Mono = newCounter.Total;
            }
            if (newCounter.Total > 0)
                listCounter.Add(newCounter);
            
            //COPIER - WHITE(1) - stNumCopyWhiteMono
            newCounter = new Counter(CounterType.CopyOnlyMono1s1);
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.21.1", _printerDevice).ToString(), out temp))
            {
                newCounter.Total = temp;
                newCounter.Mono = newCounter.Total;
            }
            if (newCounter.Total > 0)
                listCounter.Add(newCounter);

            //COPIER - WHITE(3) - stNumCopyWhiteMono
            newCounter = new Counter(CounterType.CopyOnlyMono1s2);
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.17.1", _printerDevice).ToString(), out temp))
            {
                newCounter.Total = temp;
                newCounter.Mono = newCounter.Total;
            }
            if (newCounter.Total > 0)
                listCounter.Add(newCounter);

            //COPIER
            newCounter = new Counter(CounterType.CopyOnlyMono2s1);
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.23.1", _printerDevice).ToString(), out temp))
            {
                newCounter.Total = temp;
                newCounter.Mono = newCounter.Total;
            }
            if (newCounter.Total > 0)
                listCounter.Add(newCounter);

            //Monocromatica - Digitalizacao - Folha
            newCounter = new Counter(CounterType.CopyInMono);

            // This counter sums three readings, and a reading that fails to parse is simply not
            // added. For example, 10, an unparseable value and 5 give 15.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.26.1", _printerDevice).ToString(), out temp))
            {
                newCounter.Total = temp;
            }
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.27.1", _printerDevice).ToString(), out temp))
            {
                newCounter.Total += temp;
            }
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.28.1", _printerDevice).ToString(), out temp))
            {
                newCounter.Total += temp;
            }
            if (newCounter.Total > 0)
                listCounter.Add(newCounter);

            ///Adv COPIER - Printer
            newCounter = new Counter(CounterType.Printer);
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.30.1", _printerDevice).ToString(), out temp))
            {
                newCounter.Total += temp;
            }
            if (newCounter.Total > 0)
                listCounter.Add(newCounter);

            // CountersList is replaced by this list, so a counter dropped by the positive check is
            // absent rather than recorded as zero.
            _printerDevice.CountersList = listCounter;
        }
    }
}
