/*
 * Reports the device as color and duplex but without copy, fax or scan, then post-processes the
 * base Xerox supply list. Toners and imaging units get capacities from fixed SNMP rows by color,
 * and the waste cartridge and maintenance kit get part numbers parsed from other SNMP description
 * rows. Counters come from XeroxVersaLinkEngine, and the firmware string is cut from the SNMP
 * reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.Core.Net.Protocols;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Status;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.StandardSettings;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxVersalinkC600 : XeroxStatistics
    {
        #region Constructors

        public XeroxVersalinkC600(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        #endregion

        public override string GetFirmwareVersion()
        {
            try
            {
                string result = SnmpHelper.GetResponse(".1.3.6.1.2.1.1.1.0", this._printerDevice).ToString();

                // Takes 19 characters starting at the first comma and drops the commas. A reply
                // with no comma, or fewer than 19 characters from it, throws and gives an empty
                // string.
                return result.Substring(result.IndexOf(","), 19).Replace(",", "");
            }
            catch { return ""; }
        }
        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = false;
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

            foreach (Supply sup in this._printerDevice.SuppliesList)
            {
                // Toners are matched by ColorantValue rather than description; rows 1 to 4 hold
                // black, yellow, magenta and cyan.
                if (sup.Type == SupplyType.Toner && sup.ColorantValue.ToLower() == "black")
                    sup.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.1", this._printerDevice);

                if (sup.Type == SupplyType.Toner && sup.ColorantValue.ToLower() == "yellow")
                    sup.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.2", this._printerDevice);

                if (sup.Type == SupplyType.Toner && sup.ColorantValue.ToLower() == "magenta")
                    sup.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.3", this._printerDevice);

                if (sup.Type == SupplyType.Toner && sup.ColorantValue.ToLower() == "cyan")
                    sup.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.4", this._printerDevice);


                // A waste cartridge takes its part number from the row 5 description, with
                // capacity fixed at -2 and StatusRemain at -3.
                if (sup.Description.ToLower().Contains("cartucho") && sup.Type == SupplyType.ResidualTonerCollectorBox)
                {
                    sup.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.5");
                    sup.MaxCapacity = -2;
                    sup.StatusRemain = -3;
                }

                
                // Imaging units are found by Portuguese color words, read capacity from rows 6 to
                // 9 and get capitalized colorant labels.
                if (sup.Type == SupplyType.ImagingUnit && sup.Description.ToLower().Contains("preto"))
                {
                    sup.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.6", this._printerDevice);
                    sup.ColorantValue = "Black";
                }

                if (sup.Type == SupplyType.ImagingUnit && sup.Description.ToLower().Contains("amarelo"))
                {
                    sup.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.7", this._printerDevice);
                    sup.ColorantValue = "Yellow";
                }

                if (sup.Type == SupplyType.ImagingUnit && sup.Description.ToLower().Contains("magenta"))
                {
                    sup.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.8", this._printerDevice);
                    sup.ColorantValue = "Magenta";
                }

                if (sup.Type == SupplyType.ImagingUnit && sup.Description.ToLower().Contains("ciano"))
                {
                    sup.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.9", this._printerDevice);
                    sup.ColorantValue = "Cyan";
                }

                //Conserta o tipo do rolo da bandeja
                if (sup.Description.ToLower().Contains("rolo do alimentador"))
                    sup.Type = SupplyType.FuserKit;

                // The maintenance kit becomes Other and takes its part number from the row 39
                // description.
                if (sup.Description.ToLower().Contains("kit de manu"))
                {
                    sup.Type = SupplyType.Other;
                    sup.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.39");
                }
            }
        }

        public override void LoadCountersList()
        {
            XeroxVersaLinkEngine engine = new XeroxVersaLinkEngine(this._printerDevice);
            engine.LoadCountersList();
        }


        #region UITLITY

        /// <summary>
        /// Reads a description at the given OID and returns the text starting 3 characters after
        /// the first 'PN': 'Cartucho PN 108R1' gives '108R1'. No 'PN', or any SNMP failure, gives
        /// an empty string.
        /// </summary>
        private string GetPartNumber(string oid)
        {
            try
            {
                string desc = SnmpHelper.GetResponse(oid, this._printerDevice).ToString();
                int com = desc.IndexOf("PN");
                int tot = desc.Length - com;

                return desc.Substring(com, tot).Remove(0, 3);
            }
            catch { return ""; }
        }
        #endregion
    }
}
