/*
 * Describes a fixed colour, duplex printer with no copy, fax or scan capability. It reads the
 * firmware description from a ten-row SNMP table and, after inherited supply loading, retypes
 * certain supplies based on their description text.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Maintenance;
using JalvaTec.tormeTro.Host.Business.Sensors;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkC4150 : LexmarkStatistics
    {

        public LexmarkC4150(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// These capability flags are constant for this model and are set without querying the
        /// device.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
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
            _printerDevice.IsScan = false;
        }

        public override string GetFirmwareVersion()
        {
            string oidBase = ".1.3.6.1.4.1.641.6.3.3.1.6.1.";
            string oidBase2 = ".1.3.6.1.4.1.641.6.3.3.1.7.1.";
            string resultado = "";
            string separadorTipoData = " ";

            // For each of rows 1 to 10, it joins the column-6 and column-7 values with a space and
            // ends the entry with "¬". The result has the form "a b¬c d¬…" with ten entries.
            for (int i = 1; i <= 10; i++)
            {
                resultado += SnmpHelper.GetResponse(oidBase + i.ToString(), _printerDevice).ToString() + separadorTipoData + SnmpHelper.GetResponse(oidBase2 + i.ToString(), _printerDevice).ToString() + "¬";
                // On the last pass, the trailing "¬" is dropped, so ten entries are separated by
                // nine separators.
                if (i.Equals(10))
                    resultado = resultado.Remove(resultado.Length - 1);
            }
            return resultado;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // Supplies are reclassified only after the base list is loaded. The second test runs
            // after the first, so a description that matches both ends up as TransferBeltCleaner.
            foreach (Supply item in _printerDevice.SuppliesList)
            {   if (item.Description.ToLower().Contains("imag. em preto")
                  || item.Description.ToLower().Contains("unidade de imagem em preto")
                  || item.Description.ToLower().Contains("kit de imagem colorida"))
                    item.Type = SupplyType.PhotoconductorPackage;

                if (item.Description.ToLower().Contains("correia de transf"))
                    item.Type = SupplyType.TransferBeltCleaner;
            }

        }
    }
}
