/*
 * Describes one printer model on top of HPStatistics, overriding only the copier and scan flags
 * (both true), the counters and the supplies. Counters come from HPFutureSmartDefault plus two
 * copy totals, one colour and one mono. Supplies come from the base loader, and each recognised
 * supply then gets a part number read from a fixed device index chosen by its type and colour. The
 * constructor sets the inherited _printerDevice that every method reads.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV1.SnmpTypes;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPColorLaserJetMFPE67550 : HPStatistics
    {
        public HPColorLaserJetMFPE67550(PrinterDevice printerDevice)
            : base()
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }



        public override void LoadCountersList()
        {
            new HPFutureSmartDefault(_printerDevice).LoadCountersList();

            // Each copy counter holds only a Total read from its OID and is added after the
            // default counters.
            Counter totalCopyColor = new Counter(CounterType.Impressoes_Colorida_Copia);
            totalCopyColor.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.61.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCopyColor);

            Counter totalCopyMono = new Counter(CounterType.Impressoes_Monocromaticas_Copia);
            totalCopyMono.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.62.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCopyMono);


        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply item in _printerDevice.SuppliesList)
            {
                // Indexes are fixed by type, whatever the supply's own position in the list:
                // black, cyan, magenta and yellow cartridges read 1 to 4, photoconductor 5, fuser
                // kit 6, transfer unit 7 and the document feeder kit 8. Supplies matching none of
                // these keep the part number they already had.
                if (item.Type == SupplyType.supplyCartridge && item.ColorantValue.ToLower().Equals("black"))
                {
                    item.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.1");
                }
                if (item.Type == SupplyType.supplyCartridge && item.ColorantValue.ToLower().Equals("cyan"))
                {
                    item.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.2");
                }
                if (item.Type == SupplyType.supplyCartridge && item.ColorantValue.ToLower().Equals("magenta"))
                {
                    item.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.3");
                }
                if (item.Type == SupplyType.supplyCartridge && item.ColorantValue.ToLower().Equals("yellow"))
                {
                    item.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.4");
                }
                if (item.Type == SupplyType.PhotoConductor)
                {
                    item.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.5");
                }
                if (item.Type == SupplyType.FuserKit)
                {
                    item.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.6");
                }
                if (item.Type == SupplyType.TransferUnit)
                {
                    item.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.7");
                }
                // The ADF kit needs both the type and this English description text; other AdfKit
                // entries keep their part number.
                if (item.Type == SupplyType.AdfKit && item.Description.ToLower().Contains("document feeder kit"))
                {
                    item.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.8");
                }
            }

        }

        /// <summary>
        /// Keeps the text from the last "hp" onward, searched case-insensitively, and trims it;
        /// with no "hp", the whole text is kept and trimmed.
        /// </summary>
        private string GetPartNumber(string oid)
        {
            string partNumber = SnmpHelper.GetResponse(oid, _printerDevice).ToString();

            // The lower-cased copy is used only to find the position, and the substring comes from
            // the original text. So "Toner HP 508A " gives "HP 508A", and a reply without "hp" is
            // returned whole and trimmed.
            int startindex = partNumber.ToLower().LastIndexOf("hp");
            if (startindex < 0) startindex = 0;
            int size = partNumber.Length - startindex;

            return partNumber.Substring(startindex, size).Trim();
        }

    }
}
