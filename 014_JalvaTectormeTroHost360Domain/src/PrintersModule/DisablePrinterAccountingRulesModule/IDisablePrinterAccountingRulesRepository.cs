/*
 * Storage contract for disable-accounting rules with list-based bulk add, update and delete, a
 * read of every rule, and a DeleteAll that empties the store.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.PrintersModule.DisablePrinterAccountingRulesModule
{
    public interface IDisablePrinterAccountingRulesRepository
    {
        void AddBulk(List<DisablePrinterAccountingRule> disablePrinterAccountingRulesToAdd);
        void UpdateBulk(List<DisablePrinterAccountingRule> disablePrinterAccountingRulesToUpdate);
        void DeleteBulk(List<DisablePrinterAccountingRule> disablePrinterAccountingRulesToDelete);
        IEnumerable<DisablePrinterAccountingRule> RetrieveAll();
        void DeleteAll();
    }
}
