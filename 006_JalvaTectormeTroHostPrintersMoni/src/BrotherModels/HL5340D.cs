/*
 * Decodes the vendor maintenance reply into the device's supply list through
 * PrivateMibInfoMaintenance, and falls back to the base-class load when the reply is empty. Other
 * models here call it as the first step of their own supply loads. They therefore receive both the
 * list it assigns and any exception it throws.
 */
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    public class HL5340D : BrotherStatistics
    {
        private TraceHelper _trace;

        public HL5340D(PrinterDevice printerDevice)
        {
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            _printerDevice = printerDevice;
        }

        #region LoadSuppliesList
        public override void LoadSuppliesList()
        {
            var flag = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();

            // The raw reply is traced before any change. The hex form is traced below, before its
            // 0x20 bytes are rewritten.
            _trace.Write("brInfoMaintenance = " + flag);
            if (flag.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }

            try
            {
                string[] brInfoMaintenanceArr = null;

                if (!flag.ToLower().Contains(" ff") && !flag.ToLower().Contains("-ff"))
                {
                    flag = BitConverter.ToString(Encoding.GetEncoding("iso-8859-1").GetBytes(flag.Trim()));

                    _trace.Write("brInfoMaintenance02 = " + flag);

                    flag = flag.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");
                    flag = flag.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");
                    flag = flag.Replace("01-02-20", "01-02-00");
                }

                brInfoMaintenanceArr = flag.Trim().Split('-');

                if (brInfoMaintenanceArr.Length == 1)
                {
                    brInfoMaintenanceArr = flag.Trim().Split(' ');
                }

                List<byte> brInfoMaintenanceByteList = new List<byte>();
                foreach (string item in brInfoMaintenanceArr)
                {
                    brInfoMaintenanceByteList.Add(byte.Parse(item, System.Globalization.NumberStyles.HexNumber));
                }

                PrivateMibInfoMaintenance privateMibInfoMaintenance = new PrivateMibInfoMaintenance(brInfoMaintenanceByteList);
                privateMibInfoMaintenance.DoParser();
                // The decoded list replaces the device's SuppliesList instead of being added to
                // it, so supplies set before this call are dropped.
                _printerDevice.SuppliesList = privateMibInfoMaintenance.SuppliesList;
            }
            catch (Exception ex)
            {
                // Unlike in HL4070CDW, a failed decode is not swallowed here. A new exception is
                // thrown whose text carries the raw reply plus the original message and stack
                // trace.
                throw new Exception("brInfoMaintenance = " + flag + "\r\n" + "Falha ao realizar parser do info maintenance: " + ex.Message + " Stack trace: " + ex.StackTrace);
            }

        }

        #endregion
    }
}
