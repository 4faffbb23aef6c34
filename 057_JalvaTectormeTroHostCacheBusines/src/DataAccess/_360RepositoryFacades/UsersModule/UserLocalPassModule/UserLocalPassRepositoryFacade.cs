/*
 * Provides the legacy IRepositorioUserLocalPass lookup of a user's stored password by user key.
 * The unit-of-work factory is resolved from the IoC container once. Retrieve opens a new unit of
 * work, loads the user by PrimaryKeyDC and maps it with UserLocalPassExtensions.
 */
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserLocalPassModule;

public class UserLocalPassRepositoryFacade : IRepositorioUserLocalPass
{
    private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

    public UserLocalPassRepositoryFacade()
    {
        _host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
    }

    public UserLocalPass Retrieve(int id)
    {
        UserLocalPass? userLocalPass = null;

        // An unknown id leaves the result null rather than throwing.
        var user = _host360UnitOfWorkFactory.Create().Users.RetrieveByPrimaryKeyDC(id);

        if (user is not null)
        {
            userLocalPass = user.AsLegacyUserLocalPass();
        }

        return userLocalPass;
    }

    public int Insert(UserLocalPass obj)
    {
        throw new System.NotImplementedException();
    }

    public void Remove()
    {
        throw new System.NotImplementedException();
    }

    public System.Collections.Generic.List<UserLocalPass> RetrieveAll()
    {
        throw new System.NotImplementedException();
    }

    public void Update(UserLocalPass obj)
    {
        throw new System.NotImplementedException();
    }
}
