/*
 * Loads supplies, serial number and counters for a printer model whose counters come from a single
 * page total. Supplies come from the base implementation, after which every supply's MaxCapacity
 * is set to -2. GetSerialNumber hands certain model names to dedicated serial readers. Otherwise
 * it reads a standard serial OID and falls back to a vendor OID when that reading is blank.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJetP1505n : HPStatistics
    {
        #region Constructor
        public HPLaserJetP1505n(JalvaTec.tormeTro.Host.Business.PrinterDevice pd)
        {
            this._printerDevice = pd;
        }
        #endregion

        #region HPStatistics Implamentations

        #region LoadSuppliesList

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply itemSupply in this._printerDevice.SuppliesList)
            {
                // Runs after base loading, so it overrides whatever capacity the base computed for
                // each supply.
                itemSupply.MaxCapacity = -2;
            }
        }

        #endregion

        #region GetSerialNumber

        public override string GetSerialNumber()
        {
            IHPSerialBehavior hp = null;
            // Model names are compared lowercased and must match exactly; three different models
            // share the HPLaserjet600 reader.
            switch (_printerDevice.Model.ToLower())
            {
                case "business inkjet 2300":
                    hp = new BusinessInkjet2300(this._printerDevice);
                    break;
                case "business inkjet 1200":
                    hp = new BusinessInkjet1200(this._printerDevice);
                    break;
                case "laserjet 600":
                    hp = new HPLaserjet600(this._printerDevice);
                    break;
                case "color laserjet cm4540":
                    hp = new HPLaserjet600(this._printerDevice);
                    break;
                case "laserjet m4555":
                    hp = new HPLaserjet600(this._printerDevice);
                    break;
            }

            if (hp != null)
            {
                return hp.GetSerialNumber();
            }

            // ClearSerialNumber is applied only to this first reading; the fallback value below is
            // used as returned.
            string outPut = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.17.1", _printerDevice).ToString();
            outPut = ClearSerialNumber(outPut);

            // A reading that is empty once spaces are removed counts as blank and triggers the
            // fallback.
            if (outPut.Replace(" ", string.Empty).Length == 0)
            {
                var local = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.3.0", _printerDevice);
                if (local is string)
                    outPut = local.ToString();
                else
                    if (local is OctetString && (local as OctetString) != null)
                    outPut = this.hexToString(local);
            }

            // After trimming, a serial made only of x characters in either case counts as missing,
            // so "XXXXXXXX" returns an empty string.
            if (outPut.Trim().ToLower().Replace("x", string.Empty).Length == 0)
            {
                outPut = "";
            }
            return outPut;
        }

        #endregion

        #region LoadCountersList
        public override void LoadCountersList()
        {
            Counter total = new Counter(CounterType.TotalPagesPrinted);
            // No separate mono OID is read; the black-and-white counter copies the total into both
            // its Total and Mono.
            total.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);
            Statistic.AddCounter(_printerDevice, total);
            Counter monoCounter = new Counter(CounterType.BlackWhite);
            monoCounter.Total = total.Total;
            monoCounter.Mono = total.Total;
            Statistic.AddCounter(_printerDevice, monoCounter);
        }
        #endregion

        #endregion
    }
}
