/*
 * Reads merged-user links from the domain's MergedUsers store and converts them into the cache
 * layer's alias models. Unlike the other facades, the unit-of-work factory comes in through the
 * constructor rather than from the IoC container. Each method opens a new unit of work. Reads
 * return an empty list or null when nothing matches, and Remove deletes every merged-user link.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.MergedUsersModule;
using JalvaTec.tormeTro.Host.Cache.Business.AliasModels;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.MergedUsersModule
{
    public class UserAliasesRepositoryFacade : IRepositorioUserAlias
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        /// <summary>
        /// The factory is injected, so tests or callers can supply their own implementation.
        /// </summary>
        public UserAliasesRepositoryFacade(IHost360UnitOfWorkFactory host360UnitOfWorkFactory)
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
        }

        #region From Repositorio

        /// <summary>
        /// With no merged users, the empty list built at the start is returned. Otherwise the whole
        /// set is converted in one call by AsLegacyUserAliasModels.
        /// </summary>
        public List<UserAliasModel> RetrieveAllUserAliasModels()
        {
            var result = new List<UserAliasModel>();
            var legacyUserAliasModels = _host360UnitOfWorkFactory.Create()
                .MergedUsers.RetrieveAll();

            if (legacyUserAliasModels.Any())
            {
                result = legacyUserAliasModels.AsLegacyUserAliasModels();
            }
            return result;
        }

        /// <summary>
        /// All links whose main user has this key are gathered and converted together into a single
        /// alias model.
        /// </summary>
        public UserAliasModel RetrieveUserAliasModel(int userMainID)
        {
            UserAliasModel result = null;
            var legacyUserAliasModels = _host360UnitOfWorkFactory.Create().MergedUsers.RetrieveManyByMainUserPrimaryKeyDC(userMainID);

            // With no links for the main user, the result is null rather than an empty model.
            if (legacyUserAliasModels.Any()) 
            {
                result = legacyUserAliasModels.AsLegacyUserAliasModel();
            }

            return result;
        }
        #endregion

        #region From IRepositorio
        /// <summary>
        /// The ID is the key of a bound user. The lookup returns the main user that this bound user
        /// is merged into, or null, in which case the method also returns null.
        /// </summary>
        public UserAlias Retrieve(int id)
        {
            UserAlias result = null;
            var unitOfWork = _host360UnitOfWorkFactory.Create();

            var userAlias = unitOfWork.MergedUsers.RetrieveMainUserByBoundUserPrimaryKeyDC(id);
            if (userAlias != null) 
            {
                result = userAlias.AsLegacyUserAlias();
            }
                
            return result;
        }

        /// <summary>
        /// Deletes every merged-user link in the store, not only those of a single user.
        /// </summary>
        public void Remove()
        {
            _host360UnitOfWorkFactory.Create().MergedUsers.DeleteAll();
        }

        public void Update(UserAlias obj)
        {
            throw new System.NotImplementedException();
        }

        public int Insert(UserAlias obj)
        {
            throw new System.NotImplementedException();
        }

        public void RemoveByUserMainId(int userMainId)
        {
            throw new System.NotImplementedException();
        }

        public List<UserAlias> RetrieveAll()
        {
            throw new System.NotImplementedException();
        }
        #endregion
    }
}
