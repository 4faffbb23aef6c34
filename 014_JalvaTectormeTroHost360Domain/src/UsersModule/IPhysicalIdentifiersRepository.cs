/*
 * Local store of physical identifiers, found by code or by the owning user's PrimaryKeyDC. Bulk
 * add accepts any sequence, while bulk delete needs a List. Single add, single delete, delete by
 * user and full wipe are also available.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule
{
    public interface IPhysicalIdentifiersRepository
    {
        void AddBulk(IEnumerable<PhysicalIdentifier> physicalIdentifiers);
        void DeleteBulk(List<PhysicalIdentifier> physicalIdentifiers);
        PhysicalIdentifier RetrieveByCode(string physicalIdentifierCode);
        PhysicalIdentifier RetrieveByUserPrimaryKeyDC(int userPrimaryKeyDC);
        IEnumerable<PhysicalIdentifier> RetrieveAll();
        void DeleteByUserPrimaryKeyDC(int userPrimaryKeyDC);
        void Delete(PhysicalIdentifier physicalIdentifier);
        void Add(PhysicalIdentifier physicalIdentifier);
        void DeleteAll();
    }
}
