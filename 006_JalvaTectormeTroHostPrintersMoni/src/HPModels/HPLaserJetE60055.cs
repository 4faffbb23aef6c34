/*
 * Adjusts supplies and counter loading for one HP monochrome model on top of HPStatistics. Part
 * numbers are cut from each supply's description, maintenance kits are reported as fuser kits, and
 * all counters come from HPFutureSmartDefault.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJetE60055 : HPStatistics
    {
        #region Constructors
        public HPLaserJetE60055(PrinterDevice pd)
        {
            this._printerDevice = pd;
        }
        #endregion

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply sup in _printerDevice.SuppliesList)
            {
                // The "+ +2" is a unary plus, so the start lands just past the last "hp". For
                // "Toner HP 87A" the start is 6 + 2 = 8, which leaves " 87A", trimmed to "87A".
                // With no "hp" the start becomes -1 + 2 = 1, so everything except the first
                // character is kept.
                int indexHP = sup.Description.ToLower().LastIndexOf("hp") + +2;
                int lengthHP = sup.Description.Length - indexHP;

                string PartNumber = sup.Description.Substring(indexHP, lengthHP).Trim();

                // A candidate containing "110" or "220" is stored as an empty part number instead.
                if (PartNumber.ToLower().Contains("110") || PartNumber.ToLower().Contains("220"))
                {
                    sup.PartNumber = string.Empty;
                }
                else
                {
                    sup.PartNumber = PartNumber;
                }

                if (sup.Type == SupplyType.MaintenanceKit)
                {
                    sup.Type = SupplyType.FuserKit;
                }
            }
        }

        public override void LoadCountersList()
        {
            new HPFutureSmartDefault(_printerDevice).LoadCountersList();
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }
    }
}
