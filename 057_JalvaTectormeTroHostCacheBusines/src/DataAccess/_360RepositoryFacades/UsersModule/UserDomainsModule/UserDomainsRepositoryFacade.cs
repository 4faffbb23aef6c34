/*
 * Exposes Host 360 user domains through the legacy IRepositorioDomain interface. The unit-of-work
 * factory comes from the IoC container in the constructor. Every call opens a new unit of work,
 * reads or deletes through its UserDomains repository, and converts results with
 * UserDomainsExtensions.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserDomainsModule;

public class UserDomainsRepositoryFacade : IRepositorioDomain
{
    private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

    public UserDomainsRepositoryFacade()
    {
        _host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
    }

    public List<Domain> RetrieveAll()
    {
        var userDomains = _host360UnitOfWorkFactory.Create().UserDomains.RetrieveAll();

        return userDomains.AsLegacyDomains();
    }

    public Domain RetrieveByName(string name)
    {
        // Stays null when no domain has the given name, so callers must check the result for null.
        Domain? domain = null;

        var userDomain = _host360UnitOfWorkFactory.Create().UserDomains.RetrieveByName(name);

        if (userDomain is not null)
        {
            domain = userDomain.AsLegacyDomain();
        }

        return domain;
    }

    public void Update(Domain domainToUpdate)
    {
        throw new NotImplementedException();
    }

    public void RemoveAll()
    {
        // Deletion of every user domain is delegated to the repository's DeleteAll on a new unit
        // of work.
        _host360UnitOfWorkFactory.Create().UserDomains.DeleteAll();
    }

    public void Remove(int domainId)
    {
        throw new NotImplementedException();
    }

    public Domain Retrieve(int id)
    {
        throw new NotImplementedException();
    }

    public int Insert(Domain domainToAdd)
    {
        throw new NotImplementedException();
    }

    public void UpdateByName(Domain domain)
    {
        throw new NotImplementedException();
    }
}
