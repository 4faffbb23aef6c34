/*
 * Describes one HP multifunction model: fixed capability flags, a two-part firmware string from
 * SNMP, counters from the FutureSmart and scan loaders, and a pass over the base supply list.
 * After the base load, each supply may be retyped and gets a part number taken from the last word
 * of its description.
 */
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPLaserJetMFPM527 : HPStatistics
    {
        public HPLaserJetMFPM527(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                // Both replies go through hexToString and lose their first two characters, then
                // are joined as "FirmwareRevision:<main>¬FirmwareDataCode:<data>". A failure in
                // either read returns an empty string.
                string main = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice)).ToString().Remove(0, 2);
                string data = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice)).ToString().Remove(0, 2);

                return "FirmwareRevision:" + main + "¬FirmwareDataCode:" + data;


            }
            catch
            {
                return "";
            }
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
            _printerDevice.IsFax = false;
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

        #region Load Counters List


        public override void LoadCountersList()
        {
            #region Futura + Scan
            // FutureSmart counters are loaded before scan counters, both for the same device.
            new HPFutureSmartDefault(_printerDevice).LoadCountersList();
            new HPScan(_printerDevice).LoadCountersList();
            #endregion
        }

        #endregion

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var item in _printerDevice.SuppliesList)
            {
                // Manual-feed entries are reported as image transfer kits; the description checks
                // further down run later and can retype them again as Feeder.
                if (item.Type == JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.InputManualFeed)
                {
                    item.Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.ImageTransferKit;
                }

                try
                {
                    // The part number is the text after the last space; e.g. "Toner CF287A" gives
                    // "CF287A". Up to nine characters without "none" replaces PartNumber, and with
                    // "none" leaves the base value. Longer text clears it. A description with no
                    // space gives -1 here, Substring throws, and PartNumber is cleared.
                    int startIndex = item.Description.LastIndexOf(" ");
                    int length = item.Description.Length - startIndex;
                    var parNum = item.Description.Substring(startIndex, length).Trim();

                    if (parNum.Length <= 9)
                    {
                        if (parNum.ToLower().Contains("none") == false)
                        {
                            item.PartNumber = parNum;
                        }
                    }
                    else
                    {
                        item.PartNumber = "";
                    }
                }
                catch
                {
                    item.PartNumber = "";
                }

                // Descriptions containing these Portuguese phrases are typed as Feeder, overriding
                // any type set earlier in the loop.
                if (item.Description.ToLower().Contains("kit aliment"))
                {
                    item.Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.Feeder;
                }

                if (item.Description.ToLower().Contains("limpar cilindros"))
                {
                    item.Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.Feeder;
                }

               
            }
        }
    }
}
