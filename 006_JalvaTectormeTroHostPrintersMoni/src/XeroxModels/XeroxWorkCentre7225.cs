/*
 * Walks a printer's supply table over SNMP, builds one Supply per row and passes each to
 * Statistic.AddSupply. It then goes over the device's SuppliesList to pull part or serial numbers
 * out of the descriptions, set capacities from a fixed part-number table, and settle StatusRemain.
 * During the walk, Unit 19 and fuser oil supplies get MaxCapacity -2, while a percentage computed
 * from Level and MaxCapacity keeps the device maximum. LoadCountersList runs the base counter
 * loading and then zeroes the first _J4 counter. Both methods read and change the device given to
 * the constructor.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using System;
using System.Linq;
using Counters = JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    /// <summary>
    /// The class declares no fields, so everything it changes is on the inherited _printerDevice.
    /// </summary>
    class XeroxWorkCentre7225 : XeroxStatistics
    {

        #region constructor
        /// <summary>
        /// The stored device supplies the model name and the supply and counter lists that the load
        /// methods rewrite.
        /// </summary>
        public XeroxWorkCentre7225(PrinterDevice device)
        {
            _printerDevice = device;
        }

        #endregion

        /// <summary>
        /// Works in two passes: an SNMP walk that registers one supply per description row, then a
        /// pass over SuppliesList that parses descriptions and fixes capacities and remaining
        /// values.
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
                // A new Supply is made for each row and is registered only if no exception
                // occurred and its description is not empty.
                Supply lexSupply = new Supply();
                // Any exception in this block ends the walk through the catch below, and the
                // supply under construction is dropped.
                try
                {
                    //pega o hexa da descricao
                    lexSupply.Description = SnmpHelper.GetNextResponse(ref lexSupplyID, _printerDevice).ToString();
                    // lexSupplyID is passed by ref and read back as the identifier of the row just
                    // returned. Leaving the description column ends the walk.
                    if (!lexSupplyID.Contains("1.3.6.1.2.1.43.11.1.1.6.1")) { break; }

                    if (lexSupply.Description != null)
                    {
                        // Three characters are replaced with ç or ã first, so all later searches
                        // see the replaced text.
                        lexSupply.Description = lexSupply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                        // The last component of the returned identifier is the row index. For
                        // example, .6.1.2 gives 2, which is appended to each column prefix below
                        // so that all values come from the same row.
                        int lexSupplyCont = Convert.ToInt32(lexSupplyID.Substring(lexSupplyID.LastIndexOf(".") + 1));
                        lexSupply.ClientControlID = lexSupplyCont.ToString();
                        //type
                        lexSupply.Type = (SupplyType)SnmpHelper.GetResponseInt32(lexTypeID + lexSupplyCont.ToString(), _printerDevice);
                        // The colorant index, not the row index, picks the entry in the color
                        // column.
                        lexSupply.ColorantIndex = SnmpHelper.GetResponseInt32(lexColorIndexID + lexSupplyCont.ToString(), _printerDevice);
                        // The color text is mapped to one of the fixed names by GetColorantValue.
                        lexSupply.ColorantValue = GetColorantValue(SnmpHelper.GetResponse(lexColorID + lexSupply.ColorantIndex.ToString(), _printerDevice).ToString());
                        lexSupply.Level = SnmpHelper.GetResponseInt32(lexLevelID + lexSupplyCont.ToString(), _printerDevice);
                        lexSupply.Unit = SnmpHelper.GetResponseInt32(lexUnitID + lexSupplyCont.ToString(), _printerDevice);
                        // These raw values are adjusted in the block below.
                        lexSupply.MaxCapacity = SnmpHelper.GetResponseInt32(lexMaxLevelID + lexSupplyCont.ToString(), _printerDevice);
                        try
                        {
                            // A negative Level other than -3 is replaced by a value read from one
                            // fixed identifier, which also becomes StatusRemain. If any step here
                            // throws, the catch sets Level to -999 and the supply is still
                            // registered.
                            if (lexSupply.Level < 0 && lexSupply.Level != (-3))
                            {
                                lexSupply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", _printerDevice);
                                lexSupply.StatusRemain = lexSupply.Level;
                            }

                            // A Level above 100 with a maximum of zero or below cannot be
                            // expressed as a share, so Level and StatusRemain become -3.
                            if (lexSupply.Level > 100 && lexSupply.MaxCapacity <= 0)
                            {
                                lexSupply.Level = -3;
                                lexSupply.StatusRemain = -3;
                            }
                            // For example, Level 250 and MaxCapacity 500 give StatusRemain 50.
                            // MaxCapacity keeps 500, so the later pass calls CalcStatusSupply for
                            // this supply when its Unit is not 19.
                            if (lexSupply.Level > 100 && lexSupply.MaxCapacity > 100)
                            {
                                lexSupply.StatusRemain = Convert.ToInt32(((double)lexSupply.Level / (double)lexSupply.MaxCapacity) * 100);
                            }

                            // MaxCapacity -2 keeps Unit 19 supplies and fuser oil out of
                            // CalcStatusSupply, unless a part number below assigns a capacity.
                            if (lexSupply.Unit == 19) { lexSupply.MaxCapacity = -2; }
                            if (lexSupply.Type == SupplyType.FuserOil) { lexSupply.MaxCapacity = -2; }
                        }
                        catch { lexSupply.Level = -999; /*não esta pegando nenhum hexadecimal dos levels*/}
                    }
                }
                catch { break; }

                // An empty description ends the walk without registering that supply.
                if (lexSupply.Description.Length == 0) break;

                // The supply goes to Statistic.AddSupply with the device, and the next pass reads
                // the device's SuppliesList.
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
                        // lexStringEnd begins as the full length, and the branch below turns it
                        // into a substring length.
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
                                // last space, and the part number is the trimmed text from there
                                // to the last '('.
                                lexStringStart = lexStringStart - 14;
                                //pega a posição final do partnumber
                                lexStringEnd = item.Description.LastIndexOf("(");
                                //grava o partnumbr capturado
                                item.PartNumber = item.Description.Substring(lexStringStart, lexStringEnd - lexStringStart).Trim();
                                //exibe o partnumber no campo descrição do object
                                item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";
                                // continue skips the capacity table and StatusRemain steps, so
                                // this supply keeps its walk values.
                                continue;

                            }
                            //faz uma subtração para enconstrar o partnumber
                            lexStringEnd = item.Description.IndexOf("(") - lexStringStart;

                        }
                        // This runs when a parenthesis is present and no part number is set yet.
                        // The part number is the text between the last space and the first '(', so
                        // a last space after that '(' gives a negative length, Substring throws,
                        // and the catch clears PartNumber.
                        if (item.PartNumber.Length == 0)
                        {
                            //pega o valor do partnumber original
                            string lexPartNumber = item.Description.Substring(lexStringStart, lexStringEnd).Trim();
                            //grava no object
                            item.PartNumber = lexPartNumber;
                            //trata o nome do suprimento para exibir ao cliente
                            item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";


                            // Once the description reads 'text before the first comma (part
                            // number)', a description containing 'genuine xerox' is cut to what
                            // follows that phrase plus one character, unless one of the listed
                            // part numbers appears. For example, 'Genuine Xerox Cyan Toner
                            // (106R01218)' starts at 14 and becomes 'Cyan Toner (106R01218)'.
                            if (item.Description.ToLower().IndexOf("108r00723") == -1 &&
                            item.Description.ToLower().IndexOf("108r00724") == -1 &&
                            item.Description.ToLower().IndexOf("108r00725") == -1 &&
                            item.Description.ToLower().IndexOf("108r00727") == -1 &&
                            item.Description.ToLower().IndexOf("108r00676") == -1 &&
                            item.Description.ToLower().IndexOf("109r00754") == -1 &&
                            item.Description.ToLower().IndexOf("genuine xerox") > -1)
                            {
                                // This match ignores case, like the test above.
                                lexStringStart = item.Description.ToLower().IndexOf("genuine xerox") + "genuine xerox".Length + 1;
                                lexStringEnd = item.Description.Length - lexStringStart;
                                item.Description = item.Description.Substring(lexStringStart, lexStringEnd).Trim();

                            }
                        }
                    }
                    //--------------pegar Serial Number no campo descrição para suprimentos originais do fabricando--------------
                    else if (item.Description.ToLower().IndexOf("sn") > -1)
                    {
                        // The first 'sn' in the lowered text splits the description. For example,
                        // 'Fuser;SN998' gives SerialNumber '998' and description 'Fuser ', with
                        // semicolons turned into spaces.
                        int lexSerialStart = item.Description.ToLower().IndexOf("sn");
                        item.SerialNumber = item.Description.Substring(lexSerialStart + 2);

                        item.Description = item.Description.Substring(0, lexSerialStart);
                        item.Description = item.Description.Replace(";", " ");

                    }
                    else if (item.Description.ToLower().IndexOf("s/n:crum") > -1)
                    {
                        int lexSerialStart = item.Description.ToLower().IndexOf("s/n:crum");
                        // The offset skips 's/n:crum' and one following character, so
                        // '...S/N:CRUM-0012' yields '0012'.
                        item.SerialNumber = item.Description.Substring(lexSerialStart + 9);
                        item.Description = item.Description.Substring(0, lexSerialStart);

                    }
                    else if (item.Description.ToLower().IndexOf("s/n") > -1)
                    {
                        int lexSerialStart = item.Description.ToLower().IndexOf("s/n");
                        // The serial number keeps the 'S/N' marker, since the substring starts at
                        // it, and the description stops just before it.
                        item.SerialNumber = item.Description.Substring(lexSerialStart);
                        item.Description = item.Description.Substring(0, lexSerialStart);
                    }

                    else if (item.Description.ToLower().IndexOf(", pn") > -1)
                    {
                        //pega a posição do ultimo valor vazio
                        int lexStringStart = item.Description.LastIndexOf(" ");
                        // Same extraction as the P/N branch, but when a parenthesis is present
                        // without '110 v' the part number is stored directly and the description
                        // is not rewritten.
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
                                // As above, continue skips the capacity and StatusRemain steps.
                                continue;

                            }
                            //faz uma subtração para enconstrar o partnumber
                            lexStringEnd = item.Description.IndexOf("(") - lexStringStart;
                            item.PartNumber = item.Description.Substring(lexStringStart, lexStringEnd).Trim();

                        }

                    }
                    else if (item.Description.ToLower().IndexOf("reorder number") > -1 && item.Description.ToLower().IndexOf("reorder numbers") == -1)
                    {

                        // The last word becomes the part number, and the description is the text
                        // before the first comma with the part number appended in parentheses,
                        // with no space.
                        item.PartNumber = item.Description.Substring(item.Description.LastIndexOf(" ")).Trim();
                        item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + "(" + item.PartNumber + ")";

                    }
                    else if (item.Description.ToLower().IndexOf("reorder numbers") > -1)
                    {

                        if (item.Description.ToLower().IndexOf("(standard capacity)") > -1)
                        {
                            // The part number is the text between the last space and the last
                            // comma, commas removed. A last comma placed before the last space
                            // makes Substring throw, and the catch clears PartNumber.
                            item.PartNumber = item.Description.Substring(item.Description.LastIndexOf(" "), item.Description.LastIndexOf(",") - item.Description.LastIndexOf(" ")).Trim().Replace(",", "");
                        }
                        else
                        {
                            // Keeps the text after the last comma, without surrounding spaces.
                            item.PartNumber = item.Description.Substring(item.Description.LastIndexOf(",") + 1).Trim();
                        }

                        item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + "(" + item.PartNumber + ")";

                    }
                }
                catch
                {
                    // A parsing failure clears only PartNumber, so the description keeps whatever
                    // state it had reached and the supply continues through the steps below.
                    item.PartNumber = "";
                }

                // Commas and semicolons are stripped so the part number can match the table keys.
                item.PartNumber = item.PartNumber.Replace(",", "").Replace(";", "");

                //------------Processando PartNumber-------------
                if (item.PartNumber.Length > 0)
                {
                    // On a model named exactly 'workcentre 6400x' in any case, fuser oil keeps the
                    // MaxCapacity it already has.
                    if (_printerDevice.Model.ToLower() == "workcentre 6400x" && item.Type == SupplyType.FuserOil) { }
                    else
                    {
                        // Lower-case part numbers map to fixed capacities, and an unlisted one
                        // leaves MaxCapacity as it was. For example, '106R01294' gives 35000, and
                        // CalcStatusSupply is called below if Unit is not 19.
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
                    // Without a part number, a model containing 'workcentre 5020' takes its
                    // capacity from the description. 'toner' wins over 'drum' when both appear.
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
                    // This is reached only when CalcStatusSupply was skipped. Zero capacity with
                    // Level above 100 and Unit 7 sets both fields to -3; otherwise, a StatusRemain
                    // of zero or below is replaced by the raw Level.
                    item.StatusRemain = -3;
                    item.Level = -3;
                }
                else if (item.StatusRemain <= 0)
                {
                    //grava o valor do level no StatusRemain
                    item.StatusRemain = item.Level;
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
            // Case-insensitive substring checks run in a fixed order and the first hit wins. A
            // value with both 'black' and 'blue' gives Black, since red, green and blue are tested
            // last.
            if (lexColorValue.ToLower().IndexOf("black") > -1 || lexColorValue.ToLower().Contains("negro") || lexColorValue.ToLower().Contains("preto")) return "Black";
            if (lexColorValue.ToLower().IndexOf("cyan") > -1 || lexColorValue.ToLower().Contains("ciano")) return "Cyan";
            if (lexColorValue.ToLower().IndexOf("magenta") > -1) return "Magenta";
            if (lexColorValue.ToLower().IndexOf("yellow") > -1 || lexColorValue.ToLower().Contains("amarillo") || lexColorValue.ToLower().Contains("amarelo")) return "Yellow";
            if (lexColorValue.ToLower().IndexOf("white") > -1) return "White";
            if (lexColorValue.ToLower().IndexOf("red") > -1) return "Red";
            if (lexColorValue.ToLower().IndexOf("green") > -1) return "Green";
            if (lexColorValue.ToLower().IndexOf("blue") > -1) return "Blue";

            // A value containing none of the words yields 'NoApply'.
            return "NoApply";
        }

        /// <summary>
        /// atualização dos contadores para esse equipemtno
        /// </summary>
        public override void LoadCountersList()
        {
            // The base implementation fills or adjusts CountersList first, and only the _J4 change
            // below is applied on top.
            base.LoadCountersList();

            foreach (Counter item in _printerDevice.CountersList)
            {
                // Only the first _J4 counter is zeroed, because the break stops the search at it.
                if (item.Type == Counters.CounterType._J4)
                {
                    //atualiza o contador do sistema com o valor total
                    item.Mono = 0;
                    item.Color = 0;
                    break;

                }
            }

        }

    }
}
