using tormeTro360.Common.Sync.Domain.SaveTonerModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.SaveTonerModule.Models
{
	/// <summary>
	/// Concrete IManufacturerFilter that SaveTonerRulesApi registers as a converter, so a member's
	/// interface-typed Filter can be read from JSON.
	/// </summary>
	public class ManufacturerFilterModel : IManufacturerFilter
	{
		public string Manufacturer { get; set; }
		public bool ApplicableToAll { get; set; }
		public string Model { get; set; }
	}
}
