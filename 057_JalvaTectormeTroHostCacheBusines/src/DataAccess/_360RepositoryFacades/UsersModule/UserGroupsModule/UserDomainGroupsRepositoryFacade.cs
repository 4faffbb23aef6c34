/*
 * Answers the legacy IRepositorioUserDomainGroup lookup of a user's group memberships from the
 * Host 360 unit of work. The factory is taken from the IoC container when the facade is built.
 * RetrieveAllByUser opens a new unit of work, asks UserGroups for the groups tied to the user's
 * primary key, and maps them with UserDomainGroupsExtensions.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserGroupsModule;

public class UserDomainGroupsRepositoryFacade : IRepositorioUserDomainGroup
{
    private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

    public UserDomainGroupsRepositoryFacade()
    {
        _host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
    }

    public List<UserDomainGroup> RetrieveAllByUser(int userId)
    {
        var host360UnitOfWork = _host360UnitOfWorkFactory.Create();
        // userId is matched against the user's PrimaryKeyDC, and each returned group becomes one
        // record carrying that group's first member.
        var userDomainGroup = host360UnitOfWork.UserGroups.RetrieveManyByUserPrimaryKeyDC(userId);

        return userDomainGroup.AsLegacyUserDomainGroups();
    }

    public int Insert(UserDomainGroup obj)
    {
        throw new System.NotImplementedException();
    }

    public void InsertAll(List<UserDomainGroup> userDomainGroup)
    {
        throw new System.NotImplementedException();
    }

    public void Remove(int userId)
    {
        throw new System.NotImplementedException();
    }

    public void RemoveAll()
    {
        throw new System.NotImplementedException();
    }

    public UserDomainGroup Retrieve(int id)
    {
        throw new System.NotImplementedException();
    }

    public List<UserDomainGroup> RetrieveAll()
    {
        throw new System.NotImplementedException();
    }

    public void Update(UserDomainGroup obj)
    {
        throw new System.NotImplementedException();
    }
}
