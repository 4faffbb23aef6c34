/*
 * Discovers the printer's supply rows over SNMP and fills them in with colour, capacity, level,
 * part number and serial number, while page counters come from HPFutureSmartDefault.
 * LoadSuppliesList first walks the supply-description rows 1, 2, 3, … until a read fails or
 * returns an empty description, adding each supply to the device. It then makes several further
 * passes over SuppliesList. Each pass pairs list position i with SNMP row i+1, so those passes
 * rely on the list keeping the order in which the first loop added the supplies. The passes must
 * also run in their written order: colour matching needs ColorantIndex from the pass before it,
 * and rescaling needs the Unit, MaxCapacity and Level values read just before it.
 */
using System;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Text.RegularExpressions;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPColorLaserJetCP2025dn : HPStatistics
    {
        public HPColorLaserJetCP2025dn(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            //RFU: Auto Increment Supplied until not found
            int supplyCount = 1;
            // Ends only through one of the two breaks below, on a failed read or an empty
            // description.
            while (true)
            {

                Supply supply = new Supply();
                try
                {
                    // Row N of the description table is the inherited prefix oIDDescriptionInitial
                    // followed by supplyCount, so rows are tried as 1, 2, 3 and so on with no gap
                    // allowed.
                    object response = SnmpHelper.GetResponse(oIDDescriptionInitial + supplyCount.ToString(), _printerDevice);
                    if (response is string)
                    {
                        supply.Description = response.ToString();
                        // Swaps the listed stray characters for the letters ç and ã so that
                        // descriptions display properly; the same swap is applied to both response
                        // kinds.
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (response is OctetString)
                    {
                        if (response as OctetString != null)
                        {
                            // An OctetString reply is turned into text by the inherited
                            // hexToString helper instead of by ToString.
                            supply.Description = hexToString(response);
                        }
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {
                    // Any exception stops the discovery, and supplies added on earlier passes
                    // remain in the list.
                    break;
                }

                // An empty description is taken as the first row past the end of the supply table.
                if (supply.Description.Length == 0)
                    break;

                Statistic.AddSupply(_printerDevice, supply);
                supplyCount++;
            }

            //Ajusta a propriedade SNMP->prtMarkerColorantTableIndex
            string oidColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            // Row i+1 of the colorant-index column is read for the i-th supply in the list, which
            // is the pairing by order that the later loops also use.
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = _printerDevice.SuppliesList[i];
                supply.ColorantIndex = SnmpHelper.GetResponseInt32(oidColorantIndex + Convert.ToString(i + 1), _printerDevice);
                // Stores the OID of this supply's row in the description column, written without a
                // leading dot, unlike the OIDs queried here.
                supply.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(i + 1);
            }

            // Montando os colorintes dos suprimento
            string oidColorantTableValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = _printerDevice.SuppliesList[i];
                // With a colorant index of 0 there is no colorant row to read, so the colour is
                // guessed from the supply description instead.
                if (supply.ColorantIndex == 0)
                {
                    // Matches the English, Spanish and Portuguese words for each colour; the
                    // checks run in order, so a description containing both "black" and "cyan"
                    // ends up black, and a description with no match becomes "NoApply".
                    if (supply.Description.ToLower().IndexOf("black") > -1 || supply.Description.ToLower().Contains("negro") || supply.Description.ToLower().Contains("preto"))
                    {
                        supply.ColorantValue = "black";
                        continue;
                    }
                    else if (supply.Description.ToLower().IndexOf("cyan") > -1 || supply.Description.ToLower().Contains("ciano"))
                    {
                        supply.ColorantValue = "cyan";
                        continue;
                    }
                    else if (supply.Description.ToLower().IndexOf("magenta") > -1)
                    {
                        supply.ColorantValue = "magenta";
                        continue;
                    }
                    else if (supply.Description.ToLower().IndexOf("yellow") > -1 || supply.Description.ToLower().Contains("amarillo") || supply.Description.ToLower().Contains("amarelo"))
                    {
                        supply.ColorantValue = "yellow";
                        continue;
                    }
                    else
                    {
                        supply.ColorantValue = "NoApply";
                        continue;
                    }
                }
                else
                {
                    // Reads the colorant name from the colorant table row given by ColorantIndex
                    // and reduces it to the same fixed colour words; if the read fails, the empty
                    // catch leaves ColorantValue as it was.
                    try
                    {
                        supply.ColorantValue = SnmpHelper.GetResponse(oidColorantTableValue + supply.ColorantIndex.ToString(), _printerDevice).ToString().Trim();
                        if (supply.ColorantValue.ToLower().IndexOf("black") > -1 || supply.ColorantValue.ToLower().Contains("negro") || supply.ColorantValue.ToLower().Contains("preto"))
                        {
                            supply.ColorantValue = "black";
                            continue;
                        }
                        else if (supply.ColorantValue.ToLower().IndexOf("cyan") > -1 || supply.ColorantValue.ToLower().Contains("ciano"))
                        {
                            supply.ColorantValue = "cyan";
                            continue;
                        }
                        else if (supply.ColorantValue.ToLower().IndexOf("magenta") > -1)
                        {
                            supply.ColorantValue = "magenta";
                            continue;
                        }
                        else if (supply.ColorantValue.ToLower().IndexOf("yellow") > -1 || supply.ColorantValue.ToLower().Contains("amarillo") || supply.ColorantValue.ToLower().Contains("amarelo"))
                        {
                            supply.ColorantValue = "yellow";
                            continue;
                        }
                        else
                        {
                            supply.ColorantValue = "NoApply";
                            continue;
                        }
                    }
                    catch { }
                }
            }

            //Preenche a OIDS para o calculo do suprimetos em %
            string oidSupplyMaximo = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string oidSupplyAtual = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string oidGetType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string oidGetUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = _printerDevice.SuppliesList[i];
                // MaxCapacity, Type, Level and Unit all come from row i+1 of their own column, and
                // the Type integer is cast straight onto SupplyType.
                supply.MaxCapacity = SnmpHelper.GetResponseInt32(oidSupplyMaximo + Convert.ToString(i + 1), _printerDevice);
                supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(oidGetType + Convert.ToString(i + 1), _printerDevice);
                supply.Level = SnmpHelper.GetResponseInt32(oidSupplyAtual + Convert.ToString(i + 1), _printerDevice);
                supply.Unit = SnmpHelper.GetResponseInt32(oidGetUnit + Convert.ToString(i + 1), _printerDevice);
            }

            //RFU: método para realizar o recalculo aonde necessário
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Unit 13 scales both values by 2.5, rounded to int; for example, MaxCapacity 400
                // becomes 1000 and Level 120 becomes 300.
                if (supply.Unit == 13)
                {
                    try
                    {
                        double calcup = (Convert.ToDouble(supply.MaxCapacity) * 2.5);
                        supply.MaxCapacity = Convert.ToInt32(calcup);
                    }
                    catch { }

                    try
                    {
                        double calcup = (Convert.ToDouble(supply.Level) * 2.5);
                        supply.Level = Convert.ToInt32(calcup);
                    }
                    catch { }
                }
                else if (supply.Unit == 15)
                {
                    // For unit 15, MaxCapacity is multiplied by 4 for black and by 7 for the other
                    // colours, and Level is treated as a percentage of the new capacity. For
                    // example, black with MaxCapacity 100 and Level 60 becomes 400 and 60*400/100
                    // = 240. Descriptions with no colour word are left unchanged.
                    if (supply.MaxCapacity > 0)
                    {
                        if (supply.Description.ToLower().IndexOf("black") > -1)
                        {
                            supply.MaxCapacity = supply.MaxCapacity * 4;
                            supply.Level = (supply.Level * supply.MaxCapacity) / 100;
                        }
                        else if (supply.Description.ToLower().IndexOf("cyan") > -1)
                        {
                            supply.MaxCapacity = supply.MaxCapacity * 7;
                            supply.Level = (supply.Level * supply.MaxCapacity) / 100;
                        }
                        else if (supply.Description.ToLower().IndexOf("yellow") > -1)
                        {
                            supply.MaxCapacity = supply.MaxCapacity * 7;
                            supply.Level = (supply.Level * supply.MaxCapacity) / 100;
                        }
                        else if (supply.Description.ToLower().IndexOf("magenta") > -1)
                        {
                            supply.MaxCapacity = supply.MaxCapacity * 7;
                            supply.Level = (supply.Level * supply.MaxCapacity) / 100;
                        }
                    }
                }
                else if (supply.Unit == 18)
                {
                    // Unit 18 divides both values by 2612.464 and rounds; for example, 26125
                    // becomes 10.
                    double calcup = Convert.ToDouble(supply.MaxCapacity) / 2612.464;
                    supply.MaxCapacity = Convert.ToInt32(calcup);
                    calcup = Convert.ToDouble(supply.Level) / 2612.464;
                    supply.Level = Convert.ToInt32(calcup);
                }
                else if (supply.Unit == 19) //Por enquanto nÃ£o tem suprimento que retorna unit=19
                {
                    // Unit 19 sets MaxCapacity to -2, and below StatusRemain takes Level directly
                    // instead of being computed.
                    supply.MaxCapacity = -2;
                }

                #region PartNumber
                //PartNumber no HP EPrint exibe em numeral, porem no display a marca exibindo com caracter: /
                try
                {
                    // Takes the last space-separated word of the description. With no space,
                    // LastIndexOf returns -1, Substring throws, and the catch clears PartNumber.
                    int scan = supply.Description.LastIndexOf(" ");
                    int To = supply.Description.Length - scan;

                    string partNumber = supply.Description.Substring(scan, To).Trim();
                    Regex regex = new Regex(@"\S\S\d\d\d\S");
                    // Accepts a six-character word of two non-space characters, three digits and
                    // one non-space character, such as "AB123C"; anything else gives an empty
                    // PartNumber.
                    if (regex.IsMatch(partNumber) && partNumber.Length == 6)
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
                    supply.PartNumber = "";
                }
                #endregion

                // Only non-percentage units go through CalcStatusSupply, which runs after the
                // rescaling above so that it sees the adjusted MaxCapacity and Level.
                if (supply.Unit == 19)
                {
                    supply.StatusRemain = supply.Level;
                }
                else
                {
                    supply.CalcStatusSupply();
                }
            }


            //Serial do suprimento
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                // Serial numbers are fetched by the supply's 1-based position in the list.
                _printerDevice.SuppliesList[i].SerialNumber = GetSerialNumberFromSupply(i + 1);
            }
        }

        private string GetSerialNumberFromSupply(int supplyID)
        {
            try
            {
                object objResult = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3." + supplyID.ToString() + ".0", _printerDevice);
                // Drops the first two characters of the reply. Any failure, including a reply
                // shorter than two characters, yields an empty serial number.
                return objResult.ToString().Substring(2);
            }
            catch
            {
                return "";
            }
        }

        public override void LoadCountersList()
        {
            // Counters for this model are loaded entirely by HPFutureSmartDefault on the same
            // device.
            new HPFutureSmartDefault(_printerDevice).LoadCountersList();
        }
    }
}
