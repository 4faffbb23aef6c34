/*
 * Stores, loads and removes quotas and their balances through an Entity Framework context that an
 * ambient locator supplies on each access. Bulk insert and bulk update choose their path by
 * connection type. For SQL Server Compact they build DataTables or run one parameterized UPDATE
 * per row; for other connections they pass typed batches to EFBatchOperation. The retrieval
 * methods and the non-Compact bulk paths read the quota or balance kind from the first item only
 * and cast the whole set to that subtype, so a mixed set fails in the cast. Add and Update only
 * change tracked state, and saving is left to whoever owns the context.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Entity;
using System.Data.SqlServerCe;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule;
using System.Text;
using User360Database = JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common.Host360Context;
using ndd.EntityFramework.Extensions;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using System.ComponentModel;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
    public class QuotasRepository : IQuotasRepository
    {

        /// <summary>
        /// Holds no context itself; DBContext asks this locator on every use, so each call works in
        /// whatever ambient context scope is active when it runs.
        /// </summary>
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;
        /// <summary>
        /// Used only to read and write the LastQuotaID parameter.
        /// </summary>
        private readonly IParametersRepository _parametersRepository;
        private User360Database DBContext { get { return _ambientDbContextLocator.Get<User360Database>(); } }

        public QuotasRepository(IAmbientDbContextLocator ambientDbContextLocator, IParametersRepository parametersRepository)
        {
            _ambientDbContextLocator = ambientDbContextLocator;
            _parametersRepository = parametersRepository;
        }

        #region Add

        public void Add(Quota quota)
        {
            // Only attaches the quota to the tracked Quotas set; nothing is written until the
            // ambient context is saved.
            DBContext.Quotas.Add(quota);
        }
        
        public void AddBulk(IEnumerable<Quota> quotasToAdd)
        {
            // An empty sequence does nothing, which keeps First() below from throwing. The input
            // is enumerated several times (Any, First, Cast, Select), so a lazily built sequence
            // is re-evaluated on each pass.
            if (quotasToAdd.Any())
                if (DBContext.Database.Connection is SqlCeConnection)
                {
                    // The Compact path handles each quota and balance row by row, so it can mix
                    // kinds within one call.
                    AddBulkSqlCe(quotasToAdd);
                }
                else
                {
                    // The first quota alone decides the branch, and every item is then cast to
                    // PrinterQuota, so any other subtype in the set makes the cast throw.
                    QuotasType quotaType = quotasToAdd.First().GetQuotasType();
                    switch (quotaType)
                    {
                        case QuotasType.Printer:
                            // Quota rows go in as one batch before any balance row is inserted.
                            EFBatchOperation.For(DBContext, DBContext.Quotas).InsertAll(quotasToAdd.Cast<PrinterQuota>());
                            break;
                        default:
                            // The exception carries the numeric value of the unhandled enum
                            // member.
                            throw new InvalidEnumArgumentException("quotaType", (int)quotaType, typeof(QuotasType));
                    }

                    // The balance sequence holds one balance per quota, in input order. Again only
                    // the first balance's unit type picks the subtype that all of them are cast
                    // to.
                    IEnumerable<QuotaBalance> quotaBalances=quotasToAdd.Select(q => q.Balance);
                    QuotaBalanceUnitType quotaBalanceUnitType=quotaBalances.First().GetQuotaBalanceUnitType();
                    switch (quotaBalanceUnitType)
                    {
                        case QuotaBalanceUnitType.TotalPages:
                            EFBatchOperation.For(DBContext, DBContext.QuotaBalances).InsertAll(quotaBalances.Cast<TotalPagesQuotaBalance>());
                            break;
                        case QuotaBalanceUnitType.Color:
                            EFBatchOperation.For(DBContext, DBContext.QuotaBalances).InsertAll(quotaBalances.Cast<ColorQuotaBalance>());
                            break;
                        case QuotaBalanceUnitType.Currency:
                            EFBatchOperation.For(DBContext, DBContext.QuotaBalances).InsertAll(quotaBalances.Cast<CurrencyQuotaBalance>());
                            break;
                        default:
                            throw new InvalidEnumArgumentException("quotaBalanceUnitType", (int)quotaBalanceUnitType, typeof(QuotaBalanceUnitType));
                    }
                }
        }

        #endregion

        #region Delete

        public void DeleteBulk(IEnumerable<Quota> quotasToRemove)
        {
            if (quotasToRemove.Any())
            {
                StringBuilder query = new StringBuilder();
                // The statement is built as text. For IDs 4, 7 and 9 it becomes "DELETE FROM
                // Quotas WHERE QuotaID IN (4,7,9)".
                query.Append("DELETE FROM Quotas WHERE QuotaID IN (");
                foreach (Quota quota in quotasToRemove)
                {
                    query.Append(quota.QuotaID.ToString() + ",");
                }
                // Drops the comma left after the last ID. The Any() guard ensures there is at
                // least one ID, so there is always a trailing comma to remove.
                query.Remove(query.Length - 1, 1);
                query.Append(")");

                // Runs directly on the database without change tracking, so quota entities already
                // loaded in the context keep their current state.
                DBContext.Database.ExecuteSqlCommand(query.ToString());
            }
        }

        #endregion

        #region Retrieve

        public IEnumerable<Quota> RetrieveAll()
        {
            // On an empty table this returns the plain Quotas set, which enumerates to nothing,
            // rather than null.
            if (!DBContext.Quotas.Any())
            {
                return DBContext.Quotas;
            }
            else
            {

                // The first row read from the table decides the subtype. OfType then filters out
                // rows of any other subtype.
                QuotasType quotaType = DBContext.Quotas.First().GetQuotasType();
                switch (quotaType)
                {
                    case QuotasType.Printer:
                        // Returns a deferred query that eager-loads Balance and Printer. It runs
                        // only when the caller enumerates it, against the context obtained here.
                        return DBContext.Quotas.OfType<PrinterQuota>().Include(q => q.Balance).Include(q => q.Printer);
                    default:
                        throw new InvalidEnumArgumentException("quotaType", (int)quotaType, typeof(QuotasType));
                }
            }
        }

        public Quota Retrieve(int quotaID)
        {
            // Returns null both for an empty table and, through FirstOrDefault, for an ID that
            // isn't found. A call makes up to three queries: Any, First and the filtered lookup.
            if (!DBContext.Quotas.Any())
            {
                return null;
            }
            else
            {
                QuotasType quotaType = DBContext.Quotas.First().GetQuotasType();
                switch (quotaType)
                {
                    case QuotasType.Printer:
                        return DBContext.Quotas.OfType<PrinterQuota>().Include(q => q.Balance).Include(q => q.Printer).Where(quota => quota.QuotaID == quotaID).FirstOrDefault();
                    default:
                        throw new InvalidEnumArgumentException("quotaType", (int)quotaType, typeof(QuotasType));
                }
            }
        }

        public PrinterQuota RetrieveByPrinterID(int printerID)
        {
            if (!DBContext.Quotas.Any())
            {
                return null;
            }
            else
            {
                QuotasType quotaType = DBContext.Quotas.First().GetQuotasType();
                switch (quotaType)
                {
                    case QuotasType.Printer:
                        // If several quotas share a printer, the query has no ordering, so which
                        // one comes back is not fixed.
                        return DBContext.Quotas.OfType<PrinterQuota>().Include(q => q.Balance).Include(q => q.Printer).Where(quota => quota.PrinterID == printerID).FirstOrDefault();
                    default:
                        throw new InvalidEnumArgumentException("quotaType", (int)quotaType, typeof(QuotasType));
                }
            }
        }

        #endregion

        #region Update

        public void Update(Quota quota)
        {
            // Setting the state to Modified attaches an untracked entity and marks all of its
            // mapped properties for writing at the next save.
            DBContext.Entry(quota).State = System.Data.Entity.EntityState.Modified;
        }

        public void UpdateBulk(IEnumerable<Quota> quotasToUpdate)
        {
            // There is no empty check. An empty sequence on the non-Compact path reaches First()
            // and throws, while the Compact path just loops zero times.
            if (DBContext.Database.Connection is SqlCeConnection)
            {
                UpdateBulkSqlCe(quotasToUpdate);
            }
            else
            {
                //Update Balance
                IEnumerable<QuotaBalance> quotaBalances = quotasToUpdate.Select(q => q.Balance);
                // Balances are updated first, then quotas. Each branch writes only the value
                // columns of its own kind, so this path never rewrites the QuotaBalanceUnitType
                // column. The Compact path does rewrite it.
                QuotaBalanceUnitType quotaBalanceUnitType = quotaBalances.First().GetQuotaBalanceUnitType();
                switch (quotaBalanceUnitType)
                {
                    case QuotaBalanceUnitType.TotalPages:
                        EFBatchOperation.For(DBContext, DBContext.QuotaBalances).UpdateAll(quotaBalances.Cast<TotalPagesQuotaBalance>(),
                            spec => spec.ColumnsToUpdate(balance => balance.TotalPages));
                        break;
                    case QuotaBalanceUnitType.Color:
                        EFBatchOperation.For(DBContext, DBContext.QuotaBalances).UpdateAll(quotaBalances.Cast<ColorQuotaBalance>(),
                            spec => spec.ColumnsToUpdate(balance => balance.ColorPages, balance => balance.MonoPages));
                        break;
                    case QuotaBalanceUnitType.Currency:
                        EFBatchOperation.For(DBContext, DBContext.QuotaBalances).UpdateAll(quotaBalances.Cast<CurrencyQuotaBalance>(),
                            spec => spec.ColumnsToUpdate(balance => balance.CurrencyBalance));
                        break;
                    default:
                        throw new InvalidEnumArgumentException("quotaBalanceUnitType", (int)quotaBalanceUnitType, typeof(QuotaBalanceUnitType));
                }

                //Update Quota
                QuotasType quotaType = quotasToUpdate.First().GetQuotasType();
                switch (quotaType)
                {
                    case QuotasType.Printer:
                        // Only Unlimited and PrinterID are written. Other quota columns keep their
                        // stored values.
                        EFBatchOperation.For(DBContext, DBContext.Quotas).UpdateAll(quotasToUpdate.Cast<PrinterQuota>(),
                        spec => spec.ColumnsToUpdate(quota => quota.Unlimited, quota => quota.PrinterID));
                        break;
                    default:
                        throw new InvalidEnumArgumentException("quotaType", (int)quotaType, typeof(QuotasType));
                }
            }
        }

        /// <summary>
        /// Issues one UPDATE per balance and then one per quota, each as a separate command.
        /// Balances are matched on QuotaID, so every balance row with that QuotaID receives the
        /// same values.
        /// </summary>
        private void UpdateBulkSqlCe(IEnumerable<Quota> quotasToUpdate)
        {
            foreach (QuotaBalance quotaBalance in quotasToUpdate.Select(q => q.Balance))
            {
                StringBuilder query = new StringBuilder();
                query.Append("UPDATE QuotaBalances SET ");
                query.Append("ColorPages=@colorPages, ");
                query.Append("MonoPages=@monoPages, ");
                query.Append("CurrencyBalance=@currencyBalance, ");
                query.Append("TotalPagesBalance=@totalPagesBalance, ");
                query.Append("QuotaBalanceUnitType=@quotaBalanceUnitType ");
                query.Append("WHERE QuotaID=@quotaID");

                SqlCeParameter pQuotaID = new SqlCeParameter("@quotaID", System.Data.SqlDbType.Int);
                SqlCeParameter pColorPages = new SqlCeParameter("@colorPages", System.Data.SqlDbType.Int);
                SqlCeParameter pMonoPages = new SqlCeParameter("@monoPages", System.Data.SqlDbType.Int);
                SqlCeParameter pCurrencyBalance = new SqlCeParameter("@currencyBalance", System.Data.SqlDbType.Decimal);
                SqlCeParameter pTotalPagesBalance = new SqlCeParameter("@totalPagesBalance", System.Data.SqlDbType.Int);
                SqlCeParameter pQuotaBalanceUnitType = new SqlCeParameter("@quotaBalanceUnitType", System.Data.SqlDbType.NVarChar);

                pQuotaID.Value = quotaBalance.QuotaID;
                // Every value column is written. The columns the kind doesn't use are set to
                // DBNull, which clears values left from an earlier kind; for example, a balance
                // switched to Currency loses its ColorPages and MonoPages.
                switch (quotaBalance.GetQuotaBalanceUnitType())
                {
                    case QuotaBalanceUnitType.TotalPages:
                        pColorPages.Value = System.DBNull.Value;
                        pMonoPages.Value = System.DBNull.Value;
                        pCurrencyBalance.Value = System.DBNull.Value;
                        pTotalPagesBalance.Value = ((TotalPagesQuotaBalance)quotaBalance).TotalPages;
                        // The unit type is stored as the enum member name, for example
                        // "TotalPages".
                        pQuotaBalanceUnitType.Value = QuotaBalanceUnitType.TotalPages.ToString();
                        break;
                    case QuotaBalanceUnitType.Color:
                        pColorPages.Value = ((ColorQuotaBalance)quotaBalance).ColorPages;
                        pMonoPages.Value = ((ColorQuotaBalance)quotaBalance).MonoPages;
                        pCurrencyBalance.Value = System.DBNull.Value;
                        pTotalPagesBalance.Value = System.DBNull.Value;
                        pQuotaBalanceUnitType.Value = QuotaBalanceUnitType.Color.ToString();
                        break;
                    case QuotaBalanceUnitType.Currency:
                        pColorPages.Value = System.DBNull.Value;
                        pMonoPages.Value = System.DBNull.Value;
                        pCurrencyBalance.Value = ((CurrencyQuotaBalance)quotaBalance).CurrencyBalance;
                        pTotalPagesBalance.Value = System.DBNull.Value;
                        pQuotaBalanceUnitType.Value = QuotaBalanceUnitType.Currency.ToString();
                        break;
                    default:
                        throw new InvalidEnumArgumentException("quotaBalanceUnitType", (int)quotaBalance.GetQuotaBalanceUnitType(), typeof(QuotaBalanceUnitType));
                }

                // The parameters are SqlCeParameter objects bound by name, so the array order need
                // not follow the SQL text; the quota update below passes them in yet another
                // order.
                DBContext.Database.ExecuteSqlCommand(query.ToString(), new object[] { pColorPages, pMonoPages, pCurrencyBalance, pTotalPagesBalance, pQuotaBalanceUnitType, pQuotaID });
            }
            foreach (Quota quota in quotasToUpdate)
            {
                StringBuilder query = new StringBuilder();
                query.Append("UPDATE Quotas SET ");
                query.Append("Unlimited=@unlimited, ");
                query.Append("PrinterID=@printerID ");
                query.Append("WHERE QuotaID=@quotaID");

                SqlCeParameter pQuotaID = new SqlCeParameter("@quotaID", System.Data.SqlDbType.Int);
                SqlCeParameter pUnlimited = new SqlCeParameter("@unlimited", System.Data.SqlDbType.Bit);
                SqlCeParameter pPrinterID = new SqlCeParameter("@printerID", System.Data.SqlDbType.Int);

                pQuotaID.Value = quota.QuotaID;
                pUnlimited.Value = quota.Unlimited;
                switch (quota.GetQuotasType())
                {
                    case QuotasType.Printer:
                        // PrinterID is the only subtype-specific value, so an unknown quota type
                        // throws before its statement runs. Rows already updated in earlier
                        // iterations stay updated.
                        pPrinterID.Value = ((PrinterQuota)quota).PrinterID;
                        break;
                    default:
                        throw new InvalidEnumArgumentException("quotaType", (int)quota.GetQuotasType(), typeof(QuotasType));
                }

                DBContext.Database.ExecuteSqlCommand(query.ToString(), new object[] { pPrinterID, pQuotaID, pUnlimited });
            }
        }

        #endregion

        #region LastID

        public int GetLastQuotaID()
        {
            // The last issued quota number is kept in the parameters store under LastQuotaID, not
            // worked out from the Quotas table.
            return IDController.GetLastID<int>(_parametersRepository, ParameterType.LastQuotaID);
        }

        #endregion

        #region Initialization

        public void DeleteAll()
        {
            // Removes every quota row with raw SQL and bypasses tracking. The stored LastQuotaID
            // is not reset here; SetLastQuotaID writes that value separately.
            DBContext.Database.ExecuteSqlCommand("DELETE FROM Quotas");
        }

        public void SetLastQuotaID(int lastQuotaIdValue)
        {
            // Overwrites the LastQuotaID parameter that GetLastQuotaID reads back.
            IDController.SetLastID<int>(_parametersRepository, ParameterType.LastQuotaID, lastQuotaIdValue);
        }

        #endregion
        
        #region SQLCE AddBulk

        /// <summary>
        /// Builds two in-memory tables, one row each per quota, and inserts them with
        /// SqlCeBulkUtilities only after the loop. An unknown kind throws inside the loop, so in
        /// that case nothing from the batch is inserted.
        /// </summary>
        private void AddBulkSqlCe(IEnumerable<Quota> quotasToAdd)
        {
            //QuotaBalances
            DataTable quotaBalancesDataTable = new DataTable();
            // The column names match those written by the parameterized UPDATE in UpdateBulkSqlCe.
            quotaBalancesDataTable.Columns.Add(new DataColumn("QuotaID", typeof(int)));
            quotaBalancesDataTable.Columns.Add(new DataColumn("ColorPages", typeof(int)));
            quotaBalancesDataTable.Columns.Add(new DataColumn("MonoPages", typeof(int)));
            quotaBalancesDataTable.Columns.Add(new DataColumn("CurrencyBalance", typeof(decimal)));
            quotaBalancesDataTable.Columns.Add(new DataColumn("TotalPagesBalance", typeof(int)));
            quotaBalancesDataTable.Columns.Add(new DataColumn("QuotaBalanceUnitType", typeof(string)));

            //Quotas
            DataTable quotasDataTable = new DataTable();
            quotasDataTable.Columns.Add(new DataColumn("QuotaID", typeof(int)));
            quotasDataTable.Columns.Add(new DataColumn("PrinterID", typeof(int)));
            quotasDataTable.Columns.Add(new DataColumn("Unlimited", typeof(bool)));
            // The quota type is stored as the enum member name, for example "Printer".
            quotasDataTable.Columns.Add(new DataColumn("QuotaType", typeof(string)));

            foreach (Quota quota in quotasToAdd)
            {
                //QuotaBalances
                DataRow rowBalance = quotaBalancesDataTable.NewRow();
                // The key comes from the balance's own QuotaID, not from quota.QuotaID.
                rowBalance["QuotaID"] = quota.Balance.QuotaID;
                rowBalance["QuotaBalanceUnitType"] = quota.Balance.GetQuotaBalanceUnitType().ToString();

                // As in the update path, the columns that don't belong to the unit type are set to
                // DBNull, so each balance row carries values only for its own kind.
                switch (quota.Balance.GetQuotaBalanceUnitType())
                {
                    case QuotaBalanceUnitType.TotalPages:
                        rowBalance["TotalPagesBalance"] = ((TotalPagesQuotaBalance)quota.Balance).TotalPages;
                        rowBalance["ColorPages"] = System.DBNull.Value;
                        rowBalance["MonoPages"] = System.DBNull.Value;
                        rowBalance["CurrencyBalance"] = System.DBNull.Value;
                        break;
                    case QuotaBalanceUnitType.Color:
                        rowBalance["ColorPages"] = ((ColorQuotaBalance)quota.Balance).ColorPages;
                        rowBalance["MonoPages"] = ((ColorQuotaBalance)quota.Balance).MonoPages;
                        rowBalance["CurrencyBalance"] = System.DBNull.Value;
                        rowBalance["TotalPagesBalance"] = System.DBNull.Value;
                        break;
                    case QuotaBalanceUnitType.Currency:
                        rowBalance["CurrencyBalance"] = ((CurrencyQuotaBalance)quota.Balance).CurrencyBalance;
                        rowBalance["ColorPages"] = System.DBNull.Value;
                        rowBalance["MonoPages"] = System.DBNull.Value;
                        rowBalance["TotalPagesBalance"] = System.DBNull.Value;
                        break;
                    default:
                        throw new InvalidEnumArgumentException("quotaBalanceUnitType", (int)quota.Balance.GetQuotaBalanceUnitType(), typeof(QuotaBalanceUnitType));

                }
                quotaBalancesDataTable.Rows.Add(rowBalance);

                //Quotas
                DataRow rowQuota = quotasDataTable.NewRow();
                rowQuota["QuotaID"] = quota.QuotaID;
                rowQuota["Unlimited"] = quota.Unlimited;
                rowQuota["QuotaType"] = quota.GetQuotasType().ToString();

                switch (quota.GetQuotasType())
                {
                    case QuotasType.Printer:
                        rowQuota["PrinterID"] = ((PrinterQuota)quota).PrinterID;
                        break;
                    default:
                        throw new InvalidEnumArgumentException("quotaType", (int)quota.GetQuotasType(), typeof(QuotasType));
                }
                quotasDataTable.Rows.Add(rowQuota);
            }
            // Quotas are inserted before QuotaBalances. Both calls receive only the connection
            // string, not the context's open connection.
            SqlCeBulkUtilities.AddBulk(DBContext.Database.Connection.ConnectionString, quotasDataTable, "Quotas");
            SqlCeBulkUtilities.AddBulk(DBContext.Database.Connection.ConnectionString, quotaBalancesDataTable, "QuotaBalances");
        }

        #endregion

    }
}
