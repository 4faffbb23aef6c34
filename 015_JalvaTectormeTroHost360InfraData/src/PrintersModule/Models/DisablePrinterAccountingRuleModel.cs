/*
 * Holds one rule read by DisablePrinterAccountingRulesApi from the printer-billing-rules endpoint,
 * pairing a rule type with a text pattern.
 */
using tormeTro360.Common.Sync.Domain.PrintersModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PrintersModule.Models
{
	public class DisablePrinterAccountingRuleModel : IDisablePrinterAccountingRule
	{
		public int ID { get; set; }
		public DisablePrinterAccountingRuleTypes Type { get; set; }
		public string Pattern { get; set; }
	}
}
