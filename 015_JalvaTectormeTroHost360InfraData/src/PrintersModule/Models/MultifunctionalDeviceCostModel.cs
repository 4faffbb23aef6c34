/*
 * Carries six decimal cost values for a multifunction device. PrinterGroupsApi registers this
 * class through a ConcreteTypeConverter, so interface-typed cost data in printer group JSON is
 * read into it.
 */
using tormeTro360.Common.Sync.Domain.PrintersModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PrintersModule.Models
{
	public class MultifunctionalDeviceCostModel : IMultifunctionalDeviceCost
	{
		public decimal Scan { get; set; }
		public decimal SentFax { get; set; }
		public decimal SimplexMono { get; set; }
		public decimal SimplexColor { get; set; }
		public decimal DuplexMono { get; set; }
		public decimal DuplexColor { get; set; }
	}
}
