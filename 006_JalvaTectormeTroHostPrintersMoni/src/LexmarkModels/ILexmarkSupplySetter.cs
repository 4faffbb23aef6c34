using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    /// <summary>
    /// Lexmark models that complete their SNMP supplies with values read from the printer's web
    /// page.
    /// </summary>
    public interface ILexmarkSupplySetter
    {
        void SetSupplies(HtmlHelper parser, List<Supply> supplies);
    }
}
