/*
 * Runs the base Xerox supply loading, then matches Portuguese description phrases to retype some
 * supplies, take part numbers from toner descriptions and re-read capacities from fixed SNMP rows.
 * The capability getters all set their flags to true on the shared device. Counters are delegated
 * to XeroxVersaLinkEngine, and the firmware string is the SNMP reply with the model name removed.
 */
using System;
using System.Linq;
using JalvaTec.Core.Net.Protocols;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.StandardSettings;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    class XeroxVersaLinkC7020 : XeroxStatistics
    {
        #region Constructors

        public XeroxVersaLinkC7020(PrinterDevice pd)
        {
            this._printerDevice = pd;
        }

        #endregion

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

		public override string GetFirmwareVersion()
		{
			try
			{
				string response = SnmpHelper.GetResponse(".1.3.6.1.2.1.1.1.0", this._printerDevice).ToString();
				// Order matters: ', ' becomes '¬' before lowercasing, then '; ' becomes a space
				// and the lowercase model name is cut out. Example: 'Xerox VersaLink C7020; V1,
				// B2' gives 'v1¬b2'.
				return response.Replace(", ", "¬").Trim().ToLower().Replace("; ", " ").Replace("xerox versalink c7020", "").Trim();
			}
			catch
			{
				return string.Empty;
			}
		}
		public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply suprip in this._printerDevice.SuppliesList)
            {
                // Descriptions containing the literal text 'waster toner' take their capacity from
                // row 5.
                if (suprip.Description.ToLower().Contains("waster toner"))
                {
                    suprip.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.5", this._printerDevice);
                }
                // Retyping happens before the type checks below, so a supply retyped to DrumUnit
                // or TransferUnit is no longer handled as toner or imaging unit.
                if (suprip.Description.ToLower().Contains("rolo de transfer"))
                {
                    suprip.Type = SupplyType.DrumUnit;
                }
                if (suprip.Description.ToLower().Contains("correia de transfer"))
                {
                    suprip.Type = SupplyType.TransferUnit;
                }

                //Toners
                if (suprip.Type == SupplyType.Toner)
                {
                    // Toner rows 1 to 4 hold the black, yellow, magenta and cyan capacities, and
                    // part numbers come from GetPartNumberOnSupply.
                    if (suprip.Description.ToLower().Contains("cartucho de toner preto"))
                    {
                        suprip.PartNumber = GetPartNumberOnSupply(suprip.Description);
                        suprip.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.1", this._printerDevice);
                    }
                    if (suprip.Description.ToLower().Contains("cartucho de toner amarelo"))
                    {
                        suprip.PartNumber = GetPartNumberOnSupply(suprip.Description);
                        suprip.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.2", this._printerDevice);
                    }
                    if (suprip.Description.ToLower().Contains("cartucho de toner magenta"))
                    {
                        suprip.PartNumber = GetPartNumberOnSupply(suprip.Description);
                        suprip.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.3", this._printerDevice);
                    }
                    if (suprip.Description.ToLower().Contains("cartucho de toner ciano"))
                    {
                        suprip.PartNumber = GetPartNumberOnSupply(suprip.Description);
                        suprip.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.4", this._printerDevice);
                    }
                }

                //Cilindros
                if (suprip.Type == SupplyType.ImagingUnit)
                {
                    // Imaging units use rows 6 to 9 in the same color order and get lowercase
                    // colorant labels.
                    if (suprip.Description.ToLower().Contains("cartucho do fotorreceptor preto"))
                    {
                        suprip.ColorantValue = "black";
                        suprip.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.6", this._printerDevice);
                    }
                    if (suprip.Description.ToLower().Contains("cartucho do fotorreceptor amarelo"))
                    {
                        suprip.ColorantValue = "yellow";
                        suprip.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.7", this._printerDevice);
                    }
                    if (suprip.Description.ToLower().Contains("cartucho do fotorreceptor magenta"))
                    {
                        suprip.ColorantValue = "magenta";
                        suprip.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.8", this._printerDevice);
                    }
                    if (suprip.Description.ToLower().Contains("cartucho do fotorreceptor ciano"))
                    {
                        suprip.ColorantValue = "cyan";
                        suprip.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.9", this._printerDevice);
                    }
                }
            }
        }
        private string GetPartNumberOnSupply(string description)
        {
            // Returns the trimmed text after the first uppercase 'PN': 'Cartucho de toner preto PN
            // 106R1' gives '106R1'. A description with no 'pn' at all gives an empty string.
            if (description.ToLower().Contains("pn"))
            {
                int index = description.IndexOf("PN") + 2;
                return description.Substring(index).Trim();
            }

            return string.Empty;
        }

        public override void LoadCountersList()
        {
            XeroxVersaLinkEngine engine = new XeroxVersaLinkEngine(this._printerDevice);
            engine.LoadCountersList();
        }
    }
}
