/*
 * Links a manufacturer filter to a save toner rule. SaveTonerRulesApi pages these by UpdatedDate
 * and maps the Filter to ManufacturerFilterModel.
 */
using tormeTro360.Common.Sync.Domain.SaveTonerModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.SaveTonerModule.Models
{
	public class SaveTonerRuleManufacturerFilterMemberModel : ISaveTonerRuleManufacturerFilterMember
	{
		public IManufacturerFilter Filter { get; set; }
		public int ID { get; set; }
		public int SaveTonerRuleID { get; set; }
		public bool Removed { get; set; }
	}
}
