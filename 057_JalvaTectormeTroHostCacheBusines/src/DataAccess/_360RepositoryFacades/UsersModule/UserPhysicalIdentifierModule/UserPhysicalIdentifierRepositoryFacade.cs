/*
 * Implements the physical-access repository interface on top of the domain unit of work, so
 * callers keep using UserPhysicalAccess while the data goes through PhysicalIdentifiers. The
 * constructor resolves the unit-of-work factory from the IoC container once, and each method
 * creates its own unit of work from it. Writes wrap the unit of work in using and call Commit
 * after the change. Reads convert results back with the extension methods in
 * UserPhysicalIdentifierExtensions.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserPhysicalIdentifierModule
{
    public  class UserPhysicalIdentifierRepositoryFacade : IRepositorioUserPhysicalAccess
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        #region ** Constructor **

        public UserPhysicalIdentifierRepositoryFacade()
        {
            // Resolved in the constructor, so the container must be configured before this facade
            // is built.
            this._host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
        }

        #endregion

        #region ** IRespositorioUserPhysicalAccess **

        public int Insert(UserPhysicalAccess userPhysicalAccess)
        {
            // A null argument is skipped without error, and the method returns 0 in every case
            // instead of a new row ID.
            if (userPhysicalAccess != null)
            {
                using (IHost360UnitOfWork unitOfWork = _host360UnitOfWorkFactory.Create())
                {
                    // The owner is fetched by UserID first because PhysicalIdentifier holds a User
                    // object, not a numeric ID.
                    var owner = unitOfWork.Users.RetrieveByPrimaryKeyDC(userPhysicalAccess.UserID);
                    unitOfWork.PhysicalIdentifiers.Add(userPhysicalAccess.AsNewPhysicalIdentifier(owner));
                    unitOfWork.Commit();
                }
            }
            return 0;
        }

        public UserPhysicalAccess RetrieveByData(string data)
        {
            UserPhysicalAccess userPhysicalAccess = null;

            // Null, empty or whitespace-only codes return null without creating a unit of work.
            if (!string.IsNullOrWhiteSpace(data))
            {
                var physicalIdentifier = _host360UnitOfWorkFactory.Create().PhysicalIdentifiers.RetrieveByCode(data);

                if (physicalIdentifier != null)
                    userPhysicalAccess = physicalIdentifier.AsLegacyPhysicalAccess();
            }

            return userPhysicalAccess;
        }

        public UserPhysicalAccess RetrieveByUser(int userId)
        {
            UserPhysicalAccess userPhysicalAccess = null;

            // The ID is not checked here; a user without an identifier gives null.
            var physicalIdentifier = _host360UnitOfWorkFactory.Create().PhysicalIdentifiers.RetrieveByUserPrimaryKeyDC(userId);

            if (physicalIdentifier != null)
                userPhysicalAccess = physicalIdentifier.AsLegacyPhysicalAccess();

            return userPhysicalAccess;
        }

        public List<UserPhysicalAccess> RetrieveAll()
        {
            return _host360UnitOfWorkFactory
                .Create()
                .PhysicalIdentifiers
                .RetrieveAll()
                .AsLegacyPhysicalAccesses();
        }

        public void RemoveByUserId(int userId)
        {
            using (IHost360UnitOfWork unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                // The delete and Commit share one unit of work, and Commit is the call that saves
                // the change.
                unitOfWork.PhysicalIdentifiers.DeleteByUserPrimaryKeyDC(userId);
                unitOfWork.Commit();
            }
        }

        public void RemoveByCardNumber(string cardNumber)
        {
            using (IHost360UnitOfWork unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                // Lookup and delete share one unit of work; an unknown code skips both Delete and
                // Commit, so nothing changes.
                var identifier = unitOfWork.PhysicalIdentifiers.RetrieveByCode(cardNumber);

                if (identifier != null)
                {
                    unitOfWork.PhysicalIdentifiers.Delete(identifier);
                    unitOfWork.Commit();
                }
            }
        }

        #endregion

        public void RemoveSyncByUserId(int userId) { throw new NotImplementedException(); }

        public void Remove() { throw new NotImplementedException(); }

        public void Update(UserPhysicalAccess obj) { throw new NotImplementedException(); }

        public UserPhysicalAccess Retrieve(int id) { throw new NotImplementedException(); }
    }
}
