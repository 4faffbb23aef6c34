/*
 * Maps a user's encrypted secure PIN to the legacy UserSecurePin record, or to null when none is
 * stored.
 */
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserSecurePinModule;

public static class UserSecurePinExtensions
{
    public static UserSecurePin AsLegacySecurePin(this JalvaTec.tormeTro.Host._360.Domain.UsersModule.User userToParse)
    {
        // A null, empty or whitespace-only SecurePinCode means no secure PIN. Otherwise the stored
        // value is passed through AesCryptography.Decrypt before it is returned. The user's
        // Credential must be set.
        if (string.IsNullOrWhiteSpace(userToParse.Credential.SecurePinCode))
        {
            return null;
        }

        return new UserSecurePin
        {
            UserID = userToParse.PrimaryKeyDC,
            PinSecure = AesCryptography.Decrypt(userToParse.Credential.SecurePinCode)
        };
    }
}
