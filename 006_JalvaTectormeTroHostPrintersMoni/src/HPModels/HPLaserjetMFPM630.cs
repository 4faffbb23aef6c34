using System;
using System.Text.RegularExpressions;

using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Supply and counter reader for the HP LaserJet MFP M630; capabilities are fixed as mono,
    /// copier, duplex, fax and scan.
    /// </summary>
    class HPLaserjetMFPM630 : HPStatistics
    {
        public HPLaserjetMFPM630(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Builds the supply list by walking the description column, then fills the other columns
        /// by the same 1-based row index, converts units to pages and throws if fewer than four
        /// supplies are found.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // The counter is incremented but never read; rows are addressed by list position
            // instead.
            Int32 i = 1;
            string OID_Descriptions = ".1.3.6.1.2.1.43.11.1.1.6.1";

            while (true)
            {
                Supply supplyDescription = new Supply();
                try
                {
                    // GetNextResponse advances OID_Descriptions by reference, so each pass reads
                    // the next row of the description column.
                    object tret = SnmpHelper.GetNextResponse(ref OID_Descriptions, this._printerDevice).ToString();

                    // Stops once the walk leaves the description column, since the next OID then
                    // belongs to another column.
                    if (!OID_Descriptions.Contains("1.3.6.1.2.1.43.11.1.1.6.1"))
                        break;

                    if (tret is string)
                    {
                        supplyDescription.Description = tret.ToString();
                        // The replacements map characters that arrive mis-encoded in some
                        // descriptions back to "ç" and "ã".
                        supplyDescription.Description = supplyDescription.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (tret is OctetString)
                    {
                        if ((tret as OctetString) != null)
                        {
                            supplyDescription.Description = hexToString(tret);
                        }
                        supplyDescription.Description = supplyDescription.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {
                    // Any SNMP failure ends the walk and keeps the supplies read so far.
                    break;
                }

                // An empty description also ends the walk, so a blank row cuts off every row after
                // it.
                if (supplyDescription.Description.Length == 0)
                    break;

                Statistic.AddSupply(_printerDevice, supplyDescription);

                i += 1;
            }

            #region Colorant Index
            string OID_ColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            for (int s = 0; s < _printerDevice.SuppliesList.Count; s++)
            {
                Supply supplyIndex = _printerDevice.SuppliesList[s];
                // Row s+1 assumes list order matches the device row order, which holds only if
                // every added supply came from the walk above.
                supplyIndex.ColorantIndex = SnmpHelper.GetResponseInt32(OID_ColorantIndex + Convert.ToString(s + 1), _printerDevice);
                supplyIndex.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(s + 1);
            }

            #endregion Colorant Index

            #region Colorant Value

            string OID_ColorantValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";

            for (int s = 0; s < _printerDevice.SuppliesList.Count; s++)
            {
                Supply supply = _printerDevice.SuppliesList[s];

                // A colorant index of 0 means the device gave no colorant row, so the colour is
                // guessed from English, Spanish or Portuguese words in the description.
                if (supply.ColorantIndex == 0)
                {
                    if (supply.Description.ToLower().IndexOf("black") > -1 || supply.Description.ToLower().Contains("negro") || supply.Description.ToLower().Contains("preto"))
                        supply.ColorantValue = "black";
                    else if (supply.Description.ToLower().IndexOf("cyan") > -1 || supply.Description.ToLower().Contains("ciano"))
                        supply.ColorantValue = "cyan";
                    else if (supply.Description.ToLower().IndexOf("magenta") > -1)
                        supply.ColorantValue = "magenta";
                    else if (supply.Description.ToLower().IndexOf("yellow") > -1 || supply.Description.ToLower().Contains("amarillo") || supply.Description.ToLower().Contains("amarelo"))
                        supply.ColorantValue = "yellow";
                    else
                        supply.ColorantValue = "NoApply";
                }
                else
                {
                    try
                    {
                        supply.ColorantValue = SnmpHelper.GetResponse(OID_ColorantValue + supply.ColorantIndex.ToString(), _printerDevice).ToString();
                    }
                    catch
                    {
                        // On failure the supply keeps an unset colorant value and the loop moves
                        // on.
                        continue;
                    }
                }
            }
            #endregion Colorant Value

            #region Supply ...

            string OID_MaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string OID_Levels = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string OID_Types = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string OID_Units = ".1.3.6.1.2.1.43.11.1.1.7.1.";

            for (int s = 0; s < _printerDevice.SuppliesList.Count; s++)
            {
                Supply supply = _printerDevice.SuppliesList[s];

                supply.MaxCapacity = SnmpHelper.GetResponseInt32(OID_MaxCapacity + Convert.ToString(s + 1), _printerDevice);

                SupplyType supplyType = (SupplyType)SnmpHelper.GetResponseInt32(OID_Types + Convert.ToString(s + 1), _printerDevice);

                // A type of 0 is not assigned, so the supply keeps its default type.
                if (supplyType != 0)//para evitar que fetch do type de inválido, se são suprimentos de Fax por exemplo o MPF
                    supply.Type = supplyType;

                supply.Level = SnmpHelper.GetResponseInt32(OID_Levels + Convert.ToString(s + 1), _printerDevice);
                supply.Unit = SnmpHelper.GetResponseInt32(OID_Units + Convert.ToString(s + 1), _printerDevice);
            }

            #region Convert MaxValues and Values

            foreach (Supply objectSupply in _printerDevice.SuppliesList)
            {
                #region HPUnitsOfLength

                // Unit 13 values are scaled by 2.5; for example MaxCapacity 1000 becomes 2500
                // pages. A failed conversion leaves that field unchanged.
                if (objectSupply.Unit == 13) //ElementsSI_KiloMeter_100 	 (HPUnitsOfLength)
                {
                    ///* tenho que converter metros por unidade em páginas. a base que está na HP é de 2500 páginas sempre.
                    // *KiloMeter se for 1 kilometro aparece 1000 por isso efetuo a multiplicação SNMP (KiloMeter * 100)
                    // * P&B  1m ~= 6,3 páginas P&B A4 5%.
                    // * 100 podem ser 630 páginas ou seja MaxCapacity = 2500 em páginas pretas
                    // * colors são 20% que consomem mais 20 vezes mais que o toner pretos.
                    // * logo 630/20, ~= 31.5 páginas coloridas
                    // ** Algumas impressoras não obedecem essa regra, 
                    // como exemplo a HP 5225 (muito menor gasta mais do que o normal 4,7m).
                    // colocamos então na monitorização um corretor por MaxCapacity. 
                    // * algoritmo usado é o seguinte
                    // * MaxCapacity = MaxCapacity * 2.5  , level = level * 2.5

                    try
                    {
                        //Pretos
                        double newValue = Convert.ToDouble(objectSupply.MaxCapacity) * 2.5;
                        objectSupply.MaxCapacity = Convert.ToInt32(newValue);
                    }
                    catch
                    {
                    }

                    try
                    {
                        //Pretos
                        double newValue = Convert.ToDouble(objectSupply.Level) * 2.5;
                        objectSupply.Level = Convert.ToInt32(newValue);
                    }
                    catch
                    {
                    }
                }

                // Unit 15 scales MaxCapacity by 4 for black and by 7 for cyan, yellow and magenta,
                // then treats Level as a percentage of the new capacity. Example: black
                // MaxCapacity 100, Level 50 gives 400 and 50*400/100 = 200. Integer arithmetic
                // truncates, and a description matching no colour is left unconverted.
                if (objectSupply.Unit == 15 && objectSupply.MaxCapacity > 0) //ElementsSI_Scaled_meter_hundreds 	 (HPUnitsOfLength)
                {
                    //* tenho que converter metros por unidade em páginas. a base que está na HP é de 2500 páginas sempre.
                    // *KiloMeter se for 1 kilometro aparece 1000 por isso efetuo a multiplicação SNMP (KiloMeter * 100)
                    // * P&B  1m ~= 6,3 páginas P&B A4 5%.
                    // * 100 podem ser 630 páginas ou seja MaxCapacity = 2500 em páginas pretas
                    // * colors são 20% que consomem mais 20 vezes mais que o toner pretos.
                    // * logo 630/20, ~= 31.5 páginas coloridas
                    // ** Algumas impressoras não obedecem essa regra, como exemplo a HP 5225 (muito menor gasta mais do que o normal 4,7m).
                    // colocamos então na monitorização um corretor por MaxCapacity. 
                    // * algoritmo usado é o seguinte
                    // * MaxCapacity = MaxCapacity * 4  , Nível = Nívelvalue * MaxCapacity / 100

                    double newValue;
                    if (objectSupply.Description.ToLower().IndexOf("black") > -1)
                    {
                        objectSupply.MaxCapacity = objectSupply.MaxCapacity * 4;
                        newValue = objectSupply.Level * objectSupply.MaxCapacity / 100;
                        objectSupply.Level = Convert.ToInt32(newValue);
                    }
                    else if (objectSupply.Description.ToLower().IndexOf("cyan") > -1)
                    {
                        objectSupply.MaxCapacity = objectSupply.MaxCapacity * 7;
                        newValue = objectSupply.Level * objectSupply.MaxCapacity / 100;
                        objectSupply.Level = Convert.ToInt32(newValue);
                    }
                    else if (objectSupply.Description.ToLower().IndexOf("yellow") > -1)
                    {
                        objectSupply.MaxCapacity = objectSupply.MaxCapacity * 7;
                        newValue = objectSupply.Level * objectSupply.MaxCapacity / 100;
                        objectSupply.Level = Convert.ToInt32(newValue);
                    }
                    else if (objectSupply.Description.ToLower().IndexOf("magenta") > -1)
                    {
                        objectSupply.MaxCapacity = objectSupply.MaxCapacity * 7;
                        newValue = objectSupply.Level * objectSupply.MaxCapacity / 100;
                        objectSupply.Level = Convert.ToInt32(newValue);
                    }

                    //para HP CP4525 ~ foi necessário dividir por 7 devido ao modo de cálculo.
                }

                #endregion HPUnitsOfLength

                #region HPElementsSI_Milligrams_per_sheet_7_5

                // Unit 18 values are divided by 2612.464 and rounded to whole pages; for example
                // 2612464 becomes 1000.
                if (objectSupply.Unit == 18)//ElementsSI_Milligrams_per_sheet_7_5
                {
                    ///* na verdade essa unidade serve para reset dos fusores basicamente ele cobre
                    // quando utilizado modo duplex com mult-páginas per sheet. <= 1050
                    // arbitrei  essa conversão de forma a guardar padrão entre as impressoras HP pois
                    // MaxCapacity sempre existe para kits HP o outro campo POD lifelimit que é usado
                      double newValue = Convert.ToDouble(objectSupply.MaxCapacity)/2612.464;
                      objectSupply.MaxCapacity = Convert.ToInt32(newValue);
                      newValue = Convert.ToDouble(objectSupply.Level) / 2612.464;
                      objectSupply.Level = Convert.ToInt32(newValue);
                }

                #endregion HPElementsSI_Milligrams_per_sheet_7_5

                #region HPUnitsOfUsage
                
                // Unit 19 has no capacity, and -2 marks that for later code.
                if (objectSupply.Unit == 19)//Usage
                {
                    //aki controlamos o "OTHER" ou seja que não tem valor de controle
                    objectSupply.MaxCapacity = -2;
                }

                #endregion HPUnitsOfUsage
   
                #region PartNumberRules TonerMax Capacity based on Manufacturer Information

                try
                {
                    // The part number is taken as the last word of the description; with no space,
                    // LastIndexOf gives -1, the substring call throws, and the catch leaves it
                    // empty.
                    int index = objectSupply.Description.LastIndexOf(" ");
                    int length = (objectSupply.Description.Length - index);
                    string aux = objectSupply.Description.Substring(index, length).Trim();
                    Regex r = new Regex(@"\S\S\d\d\d\S");
                    // Only a six-character token of the form two non-spaces, three digits and one
                    // non-space counts as a part number.
                    if (r.IsMatch(aux) && aux.Length == 6)
                    {
                        objectSupply.PartNumber = aux;
                    }
                    else
                    {
                        objectSupply.PartNumber = "";
                    }
                }
                catch
                {
                    objectSupply.PartNumber = "";
                }

                #endregion PartNumberRules TonerMax Capacity based on Manufacturer Information

                #region PartNumberRules TonerMax Capacity based on Manufacturer Information

                // A known part number overrides any capacity read or converted above, with
                // matching done in lower case.
                switch (objectSupply.PartNumber.Length > 0 ? objectSupply.PartNumber.ToLower() : "")// *September, 2011* - forçado para minusculo 
                {
                    case "c4127x": objectSupply.MaxCapacity = 10000; break;//HP LaserJet
                    case "q1338a": objectSupply.MaxCapacity = 12000; break;//HP LaserJet
                    case "c8061x": objectSupply.MaxCapacity = 10000; break;//HP LaserJet
                    case "c8061a": objectSupply.MaxCapacity = 6000; break;//HP LaserJet
                    case "c7115a": objectSupply.MaxCapacity = 2500; break;//HP LaserJet
                    case "q2612a": objectSupply.MaxCapacity = 2000; break;//HP LaserJet
                    case "c4092a": objectSupply.MaxCapacity = 2500; break;//HP LaserJet
                    case "q2624a": objectSupply.MaxCapacity = 2500; break;//HP LaserJet
                    case "q5949a": objectSupply.MaxCapacity = 2500; break;//HP LaserJet
                    case "c7115x": objectSupply.MaxCapacity = 3500; break;//HP LaserJet
                    case "q2613a": objectSupply.MaxCapacity = 2500; break;//HP LaserJet
                    case "q2613x": objectSupply.MaxCapacity = 4000; break;//HP LaserJet
                    case "q5949x": objectSupply.MaxCapacity = 6000; break;//HP LaserJet
                    case "q7553a": objectSupply.MaxCapacity = 3000; break;//HP LaserJet
                    case "q7553x": objectSupply.MaxCapacity = 7000; break;//HP LaserJet
                    case "c4096a": objectSupply.MaxCapacity = 5000; break;//HP LaserJet
                    case "q2610a": objectSupply.MaxCapacity = 6000; break;//HP LaserJet
                    case "q6511a": objectSupply.MaxCapacity = 6000; break;//HP LaserJet
                    case "q6511x": objectSupply.MaxCapacity = 12000; break;//HP LaserJet
                    case "q7551a": objectSupply.MaxCapacity = 6500; break;//HP LaserJet
                    case "q7551x": objectSupply.MaxCapacity = 13000; break;//HP LaserJet
                    case "c3906a": objectSupply.MaxCapacity = 2500; break;//HP LaserJet
                    case "ce255a": objectSupply.MaxCapacity = 6000; break;//HP LaserJet
                    case "ce255x": objectSupply.MaxCapacity = 12000; break;//HP LaserJet
                    case "cc530a": objectSupply.MaxCapacity = 3500; break;//HP Color LaserJet
                    case "cc531a": objectSupply.MaxCapacity = 2800; break;//HP Color LaserJet
                    case "cc532a": objectSupply.MaxCapacity = 2800; break;//HP Color LaserJet
                    case "cc533a": objectSupply.MaxCapacity = 2800; break;//HP Color LaserJet
                    case "ce505a": objectSupply.MaxCapacity = 2300; break;//HP LaserJet
                    case "ce505x": objectSupply.MaxCapacity = 6500; break;//HP LaserJet
                    default: break;
                }

                #endregion PartNumberRules TonerMax Capacity based on Manufacturer Information

                // Usage-type supplies report the raw level as remaining status; all others compute
                // it from level and capacity.
                if (objectSupply.Unit == 19)//Usage
                {
                    //aki controlamos o "OTHER" ou seja que não tem valor de controle
                    objectSupply.StatusRemain = objectSupply.Level;
                }
                else
                {
                    objectSupply.CalcStatusSupply();
                }
            }

            #endregion Convert MaxValues and Values

            #region SerialNumber

            for (int s = 0; s < _printerDevice.SuppliesList.Count; s++)
            {
                _printerDevice.SuppliesList[s].SerialNumber = GetSerialNumberFromSupply(s + 1);
                // Serial lookup stops at the first supply with no serial, leaving later ones
                // unset.
                if (_printerDevice.SuppliesList[s].SerialNumber.Length == 0)
                    break;
            }

            #endregion SerialNumber

            #region PartNumber based on OID

            foreach (Supply supplyItem in _printerDevice.SuppliesList)
            {
                if (supplyItem.Type == SupplyType.ImagingUnit)
                {
                    supplyItem.Type = SupplyType.TonerCartridge;
                }

                if (supplyItem.Type == SupplyType.TonerCartridge)
                {
                    // Every toner takes its part number and remaining level from row 1, whatever
                    // its own row is.
                    string[] OIDpartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString().Split(' '); //preto
                    supplyItem.PartNumber = OIDpartNumber[OIDpartNumber.Length - 1];
                    // This overwrites the StatusRemain computed earlier with the raw level of row
                    // 1.
                    supplyItem.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", _printerDevice);
                }

                if (supplyItem.Type == SupplyType.TransferKit)
                {
                    supplyItem.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.2", _printerDevice);
                    supplyItem.Type = SupplyType.TransferRoller;
                }

                // Kits take their part number and level from row 8 and other unclassified supplies
                // take their level from row 9, all marked with no capacity and typed as
                // maintenance kits.
                if (supplyItem.Type == SupplyType.Other || supplyItem.Type == SupplyType.Unknown)
                {
                    if (supplyItem.Description.ToLower().Contains("kit"))
                    {
                        string[] OIDpartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.8", _printerDevice).ToString().Split(' '); //kit maintenance olhar PartNumber
                        supplyItem.PartNumber = OIDpartNumber[OIDpartNumber.Length - 1];
                        supplyItem.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.8", _printerDevice);
                        supplyItem.MaxCapacity = -2;
                        supplyItem.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.8", _printerDevice);
                        supplyItem.Type = SupplyType.MaintenanceKit;
                    }
                    else
                    {
                        supplyItem.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.9", _printerDevice);
                        supplyItem.MaxCapacity = -2;
                        supplyItem.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.9", _printerDevice);
                        supplyItem.Type = SupplyType.MaintenanceKit;
                    }
                }
            }

            #endregion PartNumber based on OID

            // The exception is thrown only after all supplies have been filled in, so the device's
            // list already holds them when the caller sees the failure.
            if (_printerDevice.SuppliesList.Count < 4)//Não tem os 4 toners...
                throw new Exception("Number of supplies invalid");

            #endregion Supply ...
        }

        private string GetSerialNumberFromSupply(int supplyID)
        {
            try
            {
                // Substring(2) drops the first two characters of the reply; a reply shorter than
                // that throws and is caught, giving an empty serial.
                return (SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3." + (supplyID).ToString() + ".0", _printerDevice).ToString().Substring(2));
            }
            catch
            {
                return "";
            }
        }

        public override void LoadCountersList()
        {
            new HPFutureSmartDefault(_printerDevice).LoadCountersList();
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }
    }
}
