/*
 * Describes a colour multifunction Epson model through fixed capability flags, a serial number
 * read over SNMP, and supplies and counters taken from one EpsonDefaultEngine. That engine is
 * built in the constructor and shared by both load methods. After the engine fills the supplies
 * list, each supply gets a serial number read by its position in the list, and black generic
 * supplies are tagged with that position.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Supplies.Measures;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    public class EpsonWFC20590 : EpsonStatistics
    {
        /// <summary>
        /// Created once per instance against the same PrinterDevice, so the supply load and the
        /// counter load both write into that device's lists.
        /// </summary>
        EpsonDefaultEngine df;
        public EpsonWFC20590(PrinterDevice pd)
        {
            _printerDevice = pd;
            df = new EpsonDefaultEngine(_printerDevice);
        }
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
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
            _printerDevice.IsScan = true;
        }

        public override void LoadSuppliesList()
        {
            df.LoadSuppliesList();
            // Position counter starting at 1; the n-th supply in the list is matched to row n of
            // the vendor supply table.
            int c = 1;
            foreach (Supply item in _printerDevice.SuppliesList)
            {                
                item.SerialNumber = this.GetSerialNumberSupplies(c);
                // For example, a black generic supply that is third in the list becomes
                // "<description> [K3]".
                if (item.Type == SupplyType.generic && item.ColorantValue.ToLower().Contains("black"))
                {
                    item.Description = item.Description + " [K" + c.ToString() + "]";
                }
                c++;
            }
        }

        public override void LoadCountersList()
        {
            df.LoadCountersList();
        }

        public override string GetSerialNumber()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.17.1", _printerDevice).ToString();
        }

        private string GetSerialNumberSupplies(int index)
        {
            // Returns the reply's characters in reverse order, e.g. "ABC12" becomes "21CBA"; an
            // empty reply stays empty.
            string serialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.9.1." + index.ToString(), _printerDevice).ToString();
            char[] characters = serialNumber.ToCharArray();
            serialNumber = "";
            for (int r = characters.Length - 1; r >= 0; r--)
            {
                serialNumber = serialNumber + characters[r].ToString();
            }
            return serialNumber;
        }

    }
}
