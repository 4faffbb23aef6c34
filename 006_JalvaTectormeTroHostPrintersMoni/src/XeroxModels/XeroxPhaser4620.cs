/*
 * Reads the firmware version and supply details of one printer over SNMP, on top of the generic
 * Xerox loading. The firmware comes from the system description. After the base fills
 * SuppliesList, each toner or drum supply gets its maximum capacity and part number from fixed
 * rows of the Printer MIB supply table, and every serial number is cleared.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxPhaser4620 : XeroxStatistics
    {
        public XeroxPhaser4620(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #region Overrides

        public override string GetFirmwareVersion()
        {
            // Keeps the text after the first ';': "A; B, C" becomes "A; B¬C", then "; B¬C", then
            // "B¬C". Without a ';', IndexOf returns -1 and Remove throws.
            string response = SnmpHelper.GetResponse(".1.3.6.1.2.1.1.1.0", _printerDevice).ToString().Replace(", ", "¬");
            int indexOf = response.IndexOf(';');
            return response.Remove(0, indexOf).Replace("; ", "").TrimEnd().TrimStart().Trim();
        }
        #endregion

        #region Base Methods

        public override void LoadSuppliesList()
        {
            // Load supplies default by Printer Manipulator
            base.LoadSuppliesList();

            foreach (var item in _printerDevice.SuppliesList)
            {
                item.SerialNumber = string.Empty;

                if (item.Description.ToLower().Contains("toner"))
                {
                    // Toner reads row 1 of the supply table and drums read row 2. A description
                    // containing both words ends up with the drum values.
                    item.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.1", _printerDevice);
                    GetPartNumber(item, ".1.3.6.1.2.1.43.11.1.1.6.1.1");
                }

                if (item.Description.ToLower().Contains("drum"))
                {
                    item.ColorantValue = "Black";
                    item.Type = SupplyType.BlackDrumUnit;
                    item.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.2", _printerDevice);
                    GetPartNumber(item, ".1.3.6.1.2.1.43.11.1.1.6.1.2");
                }
            }
        }

        /// <summary>
        /// Takes the text between "P/N " and the next ';'. For "Toner; P/N 016-1234; SN 9" the
        /// result is "016-1234". If either marker is missing, the part number is left empty.
        /// </summary>
        private void GetPartNumber(Supply item, string oid)
        {
            try
            {
                string strPartNumber = SnmpHelper.GetResponse(oid, _printerDevice).ToString();
                int indexOf = strPartNumber.IndexOf("P/N ");
                // Replace strips every "P/N " left in the text, not only the leading one.
                string partNumber = strPartNumber.Remove(0, indexOf).Replace("P/N ", "");
                int idx = partNumber.IndexOf(';');
                // Cuts from the first ';' to the end. When there is no ';', idx is -1, Remove
                // throws, and the catch leaves the part number empty.
                partNumber = partNumber.Remove(idx, partNumber.Length - idx);
                item.PartNumber = partNumber;
            }
            catch
            {
                item.PartNumber = string.Empty;
            }
        }

        #endregion
    }
}
