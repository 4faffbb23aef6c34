/*
 * Reports fixed capability flags, firmware text and counters for one HP multifunction model, and
 * merges photoconductor data from the device's consumable XML into the SNMP supply list. The XML
 * document is fetched once in the constructor and reused by LoadSuppliesList. That method first
 * runs the base SNMP supply load, then swaps SNMP photoconductor entries for XML-based ones.
 * Counters come entirely from HPDefaultModel.
 */
using System;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System.Xml;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPLaserJetMFPM227fdw : HPStatistics
    {
        /// <summary>
        /// Filled by the constructor; LoadSuppliesList reads it without a null check.
        /// </summary>
        XmlDocument xmlDocConsumableConfigDyn = null;

        public HPLaserJetMFPM227fdw(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            HPXmlHelper hpXmlHelper = new HPXmlHelper(_printerDevice, null);

            xmlDocConsumableConfigDyn = hpXmlHelper.GetConsumableConfigDyn();
        }

        #region Get Is Copier

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        #endregion

        #region Get Is Fax

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        #endregion

        #region Get Is Color

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        #endregion

        #region Get Is Duplex

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        #endregion

        #region Get Is Scan

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        #endregion

        #region Get Firmware Version

        public override string GetFirmwareVersion()
        {
            try
            {                                
               // The raw reply goes through hexToString and loses its first two characters; any
               // failure returns an empty string.
               return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString()).Remove(0, 2);                
            }
            catch
            {
                return string.Empty;
            }

        }

        #endregion

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // Both managers share the document's name table but each maps one prefix:
            // ConsumableInfo elements are selected with ccdyn and their children with dd, so each
            // query must use the matching manager.
            XmlNamespaceManager nsmgrCCD = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            nsmgrCCD.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");

            XmlNamespaceManager nsmgrDD = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            nsmgrDD.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            var snmpSupplies = _printerDevice.SuppliesList.ToList();

            foreach (XmlNode xn in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", nsmgrCCD))
            {
                XmlNode typeNode = xn.SelectSingleNode("dd:ConsumableTypeEnum", nsmgrDD);
                // Toner entries are skipped; an entry without a type element is treated like any
                // other non-toner entry and becomes a photoconductor.
                if (typeNode != null && typeNode.InnerText.ToLower().Contains("toner"))
                    continue;

                // Removes at most one SNMP-reported photoconductor per XML entry, so it can be
                // replaced by the XML-based one. The snapshot lets the live list be modified while
                // iterating.
                foreach (var supply in snmpSupplies)
                {
                    if (supply.Description.ToLower().Contains("photoconductor"))
                    {
                        _printerDevice.SuppliesList.Remove(supply);
                        snmpSupplies.Remove(supply);
                        break;
                    }

                }

                // MaxCapacity is set to -2 and the XML percentage is copied into both StatusRemain
                // and Level. A missing level, product or serial element, or a non-numeric level,
                // throws out of the method.
                JalvaTec.tormeTro.Host.Business.Supplies.Supply supply1 = new JalvaTec.tormeTro.Host.Business.Supplies.Supply(JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.PhotoConductor);

                supply1.Description = "Photoconductor";
                supply1.MaxCapacity = -2;
                supply1.ColorantValue = "Black";

                supply1.StatusRemain = Convert.ToInt32(xn.SelectSingleNode("dd:ConsumablePercentageLevelRemaining", nsmgrDD).InnerText);
                supply1.Level = supply1.StatusRemain;

                supply1.PartNumber = xn.SelectSingleNode("dd:ProductNumber", nsmgrDD).InnerText;
                supply1.SerialNumber = xn.SelectSingleNode("dd:SerialNumber", nsmgrDD).InnerText;

                Statistic.AddSupply(_printerDevice, supply1);

            }
        }


        public override void LoadCountersList()
        {
            // Counters are delegated wholly to HPDefaultModel for the same device.
            HPDefaultModel hPDefaultModel = new HPDefaultModel(_printerDevice);
            hPDefaultModel.LoadCountersList();
        }


    }
}
