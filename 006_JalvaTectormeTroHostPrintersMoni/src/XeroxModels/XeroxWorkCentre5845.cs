/*
 * Builds the counter set for a colour WorkCentre model. It first walks the host-resources device
 * table to find which sub-unit index describes the copy function, then reads Xerox private SNMP
 * counters. The copy index found by GetSubUnit is spliced into the OIDs for copied faces and part
 * of scanned faces, so GetSubUnit must run before those reads, and they are skipped when no copy
 * unit is found. The other counters use fixed sub-unit 1, 10 and 12 OIDs, and Total is usually
 * computed as Mono + Color.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    class XeroxWorkCentre5845 : XeroxStatistics
    {
        public XeroxWorkCentre5845(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            string[] units = new string[6];
            ///1.3.6.1.4.1.253.8.53.13.2.1.6.1 - contador colorPrintedImpression
            ///1.3.6.1.4.1.253.8.53.13.2.1.6.4 - cotador Print
            string copyCount = string.Empty;


            // The walk starts at the hrDeviceDescr column of the host-resources device table, so
            // each value read is a device description.
            string subunitOID = "1.3.6.1.2.1.25.3.2.1.3";

            // GetSubUnit returns five entries. Any entry that was not found is empty.
            units = GetSubUnit(subunitOID);

            try
            {
                // When no copy description was found, copyCount stays empty and the copy blocks
                // below are skipped.
                if (units[0] != null && units[0].Length > 0)
                    copyCount = units[0];
            }
            catch { }

            Counter c = new Counter(CounterType.TotalSides);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice); //09/08/18 inclusão de OIDGeneral para evitar atualização
            // Here Total is the OIDGeneral read and is not forced to equal Mono + Color.
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.34", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.33", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.PrintedFaces);
            // Mono sums three counters and Color sums two. For example, mono 1000 + 200 + 50 and
            // colour 400 + 100 give Total 1750.
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.7", _printerDevice);// 7 CounterBlackScanImpression 7 da rede, 73 da copia, 74 do fax
            c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.73", _printerDevice);//imagens monocrômicas copiar
            c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.74", _printerDevice);//imagens monocrômicas enviar
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.29", _printerDevice);//impressao colorida
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.72", _printerDevice);//copia cor
            c.Total = c.Mono + c.Color; //imagens monocrômicas copiar  mais copias coloridas
            Statistic.AddCounter(_printerDevice, c);

            if (copyCount.Length > 0)  //0 - Print (PB + Cor) When Present
            {
                c = new Counter(CounterType.CopiedFaces);
                // The copy index is the text returned by GetSubUnit; for example, "2" yields an
                // OID ending in .6.2.20.3.
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copyCount + ".20.3", _printerDevice);// copia monocromatica
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copyCount + ".20.25", _printerDevice);//copia dda cor
                c.Total = c.Mono + c.Color;
                Statistic.AddCounter(_printerDevice, c);
                
            }

            // When a copy unit exists, Mono and Color start from its two counters; otherwise they
            // start from whatever the new Counter holds. The sub-unit 1 scan counters are added in
            // both cases.
            c = new Counter(CounterType.ScannedFaces);
            if (copyCount.Length > 0)
            {
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copyCount + ".20.5", _printerDevice);// pagina dupla
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copyCount + ".20.27", _printerDevice);// pagina dupla da copia
            }
            c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.9", _printerDevice);//enviar (scanear) do equipamento
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.31", _printerDevice);// Sides Of Simplex Scan Color
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.DuplexCopy);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.12.20.13", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.SideSimplexCopy);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.12.20.14", _printerDevice);//pagina frente  simplex copy
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.SideSimplexFax);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.12.20.16", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.NetworkScanner);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.12.20.17", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // Fax total sides is the sum of two sub-unit 10 counters.
            c = new Counter(CounterType.FaxTotalSides);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.10.20.11", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.10.20.12", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);            

            // Despite the type name, this counter holds both a mono and a colour read, summed into
            // Total.
            c = new Counter(CounterType.DigitalCopyMono);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.44", _printerDevice);//impressão p&b
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.43", _printerDevice);//impressão cor
            c.Total = c.Mono + c.Color; // Soma Colorido e PB - 11/07/18 análoga a anterior para a pagprintattickbw da 5845
            Statistic.AddCounter(_printerDevice, c);


        }

        /// <summary>
        /// Walks the device table with repeated GET-NEXT calls starting at hrDesc. Each step stores
        /// the index and description, and the walk stops when the returned OID leaves the prefix or
        /// a step fails. Each description is then sorted by keyword into a five-slot array of index
        /// strings: slot 0 for copy, slot 3 for scan, slot 1 for fax without "internet", and slot 2
        /// for fax with it.
        /// </summary>
        private string[] GetSubUnit(string hrDesc)
        { //1.3.6.1.2.1.25.3.2.1.3.1 Impressao
            //.1.3.6.1.2.1.25.3.2.1.3.3 Fax
            //.1.3.6.1.2.1.25.3.2.1.3.4 Xerox Fax over Internet
            //.1.3.6.1.2.1.25.3.2.1.3.5 Network Scan
            //.1.3.6.1.2.1.25.3.2.1.3.6 Xerox Server Fax Fax
            string hrDescOriginal = hrDesc;
            string res = string.Empty;
            string[] result = new string[5] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
            int unit=0;
            Dictionary<int, string> list = new Dictionary<int, string>();
            while (true)
            {
                try
                {
                   // GetNextResponse replaces hrDesc with the next OID. The prefix test drops the
                   // last arc of the starting OID, so any column of the same table passes the
                   // test.
                   SnmpHelper.GetNextResponse(ref hrDesc, _printerDevice);

                    if (hrDesc.IndexOf(hrDescOriginal.Substring(0, hrDescOriginal.LastIndexOf("."))) == -1) 
                        break;
                    // The index is the text after the last dot; for example,
                    // '1.3.6.1.2.1.25.3.2.1.3.5' gives 5.
                    unit = Convert.ToInt32(hrDesc.Replace(hrDesc.Substring(0, hrDesc.LastIndexOf(".")), string.Empty).Remove(0, 1));
                }
                catch
                {
                    break;
                }
                try
                {
                    if (unit!=0) { 
                        res = SnmpHelper.GetResponse("." + hrDesc, _printerDevice).ToString();
                    }
                }
                catch
                {
                    // A failed GET sets hrDesc to null so this index is not added.
                    hrDesc = null;
                }
                try
                {
                    // Once the walk reaches a later column, its indices repeat ones already
                    // stored, so Add throws and the catch ends the loop.
                    if (hrDesc != null)
                        list.Add(unit, res);
                }
                catch
                {
                    break;
                }
                
            }
            // Keywords are checked in the order copy, scann, fax, so a description containing both
            // copy and fax counts only as copy. Matches overwrite earlier ones, so with two copy
            // units slot 0 holds the one visited last.
            foreach (KeyValuePair<int, string> item in list)
            {
                if (item.Value.ToLower().IndexOf("copy") > -1)
                    result[0] = item.Key.ToString();
                else
                    if (item.Value.ToLower().IndexOf("scann") > -1)
                    result[3] = item.Key.ToString();
                else
                    if (item.Value.ToLower().IndexOf("fax") > -1 && item.Value.ToLower().IndexOf("internet") == -1)
                    result[1] = item.Key.ToString();
                else
                    if (item.Value.ToLower().IndexOf("fax") > -1 && item.Value.ToLower().IndexOf("internet") > -1)
                    result[2] = item.Key.ToString();
                else
                    if (item.Value.ToLower().IndexOf("fax") > -1)
                    result[4] = item.Key.ToString();
            }
                return result;
        }

    }
}
