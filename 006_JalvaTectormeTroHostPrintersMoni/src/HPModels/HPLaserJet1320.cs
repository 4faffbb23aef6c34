/*
 * Collects page counters and one black toner supply for one printer model, combining SNMP queries
 * with reading the printer's embedded supplies-status web page. The constructor fixes that page's
 * URL from the device's resolved IP address, so the address must be resolved before construction.
 * LoadSuppliesList builds one Supply from the page's part number and serial text plus an SNMP
 * description, and registers it on the device. It then walks every supply in the device list to
 * read capacity and level over SNMP, scale percent readings and compute the remaining status.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPLaserJet1320 : HPStatistics
    {
        #region Constructor

        /// <summary>
        /// Built once per instance in the constructor, so a later change to the device's IP address
        /// is not seen by this object.
        /// </summary>
        private string _urlSupplySettings;
        
        public HPLaserJet1320(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
            this._urlSupplySettings = "http://" + printerDevice.IpAddressResolved + "/hp/device/info_suppliesStatus.html";
        }
        #endregion

        #region HPStatistics Implamentations

        #region LoadCountersList
        public override void LoadCountersList()
        {
            // Total pages come from the general OID of the base class. Mono pages come from a
            // model-specific OID and are written to both Total and Mono of the black-and-white
            // counter.
            Counter total = new Counter(CounterType.TotalPagesPrinted);
            total.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);
            Statistic.AddCounter(_printerDevice, total);
            Counter monoCounter = new Counter(CounterType.BlackWhite);
            monoCounter.Total = monoCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.5.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, monoCounter);
        }
        #endregion

        #region LoadSuppliesList

        public override void LoadSuppliesList()
        {
            var httpInspector = new HttpInspector(this._urlSupplySettings);

            var cartridgeSupplyPage = httpInspector.RequestHTML();

            // The part number is the text between the "Order HP Part:" label and the next closing
            // font tag; adding 15 skips the 14-character label plus one following character. If
            // the label is absent the part number stays empty.
            var start = cartridgeSupplyPage.IndexOf("Order HP Part:");
            var cartridgePN = string.Empty;
            if (start >= 0)
            {
                start += 15;
                var end = cartridgeSupplyPage.IndexOf("</font>", start);
                cartridgePN = cartridgeSupplyPage.Substring(start, end - start);
            }

            var supply = new Supply();

            supply.PartNumber = cartridgePN;

            // The label search ignores case, and the serial is taken as exactly 9 characters at a
            // fixed offset of 156 from where the label starts, so it depends on the page's exact
            // markup.
            if (cartridgeSupplyPage.ToLower().Contains("serial number:"))
            {
                start = cartridgeSupplyPage.ToLower().IndexOf("serial number:") + 156;
                var seri = cartridgeSupplyPage.Substring(start, 9);
                supply.SerialNumber = seri;
            }
            else
            {
                supply.SerialNumber = String.Empty;
            }

            var outStOid = this.oIDDescriptionInitial;
            var keyVal = 1;
            // Any SNMP failure while reading the description is swallowed, leaving the description
            // at its default.
            try
            {
                var outTypeCartridge = SnmpHelper.GetResponse(outStOid + keyVal.ToString(), this._printerDevice);
                if (outTypeCartridge is string)
                {
                    supply.Description = outTypeCartridge.ToString();
                    supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                }
                else 
                    if (outTypeCartridge is JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
                {
                    if ((outTypeCartridge as JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString) != null)
                        supply.Description = this.hexToString(outTypeCartridge);
                    supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                }
            }
            catch { }
            // The supply is registered before its colour, type and unit are set; those later
            // assignments still reach the registered object because it is the same reference.
            Statistic.AddSupply(_printerDevice, supply);
            supply.ColorantValue = "Black";
            supply.Type = SupplyType.OriginalLaserCartridge;
            supply.Unit = 13;

            string sizeOID = ".1.3.6.1.2.1.43.11.1.1.8.1.";      //MaxCapacity
            string levelOID = ".1.3.6.1.2.1.43.11.1.1.9.1.";       //level
            // Each supply is read from the SNMP row equal to its list position plus one, so the
            // first supply in the device list uses row 1.
            for (int index = 0; index < _printerDevice.SuppliesList.Count; index++)
            {
                supply = _printerDevice.SuppliesList[index];
                supply.MaxCapacity = SnmpHelper.GetResponseInt32(sizeOID + Convert.ToString(index + 1), _printerDevice);

                // Only unit 13 values above zero are scaled by 2.5; for example a raw capacity of
                // 40 becomes 100.
                if (supply.Unit == 13 && supply.MaxCapacity > 0)
                {
                    double maxCapacity = Convert.ToDouble(supply.MaxCapacity) * 2.5;
                    supply.MaxCapacity = Convert.ToInt32(maxCapacity);
                }

                supply.Level = SnmpHelper.GetResponseInt32(levelOID + Convert.ToString(index + 1), _printerDevice);

                if (supply.Unit == 13 && supply.Level > 0)
                {
                    double level = Convert.ToDouble(supply.Level) * 2.5;
                    supply.Level = Convert.ToInt32(level);
                }
                // Status is computed from the scaled values first, and MaxCapacity is set to -2
                // only afterwards, so swapping these two lines would change the computed status.
                supply.CalcStatusSupply();
                supply.MaxCapacity = -2;
            }
        }
        #endregion


        #endregion
    }
}
