/*
 * Builds this printer's supply list with an SNMP walk of the supplies description column. Each
 * row's type, colorant, level, unit and maximum capacity are read, and the row is added to the
 * device through Statistic.AddSupply. A second pass over the device's SuppliesList parses part and
 * serial numbers out of the description text, overrides capacities for known part numbers and
 * settles each remaining status. A last pass renames toner entries. Counters come from the base
 * class with the mono and color values of total counters zeroed, and all state lives on the
 * PrinterDevice given to the constructor.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    #region Classe XeroxWorkCentre3210
    /// <summary>
    /// Implementação da impressora WorkCentre 3210
    /// </summary>
    class XeroxWorkCentre3210 : XeroxStatistics
    {
        #region Construtor
        /// <summary>
        /// Construtor principal
        /// </summary>
        /// <param name="printerDevice">PrinterDevice</param>
        public XeroxWorkCentre3210(PrinterDevice printerDevice)
		{
			// The overrides below dereference the inherited _printerDevice, so it gets its value
			// here.
			_printerDevice = printerDevice;
		}
        #endregion

        #region Métodos Sobrescritos
        /// <summary>
        /// Carrega lista de contadores
        /// </summary>
        public override void LoadCountersList()
        {
            // The base class fills CountersList first; the loop only adjusts what that call
            // produced, so the order matters.
            base.LoadCountersList (); 
			foreach (Counter counter in _printerDevice.CountersList)
			{
				// Only counters of type Total change: their Mono and Color become 0, and every
				// other field and counter keeps what the base class read.
				if (counter.Type == CounterType.Total)
				{
					counter.Mono = 0;
					counter.Color = 0;
				}
			}
        }

        /// <summary>
        /// Maps a free-text colorant name to a fixed label by case-insensitive substring tests,
        /// with Spanish and Portuguese words for black, cyan and yellow. The tests run in a fixed
        /// order and the first hit wins, so a text holding both "black" and "blue" yields "Black".
        /// A null argument throws, which the caller's outer catch turns into the end of the walk.
        /// </summary>
        private string GetColorantValue(string lexColorValue)
        {
            if (lexColorValue.ToLower().IndexOf("black") > -1 || lexColorValue.ToLower().Contains("negro") || lexColorValue.ToLower().Contains("preto"))
                return "Black";
            if (lexColorValue.ToLower().IndexOf("cyan") > -1  || lexColorValue.ToLower().Contains("ciano"))
                return "Cyan";
            if (lexColorValue.ToLower().IndexOf("magenta") > -1 )
                return "Magenta";
            if (lexColorValue.ToLower().IndexOf("yellow") > -1 || lexColorValue.ToLower().Contains("amarillo") || lexColorValue.ToLower().Contains("amarelo"))
                return "Yellow";
            if (lexColorValue.ToLower().IndexOf("white") > -1)
                return "White";
            if (lexColorValue.ToLower().IndexOf("red") > -1)
                return "Red";
            if (lexColorValue.ToLower().IndexOf("green") > -1)
                return "Green";
            if (lexColorValue.ToLower().IndexOf("blue") > -1)
                return "Blue";

            // Text matching none of the words ends here, e.g. "Gray" gives "NoApply".
            return "NoApply";
        }

		/// <summary>
		/// Carrega lista de suprimentos
		/// </summary>
		public override void LoadSuppliesList()
		{
            // take is the cursor of the walk and is overwritten on each call. The other prefixes
            // end in a dot so that a row index can be appended, e.g. row 3 of takeType becomes
            // ".1.3.6.1.2.1.43.11.1.1.5.1.3".
            string take = ".1.3.6.1.2.1.43.11.1.1.6.1";
            string takeMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string takeCurrentLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string takeType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string takeUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            string takeColor = ".1.3.6.1.2.1.43.12.1.1.4.1.";

            // The walk has no fixed count. It stops when the returned OID leaves the description
            // column, when any call in the outer try throws, or when a description comes back
            // empty.
            while (true)
            {
                Supply s = new Supply();

                try
                {
                    // take is passed by reference, and the check below reads it as the OID of the
                    // value just returned.
                    s.Description = SnmpHelper.GetNextResponse(ref take, _printerDevice).ToString();
                    // Once the walk has left the description column, the value belongs to another
                    // column, so the loop ends without adding this Supply.
                    if (!take.Contains("1.3.6.1.2.1.43.11.1.1.6.1"))
                        break;

                    if (s.Description != null)
                    {
                        s.Description = s.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");

                        // The row index is the last dotted component of that OID, e.g.
                        // ".1.3.6.1.2.1.43.11.1.1.6.1.2" gives 2. It becomes the ClientControlID
                        // and the suffix of every per-row read below, and a non-numeric component
                        // throws and ends the walk.
                        int ctrl = Convert.ToInt32(take.Substring(take.LastIndexOf(".") + 1));
                        s.ClientControlID = ctrl.ToString();
                        // The cast does no range check, so a number with no named SupplyType
                        // member still becomes a SupplyType value.
                        s.Type = (SupplyType)SnmpHelper.GetResponseInt32(takeType + ctrl.ToString(), _printerDevice);
                        // The colorant is found in two steps: first the row's colorant index, then
                        // the name stored at that index in the takeColor column, which
                        // GetColorantValue reduces to a label.
                        s.ColorantIndex = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.3.1." + ctrl.ToString(), _printerDevice);
                        s.ColorantValue = GetColorantValue(SnmpHelper.GetResponse(takeColor + s.ColorantIndex.ToString(), _printerDevice).ToString());
                        s.Level = SnmpHelper.GetResponseInt32(takeCurrentLevel + ctrl.ToString(), _printerDevice);
                        s.Unit =  SnmpHelper.GetResponseInt32(takeUnit + ctrl.ToString(), _printerDevice);
                        s.MaxCapacity = SnmpHelper.GetResponseInt32(takeMaxCapacity + ctrl.ToString(), _printerDevice);

                        // For unit 19 the device's capacity is replaced by -2. That routes a level
                        // above 100 to the -3 case below and keeps the row out of the ratio step.
                        if (s.Unit == 19)
                            s.MaxCapacity = -2;

                        try
                        {
                            // A negative level other than -3 is replaced by one value from an OID
                            // with no row index, so every such row gets the same reading, copied
                            // into StatusRemain as well.
                            if (s.Level < 0 && s.Level != -3)
                            {
                                s.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", _printerDevice);
                                s.StatusRemain = s.Level;
                            }

                            // This runs before the ratio step. A level above 100 with no usable
                            // capacity, e.g. Level 250 and MaxCapacity -2, becomes -3 in Level and
                            // StatusRemain, so the next test fails.
                            if (s.Level > 100 && s.MaxCapacity <= 0)
                            {
                                s.Level = -3;
                                s.StatusRemain = -3;
                            }

                            // With both values above 100, StatusRemain is the level as a
                            // percentage of capacity, e.g. 1500 of 3000 gives 50. Convert.ToInt32
                            // rounds to the nearest integer, with ties to even.
                            if (s.Level > 100 && s.MaxCapacity > 100)
                            {
                                s.StatusRemain = Convert.ToInt32(((double)s.Level / (double)s.MaxCapacity) * 100);
                                // Setting -2 keeps that percentage. Unless the part number table
                                // later assigns a capacity, the status pass skips CalcStatusSupply
                                // and keeps a positive StatusRemain.
                                s.MaxCapacity = -2;
                            }
                        }
                        catch
                        {
                            // A failure in the fallback read or the arithmetic marks the level as
                            // -999 but does not stop the walk; the Supply is still added.
                            s.Level = -999;
                        }
                    }
                }
                catch
                {
                    // Any other failure, such as ToString on a null response, ends the whole walk
                    // and drops the current row; rows already added stay.
                    break;
                }

                // An empty description is taken as the end of the data, so this row is not added.
                if (s.Description.Length == 0)
                    break;

                // Each row is added only after all of its reads; the second pass below reads the
                // device's SuppliesList.
                Statistic.AddSupply(_printerDevice, s);
            }

			// Second pass: each description is tested against text markers in a fixed order and
			// only the first matching branch runs. Its result then feeds the capacity table and
			// the status step in the same iteration.
			foreach (Supply item in _printerDevice.SuppliesList)
			{
                #region Tratamento
                try
                {
                    // The last space-separated word is taken as the part number, e.g. "Black
                    // Toner, P/N ABC123" gives ABC123 and the description "Black Toner (ABC123)".
                    if (item.Description.ToLower().IndexOf("p/n") > -1)
                    {
                        // startChar is the last space. endChar starts as the full length and
                        // becomes a substring length in each sub-branch.
                        int startChar = item.Description.LastIndexOf(" ");
                        int endChar = item.Description.Length;

                        if (item.Description.IndexOf("(") == -1)
                        {
                            endChar = item.Description.Length - startChar;

                            string resultado = item.Description.Substring(startChar, endChar).Trim();

                            // A part number joined to a serial, e.g. "ABC123;SNCRUM-999", is
                            // split. ";sncrum" has seven characters and the serial starts one
                            // further, past the separator, giving serial 999 and part number
                            // ABC123.
                            if (resultado.ToLower().IndexOf(";sncrum") > -1)
                            {
                                int startIndexOfSN = resultado.ToLower().IndexOf(";sncrum");
                                item.SerialNumber = resultado.Substring(startIndexOfSN + 8);
                                resultado = resultado.Substring(0, startIndexOfSN);
                            }
                            item.PartNumber = resultado;
                            // Only the text before the first comma is kept; a description with no
                            // comma makes Substring throw, and the catch clears the part number.
                            item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";
                        }
                        else if (item.Description.ToLower().IndexOf("110 v") > -1)
                        {
                            //processo utilizado para retirar mais de 1 espaco do ulitmo carateres
                            startChar -= 14;
                            // The part number here runs from 14 characters before the last space
                            // up to the last "(", trimmed.
                            endChar = item.Description.LastIndexOf("(");

                            item.PartNumber = item.Description.Substring(startChar, endChar - startChar).Trim();
                            item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";
                            // continue skips the capacity and status steps for this supply only,
                            // and the later supplies are still processed.
                            continue;
                        }
                        else
                            endChar = item.Description.IndexOf("(") - startChar;

                        // In practice this handles the "(" path. The part number is the text from
                        // the last space to the first "(", and a "(" before the last space gives a
                        // negative length that throws into the catch.
                        if (item.PartNumber.Length == 0)
                        {
                            string resultado = item.Description.Substring(startChar, endChar).Trim();

                            item.PartNumber = resultado;
                            item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";

                            // The description is replaced by the text after "genuine xerox" only
                            // when it contains "genuine xerox" and none of these part numbers. The
                            // match ignores case.
                            if (item.Description.ToLower().IndexOf("108r00723") == -1 &&
                                item.Description.ToLower().IndexOf("108r00724") == -1 &&
                                item.Description.ToLower().IndexOf("108r00725") == -1 &&
                                item.Description.ToLower().IndexOf("108r00727") == -1 &&
                                item.Description.ToLower().IndexOf("108r00676") == -1 &&
                                item.Description.ToLower().IndexOf("109r00754") == -1 &&
                                item.Description.ToLower().IndexOf("genuine xerox") > -1)
                            {
                                // The start skips "genuine xerox" plus one separator, e.g.
                                // "Genuine Xerox Black Toner (ABC123)" leaves "Black Toner
                                // (ABC123)".
                                startChar = (item.Description.ToLower().IndexOf("genuine xerox") + "genuine xerox".Length) + 1;
                                endChar = item.Description.Length - startChar;

                                item.Description = item.Description.Substring(startChar, endChar).Trim();
                            }
                        }
                    }
                    else if (item.Description.ToLower().IndexOf("sn") > -1)
                    {
                        // The first "sn" anywhere in the lowercased text splits it, e.g.
                        // "Toner;SN999" gives serial 999 and description "Toner " once semicolons
                        // become spaces.
                        int startIndex = item.Description.ToLower().IndexOf("sn");
                        item.SerialNumber = item.Description.Substring(startIndex + 2);
                        item.Description = item.Description.Substring(0, startIndex);
                        item.Description = item.Description.Replace(";", " ");
                    }
                    else if (item.Description.ToLower().IndexOf("s/n:crum") > -1)
                    {
                        // "s/n:crum" has eight characters; the serial starts one past it, skipping
                        // a separator.
                        int startIndex = item.Description.ToLower().IndexOf("s/n:crum");
                        item.SerialNumber = item.Description.Substring(startIndex + 9);
                        item.Description = item.Description.Substring(0, startIndex);
                    }
                    else if (item.Description.ToLower().IndexOf("s/n") > -1)
                    {
                        int startIndex = item.Description.ToLower().IndexOf("s/n");
                        // The serial keeps the "S/N" marker itself, since the substring starts at
                        // the marker.
                        item.SerialNumber = item.Description.Substring(startIndex);
                        item.Description = item.Description.Substring(0, startIndex);
                    }
                    else if (item.Description.ToLower().IndexOf(", pn") > -1)
                    {
                        // This works like the "p/n" branch without serial splitting or the genuine
                        // xerox step. In its final else the part number is the text from the last
                        // space to the first "(", and the description is left unchanged.
                        int startChar = item.Description.LastIndexOf(" ");
                        int endChar = item.Description.Length;

                        if (item.Description.IndexOf("(") == -1)
                        {
                            endChar = item.Description.Length - startChar;

                            string resultado = item.Description.Substring(startChar, endChar).Trim();

                            item.PartNumber = resultado;
                            item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";
                        }
                        else if (item.Description.ToLower().IndexOf("110 v") > -1)
                        {
                            //processo utilizado para retirar mais de 1 espaco do ulitmo carateres
                            startChar -= 14;

                            endChar = item.Description.LastIndexOf("(");

                            item.PartNumber = item.Description.Substring(startChar, endChar - startChar).Trim();
                            item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";
                            // continue skips the capacity and status steps for this supply, as in
                            // the matching "p/n" branch.
                            continue;
                        }
                        else
                            item.PartNumber = item.Description.Substring(startChar, item.Description.IndexOf("(") - startChar).Trim();
                    }
                    else if (item.Description.ToLower().IndexOf("reorder number") > -1 && item.Description.ToLower().IndexOf("reorder numbers") == -1)
                    {
                        // A single reorder number is the last word, e.g. "Toner, Reorder Number
                        // ABC123" gives ABC123 and "Toner(ABC123)", with no space before the
                        // parenthesis.
                        item.PartNumber = item.Description.Substring(item.Description.LastIndexOf(" ")).Trim();
                        item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + "(" + item.PartNumber + ")";
                    }
                    else if (item.Description.ToLower().IndexOf("reorder numbers") > -1)
                    {
                        if (item.Description.ToLower().IndexOf("(standard capacity)") > -1)
                        {
                            // The part number lies between the last space and the last comma, e.g.
                            // "Toner, Reorder Numbers (Standard Capacity) ABC123," gives ABC123. A
                            // last comma before the last space gives a negative length, which
                            // throws.
                            item.PartNumber = item.Description.Substring(item.Description.LastIndexOf(" "), item.Description.LastIndexOf(",") - item.Description.LastIndexOf(" ")).Trim().Replace(",", "");
                        }
                        else
                        {
                            // The part number is the trimmed text after the last comma.
                            item.PartNumber = item.Description.Substring(item.Description.LastIndexOf(",") + 1).Trim();
                        }
                        item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + "(" + item.PartNumber + ")";
                    }
                }
                catch
                {
                    // Any parsing failure leaves an empty part number, so the supply falls to the
                    // model rules below; changes already made to Description or SerialNumber stay.
                    item.PartNumber = "";
                }

                // Commas and semicolons are removed so that a part number ending in either still
                // matches the table.
                item.PartNumber = item.PartNumber.Replace(",", "").Replace(";", "");

                if (item.PartNumber.Length > 0)
                {
                    // On a model named exactly "workcentre 6400x", toner rows skip the table and
                    // the status step; only the final rename still reaches them.
                    if (_printerDevice.Model.ToLower() == "workcentre 6400x" && item.Type == SupplyType.Toner)
                        continue;

                    // Known part numbers override the capacity read over SNMP, including a -2 set
                    // during the walk. Unknown part numbers keep the capacity already set.
                    switch (item.PartNumber.ToLower())
                    {
                        #region WorkCentre 3210
                        // 108R00668, 108R00669, 108R00670 e 108R00671 - 3000p [Toner Cartridge]
                        //Capacidade 3.000 páginas
                        case "108r00668":
                        case "108r00669":
                        case "108r00670":
                        case "108r00671":
                            item.MaxCapacity = 3000;
                            break;

                        // 108R00672 (?) - 6000p [Toner Cartridge]
                        //Capacidade 6.000 páginas
                        case "108r00672":
                            item.MaxCapacity = 6000;
                            break;

                        // 108R00688 (?) - 1000p [Waste Toner Container]
                        //Capacidade 1.000 páginas
                        case "108r00688":
                            item.MaxCapacity = 1000;
                            break;

                        // 108R00723, 108R00724, 108R00725, 108R00727 - 3400p [Cartuchos de toner]
                        //Capacidade 3.400 páginas
                        case "108r00723":
                        case "108r00724":
                        case "108r00725":
                        case "108r00727":
                            item.MaxCapacity = 3400;
                            break;

                        // 113R00711 / 108R00796 / 108R00675 - 10000p [Black Toner Cartridge]
                        //Capacidade 10.000 páginas
                        case "113r00711":
                        case "108r00796":
                        case "108r00675":
                            item.MaxCapacity = 10000;
                            break;

                        // 113R00712 - 19000p [Waste Toner Container]
                        //Capacidade 19.000 páginas
                        case "113r00712":
                            item.MaxCapacity = 19000;
                            break;

                        // 108R00717 / 108R00718 - 200000p [Toner Cartridge]
                        //Capacidade 200.000 páginas
                        case "108r00717":
                        case "108r00718":
                            item.MaxCapacity = 200000;
                            break;

                        // 006R01275 (?) - 20000p [Imaging Unit]
                        //Capacidade 20.000 páginas
                        case "006r01275":
                            item.MaxCapacity = 20000;
                            break;

                        // 106R01294 (?) - 35000p [Transfer Roll]
                        //Capacidade 35.000 páginas
                        case "106r01294":
                            item.MaxCapacity = 35000;
                            break;

                        // 108R00746, 108R00747, 108R00748 e 108R00749 (?) - 14000p [Cartucho de toner]
                        //Capacidade 14.000 páginas
                        case "108r00746":
                        case "108r00747":
                        case "108r00748":
                        case "108r00749":
                        case "106r01317":
                        case "106r01318":
                        case "106r01319":
                            item.MaxCapacity = 14000;
                            break;

                        // 113R00736 (?) - 30000p [Unidade de Imagem]
                        //Capacidade 30.000 páginas
                        case "113r00736":
                        case "108r00676":
                        case "108r00774":
                        case "108r00775":
                        case "108r00776":
                        case "108r00777":
                            item.MaxCapacity = 30000;
                            break;
                        #endregion

                        #region WorkCentre 3335/3345
                        // 106R01218, 106R01219, 106R01220 - Black Toner Cartridge (12K)
                        //Capacidade de 12.000 páginas
                        case "106r01218":
                        case "106r01219":
                        case "106r01220":
                        case "106r01316":
                            item.MaxCapacity = 12000;
                            break;

                        // 106R01221 - Black Toner Cartridge (18K)
                        //Capacidade de 18.000 páginas
                        case "106r01221":
                            item.MaxCapacity = 18000;
                            break;

                        // 115R00055 e 115R00056 - Drum (100K)
                        //Capacidade de 100.000 páginas
                        case "115r00055":
                        case "115r00056":
                            item.MaxCapacity = 100000;
                            break;

                        // 115R00059 - Toner Collector
                        //Capacidade de 150.000 páginas
                        case "115r00059":
                            item.MaxCapacity = 150000;
                            break;

                        // 106R01368 - Black Toner Cartridge [HC] (22K)
                        //Capacidade de 22.000 páginas
                        case "106r01368":
                            item.MaxCapacity = 22000;
                            break;

                        // 108R00815 e 108R00816 - Drum Cartridge (120K)
                        //Capacidade de 120.000 páginas
                        case "108r00815":
                        case "108r00816":
                            item.MaxCapacity = 120000;
                            break;

                        #endregion

                        #region WorkCentre 6400x

                        // 604K62200 - Print Cartridge Magenta - Long Life
                        //Capacidade de 600.000 páginas
                        case "604k62200":
                        case "604k62210":
                            item.MaxCapacity = 600000;
                            break;

                        #endregion
                    }
                }
                else
                {
                    #region WorkCentre 5020
                    // With no part number, WorkCentre 5020 models get a capacity by keyword, with
                    // "toner" tested before "drum"; other models keep the read value.
                    if (_printerDevice.Model.ToLower().Contains("workcentre 5020"))
                    {
                        if (item.Description.ToLower().Contains("toner"))
                            item.MaxCapacity = 12000;
                        else if (item.Description.ToLower().Contains("drum"))
                            item.MaxCapacity = 22000;
                    }
                    #endregion
                }

                // The first match wins. A positive capacity with a unit other than 19 goes to
                // CalcStatusSupply, e.g. unit 7 with capacity 3000; unit 19 always falls to a
                // later branch.
                if (item.Unit != 19 && item.MaxCapacity > 0)
                {
                    item.CalcStatusSupply();
                }
                else if (item.MaxCapacity == 0 && item.Level > 100 && item.Unit == 7)
                {
                    // With unit 7, no capacity and a level above 100, both values become -3.
                    item.StatusRemain = -3;
                    item.Level = -3;
                }
                else if (item.StatusRemain <= 0)
				{
					// Otherwise a status of zero or below is replaced by the raw level, while a
					// positive one, such as a percentage from the walk, is kept.
					item.StatusRemain = item.Level;
				}
			}
            #endregion
            // This runs after the whole second pass. Every toner row, including 6400x toners that
            // skipped the table, ends with this fixed description in place of whatever was parsed
            // above.
            foreach (Supply sup in _printerDevice.SuppliesList)
                if (sup.Type == SupplyType.Toner)
                    sup.Description = "Xerox Black High Print Cartridge";
        }

        #endregion
    }
    #endregion
}
