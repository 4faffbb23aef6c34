/*
 * A printer group: its ID and name, whether it is the default group, a default device cost and
 * per-paper-size costs. All the costs are held by interface types.
 */
namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PrintersModule.Models
{
    using System.Collections.Generic;
    using tormeTro360.Common.Sync.Domain.PrintersModule.Models;

    public class PrinterGroupModel : IPrinterGroup
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public bool IsDefault { get; set; }
        public IMultifunctionalDeviceCost DefaultCost { get; set; }
        public IEnumerable<IPaperSizeCost> PaperSizeCosts { get; set; }
    }
}
