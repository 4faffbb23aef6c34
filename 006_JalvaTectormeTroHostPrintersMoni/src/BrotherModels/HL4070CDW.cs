/*
 * Gathers supply and page-counter readings over SNMP for one device and stores them on the
 * PrinterDevice passed to the constructor. Supplies come from two sources: the base-class load,
 * and selected entries decoded from a vendor maintenance reply through PrivateMibInfoMaintenance.
 * Counters come from fixed OIDs and from a numbered result table, where each row's ID chooses the
 * counter type and the same row index gives its value. Each counter goes to Statistic.AddCounter,
 * and each kept supply is appended to the device's SuppliesList.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    class HL4070CDW : BrotherStatistics
    {
        public HL4070CDW(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            // The base load runs first, so its supplies stay on the device whatever the vendor
            // reply holds; the entries picked below are appended to that list instead of replacing
            // it.
            base.LoadSuppliesList();// para pegar o nivel do toner

            _printerDevice = _printerDevice;

            var flag = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();

            // An empty reply means there is no vendor data to decode, so the base load runs again
            // and the method ends.
            if (flag.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }

            try
            {
                string[] brInfoMaintenanceArr = null;

                // A reply that already contains " ff" or "-ff" is taken as hex text as it stands.
                // Any other reply is raw octets, turned into dashed hex through ISO-8859-1, which
                // maps each character code 0–255 to the same byte value.
                if (!flag.ToLower().Contains(" ff") && !flag.ToLower().Contains("-ff"))
                {
                    flag = BitConverter.ToString(Encoding.GetEncoding("iso-8859-1").GetBytes(flag.Trim()));

                    // A 0x20 byte right after a 01-04, 01-03 or 01-02 pair is rewritten as 00, and
                    // so are the 0x20 bytes that directly follow it. Longer patterns must go
                    // first: with the short one first, "01-04-20-20-20" would become
                    // "01-04-00-20-20", and the trailing 20s would no longer match. Example:
                    // "01-04-20-20-1F" becomes "01-04-00-00-1F".
                    flag = flag.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");
                    flag = flag.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");
                    flag = flag.Replace("01-02-20", "01-02-00");
                }

                // Dashed hex splits on "-". If that yields a single token, the reply is taken as
                // space-separated hex instead.
                brInfoMaintenanceArr = flag.Trim().Split('-');

                if (brInfoMaintenanceArr.Length == 1)
                {
                    brInfoMaintenanceArr = flag.Trim().Split(' ');
                }

                List<byte> brInfoMaintenanceByteList = new List<byte>();
                foreach (var item in brInfoMaintenanceArr)
                {
                    // Any token that is not a hex byte throws here. That ends the decode in the
                    // empty catch below, which leaves only the base supplies on the device.
                    brInfoMaintenanceByteList.Add(byte.Parse(item, System.Globalization.NumberStyles.HexNumber));
                }

                PrivateMibInfoMaintenance privateMibInfoMaintenance = new PrivateMibInfoMaintenance(brInfoMaintenanceByteList);
                privateMibInfoMaintenance.DoParser();

                // Only two kinds of entry are kept: maintenance-kit entries, and entries whose
                // description contains "laser". In both cases a StatusRemain of exactly 100 is
                // stored as -3 before the item is appended.
                foreach (Supply item in privateMibInfoMaintenance.SuppliesList)
                {
                    if (item.Type == SupplyType.LF_KitMaintenance)
                    {
                        if (item.StatusRemain == 100)
                        {
                            item.StatusRemain = -3;
                        }
                        this._printerDevice.SuppliesList.Add(item);
                    }

                    if (item.Description.ToLower().Contains("laser"))
                    {
                        if (item.StatusRemain == 100)
                        {
                            item.StatusRemain = -3;
                        }

                        this._printerDevice.SuppliesList.Add(item);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds the counters in a fixed order. First comes the marker total from OIDGeneral, then
        /// a fax total summed from three entries, then a copies counter with separate total, color
        /// and mono readings, and last one counter per recognised row of the result table.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counter;

            counter = new Counter(CounterType.hcmMarkerCounter);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Fax);
            // The fax total is the sum of three entries: readings of 10, 4 and 0 give 14.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Copies);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // After the probe below, loopFirst holds the first row index whose ID reply is empty,
            // so rows 1 through loopFirst - 1 are the ones present.
            int loopFirst = 0;
            int reportIDAux = 0;

            //busca o total de itens do result list
            do { loopFirst++; } while (!string.IsNullOrEmpty(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + loopFirst.ToString(), _printerDevice).ToString()));

            // Example: rows 1 to 3 answer and row 4 is empty, so loopFirst is 4 and this loop
            // visits rows 1, 2 and 3. Each ID is read twice, once in the probe and once here.
            // Because the probe stops at the first empty row, rows after a gap are never visited.
            for (int loopResultList = 1; loopResultList < (loopFirst); loopResultList++)
            {
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + loopResultList.ToString(), _printerDevice).ToString(), out reportIDAux))
                {
                    // Several IDs share one counter type. A device reporting both 26 and 893
                    // therefore yields two Monitoration counters, and how they combine is up to
                    // Statistic.AddCounter. IDs not listed fall to the default case and add
                    // nothing.
                    switch (reportIDAux)
                    {
                        case 999://Total de paginas imprimidas incluindo relatorios e copias
                            counter = new Counter(CounterType.Printed);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + loopResultList.ToString(), _printerDevice);

                            // For a device not flagged as color, Mono is set equal to Total; color
                            // devices leave Mono untouched. The same rule is repeated in every
                            // case below.
                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 26:  //printer counter
                        case 893://printer counter mono
                        case 894://printer counter color
                            counter = new Counter(CounterType.Monitoration);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + loopResultList.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);

                            break;
                        case 898://mono printer counter    
                            counter = new Counter(CounterType.monitorationMono);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + loopResultList.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);

                            break;
                        case 27://copy counter
                            counter = new Counter(CounterType.copyTotal);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + loopResultList.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 25://fax printer                        
                        case 910://fax counter 
                            counter = new Counter(CounterType.FaxMono);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + loopResultList.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);

                            break;
                        case 46: //List counter
                            counter = new Counter(CounterType.listMono);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + loopResultList.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 45:                           
                        case 100:
                        case 899://mono copy counter
                            counter = new Counter(CounterType.CopyMono);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + loopResultList.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 890: //total de paginas imprimidas
                            counter = new Counter(CounterType.reportPrinted);
                            // This case and the next add the reading onto the new counter's
                            // starting Total instead of assigning it.
                            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + loopResultList.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);

                            break;
                        case 891: //Paginas imprimidas da impressora 
                            counter = new Counter(CounterType.printerMono);
                            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + loopResultList.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);

                            break;
                        case 2:    //MCL_Send counter  
                        case 892:  //MCL_Send counter mono/color
                            counter = new Counter(CounterType.reportFax);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + loopResultList.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);

                            break;
                        case 3://Fax_Receive counter
                        case 909:
                            counter = new Counter(CounterType.reportCopy);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + loopResultList.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 1://Copy counter
                        case 895:
                            counter = new Counter(CounterType.CopyColor);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + loopResultList.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 903://Scanner counter
                            counter = new Counter(CounterType.Media);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + loopResultList.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }
}
