/*
 * Brother MFC8512DN reports fixed capabilities (copier, fax, duplex, scan, not color) and builds a
 * firmware string from four OIDs. Its supplies come from the maintenance blob: combined toner/ink,
 * laser-unit and fuser-unit entries are removed, and StatusRemain is copied into Level for
 * recognised parts. Descriptions are matched by keywords in several languages, so translated names
 * get the same handling. Counters come from the base loader, with the first Impressions counter's
 * Mono/Color cleared.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    internal class MFC8512DN : BrotherStatistics
    {
        TraceHelper _trace;

        public MFC8512DN(PrinterDevice printerDevice)
        {
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Capabilities are fixed for this model instead of being read from the device.
        /// </summary>
        public override void GetIsCopier() { _printerDevice.IsCopier = true; }
        public override void GetIsFax() { _printerDevice.IsFax = true; }
        public override void GetIsColor() { _printerDevice.IsColor = false; }
        public override void GetIsDuplex() { _printerDevice.IsDuplex = true; }
        public override void GetIsScan() { _printerDevice.IsScan = true; }

        public override string GetFirmwareVersion()
        {
            try
            {
                // Each board version comes from its own OID through hexToString. The text after
                // '=' is kept, skipping '=' and the one character after it, then quotes become
                // spaces and are trimmed, so 'ver="A1"' gives "A1". With no '=', IndexOf gives -1
                // and only the first character is dropped.
                string mainBoardFirmwareVersion = (hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.5", _printerDevice)));
                mainBoardFirmwareVersion = mainBoardFirmwareVersion.Substring(mainBoardFirmwareVersion.IndexOf('=') + 2).Replace('"', ' ').Trim();
                string controlBoardFirmwareVersion = (hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.6", _printerDevice)));
                controlBoardFirmwareVersion = controlBoardFirmwareVersion.Substring(controlBoardFirmwareVersion.IndexOf('=') + 2).Replace('"', ' ').Trim();
                string firmwareVersionFaxPcb = (hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.7", _printerDevice)));
                firmwareVersionFaxPcb = firmwareVersionFaxPcb.Substring(firmwareVersionFaxPcb.IndexOf('=') + 2).Replace('"', ' ').Trim();
                string firmwareVersionPcb = (hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.8", _printerDevice)));
                firmwareVersionPcb = firmwareVersionPcb.Substring(firmwareVersionPcb.IndexOf('=') + 2).Replace('"', ' ').Trim();
                // The result is "main control¬fax pcb"; any exception while reading or cutting
                // returns an empty string instead.
                return mainBoardFirmwareVersion + " " + controlBoardFirmwareVersion + "¬" + firmwareVersionFaxPcb + " " + firmwareVersionPcb;
            }
            catch
            {
                return string.Empty;
            }
        }

        public override void LoadSuppliesList()
        {
            // Same parsing as the other Brother models: a blank reply goes to the base loader, and
            // raw text is converted to hex, with the marker bytes rewritten, before the tokens are
            // parsed.
            string brInfoMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();
            if (brInfoMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }

            try
            {
                string[] levelsInHexa = null;
                if (!brInfoMaintenance.ToLower().Contains(" ff") && !brInfoMaintenance.ToLower().Contains("-ff"))
                {
                    brInfoMaintenance = BitConverter.ToString(System.Text.Encoding.GetEncoding(28591).GetBytes(brInfoMaintenance.Trim()));
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");
                }
                levelsInHexa = brInfoMaintenance.Trim().Split('-');
                if (levelsInHexa.Length == 1)
                {
                    levelsInHexa = brInfoMaintenance.Trim().Split(' ');
                }
                List<byte> bytesInfoMaintenance = new List<byte>();
                foreach (string level in levelsInHexa)
                {
                    bytesInfoMaintenance.Add(Byte.Parse(level, NumberStyles.HexNumber));
                }

                PrivateMibInfoMaintenance privateMibInfoMaintenance = new PrivateMibInfoMaintenance(bytesInfoMaintenance);

                privateMibInfoMaintenance.DoParser();

                _printerDevice.SuppliesList = privateMibInfoMaintenance.SuppliesList;
            }
            catch (Exception ex)
            {
                throw new Exception("brInfoMaintenance = " + brInfoMaintenance + "\r\nFalha ao realizar parser do info maintenance: " + ex.Message + " Stack trace: " + ex.StackTrace);
            }

            // Iterates a ToList copy so entries can be removed. A removed entry is still checked
            // by the later ifs, but those only change the detached object.
            foreach (Supply item in _printerDevice.SuppliesList.ToList())
            {
                // Combined toner/ink, laser unit and fuser unit entries are removed.
                if (item.Description.ToLower().Contains("toner/ink") || item.Description.ToLower().Contains("laser unit") || item.Description.ToLower().Contains("fuser unit"))
                {
                    _printerDevice.SuppliesList.Remove(item);
                }
                // Drum, toner and fuser entries, matched by translated keywords too, take
                // StatusRemain as their Level.
                if (item.Description.ToLower().Contains("drum") || item.Description.ToLower().Contains("tambor") || item.Description.ToLower().Contains("trommel") || item.Description.ToLower().Contains("bęben") || item.Description.ToLower().Contains("tamburo") || item.Description.ToLower().Contains("tambouriner") || item.Description.ToLower().Contains("druma"))
                {
                    item.Level = item.StatusRemain;
                }
                if (item.Description.ToLower().Contains("toner") || item.Description.ToLower().Contains("virador") || item.Description.ToLower().Contains("tòner"))
                {
                    item.Level = item.StatusRemain;
                }
                if (item.Description.ToLower().Contains("fuser") || item.Description.ToLower().Contains("fusor") || item.Description.ToLower().Contains("utrwalacz") || item.Description.ToLower().Contains("fusore"))
                {
                    item.Level = item.StatusRemain;
                }
                // Laser entries also become LaserDevice, and entries containing "pf kit mp" or "pf
                // kit 1", in either word order, become TransferBelt; all of them take StatusRemain
                // as Level.
                if (item.Description.ToLower().Contains("laser") || item.Description.ToLower().Contains("laser") || item.Description.ToLower().Contains("láser") || item.Description.ToLower().Contains("léasair"))
                {
                    item.Type = SupplyType.LaserDevice;
                    item.Level = item.StatusRemain;
                }
                if (item.Description.ToLower().Contains("pf kit mp") || item.Description.ToLower().Contains("kit pf mp"))
                {
                    item.Type = SupplyType.TransferBelt;
                    item.Level = item.StatusRemain;
                }
                if (item.Description.ToLower().Contains("pf kit 1") || item.Description.ToLower().Contains("kit pf 1"))
                {
                    item.Type = SupplyType.TransferBelt;
                    item.Level = item.StatusRemain;
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // Only the first Impressions counter has its split cleared; return leaves the method
            // right after it.
            foreach (Counter item in _printerDevice.CountersList.ToList())
            {
                if (item.Type == CounterType.Impressions)
                {
                    item.Mono = 0;
                    item.Color = 0;
                    return;
                }
            }
        }
    }
}
