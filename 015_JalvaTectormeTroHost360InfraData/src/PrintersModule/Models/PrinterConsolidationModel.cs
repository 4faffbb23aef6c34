/*
 * Links one main printer ID to the IDs of the printers consolidated under it, as read by
 * PrintersApi.GetPrinterConsolidations.
 */
using tormeTro360.Common.Sync.Domain.PrintersModule.Models;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PrintersModule.Models
{
	public class PrinterConsolidationModel : IPrinterConsolidation
	{
		public int MainPrinterID { get; set; }
		public IEnumerable<int> ConsolidatedPrinterIDs { get; set; }
	}
}
