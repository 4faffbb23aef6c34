/*
 * Local store of printer shared names: list all, bulk add, look up one by shared name, or clear
 * all.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.PrintersModule
{
    public interface IPrinterSharedNamesRepository
    {
        IEnumerable<PrinterSharedName> RetrieveAll();
        void AddBulk(IEnumerable<PrinterSharedName> printerSharedNamesToAdd);
        PrinterSharedName RetrieveBySharedName(string sharedName);
        void DeleteAll();
    }
}
