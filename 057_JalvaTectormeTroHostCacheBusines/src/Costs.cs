/*
 * Cost figures keyed by a printer device group ID and a paper size ID, with separate decimal costs
 * for mono, color, duplex mono and duplex color, each starting at zero.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;
using System;


namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents Cache.Costs
    /// </summary>
    public class Costs
    {
        public int PrinterDeviceGroupID { set; get; }
        public int PaperSizeID { set; get; }
        public Decimal CostMono { set; get; }
        public Decimal CostColor { set; get; }
        public Decimal CostDuplexMono { set; get; }
        public Decimal CostDuplexColor { set; get; }
    }
}
