/*
 * Pairs a paper size ID with its print cost, which is held through the IPrintCost interface.
 */
namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PrintersModule.Models
{
    using tormeTro360.Common.Sync.Domain.PrintersModule.Models;

    public class PaperSizeCostModel : IPaperSizeCost
    {
        public int ID { get; set; }
        public IPrintCost Cost { get; set; }
    }
}
