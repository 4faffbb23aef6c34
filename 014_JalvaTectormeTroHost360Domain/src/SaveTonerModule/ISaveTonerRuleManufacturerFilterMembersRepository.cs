/*
 * Storage contract for manufacturer-filter members of toner-saving rules: list-based bulk add,
 * update and delete, reads of all members or of members by int primary keys, and single lookups by
 * manufacturer.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule
{
    public interface ISaveTonerRuleManufacturerFilterMembersRepository
    {
        void AddBulk(List<SaveTonerRuleManufacturerFilterMember> saveTonerRuleMembersToAdd);
        void DeleteBulk(List<SaveTonerRuleManufacturerFilterMember> saveTonerRuleMembersToDelete);
        void UpdateBulk(List<SaveTonerRuleManufacturerFilterMember> saveTonerRuleMembersToUpdate);
        List<SaveTonerRuleManufacturerFilterMember> RetrieveManyByPrimaryKeyDC(List<int> primaryKeyDCsToRetrieve);
        List<SaveTonerRuleManufacturerFilterMember> RetrieveAll();
        SaveTonerRuleManufacturerFilterMember RetrieveByManufacturer(string manufacturer);
        /// <summary>
        /// Narrower match than RetrieveByManufacturer, since the model name must match as well as
        /// the manufacturer.
        /// </summary>
        SaveTonerRuleManufacturerFilterMember RetrieveByManufacturerAndModel(string manufacturer, string modelName);
    }
}
