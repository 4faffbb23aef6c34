/*
 * Fixes capability flags and adjusts counters and supplies for a mono Samsung model. The GetIs
 * overrides set flags without querying the device: not colour, but duplex, copier, fax and scan.
 * LoadCountersList adds the base counters first, then two scan-page counters read from
 * counters.json. Here a failed request or lookup is rethrown as a new exception, so the caller
 * sees the error after the base counters were already added. LoadSuppliesList normalises the base
 * supply list: negative remaining values, fuser and transfer-roller colorants, and supplies typed
 * Other.
 */
using System;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    public class SamsungSCX472x : SamsungStatistics
    {
        public SamsungSCX472x(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Verifica se a impressora é colorida ou não 
        /// </summary>

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        /// <summary>
        /// Verifica se a impressora é Duplex ou não
        /// </summary>
        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        /// <summary>
        /// /// Verifica se a impressora é Copier ou não
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }
        /// <summary>
        /// / Verifica se a impressora é Fax ou não
        /// </summary>
        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        /// <summary>
        /// / Verifica se a impressora é Scann ou não
        /// </summary>
        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        /// <summary>
        ///       Carrega os contadores 
        /// </summary>
        public override void LoadCountersList()
        {
            // This runs before the HTTP request, so the base counters are registered even when the
            // request below throws.
            base.LoadCountersList();
            string conteudoHTML = null;
            try
            {
                HttpInspector obj = new HttpInspector("http://" + _printerDevice.IpAddressResolved +
                    ":" + _printerDevice.HttpCredential.Port.ToString() +
                    "/sws/app/information/counters/counters.json");
                conteudoHTML = obj.RequestHTML();
            }
            catch (Exception ex)
            {
                // Only the message of the original exception is carried into the new one.
                throw new Exception("Failed to load json files: " + ex.Message);
            }

            if (!string.IsNullOrEmpty(conteudoHTML))
            {
                // Whitespace is removed so that Get can slice from the key straight to the number.
                conteudoHTML = conteudoHTML.Replace(" ", string.Empty)
                                           .Replace("\n", string.Empty)
                                           .Replace("\r", string.Empty)
                                           .Replace("\t", string.Empty);

                //Scanns Documento
                Counter counterData = new Counter(CounterType.ScanDocumentFeederPages);
                // Document-feeder scans and flatbed scans are kept as two separate counters, each
                // setting only Total.
                counterData.Total = this.Get(conteudoHTML, "GXI_BILLING_DADF_SCAN_PAGE_CNT");
                Statistic.AddCounter(_printerDevice, counterData);

                //Flat BED Platen Scanns Page
                Counter counterDataB = new Counter(CounterType.ScanFlatbedPages);
                counterDataB.Total = this.Get(conteudoHTML, "GXI_BILLING_PLATEN_SCAN_PAGE_CNT");
                Statistic.AddCounter(_printerDevice, counterDataB);
            }
        }


        /// <summary>
        /// Carrega os suprimentos
        /// </summary>

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (JalvaTec.tormeTro.Host.Business.Supplies.Supply objSupply in _printerDevice.SuppliesList)
            {
                // Any negative remaining value becomes -2 in both StatusRemain and Level, so -1
                // and -3 both end as -2.
                if (objSupply.StatusRemain < 0)
                {
                    objSupply.StatusRemain = -2;
                    objSupply.Level = -2;
                }

                //  Verifica se o Fuser kit é monocromativo
                if (objSupply.Type == SupplyType.FuserKit)
                {
                    // Fuser kits get no colorant.
                    objSupply.ColorantValue = "NoApply";
                }
                // Ajusta o Transfer roller
                if ((objSupply.ColorantValue.ToLower().Contains("black")) && objSupply.Description.ToLower().Contains("transfer roller"))
                {
                    objSupply.ColorantValue = "NoApply";
                    // This check runs before the Other check below. A black transfer roller
                    // retyped here is therefore not turned into a toner cartridge.
                    objSupply.Type = SupplyType.TransferRoller;
                }

                if (objSupply.Type == SupplyType.Other)
                {
                    // Any supply still typed Other is retyped as HCTonerCartridge with no
                    // colorant.
                    objSupply.Type = SupplyType.HCTonerCartridge;
                    objSupply.ColorantValue = "NoApply";
                }
            }
        }
        // Get from json
        protected int Get(string json, string index)
        {
            // Takes the text after the first occurrence of index, up to the next ',' (or up to '}'
            // if there is no comma). It then removes colons and commas and parses the rest, so
            // 'KEY:4321,NEXT' gives 4321. A null json, an absent key or unparsable text returns 0.
            // Any exception is rethrown, wrapped in a new Exception.
            try
            {
                if (json != null)
                    if (json.Contains(index))
                    {


                        string isolateresult = json.Substring(json.IndexOf(index) + index.Length);
                        if (isolateresult.Contains(","))
                        {
                            isolateresult = isolateresult.Remove(isolateresult.IndexOf(","));


                        }
                        else
                        {
                            if (isolateresult.Contains("}"))
                            {
                                isolateresult = isolateresult.Remove(isolateresult.IndexOf("}"));


                            }

                        }
                        if (isolateresult.Contains(":"))
                        {
                            isolateresult = isolateresult.Replace(":", string.Empty);
                        }
                        isolateresult = isolateresult.Replace(",", string.Empty);
                        int result = 0;
                        Int32.TryParse(isolateresult, out result);



                        return result;


                    }
                return 0;
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get json data: " + ex.Message);
            }
        }
    }
}
