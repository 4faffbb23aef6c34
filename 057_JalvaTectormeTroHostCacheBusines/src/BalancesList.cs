/*
 * One balance entry: a display value string, a corporative flag, mono and color page counts and a
 * decimal value, held as auto-properties that start at null, false and zero.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;


namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents BalancesList
    /// </summary>
    public class BalancesList
    {
        public string BalanceValue { get; set; }
        public bool IsCorporative { get; set; }
        public int PagesMono { get; set; }
        public int PagesColor { get; set; }
        public decimal Value { get; set; }
    }
}
