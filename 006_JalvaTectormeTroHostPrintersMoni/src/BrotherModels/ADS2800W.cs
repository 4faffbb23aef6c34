/*
 * Reports a fixed capability set for this model (no copier or fax, but colour, duplex and scan).
 * It builds a firmware string from two SNMP replies and registers three page counters read
 * directly from SNMP. Every method acts on the device object stored by the constructor.
 */
using System;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Models;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    public class ADS2800W : BrotherStatistics
    {
        public ADS2800W(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #region Methods

        /// <summary>
        /// The capability overrides below ignore the device and assign constants, so changing what
        /// this model reports means editing these literals.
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
            _printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {
            // Main keeps the text between the first '=' and the first ':' of the reply, and Sub
            // keeps everything after the first '='; e.g. "v=1.05:x" gives "1.05". A reply with no
            // '=', or with ':' before '=', makes Substring throw.
            string bro_Main = SnmpHelper.GetResponse(@".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.8", _printerDevice).ToString();
            bro_Main = bro_Main.Substring(bro_Main.IndexOf("="), (bro_Main.IndexOf(":") - bro_Main.IndexOf("="))).Replace("=", "");
            string bro_Sub = SnmpHelper.GetResponse(@".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.10", _printerDevice).ToString();
            bro_Sub = bro_Sub.Substring(bro_Sub.IndexOf("="), (bro_Sub.Length - bro_Sub.IndexOf("="))).Replace("=", "");
            // The result looks like "Main:1.05¬Sub:B", with '¬' separating the two parts.
            return "Main:" + bro_Main.Trim() + @"¬" + "Sub:" + bro_Sub.Trim();
        }

        public override void LoadCountersList()
        {
            //Total copier
            Counter totalCopier = new Counter(CounterType.Total);
            // Rows .3, .1 and .2 of the same .54.2.2.1.3 table feed the total, print and duplex
            // counters, in that order.
            totalCopier.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCopier);
            
            //Total print
            Counter totalPrint = new Counter(CounterType.ADS2800WTotalPrint);
            totalPrint.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalPrint);

            //Total duplex
            Counter totalDuplex = new Counter(CounterType.ADS2800WTotalDuplex);
            totalDuplex.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalDuplex);
        }

        #endregion Methods
    }
}
