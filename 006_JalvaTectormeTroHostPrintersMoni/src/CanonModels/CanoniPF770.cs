/*
 * Gathers statistics for a color printer from two sources: SNMP and an HTML status page served by
 * the device. Counters come from the base class and from a general total scraped from the page. A
 * reconciliation counter is computed from the first general total found. Supplies are built here
 * in passes over the Printer MIB supply table: descriptions by index, then colorant index and
 * name, then capacity, unit, type and level. Keyword rules in several languages then reclassify
 * cartridges and waste tanks. Each pass pairs list position i with table row i + 1.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Linq;
using SnmpJalvaTec = JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    class CanoniPF770 : CanonStatistics
    {

        /// <summary>
        /// Built once in the constructor from IpAddressResolved, so the URL does not follow a later
        /// change of address.
        /// </summary>
        private string _urlDeviceStatistics;

        public CanoniPF770(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            _urlDeviceStatistics = "http://" + _printerDevice.IpAddressResolved + "/pages/_equpadm.htm";
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override string GetSerialNumber()
        {
            // There is no catch, so a failed read, or ToString on a null response, reaches the
            // caller.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.2.1.8.1.3.1.1", _printerDevice).ToString();
        }

        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.3.1.1.1.5.1", _printerDevice).ToString();
        }

        public override void LoadCountersList()
        {

            // Base counters are added first, so the loop below can find a GeneralTotal from them
            // before the one scraped here.
            base.LoadCountersList();

            // Fixed divisor for the reconciliation counter. A general total of 1000 gives 1000 /
            // 16 = 62.5, which Math.Round's default to-even rounding turns into 62.
            int CuboRegistroID = 16;

            //PAGES
            HtmlHelper hh = new HtmlHelper();

            // If the download fails, the scraped counter is skipped entirely.
            if (hh.Download(_urlDeviceStatistics, true))
            {
                Counter c = new Counter(CounterType.GeneralTotal);

                // Reads the number to the right of the last "total" on the page. If none is found,
                // the counter is still added with Total as a new Counter has it.
                if (hh.GetValueAtRigthOfLastIndex("total"))
                    c.Total = hh.ValueBuffer;

                Statistic.AddCounter(_printerDevice, c);
            }


            //FORIN COUNTERS
            foreach (Counter c in _printerDevice.CountersList.ToList())
            {

                //GENERAL TOTAL FOR PAGE COUNT

                if (c.Type == CounterType.GeneralTotal)
                {
                    // ToList() takes a snapshot, so AddCounter can grow CountersList during the
                    // loop. The return after the first GeneralTotal means at most one
                    // reconciliation counter is added.
                    Counter counter = new Counter(CounterType.ReconciliationByPageCount);

                    decimal aux = Decimal.Divide(c.Total, CuboRegistroID);
                    counter.Total = (int)Math.Round(aux);

                    Statistic.AddCounter(_printerDevice, counter);
                    return;

                }
            }

        }

        public override void LoadSuppliesList()
        {


            // The later passes pair SuppliesList[i] with table row i + 1, which lines up only when
            // the list holds just the supplies added below.
            if (_printerDevice.SuppliesList == null)
                _printerDevice.SuppliesList = new List<Supply>();

            int index = 1;

            // The loop has no fixed bound and ends only on an exception or an empty description.
            while (true)
            {
                Supply supply = new Supply();
                // Row numbers start at 1 and are appended to the inherited oIDDescriptionInitial
                // prefix.
                string strOID = oIDDescriptionInitial + index.ToString();
                try
                {
                    object Value = SnmpHelper.GetResponse(strOID, _printerDevice);

                    if (Value is string)
                    {
                        supply.Description = Value.ToString();
                        // Maps every '?' and '‡' to 'ç' and every 'Æ' to 'ã' in the text.
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");

                    }
                    else if (Value is SnmpJalvaTec.SnmpV3.OctetString)
                    {

                        if (Value as SnmpJalvaTec.SnmpV3.OctetString != null)
                        {
                            supply.Description = hexToString(Value);
                        }

                        // For a value of any other type, Description is left as a new Supply has
                        // it before the Length check below.
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }

                }
                catch
                {
                    break;
                }
                // An empty description ends the list, as does any exception in the try.
                if (supply.Description.Length == 0)
                    break;

                // The suffixes " 1" and " 2" are added only when strOID equals these exact
                // strings, which depends on the inherited prefix. The matte-black rule below later
                // rewrites these digits.
                if (strOID.Equals(".1.3.6.1.2.1.43.11.1.1.6.1.4"))
                    supply.Description = supply.Description + " 1";

                if (strOID.Equals(".1.3.6.1.2.1.43.11.1.1.6.1.5"))
                    supply.Description = supply.Description + " 2";

                Statistic.AddSupply(_printerDevice, supply);

                index++;
            }


            string strOIDColorantValue = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            // Reads the colorant index from row i + 1. ClientControlID records the description OID
            // without a leading dot.
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = _printerDevice.SuppliesList[i];
                supply.ColorantIndex = SnmpHelper.GetResponseInt32(strOIDColorantValue + Convert.ToString(i + 1), _printerDevice);
                supply.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(i + 1);
            }

            string strOIDColorantValueValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";

            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = _printerDevice.SuppliesList[i];

                // In the Printer MIB, colorant index 0 means the supply has no colorant. The color
                // is then guessed from English, Spanish or Portuguese words. Black is tested
                // first, so a description that names two colors takes the earlier match.
                if (supply.ColorantIndex == 0)
                {
                    if (supply.Description.ToLower().IndexOf("black") > -1 ||
                        supply.Description.ToLower().Contains("negro") ||
                        supply.Description.ToLower().Contains("preto"))
                        supply.ColorantValue = "black";
                    else if (supply.Description.ToLower().IndexOf("cyan") > -1 || supply.Description.ToLower().Contains("ciano"))
                        supply.ColorantValue = "cyan";
                    else if (supply.Description.ToLower().IndexOf("magenta") > -1)
                        supply.ColorantValue = "magenta";
                    else if (supply.Description.ToLower().IndexOf("yellow") > -1 ||
                        supply.Description.ToLower().Contains("amarillo") ||
                        supply.Description.ToLower().Contains("amarelo"))
                        supply.ColorantValue = "yellow";
                    else
                        supply.ColorantValue = "NoApply";

                }
                else
                {
                    try
                    {
                        // A failed read is swallowed, and ColorantValue stays as it was.
                        supply.ColorantValue = SnmpHelper.GetResponse(strOIDColorantValueValue + supply.ColorantIndex.ToString(), _printerDevice).ToString();
                    }
                    catch
                    {
                    }
                }

            }

            string strOIDMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string strOIDCurrentLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string strOIDType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string strOIDUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";

            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = _printerDevice.SuppliesList[i];
                supply.MaxCapacity = SnmpHelper.GetResponseInt32(strOIDMaxCapacity + Convert.ToString(i + 1), _printerDevice);
                supply.Unit = SnmpHelper.GetResponseInt32(strOIDUnit + Convert.ToString(i + 1), _printerDevice);

                // For unit 19, MaxCapacity is forced to -2. Below, StatusRemain takes the raw
                // level instead of the CalcStatusSupply result.
                if (supply.Unit == 19)
                    supply.MaxCapacity = -2;

                // The raw integer is cast with no range check, so an unknown number stays an
                // undefined SupplyType value.
                supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(strOIDType + Convert.ToString(i + 1), _printerDevice);
                supply.Level = SnmpHelper.GetResponseInt32(strOIDCurrentLevel + Convert.ToString(i + 1), _printerDevice);
                if (supply.Unit != 19)
                    supply.CalcStatusSupply();
                else
                    supply.StatusRemain = supply.Level;

                // For any model name containing "series printer", StatusRemain is overwritten with
                // the raw level even after CalcStatusSupply.
                if (_printerDevice.Model.ToLower().IndexOf("series printer") > -1)
                    supply.StatusRemain = supply.Level;

            }

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Classifies supplies by keywords in several languages. A cartridge becomes
                // ContinuousSupplyUnknownPercentage, and each color found sets ColorantValue with
                // MaxCapacity -2. "cartouche " matches only with its trailing space. The cyan,
                // magenta and yellow tests are separate ifs, so a later match overwrites an
                // earlier one: a description with both "black" and "yellow" ends as Yellow.
                if (supply.Description.ToLower().Contains("cartridge") ||
                    supply.Description.ToLower().Contains("cartucho") ||
                    supply.Description.ToLower().Contains("nabój") ||
                    supply.Description.ToLower().Contains("cartutx") ||
                    supply.Description.ToLower().Contains("cartouche ") ||
                    supply.Description.ToLower().Contains("cartuccia"))
                {
                    supply.Type = SupplyType.ContinuousSupplyUnknownPercentage;

                    // Matte black is tested before plain black, so "mattblack" never reaches the
                    // Black branch.
                    if (supply.Description.ToLower().Contains("mattblack") ||
                        supply.Description.ToLower().Contains("preto fosco") ||
                        supply.Description.ToLower().Contains("negro mate") ||
                        supply.Description.ToLower().Contains("matowa czerń") ||
                        supply.Description.ToLower().Contains("negre mate") ||
                        supply.Description.ToLower().Contains("matt svart") ||
                        supply.Description.ToLower().Contains("matsort") ||
                        supply.Description.ToLower().Contains("noir mat") ||
                        supply.Description.ToLower().Contains("nero opaco"))
                    {
                        supply.ColorantValue = "MatteBlack";
                        supply.MaxCapacity = -2;

                        // Replace changes every '1' or '2' in the description, not only the suffix
                        // added earlier. "Matte Black 1" becomes "Matte Black [K1]".
                        if (supply.Description.ToLower().Contains("1"))
                            supply.Description = supply.Description.Replace("1", "[K1]");

                        if (supply.Description.ToLower().Contains("2"))
                            supply.Description = supply.Description.Replace("2", "[K2]");

                    }
                    else if (supply.Description.ToLower().Contains("black") ||
                        supply.Description.ToLower().Contains("preto") |
                        supply.Description.ToLower().Contains("negro") ||
                        supply.Description.ToLower().Contains("czarny") ||
                        supply.Description.ToLower().Contains("negre") ||
                        supply.Description.ToLower().Contains("svart") ||
                        supply.Description.ToLower().Contains("sort") ||
                        supply.Description.ToLower().Contains("noir") ||
                        supply.Description.ToLower().Contains("nero"))
                    {
                        supply.ColorantValue = "Black";
                        supply.MaxCapacity = -2;
                    }

                    if (supply.Description.ToLower().Contains("cyan") ||
                        supply.Description.ToLower().Contains("ciano") ||
                        supply.Description.ToLower().Contains("cyjan") ||
                        supply.Description.ToLower().Contains("cian"))
                    {
                        supply.ColorantValue = "Cyan";
                        supply.MaxCapacity = -2;
                    }

                    if (supply.Description.ToLower().Contains("magenta"))
                    {
                        supply.ColorantValue = "Magenta";
                        supply.MaxCapacity = -2;
                    }

                    if (supply.Description.ToLower().Contains("yellow") ||
                        supply.Description.ToLower().Contains("amarelo") ||
                        supply.Description.ToLower().Contains("amarillo") ||
                        supply.Description.ToLower().Contains("żółty") ||
                        supply.Description.ToLower().Contains("groc") ||
                        supply.Description.ToLower().Contains("gul") ||
                        supply.Description.ToLower().Contains("jaune") ||
                        supply.Description.ToLower().Contains("giallo"))
                    {
                        supply.ColorantValue = "Yellow";
                        supply.MaxCapacity = -2;
                    }
                }

                else if (supply.Description.ToLower().Contains("waste") ||
                    supply.Description.ToLower().Contains("desperdício") ||
                    supply.Description.ToLower().Contains("marnotrawstwo") ||
                    supply.Description.ToLower().Contains("malbaratament") ||
                    supply.Description.ToLower().Contains("avfall") ||
                    supply.Description.ToLower().Contains("spild") ||
                    supply.Description.ToLower().Contains("déchets") ||
                    supply.Description.ToLower().Contains("sciupare"))
                {
                    // Only descriptions that are not cartridges reach this test, and a match marks
                    // the supply as the waste ink receptacle with no colorant.
                    supply.Type = SupplyType.ReceptacleWasteInk;
                    supply.ColorantValue = "NoApply";
                    supply.MaxCapacity = -2;
                }
            }

        }
    }
}
