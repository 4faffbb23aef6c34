/*
 * Describes one HP color multifunction model to the monitoring host by extending HPStatistics. It
 * marks the device as copier, fax, color, duplex and scanner without asking it, and reads two
 * firmware strings over SNMP. It also reshapes the supply and counter lists the base class builds.
 * Supplies are loaded by the base first, then each entry's lowercase description is matched
 * against keywords in several languages to set colorant, type and part number, and three roller
 * entries read from fixed SNMP indexes are appended. Counters are gathered from the base, the
 * default HP model and the duplex engine, three counter types are stripped, and those types plus
 * further scan, print, feed and error counters are re-read from HP-branch OIDs. Every method reads
 * and writes the single PrinterDevice handed to the constructor.
 */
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
            // Keeps the device that every other member reads and mutates. The overrides below
            // write capability flags, supplies and counters straight onto this instance instead of
            // returning them, so callers see the results through the device object they passed in.
            this._printerDevice = printerDevice;
        }

        /// <summary>
        /// Capacity of device, rewrite function for copier.
        /// </summary>
        public override void GetIsCopier()
        {
            // Set to true without any SNMP query, so the flag holds for this model whatever the
            // device would report. The four capability overrides that follow use the same pattern.
            this._printerDevice.IsCopier = true;
        }

        /// <summary>
        /// Capacity of device, rewrite function for fax machine.
        /// </summary>
        public override void GetIsFax()
        {
            // Fixed to true like the copier flag; nothing is read from the device.
            this._printerDevice.IsFax = true;
        }

        /// <summary>
        /// Capacity of device, rewrite function for color printing.
        /// </summary>
        public override void GetIsColor()
        {
            // Fixed to true, independent of any device response.
            this._printerDevice.IsColor = true;
        }

        /// <summary>
        /// Capacity of device, rewrite function for duplex printing.
        /// </summary>
        public override void GetIsDuplex()
        {
            // Fixed to true; LoadCountersList also pulls counters from HPDuplexEngine for this
            // model.
            this._printerDevice.IsDuplex = true;
        }

        /// <summary>
        /// Capacity of device, rewrite function for scanner.
        /// </summary>
        public override void GetIsScan()
        {
            // Fixed to true; LoadCountersList reads scanned-image and feeder-scan counters for
            // this model.
            this._printerDevice.IsScan = true;
        }

        /// <summary>
        /// Gets the firmware version.
        /// </summary>
        /// <returns></returns>
        public override string GetFirmwareVersion()
        {
            // Any exception from the two SNMP reads, the hex conversion or the trimming is
            // swallowed. A device that doesn't answer yields an empty string instead of an error.
            try
            {
                // The two OIDs differ only in the index before the trailing .0 (5 and 6), and the
                // returned value combines both readings.
                var revisionDateEpsn = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", this._printerDevice);
                var revisionDateHP = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", this._printerDevice);
                // Each response is turned into text, passed through hexToString, and loses its
                // first two characters before the two pieces are joined with "¬". For example,
                // converted strings "xxA1" and "xxB2" give "A1¬B2". A converted string shorter
                // than two characters makes Remove throw ArgumentOutOfRangeException, and a null
                // response fails on ToString; both land in the catch below.
                return (this.hexToString(revisionDateEpsn.ToString()).Remove(0, 2))  + "¬" + (this.hexToString(revisionDateHP.ToString()).Remove(0, 2));
            }
            catch
            {
                // Returned when either read or conversion fails, so the method never produces half
                // of the combined value.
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

            // Edits in place each Supply the base call loaded. Every test lowercases the
            // description first, and all keywords are lowercase, so matching ignores case: "Black
            // Cartridge" matches "black". A null Description would throw on ToLower, and nothing
            // in this method catches it. The checks are separate ifs, not else-ifs, so when a
            // description matches several groups the last assignment wins.
            foreach (Supply supply in this._printerDevice.SuppliesList)
            {
                #region // Colour assignment

                // Colour black assignment
                if (supply.Description.ToLower().Contains("preto") || supply.Description.ToLower().Contains("black") ||
                    supply.Description.ToLower().Contains("negro") ||
                    supply.Description.ToLower().Contains("zwart") ||
                    supply.Description.ToLower().Contains("czarny") ||
                    supply.Description.ToLower().Contains("negre") ||
                    supply.Description.ToLower().Contains("nero") ||
                    supply.Description.ToLower().Contains("noir") ||
                    supply.Description.ToLower().Contains("dubh"))
                {
                   // Any listed language's word for black sets the colorant. The cyan, magenta and
                   // yellow tests run afterwards, so a description such as "cyan/black kit" is
                   // first set to black and then overwritten with cyan.
                   supply.ColorantValue = "black";
                }

                // Colour cyan assignment
                if (supply.Description.ToLower().Contains("ciano") || supply.Description.ToLower().Contains("cyan") ||
                    supply.Description.ToLower().Contains("cian") ||
                    supply.Description.ToLower().Contains("cyaan") ||
                    supply.Description.ToLower().Contains("cyjan") ||
                    supply.Description.ToLower().Contains("ciano"))
                {
                    // Runs after the black test, so it replaces black on a description that
                    // contains words from both groups.
                    supply.ColorantValue = "cyan";
                }

                // Colour magenta assignment
                if (supply.Description.ToLower().Contains("magenta"))
                {
                    // Only one keyword is tested. Matching is by substring, so "magenta" anywhere
                    // in the description counts.
                    supply.ColorantValue = "magenta";
                }

                // Colour yellow assignment
                if (supply.Description.ToLower().Contains("amarelo") || supply.Description.ToLower().Contains("yellow") ||
                    supply.Description.ToLower().Contains("amarillo") ||
                    supply.Description.ToLower().Contains("geel") ||
                    supply.Description.ToLower().Contains("żółty") ||
                    supply.Description.ToLower().Contains("groc") ||
                    supply.Description.ToLower().Contains("giallo") ||
                    supply.Description.ToLower().Contains("jaune") ||
                    supply.Description.ToLower().Contains("bui"))
                {
                    // Last colour test, so a yellow keyword wins over any earlier colour match on
                    // the same supply. Matching is by substring, so the short keywords in this
                    // group also hit inside longer words that contain them.
                    supply.ColorantValue = "yellow";
                }

                #endregion # Colour assignment

                #region // Classify supllies to pages coverage

                // ****************************************************************************** Correia transferencia
                if (supply.Description.ToLower().Contains("correia transf.") ||
                    supply.Description.ToLower().Contains("transf belt") ||
                    supply.Description.ToLower().Contains("cinta de transferencia") ||
                    supply.Description.ToLower().Contains("overdrachtband") ||
                    supply.Description.ToLower().Contains("pasek transferu") ||
                    supply.Description.ToLower().Contains("cinturó de transferència") ||
                    supply.Description.ToLower().Contains("cinghia di trasferimento") ||
                    supply.Description.ToLower().Contains("courroie de transfert") ||
                    supply.Description.ToLower().Contains("crios aistrithe"))
                {
                    // Replaces whatever type the base assigned. The part number is then parsed
                    // from the same description text by the inherited
                    // GetPartNumberFromDescription.
                    supply.Type = SupplyType.TransferUnit;
                    supply.PartNumber = GetPartNumberFromDescription(supply.Description);
                }

                // ****************************************************************************** Transfer roller
                if (supply.Description.ToLower().Contains("transferir roletes") ||
                    supply.Description.ToLower().Contains("transfer roller") ||
                    supply.Description.ToLower().Contains("rodillo de transferencia") ||
                    supply.Description.ToLower().Contains("overdrachtrol") ||
                    supply.Description.ToLower().Contains("wałek transferowy") ||
                    supply.Description.ToLower().Contains("corró de transferència") ||
                    supply.Description.ToLower().Contains("rullo di trasferimento") ||
                    supply.Description.ToLower().Contains("rouleau de transfert") ||
                    supply.Description.ToLower().Contains("sorcóir aistrithe"))
                {
                    // Runs after the belt test. A description matching both groups ends as
                    // TransferRoller, with its part number parsed again from the same text.
                    supply.Type = SupplyType.TransferRoller;
                    supply.PartNumber = GetPartNumberFromDescription(supply.Description);
                }

                // ****************************************************************************** FuserKit
                if (supply.Description.ToLower().Contains("kit do fusor") ||
                    supply.Description.ToLower().Contains("fuser kit") ||
                    supply.Description.ToLower().Contains("kid de fusor") ||
                    supply.Description.ToLower().Contains("fuserkit") ||
                    supply.Description.ToLower().Contains("zestaw utrwalacza") ||
                    supply.Description.ToLower().Contains("kit de fusió") ||
                    supply.Description.ToLower().Contains("kit fusore") ||
                    supply.Description.ToLower().Contains("kit de fusion") ||
                    supply.Description.ToLower().Contains("trealamh fuser"))
                {
                    // Only the type changes here. No part number is extracted, so PartNumber keeps
                    // whatever the base or an earlier block in this iteration set.
                    supply.Type = SupplyType.Reserved;
                }

                // ****************************************************************************** Waste
                if (supply.Description.ToLower().Contains("unidade de coleta de toner") ||
                    supply.Description.ToLower().Contains("toner collection unit") ||
                    supply.Description.ToLower().Contains("unidad de recogida de tóner") ||
                    supply.Description.ToLower().Contains("tonerafvaleenheid") ||
                    supply.Description.ToLower().Contains("moduł zbiorczy tonera") ||
                    supply.Description.ToLower().Contains("unitat de recollida de tòner") ||
                    supply.Description.ToLower().Contains("unità di raccolta del toner") ||
                    supply.Description.ToLower().Contains("unité de collecte de toner") ||
                    supply.Description.ToLower().Contains("aonad bailiúcháin tonóra"))
                {
                    // Waste-toner units get their own type, and their part number comes from the
                    // description like the other classified supplies.
                    supply.Type = SupplyType.WasteTonerBottle;
                    supply.PartNumber = GetPartNumberFromDescription(supply.Description);
                } 

                // Pickup rollers and the separator rollers below both map to FeederRoller, so
                // after this loop the two kinds can be told apart only by their description.
                if (supply.Description.ToLower().Contains("rolete coletor") ||
                    supply.Description.ToLower().Contains("pickup roller") ||
                    supply.Description.ToLower().Contains("rodillo de recogida") ||
                    supply.Description.ToLower().Contains("oppakrol") ||
                    supply.Description.ToLower().Contains("rolka pobierająca") ||
                    supply.Description.ToLower().Contains("corró de recollida") ||
                    supply.Description.ToLower().Contains("rullo di prelievo") ||
                    supply.Description.ToLower().Contains("rouleau d'entraînement") ||
                    supply.Description.ToLower().Contains("sorcóir pickup"))
                {
                    supply.Type = SupplyType.FeederRoller;
                    supply.PartNumber = GetPartNumberFromDescription(supply.Description);
                }         

                if (supply.Description.ToLower().Contains("rolete separador") ||
                    supply.Description.ToLower().Contains("separator roller") ||
                    supply.Description.ToLower().Contains("rodillo separador") ||
                    supply.Description.ToLower().Contains("scheidingsrol") ||
                    supply.Description.ToLower().Contains("rolka separatora") ||
                    supply.Description.ToLower().Contains("corró separador") ||
                    supply.Description.ToLower().Contains("rullo separatore") ||
                    supply.Description.ToLower().Contains("rouleau séparateur") ||
                    supply.Description.ToLower().Contains("sorcóir deighilteora"))
                {
                    // Same outcome as the pickup block: FeederRoller plus a part number parsed
                    // from the description.
                    supply.Type = SupplyType.FeederRoller;
                    supply.PartNumber = GetPartNumberFromDescription(supply.Description);
                }

                // Load PN from toner
                if (supply.Type == SupplyType.PrintCartridge || supply.Type==SupplyType.TonerCartridge)
                {
                    // Runs after the description checks, so it sees the type as already changed in
                    // this iteration. A cartridge typed by the base is still handled here only if
                    // none of the blocks above replaced its type.
                    supply.PartNumber = GetPartNumberFromDescription(supply.Description);
                }

                #endregion // Classify supllies to pages coverage

                #region // Drums

                // ****************************************************************************** Drum black
                if (supply.Description.ToLower().Contains("tambor preto") ||
                    supply.Description.ToLower().Contains("black drum") ||
                    supply.Description.ToLower().Contains("tambor negro") ||
                    supply.Description.ToLower().Contains("zwarte trommel") ||
                    supply.Description.ToLower().Contains("czarny bęben") ||
                    supply.Description.ToLower().Contains("tambor negre") ||
                    supply.Description.ToLower().Contains("tamburo nero") ||
                    supply.Description.ToLower().Contains("tambour noir") ||
                    supply.Description.ToLower().Contains("druma dubh"))
                {
                    // Drum descriptions keep their existing type; only the part number is filled
                    // in from the description.
                    supply.PartNumber = GetPartNumberFromDescription(supply.Description);
                }

                // ****************************************************************************** transfer kit
                if (supply.Description.ToLower().Contains("transferir unidade de limpeza") ||
                    supply.Description.ToLower().Contains("transfer cleaning unit") ||
                    supply.Description.ToLower().Contains("unidad de limpieza de transferencia") ||
                    supply.Description.ToLower().Contains("transfer reinigingseenheid") ||
                    supply.Description.ToLower().Contains("przenieś jednostkę czyszczącą") ||
                    supply.Description.ToLower().Contains("unitat de neteja de transferència") ||
                    supply.Description.ToLower().Contains("trasferimento unità di pulizia") ||
                    supply.Description.ToLower().Contains("unité de nettoyage de transfert") ||
                    supply.Description.ToLower().Contains("aonad glantacháin aistrithe"))
                {
                    // Like the drum block, leaves the type untouched and only parses the part
                    // number.
                    supply.PartNumber = GetPartNumberFromDescription(supply.Description);
                }

                #endregion // Drums
            }

            // ****************************************************************************** GetUnicTray
            var pickUpDescription = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.23", this._printerDevice).ToString();
            // Built after the loop, so the keyword classification above never touches it. The
            // description and remaining-value OIDs share the final index 23. Capacity and level
            // are fixed values rather than device readings, and the part number is parsed from the
            // fetched description. A null description response would fail on ToString before this
            // object is created.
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
            // Appended after the base entries. Each call of this method adds this entry and the
            // two below to the list again.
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
            // Same shape as the entry above, but both OIDs end in index 24. No part number is set,
            // so PartNumber stays at whatever a new Supply starts with.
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
            // Index 25, also typed FeederRoller with no part number, so all three appended entries
            // share that type.
            this._printerDevice.SuppliesList.Add(transferRoller);
        }

        /// <summary>
        /// Loads the counters list.
        /// </summary>
        public override void LoadCountersList()
        {
            // load device counter void LoadCountersList()
            base.LoadCountersList();

            // Builds the default HP model on the same device, so its counters land in the shared
            // list after those the base added.
            new HPDefaultModel(this._printerDevice).LoadCountersList();

            // The duplex engine adds its counters next. The removal pass below runs after all
            // three sources, so it strips matching entries no matter which source added them.
            new HPDuplexEngine(this._printerDevice).LoadCountersList();

            // ****************************************************************************** delete counters
            foreach (Counter v in this._printerDevice.CountersList.ToList())
            {
                // remove duplication
                if (v.Type == CounterType.ScannedImages)
                {
                    // The loop walks a ToList snapshot, so removing from the live list here
                    // doesn't break the enumeration. Every ScannedImages entry is removed, and the
                    // type is rebuilt below from HP-branch OIDs.
                    this._printerDevice.CountersList.Remove(v);
                }

                // remove duplication
                if (v.Type == CounterType.MediaImpressions)
                {
                    // Same removal for MediaImpressions, which is rebuilt below as a sum of two
                    // readings per field.
                    this._printerDevice.CountersList.Remove(v);
                }

                // remove duplication
                if (v.Type == CounterType.MotorRunningAndControlEvents)
                {
                    // Same removal for MotorRunningAndControlEvents, which is read again below
                    // from the counter segment 27.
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

            // All counters built here follow one OID pattern: the segment after 38 is 1 for Mono,
            // 2 for Color and 13 for Total, and the next segment picks the counter (here 2). Each
            // counter is registered through Statistic.AddCounter rather than added to the list
            // directly.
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
            // Same pattern with counter segment 3, registered as PagesPrinted.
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
            // Counter segment 10. It is stored under ScannedPagesAutomaticFeeder, the type passed
            // to the constructor, whatever the banner above says.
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
            // Counter segment 25, stored as MediaLoadEvents.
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
            // Each field adds the readings of counter segments 26 and 282 from the same column.
            // For example, Mono of 1000 from .1.26.0 plus 250 from .1.282.0 gives 1250. The sums
            // are int additions; in the default unchecked context a total past Int32.MaxValue
            // wraps to a negative value.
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
            // Counter segment 27, stored as MotorRunningAndControlEvents to replace the entries
            // removed earlier.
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
            // Counter segment 101, stored as SmNumberOfLinesWithoutJamForDevice with the same
            // Mono, Color and Total columns.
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
            // Counter segment 258, stored under the enum member ERORR1322022165 as named.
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
            // Counter segment 281 under ERORR1322022166, the last counter this method adds.
            Statistic.AddCounter(this._printerDevice, errorCounter1322022166);
        }
    }
}
