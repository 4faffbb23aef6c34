/*
 * Holds one printer record as fetched by PrintersApi.GetPrinters. That method pages through
 * printers updated after the last sync time, so each instance is a changed printer.
 */
using tormeTro360.Common.Sync.Domain.PrintersModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PrintersModule.Models
{
	public class PrinterModel : IPrinter
	{
		public int ID { get; set; }
		public int CostGroupID { get; set; }
		public string AddressName { get; set; }
		public string AddressPort { get; set; }
		public string MacAddress { get; set; }
		public string SerialNumber { get; set; }
		public string Name { get; set; }
		public string Manufacturer { get; set; }
		public string Model { get; set; }
		public ForceColorType ForceColorConfiguration { get; set; }
		public bool Consolidated { get; set; }
		public bool AccountingEnabled { get; set; }
		/// <summary>
		/// GetPrinters filters only on UpdatedDate, so records with this flag set come back among
		/// the changed items.
		/// </summary>
		public bool Removed { get; set; }
	}
}
