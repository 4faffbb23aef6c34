/*
 * Walks a printer's supply table over SNMP, builds one Supply per row, and hands each one to
 * Statistic.AddSupply. It then goes over the device's SuppliesList to parse each description into
 * a part number or serial number, set capacities from a fixed part-number table, and derive
 * StatusRemain. A final pass sets every supply's MaxCapacity to -2 and reports TonerCollectorUnit
 * supplies as WastePlaceholder. LoadCountersList runs the base counter loading, zeroes the first
 * _J4 counter and removes the first OriginalDevice and the first CopyAndPrint counter. Both
 * methods read and change the device given to the constructor.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using System;
using System.Collections.Generic;
using System.Linq;
using Counters = JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    /// <summary>
    /// All state lives in the inherited _printerDevice field, since this class declares no fields
    /// of its own.
    /// </summary>
    class XeroxWorkCentre7220 : XeroxStatistics
    {

        #region constructor
        /// <summary>
        /// The stored device is the one whose model, supply list and counter list the load methods
        /// read and rewrite.
        /// </summary>
        public XeroxWorkCentre7220(PrinterDevice device)
        {
            _printerDevice = device;
        }

        #endregion

        /// <summary>
        /// Runs in three passes: an SNMP walk that registers supplies, a parsing pass over
        /// SuppliesList that fixes capacities and remaining values, and a last pass that overwrites
        /// MaxCapacity and remaps one supply type.
        /// </summary>
        public override void LoadSuppliesList()
        {
            //do processamento do hexadecimal maxlevel 
            string lexMaxLevelID = ".1.3.6.1.2.1.43.11.1.1.8.1.";

            //do processamento do hexadecimal leve atual 
            string lexLevelID = ".1.3.6.1.2.1.43.11.1.1.9.1.";

            //do processamento do hexadecimal type 
            string lexTypeID = ".1.3.6.1.2.1.43.11.1.1.5.1.";

            //do processamento do hexadecimal unit 
            string lexUnitID = ".1.3.6.1.2.1.43.11.1.1.7.1.";

            //hexadecimal do color
            string lexColorID = ".1.3.6.1.2.1.43.12.1.1.4.1.";

            //hexadecimal do colorantindex
            string lexColorIndexID = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            //hexadeciaml dos suprimentos
            string lexSupplyID = ".1.3.6.1.2.1.43.11.1.1.6.1";

            //loop para pegar os suprimentos 
            while (true)
            {
                // A new Supply is made for each row and is registered only after every stop test
                // below has passed.
                Supply lexSupply = new Supply();
                // Any exception in this block ends the whole walk through the catch below, and the
                // supply being read is dropped.
                try
                {
                    //pega o hexa da descricao
                    lexSupply.Description = SnmpHelper.GetNextResponse(ref lexSupplyID, _printerDevice).ToString();
                    // lexSupplyID is passed by ref and read back as the identifier of the row just
                    // returned. Once that identifier is no longer under the description column,
                    // the walk has left the table and stops.
                    if (!lexSupplyID.Contains("1.3.6.1.2.1.43.11.1.1.6.1")) { break; }

                    // All the per-row reads below depend on a description having come back.
                    if (lexSupply.Description != null)
                    {
                        // Three characters are replaced with ç or ã before any parsing, so the
                        // later searches see the replaced text.
                        lexSupply.Description = lexSupply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                        // The row index is the last component of the returned identifier, so a row
                        // ending in .6.1.4 gives 4. That index is appended to each column prefix
                        // below, so every value comes from the same row. A non-numeric tail throws
                        // and ends the walk.
                        int lexSupplyCont = Convert.ToInt32(lexSupplyID.Substring(lexSupplyID.LastIndexOf(".") + 1));
                        lexSupply.ClientControlID = lexSupplyCont.ToString();
                        //type
                        lexSupply.Type = (SupplyType)SnmpHelper.GetResponseInt32(lexTypeID + lexSupplyCont.ToString(), _printerDevice);
                        // The colorant index read here, not the row index, selects the entry of
                        // the color column read next.
                        lexSupply.ColorantIndex = SnmpHelper.GetResponseInt32(lexColorIndexID + lexSupplyCont.ToString(), _printerDevice);
                        // The raw color text is reduced to one of the fixed names returned by
                        // GetColorantValue.
                        lexSupply.ColorantValue = GetColorantValue(SnmpHelper.GetResponse(lexColorID + lexSupply.ColorantIndex.ToString(), _printerDevice).ToString());
                        lexSupply.Level = SnmpHelper.GetResponseInt32(lexLevelID + lexSupplyCont.ToString(), _printerDevice);
                        lexSupply.Unit = SnmpHelper.GetResponseInt32(lexUnitID + lexSupplyCont.ToString(), _printerDevice);
                        // Level, Unit and MaxCapacity are raw device values at this point, and the
                        // block below adjusts them.
                        lexSupply.MaxCapacity = SnmpHelper.GetResponseInt32(lexMaxLevelID + lexSupplyCont.ToString(), _printerDevice);
                        try
                        {
                            // A negative Level other than -3 is replaced by a value read from one
                            // fixed identifier, and that value also becomes StatusRemain. If any
                            // step in this block throws, the catch sets Level to -999 and the
                            // supply is still registered.
                            if (lexSupply.Level < 0 && lexSupply.Level != (-3))
                            {
                                lexSupply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", _printerDevice);
                                lexSupply.StatusRemain = lexSupply.Level;
                            }

                            // A Level above 100 with a zero or negative maximum cannot be turned
                            // into a share of capacity, so Level and StatusRemain are both set to
                            // -3.
                            if (lexSupply.Level > 100 && lexSupply.MaxCapacity <= 0)
                            {
                                lexSupply.Level = -3;
                                lexSupply.StatusRemain = -3;
                            }
                            // When both values are above 100, the remainder is computed as a
                            // percentage. For example, Level 250 with MaxCapacity 500 gives
                            // StatusRemain 50.
                            if (lexSupply.Level > 100 && lexSupply.MaxCapacity > 100)
                            {
                                lexSupply.StatusRemain = Convert.ToInt32(((double)lexSupply.Level / (double)lexSupply.MaxCapacity) * 100);
                                // Setting -2 here keeps this supply out of CalcStatusSupply in the
                                // next pass unless its part number assigns a new capacity.
                                // StatusRemain 50 then survives, because it is above zero.
                                lexSupply.MaxCapacity = -2;
                            }
                            // Unit 19 also gets MaxCapacity -2. The next pass skips
                            // CalcStatusSupply for Unit 19 in any case.
                            if (lexSupply.Unit == 19) { lexSupply.MaxCapacity = -2; }
                        }
                        catch { lexSupply.Level = -999; /*não esta pegando nenhum hexadecimal dos levels*/}
                    }
                }
                catch { break; }

                // An empty description ends the walk without registering the supply.
                if (lexSupply.Description.Length == 0) break;

                // The supply is passed to Statistic.AddSupply together with the device, and the
                // next pass reads the device's SuppliesList.
                Statistic.AddSupply(_printerDevice, lexSupply);
            }

            //pecorre os suprimentos 
            foreach (Supply item in _printerDevice.SuppliesList)
            {
                //--------------pegar part number no campo descrição para suprimentos originais do fabricando--------------
                try
                {
                    //verifica se no campo descrição possui a letra P/N
                    if (item.Description.ToLower().IndexOf("p/n") > -1)
                    {
                        //pega a posição do ultimo valor vazio
                        int lexStringStart = item.Description.LastIndexOf(" ");
                        // lexStringEnd starts as the full length and is turned into a substring
                        // length by the branch that follows.
                        int lexStringEnd = item.Description.Length;

                        //verifica se esse valor capturado, não é dentro de parenteses, pois alguns partnumber pode ter vazio no meio
                        if (item.Description.IndexOf("(") == -1)
                        {
                            //calcula o tamanho do valor capturado para pegar o total 
                            lexStringEnd = item.Description.Length - lexStringStart;
                            //pega o valor do partnumber original
                            string lexPartNumber = item.Description.Substring(lexStringStart, lexStringEnd).Trim();
                            //grava no object
                            item.PartNumber = lexPartNumber;
                            //trata o nome do suprimento para exibir ao cliente
                            item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";

                        }
                        else
                        {
                            //verifia se o partnumber e compatível e 110v, pois dessa forma e diferente dos outros
                            if (item.Description.ToLower().IndexOf("110 v") > -1)
                            {//atualiza a posição inicial do valor do partnumber
                                // For 110 V descriptions, the start moves 14 characters before the
                                // last space, and the part number runs from there up to the last
                                // opening parenthesis, trimmed.
                                lexStringStart = lexStringStart - 14;
                                //pega a posição final do partnumber
                                lexStringEnd = item.Description.LastIndexOf("(");
                                //grava o partnumbr capturado
                                item.PartNumber = item.Description.Substring(lexStringStart, lexStringEnd - lexStringStart).Trim();
                                //exibe o partnumber no campo descrição do object
                                item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";
                                // continue skips the capacity table and the StatusRemain steps, so
                                // this supply keeps its walk values until the final pass.
                                continue;

                            }
                            //faz uma subtração para enconstrar o partnumber
                            lexStringEnd = item.Description.IndexOf("(") - lexStringStart;

                        }
                        // This is reached when a parenthesis is present and no part number has
                        // been set yet. lexStringEnd then holds the distance from the last space
                        // to the first '(', and the part number is the text between them. If the
                        // last space falls after the first '(', the length is negative, Substring
                        // throws, and the catch clears PartNumber.
                        if (item.PartNumber.Length == 0)
                        {
                            //pega o valor do partnumber original
                            string lexPartNumber = item.Description.Substring(lexStringStart, lexStringEnd).Trim();
                            //grava no object
                            item.PartNumber = lexPartNumber;
                            //trata o nome do suprimento para exibir ao cliente
                            item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";


                            // After the description has been rewritten as the text before the
                            // first comma plus the part number in parentheses, a description
                            // containing 'genuine xerox' loses everything up to one character past
                            // that phrase, unless it holds one of the listed part numbers. For
                            // example, 'Genuine Xerox Black Toner (106R01221)' starts cutting at 0
                            // + 13 + 1 = 14 and becomes 'Black Toner (106R01221)'.
                            if (item.Description.ToLower().IndexOf("108r00723") == -1 &&
                            item.Description.ToLower().IndexOf("108r00724") == -1 &&
                            item.Description.ToLower().IndexOf("108r00725") == -1 &&
                            item.Description.ToLower().IndexOf("108r00727") == -1 &&
                            item.Description.ToLower().IndexOf("108r00676") == -1 &&
                            item.Description.ToLower().IndexOf("109r00754") == -1 &&
                            item.Description.ToLower().IndexOf("genuine xerox") > -1)
                            {
                                // The match ignores case, like the test above.
                                lexStringStart = item.Description.ToLower().IndexOf("genuine xerox") + "genuine xerox".Length + 1;
                                lexStringEnd = item.Description.Length - lexStringStart;
                                item.Description = item.Description.Substring(lexStringStart, lexStringEnd).Trim();

                            }
                        }
                    }
                    //--------------pegar Serial Number no campo descrição para suprimentos originais do fabricando--------------
                    else if (item.Description.ToLower().IndexOf("sn") > -1)
                    {
                        // The first 'sn' anywhere in the lowered text splits the description. For
                        // example, 'Drum Cartridge;SN12345' gives SerialNumber '12345' and
                        // description 'Drum Cartridge ', with the semicolon turned into a space.
                        int lexSerialStart = item.Description.ToLower().IndexOf("sn");
                        item.SerialNumber = item.Description.Substring(lexSerialStart + 2);

                        item.Description = item.Description.Substring(0, lexSerialStart);
                        item.Description = item.Description.Replace(";", " ");

                    }
                    else if (item.Description.ToLower().IndexOf("s/n:crum") > -1)
                    {
                        int lexSerialStart = item.Description.ToLower().IndexOf("s/n:crum");
                        // The offset skips the eight characters of 's/n:crum' plus one more, so
                        // '...S/N:CRUM-0012' yields SerialNumber '0012'.
                        item.SerialNumber = item.Description.Substring(lexSerialStart + 9);
                        item.Description = item.Description.Substring(0, lexSerialStart);

                    }
                    else if (item.Description.ToLower().IndexOf("s/n") > -1)
                    {
                        int lexSerialStart = item.Description.ToLower().IndexOf("s/n");
                        // The serial number here keeps the 'S/N' marker itself, because the
                        // substring starts at the marker, and the description is cut just before
                        // it.
                        item.SerialNumber = item.Description.Substring(lexSerialStart);
                        item.Description = item.Description.Substring(0, lexSerialStart);
                    }

                    else if (item.Description.ToLower().IndexOf(", pn") > -1)
                    {
                        //pega a posição do ultimo valor vazio
                        int lexStringStart = item.Description.LastIndexOf(" ");
                        // Same extraction as the P/N branch, except that when a parenthesis is
                        // present without '110 v' the part number is stored directly and the
                        // description stays unchanged.
                        int lexStringEnd = item.Description.Length;

                        //verifica se esse valor capturado, não é dentro de parenteses, pois alguns partnumber pode ter vazio no meio
                        if (item.Description.IndexOf("(") == -1)
                        {
                            //calcula o tamanho do valor capturado para pegar o total 
                            lexStringEnd = item.Description.Length - lexStringStart;
                            //pega o valor do partnumber original
                            string lexPartNumber = item.Description.Substring(lexStringStart, lexStringEnd).Trim();
                            //grava no object
                            item.PartNumber = lexPartNumber;
                            //trata o nome do suprimento para exibir ao cliente
                            item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";

                        }
                        else
                        {
                            //verifia se o partnumber e compatível e 110v, pois dessa forma e diferente dos outros
                            if (item.Description.ToLower().IndexOf("110 v") > -1)
                            {//atualiza a posição inicial do valor do partnumber
                                lexStringStart = lexStringStart - 14;
                                //pega a posição final do partnumber
                                lexStringEnd = item.Description.LastIndexOf("(");
                                //grava o partnumbr capturado
                                item.PartNumber = item.Description.Substring(lexStringStart, lexStringEnd - lexStringStart).Trim();
                                //exibe o partnumber no campo descrição do object
                                item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";
                                // As in the P/N branch, continue skips the capacity table and the
                                // StatusRemain steps for this supply.
                                continue;

                            }
                            //faz uma subtração para enconstrar o partnumber
                            lexStringEnd = item.Description.IndexOf("(") - lexStringStart;
                            item.PartNumber = item.Description.Substring(lexStringStart, lexStringEnd).Trim();

                        }

                    }
                    else if (item.Description.ToLower().IndexOf("reorder number") > -1 && item.Description.ToLower().IndexOf("reorder numbers") == -1)
                    {

                        // With a single reorder number, the part number is the last word. The
                        // description becomes the text before the first comma followed directly by
                        // the part number in parentheses, with no space between.
                        item.PartNumber = item.Description.Substring(item.Description.LastIndexOf(" ")).Trim();
                        item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + "(" + item.PartNumber + ")";

                    }
                    else if (item.Description.ToLower().IndexOf("reorder numbers") > -1)
                    {

                        if (item.Description.ToLower().IndexOf("(standard capacity)") > -1)
                        {
                            // The part number is the text between the last space and the last
                            // comma, with commas removed. This needs the last comma to come after
                            // the last space; otherwise Substring throws and the catch clears
                            // PartNumber.
                            item.PartNumber = item.Description.Substring(item.Description.LastIndexOf(" "), item.Description.LastIndexOf(",") - item.Description.LastIndexOf(" ")).Trim().Replace(",", "");
                        }
                        else
                        {
                            // Otherwise everything after the last comma is kept, without the
                            // surrounding spaces.
                            item.PartNumber = item.Description.Substring(item.Description.LastIndexOf(",") + 1).Trim();
                        }

                        item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + "(" + item.PartNumber + ")";

                    }
                }
                catch
                {
                    // A parsing failure clears only PartNumber and keeps the description as it
                    // stood at that moment, so the supply still goes through the capacity and
                    // StatusRemain steps.
                    item.PartNumber = "";
                }

                // Commas and semicolons left in the part number are stripped before the table
                // lookup.
                item.PartNumber = item.PartNumber.Replace(",", "").Replace(";", "");

                //------------Processando PartNumber-------------
                if (item.PartNumber.Length > 0)
                {
                    // On a model named exactly 'workcentre 6400x' in any case, fuser oil keeps its
                    // device-reported MaxCapacity.
                    if (_printerDevice.Model.ToLower() == "workcentre 6400x" && item.Type == SupplyType.FuserOil) { }
                    else
                    {
                        // Part numbers are compared in lower case against fixed capacities, and an
                        // unlisted part number leaves MaxCapacity as it was. For example,
                        // '108R00688' gives 1000, which then leads to CalcStatusSupply below when
                        // Unit is not 19.
                        switch (item.PartNumber.ToLower())
                        {
                            case "108r00668":
                            case "108r00669":
                            case "108r00670":
                            case "108r00671":
                                item.MaxCapacity = 3000;
                                break;

                            case "108r00672":
                                item.MaxCapacity = 6000;

                                break;
                            case "108r00688":
                                item.MaxCapacity = 1000;

                                break;
                            case "108r00723":
                            case "108r00724":
                            case "108r00725":
                            case "108r00727":
                                item.MaxCapacity = 3400;

                                break;
                            case "113r00711":
                            case "108r00796":
                            case "108r00675":
                                item.MaxCapacity = 10000;

                                break;
                            case "113r00712":
                                item.MaxCapacity = 19000;

                                break;
                            case "108r00717":
                            case "108r00718":
                                item.MaxCapacity = 200000;

                                break;
                            case "006r01275":
                                item.MaxCapacity = 20000;

                                break;
                            case "106r01294":
                                item.MaxCapacity = 35000;

                                break;
                            case "108r00746":
                            case "108r00747":
                            case "108r00748":
                            case "108r00749":
                            case "106r01317":
                            case "106r01318":
                            case "106r01319":
                                item.MaxCapacity = 14000;
                                break;

                            case "113r00736":
                            case "108r00676":
                            case "108r00774":
                            case "108r00775":
                            case "108r00776":
                            case "108r00777":

                                item.MaxCapacity = 30000;
                                break;
                            case "106r01218":
                            case "106r01219":
                            case "106r01220":
                            case "106r01316":

                                item.MaxCapacity = 12000;
                                break;
                            case "106r01221":

                                item.MaxCapacity = 18000;
                                break;
                            case "115r00055":
                            case "115r00056":
                                item.MaxCapacity = 100000;

                                break;
                            case "115r00059":
                                item.MaxCapacity = 150000;
                                break;
                            case "106r01368":
                                item.MaxCapacity = 22000;

                                break;
                            case "108r00815":
                            case "108r00816":
                                item.MaxCapacity = 120000;

                                break;

                            case "604k62200":
                            case "604k62210":

                                item.MaxCapacity = 600000;
                                break;


                        }
                    }
                }
                else if (_printerDevice.Model.ToLower().Contains("workcentre 5020"))
                {
                    // Without a part number, a model containing 'workcentre 5020' gets a capacity
                    // from the description words. 'toner' is tested first, so a description with
                    // both words gets 12000.
                    if (item.Description.ToLower().Contains("toner"))
                    {
                        item.MaxCapacity = 12000;
                    }
                    else if (item.Description.ToLower().Contains("drum"))
                    {
                        item.MaxCapacity = 22000;
                    }
                }

                //se a unidade for diferente de item remanecente que e determinado pela fabricate 19
                if (item.Unit != 19 && item.MaxCapacity > 0)
                {
                    //faz o cauculo do StatusRemain
                    item.CalcStatusSupply();
                }
                else if (item.MaxCapacity == 0 && item.Level > 100 && item.Unit == 7)
                {
                    // This is reached only when CalcStatusSupply was not called. Zero capacity
                    // with Level above 100 and Unit 7 marks both fields -3; otherwise, a
                    // StatusRemain still zero or below takes the raw Level.
                    item.StatusRemain = -3;
                    item.Level = -3;
                }
                else if (item.StatusRemain <= 0)
                {
                    //grava o valor do level no StatusRemain
                    item.StatusRemain = item.Level;
                }
            }

            // This pass runs after every StatusRemain is final. Each supply's MaxCapacity becomes
            // -2, so the capacities set above only affect the CalcStatusSupply results.
            foreach (Supply item in _printerDevice.SuppliesList)
            {

                item.MaxCapacity = -2;
                // TonerCollectorUnit supplies are reported under the WastePlaceholder type.
                if (item.Type == SupplyType.TonerCollectorUnit)
                {
                    item.Type = SupplyType.WastePlaceholder;
                }

            }


        }


        /// <summary>
        /// método utilizado para pegar o valor da cor do suprimento
        /// </summary>
        /// <param name="lexColorValue"></param>
        /// <returns></returns>
        private string GetColorantValue(string lexColorValue)
        {
            // Checks are case-insensitive substring matches in a fixed order, and the first hit
            // wins. A value containing both 'black' and 'blue' returns Black, because the other
            // listed color words are tested before red, green and blue.
            if (lexColorValue.ToLower().IndexOf("black") > -1 || lexColorValue.ToLower().Contains("negro") || lexColorValue.ToLower().Contains("preto")) return "Black";
            if (lexColorValue.ToLower().IndexOf("cyan") > -1 || lexColorValue.ToLower().Contains("ciano")) return "Cyan";
            if (lexColorValue.ToLower().IndexOf("magenta") > -1) return "Magenta";
            if (lexColorValue.ToLower().IndexOf("yellow") > -1 || lexColorValue.ToLower().Contains("amarillo") || lexColorValue.ToLower().Contains("amarelo")) return "Yellow";
            if (lexColorValue.ToLower().IndexOf("white") > -1) return "White";
            if (lexColorValue.ToLower().IndexOf("red") > -1) return "Red";
            if (lexColorValue.ToLower().IndexOf("green") > -1) return "Green";
            if (lexColorValue.ToLower().IndexOf("blue") > -1) return "Blue";

            // A value matching none of the words yields 'NoApply'.
            return "NoApply";
        }


        /// <summary>
        /// atualização dos contadores para esse equipemtno
        /// </summary>
        public override void LoadCountersList()
        {
            // The base implementation runs first, so the changes below apply to the counters it
            // leaves in CountersList.
            base.LoadCountersList();
            foreach (Counter item in _printerDevice.CountersList)
            {
                // Only the first _J4 counter is zeroed, because the break ends the search there.
                if (item.Type == Counters.CounterType._J4)
                {
                    //atualiza o contador do sistema com o valor total
                    item.Mono = 0;
                    item.Color = 0;
                    break;

                }
            }

            foreach (Counter item in _printerDevice.CountersList)
            {
                if (item.Type == Counters.CounterType.OriginalDevice)
                {
                    // break follows Remove at once, so enumeration does not continue over the
                    // changed list and only the first OriginalDevice counter is removed.
                    _printerDevice.CountersList.Remove(item);
                    break;
                }
            }

            foreach (Counter item in _printerDevice.CountersList)
            {
                if (item.Type == Counters.CounterType.CopyAndPrint)
                {
                    // Likewise, only the first CopyAndPrint counter is removed.
                    _printerDevice.CountersList.Remove(item);
                    break;
                }
            }

        }

    }
}
