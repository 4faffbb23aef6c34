/*
 * Collects the device's counters over SNMP and stores them on the printer device, picking a colour
 * or mono path from IsColor. Each path reads page count, print, copy and fax values from fixed
 * OIDs, then probes table rows 1 to 199 whose id is mapped to a paper-size CounterType. It then
 * rebuilds CountersList so each CounterType appears once with its values summed. Finally it walks
 * a scan table with GET-NEXT to add one Digitalizar total. Counters are passed to
 * Statistic.AddCounter, and the merge step reads whatever _printerDevice.CountersList holds after
 * those calls.
 */
using System;
using System.Collections.Generic;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net.Protocols;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkX950 : LexmarkStatistics
    {
        /// <summary>
        /// Values fall in blocks of 16: 1–6 general, 16–18 print, 32–34 copy, 48–50 fax, 64–67
        /// blank, and 80–81 page counts.
        /// </summary>
        enum PaperGeneralCountType
        {
            TotalPicked = 1,
            TotalSafe = 2,
            TotalMonoSafe = 3,
            TotalColorSafe = 4,
            
            PrintNHold = 5,
            UsbDirect = 6,
       
            PrintTotal = 16,
            PrintMono = 17,
            PrintColor = 18,
            
            CopyTotal = 32,
            CopyMono = 33,
            CopyColor = 34,
            
            FaxTotal = 48,
            FaxMono = 49,
            FaxColor = 50,
            
            BlankTotal = 64,
            BlankPrint = 65,
            BlankCopy = 66,
            BlankFax = 67,

            PrinterPageCount = 80,
            ModularPageCount = 81,
        }

        #region        Constructor
        /// <summary>
        /// Only the device is kept; this model uses no trace helper or URL.
        /// </summary>
        public LexmarkX950(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        #endregion

        /// <summary>
        /// IsColor chooses which OIDs are read and whether Color values are filled in at all.
        /// </summary>
        public override void LoadCountersList()
        {            
            if (_printerDevice.IsColor)
            {
                LoadCountersListFromPrinterColor();
            }
            else
            {
                LoadCountersListFromPrinterMono();
            }           
        }
        
        void LoadCountersListFromPrinterColor()
        {           
            Counter counterLocal;
            counterLocal = new Counter(CounterType.PageCount);
            // OIDGeneral comes from the base class.
            counterLocal.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counterLocal);

            counterLocal = new Counter(CounterType.Impressao);
            counterLocal.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1.10", _printerDevice);
            counterLocal.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1.11", _printerDevice);
            // Total is computed as Mono + Color rather than read from the device.
            counterLocal.Total = counterLocal.Mono + counterLocal.Color;
            Statistic.AddCounter(_printerDevice, counterLocal);

            counterLocal = new Counter(CounterType.Copiar);
            counterLocal.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1.13", _printerDevice);
            counterLocal.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1.14", _printerDevice);
            counterLocal.Total = counterLocal.Mono + counterLocal.Color;
            Statistic.AddCounter(_printerDevice, counterLocal);

            counterLocal = new Counter(CounterType.Fax);
            counterLocal.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1.16", _printerDevice);
            counterLocal.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1.17", _printerDevice);
            counterLocal.Total = counterLocal.Mono + counterLocal.Color;
            Statistic.AddCounter(_printerDevice, counterLocal);
                       

            // Rows 1 to 199 are always probed; the loop does not stop at the first missing row. A
            // row whose id response does not parse as an integer is skipped. For each parsed row,
            // column 6 gives Mono and column 5 gives Color.
            for (int i = 1; i < 200; i++)
            {   
                Int32 paperSizeIdLexmark = 0;
                if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.2.2.1.2.1." + i.ToString(), _printerDevice).ToString(), out paperSizeIdLexmark))
                {
                    // An id with no mapping becomes CounterType.Nenhum and is still added.
                    counterLocal = new Counter(GetCounterTypeFromIDLexmark(paperSizeIdLexmark));
                    counterLocal.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.2.1.6.1." + i.ToString(), _printerDevice);
                    counterLocal.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.2.1.5.1." + i.ToString(), _printerDevice);
                    counterLocal.Total = counterLocal.Mono + counterLocal.Color;

                    Statistic.AddCounter(_printerDevice, counterLocal);
                }                
            }
                        
            List<Counter> counters = new List<Counter>();

            // Nested pass: for each entry, it sums every entry of the same Type into a new
            // Counter. Example: two A4 rows with Mono 10/Color 5 and Mono 3/Color 2 each produce
            // an A4 counter with Mono 13, Color 7 and Total 20. The duplicates this creates are
            // dropped below.
            foreach (Counter obj in _printerDevice.CountersList)
            {
                Counter count = new Counter();
                foreach (Counter counter in _printerDevice.CountersList)
                {
                    if (obj.Type == counter.Type)
                    {
                        count.Type = obj.Type;
                        count.Mono += counter.Mono;
                        count.Color += counter.Color;
                        count.Total += counter.Total;
                    }
                }
                counters.Add(count);
            }                       

            // The list is replaced, and only the first summed entry per Type is kept, in order of
            // first appearance.
            _printerDevice.CountersList = new List<Counter>();
            foreach (Counter counter01 in counters)
            {
                if (_printerDevice.CountersList.Exists(delegate(Counter e) { return e.Type == counter01.Type; })==false)
                    _printerDevice.CountersList.Add(counter01);
            }

            #region Digitalizações
            Int32 totalDigitalizacoes = 0;
            // aux is passed by ref, and the check below reads it after each call. The walk stops
            // as soon as aux no longer contains the table prefix, or after 100 steps.
            string aux = ".1.3.6.1.4.1.641.6.4.3.1.1.4.1";
            for (int i = 0; i < 100; i++)
            {                
                Int32 TESTE = 0;
                // A response that does not parse as an integer adds nothing but does not stop the
                // loop.
                if (Int32.TryParse(SnmpHelper.GetNextResponse(ref aux, _printerDevice).ToString(), out TESTE))
                {                    
                    // The prefix is checked without the leading dot, so it matches whether or not
                    // the returned OID carries one.
                    if (aux.IndexOf("1.3.6.1.4.1.641.6.4.3.1.1.4.1") > -1)
                    {
                        totalDigitalizacoes += (Int32) TESTE;                    }
                    else
                    {
                        break;
                    }
                }                
            }            
          
            // The scan total is added even when it is 0.
            counterLocal = new Counter(CounterType.Digitalizar);
            counterLocal.Total = totalDigitalizacoes;           
            Statistic.AddCounter(_printerDevice, counterLocal);
            #endregion
        }
        
        /// <summary>
        /// Same sequence as the colour path, but each of print, copy and fax sums two different
        /// OIDs into Mono. Total equals Mono, and Color is never set.
        /// </summary>
        void LoadCountersListFromPrinterMono()
        {
            Counter counterLocal;
            counterLocal = new Counter(CounterType.PageCount);
            counterLocal.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counterLocal);

            counterLocal = new Counter(CounterType.Impressao);
            counterLocal.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1.9", _printerDevice);
            counterLocal.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1.15", _printerDevice);
            counterLocal.Total = counterLocal.Mono;
            Statistic.AddCounter(_printerDevice, counterLocal);

            counterLocal = new Counter(CounterType.Copiar);
            counterLocal.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1.11", _printerDevice);
            counterLocal.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1.16", _printerDevice);
            counterLocal.Total = counterLocal.Mono;
            Statistic.AddCounter(_printerDevice, counterLocal);

            counterLocal = new Counter(CounterType.Fax);
            counterLocal.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1.13", _printerDevice);
            counterLocal.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1.17", _printerDevice);
            counterLocal.Total = counterLocal.Mono;
            Statistic.AddCounter(_printerDevice, counterLocal);
            
            // Only column 6 is read here, so paper-size counters carry Mono and Total only.
            for (int i = 1; i < 200; i++)
            {
                Int32 paperSizeIdLexmark = 0;
                if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.2.2.1.2.1." + i.ToString(), _printerDevice).ToString(), out paperSizeIdLexmark))
                {
                    counterLocal = new Counter(GetCounterTypeFromIDLexmark(paperSizeIdLexmark));
                    counterLocal.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.2.1.6.1." + i.ToString(), _printerDevice);                    
                    counterLocal.Total = counterLocal.Mono;

                    Statistic.AddCounter(_printerDevice, counterLocal);
                }
            }

            List<Counter> counters = new List<Counter>();

            foreach (Counter obj in _printerDevice.CountersList)
            {
                // Unlike the colour merge, Color is not summed here.
                Counter count = new Counter();
                foreach (Counter counter in _printerDevice.CountersList)
                {
                    if (obj.Type == counter.Type)
                    {
                        count.Type = obj.Type;
                        count.Mono += counter.Mono;
                        count.Total += counter.Total;
                    }
                }
                counters.Add(count);
            }

            _printerDevice.CountersList = new List<Counter>();
            foreach (Counter counter01 in counters)
            {
                if (_printerDevice.CountersList.Exists(delegate(Counter e) { return e.Type == counter01.Type; }) == false)
                    _printerDevice.CountersList.Add(counter01);
            }

            #region Digitalizações
            Int32 totalDigitalizacoes = 0;
            string aux = ".1.3.6.1.4.1.641.6.4.3.1.1.4.1";
            for (int i = 0; i < 100; i++)
            {
                Int32 TESTE = 0;
                if (Int32.TryParse(SnmpHelper.GetNextResponse(ref aux, _printerDevice).ToString(), out TESTE))
                {
                    if (aux.IndexOf("1.3.6.1.4.1.641.6.4.3.1.1.4.1") > -1)
                    {
                        totalDigitalizacoes += (Int32)TESTE;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            counterLocal = new Counter(CounterType.Digitalizar);
            counterLocal.Total = totalDigitalizacoes;
            Statistic.AddCounter(_printerDevice, counterLocal);
            #endregion
        }

        void lodcount()
        {
        }

        /// <summary>
        /// Maps a device paper-size id to a CounterType. Several ids share one type; for example, 9
        /// and 13 both give A4Comum, and 67 and 99 both give A4. Any id not listed gives Nenhum.
        /// </summary>
        private static CounterType GetCounterTypeFromIDLexmark(int lemarkPaperSizeID)
        {
            switch (lemarkPaperSizeID)
            {
                case 3:
                    return CounterType.A5Alargado;
                case 4:                
                    return CounterType.A5Branco;
                case 8:                
                    return CounterType.Carta;
                case 9:                
                    return CounterType.A4Comum;
                case 10:                
                    return CounterType.A3;
                case 11:                
                    return CounterType.B4;
                case 12:                
                    return CounterType.B5;
                case 13:                
                    return CounterType.A4Comum;
                case 14:                
                    return CounterType.A6Cartao;
                case 15:                
                    return CounterType.EnvelopeCOM10;
                case 16:                
                    return CounterType.EnvelopeC5;
                case 17:                
                    return CounterType.EnvelopeDL;
                case 18:                
                    return CounterType.EnvelopeB5;
                case 19:                
                    return CounterType.EnvelopeMonarch;
                case 20:                
                    return CounterType.Envelope6_3_4;
                case 64:               
                    return CounterType.TabPaper;
                case 65:               
                    return CounterType.Letter;
                case 66:               
                    return CounterType.Ledger;
                case 67:               
                    return CounterType.A4;                
                case 68:               
                    return CounterType.A5;
                case 69:               
                    return CounterType.A6;
                case 70:               
                    return CounterType.ISOB4;
                case 72:               
                    return CounterType.Oufficio;
                case 73:               
                    return CounterType.Statement;
                case 74:               
                    return CounterType.Executive;
                case 75:                
                    return CounterType.Folio;
                case 76:                
                    return CounterType.SuperB;
                case 77:                
                    return CounterType.EnvelopeCom9;
                case 78:                
                    return CounterType.PostCard;
                case 80:               
                    return CounterType.Envelope7_3_4;
                case 81:                
                    return CounterType.Envelope9;
                case 82:                
                    return CounterType.Envelope10;
                case 83:                
                    return CounterType.Envelope11;
                case 84:                
                    return CounterType.Envelope12;
                case 85:                
                    return CounterType.Envelope14;
                case 86:                
                    return CounterType.ISOB5;
                case 96:                
                    return CounterType.TabPaper;
                case 97:                
                    return CounterType.Letter;
                case 98:                
                    return CounterType.Ledger;
                case 99:                
                    return CounterType.A4;
                case 100:                
                    return CounterType.A5;
                case 101:                
                    return CounterType.A6;
                case 102:                
                    return CounterType.ISOB4;
                case 104:                
                    return CounterType.Oufficio;
                case 105:                
                    return CounterType.Statement;
                case 106:                
                    return CounterType.Executive;
                case 107:                
                    return CounterType.Folio;
                case 108:                
                    return CounterType.SuperB;
                case 109:               
                    return CounterType.EnvelopeCom9;
                case 110:                
                    return CounterType.PostCard;
                case 112:                
                    return CounterType.Envelope7_3_4;
                case 113:                
                    return CounterType.Envelope9;
                case 114:                
                    return CounterType.Envelope10;
                case 115:                
                    return CounterType.Envelope11;
                case 116:                
                    return CounterType.Envelope12;
                case 117:                
                    return CounterType.Envelope14;
                case 118:                
                    return CounterType.ISOB5;
                case 136:                
                    return CounterType.Oufficio;
                case 137:                
                    return CounterType.Statement;
                case 138:                
                    return CounterType.Executive;
                case 139:                
                    return CounterType.Folio;
                case 140:                
                    return CounterType.SuperB;
                case 141:                
                    return CounterType.EnvelopeCom9;
                case 142:                
                    return CounterType.PostCard;
                default:
                    return CounterType.Nenhum;
            }
        }

    }
}
