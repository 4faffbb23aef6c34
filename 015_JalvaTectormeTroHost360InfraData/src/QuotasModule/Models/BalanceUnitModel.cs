/*
 * Holds a balance as a total page count, mono and color page counts, and a decimal money value.
 */
using tormeTro360.Common.Sync.Domain.QuotasModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.QuotasModule.Models
{
	public class BalanceUnitModel : IBalanceUnit
	{
		public int TotalPages { get; set; }
		public int PagesMono { get; set; }
		public int PagesColor { get; set; }
		public decimal MoneyValue { get; set; }
	}
}
