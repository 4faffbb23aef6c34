/*
 * Holds four decimal print costs, split by one-sided or two-sided printing and by mono or color
 * output.
 */
using tormeTro360.Common.Sync.Domain.PrintersModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PrintersModule.Models
{
	public class PrintCostModel : IPrintCost
	{
		public decimal SimplexMono { get; set; }
		public decimal SimplexColor { get; set; }
		public decimal DuplexMono { get; set; }
		public decimal DuplexColor { get; set; }
	}
}
