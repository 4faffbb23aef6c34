/*
 * Describes a Fuji DocuPrint CM405df within the Xerox model set, with every capability flag true
 * and no firmware string. Supplies get their maximum capacity from fixed Printer-MIB rows.
 * Counters are read from fixed subunits: 1 for print and scan, 103 for copy, 102 for fax sent and
 * received, and 104 for fax forwarded.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxFujiDocuPrintCM405df : XeroxStatistics
    {
        public XeroxFujiDocuPrintCM405df(PrinterDevice pd)
        {
            _printerDevice = pd;
            // The prefix is written to the shared device object, so everything else holding that
            // object sees the new model name; each construction adds the prefix again.
            _printerDevice.Model = "Fuji " + _printerDevice.Model;
        }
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

        public override String GetFirmwareVersion()
        {
            // No firmware is queried, so callers always get an empty string.
            return "";
        }

        public override void LoadSuppliesList()
        {
            // The base load runs first; the loop then only overwrites MaxCapacity on the entries
            // it recognises.
            base.LoadSuppliesList();
           
            foreach (var suprimento in _printerDevice.SuppliesList)
            {
                // Toner rows are chosen by the colour word in the description (cyan row 1, magenta
                // 2, yellow 3, black 4), read from prtMarkerSuppliesMaxCapacity
                // 1.3.6.1.2.1.43.11.1.1.8.1.x. A description with two colour words is set twice
                // and keeps the later row.
                if (suprimento.Type == SupplyType.Toner && suprimento.Description.ToLower().Contains("cyan"))
                {
                    suprimento.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.1", _printerDevice);
                }

                if (suprimento.Type == SupplyType.Toner && suprimento.Description.ToLower().Contains("magenta"))
                {
                    suprimento.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.2", _printerDevice);
                }

                if (suprimento.Type == SupplyType.Toner && suprimento.Description.ToLower().Contains("yellow"))
                {
                    suprimento.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.3", _printerDevice);
                }

                if (suprimento.Type == SupplyType.Toner && suprimento.Description.ToLower().Contains("black"))
                {
                    suprimento.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.4", _printerDevice);
                }

                // Opc and WasteToner entries use rows 5 and 6, matched by type alone, so every
                // entry of those types gets the same value.
                if (suprimento.Type == SupplyType.Opc)
                {
                    suprimento.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.5", _printerDevice);
                }

                if (suprimento.Type == SupplyType.WasteToner)
                {
                    suprimento.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.6", _printerDevice);
                }
            }
        }

        public override void LoadCountersList()
        {
            // The grand total comes from OIDGeneral, with no mono/colour split.
            var ctMarcacoes = new Counter(CounterType.TotalMarkCounter);
            ctMarcacoes.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, ctMarcacoes);

            var ctImpressoes = new Counter(CounterType.PrinterCounter);
            // Print uses subunit 1, items 7 and 29; Total is their sum, for example 900 + 100 =
            // 1000.
            ctImpressoes.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.7", _printerDevice);
            ctImpressoes.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.29", _printerDevice);
            ctImpressoes.Total = ctImpressoes.Mono + ctImpressoes.Color;
            Statistic.AddCounter(_printerDevice, ctImpressoes);

            var ctCopias = new Counter(CounterType.CopyCounter);
            // The copy subunit is fixed at 103 here rather than discovered as in
            // XeroxAltaLinkEngine.
            ctCopias.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.3", _printerDevice);
            ctCopias.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.25", _printerDevice);
            ctCopias.Total = ctCopias.Mono + ctCopias.Color;
            Statistic.AddCounter(_printerDevice, ctCopias);

            var ctExportarImagens = new Counter(CounterType.Scan2Email_Storage);
            // The scan count from item 71 goes into Mono and is copied to Total; Color is not set.
            ctExportarImagens.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.71", _printerDevice);
            ctExportarImagens.Total = ctExportarImagens.Mono;
            Statistic.AddCounter(_printerDevice, ctExportarImagens);

            var fxEnviado = new Counter(CounterType.FaxSent);
            // Fax sent and received use subunit 102, items 11 and 12, and fax forwarded uses
            // subunit 104, item 13; all three are registered on every call.
            fxEnviado.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.102.20.11", _printerDevice);
            Statistic.AddCounter(_printerDevice, fxEnviado);

            var fxRecebido = new Counter(CounterType.FaxReceived);
            fxRecebido.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.102.20.12", _printerDevice);
            Statistic.AddCounter(_printerDevice, fxRecebido);

            var fxEncaminhado = new Counter(CounterType.FaxForwarded);
            fxEncaminhado.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.104.20.13", _printerDevice);
            Statistic.AddCounter(_printerDevice, fxEncaminhado);
        }
    }
}
