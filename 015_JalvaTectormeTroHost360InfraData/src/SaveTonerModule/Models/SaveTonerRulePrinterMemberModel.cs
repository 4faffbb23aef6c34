/*
 * Links a printer ID to a save toner rule. SaveTonerRulesApi pages these by UpdatedDate and keeps
 * the Removed flag as the server sends it.
 */
using tormeTro360.Common.Sync.Domain.SaveTonerModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.SaveTonerModule.Models
{
	public class SaveTonerRulePrinterMemberModel : ISaveTonerRulePrinterMember
	{
		public int PrinterID { get; set; }
		public int ID { get; set; }
		public int SaveTonerRuleID { get; set; }
		public bool Removed { get; set; }
	}
}
