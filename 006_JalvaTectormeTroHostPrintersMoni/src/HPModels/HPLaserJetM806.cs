/*
 * Gives the HP LaserJet M806 fixed capability flags and reads its firmware version, counters and
 * supply part numbers over SNMP. Counters are first loaded by HPDefaultModel and HPDuplexEngine.
 * Then seven more are read from one HP enterprise subtree and added one by one. Supplies are
 * loaded by the base class and then retyped in place.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;
    using JalvaTec.tormeTro.Host.Business.Supplies;
    using System;

    /// <summary>
    /// Modelo de estatísticas do HP LaserJet M806
    /// </summary>
    public class HPLaserJetM806 : HPStatistics
    {
        public HPLaserJetM806(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        /// <summary>
        /// Reads two SNMP values and converts each with hexToString. It drops the first two
        /// characters of each and joins them with ¬. Any failure in either read or conversion
        /// returns an empty string.
        /// </summary>
        public override String GetFirmwareVersion()
        {
            try
            {
                return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", this._printerDevice)).ToString().Remove(0, 2) + "¬" + hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", this._printerDevice)).ToString().Remove(0, 2);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Capability flags are fixed for this model rather than queried: monochrome and duplex,
        /// with no fax, copier or scanner.
        /// </summary>
        public override void GetIsColor()
        {
            this._printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            this._printerDevice.IsFax = false;
        }

        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = false;
        }

        public override void GetIsScan()
        {
            this._printerDevice.IsScan = false;
        }

        public override void LoadCountersList()
        {
            HPDefaultModel m = new HPDefaultModel(this._printerDevice);

            m.LoadCountersList();

            new HPDuplexEngine(_printerDevice).LoadCountersList();

            // The OIDs below differ only in their second-to-last component. Each counter is added
            // right after its Total is read.
            Counter counterBlack9X13 = new Counter(CounterType.Medidor9X13);
            counterBlack9X13.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.27.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counterBlack9X13);

            Counter counterBlackCopies = new Counter(CounterType.MedidorTotalCopies);
            counterBlackCopies.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.2.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counterBlackCopies);

            Counter counterBlack5X7 = new Counter(CounterType.Medidor5X7);
            counterBlack5X7.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.3.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counterBlack5X7);

            Counter counterBlack = new Counter(CounterType.MedidorPB);
            counterBlack.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.10.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counterBlack);

            // The stored type comes from the CounterType argument, not the variable name:
            // counterBlackA4 is stored as MedidorTotalPB and counterBlackA3 as MedidorA4.
            Counter counterBlackA4 = new Counter(CounterType.MedidorTotalPB);
            counterBlackA4.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.25.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counterBlackA4);

            Counter counterBlackA3 = new Counter(CounterType.MedidorA4);
            counterBlackA3.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.26.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counterBlackA3);


            Counter counterBlackTotal = new Counter(CounterType.MedidorTotalImpressao);
            counterBlackTotal.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.101.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counterBlackTotal);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var supply in this._printerDevice.SuppliesList)
            {
                // Image units are retyped as toner. Each one gets the last space-separated word of
                // the Printer-MIB supply description at index 1, the same OID for every image
                // unit. A reply with no space yields the whole reply.
                if (supply.Type == SupplyType.ImageUnit)
                {
                    supply.Type = SupplyType.Toner;

                    var idRemain = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", this._printerDevice).ToString();

                    var idRemainValue = idRemain.Split(' ');

                    supply.PartNumber = idRemainValue[idRemainValue.Length - 1];
                }

                // This check runs after the image-unit check. A description containing "kit de
                // manuten" in any letter case therefore sets the type to Maintenance, even for an
                // entry just retyped as toner.
                if (supply.Description.ToLower().Contains("kit de manuten"))
                {
                    supply.Type = SupplyType.Maintenance;
                }
            }
        }


    }
}
