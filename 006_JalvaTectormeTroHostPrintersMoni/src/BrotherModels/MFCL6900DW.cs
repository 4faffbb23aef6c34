/*
 * Describes a printer whose capability flags are fixed in code rather than read from the device:
 * copier, fax, duplex and scan are set true and color false. Firmware text is read from five SNMP
 * values and joined into one string with "¬" between its three parts. Counters come from fixed
 * OIDs plus a jam table walked row by row, and each one becomes a Counter passed to
 * Statistic.AddCounter. Supplies are loaded by running HL5340D's LoadSuppliesList on the same
 * device; entries in the resulting list are then removed or retyped.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    class MFCL6900DW : BrotherStatistics
    {
        /// <summary>
        /// Only stores the device in the inherited _printerDevice field, which every method below
        /// reads or writes.
        /// </summary>
        public MFCL6900DW(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        /// <summary>
        /// These capability overrides send no SNMP query, so the flags are the same for every
        /// device this class handles, whatever the device reports.
        /// </summary>
        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }

        /// <summary>
        /// IsColor false also affects LoadCountersList: if this has run beforehand, every jam
        /// counter gets Mono equal to Total.
        /// </summary>
        public override void GetIsColor()
        {
            this._printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }

        /**
        brPJLControlFirmwareVersion = 3446.%00%00%00%00%00%00%00%00%00%00%00%00%00
        brFaxFWVersionMain = Main     7.1
        brFaxFWVersionSub1 = Sub1     2.12
        brFaxFWVersionSub2 = Sub2     01.01.01
        brFaxFWVersionStorage = Storage  01.01.01
        */
        public override string GetFirmwareVersion()
        {
            // Any exception in the five reads, in hexToString or in CutStingFirmware returns an
            // empty string, so one bad value blanks the whole firmware text.
            try
            {
                // pjlVersion is used exactly as hexToString returns it; only the other four values
                // pass through CutStingFirmware.
                string pjlVersion = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.1240.6.5.0", this._printerDevice));
                string fpraxVersion = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.7", this._printerDevice));
                string subVersion1 = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.9", this._printerDevice));
                string subVersion2 = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.8", this._printerDevice));
                string subVersion3 = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.10", this._printerDevice));

                fpraxVersion = CutStingFirmware(fpraxVersion);
                subVersion1 = CutStingFirmware(subVersion1);
                subVersion2 = CutStingFirmware(subVersion2);
                subVersion3 = CutStingFirmware(subVersion3);

                // Suppose pjlVersion, fpraxVersion, subVersion1, subVersion2 and subVersion3 hold
                // P, A, B, C and D. The result is then "P¬A C¬B D": subVersion2 is paired with
                // fpraxVersion, and subVersion1 is paired with subVersion3.
                return pjlVersion + "¬" + fpraxVersion + " " + subVersion2 + "¬" + subVersion1 + " " + subVersion3;
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Configura para apenas o firmware sem informações adicionais
        /// para que outros fabricantes também sejam configurados.
        /// Foi criado pois brFaxFWVersionMain esta vindo em conjunto.
        /// </summary>
        private string CutStingFirmware(string firmware)
        {
            // Keeps the text starting two characters after the first '=', which skips the '=' and
            // the space after it. Double quotes become spaces and the ends are trimmed, so name =
            // "7.1" gives 7.1. With no '=', IndexOf returns -1 and the text is kept from index 1,
            // dropping its first character. Text that ends right at '=' makes Substring throw, and
            // GetFirmwareVersion turns that into an empty result.
            firmware = firmware.Substring(firmware.IndexOf('=') + 2).Replace('"', ' ').Trim();

            return firmware;
        }

        /// <summary>
        /// The fixed counters are read first, then the jam table. The Counter variable is refilled
        /// and passed to Statistic.AddCounter once per counter.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counter;

            counter = new Counter(CounterType.PagesPrintedTotal);
            // OIDGeneral is supplied by the base class.
            counter.Total = SnmpHelper.GetResponseInt32(base.OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.SheetsTotal);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice);
            // Rows 1 to 4 of this counter table feed single-value counters, each copying Total
            // into Mono.
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ScanTotal);
            // ScanTotal sums three rows of a separate table; replies of 10, 0 and 4 give 14.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.MonoPrintedTotal);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ColorPrintedTotal);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.BlackCopiesTotal);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);


            //Pages print 
            counter = new Counter(CounterType.PaperDelivered);
            // Sum of rows 5 to 8 of the counter table; replies of 100, 20, 0 and 5 give 125. Mono
            // is then set to the same sum.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.6", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.7", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.8", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //Paper jam
            int paperDeliveredLines = 0;
            int codeType = 0;
            // Counts up from 1 until the type column (.2) of a row replies with an empty string.
            // If rows 1 and 2 reply and row 3 is empty, paperDeliveredLines ends at 3 and the for
            // loop visits rows 1 and 2. An empty row 1 means no jam counters are added, and rows
            // after a gap are never read.
            do
            {
                paperDeliveredLines++;
            } while (!String.IsNullOrEmpty(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + paperDeliveredLines.ToString(), _printerDevice).ToString()));

            for (int paperDeliveredLinesCont = 1; paperDeliveredLinesCont < paperDeliveredLines; paperDeliveredLinesCont++)
            {
                // Each row's type is fetched a second time and must parse as an integer, otherwise
                // the row is skipped. The count for the row comes from the .3 column at the same
                // index.
                if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + paperDeliveredLinesCont.ToString(), _printerDevice).ToString(), out codeType))
                {
                    // Codes not listed are ignored, and several codes can map to one CounterType.
                    // Two rows with the same mapped type each add their own counter.
                    switch (codeType)
                    {
                        case 999:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.OtherJam);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            // Mono is filled only when the device is not flagged as color; the
                            // same rule applies in every case below.
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case 26:
                        case 893:
                        case 894:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.Paper2Feeder);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case 898:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.Paper4Feeder);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case 27:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.Paper3Feeder);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case 25:
                        case 910:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.PaperInputJam);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case 46:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.PaperTrayJams);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;


                        case 45:
                        case 100:
                        case 899:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.PaperOutputJam);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case 890:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.Jam);
                            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case 891:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.MisfeedJam);
                            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case 2:
                        case 892:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.MultipageJam);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case 3:
                        case 909:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.InputJam);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case 1:
                        case 895:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.PaperJam);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case 903:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.OutputJam);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The supplies are first built by HL5340D's LoadSuppliesList against this same device
        /// object. The loop below then works on whatever list the device holds after that call.
        /// </summary>
        public override void LoadSuppliesList()
        {
            new HL5340D(this._printerDevice).LoadSuppliesList();

            // Iterating over a copy lets Remove change the device's list inside the loop without
            // breaking the enumeration. Every original entry is visited, including entries removed
            // earlier in the same pass.
            foreach (var supply in new List<Supply>(this._printerDevice.SuppliesList))
            {
                // OPCDrum entries are dropped from the device's list.
                if(supply.Type == SupplyType.OPCDrum)
                {
                    this._printerDevice.SuppliesList.Remove(supply);
                }

                // Waste collectors are given the colorant value "Black".
                if (supply.Type == SupplyType.WasteCollector)
                {
                    supply.ColorantValue = "Black";
                }

                // These removal tests are case-insensitive substring checks, and one supply can
                // match more than one test. Removing an entry that is already gone makes
                // List.Remove return false, with no exception.
                if(supply.Description.ToLower().IndexOf("fuser unit") > -1)
                {
                    this._printerDevice.SuppliesList.Remove(supply);
                }

                if (supply.Description.ToLower().IndexOf("laser unit") > -1)
                {
                    this._printerDevice.SuppliesList.Remove(supply);
                }

                // The retyping tests run in order, so later matches win. A description containing
                // both "fuser" and "kit" ends as ScannerMaintenanceKit, and any description
                // containing "laser" ends as PrintHead. Entries removed above are retyped as well,
                // but they are no longer in the device's list.
                if (supply.Description.ToLower().Contains("fuser"))
                {
                    supply.Type = SupplyType.Other;
                }

                if (supply.Description.ToLower().Contains("kit"))
                {
                    supply.Type = SupplyType.ScannerMaintenanceKit;
                }

                if (supply.Description.ToLower().Contains("laser"))
                {
                    supply.Type = SupplyType.PrintHead;
                }
            }
        }
    }
}
