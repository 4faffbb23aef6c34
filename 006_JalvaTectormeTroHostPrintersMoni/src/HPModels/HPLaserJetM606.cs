/*
 * Adjusts the HP LaserJet M606 statistics on top of the shared HP logic. Supplies loaded by the
 * base class are retyped and given a part number cut from their description. Counters are first
 * loaded by HPFutureSmartDefault, and then an A4 counter is added. That counter is summed from the
 * device's web usage page through HPCountersWebHelper, using keys built from a section name, each
 * HPWebCounterType member name and a column name. The section names depend on whether the page is
 * served in Portuguese.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;
    using JalvaTec.tormeTro.Host.Business.Supplies;
    using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
    using System;

    /// <summary>
    /// Modelo de estatísticas do HP LaserJet M606
    /// </summary>
    internal class HPLaserJetM606 : HPStatistics
    {
        /// <summary>
        /// Stores the device in the inherited field that both overrides below read and write, so it
        /// must be set before either is called.
        /// </summary>
        public HPLaserJetM606(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            // The base load runs first, so whatever it puts into SuppliesList is there before the
            // loop edits each entry in place.
            base.LoadSuppliesList();

            foreach (var supply in this._printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.StapleCartridge)
                {
                     // Staple cartridges get the fixed MaxCapacity value -3, replacing whatever
                     // the field held.
                     supply.MaxCapacity = -3;
                }

                if (supply.Type == SupplyType.ImageUnit)
                {
                    // Image units are reported as toner from here on.
                    supply.Type = SupplyType.Toner;
                }

                // The part number is taken as the last space-separated word of the description.
                // Example: "Item X1234" has its last space at 4, so count is 10 - 4 = 6. Substring
                // gives " X1234" and Trim leaves "X1234", which has five characters and is kept.
                try
                {

                    var index = supply.Description.LastIndexOf(" ");

                    var count = supply.Description.Length - index;

                    var partNumber = supply.Description.Substring(index, count);

                    partNumber = partNumber.Trim();

                    // A last word longer than nine characters is not accepted as a part number and
                    // is stored as an empty string.
                    if (partNumber.Length <= 9)
                    {
                        supply.PartNumber = partNumber;
                    }
                    else
                    {
                        supply.PartNumber = "";
                    }
                }
                catch
                {
                    // A description with no space makes LastIndexOf return -1, so Substring(-1,
                    // ...) throws and ends up here. A null description also lands here. Both cases
                    // leave an empty part number.
                    supply.PartNumber = "";
                }
               
            }
        }

        /// <summary>
        /// Loads the FutureSmart default counters first, then builds an A4 counter from the web
        /// usage page and registers it.
        /// </summary>
        public override void LoadCountersList()
        {
            HPFutureSmartDefault f = new HPFutureSmartDefault(this._printerDevice);

            f.LoadCountersList();

            var counterBlack = new Counter(CounterType.MedidorA4);
            var counterBlack9X13 = new Counter(CounterType.Medidor9X13);
            var counterBlackTotal = new Counter(CounterType.MedidorImpressao);
            var counterBlackCopies = new Counter(CounterType.MedidorCopias);

            var hpWeb = new HPWebParser.HPCountersWebHelper(this._printerDevice);

            // UsePtBrHtml chooses the section names in the keys: Imprimir/Copiar when true,
            // Print/Copy otherwise. The size and column parts of the keys are the same in both
            // branches.
            if (hpWeb.UsePtBrHtml)
            {
                //Impressão
                foreach (HPWebCounterType enumVal in Enum.GetValues(typeof(HPWebCounterType)))
                {
                    // Each HPWebCounterType member name becomes the size part of the key, so
                    // renaming a member changes which table cells are read.
                    var counterTotal = hpWeb.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Imprimir." + enumVal.ToString() + ".Total");
                    var counterBw = hpWeb.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Imprimir." + enumVal.ToString() + ".Monochrome");
                    var counterColor = hpWeb.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Imprimir." + enumVal.ToString() + ".Color");

                    // Every size adds into the print total counter, whatever the paper size.
                    counterBlackTotal.Total += counterTotal;
                    counterBlackTotal.Mono += counterBw;
                    counterBlackTotal.Color += counterColor;

                    // A4 and rotated A4 both feed the A4 counter. Example: print A4 total 100 and
                    // A4Rotated 20, plus copy A4 30 in the loop below, give counterBlack.Total
                    // 150.
                    if (enumVal == HPWebCounterType.A4Rotated || enumVal == HPWebCounterType.A4)
                    {
                        counterBlack.Total += counterTotal;
                        counterBlack.Mono += counterBw;
                        counterBlack.Color += counterColor;
                    }

                    // A3 cells accumulate into the 9X13 counter.
                    if (enumVal == HPWebCounterType.A3)
                    {
                        counterBlack9X13.Total += counterTotal;
                        counterBlack9X13.Mono += counterBw;
                        counterBlack9X13.Color += counterColor;
                    }
                }

                //Cópia
                foreach (HPWebCounterType enumVal in Enum.GetValues(typeof(HPWebCounterType)))
                {
                    // Copy values add onto the same A4 and 9X13 counters used for print, so those
                    // counters end up holding print plus copy.
                    var counterTotal = hpWeb.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Copiar." + enumVal.ToString() + ".Total");
                    var counterBw = hpWeb.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Copiar." + enumVal.ToString() + ".Monochrome");
                    var counterColor = hpWeb.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Copiar." + enumVal.ToString() + ".Color");

                    counterBlackCopies.Total += counterTotal;
                    counterBlackCopies.Mono += counterBw;
                    counterBlackCopies.Color += counterColor;

                    if (enumVal == HPWebCounterType.A4Rotated || enumVal == HPWebCounterType.A4)
                    {
                        counterBlack.Total += counterTotal;
                        counterBlack.Mono += counterBw;
                        counterBlack.Color += counterColor;
                    }

                    if (enumVal == HPWebCounterType.A3)
                    {
                        counterBlack9X13.Total += counterTotal;
                        counterBlack9X13.Mono += counterBw;
                        counterBlack9X13.Color += counterColor;
                    }
                }
            }
            else
            {
                //Impressão
                foreach (HPWebCounterType enumVal in Enum.GetValues(typeof(HPWebCounterType)))
                {
                    // Same accumulation as the Portuguese branch, with the English section name
                    // Print.
                    var counterTotal = hpWeb.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Print." + enumVal.ToString() + ".Total");
                    var counterBw = hpWeb.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Print." + enumVal.ToString() + ".Monochrome");
                    var counterColor = hpWeb.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Print." + enumVal.ToString() + ".Color");

                    counterBlackTotal.Total += counterTotal;
                    counterBlackTotal.Mono += counterBw;
                    counterBlackTotal.Color += counterColor;

                    if (enumVal == HPWebCounterType.A4Rotated || enumVal == HPWebCounterType.A4)
                    {
                        counterBlack.Total += counterTotal;
                        counterBlack.Mono += counterBw;
                        counterBlack.Color += counterColor;
                    }

                    if (enumVal == HPWebCounterType.A3)
                    {
                        counterBlack9X13.Total += counterTotal;
                        counterBlack9X13.Mono += counterBw;
                        counterBlack9X13.Color += counterColor;
                    }
                }

                //Cópia
                foreach (HPWebCounterType enumVal in Enum.GetValues(typeof(HPWebCounterType)))
                {
                    // English counterpart of the copy loop, with the section name Copy.
                    var counterTotal = hpWeb.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Copy." + enumVal.ToString() + ".Total");
                    var counterBw = hpWeb.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Copy." + enumVal.ToString() + ".Monochrome");
                    var counterColor = hpWeb.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Copy." + enumVal.ToString() + ".Color");

                    counterBlackCopies.Total += counterTotal;
                    counterBlackCopies.Mono += counterBw;
                    counterBlackCopies.Color += counterColor;

                    if (enumVal == HPWebCounterType.A4Rotated || enumVal == HPWebCounterType.A4)
                    {
                        counterBlack.Total += counterTotal;
                        counterBlack.Mono += counterBw;
                        counterBlack.Color += counterColor;
                    }

                    if (enumVal == HPWebCounterType.A3)
                    {
                        counterBlack9X13.Total += counterTotal;
                        counterBlack9X13.Mono += counterBw;
                        counterBlack9X13.Color += counterColor;
                    }
                }
            }

            // Registers the combined A4 counter only after both the print and copy loops have
            // finished adding into it.
            Statistic.AddCounter(this._printerDevice, counterBlack);
        }

    }
}
