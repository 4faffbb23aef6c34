/*
 * Local store of merged users. It supports bulk add, full read and wipe, finding the main user
 * from a bound user's ID or PrimaryKeyDC, and finding all entries for a main user's PrimaryKeyDC.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule.MergedUsersModule
{
    public interface IMergedUsersRepository
    {
        void AddBulk(IEnumerable<MergedUser> mergedUsersToAdd);
        void DeleteAll();
        MergedUser RetrieveMainUserByBound(int boundUserId);
        MergedUser RetrieveMainUserByBoundUserPrimaryKeyDC(int boundUserPrimaryKeyDC);
        IEnumerable<MergedUser> RetrieveManyByMainUserPrimaryKeyDC(int mainUserPrimaryKeyDC);
        IEnumerable<MergedUser> RetrieveAll();
    }
}
