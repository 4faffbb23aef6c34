/*
 * Picks a per-model statistics object for a device after correcting its model name.
 * GetDevelopInstance calls LoadModelName, then GetCorrectModelName, which replaces the model with
 * text read over SNMP when the name contains certain model codes. Only then is the lowercased
 * result matched against known names, with DevelopDefaultEngine used for unlisted ones.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.Core.Protocols;
using JalvaTec.Core.Logs;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    public abstract class DevelopStatistics : Statistic
    {
        /// <summary>
        /// Returns a new object that is never null, because the default branch assigns
        /// DevelopDefaultEngine; the four "ineo+" names grouped at the top build that same class.
        /// </summary>
        internal static Statistic GetDevelopInstance(PrinterDevice printerDevice)
        {
            LoadModelName(ref printerDevice);
            GetCorrectModelName(printerDevice);
            Statistic result = null;
            switch (printerDevice.Model.ToLower())
            {
                case "ineo+ 458":
                case "ineo+ 558":
                case "ineo+ 308":
                case "ineo+ 227":
                    result = new DevelopModels.DevelopDefaultEngine(printerDevice);
                    break;
                case "color mf30-1":
                    result = new DevelopModels.DevelopColorMF30(printerDevice);
                    break;
                case "ineo+ 452":
                    result = new DevelopModels.DevelopIneo452(printerDevice);
                    break;
                case "ineo+ 280":
                    result = new DevelopModels.DevelopIneo280(printerDevice);
                    break;
                case "ineo+ 3351":
                    result = new DevelopModels.DevelopIneo3351(printerDevice);
                    break;
                case "generic 30c-9":
                    result = new DevelopModels.DevelopGeneric30c9(printerDevice);
                    break;
                case "ineo+ 258":
                    result = new DevelopModels.DevelopIneo258(printerDevice);
                    break;
                default:
                    result = new DevelopModels.DevelopDefaultEngine(printerDevice);
                    break;
            }

            return result;
        }


        /// <summary>
        /// The checks are separate ifs rather than else-if, so each later test sees the model as
        /// rewritten by earlier ones. A rewritten name that still contains another code triggers
        /// another SNMP read. Most branches strip pd.Manufacturer from the reply, so Manufacturer
        /// must be a non-empty string, as String.Replace requires.
        /// </summary>
        private static void GetCorrectModelName(PrinterDevice pd)
        {
            if (pd.Model.ToLower().Contains("45c-9"))
            {
                pd.Model = SnmpHelper.GetResponse(".1.3.6.1.2.1.1.1.0", pd).ToString().Replace(pd.Manufacturer, "").Trim();
            }
            if (pd.Model.ToLower().Contains("45c-5"))
            {
                pd.Model = SnmpHelper.GetResponse(".1.3.6.1.2.1.1.1.0", pd).ToString().Replace(pd.Manufacturer, "").Trim();
            }
            if (pd.Model.ToLower().Contains("55c-9"))
            {
                pd.Model = SnmpHelper.GetResponse(".1.3.6.1.2.1.1.1.0", pd).ToString().Replace(pd.Manufacturer, "").Trim();
            }
            if (pd.Model.ToLower().Contains("30c-9"))
            {
                pd.Model = SnmpHelper.GetResponse(".1.3.6.1.2.1.1.1.0", pd).ToString().Replace(pd.Manufacturer, "").Trim();
            }
            if (pd.Model.ToLower().Contains("22c-8"))
            {
                pd.Model = SnmpHelper.GetResponse(".1.3.6.1.2.1.1.1.0", pd).ToString().Replace(pd.Manufacturer, "").Trim();
            }
            // This branch removes every uppercase "C" from the reply instead of the manufacturer
            // name; String.Replace is case-sensitive, so lowercase c stays.
            if (pd.Model.ToLower().Contains("mf335-1"))
            {
                pd.Model = SnmpHelper.GetResponse(".1.3.6.1.2.1.1.1.0", pd).ToString().Replace("C", "").Trim();
            }
            if (pd.Model.ToLower().Contains("25c-9"))
            {
                pd.Model = SnmpHelper.GetResponse(".1.3.6.1.2.1.1.1.0", pd).ToString().Replace(pd.Manufacturer, "").Trim();
            }
            // The last two codes read different OIDs from the one the earlier branches use.
            if (pd.Model.ToLower().Contains("28c-1"))
            {
                pd.Model = SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.3.5.2.2.0", pd).ToString().Replace(pd.Manufacturer, "").Trim();
            }
            if (pd.Model.ToLower().Contains("mf335-2"))
            {
                pd.Model = SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.1.6.2.1.0", pd).ToString().Replace(pd.Manufacturer, "").Trim();
            }
        }
    }
}
