/*
 * Model-specific statistics for a color printer: fixed capability flags, a serial number and
 * firmware string decoded from vendor OIDs, counters from two shared helpers, and supplies
 * post-processed after the base loader. LoadCountersList runs HPFutureSmartDefault and then
 * HPNewA4Units against the same device. LoadSuppliesList fills part numbers from supply
 * descriptions at fixed row indexes and rewrites cleaning and fuser entries.
 */
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserjet500Color : HPStatistics
    {
        public HPLaserjet500Color(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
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

        public override string GetFirmwareVersion()
        {
            try
            {
                // Here the reply is converted with ToString before hexToString. Each decoded value
                // loses its first two characters, the two are joined by '¬', and any failure
                // returns an empty string.
                string firmwareDateCode = hexToString(SnmpHelper.GetResponse(@".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString()).Remove(0, 2); //5
                string firmwareVersion = hexToString(SnmpHelper.GetResponse(@".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString()).Remove(0, 2);//6
                return firmwareDateCode + "¬" + firmwareVersion;
            }
            catch
            {
                return "";
            }
        }

        public override string GetSerialNumber()
        {
            var intento = SnmpHelper.GetResponse(@".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.3.0", _printerDevice);

            string serialNumber = hexToString(intento);

            // The decoded serial loses its first two characters only when it is longer than two;
            // shorter results are returned as decoded.
            if (serialNumber.Length > 2) //Tirar lixo
                serialNumber = serialNumber.Substring(2);


            return serialNumber;
        }

        public override void LoadCountersList()
        {
            // Both helpers add counters for this same device, HPFutureSmartDefault first.
            new HPFutureSmartDefault(_printerDevice).LoadCountersList();
            new HPNewA4Units(_printerDevice).LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            string oidResponse;

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Each InkJet supply's color, compared in lowercase, picks a fixed description
                // row: black 1, cyan 2, magenta 3, yellow 4. The supply's own row index is not
                // used.
                if (supply.Type == SupplyType.InkJet && supply.ColorantValue.ToLower().Equals("black"))
                {
                    oidResponse = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                    supply.PartNumber = CleanPartNumber(oidResponse);
                }

                if (supply.Type == SupplyType.InkJet && supply.ColorantValue.ToLower().Equals("cyan"))
                {
                    oidResponse = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
                    supply.PartNumber = CleanPartNumber(oidResponse);
                }

                if (supply.Type == SupplyType.InkJet && supply.ColorantValue.ToLower().Equals("magenta"))
                {
                    oidResponse = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();
                    supply.PartNumber = CleanPartNumber(oidResponse);
                }

                if (supply.Type == SupplyType.InkJet && supply.ColorantValue.ToLower().Equals("yellow"))
                {
                    oidResponse = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();
                    supply.PartNumber = CleanPartNumber(oidResponse);
                }

                if (supply.Type == SupplyType.Cleaning)//Cleaning
                {
                    // Cleaning supplies read description row 6, get -2 capacity and -3 level and
                    // status, and are retyped as Other, so no later check in this loop matches
                    // them again.
                    oidResponse = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.6", _printerDevice).ToString();
                    supply.PartNumber = CleanPartNumber(oidResponse);
                    supply.MaxCapacity = -2;
                    supply.StatusRemain = -3;
                    supply.Level = -3;
                    supply.Type = SupplyType.Other;
                }

                if (supply.Type == SupplyType.FUSER_KIT)//Fuser
                {
                    // Fuser kits are reported under the imaging-unit type.
                    supply.Type = SupplyType.IMAGING_UNIT;//108
                }
            }
        }

        private string CleanPartNumber(string partNumber)
        {
            // Returns the last space-separated word: 'Toner Cartridge AB123' gives 'AB123', and
            // text without spaces comes back whole.
            string[] separador = partNumber.Split(' ');
            return separador[separador.Length - 1];
        }
    }
}
