using JalvaTec.tormeTro.Host.Business;
using System.Collections.Generic;

namespace tormeTro.Host.Application.Recovery.Interfaces
{
    /// <summary>
    /// Printer devices section of the backup.
    /// </summary>
    public interface IPrinterDeviceRecoveryService : IRecoveryActions<List<PrinterDevice>>
    {
    }
}
