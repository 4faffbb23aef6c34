/*
 * UserAlias repository contract adding a parameterless Remove, removal by main user id, and
 * retrieval of UserAliasModel views, all at once or for one main user.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Cache.Business.AliasModels;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces
{
    public interface IRepositorioUserAlias : IRepositorio<UserAlias>
    {
        void Remove();
        void RemoveByUserMainId(int userMainId);
        List<UserAliasModel> RetrieveAllUserAliasModels();
        UserAliasModel RetrieveUserAliasModel(int userMainID);
    }
}
