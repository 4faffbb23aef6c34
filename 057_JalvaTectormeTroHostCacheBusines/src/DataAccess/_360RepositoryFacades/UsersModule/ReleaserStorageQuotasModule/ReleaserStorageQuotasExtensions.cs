/*
 * Maps quota data to the legacy ReleaseStorageQuota record in two ways: from a user, keyed by that
 * user's primary key, or from server-wide quota settings, keyed by a sentinel user ID.
 */
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.ReleaserStorageQuotasModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;


namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.ReleaserStorageQuotasModule;

public static class ReleaserStorageQuotasExtensions
{
    /// <summary>
    /// Sentinel marking the server-wide default quota; ReleaserStorageQuotasRepositoryFacade
    /// declares its own -1 and the two values must stay equal.
    /// </summary>
    private const int RELEASER_STORAGE_QUOTA_DEFAULT_USER_ID_VALUE = -1;

    public static ReleaseStorageQuota AsLegacyReleaserStorageQuota(this JalvaTec.tormeTro.Host._360.Domain.UsersModule.User userToParse)
    {
        return new ReleaseStorageQuota
        {
            UserID = userToParse.PrimaryKeyDC,
            Enable = userToParse.ReleaserStorageQuota.Enabled,
            QuotaAllowed = userToParse.ReleaserStorageQuota.Value,
        };
    }

    public static ReleaseStorageQuota AsLegacyReleaserStorageQuota(this ReleaserStorageQuota releaserStorageQuotaToParse) => new()
    {
        UserID = RELEASER_STORAGE_QUOTA_DEFAULT_USER_ID_VALUE,
        Enable = releaserStorageQuotaToParse.Enabled,
        QuotaAllowed = releaserStorageQuotaToParse.Value,
    };
}
