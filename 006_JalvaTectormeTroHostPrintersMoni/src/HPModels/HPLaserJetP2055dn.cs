/*
 * Builds counters and toner status for one printer model over SNMP. Counters come from the shared
 * A4-units loader plus a total counter and a scan counter read here. Toner cartridges found by the
 * base supply loader get no capacity or level. Their remaining status is instead parsed from a
 * text reply by CalcStatus, which writes the raw reply to the tracer created in the constructor.
 */
using System;
using System.Text;

using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPLaserJetP2055dn : HPStatistics
    {
        TraceHelper _trace;

        public HPLaserJetP2055dn(Host.Business.PrinterDevice printerDevice)
        {
            // Assigned before the tracer is built, because the tracer takes the device's
            // AddressName.
            _printerDevice = printerDevice;
            _trace = new TraceHelper("Monitoration", _printerDevice.AddressName);
        }

        public override void LoadCountersList()
        {
            new HPNewA4Units(_printerDevice).LoadCountersList();

            Counter counter = new Counter();

            //Total
            counter = new Counter(CounterType.Total);
            counter.Total = counter.Mono = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //Scan Counter
            counter = new Counter(CounterType.Scan);
            counter.Total = counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.22.0", _printerDevice); //A4Equivalent Scan Counter 
            Statistic.AddCounter(_printerDevice, counter);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supplyItem in _printerDevice.SuppliesList)
            {
                if (supplyItem.Type == SupplyType.TonerCartridge)
                {
                    // The -2 written to capacity and level is the same value CalcStatus returns
                    // when it finds no usable percentage, and the serial number is blanked.
                    supplyItem.MaxCapacity = -2;
                    supplyItem.Level = -2;
                    supplyItem.SerialNumber = "";
                    // CalcStatus makes one SNMP query per toner cartridge, and because its OID is
                    // fixed, every cartridge gets the same status.
                    supplyItem.StatusRemain = this.CalcStatus();
                }
            }
        }

        int CalcStatus()
        {
            string responseMessage = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.127.20.0", _printerDevice).ToString();
            _trace.Write("Hex Value: " + responseMessage);

            string[] conversorArray;
            
            //Esse bloco de código foi inserido já que algumas impressoras estava retornando strings misturadas com hexadecimal.
            //O problema corrigido foi para a impressora "CP4525dn" [Aguardando retorno]
            if (responseMessage.Trim().StartsWith("01 15"))
            {
                // Replace removes every "01 15" in the reply, not only the leading one. Each
                // remaining space-separated token is then parsed as a base-16 code point and
                // appended as a character.
                responseMessage = responseMessage.Replace("01 15", "");
                responseMessage = responseMessage.Trim();
                StringBuilder sb = new StringBuilder();
                foreach (string convertedChar in responseMessage.Split(' '))
                {
                    string convertedValue = char.ConvertFromUtf32(Convert.ToInt32(convertedChar, 16));
                    sb.Append(convertedValue);
                }
                 conversorArray = sb.ToString().Split(',');
            }
            else
            {
                conversorArray = responseMessage.Split(',');
            }
            //fim bloco de código.

            foreach (string responseArray in conversorArray)
            {
                // Only the first segment containing "toner", in any letter case, decides the
                // result. Its text after the last '=' must be an integer, so "Toner=45" gives 45
                // and "toner=150" gives -2.
                if (responseArray.ToLower().Contains("toner"))
                {
                    string[] OID_RemainPercent = responseArray.Split('=');
                    int statusRemain = Convert.ToInt32(OID_RemainPercent[OID_RemainPercent.Length - 1]);

                    if (statusRemain >= 0 && statusRemain <= 100)
                        return statusRemain;
                    else
                        return -2;
                }
            }
            // Reached when no segment mentions toner, including an empty reply.
            return -2;
        }
    }
}
