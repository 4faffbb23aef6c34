/*
 * Reports status for one HP large-format colour model from two XML documents fetched from the
 * device when the object is built, plus counters from the default HP model. Firmware comes from
 * the product configuration document and supply levels from the consumables document. Each
 * consumable entry is matched to an existing supply row by colour. Counters are reworked into
 * printed-area totals.
 */
using HtmlAgilityPack;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class DesignJetT530 : HPStatistics
    {
        /// <summary>
        /// Both documents are fetched once in the constructor and reused by every later call, so
        /// their data is what the device reported when this object was built.
        /// </summary>
        XmlDocument xmlDocProductConfigDyn;
        XmlDocument xmlDocConsumableConfigDyn;

        public DesignJetT530(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            // The helper is built with this device and a null second argument, and the constructor
            // makes both fetches before any other method can run.
            JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser.HPXmlHelper parser = new JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser.HPXmlHelper(_printerDevice, null);
            xmlDocProductConfigDyn = parser.GetProductConfigDyn();
            xmlDocConsumableConfigDyn = parser.GetConsumableConfigDyn();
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

        public override String GetFirmwareVersion()
        {
            var _FrimWareString = string.Empty;

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            nsmgr.AddNamespace("prdcfgdyn2", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2009/03/16");
            nsmgr.AddNamespace("prdcfgdyn", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2007/11/05");
            nsmgr.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            XmlNamespaceManager nsmgr_v = new XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            nsmgr_v.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // The first namespace manager resolves all three prefixes in this path. The second one
            // is used for the child lookups below.
            var Versions = xmlDocProductConfigDyn.SelectNodes("/prdcfgdyn2:ProductConfigDyn/prdcfgdyn:ProductInformation/dd:Version", nsmgr);

            if (Versions != null)
            {
                foreach (XmlNode xmlNodeVersion in Versions)
                {
                    // SelectSingleNode returns null if a Version node has no Revision or Date, and
                    // then reading InnerText throws NullReferenceException.
                    var revision = xmlNodeVersion.SelectSingleNode("dd:Revision", nsmgr_v).InnerText;
                    var date = xmlNodeVersion.SelectSingleNode("dd:Date", nsmgr_v).InnerText;

                    // Each Version node overwrites the result, so the last one wins. If there are
                    // no nodes, the method returns an empty string.
                    _FrimWareString = revision + "¬" + date;
                }
            }

            return _FrimWareString;
        }

        /// <summary>
        /// The base load has to run first, because this method only updates rows that already exist
        /// and never adds any.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            nsmgr.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");

            XmlNamespaceManager nsmgr_cartridge = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            nsmgr_cartridge.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            var Cartridges = xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", nsmgr);

            if (Cartridges != null)
            {
                foreach (XmlNode xmlNodeCartridge in Cartridges)
                {
                    var consumableLabelCode = xmlNodeCartridge.SelectSingleNode("dd:ConsumableLabelCode", nsmgr_cartridge).InnerText;

                    // The comparison ignores case, so a "cmyk" label in any casing is skipped.
                    if (consumableLabelCode.ToLower().Equals("cmyk") == false)
                    {

                        // A label other than k, c, m or y maps to "NoApply", which then matches
                        // any existing row whose ColorantValue is "NoApply".
                        var color = getcolorfromxml(consumableLabelCode);

                        foreach (var seu in _printerDevice.SuppliesList)
                        {
                            if (seu.ColorantValue.ToLower().Equals(color.ToLower()))
                            {
                                // Convert.ToInt32 throws FormatException if the remaining-level
                                // text is not a whole number.
                                seu.StatusRemain = Convert.ToInt32(xmlNodeCartridge.SelectSingleNode("dd:ConsumablePercentageLevelRemaining", nsmgr_cartridge).InnerText);
                                seu.PartNumber = xmlNodeCartridge.SelectSingleNode("dd:ProductNumber", nsmgr_cartridge).InnerText.Trim();
                                seu.SerialNumber = xmlNodeCartridge.SelectSingleNode("dd:SerialNumber", nsmgr_cartridge).InnerText;
                                seu.MaxCapacity = -2;
                                // The break means only the first row with a matching colour gets
                                // this consumable's data.
                                break;
                            }

                        }
                    }
                }
            }
        }

        private string getcolorfromxml(string consumableLabelCode)
        {
            switch (consumableLabelCode.ToLower())
            {
                case "k":
                    return "Black";

                case "c":
                    return "Cyan";

                case "m":
                    return "Magenta";

                case "y":
                    return "Yellow";

                default:
                    return "NoApply";
            }
        }

        public override void LoadCountersList()
        {
            HPDefaultModel defaultModel = new HPDefaultModel(_printerDevice);
            defaultModel.LoadCountersList();

            double SqFtConvert = 10.7639;
            int iConvert = 16;

            // Printed area comes from the counter typed Link_Speeds_Millions_of_bits_persec, whose
            // Total is divided by 16 to give square feet, which are then divided by 10.7639.
            // For example, 1600 gives 100 ft² and 9 m².
            foreach (Counter _Counter in _printerDevice.CountersList.ToList())
            {
                // Removal is allowed during the loop because it walks a ToList snapshot. Every
                // InformationRequests counter is removed.
                if (_Counter.Type == CounterType.InformationRequests)
                {
                    _printerDevice.CountersList.Remove(_Counter);
                }

                if (_Counter.Type == CounterType.Link_Speeds_Millions_of_bits_persec)
                {
                    Counter c = new Counter(CounterType.PrintedSquareFeetTotal);
                    decimal diPrint = decimal.Divide(_Counter.Total, iConvert);
                    // Math.Round uses banker's rounding by default. A Total of 8 gives 0.5 and
                    // rounds to 0, and a Total of 24 gives 1.5 and rounds to 2.
                    c.Total = !Decimal.Equals(diPrint, 0) ? (int)Math.Round(diPrint) : 0;
                    Statistic.AddCounter(_printerDevice, c);

                    Counter d = new Counter(CounterType.PrintedSquareMetterTotal);
                    double dbSqMeters = (double)diPrint / SqFtConvert;
                    d.Total = !Decimal.Equals((decimal)dbSqMeters, 0) ? (int)Math.Round(dbSqMeters) : 0;
                    Statistic.AddCounter(_printerDevice, d);
                }

            }
        }


    }
}
