/*
 * Carries an enterprise key, a host debit id, the color, mono and total page counts and a money
 * value for a debit update.
 */
namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models.Commands
{
    public class AccountUpdateDebitCommand
    {
        #region - Properties - 

        public string EnterpriseKey { get; set; }

        public long QuotaDebitHostID { get; set; }

        public int TotalPages { get; set; }

        public int PagesColor { get; set; }

        public int PagesMono { get; set; }

        public decimal MoneyValue { get; set; }
        #endregion
    }
}
