/*
 * Implements statistics for a model reported as copier, fax, duplex and scanner but not colour.
 * Supplies come from the maintenance byte string parsed by PrivateMibInfoMaintenance, and counters
 * come from fixed SNMP values plus a table walk. LoadCountersList first reads totals from
 * individual OIDs, then probes the .52.1.1.2 column row by row to count the rows. It maps each
 * row's numeric type code to a CounterType and reads the value from the same row of .52.1.1.3.
 * Many counters copy Total into Mono only when _printerDevice.IsColor is false, so their Mono
 * depends on that flag already being set on the device.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Models;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    class DCP7065DN : BrotherStatistics
    {
        TraceHelper _trace;

        public DCP7065DN(Host.Business.PrinterDevice printerDevice)
        {
			// The tracer is keyed by the device's AddressName and records the raw and converted
			// maintenance strings.
			_trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            _printerDevice = printerDevice;
        }

        #region Methods

        /// <summary>
        /// Capabilities are constants, not read from the device. GetIsColor's false is what later
        /// lets Mono take the whole Total in LoadCountersList, provided it has run first.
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
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void LoadSuppliesList()
        {
            // The raw reply is traced before any conversion, so the original text stays visible
            // even when parsing fails.
            string brInfoMaintenance = SnmpHelper.GetResponse(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();
            _trace.Write("brInfoMaintenance = " + brInfoMaintenance);

            // A blank reply uses the base supply loader and stops.
            if (brInfoMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }

            try
            {
                string[] strList = null;

                    //Sometimes the return value is a string, code 28591 erases that
                    if (!(brInfoMaintenance.ToLower().Contains(" ff")) &&
                        !(brInfoMaintenance.ToLower().Contains("-ff")))
                    {
                        // Without an " ff" or "-ff" token, the reply is treated as raw characters,
                        // one byte each, and re-rendered as dash-separated upper-case hex.
                        brInfoMaintenance = System.BitConverter.ToString(Encoding.GetEncoding(28591)
                                                                                 .GetBytes(brInfoMaintenance.Trim()));

                        _trace.Write("brInfoMaintenance02 = " + brInfoMaintenance);

                        //Fix simplificação
                        brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00")
                                                             .Replace("01-04-20-20", "01-04-00-00")
                                                             .Replace("01-04-20", "01-04-00");

                        // With the statement above, this turns 20 bytes directly after 01-04,
                        // 01-03 or 01-02 into 00, longest pattern first. That way a run like
                        // 01-04-20-20-20 is zeroed whole rather than left as 01-04-00-20-20.
                        brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00")
                                                             .Replace("01-03-20", "01-03-00");

                        brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");
                    }


                    // Tokenising matches ADS3600W.ReadbyteInfoMaintenace: dash first, then spaces
                    // if dash gives only one piece.
                    strList = brInfoMaintenance.Trim().Split('-');
                    if (strList.Length == 1)
                    {
                        strList = brInfoMaintenance.Trim().Split(' ');
                    }
                

                List<byte> infoMaintenance = new List<byte>();
                foreach (string item in strList)
                {
                    // An empty token or a value above FF throws here, and the catch below rewraps
                    // it.
                    infoMaintenance.Add(byte.Parse(item, System.Globalization.NumberStyles.HexNumber));
                }

                // The parser is built from the byte list, and SuppliesList is taken only after
                // DoParser has run.
                PrivateMibInfoMaintenance parser = new PrivateMibInfoMaintenance(infoMaintenance);
                parser.DoParser();
                _printerDevice.SuppliesList = parser.SuppliesList;

            }
            catch (Exception e)
            {
                // The rethrown Exception carries the reply text plus the inner message and stack
                // trace as text only; no InnerException is set.
                throw new Exception("brInfoMaintenance = " + brInfoMaintenance + "\r\n" +
                              "Falha ao realizar parser do info maintenance: " + e.Message +
                              " Stack trace: " + e.StackTrace);
            }
        }

        public override void LoadCountersList()
        {
            //Total
            Counter total = new Counter(CounterType.Total);
            // OIDGeneral is inherited from BrotherStatistics.
            total.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, total);

            //Total mono
            Counter totalMono = new Counter(CounterType.TotalMono);
            // Row .2 of the .52.21.1.3 table supplies Total, and row .4 supplies its Color part.
            totalMono.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice); //Impressões recebidas
            // Mono starts as Total and is reduced by Color only when Color is positive. Total 1000
            // with Color 200 gives Mono 800, while Color 0 leaves Mono at 1000.
            totalMono.Mono = totalMono.Total;
            
            //Total Color
            totalMono.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", _printerDevice);
            if (totalMono.Color > 0)
            {
                totalMono.Mono = totalMono.Total - totalMono.Color;
            }
            Statistic.AddCounter(_printerDevice, totalMono);

            //Total Print
            Counter totalPrint = new Counter(CounterType.TotalPrint);
            // The print total is the sum of rows .1, .2 and .3 of the .54.2.2.1.3 table, e.g. 500
            // + 120 + 3 = 623.
            totalPrint.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", _printerDevice); //Imprimir total linear
            totalPrint.Total += SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", _printerDevice); //Imprimir frente Verso
            totalPrint.Total += SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3", _printerDevice); //Papel Blank
            Statistic.AddCounter(_printerDevice, totalPrint);

            //Usuario 1 - Modo Mono
            Counter user1Mono = new Counter(CounterType.User1Mono);
            user1Mono.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice);
            // The same Mono rule as the total counter applies, using rows .3 and .6 of the
            // .52.21.1.3 table.
            user1Mono.Mono = user1Mono.Total;

            //Usuario 1 - Modo Color
            user1Mono.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.6", _printerDevice);
            if (user1Mono.Color > 0)
            {
                user1Mono.Mono = user1Mono.Total - user1Mono.Color;
            }
            Statistic.AddCounter(_printerDevice, user1Mono);

            //Usuario 1 - Modo Impressoes
            Counter user1Print = new Counter(CounterType.User1Print);
            user1Print.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice); //Impressões recebida
            // A non-positive value from row .1 of the .52.21 table falls back to row .1 of the
            // .52.31 table. The fallback value is kept even if it is also zero or negative.
            if (user1Print.Total <= 0)
            {
                user1Print.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.31.1.3.1", _printerDevice); //Impressões recebida
            }
            
            //Total Mono
            if (!_printerDevice.IsColor)
            {
                // Mono mirrors Total only on a non-colour device; on a colour device this code
                // leaves Mono untouched unless Color is positive below.
                user1Print.Mono = user1Print.Total;
            }

            //Total Color
            user1Print.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5", _printerDevice);
            // A positive Color overrides the assignment above with Total minus Color.
            if (user1Print.Color > 0)
            {
                user1Print.Mono = user1Print.Total - user1Print.Color;
            }

            Statistic.AddCounter(_printerDevice, user1Print);

            //Printer Pages Count
            int x = 0;
            // Probes rows .52.1.1.2.1, .2 and so on until one returns an empty string, so x ends
            // one past the last filled row. With rows 1 to 3 filled, the probe of 4 is empty, x is
            // 4, and the loop below visits 1 to 3. An empty row 1 leaves x at 1, and no row is
            // visited.
            do
            {
                x += 1;
            } while (!string.IsNullOrEmpty(SnmpHelper.GetResponse(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + x, _printerDevice).ToString()));

            // Receives each row's type code; TryParse leaves it at 0 on failure, but the if skips
            // that row anyway.
            int counterTypeId = 0;

            // Each row is read again here. A row whose type is not an integer, or whose type has
            // no case below, adds no counter.
            for (int i = 1; i < x; i++)
            {
                if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + i, _printerDevice).ToString(), out counterTypeId))
                {
                    // Type codes are grouped so that several codes map to one CounterType, and
                    // each group mixes codes below 100 with codes above 890. Every case reads its
                    // value from the .52.1.1.3 column at the same row index i. If two rows carry
                    // codes from the same group, each passes its own counter of that type to
                    // AddCounter.
                    switch (counterTypeId)
                    {
                        case 999:
                            {
                                //Total Imprimir
                                Counter totalPrinterImprimir = new Counter(CounterType.TotalPrinterImprimir);
                                totalPrinterImprimir.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                                // Like every table case, this copies Total into Mono only when the
                                // device is not colour; for colour devices this code sets only
                                // Total.
                                if (!_printerDevice.IsColor)
                                {
                                    totalPrinterImprimir.Mono = totalPrinterImprimir.Total;
                                }
                                Statistic.AddCounter(_printerDevice, totalPrinterImprimir);

                                break;
                            }
                        case 26:
                        case 893:
                        case 894:
                            {
                                //Cópias
                                Counter totalCopy = new Counter(CounterType.TotalCopy);
                                totalCopy.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                                if (!_printerDevice.IsColor)
                                {
                                    totalCopy.Mono = totalCopy.Total;
                                }
                                Statistic.AddCounter(_printerDevice, totalCopy);

                                break;
                            }
                        case 898:
                            {
                                //Papel Tamanho - Offset (Unknown - Teste 141210)
                                Counter totalPaperOffset = new Counter(CounterType.TotalPaperSizeOffset);
                                totalPaperOffset.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                                if (!_printerDevice.IsColor)
                                {
                                    totalPaperOffset.Mono = totalPaperOffset.Total;
                                }
                                Statistic.AddCounter(_printerDevice, totalPaperOffset);

                                break;
                            }

                        case 27:
                            {
                                //Primeira página
                                Counter totalFirstPage = new Counter(CounterType.TotalFirstPage);
                                totalFirstPage.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                                if (!_printerDevice.IsColor)
                                {
                                    totalFirstPage.Mono = totalFirstPage.Total;
                                }
                                Statistic.AddCounter(_printerDevice, totalFirstPage);

                                break;
                            }

                        case 25:
                        case 910:
                            {
                                //Página xx
                                Counter totalPage = new Counter(CounterType.TotalPage);
                                totalPage.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                                if (!_printerDevice.IsColor)
                                {
                                    totalPage.Mono = totalPage.Total;
                                }
                                Statistic.AddCounter(_printerDevice, totalPage);

                                break;
                            }
                        case 46:
                            {
                                //Total de Páginas de Relatório/Lista
                                Counter totalReportPage = new Counter(CounterType.TotalReport);
                                totalReportPage.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                                if (!_printerDevice.IsColor)
                                {
                                    totalReportPage.Mono = totalReportPage.Total;
                                }
                                Statistic.AddCounter(_printerDevice, totalReportPage);

                                break;
                            }
                        case 45:
                        case 100:
                        case 899:
                            {
                                //Papel Tamanho - Todos
                                Counter totalPaperAll = new Counter(CounterType.TotalPaperSizeAll);
                                totalPaperAll.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                                if (!_printerDevice.IsColor)
                                {
                                    totalPaperAll.Mono = totalPaperAll.Total;
                                }
                                Statistic.AddCounter(_printerDevice, totalPaperAll);

                                break;
                            }
                        case 890:
                            {
                                //Total Páginas 1 lado
                                Counter totalPage1Side = new Counter(CounterType.TotalPage1Side);
                                // Here += adds the reading to whatever Total the new Counter
                                // starts with, while the other cases assign it directly.
                                totalPage1Side.Total += SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                                if (!_printerDevice.IsColor)
                                {
                                    totalPage1Side.Mono = totalPage1Side.Total;
                                }
                                Statistic.AddCounter(_printerDevice, totalPage1Side);

                                break;
                            }

                        case 891:
                            {
                                //Total Páginas 2 lados
                                Counter totalPage2Side = new Counter(CounterType.TotalPage2Side);
                                totalPage2Side.Total += SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                                if (!_printerDevice.IsColor)
                                {
                                    totalPage2Side.Mono = totalPage2Side.Total;
                                }
                                Statistic.AddCounter(_printerDevice, totalPage2Side);

                                break;
                            }
                        case 2:
                        case 892:
                            {
                                //Menus - Printer Control
                                Counter totalPrinterControlScreen = new Counter(CounterType.TotalPrinterControlScreen);
                                totalPrinterControlScreen.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                                if (!_printerDevice.IsColor)
                                {
                                    totalPrinterControlScreen.Mono = totalPrinterControlScreen.Total;
                                }
                                Statistic.AddCounter(_printerDevice, totalPrinterControlScreen);

                                break;
                            }
                        case 3:
                        case 909:
                            {
                                //Total Banner Copy
                                Counter totalPrinterBannerCopy = new Counter(CounterType.TotalPrinterBannerCopy);
                                totalPrinterBannerCopy.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                                if (!_printerDevice.IsColor)
                                {
                                    totalPrinterBannerCopy.Mono = totalPrinterBannerCopy.Total;
                                }
                                Statistic.AddCounter(_printerDevice, totalPrinterBannerCopy);

                                break;
                            }
                        case 1:
                        case 895:
                            {
                                //Total Banner Imprimir
                                Counter totalPrinterBannerImprimir = new Counter(CounterType.TotalPrinterBannerImprimir);
                                totalPrinterBannerImprimir.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                                if (!_printerDevice.IsColor)
                                {
                                    totalPrinterBannerImprimir.Mono = totalPrinterBannerImprimir.Total;
                                }
                                Statistic.AddCounter(_printerDevice, totalPrinterBannerImprimir);

                                break;
                            }
                        case 903:
                            {
                                //Total (Unknown - Teste 141210)
                                Counter totalUnknown = new Counter(CounterType.TotalUnknown);
                                totalUnknown.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                                if (!_printerDevice.IsColor)
                                {
                                    totalUnknown.Mono = totalUnknown.Total;
                                }
                                Statistic.AddCounter(_printerDevice, totalUnknown);

                                break;
                            }
                            
                    }
                }
            }

        }

        #endregion Methods
    }
}
