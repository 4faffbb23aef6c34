/*
 * Provides the legacy IRepositorioUserSecurePin lookup of a user's decrypted secure PIN by user
 * key. The factory comes from the IoC container at construction. Retrieve opens a new unit of
 * work, loads the user by PrimaryKeyDC and maps it with UserSecurePinExtensions.
 */
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserSecurePinModule;

public class UserSecurePinRepositoryFacade : IRepositorioUserSecurePin
{
    private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

    public UserSecurePinRepositoryFacade()
    {
        _host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
    }

    public UserSecurePin Retrieve(int id)
    {
        UserSecurePin? userSecurePin = null;

        var user = _host360UnitOfWorkFactory.Create().Users.RetrieveByPrimaryKeyDC(id);

        // The result is null both for an unknown id and for a user with no secure PIN set, so
        // callers cannot tell these two cases apart.
        if (user is not null)
        {
            userSecurePin = user.AsLegacySecurePin();
        }

        return userSecurePin;
    }

    public int Insert(UserSecurePin obj)
    {
        throw new System.NotImplementedException();
    }

    public void Remove()
    {
        throw new System.NotImplementedException();
    }

    public System.Collections.Generic.List<UserSecurePin> RetrieveAll()
    {
        throw new System.NotImplementedException();
    }

    public void Update(UserSecurePin obj)
    {
        throw new System.NotImplementedException();
    }
}
