/*
 * Collects status for one multifunction device model over SNMP. The capability flags are fixed to
 * true, and the firmware text comes from one vendor OID. Counters are filled by three shared
 * counter loaders in turn. Supplies are built in several passes: first the description rows are
 * walked until a read fails or returns empty text; then colorant, capacity, type, level and unit
 * are filled, capacities are converted by unit, part numbers and known capacities are applied,
 * status is computed, and serial numbers are read last. Every pass after the first addresses
 * device rows by list position plus one, so it assumes the list order matches the SNMP row numbers
 * starting at 1.
 */
using JalvaTec.Core.Extensions.String;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Xml;



namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPPageWideMFPP57750XC : HPStatistics
    {
        /// <summary>
        /// Product usage document, obtained once while the object is being built.
        /// </summary>
        private XmlDocument xmlDoc;

        public HPPageWideMFPP57750XC(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            // The helper gets null as its second argument, and the document is requested here,
            // before any Get or Load method runs.
            var hpxmlHelperModel = new HPXmlHelper(_printerDevice, null);
            xmlDoc = hpxmlHelperModel.GetProductUsageDyn();
        }

        /// <summary>
        /// The capability flags are not queried from the device; each of these overrides sets its
        /// flag to true for this model.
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
                // Any exception from the read, including ToString on a null response, is caught
                // and turned into an empty string instead of reaching the caller.
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString();
            }
            catch
            {
                return "";
            }
        }

        public override void LoadCountersList()
        {
            // The three loaders run in this order against the same device, and each one adds its
            // own counters.
            new HPFutureSmartDefault(_printerDevice).LoadCountersList();
            new HPFourthAccentCountersRule(_printerDevice).LoadCountersList();
            new HPScan(_printerDevice).LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            int supplyCounter = 1;

            #region Cria a lista de suprimentos
            while (true)
            {
                var supply = new Supply();

                try
                {
                    // Row numbers start at 1 and are appended to the base-class description
                    // prefix; an exception, such as a read past the last row, ends discovery.
                    object response = SnmpHelper.GetResponse(oIDDescriptionInitial + supplyCounter.ToString(), _printerDevice);
                    // A plain string is used as it is, and an OctetString goes through
                    // hexToString. In both cases '?' and '‡' are replaced by 'ç' and 'Æ' by 'ã'.
                    if (response is String)
                    {
                        supply.Description = response.ToString();
                        //Acentuação
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (response is Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
                    {
                        if (response as Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString != null)
                        {
                            supply.Description = hexToString(response);
                        }

                        //Acentuação
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {
                    break;
                }

                // The counter advances before the empty check, and an empty description stops the
                // walk without adding that supply.
                supplyCounter++;

                if (supply.Description.Length == 0)
                    break;

                Statistic.AddSupply(_printerDevice, supply);
            }
            #endregion

            string suppliesColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            // Row i+1 of the supplies table gives the colorant index, and ClientControlID stores
            // the OID of that same row in column 6.
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = _printerDevice.SuppliesList[i];
                supply.ColorantIndex = SnmpHelper.GetResponseInt32(suppliesColorantIndex + Convert.ToString(i + 1), _printerDevice);
                supply.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(i + 1);
            }

            string suppliesColorantValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = _printerDevice.SuppliesList[i];      
                // Index 0 means no colorant row is linked, so the color is guessed from English,
                // Spanish and Portuguese words in the description. The checks run black, cyan,
                // magenta, yellow, so the first match wins, and anything else becomes NoApply.
                if (supply.ColorantIndex == 0)
                {
                    if (supply.Description.ToLower().IndexOf("black") > -1 || supply.Description.ToLower().Contains("negro") || supply.Description.ToLower().Contains("preto"))
                    {
                        supply.ColorantValue = "black";
                    }
                    else if (supply.Description.ToLower().IndexOf("cyan") > -1 || supply.Description.ToLower().Contains("ciano"))
                    {
                        supply.ColorantValue = "cyan";
                    }
                    else if (supply.Description.ToLower().IndexOf("magenta") > -1)
                    {
                        supply.ColorantValue = "magenta";
                    }
                    else if (supply.Description.ToLower().IndexOf("yellow") > -1 || supply.Description.ToLower().Contains("amarillo") || supply.Description.ToLower().Contains("amarelo") )
                    {
                        supply.ColorantValue = "yellow";
                    }
                    else
                    {
                        supply.ColorantValue = "NoApply";
                    }
                }
                else
                {
                    try
                    {
                        // Otherwise the colorant name is read from the colorant row named by
                        // ColorantIndex and mapped the same way; each continue skips the NoApply
                        // fallback once a color matches. If the read throws, ColorantValue keeps
                        // whatever it held before.
                        supply.ColorantValue = SnmpHelper.GetResponse(suppliesColorantValue + supply.ColorantIndex.ToString(), _printerDevice).ToString().Trim();

                        if (supply.ColorantValue.ToLower().IndexOf("black") > -1 || supply.ColorantValue.ToLower().Contains("negro") || supply.ColorantValue.ToLower().Contains("preto"))
                        {
                            supply.ColorantValue = "black";
                            continue;
                        }
                        if (supply.ColorantValue.ToLower().IndexOf("cyan") > -1 || supply.ColorantValue.ToLower().Contains("ciano"))
                        {
                            supply.ColorantValue = "cyan";
                            continue;
                        }
                        if (supply.ColorantValue.ToLower().IndexOf("magenta") > -1)
                        {
                            supply.ColorantValue = "magenta";
                            continue;
                        }
                        if ( supply.ColorantValue.ToLower().IndexOf("yellow") > -1 || supply.ColorantValue.ToLower().Contains("amarillo") || supply.ColorantValue.ToLower().Contains("amarelo"))
                        {
                            supply.ColorantValue = "yellow";
                            continue;
                        }
                        supply.ColorantValue = "NoApply";
                    }
                    catch
                    {

                    }

                }

            }


            // Reads capacity, type, level and unit from columns 8, 5, 9 and 7 of each row; the
            // type integer is cast straight to SupplyType.
            string maxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string supplyLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string supplyType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string supplyUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = _printerDevice.SuppliesList[i];
                supply.MaxCapacity = SnmpHelper.GetResponseInt32(maxCapacity + Convert.ToString(i + 1), _printerDevice);
                supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(supplyType + Convert.ToString(i + 1), _printerDevice);
                supply.Level = SnmpHelper.GetResponseInt32(supplyLevel + Convert.ToString(i + 1), _printerDevice);
                supply.Unit = SnmpHelper.GetResponseInt32(supplyUnit + Convert.ToString(i + 1), _printerDevice);
            }

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Unit 13 values are multiplied by 2.5, so a capacity of 400 becomes 1000. A
                // failed conversion leaves that value as read.
                if (supply.Unit == 13)
                {
                    try
                    {
                        double d = (Convert.ToDouble(supply.MaxCapacity) * 2.5);
                        supply.MaxCapacity = Convert.ToInt32(d);
                    }
                    catch
                    {
                    }
                    try
                    {
                        double p = (Convert.ToDouble(supply.Level) * 2.5);
                        supply.Level = Convert.ToInt32(p);

                    }
                    catch
                    {
                    }

                }
                else if (supply.Unit == 18)
                {
                    // Unit 18 values are divided by 2612.464 and rounded by Convert.ToInt32, so
                    // 5224928 becomes 2000.
                    double d = (Convert.ToDouble(supply.MaxCapacity) / 2612.464);
                    supply.MaxCapacity = Convert.ToInt32(d);

                    d = (Convert.ToDouble(supply.Level) / 2612.464);
                    supply.Level = Convert.ToInt32(d);

                }
                else if (supply.Unit == 19)
                {
                    // For unit 19 the capacity becomes -2, and further down its Level is copied
                    // straight to StatusRemain instead of calling CalcStatusSupply.
                    supply.MaxCapacity = -2;
                }

                try
                {
                    // The part number is the last space-separated word of the description, kept
                    // only if it has at least 6 characters; for example, 'Black Cartridge HP
                    // CE255X' gives 'CE255X'. With no space, LastIndexOf returns -1, Substring
                    // throws, and the part number is set to empty.
                    int index = supply.Description.LastIndexOf(" ");
                    int indexLength = supply.Description.Length - index;
                    string partNumber = supply.Description.Substring(index, indexLength);

                    partNumber = partNumber.Trim();
                    if (partNumber.Length >= 6)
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

                if (!String.IsNullOrWhiteSpace(supply.PartNumber))
                {
                    // Known part numbers, compared in lower case, replace the capacity from the
                    // device with a fixed value; for example, ce255x sets 12000. Unknown numbers
                    // keep the converted device value.
                    switch (supply.PartNumber.ToLower())
                    {
                        case "c4127x":
                            supply.MaxCapacity = 10000;
                            break;
                        case "q1338a":
                            supply.MaxCapacity = 12000;
                            break;
                        case "c8061x":
                            supply.MaxCapacity = 10000;
                            break;
                        case "c8061a":
                            supply.MaxCapacity = 6000;
                            break;
                        case "c7115a":
                            supply.MaxCapacity = 2500;
                            break;
                        case "q2612a":
                            supply.MaxCapacity = 2000;
                            break;
                        case "c4092a":
                            supply.MaxCapacity = 2500;
                            break;
                        case "q2624a":
                            supply.MaxCapacity = 2500;
                            break;
                        case "q5949a":
                            supply.MaxCapacity = 2500;
                            break;
                        case "c7115x":
                            supply.MaxCapacity = 3500;
                            break;
                        case "q2613a":
                            supply.MaxCapacity = 2500;
                            break;
                        case "q2613x":
                            supply.MaxCapacity = 4000;
                            break;
                        case "q5949x":
                            supply.MaxCapacity = 6000;
                            break;
                        case "q7553a":
                            supply.MaxCapacity = 3000;
                            break;
                        case "q7553x":
                            supply.MaxCapacity = 7000;
                            break;
                        case "c4096a":
                            supply.MaxCapacity = 5000;
                            break;
                        case "q2610a":
                            supply.MaxCapacity = 6000;
                            break;
                        case "q6511a":
                            supply.MaxCapacity = 6000;
                            break;
                        case "q6511x":
                            supply.MaxCapacity = 12000;
                            break;
                        case "q7551a":
                            supply.MaxCapacity = 6500;
                            break;
                        case "q7551x":
                            supply.MaxCapacity = 13000;
                            break;
                        case "c3906a":
                            supply.MaxCapacity = 2500;
                            break;
                        case "ce255a":
                            supply.MaxCapacity = 6000;
                            break;
                        case "ce255x":
                            supply.MaxCapacity = 12000;
                            break;
                        case "cc530a":
                            supply.MaxCapacity = 3500;
                            break;
                        case "cc531a":
                            supply.MaxCapacity = 2800;
                            break;
                        case "cc532a":
                            supply.MaxCapacity = 2800;
                            break;
                        case "cc533a":
                            supply.MaxCapacity = 2800;
                            break;
                        case "ce505a":
                            supply.MaxCapacity = 2300;
                            break;
                        case "ce505x":
                            supply.MaxCapacity = 6500;
                            break;

                    }

                }

                // Status is computed here, so it uses the capacity and level as adjusted by the
                // unit conversion and the part-number table above.
                if (supply.Unit == 19)
                {
                    supply.StatusRemain = supply.Level;
                }
                else
                {
                    supply.CalcStatusSupply();
                }
            }

            // In this last pass each supply gets its serial number by row, and MaxCapacity is set
            // to -2 for every supply after status has already been computed from it.
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                _printerDevice.SuppliesList[i].SerialNumber = GetSerialNumberFromSupply(i + 1);
                _printerDevice.SuppliesList[i].MaxCapacity = -2;
            }
        }

        /// <summary>
        /// Reads the vendor serial entry for a 1-based supply row and drops its first two
        /// characters. Any failure, including text shorter than two characters, gives an empty
        /// string.
        /// </summary>
        private string GetSerialNumberFromSupply(int supplyID)
        {
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3." + supplyID.ToString() + ".0", _printerDevice).ToString().Substring(2);
            }
            catch
            {
                return "";
            }

        }


    }
}
