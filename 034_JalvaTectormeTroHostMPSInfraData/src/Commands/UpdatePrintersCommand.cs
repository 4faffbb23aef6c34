/*
 * A printer update request that wraps a list of PrinterCommand entries.
 */
using System.Collections.Generic;
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands
{
    public class UpdatePrintersCommand
    {
        public List<PrinterCommand> Printers { get; set; }

        /// <summary>
        /// Starting with an empty list lets callers add printers straight away and sends an empty
        /// list, not null, when none are added.
        /// </summary>
        public UpdatePrintersCommand()
        {
            Printers = new List<PrinterCommand>();
        }
    }
}
