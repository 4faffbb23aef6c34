/*
 * Debit against a shared quota: host debit id, user identity, account, printer, time of use, page
 * counts and money value. As in SharedQuotaGetBalanceCommand, UserID decides which user fields are
 * sent: a non-zero value sends UserID alone, and zero sends DomainName and LogonName instead.
 */
using System;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models.Commands
{
    public class SharedQuotasDebitCommand
    {
        #region - Properties -

        public string EnterpriseKey { get; set; }

        public int BehaviorType { get; set; }

        public int UnitType { get; set; }

        public long QuotaDebitHostID { get; set; }

        public int UserID { get; set; }

        public string DomainName { get; set; }

        public string LogonName { get; set; }

        /// <summary>
        /// Unlike in SharedQuotaGetBalanceCommand, AccountID here is a string and has no
        /// ShouldSerialize rule, and PrinterID is a string as well.
        /// </summary>
        public string AccountID { get; set; }
        public string PrinterID { get; set; }

        public DateTime UsedDateTime { get; set; }

        public int TotalPages { get; set; }

        public int PagesMono { get; set; }

        public int PagesColor { get; set; }

        public decimal MoneyValue { get; set; }

        #endregion

        #region - Methods -

        public bool ShouldSerializeDomainName()
        {
            return UserID == 0;
        }

        public bool ShouldSerializeLogonName()
        {
            return UserID == 0;
        }

        public bool ShouldSerializeUserID()
        {
            return UserID != 0;
        }

        #endregion
    }
}
