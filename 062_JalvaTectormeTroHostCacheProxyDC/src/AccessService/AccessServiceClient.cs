namespace JalvaTec.tormeTro.Host.Cache.ProxyDCS.AccessService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AccessServiceClient : System.ServiceModel.ClientBase<JalvaTec.tormeTro.Host.Cache.ProxyDCS.AccessService.IAccessService>, JalvaTec.tormeTro.Host.Cache.ProxyDCS.AccessService.IAccessService {
        
        public AccessServiceClient() {
        }
        
        public AccessServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AccessServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AccessServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AccessServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string GetAccounts(string deviceSerialNumber, int lastUpdateId) {
            return base.Channel.GetAccounts(deviceSerialNumber, lastUpdateId);
        }
        
        public string GetAccountsList(string accountIdList) {
            return base.Channel.GetAccountsList(accountIdList);
        }
        
        public string GetAccount(int accountId) {
            return base.Channel.GetAccount(accountId);
        }
        
        public string AddCardByUser(string deviceSerialNumber, string userCredential, string cardInformation) {
            return base.Channel.AddCardByUser(deviceSerialNumber, userCredential, cardInformation);
        }
        
        public string AuthenticateUser(string deviceSerialNumber, string userAuthentication) {
            return base.Channel.AuthenticateUser(deviceSerialNumber, userAuthentication);
        }
        
        public string AuthenticateUserToSession(string deviceSerialNumber, string userAuthentication) {
            return base.Channel.AuthenticateUserToSession(deviceSerialNumber, userAuthentication);
        }
        
        public string GetAuthorization(string deviceSerialNumber, string userCredential, string targetBilling, int accountId) {
            return base.Channel.GetAuthorization(deviceSerialNumber, userCredential, targetBilling, accountId);
        }
        
        public string GetJobsAuthorizations(string deviceSerialNumber, string userCredential, string jobs, int reviewedPolicies) {
            return base.Channel.GetJobsAuthorizations(deviceSerialNumber, userCredential, jobs, reviewedPolicies);
        }
        
        public string CancelJob(string deviceSerialNumber, string quotaTransaction, string jobs) {
            return base.Channel.CancelJob(deviceSerialNumber, quotaTransaction, jobs);
        }
        
        public string GetSessionInformation(string deviceSerialNumber, string userCredential) {
            return base.Channel.GetSessionInformation(deviceSerialNumber, userCredential);
        }
        
        public string GetUserProfileLocalPrint(string machineStrongName, string userCredential, string printerInfo, string jobInfo) {
            return base.Channel.GetUserProfileLocalPrint(machineStrongName, userCredential, printerInfo, jobInfo);
        }
        
        public string GetUserProfileRemotePrint(string machineStrongName, string userCredential, string printerInfo, string jobInfo) {
            return base.Channel.GetUserProfileRemotePrint(machineStrongName, userCredential, printerInfo, jobInfo);
        }
        
        public string GetCompcatSession(string userCredential) {
            return base.Channel.GetCompcatSession(userCredential);
        }
        
        public string GetUserInfo(string userCredential) {
            return base.Channel.GetUserInfo(userCredential);
        }
        
        public string GetJobCost(string userCredential, string jobInfo) {
            return base.Channel.GetJobCost(userCredential, jobInfo);
        }
        
        public string GetDomains() {
            return base.Channel.GetDomains();
        }
        
        public string GetUsers(string domains, string filter) {
            return base.Channel.GetUsers(domains, filter);
        }
        
        public string GetGroups(string domain, string filter) {
            return base.Channel.GetGroups(domain, filter);
        }
        
        public string GetCosts(int lastPrinterGroupUpdateId, int lastPrinterUpdateId) {
            return base.Channel.GetCosts(lastPrinterGroupUpdateId, lastPrinterUpdateId);
        }
        
        public byte IsMember(string domain, string group, string userLogon) {
            return base.Channel.IsMember(domain, group, userLogon);
        }
        
        public string GetUserByEmail(string UserEmail) {
            return base.Channel.GetUserByEmail(UserEmail);
        }
        
        public string GetControlSettings(string machineStrongName, string machineName, string machineAddress, string macAddress) {
            return base.Channel.GetControlSettings(machineStrongName, machineName, machineAddress, macAddress);
        }
        
        public string GetControlSettings52(string machineStrongName, string machineName, string machineAddress, string macAddress) {
            return base.Channel.GetControlSettings52(machineStrongName, machineName, machineAddress, macAddress);
        }
        
        public string GetEmbeddedSettings(string serialNumber) {
            return base.Channel.GetEmbeddedSettings(serialNumber);
        }
        
        public string DebitJob(string deviceSerialNumber, string userCredential, string jobInfo, int forceDebit) {
            return base.Channel.DebitJob(deviceSerialNumber, userCredential, jobInfo, forceDebit);
        }
        
        public string AddQuotaCard(string userAuthentication, string cardData) {
            return base.Channel.AddQuotaCard(userAuthentication, cardData);
        }
        
        public string GetQuotaHistory(string userCredential, string initialTime, string endTime, int isCorporative) {
            return base.Channel.GetQuotaHistory(userCredential, initialTime, endTime, isCorporative);
        }
        
        public string GetInfo(string deviceSerialNumber, string userAuthentication) {
            return base.Channel.GetInfo(deviceSerialNumber, userAuthentication);
        }
        
        public string GetPrinter(string ipAddress) {
            return base.Channel.GetPrinter(ipAddress);
        }
        
        public string GetPrinterWithSnmpInfo(string ipAddress, string snmpInfo) {
            return base.Channel.GetPrinterWithSnmpInfo(ipAddress, snmpInfo);
        }
        
        public string ReleaserPrinters(string releaserLicensePrinters) {
            return base.Channel.ReleaserPrinters(releaserLicensePrinters);
        }
        
        public void CleanWcfCache() {
            base.Channel.CleanWcfCache();
        }
        
        public void CleanBusinessCache() {
            base.Channel.CleanBusinessCache();
        }
    }
}
