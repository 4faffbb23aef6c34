/*
 * Refines the inherited supply and counter lists for this model. After base loading, each supply
 * is matched by type or description and re-described from one of four Printer MIB supply
 * description entries. LoadSupplyProperties splits that text into description, part number and
 * serial number. After base counter loading, the Prints counter has its Mono and Color cleared.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    class XeroxWorkCentre5955 : XeroxStatistics
    {


        public XeroxWorkCentre5955(PrinterDevice printerDevice)
            
        {
            this._printerDevice = printerDevice;
        }


        #region Overrides



        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // The four tests are separate ifs run in order, and LoadSupplyProperties rewrites
            // Description. The "print" and "transfer" tests therefore see the text just fetched,
            // so one supply can be rewritten twice and retyped by the last match.
            foreach (Supply sup in _printerDevice.SuppliesList)
            {

                        if (sup.Type == SupplyType.TonerColors)
                        {
                            //Toner  nos MIBS 
                            string desc = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", this._printerDevice).ToString();
                            LoadSupplyProperties(sup, desc);
                        }

                        if (sup.Type == SupplyType.TransferKit)
                        {
                            //Fusing nos MIBS 
                            string desc = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", this._printerDevice).ToString();
                            LoadSupplyProperties(sup, desc);
                        }

                        // Any supply whose description contains "print" is reloaded from entry 1.2
                        // and retyped as PrinterUnit.
                        if (sup.Description.ToLower().Contains("print"))
                        {
                            string desc = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", this._printerDevice).ToString();
                            LoadSupplyProperties(sup, desc);
                            sup.Type = SupplyType.PrinterUnit;
                        }

                        // Any supply whose description contains "transfer" is reloaded from entry
                        // 1.4 and retyped as TransferUnit.
                        if (sup.Description.ToLower().Contains("transfer"))
                        {
                            string desc = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", this._printerDevice).ToString();
                            LoadSupplyProperties(sup, desc);
                            sup.Type = SupplyType.TransferUnit;
                        }

            }

        }

        /// <summary>
        /// For text like "Black Toner, PN ABC;SN 123", Description becomes "Black Toner",
        /// PartNumber "ABC" and SerialNumber "123". Without ";", the last space-separated word of
        /// the second part becomes PartNumber. Text with no comma still sets Description, then
        /// values[1] throws and the catch clears SerialNumber.
        /// </summary>
        private void LoadSupplyProperties(Supply supply, string str)
        {
            try
            {
                string[] values = str.Split(',');
                supply.Description = values[0];

                if (values[1].Contains(";"))
                {
                    supply.PartNumber = values[1].Split(';')[0].Replace("PN", string.Empty).Trim();
                    supply.SerialNumber = values[1].Split(';')[1].Replace("SN", string.Empty).Trim();
                }
                else
                {
                    string[] val = values[1].Split(' ');
                    supply.PartNumber = val[val.Length - 1];
                }
                // "unknown" in either field, in any letter case, is stored as an empty string.
                if (supply.SerialNumber.ToLower().Equals("unknown"))
                {
                    supply.SerialNumber = string.Empty;
                }
                if (supply.PartNumber.ToLower().Equals("unknown"))
                {
                    supply.PartNumber = string.Empty;
                }
            }
            catch (Exception)
            {
                supply.SerialNumber = string.Empty;
            }
        }

        public override void LoadCountersList()
        {

            base.LoadCountersList();

            // Only the Prints counter changes: Mono and Color are zeroed and Total is kept.
            foreach(Counter counter in _printerDevice.CountersList)
            {
                if(counter.Type==CounterType.Prints)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                }
            }


        }
        #endregion

    }
}
