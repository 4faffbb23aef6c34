/*
 * Handles one HP colour multifunction model for the printer monitor. It reports fixed
 * capabilities, reads firmware text over SNMP, and reworks the supply and counter lists after the
 * HPStatistics base loaders have run. Every member works on the single PrinterDevice passed to the
 * constructor: it sets that device's flags and edits its SuppliesList and CountersList in place.
 * LoadSuppliesList and LoadCountersList each call the base version first and only then classify,
 * retype, remove or append entries. LoadCountersList also runs two other HP loaders against the
 * same device before it adds this model's own SNMP counters.
 */
using System;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business.Counters;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    internal class HPColorLaserJetFlowE87640 : HPStatistics
    {
        /// <summary>
        /// Shared target of every method here; capability flags, supplies and counters are all
        /// written onto this one object.
        /// </summary>
        private Host.Business.PrinterDevice _printerDevice;

        public HPColorLaserJetFlowE87640(Host.Business.PrinterDevice printerDevice)
        {

            // The device is stored without any check, so every later call depends on the instance
            // the caller passes in.
            this._printerDevice = printerDevice;
        }

        public override void GetIsCopier()
        {
            // The capability getters query nothing; each one sets its flag to true for this model,
            // whatever the device answers.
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

        /// <summary>
        /// Builds the version text from two SNMP values joined by "¬". Each value passes through
        /// hexToString and loses its first two characters.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                // Both reads happen in one expression, so a failure in either read or in the
                // string handling discards the whole result.
                return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", this._printerDevice).ToString())
                    .Remove(0, 2) + "¬" +
                       hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", this._printerDevice).ToString())
                           .Remove(0, 2);
            }
            catch
            {
                // Any exception, including Remove on a converted string shorter than two
                // characters, is turned into an empty version rather than propagated.
                return string.Empty;
            }
        }

        public override void LoadSuppliesList()
        {

            // The loop below only reclassifies what the base loader put into SuppliesList. The
            // three supplies appended after the loop are never seen by it.
            base.LoadSuppliesList();
           

            // Each supply passes through every check in order, and several checks can match the
            // same description. A later match overwrites ColorantValue, Type or PartNumber set by
            // an earlier one.
            foreach (Supply Supply in _printerDevice.SuppliesList)
            {
                //Black
                if (Supply.Description.ToLower().Contains("noir")
                    || Supply.Description.ToLower().Contains("black")
                    || Supply.Description.ToLower().Contains("negro")
                    || Supply.Description.ToLower().Contains("zwarte")
                    || Supply.Description.ToLower().Contains("czarny")
                    || Supply.Description.ToLower().Contains("negre")
                    || Supply.Description.ToLower().Contains("nero")
                    || Supply.Description.ToLower().Contains("dubh")
                    || Supply.Description.ToLower().Contains("preto"))
                {
                    // The black test, unlike the cyan, magenta and yellow tests, has no Type
                    // condition. Any supply whose lowercased description contains one of those
                    // words gets Black and a part number, whatever its type.
                    Supply.ColorantValue = "Black";
                    Supply.PartNumber = GetPartNumberOnSupply(Supply.Description);
                }



                //Cyan
                if (Supply.Type == SupplyType.ToolCartridgeType &&
                    (Supply.Description.ToLower().Contains("cyan")
                      || Supply.Description.ToLower().Contains("cyaan")
                      || Supply.Description.ToLower().Contains("cian")
                      || Supply.Description.ToLower().Contains("cyjan")
                      || Supply.Description.ToLower().Contains("ciano")
                    ))
                {
                    // Cyan, magenta and yellow are only assigned here to ToolCartridgeType
                    // entries. Toner cartridges are coloured in the separate block further down.
                    Supply.ColorantValue = "Cyan";
                    Supply.PartNumber = GetPartNumberOnSupply(Supply.Description);
                }

                //Magenta
                if (Supply.Type == SupplyType.ToolCartridgeType && Supply.Description.ToLower().Contains("magenta"))
                {
                    Supply.ColorantValue = "Magenta";
                    Supply.PartNumber = GetPartNumberOnSupply(Supply.Description);
                }

                //Yellow
                if (Supply.Type == SupplyType.ToolCartridgeType &&
                    (Supply.Description.ToLower().Contains("jaune")
                      || Supply.Description.ToLower().Contains("yellow")
                      || Supply.Description.ToLower().Contains("gele")
                      || Supply.Description.ToLower().Contains("groc")
                      || Supply.Description.ToLower().Contains("giallo")
                      || Supply.Description.ToLower().Contains("buí")
                      || Supply.Description.ToLower().Contains("amarillo")
                      || Supply.Description.ToLower().Contains("amarelo")
                ))
                {
                    Supply.ColorantValue = "Yellow";
                    Supply.PartNumber = GetPartNumberOnSupply(Supply.Description);
                }

                // OPC UNIT
                if (Supply.Type == SupplyType.OpcUnit)
                {
                    // OPC units keep their type and colorant and only get a part number extracted
                    // from the description.
                    Supply.PartNumber = GetPartNumberOnSupply(Supply.Description);

                }

                //Toner
                if (Supply.Type == SupplyType.TonerOrInkCartridgeType)
                {

                    // For toner entries only the colorant is set and no part number is taken. A
                    // black toner entry still gets its part number from the first black test.
                    if (Supply.Description.ToLower().Contains("cyan")
                      || Supply.Description.ToLower().Contains("cyaan")
                      || Supply.Description.ToLower().Contains("cian")
                      || Supply.Description.ToLower().Contains("cyjan")
                      || Supply.Description.ToLower().Contains("ciano")
                        )
                    {
                        Supply.ColorantValue = "Cyan";

                    }



                    //Magenta
                    if (Supply.Description.ToLower().Contains("magenta"))
                    {
                        Supply.ColorantValue = "Magenta";
                    }

                    //Yellow
                    if (Supply.Description.ToLower().Contains("jaune")
                      || Supply.Description.ToLower().Contains("yellow")
                      || Supply.Description.ToLower().Contains("gele")
                      || Supply.Description.ToLower().Contains("groc")
                      || Supply.Description.ToLower().Contains("giallo")
                      || Supply.Description.ToLower().Contains("buí")
                      || Supply.Description.ToLower().Contains("amarillo")
                      || Supply.Description.ToLower().Contains("amarelo")
                        )
                    {
                        Supply.ColorantValue = "Yellow";
                    }
                }

                //Transfer Belt (Kit)
                if (Supply.Description.ToLower().Contains("courroie de transfert")  ||
                    Supply.Description.ToLower().Contains("transfer belt")  ||
                    Supply.Description.ToLower().Contains("correia de transferencia")  ||
                    Supply.Description.ToLower().Contains("overdrachtband")  ||
                    Supply.Description.ToLower().Contains("pasek transferu")  ||
                    Supply.Description.ToLower().Contains("cinturó de transferència")  ||
                    Supply.Description.ToLower().Contains("cinghia di trasferimento")  ||
                    Supply.Description.ToLower().Contains("crios aistrithe")  ||
                    Supply.Description.ToLower().Contains("correia transf")  
                    )
                {
                    // Retyping here also affects the later checks: an entry moved to
                    // TransferBeltType no longer satisfies the SupplyType.Other test for feed
                    // rollers.
                    Supply.Type = SupplyType.TransferBeltType;
                    Supply.PartNumber = GetPartNumberOnSupply(Supply.Description);
                }

                //Transfer Roller (Kit)
                if (Supply.Description.ToLower().Contains("transferir roletes")  ||
                    Supply.Description.ToLower().Contains("transfer roll")  ||
                    Supply.Description.ToLower().Contains("rolo de transferência")  ||
                    Supply.Description.ToLower().Contains("rouleaux de transfert")  ||
                    Supply.Description.ToLower().Contains("overdrachtbroodje")  ||
                    Supply.Description.ToLower().Contains("rotllo de transferència")  ||
                    Supply.Description.ToLower().Contains("rullo di trasferimento")  ||
                    Supply.Description.ToLower().Contains("rolla aistrithe")
                )
                {
                    // Transfer roller entries are moved out of Other before the roller check below
                    // runs. Without that order, "transfer roll" would also match "roll" and be
                    // turned into ToolFuserType.
                    Supply.Type = SupplyType.ToolTransferRollerType;
                    Supply.PartNumber = GetPartNumberOnSupply(Supply.Description);
                }

                //HP Fuser kit - 110V
                if (Supply.Description.ToLower().Contains("kit de fusion")  ||
                    Supply.Description.ToLower().Contains("fusion kit")  ||
                    Supply.Description.ToLower().Contains("kit do fusor")  ||
                    Supply.Description.ToLower().Contains("fusiekit")  ||
                    Supply.Description.ToLower().Contains("kit de fusio")  ||
                    Supply.Description.ToLower().Contains("kit de fusio")  ||
                    Supply.Description.ToLower().Contains("kit di fusione")  ||
                    Supply.Description.ToLower().Contains("trealamh comhleá")  
                )
                {
                    // Fuser kit entries are given ToolDeveloperUnitType, and unlike the
                    // neighbouring kits they receive no part number.
                    Supply.Type = SupplyType.ToolDeveloperUnitType;
                }

                //Feed_Rollers (use 104)
                if (Supply.Type == SupplyType.Other)
                {
                    // Only entries still typed Other after the checks above reach here.
                    // Roller-like descriptions become ToolFuserType. The short term "rol" is a
                    // plain substring test, so any description containing those letters matches.
                    if (Supply.Description.ToLower().Contains("rouleau")
                        || Supply.Description.ToLower().Contains("roller")
                        || Supply.Description.ToLower().Contains("rodillo")
                        || Supply.Description.ToLower().Contains("rol")
                        || Supply.Description.ToLower().Contains("wałek")
                        || Supply.Description.ToLower().Contains("corró")
                        || Supply.Description.ToLower().Contains("rullo")
                        || Supply.Description.ToLower().Contains("sorcóir")
                        || Supply.Description.ToLower().Contains("rolete separador")
                    )
                    {
                        Supply.Type = SupplyType.ToolFuserType;
                        Supply.PartNumber = GetPartNumberOnSupply(Supply.Description);
                    }
                }
                //Waste Toner container
                if (Supply.Description.ToLower().Contains("ration de toner")
                    || Supply.Description.ToLower().Contains("toner collection unit")
                    || Supply.Description.ToLower().Contains("unidade de coleta de toner")
                    || Supply.Description.ToLower().Contains("unidad de recogida de tóner")
                    || Supply.Description.ToLower().Contains("tonerafvaleenheid")
                    || Supply.Description.ToLower().Contains("unitat de recollida de tòner")
                    || Supply.Description.ToLower().Contains("unità di raccolta del toner")
                    || Supply.Description.ToLower().Contains("aonad bailiúcháin tonóra")
                )
                {
                    // The waste toner check has no type condition, so it can override a type set
                    // by an earlier block for the same entry.
                    Supply.Type = SupplyType.WasteTonerReceptacleType;
                    Supply.PartNumber = GetPartNumberOnSupply(Supply.Description);
                }

                //Cleaning  (K4_Fusor_Sleeved)
                if (Supply.Description.ToLower().Contains("nettoyage")
                    || Supply.Description.ToLower().Contains("limpieza")
                    || Supply.Description.ToLower().Contains("schoonmaak")
                    || Supply.Description.ToLower().Contains("czyszczenie")
                    || Supply.Description.ToLower().Contains("neteja")
                    || Supply.Description.ToLower().Contains("pulizia")
                    || Supply.Description.ToLower().Contains("limpeza")
                    || Supply.Description.ToLower().Contains("glanadh")
                )
                {
                    // Cleaning entries keep their type and colorant; only the part number is
                    // filled in.
                    Supply.PartNumber = GetPartNumberOnSupply(Supply.Description);
                }





            }


            Supply supply;

            // The three extra supplies come from the same SNMP table columns at rows 23, 24 and
            // 25. Each pairs a description read with a level read stored in StatusRemain.
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.23", this._printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.23", this.PrinterDevice);
            // All three extra entries use MaxCapacity -2 and ColorantValue "NoApply" and are typed
            // ToolFuserType.
            supply.MaxCapacity = -2;
            supply.ColorantValue = "NoApply";
            // Only this first extra supply gets a part number; the entries for rows 24 and 25 keep
            // whatever PartNumber a new Supply starts with.
            supply.PartNumber = GetPartNumberOnSupply(supply.Description);
            supply.Type = SupplyType.ToolFuserType;

            // Appended after the classification loop, so these entries keep exactly the values set
            // here.
            _printerDevice.SuppliesList.Add(supply);

            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.24", this._printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.24", this.PrinterDevice);
            supply.MaxCapacity = -2;
            supply.ColorantValue = "NoApply";
            supply.Type = SupplyType.ToolFuserType;

            _printerDevice.SuppliesList.Add(supply);

            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.25", this._printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.25", this.PrinterDevice);
            supply.MaxCapacity = -2;
            supply.ColorantValue = "NoApply";
            supply.Type = SupplyType.ToolFuserType;
            
            _printerDevice.SuppliesList.Add(supply);


        }

        public override void LoadCountersList()
        {
            // Base counters are loaded first so the two passes below can adjust and prune them
            // before other loaders add more.
            base.LoadCountersList();

         
            // Iterating a ToList copy lets Remove run inside the loop without changing the
            // sequence being enumerated.
            foreach (Counter item in _printerDevice.CountersList.ToList())
            {
                if (item.Type.Equals(CounterType.ColorPages))
                {
                    // ColorPages counters keep their other values but have Mono forced to 0.
                    item.Mono = 0;

                }
                if (item.Type.Equals(CounterType.PrintBlackAndWhitePagesCounter))
                {
                    // The base black-and-white counter is dropped here; a replacement of the same
                    // type is added at the end from this model's own SNMP values.
                    _printerDevice.CountersList.Remove(item);
                }
            }

            // Both helper models are built on the same device object, so their LoadCountersList
            // calls write straight into this device's CountersList.
            HPDefaultModel hpModel = new HPDefaultModel(_printerDevice);
            hpModel.LoadCountersList();
            HPDuplexEngine hpDuplex = new HPDuplexEngine(_printerDevice);
            hpDuplex.LoadCountersList();

            // This pass runs after the helper loaders, so it also strips any ClearAlertsCounter
            // entries they added.
            foreach (Counter item in _printerDevice.CountersList.ToList())
            {
                if (item.Type.Equals(CounterType.ClearAlertsCounter))
                {
                    _printerDevice.CountersList.Remove(item);
                }
            }



            // Some totals sum two SNMP reads. For example, values 1200 and 300 give an efficiency
            // total of 1500.
            Counter counter = new Counter(CounterType.IsEfficiencyCounter);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.2.0", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.258.0", _printerDevice);
            // Each counter is handed to Statistic.AddCounter rather than added to the list
            // directly.
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.IsPaperJamsCounter);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.3.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.DocumentsPrintedCounter);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.10.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.CopyCounter);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.27.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Black-and-white pages are the sum of two reads, e.g. 8000 + 500 = 8500, and this
            // re-adds the counter type removed earlier.
            counter = new Counter(CounterType.PrintBlackAndWhitePagesCounter);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.26.0", _printerDevice);
            counter.Total+= SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.282.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Colour pages are also summed from two reads, in the same way as the black-and-white
            // total above.
            counter = new Counter(CounterType.PrintPagesColorCounter);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.25.0", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.281.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ScanCounter);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.101.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
        }

        /// <summary>
        /// Returns the text after the first "HP", found without regard to case, trimmed. For
        /// example, "Toner HP ABC123" gives "ABC123". A description without "hp" gives an empty
        /// string.
        /// </summary>
        private string GetPartNumberOnSupply(string description)
        {
            if (description.ToLower().Contains("hp"))
            {
                // The match is a plain substring, so "hp" inside a longer word also counts, and
                // everything after it is returned. Adding 2 skips the two letters, and Trim drops
                // the space that follows them.
                return description.Substring(description.IndexOf("HP", StringComparison.OrdinalIgnoreCase)+2).Trim();
            }
            return string.Empty;
        }
    }
}
