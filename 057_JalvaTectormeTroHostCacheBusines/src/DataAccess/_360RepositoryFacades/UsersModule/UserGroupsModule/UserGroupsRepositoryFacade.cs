/*
 * Serves legacy IRepositorioDomainGroup calls from the Host 360 unit of work by listing the groups
 * of one domain or deleting all groups. The unit-of-work factory is resolved from the IoC
 * container at construction, and a new unit of work is created for each call. Results are mapped
 * by UserGroupsExtensions.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserGroupsModule;

public class UserGroupsRepositoryFacade : IRepositorioDomainGroup
{
    private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

    public UserGroupsRepositoryFacade()
    {
        _host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
    }

    public List<DomainGroup> RetrieveAllByDomainId(int domainId)
    {
        var host360UnitOfWork = _host360UnitOfWorkFactory.Create();

        // domainId is the domain's PrimaryKeyDC, the same value that AsLegacyDomain puts in
        // DomainID.
        var userGroups = host360UnitOfWork.UserGroups.RetrieveManyByDomainPrimaryKeyDC(domainId);

        return userGroups.AsLegacyGroups();
    }

    public void RemoveAll()
    {
        _host360UnitOfWorkFactory.Create().UserGroups.DeleteAll();
    }

    public int Insert(DomainGroup obj)
    {
        throw new NotImplementedException();
    }

    public void InsertAll(List<DomainGroup> domainGroups)
    {
        throw new NotImplementedException();
    }

    public DomainGroup Retrieve(int id)
    {
        throw new NotImplementedException();
    }

    public List<DomainGroup> RetrieveAll()
    {
        throw new NotImplementedException();
    }

    public void Update(DomainGroup obj)
    {
        throw new NotImplementedException();
    }
}
