/*
 * Collects page counters and consumable data for one HP multifunction model over SNMP and writes
 * them into the shared printer device object. Counter loading first runs the FutureSmart default
 * loader, then adds copier and outgoing-fax totals. Supply loading walks description rows from 1
 * until a read fails or returns empty text. It then fills each supply in list order with colorant
 * index, colour, capacity, type, level, unit and serial, converts values by unit code and applies
 * fixed capacities by part number. The later passes read row i+1 for list position i, so list
 * position and SNMP row number must stay in step.
 */
using System;
using PrintCounter = JalvaTec.tormeTro.Host.Business.Counters.Counter;
using Supply = JalvaTec.tormeTro.Host.Business.Supplies.Supply;
using JalvaTec.Core;
using JalvaTec.Core.Net.Protocols.SNMP.Exceptions;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using HtmlAgilityPack;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.Core.Net.Protocols.SNMP.PDU;
using JalvaTec.Core.Net.Protocols.SNMP.Agent;
using JalvaTec.Core.Net.Protocols.SNMP;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// All device access goes through the inherited _printerDevice field, which the constructor
    /// sets and every method reads.
    /// </summary>
    class HPLaserJetMFPE82540 : HPStatistics
    {
        public HPLaserJetMFPE82540(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            #region Futura + Scan

            // The FutureSmart loader runs first against the same device, so its counters are
            // recorded before the copier and fax totals below.
            new HPFutureSmartDefault(_printerDevice).LoadCountersList();

            #endregion

            #region Copier

            PrintCounter counter = new PrintCounter(CounterType.Copier);
            // Read as one Int32 from an HP-private OID; the counter is added whatever the value,
            // zero included, and the same holds for the fax counter below.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.62.0", _printerDevice);

            Statistic.AddCounter(_printerDevice, counter);

            #endregion

            #region Fax Outgoing - FAXES_SENT

            PrintCounter faxCounter = new PrintCounter(CounterType.FaxOutgoing);
            faxCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.61.0", _printerDevice);

            Statistic.AddCounter(_printerDevice, faxCounter);

            #endregion
        }

        public override void LoadSuppliesList()
        {

            #region Supply Name

            // Row numbers start at 1; each pass builds one supply from the description found at
            // the inherited oIDDescriptionInitial prefix plus the row number.
            int mib = 1;
            while (true)
            {
                Supply supply = new Supply();

                try
                {
                    //Get data from printer
                    object o = SnmpHelper.GetResponse((oIDDescriptionInitial + mib), _printerDevice);
                    // A plain string is used as it is, while an OctetString is turned into text
                    // with the inherited hexToString; both branches then apply the same character
                    // substitutions.
                    if (o is string)
                    {
                        supply.Description = o.ToString();
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (o is OctetString)
                    {
                        if (o as OctetString != null)
                        {
                            supply.Description = hexToString(o);
                        }
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {
                    // Any exception from the read ends the walk, so the first unreadable row marks
                    // the end of the supply table; supplies already added are kept.
                    break;
                }
                //stop when the description is empty
                if (supply.Description.Length == 0)
                {
                    break;
                }

                string oid = (oIDDescriptionInitial + mib);
                // The part number comes from a second read of the same description row, and an
                // SNMP error in that read is not caught here.
                supply.PartNumber = GetSupplyPartNumber(oid);

                Statistic.AddSupply(_printerDevice, supply);
                mib++;
            }

            #endregion

            #region Supply Index

            //Get Index values
            string partialOID = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            // Row i+1 is read for the supply at list position i. ClientControlID stores the
            // matching OID text, written without a leading dot.
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply s = _printerDevice.SuppliesList[i];
                s.ColorantIndex = SnmpHelper.GetResponseInt32(partialOID + Convert.ToString(i + 1), _printerDevice);
                s.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(i + 1);


            }

            #endregion

            #region Supply Value

            string OIDSupplyValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply s = _printerDevice.SuppliesList[i];
                //Verify if the supply has the correct value
                if (s.ColorantIndex == 0)
                {
                    // Index 0 gives no row to look up, so the colour is guessed from the
                    // description by English, Spanish or Portuguese keywords, tested in this
                    // order; e.g. a description containing both "Black" and "Cyan" becomes
                    // "black". Anything unmatched becomes "NoApply".
                    if ((s.Description.ToLower().IndexOf("black") > -1) || (s.Description.ToLower().Contains("negro")) || (s.Description.ToLower().Contains("preto")))
                    {
                        s.ColorantValue = "black";
                    }
                    else if ((s.Description.ToLower().IndexOf("cyan") > -1) || (s.Description.ToLower().Contains("ciano")))
                    {
                        s.ColorantValue = "cyan";
                    }
                    else if (s.Description.ToLower().IndexOf("magenta") > -1)
                    {
                        s.ColorantValue = "magenta";
                    }
                    else if ((s.Description.ToLower().IndexOf("yellow") > -1) || (s.Description.ToLower().Contains("amarillo")) || (s.Description.ToLower().Contains("amarelo")))
                    {
                        s.ColorantValue = "yellow";
                    }
                    else
                    {
                        s.ColorantValue = "NoApply";
                    }

                }
                else
                {
                    // The colorant text is read from the row named by ColorantIndex, trimmed, then
                    // mapped to the same four lowercase names or "NoApply". If the read throws,
                    // the error is swallowed and ColorantValue keeps whatever it held before.
                    try
                    {
                        //Get Index values
                        s.ColorantValue = SnmpHelper.GetResponse(OIDSupplyValue + s.ColorantIndex.ToString(), _printerDevice).ToString().Trim();
                        if ((s.ColorantValue.ToLower().IndexOf("black") > -1) || (s.ColorantValue.ToLower().Contains("negro")) || (s.ColorantValue.ToLower().Contains("preto")))
                        {
                            s.ColorantValue = "black";
                        }
                        else if ((s.ColorantValue.ToLower().IndexOf("cyan") > -1) || (s.ColorantValue.ToLower().Contains("ciano")))
                        {
                            s.ColorantValue = "cyan";
                        }
                        else if (s.ColorantValue.ToLower().IndexOf("magenta") > -1)
                        {
                            s.ColorantValue = "magenta";
                        }
                        else if ((s.ColorantValue.ToLower().IndexOf("yellow") > -1) || (s.ColorantValue.ToLower().Contains("amarillo")) || (s.ColorantValue.ToLower().Contains("amarelo")))
                        {
                            s.ColorantValue = "yellow";
                        }
                        else
                        {
                            s.ColorantValue = "NoApply";
                        }
                    }
                    catch { }
                }
            }

            #endregion

            #region Supply Level

            // Four more columns of the same supply table, each read for row i+1 as in the index
            // pass; the type value is cast straight to SupplyType.
            string prefixOID = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string suffixOID = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string typeOID = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string unitOID = ".1.3.6.1.2.1.43.11.1.1.7.1.";

            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply s = _printerDevice.SuppliesList[i];
                s.MaxCapacity = SnmpHelper.GetResponseInt32(prefixOID + Convert.ToString(i + 1), _printerDevice);
                s.Type = (SupplyType)SnmpHelper.GetResponseInt32(typeOID + Convert.ToString(i + 1), _printerDevice);
                s.Level = SnmpHelper.GetResponseInt32(suffixOID + Convert.ToString(i + 1), _printerDevice);
                s.Unit = SnmpHelper.GetResponseInt32(unitOID + Convert.ToString(i + 1), _printerDevice);


            }

            //Translate the data
            foreach (var s2 in _printerDevice.SuppliesList)
            {
                // Unit 13: capacity and level are both multiplied by 2.5 and rounded by
                // Convert.ToInt32, which rounds halves to even; e.g. 400 becomes 1000, and 3
                // becomes 7.5, then 8. An overflow in either step is swallowed and leaves that
                // value unchanged.
                if (s2.Unit == 13)
                {
                    try
                    {
                        double aux = Convert.ToDouble(s2.MaxCapacity) * 2.5;
                        s2.MaxCapacity = Convert.ToInt32(aux);
                    }
                    catch { }


                    try
                    {
                        double auether = Convert.ToDouble(s2.Level) * 2.5;
                        s2.Level = Convert.ToInt32(auether);
                    }
                    catch { }
                }
                else if ((s2.Unit == 15) && (s2.MaxCapacity > 0))
                {
                    // Unit 15 with a positive capacity: capacity is scaled by 4 for black and 7
                    // for cyan, yellow or magenta, then Level is taken as a percent of the new
                    // capacity with integer division; e.g. capacity 100 and level 50 on black give
                    // 400 and 200. Other descriptions keep their raw values.
                    if ((s2.Description.ToLower().IndexOf("black") > -1))
                    {
                        s2.MaxCapacity = s2.MaxCapacity * 4;
                        s2.Level = (s2.Level * s2.MaxCapacity) / 100;
                    }
                    else if ((s2.Description.ToLower().IndexOf("cyan") > -1))
                    {
                        s2.MaxCapacity = s2.MaxCapacity * 7;
                        s2.Level = (s2.Level * s2.MaxCapacity) / 100;
                    }
                    else if ((s2.Description.ToLower().IndexOf("yellow") > -1))
                    {
                        s2.MaxCapacity = s2.MaxCapacity * 7;
                        s2.Level = (s2.Level * s2.MaxCapacity) / 100;
                    }
                    else if ((s2.Description.ToLower().IndexOf("magenta") > -1))
                    {
                        s2.MaxCapacity = s2.MaxCapacity * 7;
                        s2.Level = (s2.Level * s2.MaxCapacity) / 100;
                    }
                }
                else if (s2.Unit == 18)
                {
                    // Unit 18: both values are divided by 2612.464 and rounded to the nearest
                    // integer; e.g. 26124640 becomes 10000.
                    double aux = Convert.ToDouble(s2.MaxCapacity) / 2612.464;
                    s2.MaxCapacity = Convert.ToInt32(aux);
                    aux = Convert.ToDouble(s2.Level) / 2612.464;
                    s2.Level = Convert.ToInt32(aux);
                }
                else if (s2.Unit == 19)
                {
                    // Unit 19: capacity is set to -2, and further down Level is copied straight
                    // into StatusRemain.
                    s2.MaxCapacity = -2;
                }

                #region Specific models

                // Runs after the unit conversion, so a matching part number replaces any computed
                // capacity, the -2 set for unit 19 included. Matching is on the lowercased full
                // part number; unmatched parts keep their value. GetSupplyPartNumber returns an
                // empty string when no "hp" word is found.
                if (s2.PartNumber.Length > 0)
                {
                    switch (s2.PartNumber.ToLower())
                    {
                        case "c4127x":
                            s2.MaxCapacity = 10000;
                            break;
                        case "q1338a":
                            s2.MaxCapacity = 12000;
                            break;
                        case "c8061x":
                            s2.MaxCapacity = 10000;
                            break;
                        case "c8061a":
                            s2.MaxCapacity = 6000;
                            break;
                        case "c7115a":
                            s2.MaxCapacity = 2500;
                            break;
                        case "q2612a":
                            s2.MaxCapacity = 2000;
                            break;
                        case "c4092a":
                            s2.MaxCapacity = 2500;
                            break;
                        case "q2624a":
                            s2.MaxCapacity = 2500;
                            break;
                        case "q5949a":
                            s2.MaxCapacity = 2500;
                            break;
                        case "c7115x":
                            s2.MaxCapacity = 3500;
                            break;
                        case "q2613a":
                            s2.MaxCapacity = 2500;
                            break;
                        case "q2613x":
                            s2.MaxCapacity = 4000;
                            break;
                        case "q5949x":
                            s2.MaxCapacity = 6000;
                            break;
                        case "q7553a":
                            s2.MaxCapacity = 3000;
                            break;
                        case "q7553x":
                            s2.MaxCapacity = 7000;
                            break;
                        case "c4096a":
                            s2.MaxCapacity = 5000;
                            break;
                        case "q2610a":
                            s2.MaxCapacity = 6000;
                            break;
                        case "q6511a":
                            s2.MaxCapacity = 6000;
                            break;
                        case "q6511x":
                            s2.MaxCapacity = 12000;
                            break;
                        case "q7551a":
                            s2.MaxCapacity = 6500;
                            break;
                        case "q7551x":
                            s2.MaxCapacity = 13000;
                            break;
                        case "c3906a":
                            s2.MaxCapacity = 2500;
                            break;
                        case "ce255a":
                            s2.MaxCapacity = 6000;
                            break;
                        case "ce255x":
                            s2.MaxCapacity = 12000;
                            break;
                        case "cc530a":
                            s2.MaxCapacity = 3500;
                            break;
                        case "cc531a":
                            s2.MaxCapacity = 2800;
                            break;
                        case "cc532a":
                            s2.MaxCapacity = 2800;
                            break;
                        case "cc533a":
                            s2.MaxCapacity = 2800;
                            break;
                        case "ce505a":
                            s2.MaxCapacity = 2300;
                            break;
                        case "ce505x":
                            s2.MaxCapacity = 6500;
                            break;
                        default:
                            break;
                    }
                }

                #endregion

                // Unit 19 levels become the remaining status directly; other units go through
                // CalcStatusSupply, which therefore sees the final capacity and level.
                if (s2.Unit == 19)
                {
                    s2.StatusRemain = s2.Level;
                }
                else
                {
                    s2.CalcStatusSupply();
                }

                //Verify if drum is black
                try
                {
                    // Drum supplies are forced to "Black", capitalised unlike the names above,
                    // overriding the colour found earlier.
                    if (s2.Type == SupplyType.Drum)
                    {
                        s2.ColorantValue = "Black";
                    }
                }
                catch { }


            }


            #endregion

            #region Supply Serial

            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                // Serials use the same position-to-row mapping, i+1.
                _printerDevice.SuppliesList[i].SerialNumber = GetSerialNumberFromSupply(i + 1);
            }

            #endregion
        }


        #region Get Serial Number from Supply

        /// <summary>
        /// Reads an HP-private OID built from the supply row and drops its first two characters.
        /// Any failure, a reply shorter than two characters included, yields an empty string.
        /// </summary>
        private string GetSerialNumberFromSupply(int supplyID)
        {
            try
            {
                //Create instance of response var
                string snmpData = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3." + supplyID.ToString() + ".0", _printerDevice).ToString();

                return snmpData.Substring(2);
            }
            catch
            {
                return "";
            }
        }

        #endregion

        #region SupplyPartNumber

        /// <summary>
        /// Splits the description on single spaces and keeps everything from the first word equal
        /// to "hp" in any case to the end, rejoined with spaces; e.g. "Black Cartridge HP 81X"
        /// gives "HP 81X". Without such a word the result is empty.
        /// </summary>
        private string GetSupplyPartNumber(string oid)
        {

            string[] stringSeparators = new string[] { " " };
            string[] result;

            result = SnmpHelper.GetResponse(oid, _printerDevice).ToString().Split(stringSeparators, StringSplitOptions.None);
            string Part = "";
            bool ok = false;
            foreach (string s in result)
            {
                if (s.ToLower().Equals("hp"))
                {
                    ok = true;
                }
                if (ok)
                {
                    Part += s + " ";
                }
            }

            return Part.Trim();
        }

        #endregion

        #region Get Is Copier

        /// <summary>
        /// The capability methods set fixed flags for this model instead of querying the device:
        /// copier, duplex and scan on, colour off.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        #endregion

        #region Get Is Color

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        #endregion

        #region Get Is Duplex

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        #endregion

        #region Get Is Scan

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        #endregion
    }
}
