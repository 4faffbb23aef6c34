using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    /// <summary>
    /// Konica Minolta bizhub C454 reader that reports a fixed set of capabilities, builds the
    /// counter list from private MIB counters and reclassifies some standard supply entries.
    /// </summary>
    public class MinoltaBizhubC454 :KonicaStatistics
    {
        public MinoltaBizhubC454(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                // Devicecard -Versão do dispositivo (Placa de controlador da máquina)
                string Strcard = "MFP Card Version " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.1", _printerDevice).ToString();

                // Driver – Versão do Firmware (Versão do sistema de inicialização MFP)
                string StrBootprogram = "MFP Controller BOOT Program " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.2", _printerDevice).ToString();

                // Kernelprogram (Versão atual do programa de sistema MFP)
                string StrKernelprogram = "MFP Controller Kernel Program " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.4", _printerDevice).ToString();

                // Controller (Versão do dispositivo (Placa do controlador))
                string StrController = "MFP Controller " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.6", _printerDevice).ToString();

                // Scanner (Versão do dispositivo (Placa do scanner))
                string StrScanner = "Scanner " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.14", _printerDevice).ToString();

                // Printer (Versão do dispositivo (Placa da impressora))
                string StrPrinter = "Printer " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.15", _printerDevice).ToString();

                // ADF (Versão do ADF)
                string StrADF = "ADF " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.20", _printerDevice).ToString();
                // The parts are joined with "¬", so a consumer splitting the result must use that
                // character, and no part may contain it.
                return Strcard + "¬" + StrBootprogram + "¬" + StrKernelprogram + "¬" + StrController + "¬" + StrScanner + "¬" + StrPrinter + "¬" + StrADF;
            }
            catch
            {
                // An SNMP failure on any one of the seven reads drops the whole result to an empty
                // string instead of returning a partial one.
                return "";
            }
        }

        /// <summary>
        /// The capability flags are set unconditionally instead of being queried, because every
        /// unit of this model is treated as colour, duplex, fax, scan and copier.
        /// </summary>
        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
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

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        /// <summary>
        /// Every counter below keeps a field at zero when the response fails to parse or is not
        /// positive. Only TotalOfPrints is added even when zero, and the list replaces the device's
        /// previous CountersList wholesale.
        /// </summary>
        public override void LoadCountersList()
        {
            List<Counter> ResCounterList = new List<Counter>();
            // CountValue is shared by all the TryParse calls, so it still holds the value from the
            // last read whether or not that read parsed.
            int CountValue = 0;

            // Total impressões / Número total de impressões
            var counter = new Counter(CounterType.TotalOfPrints);
            // Counters are parsed as Int32, so a device value above int.MaxValue fails TryParse
            // and leaves the field at zero.
            if (Int32.TryParse(SnmpHelper.GetResponse(OIDGeneral, _printerDevice).ToString(), out CountValue ) && CountValue > 0)
            {
                counter.Total = CountValue;
            }
            ResCounterList.Add(counter);

            // Contador impressões página
            counter = new Counter(CounterType.PagePrints);
            
            // Total impressões página / Número total de impressões página
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", _printerDevice).ToString(), out CountValue) && CountValue > 0)
            {
                counter.Total = CountValue;
            }

            // Contador Mono Impressão da página/Número de impressões em preto e branco 
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.1.1", _printerDevice).ToString(), out CountValue) && CountValue > 0)
            {
                counter.Mono = CountValue;
            }

            // Contador Color Impressão da página/Número de impressões em Colorido	
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.2.1", _printerDevice).ToString(), out CountValue) && CountValue > 0)
            {
                counter.Color = CountValue;
            }

            // The page-print counter is kept only when its total is positive, even if the mono or
            // colour reads succeeded.
            if (counter.Total > 0)
            {
                ResCounterList.Add(counter);
            }

            // Contador de fax
            counter = new Counter(CounterType.Fax);
            // Contador de registros/Número total de impressões por fax
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.5.0", _printerDevice).ToString(), out CountValue) && CountValue > 0)
            {
                counter.Total = CountValue;
                // The fax counter is added only inside the success branch, so a zero or unreadable
                // fax total omits it entirely.
                ResCounterList.Add(counter);
            }

            // Contador de cópias recebidas via fax
            counter = new Counter(CounterType.ReceivedCopyPagesByFaxWithoutColor);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.6.1",_printerDevice);
            if (counter.Total > 0)
            {
                ResCounterList.Add(counter);
            }

            // Contador do total de impressos
            counter = new Counter(CounterType.Printable);
            // Número total de impressões da função de impressão
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", _printerDevice).ToString(), out CountValue) && CountValue > 0)
            {
                counter.Total = CountValue;
            }
            // Número de impressões da impressora em preto e branco  - 
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice).ToString(), out CountValue) && CountValue > 0)
            {
                // Total accumulates, so each successful read adds to the first. For example, 1000
                // + 200 + 50 + 10 gives 1260.
                counter.Total += CountValue;
            }
            // Número de impressões em preto e branco no modo de impressão direta
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.2", _printerDevice).ToString(), out CountValue) && CountValue > 0)
            {
                counter.Total += CountValue;
            }
            // Número de impressões em preto e branco no modo de impressão de documentos confidenciais / Executar uma anexação dos dados salvos dos documentos confidenciais (Impressão)
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2", _printerDevice).ToString(), out CountValue) && CountValue > 0)
            {
                counter.Total += CountValue;
            }

            // Contador color de impressao
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice).ToString(), out CountValue) && CountValue > 0)
            {
                // Colour is assembled from the same three OIDs that were also added into Total
                // above.
                counter.Color = CountValue;
            }
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.2", _printerDevice).ToString(), out CountValue) && CountValue > 0)
            {
                counter.Color += CountValue;
            }
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2", _printerDevice).ToString(), out CountValue) && CountValue > 0)
            {
                counter.Color += CountValue;
            }
            // Mono is derived as Total minus Color. For example, 1260 - 260 gives 1000. Total and
            // Color draw from overlapping reads, so this difference is not an independent
            // measurement.
            counter.Mono = counter.Total - counter.Color;

            if (counter.Total > 0)
            {
                ResCounterList.Add(counter);
            }

            counter = new Counter(CounterType.PrintedPagesColor);
            // Contador A4 Color Contagem de impressões A4
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.2", _printerDevice);
            // Total is the plain sum of the two size counters. GetResponseInt32 is used here, so
            // no positivity filter applies to the individual reads.
            counter.Total = counter.Mono + counter.Color;
            if (counter.Total > 0)
            {
                ResCounterList.Add(counter);
            }

            // Contador de cópias
            Counter counterCp = new Counter(CounterType.Copy);
            // counterCp (Copy) and counter (CopyPage) are filled side by side and added separately
            // after the colour pass.
            counter = new Counter(CounterType.CopyPage);
            // Número total de cópias / Número total de impressões
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", _printerDevice).ToString(), out CountValue) && CountValue > 0)
            {
                counter.Total = CountValue;
            }
            // Número de impressões em preto e branco
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice).ToString(), out CountValue) && CountValue > 0)
            {
                counter.Total += CountValue;
            }
            // Número de impressões em preto e branco no modo de cópia de documentos confidenciais (Cópia)
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1", _printerDevice).ToString(), out CountValue) && CountValue > 0)
            {
                counter.Total += CountValue;
            }
            // Número de impressões em preto e branco no modo de cópia de documentos confidenciais (Impressão)
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1", _printerDevice).ToString(), out CountValue) && CountValue > 0)
            {
                counter.Total += CountValue;
            }
            // counterCp takes the copy total accumulated from the copy-mode reads above.
            counterCp.Total = counter.Total;

            // Número de impressões em Cor
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice).ToString(), out CountValue) && CountValue > 0)
            {
                counter.Color = CountValue;
            }

            // Número de impressões em Cor no modo de cópia de documentos confidenciais (Cópia)
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1", _printerDevice).ToString(), out CountValue))
            {
                counter.Color += CountValue;
            }
            // Número de impressões em Cor no modo de cópia de documentos confidenciais (Impressão)
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1", _printerDevice).ToString(), out CountValue))
            {
                counter.Color += CountValue;
            }
            // Mono is derived as Total minus Color, as in the Printable counter. A negative colour
            // read from above would raise Mono.
            counter.Mono = counter.Total - counter.Color;

            if (counter.Total > 0)
            {
                ResCounterList.Add(counter);
            }
            if (counterCp.Total > 0)
            {
                ResCounterList.Add(counterCp);
            }
            // Contador preto e branco por tamanho de papel
            counter = new Counter(CounterType.PrintedPagesBlackAndWhite);
            // Contagem de impressões A4 em preto e branco
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.1", _printerDevice);
            // Número de impressões A4 em Cor
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.1", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            if (counter.Total > 0)
            {
                ResCounterList.Add(counter);
            }

            // Contador de digitalização
            var copierCounter = new Counter(CounterType.ColorScanPages)
                {Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.7.1", _printerDevice)};
            if (copierCounter.Total > 0)
            {
                ResCounterList.Add(copierCounter);
            }

            copierCounter = new Counter(CounterType.BlackAndWhiteScanPages)
                {Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.8.1", _printerDevice)};
            if (copierCounter.Total > 0)
            {
                ResCounterList.Add(copierCounter);
            }

            copierCounter = new Counter(CounterType.ColorScanPagesOfTheFeeder)
                {Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.1", _printerDevice)};
            if (copierCounter.Total > 0)
            {
                ResCounterList.Add(copierCounter);
            }

            copierCounter = new Counter(CounterType.BlackAndWhiteScanPagesOfTheFeeder)
                {Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.1", _printerDevice)};
            if (copierCounter.Total > 0)
            {
                ResCounterList.Add(copierCounter);
            }

            // Assigning the list in one step means readers never see a partly built list during
            // the scan.
            _printerDevice.CountersList = ResCounterList;
        }

        public override void LoadSuppliesList()
        {
            //Supplies

            //1.3.6.1.2.1.43.11.1.1
            base.LoadSuppliesList();
            // The checks run in order and do not exclude each other. A description containing both
            // "belt" and "filter" ends as TonerWasteContainer because the last match wins.
            foreach (var supply in _printerDevice.SuppliesList)
            {
                if (supply.Description.ToLower().Contains("belt"))
                {
                    supply.Type = SupplyType.Other;
                }

                if (supply.Description.ToLower().Contains("transfer roller"))
                {
                    supply.Type = SupplyType.Transfer;
                }

                if (supply.Description.ToLower().Contains("filter"))
                {
                    supply.Type = SupplyType.TonerWasteContainer;
                }
            }
        }
    }
}
