/*
 * Models a monochrome MFP that reports copy, fax and scan as true, with a firmware report covering
 * thirteen named components. Supplies are loaded by a LexmarkC2132 instance over the same
 * PrinterDevice rather than by the base class, then adjusted. Counters come from the base load
 * followed by a LexmarkScan pass on the same device.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkMX511de : LexmarkStatistics
    {
        public LexmarkMX511de(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            string information;
            string fwOid = ".1.3.6.1.4.1.641.6.3.3.1.7.1.";
            // Maps each row index to a label. Each key is appended to fwOid to form the queried
            // OID; for example, key 5 reads .1.3.6.1.4.1.641.6.3.3.1.7.1.5 and is labelled Network
            // Driver.
            Dictionary<int, string> dictFw = new Dictionary<int, string>() { {1, "Loader"}, {2, "Kernel"}, {3, "Base"}, {4, "Network"}, {5, "Network Driver"}, {6, "Panel"}, {7, "Engine"}, {8, "UICC"}, {9, "Font"}, {10, "LES"}, {11, "AIO"}, {12, "Fax"}, {13, "Scanner" } };

            information = "";

            foreach (KeyValuePair<int, string> keyPair in dictFw)
            {
                // Each entry is written as "label value¬", so thirteen entries leave one trailing
                // ¬.
                information += keyPair.Value + " " + SnmpHelper.GetResponse(fwOid + keyPair.Key.ToString(), _printerDevice).ToString() + "¬";
            }
            // Drops that final ¬ and turns double quotes in the values into spaces. Because the
            // dictionary is never empty, the string always has a character to remove.
            information = information.Remove(information.Length - 1, 1).Replace('"', ' ');
            return information;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void LoadSuppliesList()
        {
            // Fills _printerDevice.SuppliesList through the other model; the loop below depends on
            // that list being set.
            new LexmarkC2132(_printerDevice).LoadSuppliesList();

            foreach (Supply s in _printerDevice.SuppliesList)
            {
                // Drum entries get a Black colorant; the maintenance rename below can still retype
                // them.
                if (s.Type.Equals(SupplyType.Drum))
                {
                    s.ColorantValue = "Black";
                }
                if (s.Description.ToLower().Contains("maintenance") || s.Description.ToLower().Contains("manuten"))
                {
                    s.Type = SupplyType.MaintenanceKit;
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
            LexmarkScan lexmarkScan = new LexmarkScan(_printerDevice);
            lexmarkScan.LoadCountersList();
        }
    }
}
