/*
 * Reads supplies and counters for the Lexmark X500. Supply levels come from counting the coloured
 * cells of each bar on the status page, with each cell counted as 20 percent, so five cells mean
 * full. Toner entries already in the list are updated in place. Fuser, transfer and belt entries
 * are created and appended when their bars are found. Counters combine an SNMP total and colour
 * split with a numeric buffer read from the English counter.asp page.
 */
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public sealed class LexmarkX500 : LexmarkStatistics, ILexmarkSupplySetter
    {
        /// <summary>
        /// These are the cell colours passed to CountOccurrencys. Gray is given with every count,
        /// and the supply colours, or green for the other units, mark the filled cells.
        /// </summary>
        private const string gray = "#cccccc"; //the cells alwais are this color
        private const string green = "#00ff00";
        private const string magenta = "#ff00ff";
        private const string cyan = "#00ffff";
        private const string yellow = "#ffff00";
        private const string black = "#000000"; //the letter of black is this color

        public LexmarkX500(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public void SetSupplies(HtmlHelper parser, List<Supply> supplies)
        {
            int? count = default(int?);
            // This maps a lowercased toner description to the colour of its bar cells. Only these
            // four descriptions are updated.
            Dictionary<string, string> libraryToMatchColors = new Dictionary<string, string>();

            libraryToMatchColors.Add("black", black);
            libraryToMatchColors.Add("cyan", cyan);
            libraryToMatchColors.Add("magenta", magenta);
            libraryToMatchColors.Add("yellow", yellow);

            #region Percent Toners
            foreach (var supply in supplies)
            {
                string targetDescription = supply.Description.ToLower();

                if (libraryToMatchColors.ContainsKey(targetDescription))
                {
                    count = parser.CountOccurrencys(supply.Description, libraryToMatchColors[targetDescription], gray);

                    if (count.HasValue)
                    {
                        // Black is given a capacity of 3000 and the other toners 2000.
                        supply.MaxCapacity = targetDescription.Equals("black") ? 3000 : 2000;

                        // Three filled cells give 60 remaining, and for black that becomes a level
                        // of 60 × 3000 / 100 = 1800.
                        supply.StatusRemain = (count.Value * 20);

                        this._calculatePercent(supply);
                    }
                }
                // The count is cleared on each pass so that a value from one supply cannot carry
                // over to the next.
                count = default(int?);
            }
            #endregion

            #region Percents from Other Supplies e

            // Any bar that yields no count produces null, and the loop below skips it.
            Supply[] toner = new []{
                this.CreateFromOccurrency(parser, "fuser", "Fusor", 60000, SupplyType.FuserUnit, green),
                this.CreateFromOccurrency(parser, "transfer", "Unidade FC", 120000, SupplyType.FcPrintUnit, green),
                this.CreateFromOccurrency(parser, "belt cartridge", "Belt Unit", 60000, SupplyType.BeltUnit, green)
            };

            foreach (var supply in toner)
            {
                if (supply != null)
                {
                    supplies.Add(supply);
                }
            }

            #endregion
        }

        private void _calculatePercent(Supply target)
        {
            // The level is the remaining percentage of capacity. For example, 40 remaining of
            // 60000 gives 24000.
            target.Level = (target.StatusRemain * target.MaxCapacity) / 100;
        }

        private Supply CreateFromOccurrency(HtmlHelper parser, string reference, string assignName,
                                           int maxCapacity, SupplyType type, string colorBlock)
        {
            int? count = parser.CountOccurrencys(reference, colorBlock, gray);

            if (count.HasValue)
            {
                var retvSupply = new Supply();

                retvSupply.Description = assignName;
                retvSupply.Type = type;
                retvSupply.StatusRemain = (count.Value * 20);
                retvSupply.MaxCapacity = maxCapacity;
                _calculatePercent(retvSupply);

                return retvSupply;
            }

            return null;
        }

        public override void LoadCountersList()
        {
            HTMLSplitter counterPage = new HTMLSplitter();
            UriBuilder builder = new UriBuilder();

            builder.Host = _printerDevice.IpAddressResolved;
            builder.Scheme = "http";
            builder.Path = "counter.asp";
            builder.Query = "Lang=en-us";

            Counter total = new Counter(CounterType.FeedCount);
            total.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            total.Mono = total.Total;
            // When the colour OID returns a positive value, mono becomes the remainder. For
            // example, a total of 10000 and colour of 2500 give mono 7500. Otherwise the whole
            // total counts as mono.
            total.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.2.1.5.3.0", _printerDevice);

            if (total.Color > 0)
            {
                total.Mono = total.Total - total.Color;
            }

            // The SNMP total is registered before the page download, so it is kept even if the
            // download fails.
            Statistic.AddCounter(_printerDevice, total);

            bool downloaded = counterPage.Download(builder.Uri, false,
                    HtmlHelper.CreateLangCookie(LexmarkLangbar.English));

            if (downloaded)
            {
                // A "|" is added after every ">" and the content is split again before the numeric
                // buffer is read.
                counterPage.Content = counterPage.Content.Replace(">", ">|");

                counterPage = new HTMLSplitter(counterPage.Content, true);

                int[] buffer = null;

                if (counterPage.GetPassBuffer("print", out buffer))
                {
                    // Indices 0 to 8 are needed. The print, colour and copy counters take the
                    // triples at offsets 0, 3 and 6.
                    if (buffer.Length > 8)
                    {
                        var counters = new Counter[]
                        {
                            new Counter(CounterType.PrintPage),
                            new Counter(CounterType.ColorImpressions),
                            new Counter(CounterType.PhotocopierImpressions)
                        };

                        int pass = 0;

                        foreach (var counter in counters)
                        {
                            this.PassBuffer(buffer, pass, counter);
                            Statistic.AddCounter(_printerDevice, counter);

                            pass += 3;
                        }
                    }

                    // Index 11 is needed. The fax impressions at index 10 are added only when
                    // positive, while the fax images at index 11 are always added.
                    if (buffer.Length > 11)
                    {
                        Counter counter = new Counter(CounterType.FaxImpressions);

                        counter.Total = buffer[10];

                        if (counter.Total > 0)
                        {
                            Statistic.AddCounter(_printerDevice, counter);
                        }

                        counter = new Counter(CounterType.FaxImagesReading);
                        counter.Total = buffer[11];

                        Statistic.AddCounter(_printerDevice, counter);
                    }
                }
            }           
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        /// <summary>
        /// Each triple in the buffer is read in the order Total, Color, Mono.
        /// </summary>
        private void PassBuffer(int[] buffer, int offset, Counter counter)
        {
            counter.Total = buffer[offset];
            counter.Color = buffer[offset + 1];
            counter.Mono = buffer[offset + 2];
        }
    }
}
