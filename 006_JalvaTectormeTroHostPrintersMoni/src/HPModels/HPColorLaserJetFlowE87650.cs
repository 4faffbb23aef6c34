namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;
    using JalvaTec.tormeTro.Host.Business.Supplies;

    /// <summary>
    /// Class that stores the descriptions of the Counters for the printer.
    /// </summary>
    /// <seealso cref="JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPStatistics" />
    internal class HPColorLaserJetFlowE87650 : HPStatistics
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HPColorLaserJetFlowE87650"/> class.
        /// </summary>
        /// <param name="printerDevice">The printer device.</param>
        public HPColorLaserJetFlowE87650(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        /// <summary>
        /// Capacity of device, rewrite function for copier.
        /// </summary>
        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }

        /// <summary>
        /// Capacity of device, rewrite function for fax machine.
        /// </summary>
        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }

        /// <summary>
        /// Capacity of device, rewrite function for color printing.
        /// </summary>
        public override void GetIsColor()
        {
            this._printerDevice.IsColor = true;
        }

        /// <summary>
        /// Capacity of device, rewrite function for duplex printing.
        /// </summary>
        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }

        /// <summary>
        /// Capacity of device, rewrite function for scanner.
        /// </summary>
        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }

        /// <summary>
        /// Gets the firmware version.
        /// </summary>
        /// <returns></returns>
        public override string GetFirmwareVersion()
        {
            try
            {
                // Two separate objects are read, and the result keeps their order, the ".5.0"
                // value before the "¬" and the ".6.0" value after it.
                var revisionDateEpsn = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", this._printerDevice);
                var revisionDateHP = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", this._printerDevice);
                // Both responses are converted with hexToString and their first two characters are
                // dropped before joining with "¬". A response of fewer than two characters makes
                // Remove throw, and the catch then returns an empty string.
                return (this.hexToString(revisionDateEpsn.ToString()).Remove(0, 2))  + "¬" + (this.hexToString(revisionDateHP.ToString()).Remove(0, 2));
            }
            catch
            {
                // Any failure, whether in either SNMP read or in the string handling, gives an
                // empty version instead of an exception, so callers cannot tell "no answer" from
                // "empty version".
                return String.Empty;
            }
        }

        /// <summary>
        /// Loads the supplies list.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // load device spply void LoadSuppliesList()
            base.LoadSuppliesList();

            // Every matched block below runs regardless of earlier matches, so a description that
            // hits several lists ends with the values set by the last matching block in this
            // order.
            foreach (Supply variabe in this._printerDevice.SuppliesList)
            {
                #region // Colour assignment

                // Colour black assignment
                if (variabe.Description.ToLower().Contains("preto") || variabe.Description.ToLower().Contains("black") ||
                    variabe.Description.ToLower().Contains("negro") ||
                    variabe.Description.ToLower().Contains("zwart") ||
                    variabe.Description.ToLower().Contains("czarny") ||
                    variabe.Description.ToLower().Contains("negre") ||
                    variabe.Description.ToLower().Contains("nero") ||
                    variabe.Description.ToLower().Contains("noir") ||
                    variabe.Description.ToLower().Contains("dubh"))
                {
                   // Matching is by substring on the lowercased description, so any description
                   // containing one of these words, such as "black drum", also gets this colorant.
                   variabe.ColorantValue = "black";
                }

                // Colour cyan assignment
                if (variabe.Description.ToLower().Contains("ciano") || variabe.Description.ToLower().Contains("cyan") ||
                    variabe.Description.ToLower().Contains("cian") ||
                    variabe.Description.ToLower().Contains("cyaan") ||
                    variabe.Description.ToLower().Contains("cyjan") ||
                    variabe.Description.ToLower().Contains("ciano"))
                {
                    // A description containing both a black word and a cyan word ends as cyan,
                    // because this block runs after the black block and overwrites it.
                    variabe.ColorantValue = "cyan";
                }

                // Colour magenta assignment
                if (variabe.Description.ToLower().Contains("magenta"))
                {
                    variabe.ColorantValue = "magenta";
                }

                // Colour yellow assignment
                if (variabe.Description.ToLower().Contains("amarelo") || variabe.Description.ToLower().Contains("yellow") ||
                    variabe.Description.ToLower().Contains("amarillo") ||
                    variabe.Description.ToLower().Contains("geel") ||
                    variabe.Description.ToLower().Contains("żółty") ||
                    variabe.Description.ToLower().Contains("groc") ||
                    variabe.Description.ToLower().Contains("giallo") ||
                    variabe.Description.ToLower().Contains("jaune") ||
                    variabe.Description.ToLower().Contains("bui"))
                {
                    // The yellow block runs last, so its words take precedence over every earlier
                    // colour match. A short word such as "bui" matches inside any longer word that
                    // contains it.
                    variabe.ColorantValue = "yellow";
                }

                #endregion # Colour assignment

                #region // Classify supllies to pages coverage

                // ****************************************************************************** Correia transferencia
                if (variabe.Description.ToLower().Contains("correia transf.") ||
                    variabe.Description.ToLower().Contains("transf belt") ||
                    variabe.Description.ToLower().Contains("cinta de transferencia") ||
                    variabe.Description.ToLower().Contains("overdrachtband") ||
                    variabe.Description.ToLower().Contains("pasek transferu") ||
                    variabe.Description.ToLower().Contains("cinturó de transferència") ||
                    variabe.Description.ToLower().Contains("cinghia di trasferimento") ||
                    variabe.Description.ToLower().Contains("courroie de transfert") ||
                    variabe.Description.ToLower().Contains("crios aistrithe"))
                {
                    // Transfer belts get their part number parsed from the description text,
                    // because the type is set here from the description rather than kept from the
                    // earlier load.
                    variabe.Type = SupplyType.TransferUnit;
                    variabe.PartNumber = GetPartNumberFromDescription(variabe.Description);
                }

                // ****************************************************************************** Transfer roller
                if (variabe.Description.ToLower().Contains("transferir roletes") ||
                    variabe.Description.ToLower().Contains("transfer roller") ||
                    variabe.Description.ToLower().Contains("rodillo de transferencia") ||
                    variabe.Description.ToLower().Contains("overdrachtrol") ||
                    variabe.Description.ToLower().Contains("wałek transferowy") ||
                    variabe.Description.ToLower().Contains("corró de transferència") ||
                    variabe.Description.ToLower().Contains("rullo di trasferimento") ||
                    variabe.Description.ToLower().Contains("rouleau de transfert") ||
                    variabe.Description.ToLower().Contains("sorcóir aistrithe"))
                {
                    // A description matching both the belt list and this list ends as
                    // TransferRoller, because this block runs later.
                    variabe.Type = SupplyType.TransferRoller;
                    variabe.PartNumber = GetPartNumberFromDescription(variabe.Description);
                }

                // ****************************************************************************** FuserKit
                if (variabe.Description.ToLower().Contains("kit do fusor") ||
                    variabe.Description.ToLower().Contains("fuser kit") ||
                    variabe.Description.ToLower().Contains("kid de fusor") ||
                    variabe.Description.ToLower().Contains("fuserkit") ||
                    variabe.Description.ToLower().Contains("zestaw utrwalacza") ||
                    variabe.Description.ToLower().Contains("kit de fusió") ||
                    variabe.Description.ToLower().Contains("kit fusore") ||
                    variabe.Description.ToLower().Contains("kit de fusion") ||
                    variabe.Description.ToLower().Contains("trealamh fuser"))
                {
                    // Fuser kits are only retyped here, and no part number is parsed for them in
                    // this block.
                    variabe.Type = SupplyType.Reserved;
                }

                // ****************************************************************************** Waste
                if (variabe.Description.ToLower().Contains("unidade de coleta de toner") ||
                    variabe.Description.ToLower().Contains("toner collection unit") ||
                    variabe.Description.ToLower().Contains("unidad de recogida de tóner") ||
                    variabe.Description.ToLower().Contains("tonerafvaleenheid") ||
                    variabe.Description.ToLower().Contains("moduł zbiorczy tonera") ||
                    variabe.Description.ToLower().Contains("unitat de recollida de tòner") ||
                    variabe.Description.ToLower().Contains("unità di raccolta del toner") ||
                    variabe.Description.ToLower().Contains("unité de collecte de toner") ||
                    variabe.Description.ToLower().Contains("aonad bailiúcháin tonóra"))
                {
                    // The waste unit is retyped by its description, and its part number comes from
                    // the same text.
                    variabe.Type = SupplyType.WasteTonerBottle;
                    variabe.PartNumber = GetPartNumberFromDescription(variabe.Description);
                } 

                // Pickup rollers are typed as FeederRoller and get their part number from the
                // description.
                if (variabe.Description.ToLower().Contains("rolete coletor") ||
                    variabe.Description.ToLower().Contains("pickup roller") ||
                    variabe.Description.ToLower().Contains("rodillo de recogida") ||
                    variabe.Description.ToLower().Contains("oppakrol") ||
                    variabe.Description.ToLower().Contains("rolka pobierająca") ||
                    variabe.Description.ToLower().Contains("corró de recollida") ||
                    variabe.Description.ToLower().Contains("rullo di prelievo") ||
                    variabe.Description.ToLower().Contains("rouleau d'entraînement") ||
                    variabe.Description.ToLower().Contains("sorcóir pickup"))
                {
                    variabe.Type = SupplyType.FeederRoller;
                    variabe.PartNumber = GetPartNumberFromDescription(variabe.Description);
                }         

                // Separator rollers share the FeederRoller type with pickup rollers, so the type
                // alone does not tell the two apart.
                if (variabe.Description.ToLower().Contains("rolete separador") ||
                    variabe.Description.ToLower().Contains("separator roller") ||
                    variabe.Description.ToLower().Contains("rodillo separador") ||
                    variabe.Description.ToLower().Contains("scheidingsrol") ||
                    variabe.Description.ToLower().Contains("rolka separatora") ||
                    variabe.Description.ToLower().Contains("corró separador") ||
                    variabe.Description.ToLower().Contains("rullo separatore") ||
                    variabe.Description.ToLower().Contains("rouleau séparateur") ||
                    variabe.Description.ToLower().Contains("sorcóir deighilteora"))
                {
                    // The separator part number is parsed from the description, the same way as
                    // for the pickup roller.
                    variabe.Type = SupplyType.FeederRoller;
                    variabe.PartNumber = GetPartNumberFromDescription(variabe.Description);
                }

                // Load PN from toner
                if (variabe.Type == SupplyType.PrintCartridge || variabe.Type==SupplyType.TonerCartridge)
                {
                    // Cartridges keep the type set by the base load, and only their part number is
                    // filled from the description here.
                    variabe.PartNumber = GetPartNumberFromDescription(variabe.Description);
                }

                #endregion // Classify supllies to pages coverage

                #region // Drums

                // ****************************************************************************** Drum black
                if (variabe.Description.ToLower().Contains("tambor preto") ||
                    variabe.Description.ToLower().Contains("black drum") ||
                    variabe.Description.ToLower().Contains("tambor negro") ||
                    variabe.Description.ToLower().Contains("zwarte trommel") ||
                    variabe.Description.ToLower().Contains("czarny bęben") ||
                    variabe.Description.ToLower().Contains("tambor negre") ||
                    variabe.Description.ToLower().Contains("tamburo nero") ||
                    variabe.Description.ToLower().Contains("tambour noir") ||
                    variabe.Description.ToLower().Contains("druma dubh"))
                {
                    // The drum blocks set only the part number and leave the type and colour as
                    // they were.
                    variabe.PartNumber = GetPartNumberFromDescription(variabe.Description);
                }

                // ****************************************************************************** transfer kit
                if (variabe.Description.ToLower().Contains("transferir unidade de limpeza") ||
                    variabe.Description.ToLower().Contains("transfer cleaning unit") ||
                    variabe.Description.ToLower().Contains("unidad de limpieza de transferencia") ||
                    variabe.Description.ToLower().Contains("transfer reinigingseenheid") ||
                    variabe.Description.ToLower().Contains("przenieś jednostkę czyszczącą") ||
                    variabe.Description.ToLower().Contains("unitat de neteja de transferència") ||
                    variabe.Description.ToLower().Contains("trasferimento unità di pulizia") ||
                    variabe.Description.ToLower().Contains("unité de nettoyage de transfert") ||
                    variabe.Description.ToLower().Contains("aonad glantacháin aistrithe"))
                {
                    // The transfer cleaning unit keeps its current type and gets only a part
                    // number.
                    variabe.PartNumber = GetPartNumberFromDescription(variabe.Description);
                }

                #endregion // Drums
            }

            // ****************************************************************************** GetUnicTray
            var pickUpDescription = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.23", this._printerDevice).ToString();
            // Index 23 is read directly and appended after the loop, so the keyword rules above
            // never touch it. It is added on every call, even when the description is empty.
            var pickUp =
                new Supply()
                {
                    Description = pickUpDescription,
                    StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.23", this.PrinterDevice),
                    MaxCapacity = -2,
                    Level = -3,
                    PartNumber = GetPartNumberFromDescription(pickUpDescription),
                    Type = SupplyType.FeederRoller
                };
            // The list keeps any entry with the same description added by the base load, because
            // no duplicate check happens before adding.
            this._printerDevice.SuppliesList.Add(pickUp);


            // ****************************************************************************** growing roller and roller separator
            var growRoller = new Supply()
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.24", this._printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.24", this.PrinterDevice),
                MaxCapacity = -2,
                Level = -3,
                Type = SupplyType.FeederRoller
            };
            // Unlike index 23, this entry and the next get no part number. Their MaxCapacity of -2
            // and Level of -3 follow the same pattern as the pickup roller.
            this._printerDevice.SuppliesList.Add(growRoller);


            // ****************************************************************************** transfer roller
            var transferRoller = new Supply()
            {               
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.25", this._printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.25", this.PrinterDevice),
                MaxCapacity = -2,
                Level = -3,
                Type = SupplyType.FeederRoller
            };
            // Index 25 is typed as FeederRoller even though its comment calls it a transfer
            // roller, so it is not counted with the TransferRoller supplies classified above.
            this._printerDevice.SuppliesList.Add(transferRoller);
        }

        /// <summary>
        /// Loads the counters list.
        /// </summary>
        public override void LoadCountersList()
        {
            // load device counter void LoadCountersList()
            base.LoadCountersList();

            // The default and duplex loaders add their counters first, and this model's own
            // readings then replace the overlapping types.
            new HPDefaultModel(this._printerDevice).LoadCountersList();

            new HPDuplexEngine(this._printerDevice).LoadCountersList();

            // ****************************************************************************** delete counters
            foreach (Counter v in this._printerDevice.CountersList.ToList())
            {
                // remove duplication
                if (v.Type == CounterType.ScannedImages)
                {
                    // These three types are removed before being read again below, so each one
                    // appears once, from this model's own objects.
                    this._printerDevice.CountersList.Remove(v);
                }

                // remove duplication
                if (v.Type == CounterType.MediaImpressions)
                {
                    this._printerDevice.CountersList.Remove(v);
                }

                // remove duplication
                if (v.Type == CounterType.MotorRunningAndControlEvents)
                {
                    this._printerDevice.CountersList.Remove(v);
                }
            }

            // ****************************************************************************** Scanned Images
            var scannedImages = new Counter(CounterType.ScannedImages)
                                    {
                                        Mono =
                                            SnmpHelper.GetResponseInt32(
                                                ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.2.0", this._printerDevice),
                                        Color =
                                            SnmpHelper.GetResponseInt32(
                                                ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.2.0", this._printerDevice),
                                        Total =
                                            SnmpHelper.GetResponseInt32(
                                                ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.2.0", this._printerDevice)
                                    };

            // Scanned images are read as three separate values, so Total is not computed from Mono
            // plus Color here.
            Statistic.AddCounter(this._printerDevice, scannedImages);

            // ****************************************************************************** PagesPrinted
            var pagesPrinted = new Counter(CounterType.PagesPrinted)
                                       {
                                           Mono =
                                               SnmpHelper.GetResponseInt32(
                                                   ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.3.0", this._printerDevice),
                                           Color =
                                               SnmpHelper.GetResponseInt32(
                                                   ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.3.0", this._printerDevice),
                                           Total =
                                               SnmpHelper.GetResponseInt32(
                                                   ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.3.0",
                                                   this._printerDevice)
                                       };
            Statistic.AddCounter(this._printerDevice, pagesPrinted);

            // ****************************************************************************** Paper MediaSheetsPicked
            var scannedPagesAutomaticFeeder = new Counter(CounterType.ScannedPagesAutomaticFeeder)
                                     {
                                         Mono =
                                             SnmpHelper.GetResponseInt32(
                                                 ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.10.0", this._printerDevice),
                                         Color =
                                             SnmpHelper.GetResponseInt32(
                                                 ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.10.0", this._printerDevice),
                                         Total =
                                             SnmpHelper.GetResponseInt32(
                                                 ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.10.0",
                                                 this._printerDevice)
                                     };
            Statistic.AddCounter(this._printerDevice, scannedPagesAutomaticFeeder);


            // ****************************************************************************** Paper to copies scanner
            var mediaLoadEvents = new Counter(CounterType.MediaLoadEvents)
                                      {
                                          Mono =
                                              SnmpHelper.GetResponseInt32(
                                                  ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.25.0",
                                                  this._printerDevice),
                                          Color =
                                              SnmpHelper.GetResponseInt32(
                                                  ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.25.0",
                                                  this._printerDevice),
                                          Total =
                                              SnmpHelper.GetResponseInt32(
                                                  ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.25.0",
                                                  this._printerDevice)
                                      };
            Statistic.AddCounter(this._printerDevice, mediaLoadEvents);


            // Paper copies scanner uma letra - one page
            // ****************************************************************************** MediaImpressions
            var mediaImpressions = new Counter(CounterType.MediaImpressions)
                                         {
                                             Mono =
                                                 SnmpHelper.GetResponseInt32(
                                                     ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.26.0",
                                                     this._printerDevice) +
                                                 SnmpHelper.GetResponseInt32(
                                                     ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.282.0",
                                                     this._printerDevice),
                                             Color =
                                                 SnmpHelper.GetResponseInt32(
                                                     ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.26.0",
                                                     this._printerDevice) +
                                                 SnmpHelper.GetResponseInt32(
                                                     ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.282.0",
                                                     this._printerDevice),
                                             Total =
                                                 SnmpHelper.GetResponseInt32(
                                                     ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.26.0",
                                                     this._printerDevice) +
                                                 SnmpHelper.GetResponseInt32(
                                                     ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.282.0",
                                                     this._printerDevice)
                                         };
            Statistic.AddCounter(this._printerDevice, mediaImpressions);

            // Error counter
            // ****************************************************************************** Mota
            var motaErrorPaperJam = new Counter(CounterType.MotorRunningAndControlEvents)
                                        {
                                            Mono =
                                                SnmpHelper.GetResponseInt32(
                                                    ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.27.0",
                                                    this._printerDevice),
                                            Color =
                                                SnmpHelper.GetResponseInt32(
                                                    ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.27.0",
                                                    this._printerDevice),
                                            Total =
                                                SnmpHelper.GetResponseInt32(
                                                    ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.27.0",
                                                    this._printerDevice)
                                        };
            Statistic.AddCounter(this._printerDevice, motaErrorPaperJam);

            // ****************************************************************************** SM number of lines scann
            var smErrorNumberOfLines = new Counter(CounterType.SmNumberOfLinesWithoutJamForDevice)
                                           {
                                               Mono =
                                                   SnmpHelper.GetResponseInt32(
                                                       ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.101.0",
                                                       this._printerDevice),
                                               Color =
                                                   SnmpHelper.GetResponseInt32(
                                                       ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.101.0",
                                                       this._printerDevice),
                                               Total =
                                                   SnmpHelper.GetResponseInt32(
                                                       ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.101.0",
                                                       this._printerDevice)
                                           };
            Statistic.AddCounter(this._printerDevice, smErrorNumberOfLines);

            // ****************************************************************************** ERROR 13.2
            var errorCounter1322022165 = new Counter(CounterType.ERORR1322022165)
                                              {
                                                  Mono =
                                                      SnmpHelper.GetResponseInt32(
                                                          ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.258.0",
                                                          this._printerDevice),
                                                  Color =
                                                      SnmpHelper.GetResponseInt32(
                                                          ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.258.0",
                                                          this._printerDevice),
                                                  Total =
                                                      SnmpHelper.GetResponseInt32(
                                                          ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.258.0",
                                                          this._printerDevice)
                                              };
            Statistic.AddCounter(this._printerDevice, errorCounter1322022165);

            // ****************************************************************************** ERROR 13.2
            var errorCounter1322022166 = new Counter(CounterType.ERORR1322022166)
                                             {
                                                 Mono =
                                                     SnmpHelper.GetResponseInt32(
                                                         ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.281.0",
                                                         this._printerDevice),
                                                 Color =
                                                     SnmpHelper.GetResponseInt32(
                                                         ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.281.0",
                                                         this._printerDevice),
                                                 Total =
                                                     SnmpHelper.GetResponseInt32(
                                                         ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.281.0",
                                                         this._printerDevice)
                                             };
            Statistic.AddCounter(this._printerDevice, errorCounter1322022166);
        }
    }
}
