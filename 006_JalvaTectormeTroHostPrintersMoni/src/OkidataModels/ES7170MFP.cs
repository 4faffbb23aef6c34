/*
 * Finds the printer's supplies by walking the .1.3.6.1.2.1.43.11.1.1.6.1 description column with
 * SNMP get-next. For each row index found, it reads colorant, capacity, type and level, then
 * registers the supply through Statistic.AddSupply. Levels are read from a vendor OID first and
 * from a standard OID as a fallback. The resulting Unit decides whether CalcStatusSupply runs or
 * the raw level is kept. Counters are a Total from OIDGeneral plus seven function counters, each
 * read from sibling vendor OIDs.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    class ES7170MFP : OkidataStatistics
    {
        public ES7170MFP(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        public override void LoadSuppliesList()
        {
            // OID used to consumer description
            string lDescriptionOID = @".1.3.6.1.2.1.43.11.1.1.6.1";
            // These prefixes end with a dot and take the row index found by the walk.
            // lDescriptionOID has none because it only seeds get-next.
            string lColorantIndexOID = @".1.3.6.1.2.1.43.11.1.1.3.1.";
            string lColorantValueOID = @".1.3.6.1.2.1.43.12.1.1.4.1.";
            string lMaxOIDValue = @".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.100.";
            string lLevelOIDValue = @".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.3.";
            string lTypeOIDValue = @".1.3.6.1.2.1.43.11.1.1.5.1.";

            // Each pass moves lDescriptionOID forward by one get-next. The break below is the only
            // exit.
            while (true)
            {
                Supply lSupply = new Supply();
                //Nome da padronização do SNMP
                lSupply.Description =
                    SnmpHelper.GetNextResponse(ref lDescriptionOID, _printerDevice).ToString();
                // The end of search
                if (!lDescriptionOID.Contains("1.3.6.1.2.1.43.11.1.1.6.1."))
                {
                    // Reached once get-next returns an OID outside the description column. The
                    // Supply built in this last pass is not added.
                    break;
                }
                // The row index is the last OID component, so '.1.3.6.1.2.1.43.11.1.1.6.1.3' gives
                // 3. That index is appended to every per-supply OID below.
                int lNumber = Convert.ToInt32(lDescriptionOID.Substring(lDescriptionOID.LastIndexOf(".") + 1));
                // identificador da especificação do produto no fornecedor (RFC-1213)
                lSupply.ClientControlID = lNumber.ToString();
                // Colorant index
                lSupply.ColorantIndex =
                        SnmpHelper.GetResponseInt32(lColorantIndexOID + lNumber.ToString(), _printerDevice);

                // Value of ColorantValue
                #region Colorant

                try
                {
                    // An index of 0 skips the colorant lookup. Any exception from the lookup also
                    // falls back to 'NoApply'.
                    if (lSupply.ColorantIndex == 0)
                    {
                        lSupply.ColorantValue = "NoApply";
                    }
                    else
                    {
                        lSupply.ColorantValue =
                            SnmpHelper.GetResponse(lColorantValueOID + lSupply.ColorantIndex.ToString(), _printerDevice).ToString();
                    }
                }
                catch
                {
                    lSupply.ColorantValue = "NoApply";
                }

                #endregion

                // Identifier of the maximum capacity OID of the supply
                lSupply.MaxCapacity =
                SnmpHelper.GetResponseInt32(lMaxOIDValue + lNumber.ToString(), this._printerDevice);
                // unit of measurement: other (1), unknown (2), tenThousandthsOfInches(3), micrometers(4), characters(5), lines(6), percent(7), impressions(8), sheets (9),dots (10),
                //hours (11),feet (12),meters (13),items (14),℘盪 (15),bytes (16),megabytes (17),hundredThousandthsOfInches (18), notApply(19),millimeters(20)
                lSupply.Unit = 7;
                // A vendor capacity of 0 or less switches to the standard capacity OID. Both Unit
                // values set here are overwritten by the fixed assignment further down.
                if (lSupply.MaxCapacity <= 0)
                {
                    lSupply.MaxCapacity = SnmpHelper.GetResponseInt32(@".1.3.6.1.2.1.43.11.1.1.8.1." + lNumber.ToString(), _printerDevice);
                    lSupply.Unit = 19;
                }
                lSupply.Type = (SupplyType)SnmpHelper.GetResponseInt32(lTypeOIDValue + lNumber.ToString(), this._printerDevice);

                // Supply Level : used supply capacity
                lSupply.Level = SnmpHelper.GetResponseInt32(lLevelOIDValue + lNumber.ToString(), this._printerDevice);

                // Vendor levels below -3 collapse to -2, except -100. -3 becomes -100 only for
                // Toner, so a -3 drum reading stays -3 and is re-read below.
                if (lSupply.Level < -3 && lSupply.Level != -100)
                {
                    lSupply.Level = -2;
                }
                else if (lSupply.Level == -3 && lSupply.Type == SupplyType.Toner)
                {
                    lSupply.Level = -100;
                }
                // Unit is reset to 19 for every supply here. Only the fallback branch below can
                // set it back to 7, so that branch alone chooses the status path.
                lSupply.Unit = 19;
                // A vendor level of 0 or any negative code triggers a re-read from the standard
                // OID. Vendor 0 then standard 55 gives Unit 7 and CalcStatusSupply. Vendor 80
                // keeps Unit 19 and StatusRemain 80. A standard -3 on a toner gives -100 with Unit
                // 19.
                if (lSupply.Level <= 0)
                {
                    // Supply Level : used supply capacity
                    lSupply.Level = SnmpHelper.GetResponseInt32(@".1.3.6.1.2.1.43.11.1.1.9.1." + lNumber.ToString(), this._printerDevice);
                    if (lSupply.Level == -3 && lSupply.Type == SupplyType.Toner)
                    {
                        lSupply.Level = -100;
                    }
                    if (lSupply.Level >= 0)
                    {
                        lSupply.Unit = 7;
                    }
                }
                #region "StatusRemain"

                // Status is worked out while MaxCapacity still holds the device value. It is
                // replaced with -2 only afterwards.
                if (lSupply.Unit != 19)
                {
                    lSupply.CalcStatusSupply();
                }
                else
                {
                    lSupply.StatusRemain = lSupply.Level;
                }
                #endregion
                lSupply.MaxCapacity = -2;
                Statistic.AddSupply(_printerDevice, lSupply);
            }

            // Sets -2 on every supply in the device's list, including entries that were already
            // there before this method ran.
            foreach (Supply lSupply in _printerDevice.SuppliesList)
            {
                lSupply.MaxCapacity = -2;
            }

        }
        public override void LoadCountersList()
        {
            Counter lMonoCounter = new Counter();

            Counter lCounter = new Counter(CounterType.Total);

            // Only Total is filled on the overall counter.
            lCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, lCounter);

            // Each function counter reads Total from the OID ending in .4 and Mono from its
            // sibling ending in .3. Only the Printer counter also reads Color, from the sibling
            // ending in .1.
            Counter lCopyCounter = new Counter(CounterType.Copy);
            lCopyCounter.Total =
                SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.210.1.4", _printerDevice);
            lCopyCounter.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.210.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, lCopyCounter);

            Counter lColorCopyCounter = new Counter(CounterType.ColorCopy);
            lColorCopyCounter.Total =
                SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.212.1.4", _printerDevice);
            lColorCopyCounter.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.212.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, lColorCopyCounter);

            Counter lPrintCounter = new Counter(CounterType.Print);
            lPrintCounter.Total =
                SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.5.1.4", _printerDevice);
            lPrintCounter.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.5.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, lPrintCounter);

            Counter lFaxCounter = new Counter(CounterType.Fax);
            lFaxCounter.Total =
                SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.11.1.4", _printerDevice);
            lFaxCounter.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.11.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, lFaxCounter);

            Counter lScanCounter = new Counter(CounterType.Scan);
            lScanCounter.Total =
                SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.9.1.4", _printerDevice);
            lScanCounter.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.9.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, lScanCounter);

            Counter lPrinterCounter = new Counter(CounterType.Printer);
            lPrinterCounter.Total =
                SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.8.1.4", _printerDevice);
            lPrinterCounter.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.8.1.3", _printerDevice);
            lPrinterCounter.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.8.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, lPrinterCounter);

            Counter lSendCounter = new Counter(CounterType.Send);
            lSendCounter.Total =
                SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.7.1.4", _printerDevice);
            lSendCounter.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.7.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, lSendCounter);
        }
    }
}
