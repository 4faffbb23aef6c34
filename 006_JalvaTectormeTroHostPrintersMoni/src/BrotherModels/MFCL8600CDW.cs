/*
 * Specialises the Brother statistics collector for one printer model by reading extra values over
 * SNMP and writing them onto the PrinterDevice given to the constructor, which every method shares
 * through the inherited _printerDevice field. The firmware text is built from the base result plus
 * eight vendor OIDs, and the capability methods set fixed flags without asking the device.
 * Supplies come from a maintenance blob that is turned into bytes and handed to
 * PrivateMibInfoMaintenance. The parsed supplies then take capacities from the base supply list.
 * Counters are built by the base class first and then overwritten by type from vendor OIDs, so
 * LoadCountersList relies on the base list already existing.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    internal class MFCL8600CDW : BrotherStatistics
    {
        /// <summary>
        /// Stores the device in the inherited field that all overrides read from and write to;
        /// nothing is queried until a method is called.
        /// </summary>
        public MFCL8600CDW(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            // The base result comes first in the returned string, ahead of the eight values read
            // below.
            string bkpFirmware = base.GetFirmwareVersion();

            string fwVersion = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.7", this._printerDevice).ToString();
            // Keeps the text from the first '=' onward, turns quotes and '=' into spaces and
            // trims, so a response like 'x = "1.05"' becomes '1.05'; the same cleanup is repeated
            // for each OID below.
            fwVersion = fwVersion.Remove(0, fwVersion.IndexOf('=')).Replace('"', ' ').Replace('=', ' ').Trim();

            string fwMainVersion = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.8", this._printerDevice).ToString();
            fwMainVersion = fwMainVersion.Remove(0, fwMainVersion.IndexOf('=')).Replace('"', ' ').Replace('=', ' ').Trim();

            string fwBlockZav = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.9", this._printerDevice).ToString();
            fwBlockZav = fwBlockZav.Remove(0, fwBlockZav.IndexOf('=')).Replace('"', ' ').Replace('=', ' ').Trim();

            string fwCoLedVersion = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.10", this._printerDevice).ToString();
            fwCoLedVersion = fwCoLedVersion.Remove(0, fwCoLedVersion.IndexOf('=')).Replace('"', ' ').Replace('=', ' ').Trim();

            string fwCoLaserVersion = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.11", this._printerDevice).ToString();
            fwCoLaserVersion = fwCoLaserVersion.Remove(0, fwCoLaserVersion.IndexOf('=')).Replace('"', ' ').Replace('=', ' ').Trim();

            string fwControlPanelVersion = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.12", this._printerDevice).ToString();
            fwControlPanelVersion = fwControlPanelVersion.Remove(0, fwControlPanelVersion.IndexOf('=')).Replace('"', ' ').Replace('=', ' ').Trim();

            string fwScannerVersion = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.13", this._printerDevice).ToString();
            fwScannerVersion = fwScannerVersion.Remove(0, fwScannerVersion.IndexOf('=')).Replace('"', ' ').Replace('=', ' ').Trim();

            string fwWifiVersion = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.14", this._printerDevice).ToString();
            fwWifiVersion = fwWifiVersion.Remove(0, fwWifiVersion.IndexOf('=')).Replace('"', ' ').Replace('=', ' ').Trim();

            // Values are paired with a space and the groups are joined with '¬', giving base¬v1
            // v2¬v3 v4¬v5 v6¬v7 v8 with the base firmware as the first group.
            return bkpFirmware + "¬" + fwVersion + " " + fwMainVersion + "¬" + fwBlockZav + " " + fwCoLedVersion + "¬" + fwCoLaserVersion + " " + fwControlPanelVersion + "¬" + fwScannerVersion + " " + fwWifiVersion;
        }

        /// <summary>
        /// The capability overrides below set their flag to true unconditionally instead of reading
        /// it from the device.
        /// </summary>
        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            this._printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }

        public override void LoadSuppliesList()
        {
            string brInfoMaintenance;

            brInfoMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", this._printerDevice).ToString();

            // An empty or whitespace-only maintenance response leaves supply loading entirely to
            // the base class.
            if (brInfoMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }

            try
            {
                string[] brInfoValues = null;

                // Text that already contains ' ff' or '-ff' is taken as hex byte text; anything
                // else is treated as raw bytes and converted below.
                if (!brInfoMaintenance.ToLower().Contains(" ff") && !brInfoMaintenance.ToLower().Contains("-ff"))
                {
                    // Each character of the trimmed response becomes one byte under ISO-8859-1
                    // (code page 28591), and BitConverter renders the bytes as dash-separated hex
                    // pairs such as '01-04-20'.
                    brInfoMaintenance = BitConverter.ToString(Encoding.GetEncoding(28591).GetBytes(brInfoMaintenance.Trim()));
                    // After the bytes 01-04, 01-03 or 01-02, up to three, two or one following
                    // 0x20 (space) bytes are rewritten as 00. The longest pattern is replaced
                    // first, so '01-04-20-20-20' becomes '01-04-00-00-00' rather than only its
                    // first pair changing.
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");
                }

                brInfoValues = brInfoMaintenance.Trim().Split(new char[] { '-' });

                // A single token means the text had no dash, so it is split on spaces instead,
                // which covers responses already rendered as space-separated hex.
                if (brInfoValues.Length == 1)
                {
                    brInfoValues = brInfoMaintenance.Trim().Split(new char[] { ' ' });
                }

                List<byte> bytesMaintenance = new List<byte>();

                foreach (string info in brInfoValues)
                {
                    // Any token that is not a valid hex byte, including the empty tokens left by
                    // doubled separators, throws here and ends in the catch below.
                    bytesMaintenance.Add(byte.Parse(info, System.Globalization.NumberStyles.HexNumber));
                }

                PrivateMibInfoMaintenance mibInfoMaintenance = new PrivateMibInfoMaintenance(bytesMaintenance);
                mibInfoMaintenance.DoParser();

                // Iterates a copy so that entries can be removed from the parser's list inside the
                // loop. Descriptions containing 'ink' or 'unit' are dropped. The type checks still
                // run in order on every entry, so a description with both 'belt' and 'laser' ends
                // as Reader.
                foreach (Supply supply in new List<Supply>(mibInfoMaintenance.SuppliesList))
                {
                    if (supply.Description.ToLower().Contains("ink") || supply.Description.ToLower().Contains("unit"))
                    {
                        mibInfoMaintenance.SuppliesList.Remove(supply);
                    }

                    if (supply.Description.ToLower().Contains("belt"))
                    {
                        supply.Type = SupplyType.TransferBelt;
                    }

                    if (supply.Description.ToLower().Contains("laser"))
                    {
                        supply.Type = SupplyType.Reader;
                    }
                    if (supply.Description.ToLower().Contains("pf kit"))
                    {
                        supply.Type = SupplyType.FeedRoller;
                    }
                }

                // The base supply list is loaded onto the device only to borrow capacities from
                // it; it is replaced a few lines later.
                base.LoadSuppliesList();

                foreach (Supply supply in this._printerDevice.SuppliesList)
                {
                    if (supply.Type == SupplyType.WasteBox)
                    {
                        // The base WasteBox capacity is copied onto the parsed WasteToner entry,
                        // and a base 'Belt Unit' of type Other gives its capacity to the parsed
                        // TransferBelt. Find takes the first match, and a missing match is
                        // skipped.
                        Supply wasteSupply = mibInfoMaintenance.SuppliesList.Find(x => x.Type == SupplyType.WasteToner);
                        if (wasteSupply != null)
                        {
                            wasteSupply.MaxCapacity = supply.MaxCapacity;
                        }
                    }
                    if (supply.Description.Contains("Belt Unit") && supply.Type == SupplyType.Other)
                    {
                        Supply bkpTransferBelt = mibInfoMaintenance.SuppliesList.Find(x => x.Type == SupplyType.TransferBelt);
                        if (bkpTransferBelt != null)
                        {
                            bkpTransferBelt.MaxCapacity = supply.MaxCapacity;
                        }
                    }
                }

                // From here the device holds the parsed list, so the base entries survive only
                // through the capacities copied above.
                this._printerDevice.SuppliesList = mibInfoMaintenance.SuppliesList;

                foreach (Supply supply in this._printerDevice.SuppliesList)
                {
                    // Only the first InkCollectorUnit entry gets StatusRemain -3; break stops the
                    // search there.
                    if (supply.Type == SupplyType.InkCollectorUnit)
                    {
                        supply.StatusRemain = -3;
                        break;
                    }
                }



            }
            catch (Exception exC)
            {
                // The rethrown message carries the current brInfoMaintenance value, which may
                // already be in its hex form, followed by the inner message and stack trace text.
                throw new Exception("brInfoMaintenance = " + brInfoMaintenance + "\r\nFalha ao realizar parser do info maintenance: " + exC.Message + " Stack trace: " + exC.StackTrace);
            }

        }
        public override void LoadCountersList()
        {

            // The base class builds the counter list first; this method only rewrites counters of
            // the types it recognises and adds none of its own.
            base.LoadCountersList();

            foreach (Counter counter in this._printerDevice.CountersList)
            {
                if (counter.Type == CounterType.Print)
                {
                    // Print takes total, color and mono from the OIDs ending .1 to .3; Copy uses
                    // .4 to .6 and the scan counter .7 to .9.
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", this._printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", this._printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", this._printerDevice);
                }

                if (counter.Type == CounterType.Copy)
                {
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", this._printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5 ", this._printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.6", this._printerDevice);

                }

                if (counter.Type == CounterType.Scann)
                {
                    // The scan counter is retyped to ScannerLayout before its values are set, so
                    // later checks in this iteration see the new type.
                    counter.Type = CounterType.ScannerLayout;
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.7", this._printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.8", this._printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.9", this._printerDevice);
                }

                if (counter.Type == CounterType.PagePrinted)
                {
                    // The PagePrinted counter keeps the total the base set, while its color and
                    // mono split is cleared to 0.
                    counter.Mono = 0;
                    counter.Color = 0;
                }
            }
        }

    }
}
