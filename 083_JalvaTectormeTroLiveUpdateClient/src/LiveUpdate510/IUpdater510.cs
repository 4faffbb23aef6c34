/*
 * Declares the WCF operations of the update server: a liveness check, host update and
 * configuration-pack requests that hand back the package name and download address through ref
 * parameters, and result reports for hosts and agents.
 */
namespace JalvaTec.tormeTro.LiveUpdate.Client.Business.LiveUpdate510 {
    /// <summary>
    /// Contract of the LiveUpdate server (version 5.1.0) that <see cref="Updater510Client"/>
    /// calls; its endpoint comes from the host program's configuration
    /// (client endpoint contract "LiveUpdate510.IUpdater510").
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="LiveUpdate510.IUpdater510")]
    public interface IUpdater510 {
        
        /// <summary>
        /// Updater.ConnectionTester returns this to say whether the server answers.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        bool IsItWorking();
        
        /// <summary>
        /// Updater passes empty strings for the three ref values; when the result is true they come
        /// back filled.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        bool RequestTormeTroHostUpdate(string enterpriseKey, string enterpriseName, string installedVersion, string machineName, string machineStrongName, ref string availableVersion, ref string fileName, ref string urlDownload);
        
        /// <summary>
        /// Updater sends this after a host package run; description holds the failure message, or
        /// is empty on success.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SaveTormeTroHostUpdateResult(string enterpriseKey, string enterpriseName, string machineName, string machineStrongName, string updatedVersion, bool succeeded, string description);
        
        [System.ServiceModel.OperationContractAttribute()]
        bool RequestTormeTroHostConfigsPack(string enterpriseKey, string enterpriseName, string machineName, string machineStrongName, ref string fileName, ref string urlDownload);
        
        /// <summary>
        /// Sent instead of the host update result when isConfigsPack is true; configsPackName gets
        /// the downloaded file name.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SaveTormeTroHostConfigsPackResult(string enterpriseKey, string enterpriseName, string machineName, string machineStrongName, string configsPackName, bool succeed, string description);
        
        /// <summary>
        /// Only the enterprise and the last downloaded version are sent, with no machine identity.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        bool RequestTormeTroAgentUpdate(string enterpriseKey, string enterpriseName, string lastDownloadedVersion, ref string availableVersion, ref string fileName, ref string urlDownload);
        
        /// <summary>
        /// actionTypeID is an ActionType value as an int, for example 3 for Updated.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        void SaveTormeTroAgentUpdateResult(string enterpriseKey, string enterpriseName, string machineName, string machineStrongName, string installedVersion, string requestedVersion, int actionTypeID, System.DateTime updateTime, string description);
    }
}
