/*
 * Fills the device record for this model: fixed capability flags, counters from the base class
 * with the page counter's color split cleared, and supplies decoded from a single SNMP maintenance
 * value. LoadSuppliesList turns that value into bytes, lets PrivateMibInfoMaintenance parse them
 * and then filters the result; all overrides share the inherited _printerDevice set in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    class MFC8950DW : BrotherStatistics
    {
        public MFC8950DW(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Capabilities are fixed for this model, not queried: copier, fax, duplex and scan are
        /// true, color is false.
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

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // Only the first Pages counter is touched; break ends the scan there, and its Total
            // stays as the base class set it.
            foreach (Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.Pages)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                    break;
                }
            }
        }

        public override void LoadSuppliesList()
        {
            _printerDevice.SuppliesList = new List<Supply>();

            // buscar o valor de info maintenance na oid específica
            String brInfoMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();

            // An empty or whitespace-only response uses the base class supply reading instead of
            // the parser below.
            if (brInfoMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }

            try
            {
                // — Ajuste 1: enviar o valor obtido para o decodificação bruta de tratamento dos FF's perdidos na distribuição das informações
                if (!brInfoMaintenance.ToLower().Contains(" ff") && !brInfoMaintenance.ToLower().Contains("-ff"))
                {
                    //Convertendo para a codificação 28591 para tratar os ffs
                    brInfoMaintenance = BitConverter.ToString(System.Text.Encoding.GetEncoding(28591).GetBytes(brInfoMaintenance.Trim()));

                    // Code page 28591 wrote each character as one byte, shown as hex pairs like
                    // 01-04-20; here 20 bytes right after 01-04, 01-03 and 01-02 become 00,
                    // longest pattern first, since running 01-04-20 first would turn
                    // 01-04-20-20-20 into 01-04-00-20-20 and the longer pattern would no longer
                    // match.
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");
                }

                // A value that is already a space-separated hex dump gives one element here and is
                // split on spaces instead.
                String[] arrBrInfoMaintenance = brInfoMaintenance.Trim().Split('-');

                if (arrBrInfoMaintenance.Length == 1)
                {
                    arrBrInfoMaintenance = brInfoMaintenance.Trim().Split(' ');

                }

            List<Byte> arrInfoMaintenanceBytes = new List<Byte>();

                foreach (String hex in arrBrInfoMaintenance) //conversão para byte a partir de cada item da matriz.
                {
                    // Every token must be a one-byte hex number; anything else makes Byte.Parse
                    // throw, handled by the catch below.
                    arrInfoMaintenanceBytes.Add(Byte.Parse(hex, System.Globalization.NumberStyles.HexNumber));
                }

                PrivateMibInfoMaintenance privateMibInfoMaintenance = new PrivateMibInfoMaintenance(arrInfoMaintenanceBytes);//transferência da matriz de bytes para a classe.

                privateMibInfoMaintenance.DoParser();//função que realiza o parser da classe.

                _printerDevice.SuppliesList.AddRange(privateMibInfoMaintenance.SuppliesList);//adição de lista para suplies list dentro do objeto (equipamento que está sendo realizada a leitura)

            }
            catch (Exception e)
            {
                // The rethrow keeps the raw value, message and stack trace as text but not the
                // original exception type.
                throw new Exception("brInfoMaintenance = " + brInfoMaintenance + "\r\nFalha ao realizar parser do info maintenance: " + e.Message + " Stack trace: " + e.StackTrace);
            }

            // Removals go to a copy because removing from the list being enumerated would make the
            // foreach throw.
            List<Supply> suppliesList = new List<Supply>(_printerDevice.SuppliesList);

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Description.ToLower().IndexOf("unit") > -1)
                    suppliesList.Remove(supply);

                if (supply.Description.ToLower().IndexOf("toner/ink") > -1)
                    suppliesList.Remove(supply);
            }

            _printerDevice.SuppliesList = suppliesList;
        }
    }
}
