/*
 * Reads maintenance data from SNMP for this model and turns it into supplies and counters. The
 * maintenance reply can arrive either as hex text or as a raw character string; raw strings are
 * re-rendered as dash-separated hex, and ReadbyteInfoMaintenace then parses the hex into bytes.
 * Supplies go through PrivateMibInfoMaintenance, while LoadCountersList walks the byte records
 * itself and turns recognised IDs into counters, next to three counters read directly. An empty
 * maintenance reply sends supplies back to the base implementation.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using System;
using System.Collections.Generic;

using System.Globalization;
using System.Linq;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    public class ADS3600W : BrotherStatistics
    {

        /// <summary>
        /// Tracer for this device, keyed by its AddressName; raw replies and each parsed token are
        /// written to it, so a reply that fails to parse can be inspected.
        /// </summary>
        TraceHelper _trace;

        public ADS3600W(Host.Business.PrinterDevice printerDevice)
        {
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            string brInfoMaintenance = SnmpHelper.GetResponse(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();
            _trace.Write("brInfoMaintenance = " + brInfoMaintenance);

            // A blank reply falls back to the base supply loader and skips parsing entirely.
            if (brInfoMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }

            try
            {
                //Sometimes the return value is a string, code 28591 erases that
                if (!(brInfoMaintenance.ToLower().Contains(" ff")) &&
                    !(brInfoMaintenance.ToLower().Contains("-ff")))
                {
                    // Text that already contains an " ff" or "-ff" token is taken as hex.
                    // Otherwise each character becomes one byte, and BitConverter.ToString renders
                    // the bytes as upper-case pairs joined by '-', e.g. characters with codes 1
                    // and 4 become "01-04".
                    brInfoMaintenance = System.BitConverter.ToString(Encoding.GetEncoding(28591)
                                                                             .GetBytes(brInfoMaintenance.Trim()));

                    _trace.Write("brInfoMaintenance02 = " + brInfoMaintenance);

                    //Fix simplificação
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00")
                                                         .Replace("01-04-20-20", "01-04-00-00")
                                                         .Replace("01-04-20", "01-04-00");

                    // Together with the statement above, this rewrites 20 bytes that directly
                    // follow 01-04, 01-03 or 01-02 into 00, longest pattern first. If the shortest
                    // ran first, "01-04-20-20-20" would become "01-04-00-20-20", and the remaining
                    // 20s would stay.
                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00")
                                                         .Replace("01-03-20", "01-03-00");

                    brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");
                }

                // The parser is built from the byte list, and SuppliesList is taken only after
                // DoParser has run.
                PrivateMibInfoMaintenance parser = new PrivateMibInfoMaintenance(ReadbyteInfoMaintenace(brInfoMaintenance));
                parser.DoParser();
                _printerDevice.SuppliesList = parser.SuppliesList;
            }
            catch (Exception e)
            {
                // Any failure, including a token that byte.Parse rejects, is rethrown as a plain
                // Exception. Its message carries the reply text plus the inner message and stack
                // trace; the original is not attached as InnerException.
                throw new Exception("brInfoMaintenance = " + brInfoMaintenance + "\r\n" +
                              "Falha ao realizar parser do info maintenance: " + e.Message +
                              " Stack trace: " + e.StackTrace);
            }
        }

        private List<byte> ReadbyteInfoMaintenace(string brInfoMaintenance)
        {
            _trace.Write(brInfoMaintenance);
            
            List<byte> retorno = new List<byte>();
            string[] valores = null;
            // Dash is tried first, and if it yields a single piece the text is split on spaces
            // instead. So "01-04" and "01 04" both give two tokens, and a one-byte "01" survives
            // either way.
            valores = brInfoMaintenance.Trim().Split('-');
            if (valores.Length == 1)
            {
                valores = brInfoMaintenance.Trim().Split(' ');

            }
            _trace.Write(valores.Length.ToString());
            foreach (string valor in valores)
            {
                _trace.Write(valor);
                // Each token must be one hex byte: an empty token, such as one from doubled
                // separators, or a value above FF makes byte.Parse throw.
                retorno.Add(byte.Parse(valor, NumberStyles.HexNumber));
            }

            return retorno;
        }

        public override void LoadCountersList()
        {
            //Total copier
            Counter totalCopier = new Counter(CounterType.TotalPrint);
            // Row .3 of this table is registered as CounterType.TotalPrint and copied unchanged
            // into the Total counter below; rows .1 and .2 feed the model-specific print and
            // duplex counters.
            totalCopier.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCopier);

            //Total
            Counter total = new Counter(CounterType.Total);
            total.Total = totalCopier.Total;
            Statistic.AddCounter(_printerDevice, total);

            //Total print
            Counter totalPrint = new Counter(CounterType.ADS3600WTotalPrint);
            totalPrint.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalPrint);

            //Total duplex
            Counter totalDuplex = new Counter(CounterType.ADS3600WTotalDuplex);
            totalDuplex.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalDuplex);


            // This second maintenance source is parsed with the two-byte record header of
            // LoadInfoMaintenances.
            string myValue = SnmpHelper.GetResponse(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.20.0", _printerDevice).ToString();
            if (myValue.Trim() != "")
            {
                GetInfoMainttenanceCounter(LoadInfoMaintenances(myValue));
            }


            // This is the same OID that LoadSuppliesList reads, parsed here with the three-byte
            // header of LoadInfoMaintenancesfull. Both sources add counters, so an ID present in
            // each is passed to AddCounter twice.
            string brInfoMaintenance = SnmpHelper.GetResponse(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();
            if (brInfoMaintenance.Trim() != "")
            {
                GetInfoMainttenanceCounter(LoadInfoMaintenancesfull(brInfoMaintenance));
            }
        }

        private void GetInfoMainttenanceCounter(List<InfoMaintenanceItem> infoMaintenancesList)
        {
            foreach (InfoMaintenanceItem infoMaintenancesItem in infoMaintenancesList)
            {
                // Only items whose ID GetCounterFromInfoMaintenanceItem recognises produce a
                // counter; the rest come back null and are dropped.
                Counter counter = GetCounterFromInfoMaintenanceItem(infoMaintenancesItem);
                if (counter != null)
                {
                    Statistic.AddCounter(_printerDevice, counter);
                }
            }
        }

        private List<InfoMaintenanceItem> LoadInfoMaintenancesfull(string infoMaintenance)
        {
            //Sometimes the return value is a string, code 28591 erases that
            if (!(infoMaintenance.ToLower().Contains(" ff")) &&
                !(infoMaintenance.ToLower().Contains("-ff")))
            {
                // Uses the same raw-string detection as LoadSuppliesList, but without the 20-to-00
                // rewrites.
                infoMaintenance = System.BitConverter.ToString(Encoding.GetEncoding(28591)
                                                                                         .GetBytes(infoMaintenance.Trim()));
            }

            List<byte> infoMaintenancesList = ReadbyteInfoMaintenace(infoMaintenance);
            List<InfoMaintenanceItem> infoMaintenanceFinal = new List<InfoMaintenanceItem>();

            // Records are ID, Tag, Length, then Length content bytes, ended by an FF byte in the
            // ID position. E.g. C1 01 04 00 00 01 F4 FF gives ID C1, Tag 01 and content 00 00 01
            // F4; i becomes 0+4+2, the loop's i++ makes it 7, which is FF, so parsing stops.
            for (int i = 0; i < infoMaintenancesList.Count; i++)
            {
                if (infoMaintenancesList[i] == 0xff)
                {
                    break;
                }

                InfoMaintenanceItem item = new InfoMaintenanceItem();

                item.ID = infoMaintenancesList[i];
                item.Tag = infoMaintenancesList[i + 1];
                item.Length = infoMaintenancesList[i + 2];
                // A header that runs past the end, or a Length larger than the remaining bytes,
                // makes the indexer or GetRange throw. An FF inside content is skipped over and is
                // not taken as the end.
                item.Content = infoMaintenancesList.GetRange(i + 3, item.Length).ToArray();

                infoMaintenanceFinal.Add(item);

                i += item.Length + 2;
            }

            return infoMaintenanceFinal;
        }

        private List<InfoMaintenanceItem> LoadInfoMaintenances(string infoMaintenance)
        {
            //Sometimes the return value is a string, code 28591 erases that
            if (!(infoMaintenance.ToLower().Contains(" ff")) &&
                !(infoMaintenance.ToLower().Contains("-ff")))
            {
                infoMaintenance = System.BitConverter.ToString(Encoding.GetEncoding(28591)
                                                                                         .GetBytes(infoMaintenance.Trim()));
            }

            List<byte> infoMaintenancesList = ReadbyteInfoMaintenace(infoMaintenance);
            List<InfoMaintenanceItem> infoMaintenanceFinal = new List<InfoMaintenanceItem>();

            // Records here are ID, Length and content with no Tag byte, so the jump is Length+1
            // plus the loop's ++. E.g. C3 02 01 2C FF gives ID C3 with content 01 2C, then i lands
            // on 4 and the FF stops the loop.
            for (int i = 0; i < infoMaintenancesList.Count; i++)
            {
                if (infoMaintenancesList[i] == 0xff)
                {
                    break;
                }

                InfoMaintenanceItem item = new InfoMaintenanceItem();

                item.ID = infoMaintenancesList[i];
                item.Length = infoMaintenancesList[i + 1];
                item.Content = infoMaintenancesList.GetRange(i + 2, item.Length).ToArray();

                infoMaintenanceFinal.Add(item);

                i += item.Length + 1;
            }

            return infoMaintenanceFinal;
        }

        private Counter GetCounterFromInfoMaintenanceItem(InfoMaintenanceItem item)
        {
            Counter counter = new Counter();

            // Only IDs C1, C3 and CA map to counters; any other ID returns null.
            switch (item.ID)
            {
                case 0xC1:
                    
                    counter.Type = CounterType.TotalCopierA4;
                    counter.Total = GetCounterValue(item.Content);

                    return counter;
                    
                case 0xC3:
                    
                    counter.Type = CounterType.TotalCopierLetter;
                    counter.Total = GetCounterValue(item.Content);
                    return counter;
                    
                case 0xCA:
                    
                    counter.Type = CounterType.TotaPagesBannerCopy;
                    counter.Total = GetCounterValue(item.Content);

                    return counter;
            }

            return null;
        }

        /// <summary>
        /// Reads 1 to 4 bytes as a big-endian unsigned number, e.g. 00 00 01 F4 is 1*256 + 244 =
        /// 500; empty or longer content yields 0. A 4-byte value above Int32.MaxValue, i.e. a first
        /// byte of 80 or higher, makes Convert.ToInt32 throw OverflowException.
        /// </summary>
        private int GetCounterValue(byte[] content)
        {
            double total = 0;

            if (content.Length == 4)
            {
                total = (Convert.ToDouble(content[0]) * Math.Pow(256, 3));
                total = total + (Convert.ToDouble(content[1]) * Math.Pow(256, 2));
                total = total + (Convert.ToDouble(content[2]) * Math.Pow(256, 1));
                total = total + (Convert.ToDouble(content[3]) * Math.Pow(256, 0));
            }
            else if (content.Length == 3)
            {
                total = (Convert.ToDouble(content[0]) * Math.Pow(256, 2));
                total = total + (Convert.ToDouble(content[1]) * Math.Pow(256, 1));
                total = total + (Convert.ToDouble(content[2]) * Math.Pow(256, 0));
            }
            else if (content.Length == 2)
            {
                total = (Convert.ToDouble(content[0]) * Math.Pow(256, 1));
                total = total + (Convert.ToDouble(content[1]) * Math.Pow(256, 0));
            }
            else if (content.Length == 1)
            {
                total = (Convert.ToDouble(content[0]) * Math.Pow(256, 0));
            }
            else
            {
                total = 0;
            }

            return Convert.ToInt32(total);
        }

        private List<InfoMaintenanceItem> LoadInfoMaintenancesList(string infoMaintenance)
        {
            // Uses the same three-byte-header walk as LoadInfoMaintenancesfull, but the text is
            // parsed as hex directly, with no raw-string conversion.
            List<byte> infoMaintenancesList = ReadbyteInfoMaintenace(infoMaintenance);
            List<InfoMaintenanceItem> infoMaintenanceFinal = new List<InfoMaintenanceItem>();

            for (int i = 0; i < infoMaintenancesList.Count; i++)
            {
                if (infoMaintenancesList[i] == 0xff)
                {
                    break;
                }

                InfoMaintenanceItem item = new InfoMaintenanceItem();

                item.ID = infoMaintenancesList[i];
                item.Tag = infoMaintenancesList[i + 1];
                item.Length = infoMaintenancesList[i + 2];
                item.Content = infoMaintenancesList.GetRange(i + 3, item.Length).ToArray();

                infoMaintenanceFinal.Add(item);

                i += item.Length + 2;
            }

            return infoMaintenanceFinal;
        }
    }
}
