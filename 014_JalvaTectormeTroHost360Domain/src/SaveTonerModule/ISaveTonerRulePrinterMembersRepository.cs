/*
 * Storage contract for printer members of toner-saving rules: list-based bulk add and delete with
 * no update, reads of all members or by int primary keys, and one member by printer ID.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule
{
    public interface ISaveTonerRulePrinterMembersRepository
    {
        void AddBulk(List<SaveTonerRulePrinterMember> saveTonerRuleMembersToAdd);
        void DeleteBulk(List<SaveTonerRulePrinterMember> saveTonerRuleMembersToDelete);
        List<SaveTonerRulePrinterMember> RetrieveAll();
        List<SaveTonerRulePrinterMember> RetrieveManyByPrimaryKeyDC(List<int> primaryKeyDCsToRetrieve);
        SaveTonerRulePrinterMember RetrieveByPrinterId(int printerID);
    }
}
