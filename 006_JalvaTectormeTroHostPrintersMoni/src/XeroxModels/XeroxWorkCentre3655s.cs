/*
 * Extends the base supply and counter loads for a device. LoadSuppliesList runs the base load,
 * then for five keywords finds the first matching supply and overwrites its description and part
 * number from a fixed description row. It also sets the drum's colorant to Black and retypes
 * transfer-roll and maintenance-kit supplies. LoadCountersList adds three counters read from
 * vendor OIDs after the base counters.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxWorkCentre3655s : XeroxStatistics
    {
        public XeroxWorkCentre3655s(PrinterDevice device)
        {
            _printerDevice = device;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // The keyword search runs on the descriptions left by the base load;
            // LoadSupplyProperties then replaces each matched description with the first
            // comma-separated piece of the response.
            Supply Supply = _printerDevice.SuppliesList.Find(x => x.Description.ToLower().Contains("black"));
            string response = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
            LoadSupplyProperties(Supply, response);

            Supply = _printerDevice.SuppliesList.Find(x => x.Description.ToLower().Contains("drum"));
            response = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
            // The colorant is set before the properties are loaded, so it survives the overwrite.
            Supply.ColorantValue = "Black";
            LoadSupplyProperties(Supply, response);

            Supply = _printerDevice.SuppliesList.Find(x => x.Description.ToLower().Contains("fuser"));
            response = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();
            LoadSupplyProperties(Supply, response);

            Supply = _printerDevice.SuppliesList.Find(x => x.Description.ToLower().Contains("bias"));
            response = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();
            LoadSupplyProperties(Supply, response);

            Supply = _printerDevice.SuppliesList.Find(x => x.Description.ToLower().Contains("maintenance"));
            response = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.5", _printerDevice).ToString();
            LoadSupplyProperties(Supply, response);

            // Both tests run for every supply, on the descriptions as overwritten above, and the
            // maintenance-kit test runs second.
            foreach (var s in _printerDevice.SuppliesList)
            {
                if (s.Description.ToLower().Contains("transfer roll"))
                {
                    s.Type = SupplyType.TransferUnit;
                }
                if (s.Description.ToLower().Contains("maintenance kit"))
                {
                    s.Type = SupplyType.FuserOilWick;
                }
            }
        }

        public override void LoadCountersList()
        {

            base.LoadCountersList();
            // Each counter total is one integer from its own vendor OID, added through
            // Statistic.AddCounter after the base counters.
            Counter c = new Counter(CounterType.CMJM_P);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.13.20.14", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CMJM_Print_Black);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.10.20.11", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CMJM_Black);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.10.20.12", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

        }

        /// <summary>
        /// The part number is the text before ";" with "PN" removed or, when there is no ";", the
        /// last space-separated word, so " Reorder Number 12345" gives "12345". Any existing serial
        /// number is cleared, and a part number of "unknown" becomes empty.
        /// </summary>
        private void LoadSupplyProperties(Supply sup, string str)
        {
            try
            {
                string[] array = str.Split(',');
                sup.Description = array[0];
                if (array[1].Contains(";"))
                {
                    sup.PartNumber = array[1].Split(';')[0].Replace("PN", string.Empty).Trim();
                }
                else
                {
                    string[] partnum = array[1].Split(' ');
                    sup.PartNumber = partnum[partnum.Length - 1];
                }
                if (sup.SerialNumber != string.Empty)
                {
                    sup.SerialNumber = string.Empty;
                }

                if (sup.PartNumber.ToLower().Equals("unknown"))
                {
                    sup.PartNumber = string.Empty;
                }
            }
            catch (Exception)
            {
                // Any exception, such as a response without a comma, still leaves the serial
                // number empty.
                sup.SerialNumber = string.Empty;
            }
        }
    }
}
