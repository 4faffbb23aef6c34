/*
 * Adapts the monochrome MS812 to the collector with fixed capability flags, a firmware string
 * built from ten SNMP table rows, and post-processing of the supply list the base class fills.
 * Supplies are loaded first by the base and then adjusted in place, so the order of the keyword
 * checks decides the final type.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkMS812 : LexmarkStatistics
    {
        public LexmarkMS812(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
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

        /// <summary>
        /// Joins ten pairs, each made of the row-i value from the .6 column, a space, and the row-i
        /// value from the .7 column. A ¬ goes only between entries, so rows 1 to 10 give nine
        /// separators and no trailing one. Nothing here catches an exception from a query, so it
        /// reaches the caller.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            string retorno = "";
            for (int i = 1; i <= 10; i++)
            {
                retorno += SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1." + i.ToString(), _printerDevice).ToString() + " " +
                          SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1." + i.ToString(), _printerDevice).ToString();

                if (i < 10)
                {
                    retorno += "¬";
                }
            }
            return retorno;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                // Tested on the type the base assigned, before the renames below.
                if (s.Type.Equals(SupplyType.Opc))
                {
                    s.ColorantValue = "Black";
                }
                // Either keyword matches, compared against the lower-cased description.
                if (s.Description.ToLower().Contains("maintenance") || s.Description.ToLower().Contains("manuten"))
                {
                    s.Type = SupplyType.MaintenanceKit;
                }
                // Checked last, so a description with both a maintenance keyword and a roller
                // keyword ends as TransferModule.
                if (s.Description.ToLower().Contains("roller") || s.Description.ToLower().Contains("rolo"))
                {
                    s.Type = SupplyType.TransferModule;
                }
            }
        }
    }
}
