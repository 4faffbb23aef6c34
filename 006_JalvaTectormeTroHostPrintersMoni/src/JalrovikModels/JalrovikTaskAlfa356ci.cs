/*
 * Reports counters, supply part numbers and a labelled firmware string for a Jalrovik
 * multifunction model by reading vendor SNMP tables. The constructor stores the device that every
 * override uses. LoadCountersList builds each Counter, fills Total, Mono and Color from one or
 * more reads, and passes it to Statistic.AddCounter; several fields are sums of two reads.
 * LoadSuppliesList runs the base loader and then patches part numbers, and GetFirmwareVersion
 * joins four labelled values with "¬".
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;
    using JalvaTec.tormeTro.Host.Business.Managers;
    using System;

    /// <summary>
    /// Counters, supplies and firmware details for the TaskAlfa 356ci. It reads the Jalrovik history
    /// and function counter tables directly.
    /// </summary>
    internal class JalrovikTaskAlfa356ci : JalrovikStatistics
    {
        /// <summary>
        /// Stores the device shared by all overrides; nothing is queried until a loader runs.
        /// </summary>
        public JalrovikTaskAlfa356ci(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            // The base loader runs first so that the loop below has supplies and descriptions to
            // inspect.
            base.LoadSuppliesList();

            //Primeiro, reservo as descricoes de aqueles suministros que conhecemos a descrição por padrão dentro do protocolo SNMP
            foreach (JalvaTec.tormeTro.Host.Business.Supplies.Supply supply in _printerDevice.SuppliesList)
            {
                // A supply whose description contains "tk" in any letter case and which has no
                // part number yet takes its whole description as part number, so a description "TK
                // toner" becomes the part number "TK toner". Supplies that already have a part
                // number keep it.
                if (supply.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supply.PartNumber))
                {
                    supply.PartNumber = supply.Description;
                }



            }
        }

        /// <summary>
        /// Unlike LoadSuppliesList, this override does not call the base loader first. The base
        /// counter loader therefore does not run on this path, and each counter below is built only
        /// from the reads made here.
        /// </summary>
        public override void LoadCountersList()
        {
           /*
            1.3.6.1.4.1.1347.42.3.1.2.1.1.1.1 jalrovikMfpHistoryScanContTolIN
            1.3.6.1.4.1.1347.42.3.1.2.1.1.1.2 jalrovikMfpHistoryScanContTolOUT
            1.3.6.1.4.1.1347.42.3.1.2.1.1.1.3 jalrovikMfpHistoryScanContTolINTENP
            1.3.6.1.4.1.1347.42.3.1.2.1.1.2.1 jalrovikMfpHistoryPrtBWContTolIN
            1.3.6.1.4.1.1347.42.3.1.2.1.1.2.2 jalrovikMfpHistoryPrtBWContTolOUT
            1.3.6.1.4.1.1347.42.3.1.2.1.1.2.3 jalrovikMfpHistoryPrtBWContTolINTENP
            1.3.6.1.4.1.1347.42.3.1.2.1.1.3.1 jalrovikMfpHistoryPrtColContTolIN
            1.3.6.1.4.1.1347.42.3.1.2.1.1.3.2 jalrovikMfpHistoryPrtColContTolOUT
            1.3.6.1.4.1.1347.42.3.1.2.1.1.3.3 jalrovikMfpHistoryPrtColContTolINTENP
            */

            Counter counterColorLifeCount = new Counter(CounterType.TotalLargeBlackCoverage);
            // The coverage counter takes only its Total from OIDGeneral, a value defined outside
            // this class; Mono and Color are not set.
            counterColorLifeCount.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice); ;
            //Incluir contador
            Statistic.AddCounter(_printerDevice, counterColorLifeCount);

            // Mono takes the first history entry, Color sums the third and second, and Total is
            // their sum. For reads of 1000, 30 and 50, Color is 80 and Total is 1080. The next two
            // counters repeat this pattern over the other history rows.
            Counter counterMonoBlank = new Counter(CounterType.BlackWhiteCounter);
            counterMonoBlank.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.1", _printerDevice);
            counterMonoBlank.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.3", _printerDevice);
            counterMonoBlank.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.2", _printerDevice);
            counterMonoBlank.Total = counterMonoBlank.Mono + counterMonoBlank.Color;

            //Incluir contador
            Statistic.AddCounter(_printerDevice, counterMonoBlank);

            // Same split as above, over the history row whose entries end in .1.1 to .1.3.
            Counter CounterColorTotal = new Counter(CounterType.TotalColor);
            CounterColorTotal.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.1", _printerDevice);
            CounterColorTotal.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.3", _printerDevice);
            CounterColorTotal.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.2", _printerDevice);
            CounterColorTotal.Total = CounterColorTotal.Mono + CounterColorTotal.Color;
            //Incluir contador
            Statistic.AddCounter(_printerDevice, CounterColorTotal);

            // Built like the two counters above, from the history row whose entries end in .3.1 to
            // .3.3.
            Counter counterTonerTotal = new Counter(CounterType.TotalMargin);
            counterTonerTotal.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.1", _printerDevice);
            counterTonerTotal.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.3", _printerDevice);
            counterTonerTotal.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.2", _printerDevice);
            counterTonerTotal.Total = counterTonerTotal.Mono + counterTonerTotal.Color;
            // Mono is overwritten with Total after the sum, so Mono ends equal to Total while
            // Color keeps its partial sum. Reads of 200, 10 and 5 give Color 15, Total 215 and
            // Mono 215.
            counterTonerTotal.Mono = counterTonerTotal.Total;
            //Incluir contador
            Statistic.AddCounter(_printerDevice, counterTonerTotal);

            Counter counterTopoPrint = new Counter(CounterType.TotalPrinter);
            // Reads the same vendor print-total OID as the TaskAlfa 3552ci and sets only Total.
            counterTopoPrint.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            //Incluir contador
            Statistic.AddCounter(_printerDevice, counterTopoPrint);

            /*
            1.3.6.1.4.1.1347.42.3.1.3.1.1.1 jalrovikMfpHistoryCopyContTolOUT
            1.3.6.1.4.1.1347.42.3.1.3.1.1.2 jalrovikMfpHistoryCopyContTolIN
            1.3.6.1.4.1.1347.42.3.1.3.1.1.3 jalrovikMfpHistoryCopyContTolINCLR
            */

            Counter counterCopyPrint = new Counter(CounterType.TotalCopyPrint);
            // Total takes only the entry ending in .2 of the copy history table listed above.
            counterCopyPrint.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            //Incluir contador
            Statistic.AddCounter(_printerDevice, counterCopyPrint);
            

            Counter counterFaxReceived = new Counter(CounterType.TotalReceived);
            // The received total comes from a single entry of the fax table.
            counterFaxReceived.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.3", _printerDevice);
            //Incluir contador
            Statistic.AddCounter(_printerDevice, counterFaxReceived);

            Counter counterFaxTotalSend = new Counter(CounterType.TotalSent);
            // The sent total adds entries .4 and .1 of the same fax table.
            counterFaxTotalSend.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.4", _printerDevice);
            counterFaxTotalSend.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            //Incluir contador
            Statistic.AddCounter(_printerDevice, counterFaxTotalSend);
            


            //Incluir contador
            Counter counterTodasFun = new Counter(CounterType.FullColor);
            // The function table is read by column and row. Column 6 fills Total, 7 fills Mono and
            // 8 fills Color, and the last index picks the function, here row 1. Total is read
            // rather than computed, so it need not equal Mono plus Color.
            counterTodasFun.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
            counterTodasFun.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
            counterTodasFun.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterTodasFun);

            //Incluir contador
            Counter counterCopy = new Counter(CounterType.Copies);
            // Row 2 of the function table, with the same column mapping as row 1.
            counterCopy.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
            counterCopy.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
            counterCopy.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterCopy);


            //Incluir contador
            Counter counterFaxCopy = new Counter(CounterType.Facsimile);
            counterFaxCopy.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
            counterFaxCopy.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
            counterFaxCopy.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterFaxCopy);


            //Incluir contador
            Counter counterOutputsIn = new Counter(CounterType.FunctionOne);
            // Rows 4 to 7 follow the same column mapping, one row per counter.
            counterOutputsIn.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
            counterOutputsIn.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
            counterOutputsIn.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterOutputsIn);

            Counter counterSent = new Counter(CounterType.FaxSent);
            counterSent.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
            counterSent.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
            counterSent.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterSent);

            Counter counterCopiesOut = new Counter(CounterType.FunctionTwo);
            counterCopiesOut.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
            counterCopiesOut.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
            counterCopiesOut.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterCopiesOut);


            Counter counterPrintsFaxIn = new Counter(CounterType.NonCopyFunctionThree);
            counterPrintsFaxIn.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
            counterPrintsFaxIn.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
            counterPrintsFaxIn.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterPrintsFaxIn);


            Counter counterReceivedByMonoFax = new Counter(CounterType.NonCopyFunctions);
            // Rows 8 and 9 are added column by column into one counter; for example, Totals of 40
            // and 60 give 100.
            counterReceivedByMonoFax.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
            counterReceivedByMonoFax.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
            counterReceivedByMonoFax.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
            counterReceivedByMonoFax.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
            counterReceivedByMonoFax.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
            counterReceivedByMonoFax.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);

            Statistic.AddCounter(_printerDevice, counterReceivedByMonoFax);

            Counter counterReceivedByFax = new Counter(CounterType.SentForReceipt);
            // Rows 11 and 10 are summed the same way. Reading row 11 first does not change the
            // result, because each field ends as the sum of both rows.
            counterReceivedByFax.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice);
            counterReceivedByFax.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", _printerDevice);
            counterReceivedByFax.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", _printerDevice);
            counterReceivedByFax.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice);
            counterReceivedByFax.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", _printerDevice);
            counterReceivedByFax.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", _printerDevice);

            Statistic.AddCounter(_printerDevice, counterReceivedByFax);


            //Scan

            //Incluir contador
            Counter counterLifeCount = new Counter(CounterType.ScanLifeCount);
            // The scan table is indexed by a column and then a final index. Columns 1, 2 and 3
            // select life count, fax and other. Final index 1 fills the three Scan counters, and
            // final index 2 fills ColorTwo, ColorSeven and ColorEight. Only Total is set on these
            // six counters.
            counterLifeCount.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterLifeCount);

            //Incluir contador
            Counter counterFax = new Counter(CounterType.ScanFax);
            counterFax.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterFax);

            //Incluir contador
            Counter counterOther = new Counter(CounterType.ScanOther);
            counterOther.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterOther);

            //Incluir contador
            Counter counterPrintLifeCount = new Counter(CounterType.ColorTwo);
            // Column 1 with final index 2; the next two counters use columns 2 and 3 with the same
            // final index.
            counterPrintLifeCount.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterPrintLifeCount);

            //Incluir contador
            Counter counterPrintLifeCountFax = new Counter(CounterType.ColorSeven);
            counterPrintLifeCountFax.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterPrintLifeCountFax);

            //Incluir contador
            Counter counterPrintLifeCountOut = new Counter(CounterType.ColorEight);
            // Column 3 with final index 2; like the rest of the scan block, only Total is filled.
            counterPrintLifeCountOut.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterPrintLifeCountOut);

          

           
        }

        /// <summary>
        /// Obtém a versão do firmware
        /// </summary>
        public override string GetFirmwareVersion()
        {
            /*
            1.3.6.1.4.1.1347.42.5.4.1.5.1    Jalrovik-Description
            1.3.6.1.4.1.1347.42.5.4.1.5.2    Jalrovik-Mechanism-Version
            1.3.6.1.4.1.1347.42.5.4.1.5.3    Jalrovik-Panel-Version
            1.3.6.1.4.1.1347.42.5.4.1.5.4    Jalrovik-Browser-Language
            1.3.6.1.4.1.1347.42.5.4.1.5.5    Jalrovik-Copy-Control-Version
            1.3.6.1.4.1.1347.42.5.4.1.5.6    Jalrovik-Internet-Browser-Version
            1.3.6.1.4.1.1347.42.5.4.1.5.7    Jalrovik-Printer-Version
             1.3.6.1.2.1.43.5.1.1.17.1 printer-firmware 
                    
            */

            return "System:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString() + "¬" +
                   "Mechanism:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice).ToString() + "¬" +
                   "Panel:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.3", _printerDevice).ToString() + "¬" +
                   "Internet Browser:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.6", _printerDevice).ToString();









        }



        }
}
