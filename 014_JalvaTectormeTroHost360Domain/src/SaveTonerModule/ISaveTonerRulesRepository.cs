/*
 * Storage contract for toner-saving rules: read all, add, update or delete one, delete a list, or
 * delete all.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule
{
    public interface ISaveTonerRulesRepository
    {
        List<SaveTonerRule> RetrieveAll();
        void Add(SaveTonerRule saveTonerRuleToAdd);
        void Update(SaveTonerRule saveTonerRuleToUpdate);
        void Delete(SaveTonerRule saveTonerRuleToDelete);
        void DeleteRange(List<SaveTonerRule> saveTonerRulesToDelete);
        void DeleteAll();
    }
}
