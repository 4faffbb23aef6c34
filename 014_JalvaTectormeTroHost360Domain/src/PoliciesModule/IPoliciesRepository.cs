/*
 * Local policy store. Queries select policies that apply to everyone; to a user, user group,
 * printer or printer cost group by its primary key DC; or to a user on a printer. Writes cover
 * single add, update and delete, deleting a list of policies or of policy filters, and a full
 * clear.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule
{
    public interface IPoliciesRepository
    {
        List<Policy> RetrieveAll();
        IEnumerable<Policy> RetrieveApplicableToEveryone();
        IEnumerable<Policy> RetrieveByUserPrimaryKeyDC(int primaryKeyDC);
        IEnumerable<Policy> RetrieveByUserGroupPrimaryKeyDC(int primaryKeyDC);
        IEnumerable<Policy> RetrieveByPrinterPrimaryKeyDC(int primaryKeyDC);
        IEnumerable<Policy> RetrieveByPrinterCostGroupPrimaryKeyDC(int primaryKeyDC);
        IEnumerable<Policy> RetrieveByUserOnPrinterPrimaryKeyDC(int userPrimaryKeyDC, int printerPrimarykeyDC);
        Policy RetrieveByPrimaryKeyDC(int primaryKeyDC);

        void Add(Policy policyToAdd);
        void Update(Policy policyToUpdate);
        void Delete(Policy policyToDelete);
        void DeleteRange(List<Policy> policiesToDelete);
        void DeletePolicyFilters(List<PolicyFilter> policyFiltersToDelete);
        void DeleteAll();
    }
}
