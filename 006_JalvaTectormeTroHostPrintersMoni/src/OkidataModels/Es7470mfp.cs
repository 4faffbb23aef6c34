/*
 * Reads supplies by walking the .1.3.6.1.2.1.43.11.1.1.6.1 description column with SNMP get-next.
 * For each row it reads type, colorant, level, capacity and unit from the standard table, then
 * writes the supply straight into a new SuppliesList. Counters are delegated to
 * ToshibaDefaultEngine2 for the same device, and the firmware version comes from one vendor OID.
 * GetColorantValue turns the device's colorant text into one of a fixed set of English colour
 * names.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    class ES7470MFP : OkidataStatistics
    {
        public ES7470MFP(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(@".1.3.6.1.4.1.1129.2.3.50.1.2.4.1.62.1.1", this._printerDevice).ToString();
        }

        public override void LoadCountersList()
        {
            ToshibaDefaultEngine2 lTestToshiba = new ToshibaDefaultEngine2(_printerDevice);
            // This class adds no counters of its own; all of them come from the Toshiba engine run
            // against the same _printerDevice.
            lTestToshiba.LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            // Replacing the list drops any supplies loaded earlier. Entries are then added
            // directly, not through Statistic.AddSupply.
            _printerDevice.SuppliesList = new List<Supply>();

            // OID used to consumer description
            string lDescriptionOID = @".1.3.6.1.2.1.43.11.1.1.6.1";

            while (true)
            {
                Supply lSupply = new Supply();
                //Nome da padronização do SNMP
                lSupply.Description =
                    SnmpHelper.GetNextResponse(ref lDescriptionOID, _printerDevice).ToString();
                // The end of search
                if (!lDescriptionOID.Contains("1.3.6.1.2.1.43.11.1.1.6.1"))
                {
                    // Reached when the OID returned by get-next no longer contains the column
                    // prefix. The Supply built in that pass is not added.
                    break;
                }
                // The row index is the last OID component, and it is appended to each per-row OID
                // below.
                int lNumber = Convert.ToInt32(lDescriptionOID.Substring(lDescriptionOID.LastIndexOf(".") + 1));
                // identificador da especificação do produto no fornecedor (RFC-1213)
                lSupply.ClientControlID = lNumber.ToString();
                lSupply.Type = (SupplyType)SnmpHelper.GetResponseInt32(@".1.3.6.1.2.1.43.11.1.1.5.1." + lNumber.ToString(), this._printerDevice);
                #region Colorant

                int lColorantIndex = SnmpHelper.GetResponseInt32(@".1.3.6.1.2.1.43.11.1.1.3.1." + lNumber.ToString(), this._printerDevice);
                // An index of 0 or less skips the colorant lookup. Otherwise the text is
                // normalised, so 'Cyan Toner' gives 'Cyan'.
                lSupply.ColorantValue = lColorantIndex > 0
                    ? GetColorantValue(SnmpHelper.GetResponse(@".1.3.6.1.2.1.43.12.1.1.4.1." + lColorantIndex.ToString(), _printerDevice).ToString())
                    : "NoApply";

                #endregion
                lSupply.Level = SnmpHelper.GetResponseInt32(@".1.3.6.1.2.1.43.11.1.1.9.1." + lNumber.ToString(), this._printerDevice);
                lSupply.MaxCapacity =
                SnmpHelper.GetResponseInt32(@".1.3.6.1.2.1.43.11.1.1.8.1." + lNumber.ToString(), this._printerDevice);
                // unit of measurement: other (1), unknown (2), tenThousandthsOfInches(3), micrometers(4), characters(5), lines(6), percent(7), impressions(8), sheets (9),dots (10),
                //hours (11),feet (12),meters (13),items (14),℘盪 (15),bytes (16),megabytes (17),hundredThousandthsOfInches (18), notApply(19),millimeters(20)
                lSupply.Unit = SnmpHelper.GetResponseInt32(@".1.3.6.1.2.1.43.11.1.1.7.1." + lNumber.ToString(), this._printerDevice);
                // Unit comes from the device here. With unit 19 the raw level is kept as
                // StatusRemain. Any other unit uses CalcStatusSupply while MaxCapacity still holds
                // the device value.
                if (lSupply.Unit != 19)
                {
                    lSupply.CalcStatusSupply();
                }
                else
                {
                    lSupply.StatusRemain = lSupply.Level;
                }
                if (lSupply.Unit == 19)
                {
                    lSupply.MaxCapacity = -2;
                }
                // For models whose name contains 'series printer' in any case, StatusRemain
                // becomes the raw Level, replacing the CalcStatusSupply result.
                if (_printerDevice.Model.ToLower().IndexOf("series printer") > -1)
                {
                    lSupply.StatusRemain = lSupply.Level;
                }
                _printerDevice.SuppliesList.Add(lSupply);
            }
        }

        /// <summary>
        /// Gets the colorant value.
        /// </summary>
        /// <param name="lexColorValue">The lex color value.</param>
        /// <returns></returns>
        private string GetColorantValue(string lexColorValue)
        {
            // The checks run in order on the lowercased text, and the first substring match wins.
            // 'Black Toner' gives 'Black', 'Amarelo' gives 'Yellow', and unmatched text gives
            // 'NoApply'. Any text that contains 'red', 'green' or 'blue' and was not caught
            // earlier maps to that colour.
            if ((lexColorValue.ToLower().IndexOf("black") > -1) ||
                (lexColorValue.ToLower().Contains("negro")) ||
                (lexColorValue.ToLower().Contains("preto")))
            {
                return "Black";
            }
            else if (lexColorValue.ToLower().IndexOf("cyan") > -1 ||
                (lexColorValue.ToLower().Contains("ciano")))
            {
                return "Cyan";
            }
            else if ((lexColorValue.ToLower().IndexOf("magenta") > -1))
            {
                return "Magenta";
            }
            else if ((lexColorValue.ToLower().IndexOf("yellow") > -1) ||
                (lexColorValue.ToLower().Contains("amarillo")) ||
                (lexColorValue.ToLower().Contains("amarelo")))
            {
                return "Yellow";
            }
            else if ((lexColorValue.ToLower().IndexOf("white") > -1))
            {
                return "White";
            }
            else if ((lexColorValue.ToLower().IndexOf("red") > -1))
            {
                return "Red";
            }
            else if ((lexColorValue.ToLower().IndexOf("green") > -1))
            {
                return "Green";
            }
            else if ((lexColorValue.ToLower().IndexOf("blue") > -1))
            {
                return "Blue";
            }
            return "NoApply";
        }
    }
}
