using tormeTro360.Common.Sync.Domain.SaveTonerModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.SaveTonerModule.Models
{
	/// <summary>
	/// A save toner rule as returned by SaveTonerRulesApi.GetRules, which fetches all rules in one
	/// unpaged request with no sync timestamp.
	/// </summary>
	public class SaveTonerRuleModel : ISaveTonerRule
	{
		public int ID { get; set; }
		public string Name { get; set; }
		public bool UseSavingPercentage { get; set; }
		public int SavingPercentage { get; set; }
		public SaveTonerRuleMemberTypes MemberType { get; set; }
	}
}
