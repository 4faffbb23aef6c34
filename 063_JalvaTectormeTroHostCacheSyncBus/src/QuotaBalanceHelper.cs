using System.Collections.Generic;
using System.Globalization;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business
{
    /// <summary>
    /// Saves the balances the quota server sends, as the rows of SyncBalancesValues (one per user
    /// and corporative/personal side).
    /// </summary>
    public static class QuotaBalanceHelper
    {
        /// <summary>
        /// Upserts each balance by user and side: a known row takes the new values, a new one is
        /// inserted. Rows of users not in the list are left as they are.
        /// </summary>
        public static void SalveQuotasBalance(List<SyncBalancesValues> balancesValues)
        {
            var repositorio = new RepositorioAdoSyncBalancesValues();
            foreach (var balance in balancesValues)
            {
                var stored = repositorio.RetrieveByUser(balance.UserID, balance.IsCorporative);
                if (stored == null)
                {
                    repositorio.Insert(balance);
                }
                else
                {
                    balance.SyncBalancesValuesID = stored.SyncBalancesValuesID;
                    repositorio.Update(balance);
                }
            }
        }

        /// <summary>
        /// Saves a full balance list (GetBalances): users the cache does not hold yet are added
        /// from the list, then every balance is upserted. A money balance (quota type 3) arrives
        /// as text in BalanceValue and is read with the invariant culture.
        /// </summary>
        public static void SalveQuotasBalances(Balances balances)
        {
            var syncBalances = new List<SyncBalancesValues>();
            foreach (var balancesValues in balances.BalancesValues)
            {
                foreach (var balance in balancesValues.BalancesList)
                {
                    syncBalances.Add(new SyncBalancesValues
                    {
                        UserID = balancesValues.UserID,
                        IsCorporative = balance.IsCorporative,
                        PagesMono = balance.PagesMono,
                        PagesColor = balance.PagesColor,
                        Value = string.IsNullOrEmpty(balance.BalanceValue)
                            ? balance.Value
                            : decimal.Parse(balance.BalanceValue, CultureInfo.InvariantCulture)
                    });
                }
            }

            var repositorioUser = new RepositorioAdoUser();
            repositorioUser.InsertAllbalanceUsers(balances.BalancesValues, repositorioUser.RetrieveAll());

            SalveQuotasBalance(syncBalances);
        }
    }
}
