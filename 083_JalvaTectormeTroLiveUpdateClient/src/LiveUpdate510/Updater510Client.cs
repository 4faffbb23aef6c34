namespace JalvaTec.tormeTro.LiveUpdate.Client.Business.LiveUpdate510 {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class Updater510Client : System.ServiceModel.ClientBase<IUpdater510>, IUpdater510 {
        
        public Updater510Client() {
        }
        
        public Updater510Client(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public Updater510Client(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Updater510Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Updater510Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool IsItWorking() {
            return base.Channel.IsItWorking();
        }
        
        public bool RequestTormeTroHostUpdate(string enterpriseKey, string enterpriseName, string installedVersion, string machineName, string machineStrongName, ref string availableVersion, ref string fileName, ref string urlDownload) {
            return base.Channel.RequestTormeTroHostUpdate(enterpriseKey, enterpriseName, installedVersion, machineName, machineStrongName, ref availableVersion, ref fileName, ref urlDownload);
        }
        
        public void SaveTormeTroHostUpdateResult(string enterpriseKey, string enterpriseName, string machineName, string machineStrongName, string updatedVersion, bool succeeded, string description) {
            base.Channel.SaveTormeTroHostUpdateResult(enterpriseKey, enterpriseName, machineName, machineStrongName, updatedVersion, succeeded, description);
        }
        
        public bool RequestTormeTroHostConfigsPack(string enterpriseKey, string enterpriseName, string machineName, string machineStrongName, ref string fileName, ref string urlDownload) {
            return base.Channel.RequestTormeTroHostConfigsPack(enterpriseKey, enterpriseName, machineName, machineStrongName, ref fileName, ref urlDownload);
        }
        
        public void SaveTormeTroHostConfigsPackResult(string enterpriseKey, string enterpriseName, string machineName, string machineStrongName, string configsPackName, bool succeed, string description) {
            base.Channel.SaveTormeTroHostConfigsPackResult(enterpriseKey, enterpriseName, machineName, machineStrongName, configsPackName, succeed, description);
        }
        
        public bool RequestTormeTroAgentUpdate(string enterpriseKey, string enterpriseName, string lastDownloadedVersion, ref string availableVersion, ref string fileName, ref string urlDownload) {
            return base.Channel.RequestTormeTroAgentUpdate(enterpriseKey, enterpriseName, lastDownloadedVersion, ref availableVersion, ref fileName, ref urlDownload);
        }
        
        public void SaveTormeTroAgentUpdateResult(string enterpriseKey, string enterpriseName, string machineName, string machineStrongName, string installedVersion, string requestedVersion, int actionTypeID, System.DateTime updateTime, string description) {
            base.Channel.SaveTormeTroAgentUpdateResult(enterpriseKey, enterpriseName, machineName, machineStrongName, installedVersion, requestedVersion, actionTypeID, updateTime, description);
        }
    }
}
