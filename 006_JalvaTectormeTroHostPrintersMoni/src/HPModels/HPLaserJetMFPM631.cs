/*
 * Gathers capability flags, supplies and counters for a monochrome multifunction model over SNMP.
 * The capability overrides set fixed values instead of querying the device. LoadSuppliesList makes
 * four passes: it walks the supply description column with get-next requests, creating one Supply
 * per row. It then fills in colours, then reads capacity, type, level and unit and converts them
 * by unit and part number before computing status. Last, it reads serial numbers for each supply.
 * Every pass after the first addresses a supply by its list position plus one, so the passes rely
 * on the list order matching the device's table rows. Counters are delegated to the FutureSmart
 * default implementation.
 */
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJetMFPM631 : HPStatistics
    {
        #region Constructor
        public HPLaserJetMFPM631(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }
        #endregion

        #region HPStatistics Implamentations
        /// <summary>
        /// Fixed answer for this model; like the other capability overrides here, it sends no
        /// request to the device.
        /// </summary>
        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            this._printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }

        public override void LoadSuppliesList()
        {
            #region Tonners
            string stOutPut = string.Empty;
            int intKey = 1;
            Supply itemSuppply;
            string generalOID = ".1.3.6.1.2.1.43.11.1.1.6.1";
            object outType;

            // The walk ends on any of three conditions: the returned OID leaves the description
            // column, a request throws, or a description comes back empty.
            while (true)
            {
                itemSuppply = new Supply();
                try
                {
                    #region Get Description
                    // GetNextResponse advances generalOID by reference, so after each call it
                    // names the row just read and the next call continues from there.
                    outType = SnmpHelper.GetNextResponse(ref generalOID, _printerDevice).ToString();
                    // Checking the returned OID instead of counting rows stops the walk as soon as
                    // the agent moves past the description column into the next column.
                    if (!generalOID.Contains("1.3.6.1.2.1.43.11.1.1.6.1")) break;

                    if (outType is string)
                    {
                        itemSuppply.Description = outType.ToString();
                        // Certain characters in the returned text are replaced with accented
                        // letters before the description is stored.
                        itemSuppply.Description = itemSuppply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else
                        if (outType is JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
                    {
                        if ((outType as JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString) != null)
                            itemSuppply.Description = this.hexToString(outType);
                        itemSuppply.Description = itemSuppply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    #endregion
                }
                catch
                {
                    break;
                }

                if (itemSuppply.Description.Length == 0)
                    break;

                // Supplies are appended in walk order, and the later passes take that order as the
                // row order.
                Statistic.AddSupply(this._printerDevice, itemSuppply);
                intKey++;
            }
            #endregion

            #region Color Pallete
            stOutPut = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            // ClientControlID records the description OID of the supply's row, built from its list
            // position plus one.
            for (int index = 0; index < _printerDevice.SuppliesList.Count; index++)
            {
                var supply = _printerDevice.SuppliesList[index];
                // The colorant index read here decides, in the next loop, whether the colour comes
                // from the device or from the description.
                supply.ColorantIndex = SnmpHelper.GetResponseInt32(stOutPut + Convert.ToString(index + 1), _printerDevice);
                supply.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(index + 1);
            }

            stOutPut = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int index = 0; index < _printerDevice.SuppliesList.Count; index++)
            {
                var supply = _printerDevice.SuppliesList[index];
                // When the device reports colorant index 0, the colour is guessed from keywords in
                // the lowercased description, including Spanish and Portuguese words. For example
                // "Toner Preto" gives "black", and a description with none of the words gives
                // "NoApply".
                if (supply.ColorantIndex == 0)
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
                else
                {
                    try
                    {
                        // Otherwise the colour name is read from the colorant table row named by
                        // the index; a failed request leaves ColorantValue unchanged.
                        supply.ColorantValue = SnmpHelper.GetResponse(stOutPut + supply.ColorantIndex.ToString(), _printerDevice).ToString();
                    }
                    catch
                    {

                    }
                }
            }
            #endregion

            #region Size, Level, Type
            string sizeOID = ".1.3.6.1.2.1.43.11.1.1.8.1.";      //MaxCapacity
            string levelOID = ".1.3.6.1.2.1.43.11.1.1.9.1.";       //level
            string typeOID = ".1.3.6.1.2.1.43.11.1.1.5.1.";        //Type 
            string unitOID = ".1.3.6.1.2.1.43.11.1.1.7.1.";        //Unit



            // All four values for a row are read before any conversion, because the conversions
            // below read and rewrite MaxCapacity and Level together.
            for (int index = 0; index < _printerDevice.SuppliesList.Count; index++)
            {
                var supply = _printerDevice.SuppliesList[index];
                supply.MaxCapacity = SnmpHelper.GetResponseInt32(sizeOID + Convert.ToString(index + 1), _printerDevice);
                // The raw integer is cast straight to SupplyType, so the enum values must match
                // the numbers the device reports.
                supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(typeOID + Convert.ToString(index + 1), _printerDevice);
                supply.Level = SnmpHelper.GetResponseInt32(levelOID + Convert.ToString(index + 1), _printerDevice);
                supply.Unit = SnmpHelper.GetResponseInt32(unitOID + Convert.ToString(index + 1), _printerDevice);
            }


            foreach (var supply in _printerDevice.SuppliesList)
            {
                // Unit 13 multiplies both values by 2.5, so a level of 40 becomes 100; a
                // conversion error leaves that value as read.
                if (supply.Unit == 13) // 'percent'
                {
                    try
                    {
                        Double maxCapacity = Convert.ToDouble(supply.MaxCapacity) * 2.5;
                        supply.MaxCapacity = Convert.ToInt32(maxCapacity);
                    }
                    catch { }
                    try
                    {
                        Double level = Convert.ToDouble(supply.Level) * 2.5;
                        supply.Level = Convert.ToInt32(level);
                    }
                    catch { }
                }
                else if (supply.Unit == 15 && supply.MaxCapacity > 0) // 'one hundredth of a percent'
                {
                    // Unit 15 with positive capacity scales capacity by 4 for black, and by 7 for
                    // cyan, yellow and magenta. It then sets level to its share of the new
                    // capacity using integer arithmetic: capacity 100 and level 50 on black give
                    // capacity 400 and level 50 × 400 / 100 = 200. Descriptions with none of these
                    // words keep their raw values.
                    if (supply.Description.ToLower().IndexOf("black") > -1)
                    {
                        supply.MaxCapacity = supply.MaxCapacity * 4;
                        supply.Level = (supply.Level * supply.MaxCapacity / 100);
                    }
                    else if (supply.Description.ToLower().IndexOf("cyan") > -1)
                    {
                        supply.MaxCapacity = supply.MaxCapacity * 7;
                        supply.Level = supply.Level * supply.MaxCapacity / 100;
                    }
                    else if (supply.Description.ToLower().IndexOf("yellow") > -1)
                    {
                        supply.MaxCapacity = supply.MaxCapacity * 7;
                        supply.Level = supply.Level * supply.MaxCapacity / 100;
                    }
                    else if (supply.Description.ToLower().IndexOf("magenta") > -1)
                    {
                        supply.MaxCapacity = supply.MaxCapacity * 7;
                        supply.Level = supply.Level * supply.MaxCapacity / 100;
                    }
                }
                else if (supply.Unit == 18) // 'tenths of gram'
                    //Divido por 2612.464 ao invés de 3700, pois com este valor a capacidade do kit de imagem fica precisa ( 36000 páginas )
                    {
                        // Unit 18 divides both capacity and level by 2612.464 and rounds to an
                        // integer, so a raw capacity of 26124640 becomes 10000.
                        Double maxCapacity = (Convert.ToDouble(supply.MaxCapacity) / 2612.464);
                        supply.MaxCapacity = Convert.ToInt32(maxCapacity);
                        maxCapacity = Convert.ToDouble(supply.Level) / 2612.464;
                        supply.Level = Convert.ToInt32(maxCapacity);
                    }
                else if (supply.Unit == 19) //'x'
                    supply.MaxCapacity = -2;
                try
                {
                    // The part number is the last space-separated word of the description. With no
                    // space in the description, Substring throws; the catch then leaves the part
                    // number empty, and the type remapping below is skipped too.
                    int begin = supply.Description.LastIndexOf(" ");
                    int length = supply.Description.Length - begin;
                    string pn = supply.Description.Substring(begin, length).Trim();
                    // A last word containing "110", "220" or "none" is not kept as a part number.
                    if (pn.ToLower().Contains("110") || pn.ToLower().Contains("220") || pn.ToLower().Contains("none"))
                        supply.PartNumber = string.Empty;
                    else
                        supply.PartNumber = pn;
                    // The generic maintenance-kit and toner types are replaced with more specific
                    // enum values; other types pass through unchanged.
                    if (supply.Type == SupplyType.KitMaintenance)
                        supply.Type = SupplyType.P39_MaintenanceKitPCL;
                    if (supply.Type == SupplyType.Toner)
                        supply.Type = SupplyType.P52_TonerCartridge;
                }
                catch
                {
                    supply.PartNumber = "";
                }

                // A known part number, matched ignoring case, replaces the capacity computed above
                // with a fixed figure; for example a description ending "Q7553A" gets 3000.
                // Unknown part numbers keep the computed capacity.
                if (supply.PartNumber.Length > 0)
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
                    };

                // Unit 19 supplies take their level directly as the remaining status; every other
                // unit goes through CalcStatusSupply using the converted values.
                if (supply.Unit == 19)
                    supply.StatusRemain = supply.Level;
                else
                    supply.CalcStatusSupply();
            }
            #endregion

            #region Serial Number of Suppiles
            // Serials are read in list order, and the loop stops at the first supply whose serial
            // comes back empty, so later supplies keep whatever serial they already had.
            for (int supplyId = 0; supplyId < _printerDevice.SuppliesList.Count; supplyId++)
            {
                _printerDevice.SuppliesList[supplyId].SerialNumber = this.GetSerialNumberFromSupply(supplyId + 1);
                if (_printerDevice.SuppliesList[supplyId].SerialNumber.Length == 0)
                    break;
            }
            #endregion
        }

        /// <summary>
        /// Reads a supply serial from a vendor OID indexed by supply number and drops the first two
        /// characters of the reply. Any failure, including a reply shorter than two characters,
        /// returns an empty string.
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

        /// <summary>
        /// A new FutureSmart default handler is built on the same device, so its counters are added
        /// to this device.
        /// </summary>
        public override void LoadCountersList()
        {
            new HPFutureSmartDefault(this._printerDevice).LoadCountersList();
        }
        #endregion
    }
}
