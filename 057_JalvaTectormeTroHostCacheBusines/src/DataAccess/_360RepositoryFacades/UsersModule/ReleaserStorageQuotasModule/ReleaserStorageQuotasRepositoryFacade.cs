/*
 * Serves release storage quota lookups for the legacy repository interface by reading from the
 * Host 360 unit of work. The unit-of-work factory is resolved from the IoC container at
 * construction, and each lookup creates a fresh unit of work from it. A user ID of -1 requests the
 * server-wide default quota from stored settings; any other ID returns the quota attached to that
 * user.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.ReleaserStorageQuotasModule;

public class ReleaserStorageQuotasRepositoryFacade : IRepositorioReleaseStorageQuota
{
    private const int RELEASER_STORAGE_QUOTA_DEFAULT_USER_ID_VALUE = -1;
    private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

    public ReleaserStorageQuotasRepositoryFacade()
    {
        _host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();
    }

    public ReleaseStorageQuota RetrieveByUserId(int userID)
    {
        // For -1, the ServerSettings parameter value is deserialized from JSON and its quota
        // settings are mapped with UserID -1; if that parameter is absent, control falls through
        // to the ordinary user lookup with key -1.
        if (userID == RELEASER_STORAGE_QUOTA_DEFAULT_USER_ID_VALUE)
        {
            var parameter = _host360UnitOfWorkFactory.Create().Parameters.Retrieve(ParameterType.ServerSettings);

            if (parameter is not null)
            {
                var serverSettings = JsonHelper.Deserialize<ServerSettings>(parameter.ParameterValue);

                return serverSettings.ReleaserStorageQuotaSettings.AsLegacyReleaserStorageQuota();
            }
        }

        ReleaseStorageQuota? releaseStorageQuota = null;

        // For user 42 this returns user 42's Enabled flag and quota Value with UserID 42; an
        // unknown key leaves the result null.
        var user = _host360UnitOfWorkFactory.Create().Users.RetrieveByPrimaryKeyDC(userID);

        if (user is not null)
        {
            releaseStorageQuota = user.AsLegacyReleaserStorageQuota();
        }

        return releaseStorageQuota;
    }

    public int Insert(ReleaseStorageQuota obj)
    {
        throw new System.NotImplementedException();
    }

    public void Remove()
    {
        throw new System.NotImplementedException();
    }

    public ReleaseStorageQuota Retrieve()
    {
        throw new System.NotImplementedException();
    }

    public ReleaseStorageQuota Retrieve(int id)
    {
        throw new System.NotImplementedException();
    }

    public List<ReleaseStorageQuota> RetrieveAll()
    {
        throw new System.NotImplementedException();
    }

    public void Update(ReleaseStorageQuota obj)
    {
        throw new System.NotImplementedException();
    }
}
