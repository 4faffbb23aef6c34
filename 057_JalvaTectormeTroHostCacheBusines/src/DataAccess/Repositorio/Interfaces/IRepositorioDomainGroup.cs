/*
 * DomainGroup repository contract adding per-domain listing, bulk insertion of a list, and removal
 * of all records.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioDomainGroup : IRepositorio<DomainGroup>
    {
        List<DomainGroup> RetrieveAllByDomainId(int domainId);
        void InsertAll(List<DomainGroup> domainGroups);
        void RemoveAll();
    }
}
