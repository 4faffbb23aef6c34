/*
 * Builds the supply and counter lists for one printer over SNMP. A black toner and a fuser unit
 * are read from fixed OIDs, each reading is turned into a StatusRemain value, and the supply is
 * handed to Statistic.AddSupply. One Total counter is read from the inherited OIDGeneral. Every
 * query and Add call uses the inherited _printerDevice set by the constructor, so the constructor
 * must run before either Load method.
 */
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    class Es6150:OkidataStatistics
    {
        public Es6150(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        public override void LoadSuppliesList()
        {
            #region "Toners Supplies"
            #region Preto

            Supply lBlackSupply = new Supply(SupplyType.Toner);
            //Nome da padronização do SNMP

            int lNumber = 1;
            // The description OID is the inherited oIDDescriptionInitial prefix plus index 1, and
            // that same string is later stored as ClientControlID.
            object lDescription =
                SnmpHelper.GetResponse(oIDDescriptionInitial + lNumber.ToString(), _printerDevice);
            // A plain string and an OctetString are converted in different ways. A response of any
            // other type leaves Description as it was on the new Supply.
            if (lDescription is string)
            {
                lBlackSupply.Description = lDescription.ToString();
                // Maps '?' and '‡' to 'ç' and 'Æ' to 'ã' in the device text. The OctetString
                // branch below applies the same mapping.
                lBlackSupply.Description = lBlackSupply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
            }
            else if (lDescription is OctetString)
            {
                if (lDescription as OctetString != null)
                {
                    lBlackSupply.Description = hexToString(lDescription);
                }
                lBlackSupply.Description = lBlackSupply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
            }
            // identificador da especificação do produto no fornecedor (RFC-1213)
            lBlackSupply.ClientControlID = oIDDescriptionInitial + lNumber.ToString();
            // Value of ColorantValue
            lBlackSupply.ColorantValue = "black";
            // Identifier of the maximum capacity OID of the supply
            lBlackSupply.MaxCapacity =
            SnmpHelper.GetResponseInt32(@".1.3.6.1.2.1.43.11.1.1.8.1.1", this._printerDevice);
            // unit of measurement: other (1), unknown (2), tenThousandthsOfInches(3), micrometers(4), characters(5), lines(6), percent(7), impressions(8), sheets (9),dots (10),
            //hours (11),feet (12),meters (13),items (14),℘칭 (15),bytes (16),megabytes (17),hundredThousandthsOfInches (18), notApply(19),millimeters(20)
            lBlackSupply.Unit = 7;
            // Supply Level : used supply capacity
            lBlackSupply.Level =
                SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.3.1", this._printerDevice);

            #region StatusRemain

            // -3 is remapped to -100 before the range check, so it then takes the pass-through
            // case below. For example, a reading of -3 ends with both Level and StatusRemain at
            // -100.
            if (lBlackSupply.Level == -3)
            {
                lBlackSupply.Level = -100;
            }
            // Any negative or above-capacity reading takes this branch. With MaxCapacity 100, a
            // reading of -2 is copied through as -2. A reading of 150 becomes 0, or -2 if the
            // supply is a waste box or its description contains 'waste'. An in-range reading such
            // as 40 is stored unchanged as StatusRemain, not turned into a percentage.
            if (lBlackSupply.Level > lBlackSupply.MaxCapacity || lBlackSupply.Level < 0)
            {
                if (lBlackSupply.Level == -1 || lBlackSupply.Level == -2 || lBlackSupply.Level == -100)
                {
                    lBlackSupply.StatusRemain = lBlackSupply.Level;
                }
                else if (lBlackSupply.Type == SupplyType.WastetonerBox || lBlackSupply.Description.ToLower().IndexOf("waste") > -1)
                {
                    lBlackSupply.StatusRemain = -2;
                }
                else
                {
                    lBlackSupply.StatusRemain = 0;
                }
            }
            else
            {
                lBlackSupply.StatusRemain = lBlackSupply.Level;
            }
            #endregion

            Statistic.AddSupply(_printerDevice, lBlackSupply);
            #endregion

            #endregion
            #region "Fuser Supplies"

            // The fuser is registered with type ImageUnit and a fixed description. Its capacity
            // and level come from vendor OIDs, not from the device description.
            Supply lFuserSupply = new Supply(SupplyType.ImageUnit);
            //Nome da padronização do SNMP
            lFuserSupply.Description = @"Fuser Unit OKI DATA CORP";
            // identificador da especificação do produto no fornecedor (RFC-1213)
            lFuserSupply.ClientControlID = @".1.3.6.1.2.1.43.11.1.1.6.1.2";
            // Value of ColorantValue
            lFuserSupply.ColorantValue = "black";
            // Identifier of the maximum capacity OID of the supply
            lFuserSupply.MaxCapacity =
            SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.100.6.1.1.4.1", this._printerDevice);
            // unit of measurement: other (1), unknown (2), tenThousandthsOfInches(3), micrometers(4), characters(5), lines(6), percent(7), impressions(8), sheets (9),dots (10),
            //hours (11),feet (12),meters (13),items (14),℘칭 (15),bytes (16),megabytes (17),hundredThousandthsOfInches (18), notApply(19),millimeters(20)
            lFuserSupply.Unit = 7;
            // Supply Level : used supply capacity
            lFuserSupply.Level =
                SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.100.6.1.1.3.1", this._printerDevice);

            if (lFuserSupply.Level == -3)
            {
                lFuserSupply.Level = -100;
            }
            // Same out-of-range handling as the toner, but without the waste check: any
            // out-of-range reading other than -1, -2 or -100 gives 0.
            if (lFuserSupply.Level > lFuserSupply.MaxCapacity || lFuserSupply.Level < 0)
            {
                if (lFuserSupply.Level == -1 || lFuserSupply.Level == -2 || lFuserSupply.Level == -100)
                {
                    lFuserSupply.StatusRemain = lFuserSupply.Level;
                }
                else
                {
                    lFuserSupply.StatusRemain = 0;
                }
            }
            else
            {
                // Unlike the toner, an in-range fuser reading goes to CalcStatusSupply with its
                // capacity and level instead of being copied into StatusRemain.
                lFuserSupply.CalcStatusSupply(lFuserSupply.MaxCapacity, lFuserSupply.Level, false);
            }

            Statistic.AddSupply(_printerDevice, lFuserSupply);

            #endregion
        }
        public override void LoadCountersList()
        {
            Counter lTotalCounter = new Counter(CounterType.Total);

            lTotalCounter.Total =
            SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);

            // Mono is copied from Total, so this counter reports every page as monochrome.
            lTotalCounter.Mono = lTotalCounter.Total;

            Statistic.AddCounter(_printerDevice, lTotalCounter);
        }
    }
}
