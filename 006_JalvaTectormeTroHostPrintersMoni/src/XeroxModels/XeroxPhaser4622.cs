/*
 * Reports one printer model as monochrome and duplex, with no fax, scanner or copier, using fixed
 * values rather than SNMP queries. The firmware version is parsed from the system description.
 * After base supply loading, toner and drum supplies get part and serial numbers from the
 * description text in rows 1 and 2 of the supply table, and drums are retyped as black drum units.
 * LoadCountersList adds nothing to the base.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxPhaser4622 : XeroxStatistics
    {
        public XeroxPhaser4622(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override string GetFirmwareVersion()
        {
            // "A; B, C" becomes "B¬C": each ", " is marked with '¬', then everything up to the
            // first ';' and the "; " are dropped. A reply without ';' makes Remove throw.
            string response = SnmpHelper.GetResponse(".1.3.6.1.2.1.1.1.0", _printerDevice).ToString().Replace(", ", "¬");
            int indexOf = response.IndexOf(';');
            return response.Remove(0, indexOf).Replace("; ", "").TrimEnd().TrimStart().Trim();
        }

        public override void LoadSuppliesList()
        {
            // Load supplies default by Printer Manipulator
            base.LoadSuppliesList();

            foreach (var item in _printerDevice.SuppliesList)
            {
                if (item.Description.ToLower().Contains("toner"))
                {
                    GetSupplyPartNumber(item, ".1.3.6.1.2.1.43.11.1.1.6.1.1");
                    // Part and serial numbers are parsed from the same description string.
                    GetSupplySerialNumber(item, ".1.3.6.1.2.1.43.11.1.1.6.1.1");
                }

                if (item.Description.ToLower().Contains("drum"))
                {
                    // A description containing both "toner" and "drum" is parsed twice, and the
                    // row 2 values win.
                    GetSupplyPartNumber(item, ".1.3.6.1.2.1.43.11.1.1.6.1.2");
                    GetSupplySerialNumber(item, ".1.3.6.1.2.1.43.11.1.1.6.1.2");
                    item.Type = SupplyType.BlackDrumUnit;
                    item.ColorantValue = "Black";
                }

            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }

        #region private functions

        private void GetSupplySerialNumber(Supply item, string oid)
        {
            try
            {
                string strSerialNumber = SnmpHelper.GetResponse(oid, _printerDevice).ToString();
                // Keeps everything after "SN " to the end, so "Toner; P/N 016-1234; SN 9" gives
                // "9". Without "SN ", IndexOf is -1, Remove throws, and the serial is set empty.
                int indexOf = strSerialNumber.IndexOf("SN ");
                string serialNumber = strSerialNumber.Remove(0, indexOf).Replace("SN ", "");

                item.SerialNumber = serialNumber;
            }
            catch
            {
                item.SerialNumber = string.Empty;
            }
            
        }

        private void GetSupplyPartNumber(Supply item, string oid)
        {
            try
            {
                string strPartNumber = SnmpHelper.GetResponse(oid, _printerDevice).ToString();
                // Keeps the text between "P/N " and the next ';'. If either is missing, Remove
                // throws and the part number is set empty.
                int indexOf = strPartNumber.IndexOf("P/N ");
                string partNumber = strPartNumber.Remove(0, indexOf).Replace("P/N ", "");
                int idx = partNumber.IndexOf(';');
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
