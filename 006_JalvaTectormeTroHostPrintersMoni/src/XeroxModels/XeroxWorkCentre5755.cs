/*
 * Keeps the base supply list for a WorkCentre model but sets MaxCapacity to -2 on the first supply
 * whose description contains "toner" in any case. Later toner entries keep their capacity because
 * the loop stops at that first match.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    class XeroxWorkCentre5755 : XeroxStatistics
    {
        public XeroxWorkCentre5755(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                if (s.Description.ToLower().IndexOf("toner") > -1)
                {
                    s.MaxCapacity = -2; //-2 = sem suporte na impressora
                    break;
                }
            }
        }
    }

}
