/*
 * Storage contract for printer cost groups: reads of all groups, one or many by int primary key,
 * and a default group; bulk add and update over IEnumerable; bulk delete over a List; and
 * DeleteAll.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule
{
    public interface IPrinterCostGroupsRepository
    {
        IEnumerable<PrinterCostGroup> RetrieveManyByPrimaryKeyDC(IEnumerable<int> primaryKeyDCsToRetrieve);
        IEnumerable<PrinterCostGroup> RetrieveAll();
        void AddBulk(IEnumerable<PrinterCostGroup> printerCostGroupsToAdd);
        void UpdateBulk(IEnumerable<PrinterCostGroup> printerCostGroupsToUpdate);
        void DeleteBulk(List<PrinterCostGroup> printerCostGroupsToDelete);
        PrinterCostGroup RetrieveDefault();
        PrinterCostGroup RetrieveByPrimaryKeyDC(int primaryKeyDCToRetrieve);
        void DeleteAll();
    }
}
