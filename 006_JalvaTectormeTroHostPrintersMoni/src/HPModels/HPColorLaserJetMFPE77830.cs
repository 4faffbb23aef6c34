/*
 * Handles a colour multifunction model whose capability flags are set to true without querying the
 * device and whose firmware text is built from two SNMP strings. LoadCountersList takes counters
 * from HPDefaultModel and removes its first TwoFacesPage counter. It then lets HPDuplexEngine add
 * its counters, and finally adds total, printer, copy, fax, card, envelope and colour-copy
 * counters. Each of those reads a mono part and a colour part, and uses an alternate OID set when
 * both are zero. LoadSuppliesList runs the base loader, retypes and recolours the entries by
 * keywords in their descriptions, then appends three FeedRoller supplies.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;
    using JalvaTec.tormeTro.Host.Business.Supplies;
    using System;
    using System.Linq;

    public class HPColorLaserJetMFPE77830 : HPStatistics
    {
        public HPColorLaserJetMFPE77830(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        /// <summary>
        /// This getter and the four after it set their flag unconditionally; the result is fixed
        /// for this class and does not depend on any reply.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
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
            try
            {
                // Each reply is converted with hexToString and its first two characters are
                // removed, and the two parts are joined with '¬'. Any failure, including a
                // converted text shorter than two characters, returns an empty string instead of a
                // partial version.
                return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString()).Remove(0, 2) +
                      "¬" + hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString()).Remove(0, 2);
            }
            catch
            {
                return string.Empty;
            }
        }

        public override void LoadCountersList()
        {
            // The default model works on the same device object, so its counters land in this
            // device's CountersList before the adjustments below.
            new HPDefaultModel(_printerDevice).LoadCountersList();

            //Remove o contador de impressões do tipo Duplex.
            foreach (var counter in _printerDevice.CountersList.ToList())
            {
                if (counter.Type == CounterType.TwoFacesPage)
                {
                    _printerDevice.CountersList.Remove(counter);
                    break;
                }
            }

            // This runs after the removal, so any TwoFacesPage counter that HPDuplexEngine adds is
            // kept.
            new HPDuplexEngine(_printerDevice).LoadCountersList();

            #region IMPRESSÕES TOTAIS
            Counter counterTotal = new Counter(CounterType.TotalPages);
            // The mono part and the colour part each sum two OIDs that differ only in the
            // second-to-last component, 2 and 258. For example, mono 1000 + 20 and colour 500 + 5
            // give a Total of 1525.
            counterTotal.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.2.0", _printerDevice);
            counterTotal.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.258.0", _printerDevice);
            counterTotal.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.2.0", _printerDevice);
            counterTotal.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.258.0", _printerDevice);
            counterTotal.Total = counterTotal.Mono + counterTotal.Color;
            // The fallback replaces only Total, and Mono and Color stay at zero. If the alternate
            // OIDs return 800 and 30, Total is 830 while Mono + Color is 0.
            if (counterTotal.Total == 0)
            {
                counterTotal.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.2.0", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.258.0", _printerDevice);
            }
            // No block here checks the value before adding, and no query is wrapped in try. If a
            // read throws, the counters that follow are not added.
            Statistic.AddCounter(_printerDevice, counterTotal);
            #endregion

            #region IMPRESSÕES PRINTER
            // The printer, copy, envelope and colour-copy counters read one OID per colour; the
            // total, fax and card counters read two.
            Counter counterPrinter = new Counter(CounterType.TotalPrinter);
            counterPrinter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.3.0", _printerDevice);
            counterPrinter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.3.0", _printerDevice);
            counterPrinter.Total = counterPrinter.Mono + counterPrinter.Color;
            if (counterPrinter.Total == 0)
            {
                // The single-OID categories fall back to a single alternate OID with the same
                // category component, here 3.
                counterPrinter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.3.0", _printerDevice);
            }
            Statistic.AddCounter(_printerDevice, counterPrinter);
            #endregion

            #region IMPRESSÕES COPIAS

            Counter counterCopy = new Counter(CounterType.CopiedPagesFromAdf);
            counterCopy.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.10.0", _printerDevice);
            counterCopy.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.10.0", _printerDevice);
            counterCopy.Total = counterCopy.Mono + counterCopy.Color;
            if (counterCopy.Total == 0)
            {
                counterCopy.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.10.0", _printerDevice);
            }
            Statistic.AddCounter(_printerDevice, counterCopy);
            #endregion

            #region IMPRESSÕES FAX

            Counter counterFax = new Counter(CounterType.ImageFax);
            counterFax.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.25.0", _printerDevice);
            counterFax.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.281.0", _printerDevice);
            counterFax.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.25.0", _printerDevice);
            counterFax.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.281.0", _printerDevice);
            counterFax.Total = counterFax.Mono + counterFax.Color;
            if (counterFax.Total == 0)
            {
                // The fax fallback sums the two alternate OIDs that match the 25 and 281 pairs
                // read above, as the card block does with 26 and 282.
                counterFax.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.25.0", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.281.0", _printerDevice);
            }
            Statistic.AddCounter(_printerDevice, counterFax);
            #endregion

            #region IMPRESSÕES CARDS
            Counter counterCard = new Counter(CounterType.CardFormat);
            counterCard.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.26.0", _printerDevice);
            counterCard.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.282.0", _printerDevice);
            counterCard.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.26.0", _printerDevice);
            counterCard.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.282.0", _printerDevice);
            counterCard.Total = counterCard.Mono + counterCard.Color;
            if (counterCard.Total == 0)
            {
                counterCard.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.26.0", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.282.0", _printerDevice);
            }
            Statistic.AddCounter(_printerDevice, counterCard);
            #endregion

            #region IMPRESSÕES ENVELOPES
            Counter counterEnvelope = new Counter(CounterType.EnvelopeFormat);
            counterEnvelope.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.27.0", _printerDevice);
            counterEnvelope.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.27.0", _printerDevice);
            counterEnvelope.Total = counterEnvelope.Mono + counterEnvelope.Color;
            if (counterEnvelope.Total == 0)
            {
                counterEnvelope.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.27.0", _printerDevice);
            }
            Statistic.AddCounter(_printerDevice, counterEnvelope);
            #endregion

            #region IMPRESSÕES COPIAS EM COLOR
            // Despite the Color in its type name, this counter stores both parts and their sum,
            // like the other categories.
            Counter counterDigitalCopyFromAdf = new Counter(CounterType.DigitalCopyFromAdfColor);
            counterDigitalCopyFromAdf.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.101.0", _printerDevice);
            counterDigitalCopyFromAdf.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.101.0", _printerDevice);
            counterDigitalCopyFromAdf.Total = counterDigitalCopyFromAdf.Mono + counterDigitalCopyFromAdf.Color;
            if (counterDigitalCopyFromAdf.Total == 0)
            {
                counterDigitalCopyFromAdf.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.101.0", _printerDevice);
            }
            Statistic.AddCounter(_printerDevice, counterDigitalCopyFromAdf);
            #endregion
        }

        public override void LoadSuppliesList()
        {
            // The base loader fills SuppliesList, and the loop below adjusts each of those entries
            // in place.
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Descriptions are lower-cased and matched against phrases in several languages.
                // The keyword checks are separate if statements with no else, so a later match
                // overwrites the Type set by an earlier one.
                if (supply.Description.ToLower().Contains("correa de transfer") || supply.Description.ToLower().Contains("correia transf") ||
                    supply.Description.ToLower().Contains("transfer belt") || supply.Description.ToLower().Contains("courroie de transfert") ||
                    supply.Description.ToLower().Contains("pasek transferu") || supply.Description.ToLower().Contains("overføringsbelte") ||
                    supply.Description.ToLower().Contains("overførselsbælte") || supply.Description.ToLower().Contains("cinturó de transferència") ||
                    supply.Description.ToLower().Contains("cinghia di trasferimento"))
                {
                    supply.Type = SupplyType.TransferKit;
                }
                if (supply.Description.ToLower().Contains("rodillos de trans") || supply.Description.ToLower().Contains("transferir roletes") ||
                    supply.Description.ToLower().Contains("transfer rollers") || supply.Description.ToLower().Contains("rouleaux de transfert") ||
                    supply.Description.ToLower().Contains("overføringsvalser") || supply.Description.ToLower().Contains("overførselsruller") ||
                    supply.Description.ToLower().Contains("rulli di trasferimento") || supply.Description.ToLower().Contains("rolki transferowe") ||
                    supply.Description.ToLower().Contains("rodets de transferència"))
                {
                    supply.Type = SupplyType.TransferRoller;
                }

                if (supply.Description.ToLower().Contains("kit de fusor") || supply.Description.ToLower().Contains("kit do fusor") ||
                    supply.Description.ToLower().Contains("fuser kit") || supply.Description.ToLower().Contains("kit de fusion") ||
                    supply.Description.ToLower().Contains("fikseringssett") || supply.Description.ToLower().Contains("fikseringssæt") ||
                    supply.Description.ToLower().Contains("kit fusore") || supply.Description.ToLower().Contains("zestaw utrwalający"))
                {
                    supply.Type = SupplyType.FuserKit;
                }

                if (supply.Description.ToLower().Contains("unidad de recogida") || supply.Description.ToLower().Contains("unidade de coleta") ||
                    supply.Description.ToLower().Contains("collection unit") || supply.Description.ToLower().Contains("unité de collecte") ||
                    supply.Description.ToLower().Contains("oppsamlingsenhet") || supply.Description.ToLower().Contains("indsamlingsenhed") ||
                    supply.Description.ToLower().Contains("jednostka odbioru") || supply.Description.ToLower().Contains("unitat de recollida") ||
                    supply.Description.ToLower().Contains("unità di raccolta"))
                {
                    supply.Type = SupplyType.WasteTonerCollectionUnit;
                }

                // "rodillo" or "rolete" makes an entry a FeedRoller unless it is already a
                // TransferRoller. "rodillos de transferencia" stays TransferRoller, while "rodillo
                // de alimentación" becomes FeedRoller.
                if ((supply.Description.ToLower().Contains("rodillo") && supply.Type != SupplyType.TransferRoller) ||
                    (supply.Description.ToLower().Contains("rolete") && supply.Type != SupplyType.TransferRoller))
                {
                    supply.Type = SupplyType.FeedRoller;
                }

                // The part number is derived again from the description, except for entries whose
                // description contains "fusor" or whose type is FuserOilBottle; those keep the
                // base loader's value.
                if (!supply.Description.ToLower().Contains("fusor"))
                {
                    if (!supply.Type.Equals(SupplyType.FuserOilBottle))
                    {
                        supply.PartNumber = GetPartNumberFromDescription(supply.Description);
                    }
                }

                // Colour is inferred only when the base loader stored "NoApply", compared without
                // regard to case. The else-if order decides descriptions that name several
                // colours: black wins, then cyan, magenta and yellow. Keywords such as "sort" and
                // "gul" are plain substrings and match inside any word.
                if (supply.ColorantValue.ToLower().Equals("noapply"))
                {
                    if (supply.Description.ToLower().Contains("black") || supply.Description.ToLower().Contains("negro") ||
                        supply.Description.ToLower().Contains("preto") || supply.Description.ToLower().Contains("noir") ||
                        supply.Description.ToLower().Contains("czarny") || supply.Description.ToLower().Contains("svart") ||
                        supply.Description.ToLower().Contains("sort") || supply.Description.ToLower().Contains("negre") ||
                        supply.Description.ToLower().Contains("nero"))
                    {
                        supply.ColorantValue = "black";
                    }
                    else if (supply.Description.ToLower().Contains("cyan") || supply.Description.ToLower().Contains("cian") ||
                             supply.Description.ToLower().Contains("ciano") || supply.Description.ToLower().Contains("cyjan"))
                    {
                        supply.ColorantValue = "cyan";
                    }
                    else if (supply.Description.ToLower().Contains("magenta") || supply.Description.ToLower().Contains("magneta"))
                    {
                        supply.ColorantValue = "magenta";
                    }
                    else if (supply.Description.ToLower().Contains("yellow") || supply.Description.ToLower().Contains("amarillo") ||
                             supply.Description.ToLower().Contains("amarelo") || supply.Description.ToLower().Contains("jaune") ||
                             supply.Description.ToLower().Contains("gul") || supply.Description.ToLower().Contains("groc") ||
                             supply.Description.ToLower().Contains("giallo") || supply.Description.ToLower().Contains("żółty"))
                    {
                        supply.ColorantValue = "yellow";
                    }
                    else
                    {
                        supply.ColorantValue = "NoApply";
                    }
                }
            }

            // Three FeedRoller supplies are appended after the loop from fixed indexes 23, 24 and
            // 25, so the keyword pass above never touches them.
            Supply RollerSupply = new Supply(SupplyType.FeedRoller);
            RollerSupply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.23", _printerDevice).ToString();
            // Only this first roller gets a part number, taken from its description.
            RollerSupply.PartNumber = GetPartNumberFromDescription(RollerSupply.Description);
            RollerSupply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.23", _printerDevice);
            // MaxCapacity is set to -2 and StatusRemain is copied straight from Level, instead of
            // being derived by CalcStatusSupply.
            RollerSupply.MaxCapacity = -2;
            RollerSupply.StatusRemain = RollerSupply.Level;
            // None of the roller reads is in a try. If a query throws, the rollers after it are
            // not added.
            Statistic.AddSupply(_printerDevice, RollerSupply);

            Supply RollerSupplyDuplex = new Supply(SupplyType.FeedRoller);
            RollerSupplyDuplex.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.24", _printerDevice).ToString();
            RollerSupplyDuplex.MaxCapacity = -2;
            RollerSupplyDuplex.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.24", _printerDevice);
            RollerSupplyDuplex.StatusRemain = RollerSupplyDuplex.Level;
            Statistic.AddSupply(_printerDevice, RollerSupplyDuplex);

            Supply RollerPickUpSupplyDuplex = new Supply(SupplyType.FeedRoller);
            RollerPickUpSupplyDuplex.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.25", _printerDevice).ToString();
            RollerPickUpSupplyDuplex.MaxCapacity = -2;
            RollerPickUpSupplyDuplex.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.25", _printerDevice);
            RollerPickUpSupplyDuplex.StatusRemain = RollerPickUpSupplyDuplex.Level;
            Statistic.AddSupply(_printerDevice, RollerPickUpSupplyDuplex);
        }
    }
}
