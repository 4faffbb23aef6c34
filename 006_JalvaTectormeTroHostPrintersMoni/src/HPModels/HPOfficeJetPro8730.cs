/*
 * Builds supplies and counters for a color model on top of HPFutureSmartDefault, correcting ink
 * percentages from the product usage XML fetched in the constructor. LoadSuppliesList first lets
 * the default loader fill the device list. It then parses each ink consumable into a temporary
 * Supply and copies that percentage onto the device entry with the same type and colorant.
 * Counters come from HPFutureSmartDefault and then HPAccentCountersRule, and fax and scan are
 * reported as unsupported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Common;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using JalvaTec.Core.Net.Protocols.SNMP;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPOfficeJetPro8730 : HPStatistics
    {
        private XmlDocument xmlDoc;

        /// <summary>
        /// The usage XML is fetched once here, so constructing the object already contacts the
        /// device.
        /// </summary>
        public HPOfficeJetPro8730(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            HPXmlHelper xml = new HPXmlHelper(_printerDevice, null);
            xmlDoc = xml.GetProductUsageDyn();
        }


        #region Supported Features
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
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
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }
        #endregion

        #region Supplies
        public override void LoadSuppliesList()
        {
            new HPFutureSmartDefault(_printerDevice).LoadSuppliesList();

            // Every supply from the default loader gets MaxCapacity -2 before its percentage is
            // patched.
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                supply.MaxCapacity = -2;
            }

            // These Supply objects are never added to the device; they only carry parsed values to
            // the matching loop below.
            List<Supply> suppliesList = new List<Supply>();
            XmlNamespaceManager nsmgr1 = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr1.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            XmlNamespaceManager nsmgr2 = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            double total = 0;

            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ConsumableSubunit/pudyn:Consumable", nsmgr1))
            {
                Supply supply = new Supply();
                // Only consumables whose type text contains "ink" are parsed; all others are
                // skipped.
                if (node.SelectSingleNode("dd:ConsumableTypeEnum", nsmgr2).InnerText.Contains("ink"))
                {
                    // Description is the color plus the type, so "Cyan" and "ink" give "Cyan ink".
                    // ColorantValue then lowercases it and strips "ink", leaving "cyan".
                    supply.Description = node.SelectSingleNode("dd:MarkerColor", nsmgr2).InnerText + " " + node.SelectSingleNode("dd:ConsumableTypeEnum", nsmgr2).InnerText;
                    supply.ColorantValue = supply.Description.ToLower().Replace("ink", "").Trim();
                    // The raw percentage element is the one read, and its text must parse as an
                    // integer.
                    supply.StatusRemain = Convert.ToInt32(node.SelectSingleNode("dd:ConsumableRawPercentageLevelRemaining", nsmgr2).InnerText);
                    supply.Type = SupplyType.Ink;
                    supply.Unit = 15;
                    supply.SerialNumber = node.SelectSingleNode("dd:SupplySerialNumber", nsmgr2).InnerText;

                    if (supply.StatusRemain > 0 && supply.MaxCapacity != 0)
                    {
                        total = (supply.MaxCapacity * supply.StatusRemain) / 100;
                        supply.Level = total.GetType().IsValueType ? (int)total : supply.StatusRemain;
                    }
                    suppliesList.Add(supply);
                }
            }

            // A device entry matches when its Type is equal and its lowercased colorant equals the
            // parsed one, so an Ink entry "Cyan" takes the "cyan" percentage. Entries of other
            // types or colors keep the value set by the default loader.
            foreach (Supply supply in suppliesList)
            {
                foreach (Supply supply2 in _printerDevice.SuppliesList)
                {
                    if (supply2.Type == supply.Type && supply2.ColorantValue.ToLower().Equals(supply.ColorantValue))
                        supply2.StatusRemain = supply.StatusRemain;
                }
            }
        }
        #endregion

        #region Counters
        public override void LoadCountersList()
        {
            // The default counters are loaded first, and then HPAccentCountersRule works on the
            // same device.
            new HPFutureSmartDefault(_printerDevice).LoadCountersList();
            new HPAccentCountersRule(_printerDevice).LoadCountersList();
        }
        #endregion
    }
}
