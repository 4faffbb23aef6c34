/*
 * Customises this model's statistics on top of the base class. It sets fixed capability flags,
 * trims a firmware string from the system description, blanks unknown serials and zeroes document
 * splits. After the base has loaded the supplies, each supply type or colour is mapped to a
 * hardcoded row index, and SetMaxCapacity reads that row's unit and capacity over SNMP.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxColor570 : XeroxStatistics
    {
        public XeroxColor570(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                // This reads sysDescr and keeps the text from the first "system" (any case)
                // onward, with commas turned into "¬". If "system" is absent, IndexOf gives -1,
                // Remove throws, and the catch returns "".
                string s = SnmpHelper.GetResponse(".1.3.6.1.2.1.1.1.0", _printerDevice).ToString();
                int index = s.ToLower().IndexOf("system");
                return s.Remove(0, index).Replace(",", "¬");
            }
            catch
            {
                return "";
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.SerialNumber.ToLower().Contains("unknown"))
                {
                    supply.SerialNumber = "";
                }

                // The row numbers are constants, independent of the supply's position in
                // SuppliesList: yellow, magenta and cyan toner read rows 2, 3 and 4, and the types
                // below read their own fixed rows.
                if (supply.Type == SupplyType.TonerCartridge && supply.ColorantValue.ToLower() == "yellow")
                {
                    supply.MaxCapacity = SetMaxCapacity(2);
                }

                if (supply.Type == SupplyType.TonerCartridge && supply.ColorantValue.ToLower() == "magenta")
                {
                    supply.MaxCapacity = SetMaxCapacity(3);
                }

                if (supply.Type == SupplyType.TonerCartridge && supply.ColorantValue.ToLower() == "cyan")
                {
                    supply.MaxCapacity = SetMaxCapacity(4);
                }

                if (supply.Type == SupplyType.EndsOfWebRollCartridge)
                {
                    supply.MaxCapacity = SetMaxCapacity(5);
                }

                // Image units are matched by colour words in the description and receive both a
                // capacity and a capitalised colorant.
                if (supply.Type == SupplyType.ImageUnit && supply.Description.ToLower().Contains("black"))
                {
                    supply.MaxCapacity = SetMaxCapacity(6);
                    supply.ColorantValue = "Black";
                }

                if (supply.Type == SupplyType.ImageUnit && supply.Description.ToLower().Contains("yellow"))
                {
                    supply.MaxCapacity = SetMaxCapacity(7);
                    supply.ColorantValue = "Yellow";
                }

                if (supply.Type == SupplyType.ImageUnit && supply.Description.ToLower().Contains("magenta"))
                {
                    supply.MaxCapacity = SetMaxCapacity(8);
                    supply.ColorantValue = "Magenta";
                }

                if (supply.Type == SupplyType.ImageUnit && supply.Description.ToLower().Contains("cyan"))
                {
                    supply.MaxCapacity = SetMaxCapacity(9);
                    supply.ColorantValue = "Cyan";
                }

                if (supply.Type == SupplyType.OpcUnit)
                {
                    supply.MaxCapacity = SetMaxCapacity(12);
                }

                // Black toner is recognised by "k1" or "k2" in the description rather than by
                // colorant, and reads rows 30 or 31.
                if (supply.Type == SupplyType.TonerCartridge && supply.Description.ToLower().Contains("k1"))
                {
                    supply.MaxCapacity = SetMaxCapacity(30);
                    supply.ColorantValue = "Black";
                }

                if (supply.Type == SupplyType.TonerCartridge && supply.Description.ToLower().Contains("k2"))
                {
                    supply.MaxCapacity = SetMaxCapacity(31);
                    supply.ColorantValue = "Black";
                }
            }

        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // A documents counter keeps only its total; mono and colour are zeroed.
            foreach (Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.DocumentsCount)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                }
            }
        }

        /// <summary>
        /// Reads the supply's unit from column 7 of the Printer MIB marker supplies table. If its
        /// text contains "7" (impressions), it returns the maximum capacity from column 8 of the
        /// same row. Otherwise it returns -2, the Printer MIB value for unknown.
        /// </summary>
        private int SetMaxCapacity(int index)
        {
            if (SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.7.1." + index.ToString(), _printerDevice).ToString().Contains("7"))
            {
                return SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1." + index.ToString(), _printerDevice);
            }
            else
            {
                return -2;
            }
        }
    }
}
