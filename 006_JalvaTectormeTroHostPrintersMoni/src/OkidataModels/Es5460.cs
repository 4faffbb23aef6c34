using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    /// <summary>
    /// Supply and counter loader for one model. Every toner, drum, belt and fuser reading comes
    /// from a fixed vendor OID, and each supply is added in a fixed order.
    /// </summary>
    public class Es5460:OkidataStatistics
    {
        public Es5460(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        public override void LoadSuppliesList()
        {
            #region "Toners Supplies"

            Supply lBlackSupply = new Supply(SupplyType.Toner);
            //Nome da padronização do SNMP
            lBlackSupply.Description = @"Toner Cartridge OKI DATA CORP";
            // identificador da especificação do produto no fornecedor (RFC-1213)
            lBlackSupply.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.1";
            // Value of ColorantValue
            lBlackSupply.ColorantValue = "black";
            // Identifier of the maximum capacity OID of the supply
            lBlackSupply.MaxCapacity =
            SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.100.1", this._printerDevice);
            // unit of measurement: other (1), unknown (2), tenThousandthsOfInches(3), micrometers(4), characters(5), lines(6), percent(7), impressions(8), sheets (9),dots (10),
            //hours (11),feet (12),meters (13),items (14),℘칭 (15),bytes (16),megabytes (17),hundredThousandthsOfInches (18), notApply(19),millimeters(20)
            lBlackSupply.Unit = 7;
            // Supply Level : used supply capacity
            lBlackSupply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.3.1", this._printerDevice);

            // The device uses -3 here. It is remapped to -100 so that the status checks below, and
            // the shared model, see a single sentinel value.
            if (lBlackSupply.Level == -3)
            {
                lBlackSupply.Level = -100;
            }
            // This check fires for negative readings, and for readings above the capacity read
            // from the device. A MaxCapacity of 0 or less puts every positive level in this branch
            // as well.
            if (lBlackSupply.Level > lBlackSupply.MaxCapacity || lBlackSupply.Level < 0)
            {
                // -1, -2 and -100 are copied through as status codes. The waste check that follows
                // only runs for other out-of-range readings.
                if (lBlackSupply.Level == -1 || lBlackSupply.Level == -2 || lBlackSupply.Level == -100)
                {
                    lBlackSupply.StatusRemain = lBlackSupply.Level;
                }
                // The Description here is a fixed toner text with no "waste" in it, so other
                // out-of-range readings end with StatusRemain set to 0.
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
                // Here the level is used as the remaining value with no scaling. This holds
                // because Unit is 7 (percent).
                lBlackSupply.StatusRemain = lBlackSupply.Level;
            }

            Statistic.AddSupply(_printerDevice, lBlackSupply);



            Supply lCyanSupply = new Supply(SupplyType.Toner);
            //Nome da padronização do SNMP
            lCyanSupply.Description = @"Toner Cartridge OKI DATA CORP";
            // identificador da especificação do produto no fornecedor (RFC-1213)
            lCyanSupply.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.2";
            // Value of ColorantValue
            lCyanSupply.ColorantValue = "cyan";
            // Identifier of the maximum capacity OID of the supply
            lCyanSupply.MaxCapacity =
            SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.100.2", this._printerDevice);
            // unit of measurement: other (1), unknown (2), tenThousandthsOfInches(3), micrometers(4), characters(5), lines(6), percent(7), impressions(8), sheets (9),dots (10),
            //hours (11),feet (12),meters (13),items (14),℘盪 (15),bytes (16),megabytes (17),hundredThousandthsOfInches (18), notApply(19),millimeters(20)
            lCyanSupply.Unit = 7;
            // Supply Level : used supply capacity
            lCyanSupply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.3.2", this._printerDevice);

            if (lCyanSupply.Level == -3)
            {
                lCyanSupply.Level = -100;
            }
            // Cyan, magenta and yellow skip the range check that black gets. Any out-of-range or
            // negative reading passes straight into StatusRemain.
            lCyanSupply.StatusRemain = lCyanSupply.Level;

            Statistic.AddSupply(_printerDevice, lCyanSupply);



            Supply lMagentaSupply = new Supply(SupplyType.Toner);
            //Nome da padronização do SNMP
            lMagentaSupply.Description = @"Toner Cartridge OKI DATA CORP";
            // identificador da especificação do produto no fornecedor (RFC-1213)
            lMagentaSupply.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.3";
            // Value of ColorantValue
            lMagentaSupply.ColorantValue = "magenta";
            // Identifier of the maximum capacity OID of the supply
            lMagentaSupply.MaxCapacity =
            SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.100.3", this._printerDevice);
            // unit of measurement: other (1), unknown (2), tenThousandthsOfInches(3), micrometers(4), characters(5), lines(6), percent(7), impressions(8), sheets (9),dots (10),
            //hours (11),feet (12),meters (13),items (14),℘盪 (15),bytes (16),megabytes (17),hundredThousandthsOfInches (18), notApply(19),millimeters(20)
            lMagentaSupply.Unit = 7;
            // Supply Level : used supply capacity
            lMagentaSupply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.3.3", this._printerDevice);

            if (lMagentaSupply.Level == -3)
            {
                lMagentaSupply.Level = -100;
            }
            lMagentaSupply.StatusRemain = lMagentaSupply.Level;

            Statistic.AddSupply(_printerDevice, lMagentaSupply);



            Supply lYellowSupply = new Supply(SupplyType.Toner);
            //Nome da padronização do SNMP
            lYellowSupply.Description = @"Toner Cartridge OKI DATA CORP";
            // identificador da especificação do produto no fornecedor (RFC-1213)
            lYellowSupply.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.4";
            // Value of ColorantValue
            lYellowSupply.ColorantValue = "yellow";
            // Identifier of the maximum capacity OID of the supply
            lYellowSupply.MaxCapacity =
            SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.100.4", this._printerDevice);
            // unit of measurement: other (1), unknown (2), tenThousandthsOfInches(3), micrometers(4), characters(5), lines(6), percent(7), impressions(8), sheets (9),dots (10),
            //hours (11),feet (12),meters (13),items (14),℘盪 (15),bytes (16),megabytes (17),hundredThousandthsOfInches (18), notApply(19),millimeters(20)
            lYellowSupply.Unit = 7;
            // Supply Level : used supply capacity
            lYellowSupply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.3.4", this._printerDevice);

            if (lYellowSupply.Level == -3)
            {
                lYellowSupply.Level = -100;
            }
            lYellowSupply.StatusRemain = lYellowSupply.Level;

            Statistic.AddSupply(_printerDevice, lYellowSupply);

            #endregion

            #region "Image Drum Units Supplies"

            Supply lBlackDrumSupply = new Supply(SupplyType.ImageUnit);
            //Nome da padronização do SNMP
            lBlackDrumSupply.Description = @"Image Drum Unit OKI DATA CORP";
            // identificador da especificação do produto no fornecedor (RFC-1213)
            lBlackDrumSupply.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.5";
            // Value of ColorantValue
            lBlackDrumSupply.ColorantValue = "black";
            // Identifier of the maximum capacity OID of the supply
            lBlackDrumSupply.MaxCapacity =
            SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.4.1", this._printerDevice);
            // unit of measurement: other (1), unknown (2), tenThousandthsOfInches(3), micrometers(4), characters(5), lines(6), percent(7), impressions(8), sheets (9),dots (10),
            //hours (11),feet (12),meters (13),items (14),℘盪 (15),bytes (16),megabytes (17),hundredThousandthsOfInches (18), notApply(19),millimeters(20)
            lBlackDrumSupply.Unit = 7;
            // Supply Level : used supply capacity
            lBlackDrumSupply.Level = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.3.1", this._printerDevice);

            if (lBlackDrumSupply.Level == -3)
            {
                lBlackDrumSupply.Level = -100;
            }
            // Drum, belt and fuser pass the raw level and max capacity to CalcStatusSupply instead
            // of copying the level. A remapped -100 goes into that call as well.
            lBlackDrumSupply.CalcStatusSupply(lBlackDrumSupply.MaxCapacity, lBlackDrumSupply.Level, false);

            Statistic.AddSupply(_printerDevice, lBlackDrumSupply);

            Supply lCyanDrumSupply = new Supply(SupplyType.ImageUnit);
            //Nome da padronização do SNMP
            lCyanDrumSupply.Description = @"Image Drum Unit OKI DATA CORP";
            // identificador da especificação do produto no fornecedor (RFC-1213)
            lCyanDrumSupply.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.6";
            // Value of ColorantValue
            lCyanDrumSupply.ColorantValue = "cyan";
            // Identifier of the maximum capacity OID of the supply
            lCyanDrumSupply.MaxCapacity =
            SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.4.2", this._printerDevice);
            // unit of measurement: other (1), unknown (2), tenThousandthsOfInches(3), micrometers(4), characters(5), lines(6), percent(7), impressions(8), sheets (9),dots (10),
            //hours (11),feet (12),meters (13),items (14),℘盪 (15),bytes (16),megabytes (17),hundredThousandthsOfInches (18), notApply(19),millimeters(20)
            lCyanDrumSupply.Unit = 7;
            // Supply Level : used supply capacity
            lCyanDrumSupply.Level = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.3.2", this._printerDevice);

            if (lCyanDrumSupply.Level == -3)
            {
                lCyanDrumSupply.Level = -100;
            }
            lCyanDrumSupply.CalcStatusSupply(lCyanDrumSupply.MaxCapacity, lCyanDrumSupply.Level, false);

            Statistic.AddSupply(_printerDevice, lCyanDrumSupply);


            Supply lMagentaDrumSupply = new Supply(SupplyType.ImageUnit);
            //Nome da padronização do SNMP
            lMagentaDrumSupply.Description = @"Image Drum Unit OKI DATA CORP";
            // identificador da especificação do produto no fornecedor (RFC-1213)
            lMagentaDrumSupply.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.7";
            // Value of ColorantValue
            lMagentaDrumSupply.ColorantValue = "magenta";
            // Identifier of the maximum capacity OID of the supply
            lMagentaDrumSupply.MaxCapacity =
            SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.4.3", this._printerDevice);
            // unit of measurement: other (1), unknown (2), tenThousandthsOfInches(3), micrometers(4), characters(5), lines(6), percent(7), impressions(8), sheets (9),dots (10),
            //hours (11),feet (12),meters (13),items (14),℘盪 (15),bytes (16),megabytes (17),hundredThousandthsOfInches (18), notApply(19),millimeters(20)
            lMagentaDrumSupply.Unit = 7;
            // Supply Level : used supply capacity
            lMagentaDrumSupply.Level = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.3.3", this._printerDevice);

            if (lMagentaDrumSupply.Level == -3)
            {
                lMagentaDrumSupply.Level = -100;
            }
            lMagentaDrumSupply.CalcStatusSupply(lMagentaDrumSupply.MaxCapacity, lMagentaDrumSupply.Level, false);

            Statistic.AddSupply(_printerDevice, lMagentaDrumSupply);


            Supply lYellowDrumSupply = new Supply(SupplyType.ImageUnit);
            //Nome da padronização do SNMP
            lYellowDrumSupply.Description = @"Image Drum Unit OKI DATA CORP";
            // identificador da especificação do produto no fornecedor (RFC-1213)
            lYellowDrumSupply.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.8";
            // Value of ColorantValue
            lYellowDrumSupply.ColorantValue = "yellow";
            // Identifier of the maximum capacity OID of the supply
            lYellowDrumSupply.MaxCapacity =
            SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.4.4", this._printerDevice);
            // unit of measurement: other (1), unknown (2), tenThousandthsOfInches(3), micrometers(4), characters(5), lines(6), percent(7), impressions(8), sheets (9),dots (10),
            //hours (11),feet (12),meters (13),items (14),℘盪 (15),bytes (16),megabytes (17),hundredThousandthsOfInches (18), notApply(19),millimeters(20)
            lYellowDrumSupply.Unit = 7;
            // Supply Level : used supply capacity
            lYellowDrumSupply.Level = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.3.4", this._printerDevice);

            if (lYellowDrumSupply.Level == -3)
            {
                lYellowDrumSupply.Level = -100;
            }
            lYellowDrumSupply.CalcStatusSupply(lYellowDrumSupply.MaxCapacity, lYellowDrumSupply.Level, false);

            Statistic.AddSupply(_printerDevice, lYellowDrumSupply);

            #endregion
            #region "Belt Supply Supplies"

            // The belt ClientControlID ends in .9, and the fuser below uses .9 too, so the two
            // supplies share that identifier.
            Supply lBeltSupply = new Supply(SupplyType.TransferUnit);
            //Nome da padronização do SNMP
            lBeltSupply.Description = @"Belt Unit OKI DATA CORP";
            // identificador da especificação do produto no fornecedor (RFC-1213)
            lBeltSupply.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.9";
            // Value of ColorantValue
            lBeltSupply.ColorantValue = "NoApply";
            // Identifier of the maximum capacity OID of the supply
            lBeltSupply.MaxCapacity =
            SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.100.5.1.1.4.1", this._printerDevice);
            // unit of measurement: other (1), unknown (2), tenThousandthsOfInches(3), micrometers(4), characters(5), lines(6), percent(7), impressions(8), sheets (9),dots (10),
            //hours (11),feet (12),meters (13),items (14),℘盪 (15),bytes (16),megabytes (17),hundredThousandthsOfInches (18), notApply(19),millimeters(20)
            lBeltSupply.Unit = 7;
            // Supply Level : used supply capacity
            lBeltSupply.Level = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.100.5.1.1.3.1", this._printerDevice);

            if (lBeltSupply.Level == -3)
            {
                lBeltSupply.Level = -100;
            }
            lBeltSupply.CalcStatusSupply(lBeltSupply.MaxCapacity, lBeltSupply.Level, false);

            Statistic.AddSupply(_printerDevice, lBeltSupply);

            #endregion
            #region "Fuser Supplies"

            Supply lFuserSupply = new Supply(SupplyType.FuserKit);
            //Nome da padronização do SNMP
            lFuserSupply.Description = @"Fuser Unit OKI DATA CORP";
            // identificador da especificação do produto no fornecedor (RFC-1213)
            lFuserSupply.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.9";
            // Value of ColorantValue
            lFuserSupply.ColorantValue = "NoApply";
            // Identifier of the maximum capacity OID of the supply
            lFuserSupply.MaxCapacity =
            SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.100.6.1.1.4.1", this._printerDevice);
            // unit of measurement: other (1), unknown (2), tenThousandthsOfInches(3), micrometers(4), characters(5), lines(6), percent(7), impressions(8), sheets (9),dots (10),
            //hours (11),feet (12),meters (13),items (14),20 (15),bytes (16),megabytes (17),hundredThousandthsOfInches (18), notApply(19),millimeters(20)
            lFuserSupply.Unit = 7;
            // Supply Level : used supply capacity
            lFuserSupply.Level = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.100.6.1.1.3.1", this._printerDevice);

            if (lFuserSupply.Level == -3)
            {
                lFuserSupply.Level = -100;
            }
            lFuserSupply.CalcStatusSupply(lFuserSupply.MaxCapacity, lFuserSupply.Level, false);

            Statistic.AddSupply(_printerDevice, lFuserSupply);

            #endregion
            #region "Waste Toner Box"
            // No OID is read for the waste box. Level, capacity and status are all set to -2 so
            // that it still appears in the list.
            Supply lWasteSupply = new Supply(SupplyType.WastetonerBox);
            //Nome da padronização do SNMP
            lWasteSupply.Description = @"Waste Toner box OKI DATA CORP";
            // identificador da especificação do produto no fornecedor (RFC-1213)
            lWasteSupply.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.10";
            // Value of ColorantValue
            lWasteSupply.ColorantValue = "NoApply";
            // Identifier of the maximum capacity OID of the supply
            lWasteSupply.MaxCapacity = -2;
            // unit of measurement: other (1), unknown (2), tenThousandthsOfInches(3), micrometers(4), characters(5), lines(6), percent(7), impressions(8), sheets (9),dots (10),
            //hours (11),feet (12),meters (13),items (14),℘盪 (15),bytes (16),megabytes (17),hundredThousandthsOfInches (18), notApply(19),millimeters(20)
            lWasteSupply.Unit = 7;
            // Supply Level : used supply capacity
            lWasteSupply.Level = -2;
            lWasteSupply.StatusRemain = -2;
            Statistic.AddSupply(_printerDevice, lWasteSupply);

            #endregion
        }
        /// <summary>
        /// Total comes from OIDGeneral, while Color and Mono come from their own vendor OIDs.
        /// Nothing makes Total equal Color + Mono.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter lTotalCounter = new Counter(CounterType.Total);

            lTotalCounter.Total =
            SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);
            lTotalCounter.Color =
            SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.140.0", this._printerDevice);
            lTotalCounter.Mono =
            SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.130.0", this._printerDevice);

            Statistic.AddCounter(_printerDevice, lTotalCounter);

            // The copy counter reads the same Color and Mono OIDs as the total counter. Its Total
            // is built as their sum, for example 1200 colour + 3400 mono = 4600.
            Counter lCopyCounter = new Counter(CounterType.Copy);
            lCopyCounter.Color =
                SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.140.0", this._printerDevice);
            lCopyCounter.Mono =
                SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.130.0", this._printerDevice);
            lCopyCounter.Total = lCopyCounter.Color + lCopyCounter.Mono;
            Statistic.AddCounter(_printerDevice, lCopyCounter);

        }
    }
}
