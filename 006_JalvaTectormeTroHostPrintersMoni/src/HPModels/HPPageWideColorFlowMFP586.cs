/*
 * Adapts the shared HP statistics for this multifunction model. It sets fixed capability flags and
 * takes its counters from HPFutureSmartDefault. Supplies come from the base list, with toner
 * cartridges reclassified as Other and part numbers taken from the last word of each description.
 * The firmware version is decoded from the hex text of an SNMP response.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPPageWideColorFlowMFP586 : HPStatistics
    {
        public HPPageWideColorFlowMFP586(PrinterDevice pd)
        {
            this._printerDevice = pd;
        }


        


        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            this._printerDevice.IsFax = false;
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
            this._printerDevice.IsScan = false;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply s in this._printerDevice.SuppliesList)
            {
                // Every toner cartridge from the base list is reported as Other.
                if (s.Type == SupplyType.TonerCartridge)
                    s.Type = SupplyType.Other;


                //teste pegar a partnumber na descrição
                try
                {
                    // Takes the last word of the description. For "Cartucho ABC123A", the last
                    // space is at 8 and the length is 16, so Substring(8, 8) trimmed gives
                    // "ABC123A", which has at most 9 characters and is kept. A description with no
                    // space makes LastIndexOf return -1, Substring throws, and the catch clears
                    // the part number.
                    int indiceString = s.Description.LastIndexOf(" ");
                    int tamanhoSubStr = (s.Description.Length - indiceString);
                    string substr = s.Description.Substring(indiceString, tamanhoSubStr).Trim();
                    if (substr.Length <= 9)
                    {
                        // A last word containing "none" leaves the part number from the base list
                        // unchanged rather than clearing it.
                        if (!substr.ToLower().Contains("none"))
                            s.PartNumber = substr;
                    }
                    else
                    {
                        s.PartNumber = "";
                    }
                }
                catch
                {
                    s.PartNumber = "";
                }
            }
        }

        public override void LoadCountersList()
        {
            new HPFutureSmartDefault(_printerDevice).LoadCountersList();
        }

        public override string GetFirmwareVersion()
        {
            // Dashes and spaces are removed and the first two characters are dropped. After the
            // ASCII decode, two more characters are dropped. No exception is caught here, so a
            // short or malformed response reaches the caller.
            string firm = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString();
            firm = firm.Replace("-", "");
            firm = firm.Replace(" ", "");
            firm = firm.Remove(0, 2);

            // Each pair of hex digits starting at an even offset becomes one byte. For example,
            // "414243" gives 0x41, 0x42 and 0x43, which decode to "ABC".
            byte[] arrayFirm = Enumerable.Range(0, firm.Length)
                 .Where(x => x % 2 == 0)
                 .Select(x => Convert.ToByte(firm.Substring(x, 2), 16))
                 .ToArray();
            firm = Encoding.ASCII.GetString(arrayFirm); //converte o array pra string de hex
            firm = firm.Remove(0, 2);

            return firm;
        }
    }
}
