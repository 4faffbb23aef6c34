namespace JalvaTec.tormeTro.Host.Tools.QuotaRefresh.QuotasHelper
{
    /// <summary>
    /// A user's balances as the quotas web service answers them; a side the user has no quota on
    /// is left out (null).
    /// </summary>
    public class BalanceList
    {
        public Balance CorporativeBalance { get; set; }
        public Balance PersonalBalance { get; set; }
    }
}
