/*
 * Reports a color duplex press without copier, fax or scan through fixed flags on _printerDevice.
 * Firmware, supplies and counters are read over SNMP or through shared Konica code. Firmware is a
 * '¬'-separated list of seven labelled values. The supply pass takes the base list and retypes
 * nearly every entry as toner. Counter loading runs KonicaDefaultEngine first, then derives an
 * AverageCounter from two of the counters it leaves in CountersList.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
  public  class KonicaMinoltaAccurioPressC6100 : KonicaStatistics
    {
        public KonicaMinoltaAccurioPressC6100(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                // Each part is fetched separately; a throw on any of them reaches the catch, so
                // the result is either all seven parts or an empty string.
                string fw_IMAGE_CONTROL_I1 = "Image Controle I1 " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.1", _printerDevice).ToString();
                string fw_IMAGE_CONTROL_I2 = "Image Control I2 " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.2", _printerDevice).ToString();
                string fw_IMAGE_CONTROL_I3 = "Image Control I3 " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.3", _printerDevice).ToString();
                string fw_IMAGE_CONTROL_I4 = "Image Control I4 " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.4", _printerDevice).ToString();
                string fw_IMAGE_CONTROL_I5 = "Image Control I5 " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.5", _printerDevice).ToString();
                string fw_TONIC_T = "Tonic T " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.10", _printerDevice).ToString();
                string fw_PRINTER_CONTROL_C = "Printer Control " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.11", _printerDevice).ToString();
                return fw_IMAGE_CONTROL_I1 + "¬" + fw_IMAGE_CONTROL_I2 + "¬" + fw_IMAGE_CONTROL_I3 + "¬" + fw_IMAGE_CONTROL_I4 + "¬" + fw_IMAGE_CONTROL_I5 + "¬" + fw_TONIC_T + "¬" + fw_PRINTER_CONTROL_C;
            }
            catch
            {
                return "";
            }
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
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

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supplyData in _printerDevice.SuppliesList)
            {
                // Any supply except waste toner whose description lacks "detail" becomes a
                // TonerCartridge, whatever type the base loader gave it; descriptions are left
                // unchanged.
                if (!supplyData.Description.ToLower().Contains("detail") && supplyData.Type != SupplyType.WasteToner)
                {
                    supplyData.Type = SupplyType.TonerCartridge;
                }
            }
        }

        public override void LoadCountersList()
        {
            new KonicaDefaultEngine(_printerDevice).LoadCountersList();

            try
            {
                // AverageCounter Total and Color equal the PageCountForImageArea total minus the
                // CountersTotalMonochrome total, e.g. 8000 - 3000 = 5000. A missing source counter
                // yields null, which throws on dereference, and the empty catch then skips the
                // derived counter.
                Counter counterAverege = _printerDevice.CountersList.Find(x => x.Type == CounterType.PageCountForImageArea);
                Counter counterColor = _printerDevice.CountersList.Find(x => x.Type == CounterType.CountersTotalMonochrome);
                int totalFromAverege = counterAverege.Total - counterColor.Total;
                Counter counterAspnmFromAverege = new Counter(CounterType.AverageCounter)
                {
                    Total = totalFromAverege,
                    Color = totalFromAverege,
                };
                Statistic.AddCounter(_printerDevice, counterAspnmFromAverege);
            }
            catch (Exception)
            {
            };
            
        }
    }
}
