/*
 * Converts between the UserPhysicalAccess record and the PhysicalIdentifier domain type. Only
 * three values cross: RawDataCode with Code, UserID with the owner's PrimaryKeyDC, and UnSyncCard
 * with Unsynced. The record's own ID and ReaderTypeID are neither read nor set.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserPhysicalIdentifierModule
{
    public static class UserPhysicalIdentifierExtensions
    {
        public static UserPhysicalAccess AsLegacyPhysicalAccess(this PhysicalIdentifier physicalIdentifierToParse)
        {
            // Owner must be set, because its PrimaryKeyDC fills UserID; a null Owner throws
            // NullReferenceException.
            return new UserPhysicalAccess
            {
                RawDataCode = physicalIdentifierToParse.Code,
                UserID = physicalIdentifierToParse.Owner.PrimaryKeyDC,
                UnSyncCard = physicalIdentifierToParse.Unsynced
            };
        }

        public static List<UserPhysicalAccess> AsLegacyPhysicalAccesses(this IEnumerable<PhysicalIdentifier> physicalIdentifiersToParse)
        {
            var UserPhysicalAccess = new List<UserPhysicalAccess>();

            // Keeps the input order with one record per identifier; an empty sequence gives an
            // empty list.
            foreach (var physicalIdentifier in physicalIdentifiersToParse)
                UserPhysicalAccess.Add(AsLegacyPhysicalAccess(physicalIdentifier));

            return UserPhysicalAccess;
        }

        public static PhysicalIdentifier AsNewPhysicalIdentifier(this UserPhysicalAccess userPhysicalAccessToParse, JalvaTec.tormeTro.Host._360.Domain.UsersModule.User owner)
        {
            // The owner is passed in instead of looked up, so callers must first resolve the User
            // from UserID, as the facade's Insert does.
            return new PhysicalIdentifier()
            {
                Code = userPhysicalAccessToParse.RawDataCode,
                Owner = owner,
                Unsynced = userPhysicalAccessToParse.UnSyncCard
            };
        }
    }
}
