/*
 * Local store for print applications: retrieval of all, bulk add, update and delete, and a full
 * clear. There is no lookup by key.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.JobsModule
{
    public interface IPrintApplicationsRepository
    {
        IEnumerable<PrintApplication> RetrieveAll();
        void AddBulk(List<PrintApplication> printApplicationsToAdd);
        void UpdateBulk(List<PrintApplication> printApplicationsToUpdate);
        void DeleteBulk(List<PrintApplication> printApplicationsToDelete);
        void DeleteAll();
    }
}
