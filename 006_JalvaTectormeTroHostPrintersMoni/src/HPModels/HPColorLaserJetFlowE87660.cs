/*
 * Models one HP color multifunction device for the monitor. The capability setters mark it as a
 * copier, fax, color, duplex and scan device, and the other overrides read values over SNMP
 * through SnmpHelper into the shared _printerDevice. LoadSuppliesList first lets the base class
 * fill SuppliesList. It then walks that list to retype supplies by keywords in several languages
 * and to fetch part numbers from fixed rows of the Printer MIB supplies table. Last, it appends
 * five maintenance supplies read from rows 23 to 27. LoadCountersList runs shared HP counter
 * loaders, then adds its own counters, each with Total computed as Mono plus Color.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Every override reads from and writes to the _printerDevice field inherited from
    /// HPStatistics, so the constructor must set it before any other call.
    /// </summary>
    class HPColorLaserJetFlowE87660 : HPStatistics
    {
        public HPColorLaserJetFlowE87660(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// The capability setters hard-code the model's features and query nothing from the device.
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
                // Reads two HP-private OIDs, decodes each through hexToString, drops the first two
                // characters of each result and joins the two parts with "¬".
                return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice)).ToString().Remove(0, 2) + "¬" +
                       hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice)).ToString().Remove(0, 2);
            }
            catch
            {
                // Any exception from the reads or the decoding gives an empty version instead of
                // failing the caller; for example, Remove(0, 2) throws on a decoded string shorter
                // than two characters.
                return "";
            }
        }

        public override void LoadSuppliesList()
        {
            // The base call must come first, because the loop below only rewrites the entries it
            // put into SuppliesList.
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Each supply is handled inside its own try, so one bad entry does not stop the
                // rest of the list.
                try
                {
                    // These retyping checks are independent ifs, so a later match overwrites an
                    // earlier one. For example, "transfer roll" also contains "transfer": the
                    // first check sets TransferUnit, and the second then changes it to
                    // TransferRoller.
                    if (supply.Description.ToLower().Contains("courroie de transfert") || supply.Description.ToLower().Contains("transfer") || supply.Description.ToLower().Contains("correia de transferencia"))
                        supply.Type = SupplyType.TransferUnit;

                    if (supply.Description.ToLower().Contains("rouleaux de transfert") || supply.Description.ToLower().Contains("transfer roll") || supply.Description.ToLower().Contains("cinta de transferencia"))
                        supply.Type = SupplyType.TransferRoller;

                    if (supply.Description.ToLower().Contains("kit de fusion") || supply.Description.ToLower().Contains("kit de fusor") || supply.Description.ToLower().Contains("fusion kit"))
                        supply.Type = SupplyType.FuserKit;

                    if (supply.Description.ToLower().Contains("ration de toner") || supply.Description.ToLower().Contains("unidade de coleta de toner"))
                        supply.Type = SupplyType.WasteReceptacle;

                    // Pickup-roller and separation-roller keywords both become Maintenance here.
                    // The Maintenance branch further down tells them apart again to pick their
                    // rows.
                    if (supply.Description.ToLower().Contains("rouleau d'entra") || supply.Description.ToLower().Contains("rolo de entrada") || supply.Description.ToLower().Contains("pickup roller") || supply.Description.ToLower().Contains("rodillo de entrada"))
                        supply.Type = SupplyType.Maintenance;

                    if (supply.Description.ToLower().Contains("paration baa") || supply.Description.ToLower().Contains("rolo separador") || supply.Description.ToLower().Contains("rodillo separador"))
                        supply.Type = SupplyType.Maintenance;


                    // Toner rows are chosen by exact lowercased ColorantValue: black variants use
                    // row 1, cyan row 2, magenta row 3 and yellow row 4. A colorant spelled any
                    // other way keeps the part number the base class gave it.
                    if (supply.Type == SupplyType.TonerCartridge)
                    {
                        if (supply.ColorantValue.ToLower().Equals("black") || supply.ColorantValue.ToLower().Equals("preto") || supply.ColorantValue.ToLower().Equals("negro"))
                        {
                            // The raw description from the device is stored first because
                            // GetPartNumberOnSupply trims supply.PartNumber, not its argument, so
                            // these two assignments must stay in this order.
                            supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                            supply.PartNumber = GetPartNumberOnSupply(supply);
                        }
                        if (supply.ColorantValue.ToLower().Equals("cyan") || supply.ColorantValue.ToLower().Equals("ciano"))
                        {
                            supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
                            supply.PartNumber = GetPartNumberOnSupply(supply);
                        }
                        if (supply.ColorantValue.ToLower().Equals("magenta"))
                        {
                            supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();
                            supply.PartNumber = GetPartNumberOnSupply(supply);
                        }
                        if (supply.ColorantValue.ToLower().Equals("yellow") || supply.ColorantValue.ToLower().Equals("amarillo") || supply.ColorantValue.ToLower().Equals("amarelo"))
                        {
                            supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();
                            supply.PartNumber = GetPartNumberOnSupply(supply);
                        }
                    }
                    // Only the black drum reads a part number, from row 5. The other drums only
                    // have their ColorantValue set to an English color name taken from the
                    // description.
                    if (supply.Type == SupplyType.ImagingEquipment)
                    {
                        if (supply.Description.ToLower().Contains("tambour noir") || supply.Description.ToLower().Contains("tambor negro") || supply.Description.ToLower().Contains("tambor preto") || supply.Description.ToLower().Contains("drum black"))
                        {
                            supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.5", _printerDevice).ToString();
                            supply.PartNumber = GetPartNumberOnSupply(supply);
                            supply.ColorantValue = "Black";
                        }
                        if (supply.Description.ToLower().Contains("cyan") || supply.Description.ToLower().Contains("ciano"))
                        {
                            supply.ColorantValue = "Cyan";
                        }
                        if (supply.Description.ToLower().Contains("magenta"))
                        {
                            supply.ColorantValue = "Magenta";
                        }
                        if (supply.Description.ToLower().Contains("jaune") || supply.Description.ToLower().Contains("amarelo") || supply.Description.ToLower().Contains("amarillo") || supply.Description.ToLower().Contains("yellow"))
                        {
                            supply.ColorantValue = "Yellow";
                        }
                    }
                    // Developer rows are 9 for black, 10 for cyan, 11 for magenta and 12 for
                    // yellow. ColorantValue is rewritten only in the black and yellow branches.
                    if (supply.Type == SupplyType.DEVELOPERCARTRIDGE)
                    {
                        if (supply.Description.ToLower().Contains("noir") || supply.Description.ToLower().Contains("preto") || supply.Description.ToLower().Contains("negro"))
                        {
                            supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.9", _printerDevice).ToString();
                            supply.PartNumber = GetPartNumberOnSupply(supply);
                            supply.ColorantValue = "Black";
                        }
                        if (supply.Description.ToLower().Contains("cyan") || supply.Description.ToLower().Contains("ciano"))
                        {
                            supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.10", _printerDevice).ToString();
                            supply.PartNumber = GetPartNumberOnSupply(supply);
                        }
                        if (supply.Description.ToLower().Contains("magenta"))
                        {
                            supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.11", _printerDevice).ToString();
                            supply.PartNumber = GetPartNumberOnSupply(supply);
                        }
                        if (supply.Description.ToLower().Contains("jaune") || supply.Description.ToLower().Contains("amarelo") || supply.Description.ToLower().Contains("amarillo") || supply.Description.ToLower().Contains("yellow"))
                        {
                            supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.12", _printerDevice).ToString();
                            supply.PartNumber = GetPartNumberOnSupply(supply);
                            supply.ColorantValue = "Yellow";
                        }
                    }
                    // Because && binds before ||, this branch is taken for any supply whose
                    // description contains "belt" or "correia", whatever its type. Only "courroie"
                    // also needs the TransferUnit type.
                    if ((supply.Type == SupplyType.TransferUnit) && supply.Description.ToLower().Contains("courroie") || (supply.Description.ToLower().Contains("belt") || supply.Description.ToLower().Contains("correia")))
                    {
                        supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.13", _printerDevice).ToString();
                        supply.PartNumber = GetPartNumberOnSupply(supply);
                    }
                    // Same grouping as above: "clear" or "limpeza" in the description reads row 14
                    // for any type, while "nettoyage" needs CleanerUnit.
                    if ((supply.Type == SupplyType.CleanerUnit) && supply.Description.ToLower().Contains("nettoyage") || (supply.Description.ToLower().Contains("clear") || supply.Description.ToLower().Contains("limpeza")))
                    {
                        supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.14", _printerDevice).ToString();
                        supply.PartNumber = GetPartNumberOnSupply(supply);
                    }
                    if ((supply.Type == SupplyType.TransferRoller) && supply.Description.ToLower().Contains("rouleaux de transfert") || (supply.Description.ToLower().Contains("transfer roll") || supply.Description.ToLower().Contains("cinta de transferencia")))
                    {
                        supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.15", _printerDevice).ToString();
                        supply.PartNumber = GetPartNumberOnSupply(supply);
                    }
                    // Here only the Portuguese keyword is outside the type test: "unidade de
                    // coleta de toner" alone is enough, while "ration de toner" also needs
                    // WasteReceptacle.
                    if ((supply.Type == SupplyType.WasteReceptacle) && supply.Description.ToLower().Contains("ration de toner") || supply.Description.ToLower().Contains("unidade de coleta de toner"))
                    {
                        supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.17", _printerDevice).ToString();
                        supply.PartNumber = GetPartNumberOnSupply(supply);
                    }
                    if (supply.Type == SupplyType.Maintenance)
                    {
                        // Pickup rollers read row 18 and separation rollers row 19, matched
                        // against the same keywords that set Maintenance earlier.
                        if (supply.Description.ToLower().Contains("rouleau d'entra") || supply.Description.ToLower().Contains("pickup roller") || supply.Description.ToLower().Contains("rodillo de entrada") || supply.Description.ToLower().Contains("rolo de entrada"))
                        {
                            supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.18", _printerDevice).ToString();
                            supply.PartNumber = GetPartNumberOnSupply(supply);
                        }
                        if (supply.Description.ToLower().Contains("paration baa") || supply.Description.ToLower().Contains("separation roll") || supply.Description.ToLower().Contains("rolo separador"))
                        {
                            supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.19", _printerDevice).ToString();
                            supply.PartNumber = GetPartNumberOnSupply(supply);
                        }
                    }

                    // Staple matches read row 20 and also replace the level (column 9) and maximum
                    // capacity (column 8) with that row's values.
                    if ((supply.Type == SupplyType.StapleCartridge) && supply.Description.ToLower().Contains("agrafeuse") || (supply.Description.ToLower().Contains("staple") || supply.Description.ToLower().Contains("grampadora")))
                    {
                        supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.20", _printerDevice).ToString();
                        supply.PartNumber = GetPartNumberOnSupply(supply);

                        supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.20", PrinterDevice);
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.20", PrinterDevice);
                    }
                    // Roller-kit matches read row 23, the same row used for the first appended
                    // maintenance supply below.
                    if ((supply.Type == SupplyType.StapleCartridge) && supply.Description.ToLower().Contains("kit du rouleau") || (supply.Description.ToLower().Contains("kit de rolos") || supply.Description.ToLower().Contains("roller kit")))
                    {
                        supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.23", _printerDevice).ToString();
                        supply.PartNumber = GetPartNumberOnSupply(supply);
                    }
                }
                catch
                {
                    // Any exception in this iteration, such as a null Description, ColorantValue
                    // or PartNumber, clears only the part number. Type and colorant changes
                    // already made to the supply stay.
                    supply.PartNumber = string.Empty;
                }
            }

            // The appended supplies are built outside any try, so a failure here propagates out of
            // LoadSuppliesList. The row-23 supply copies its description into PartNumber and trims
            // it; for example, "Roller Kit HP 123" becomes "123".
            Supply supply2 = new Supply(SupplyType.Maintenance);
            supply2.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.23", _printerDevice).ToString();
            supply2.PartNumber = supply2.Description;
            supply2.PartNumber = GetPartNumberOnSupply(supply2);
            // MaxCapacity is set to the fixed value -2 instead of being read from the device,
            // while StatusRemain comes from the row's level column.
            supply2.MaxCapacity = -2;
            supply2.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.23", _printerDevice);
            Statistic.AddSupply(_printerDevice, supply2);

            // Rows 24 to 27 follow the same pattern but keep no part number.
            supply2 = new Supply(SupplyType.Maintenance);
            supply2.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.24", _printerDevice).ToString();
            supply2.MaxCapacity = -2;
            supply2.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.24", _printerDevice);
            Statistic.AddSupply(_printerDevice, supply2);

            supply2 = new Supply(SupplyType.Maintenance);
            supply2.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.25", _printerDevice).ToString();
            supply2.MaxCapacity = -2;
            supply2.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.25", _printerDevice);
            Statistic.AddSupply(_printerDevice, supply2);

            supply2 = new Supply(SupplyType.Maintenance);
            supply2.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.26", _printerDevice).ToString();
            supply2.MaxCapacity = -2;
            supply2.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.26", _printerDevice);
            Statistic.AddSupply(_printerDevice, supply2);

            supply2 = new Supply(SupplyType.Maintenance);
            supply2.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.27", _printerDevice).ToString();
            supply2.MaxCapacity = -2;
            supply2.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.27", _printerDevice);
            Statistic.AddSupply(_printerDevice, supply2);
        }

        public override void LoadCountersList()
        {
            // The base LoadCountersList is not called. The two shared HP loaders add their
            // counters first, and the counters below are appended after them.
            new HPDefaultModel(_printerDevice).LoadCountersList();
            new HPDuplexEngine(_printerDevice).LoadCountersList();

            Counter counter = new Counter(CounterType.TotalMonochromeFunctions);
            //Soma os valores de duplex para transformar o contador de "Black total" em analógico do AccPac
            counter.Mono =
                SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.2.0", _printerDevice) +
                SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.258.0", _printerDevice);
            //Soma os valores de duplex para transformar o contador de "Color total" em analógico do AccPac
            counter.Color =
                SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.2.0", _printerDevice) +
                SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.258.0", _printerDevice);

            // For example, Mono 1200 and Color 800 give Total 2000.
            counter.Total = counter.Mono + counter.Color;

            Statistic.AddCounter(_printerDevice, counter);

            //-- Fax --//
            //O valor obtido pelo hp 550 era somado com o valor do OID denominado "Measured Brt Monochrome Impressions" que não estava encontrado na MFP
            Counter fax = new Counter(CounterType.TotalFaxes);
            // The fax counter uses index 3 of the HP measured counter group: branch 1 for mono and
            // branch 2 for color.
            fax.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.3.0", _printerDevice); //Print From Fax  -- Measured Brt Monochrome Faxes /
            fax.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.3.0", _printerDevice); //Print From Fax  -- Measured Brt Monochrome Faxes /

            fax.Total = fax.Mono + fax.Color;

            Statistic.AddCounter(_printerDevice, fax);


            //-- Print --//
            // O valor obtido pelo laserjet M525 era o total de sides mais o 46 do HP.Pudence.MainEngineCounter.MiscCounters por isso o ultimo não foi localizado também
            // O 38 nesse caso 38 é 'TotalImpressionsMeasuredByBrt'. Melhor forma encontrada de obter os valores para o contador de Print
            Counter print = new Counter(CounterType.TotalPrints);
            print.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.10.0", _printerDevice); //Print -- Measured Internal Test Prints
            print.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.10.0", _printerDevice); //Print -- Measured Internal Test Prints
            print.Total = print.Mono + print.Color;
            Statistic.AddCounter(_printerDevice, print);

            //-- Cópia --//
            // O valor obtido pelo laserjet M525 era o total de sides mais o 46 do HP.Pudence.MainEngineCounter.MiscCounters por isso o ultimo não foi localizado também
            // O 38 nesse caso 38 é 'TotalImpressionsMeasuredByBrt' e serve tanto para contadores de fax, como de cópia
            Counter copy = new Counter(CounterType.TotalCopies);
            // Each copy color sums index 25 and index 281. For example, 500 mono copies plus 120
            // from index 281 give Mono 620.
            copy.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.25.0", _printerDevice); //Copy -- Measured Brt Monochrome Copies
            copy.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.281.0", _printerDevice); //Tem que se somar com o Black Duplex ou não vai bater o valor
            copy.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.25.0", _printerDevice); //Copy -- Measured Brt Color Copies 
            copy.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.281.0", _printerDevice); //Tem que se somar com o Color Duplex ou não vai bater o valor
            copy.Total = copy.Mono + copy.Color;
            Statistic.AddCounter(_printerDevice, copy);

            Counter totalPages = new Counter(CounterType.TotalPagesPrinted);
            // The pages-printed counter uses index 101 from the same mono and color branches.
            totalPages.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.101.0", _printerDevice);
            totalPages.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.101.0", _printerDevice);
            totalPages.Total = totalPages.Mono + totalPages.Color;
            Statistic.AddCounter(_printerDevice, totalPages);
        }

        /// <summary>
        /// Tratamento de partnubmer para os tonner. O do oid vem com a descrição da cor também
        /// </summary>
        /// <param name="supply"></param>
        /// <returns></returns>
        private string GetPartNumberOnSupply(Supply supply)
        {
            // Returns the text after the first uppercase "HP", trimmed: for example, "Toner HP
            // 123A" becomes "123A". If "HP" is absent, IndexOf gives -1, so Substring(1) drops
            // only the first character. A null PartNumber throws, which the caller's catch handles
            // inside the loop.
            return supply.PartNumber.Substring(supply.PartNumber.IndexOf("HP") + 2).Trim();
        }

    }
}
