/*
 * Loads counters for one model over SNMP and borrows the supply logic of HL5340D. Print, Fax and
 * Scanner counters read Total and Color and derive Mono as the difference. The Copy counter's
 * colour split comes from bytes 10 to 13 of a dash-separated hex response. It then walks the same
 * code/value table as the other Brother models, adding one counter per recognised row code.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Globalization;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    public class MFC_9460cdn : BrotherStatistics
    {
        public MFC_9460cdn(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        /// <summary>
        /// Builds an HL5340D around the same PrinterDevice, so supply results come from that
        /// class's LoadSuppliesList.
        /// </summary>
        public override void LoadSuppliesList()
        {
            HL5340D lcHL5340D = new HL5340D(_printerDevice);
            lcHL5340D.LoadSuppliesList();
        }

        /// <summary>
        /// Every counter goes to Statistic.AddCounter against this device. Mono is derived from
        /// Total and Color, not read from its own OID.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counter = new Counter(CounterType.Copy);

            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            // Must run after Total is set, because the helper computes Mono as Total minus the
            // colour count it reads.
            SetMonoFromHex(counter);

            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Print);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice);
            // For example, Total 1000 and Color 250 give Mono 750. Nothing here stops the result
            // going negative if Color exceeds Total.
            counter.Mono = counter.Total - counter.Color;

            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Fax);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5", _printerDevice);
            counter.Mono = counter.Total - counter.Color;

            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Scanner);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.7", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.8", _printerDevice);
            counter.Mono = counter.Total - counter.Color;

            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.DIGITALIZATION);

            // The loop adds rows 1 to 3 (i < 4) of this series into DIGITALIZATION's Total.
            string oidTemplate = ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.";

            for (int i = 1; i < 4; i++)
                counter.Total += SnmpHelper.GetResponseInt32(oidTemplate + i.ToString(), _printerDevice);

            Statistic.AddCounter(_printerDevice, counter);

            // Probes .52.1.1.2.N until a response is null or empty. The table rows are then 1 to
            // ilineDuplex - 1.
            int ilineDuplex = 0;
            int iDataDuplex = 0;
            do
            {
                ilineDuplex++;
            } while (!string.IsNullOrEmpty(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + ilineDuplex.ToString(), _printerDevice).ToString()));

            #region DUPLEX
            for (int i = 1; i < ilineDuplex; i++)
            {
                // The code is read with GetResponseInt32 and turned back into text before
                // TryParse, so the switch sees whatever integer that helper returned.
                if (int.TryParse(SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + i.ToString(), _printerDevice).ToString(), out iDataDuplex))
                {
                    // Each listed code picks a counter type, and the count comes from the same
                    // row's .3.N column. Unlisted codes add nothing, and unlike the colour-aware
                    // version, Mono is never set here.
                    switch (iDataDuplex)
                    {
                        case 999:
                            counter = new Counter(CounterType.QTTY_DUPLEX);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice); ;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 26:
                        case 893:
                        case 894:
                        case 898:
                            counter = new Counter(CounterType.QTTY_PRINT);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 27:
                            counter = new Counter(CounterType.QTTY_COPY);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 25:
                        case 910:
                            counter = new Counter(CounterType.QTTY_COPY_SCAN_TO_PRINT);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 46:
                            counter = new Counter(CounterType.USER_FAX_RECEPETION);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 45:
                        case 100:
                        case 899:
                            counter = new Counter(CounterType.ERROR_COPY);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 890:
                            counter = new Counter(CounterType.QTTY_SCAN); 
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 891:
                            counter = new Counter(CounterType.QTTY_FAX);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 2:
                        case 892:
                            counter = new Counter(CounterType.ERROR_FAX);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 3:
                        case 909:
                            counter = new Counter(CounterType.QTTY_COPY_SCAN_TO_FAX);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 1:
                        case 895:
                            counter = new Counter(CounterType.ERROR_FAX_COPY);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 903:
                            counter = new Counter(CounterType.USER_COPY);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Reads a dash-separated hex string and uses tokens 10 to 13, joined in order, as one
        /// big-endian hex number. That number becomes the colour count, and Mono is Total minus it.
        /// </summary>
        private void SetMonoFromHex(Counter c)
        {
            string colorBWResponse = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.10.0", this._printerDevice).ToString();

            // This checks the string produced by ToString. An empty string gets past this test but
            // then fails the length check.
            if (colorBWResponse != null)
            {
                String[] splitted = colorBWResponse.Split('-');
                string hexValue = string.Empty;

                // Fewer than 14 tokens leaves hexValue empty, TryParse then fails and the counter
                // stays unchanged.
                if (splitted.Length >= 14)
                {
                    for (int i = 10; i <= 13; i++)
                    {
                        hexValue += splitted[i];
                    }
                }

                int colorBWCount = 0;

                // For example, tokens "00", "00", "01" and "2C" join to "0000012C", which is 300.
                // Color becomes 300 and Mono becomes Total - 300.
                if (int.TryParse(hexValue, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out colorBWCount))
                {
                    c.Color = colorBWCount;
                    c.Mono = c.Total - c.Color;
                }
            }
        }
    }
}
