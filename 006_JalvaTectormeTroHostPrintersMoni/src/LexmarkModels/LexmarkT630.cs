using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    /// <summary>
    /// Lexmark T630
    /// </summary>
    public class LexmarkT630 : LexmarkStatistics, ILexmarkSupplySetter
    {

        public LexmarkT630(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            var ret = OnSuppliesReceived(_printerDevice.SuppliesList);
            _printerDevice.SuppliesList = ret;
        }

        public List<Supply> OnSuppliesReceived(List<Supply> supplies)
        {
            HtmlHelper _htmlParser = new HtmlHelper();
            UriBuilder _uriSupplyReport = new UriBuilder();

            _uriSupplyReport.Host = _printerDevice.IpAddressResolved;
            _uriSupplyReport.Scheme = "http";
            _uriSupplyReport.Path = "printer/supplies";

            HtmlHelper.SetAllowUnsafeHeaderParsing(true);

            if (_htmlParser.Download(_uriSupplyReport.Uri, true))
            {
                SetSupplies(_htmlParser, supplies);
            }

            // Returns the list passed in, changed in place when the download and the label lookup
            // succeed and untouched otherwise.
            return supplies;
        }


        public void SetSupplies(HtmlHelper parser, List<Supply> supplies)
        {
            Supply target;
            //Total Restante
            target = LexmarkWebWrapper.GetTarget(supplies, "main");
            // Nothing changes when no supply is picked as "main" or the "Vida restante" label is
            // not found on the page.
            if (target != null && parser.GetValueAtRigthOf("Vida restante"))
            {
                target.StatusRemain = parser.ValueBuffer;
                // Level is the remaining percentage applied to capacity. For example, MaxCapacity
                // 20000 and StatusRemain 35 give 7000.
                target.Level = (target.MaxCapacity * target.StatusRemain) / 100;
            }
        }
    }
}
