/*
 * Declares data center calls that return the host's name and value parameters, its monitoring
 * configuration mode, and whether the host is set to migrate to the cloud.
 */
namespace JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter
{
    #region Using Directives

    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.MPS.Domain.ParametersModule;
    using System.Collections.Generic;

    #endregion Using Directives

    public interface IParametersDataCenterService
    {
        #region Public Methods

        List<Parameter> GetParameters();

        HostMonitoringConfigurationMode GetHostMonitoringConfigurationMode();

        bool GetHostMigrateToCloudConfig();

        #endregion
    }
}
