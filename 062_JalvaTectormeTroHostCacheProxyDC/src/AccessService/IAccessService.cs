namespace JalvaTec.tormeTro.Host.Cache.ProxyDCS.AccessService {
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="AccessService.IAccessService")]
    public interface IAccessService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/GetAccounts", ReplyAction="http://tempuri.org/IAccessService/GetAccountsResponse")]
        string GetAccounts(string deviceSerialNumber, int lastUpdateId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/GetAccountsList", ReplyAction="http://tempuri.org/IAccessService/GetAccountsListResponse")]
        string GetAccountsList(string accountIdList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/GetAccount", ReplyAction="http://tempuri.org/IAccessService/GetAccountResponse")]
        string GetAccount(int accountId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/AddCardByUser", ReplyAction="http://tempuri.org/IAccessService/AddCardByUserResponse")]
        string AddCardByUser(string deviceSerialNumber, string userCredential, string cardInformation);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/AuthenticateUser", ReplyAction="http://tempuri.org/IAccessService/AuthenticateUserResponse")]
        string AuthenticateUser(string deviceSerialNumber, string userAuthentication);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/AuthenticateUserToSession", ReplyAction="http://tempuri.org/IAccessService/AuthenticateUserToSessionResponse")]
        string AuthenticateUserToSession(string deviceSerialNumber, string userAuthentication);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/GetAuthorization", ReplyAction="http://tempuri.org/IAccessService/GetAuthorizationResponse")]
        string GetAuthorization(string deviceSerialNumber, string userCredential, string targetBilling, int accountId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/GetJobsAuthorizations", ReplyAction="http://tempuri.org/IAccessService/GetJobsAuthorizationsResponse")]
        string GetJobsAuthorizations(string deviceSerialNumber, string userCredential, string jobs, int reviewedPolicies);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/CancelJob", ReplyAction="http://tempuri.org/IAccessService/CancelJobResponse")]
        string CancelJob(string deviceSerialNumber, string quotaTransaction, string jobs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/GetSessionInformation", ReplyAction="http://tempuri.org/IAccessService/GetSessionInformationResponse")]
        string GetSessionInformation(string deviceSerialNumber, string userCredential);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/GetUserProfileLocalPrint", ReplyAction="http://tempuri.org/IAccessService/GetUserProfileLocalPrintResponse")]
        string GetUserProfileLocalPrint(string machineStrongName, string userCredential, string printerInfo, string jobInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/GetUserProfileRemotePrint", ReplyAction="http://tempuri.org/IAccessService/GetUserProfileRemotePrintResponse")]
        string GetUserProfileRemotePrint(string machineStrongName, string userCredential, string printerInfo, string jobInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/GetCompcatSession", ReplyAction="http://tempuri.org/IAccessService/GetCompcatSessionResponse")]
        string GetCompcatSession(string userCredential);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/GetUserInfo", ReplyAction="http://tempuri.org/IAccessService/GetUserInfoResponse")]
        string GetUserInfo(string userCredential);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/GetJobCost", ReplyAction="http://tempuri.org/IAccessService/GetJobCostResponse")]
        string GetJobCost(string userCredential, string jobInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/GetDomains", ReplyAction="http://tempuri.org/IAccessService/GetDomainsResponse")]
        string GetDomains();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/GetUsers", ReplyAction="http://tempuri.org/IAccessService/GetUsersResponse")]
        string GetUsers(string domains, string filter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/GetGroups", ReplyAction="http://tempuri.org/IAccessService/GetGroupsResponse")]
        string GetGroups(string domain, string filter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/GetCosts", ReplyAction="http://tempuri.org/IAccessService/GetCostsResponse")]
        string GetCosts(int lastPrinterGroupUpdateId, int lastPrinterUpdateId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/IsMember", ReplyAction="http://tempuri.org/IAccessService/IsMemberResponse")]
        byte IsMember(string domain, string group, string userLogon);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/GetUserByEmail", ReplyAction="http://tempuri.org/IAccessService/GetUserByEmailResponse")]
        string GetUserByEmail(string UserEmail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/GetControlSettings", ReplyAction="http://tempuri.org/IAccessService/GetControlSettingsResponse")]
        string GetControlSettings(string machineStrongName, string machineName, string machineAddress, string macAddress);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/GetControlSettings52", ReplyAction="http://tempuri.org/IAccessService/GetControlSettings52Response")]
        string GetControlSettings52(string machineStrongName, string machineName, string machineAddress, string macAddress);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/GetEmbeddedSettings", ReplyAction="http://tempuri.org/IAccessService/GetEmbeddedSettingsResponse")]
        string GetEmbeddedSettings(string serialNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/DebitJob", ReplyAction="http://tempuri.org/IAccessService/DebitJobResponse")]
        string DebitJob(string deviceSerialNumber, string userCredential, string jobInfo, int forceDebit);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/AddQuotaCard", ReplyAction="http://tempuri.org/IAccessService/AddQuotaCardResponse")]
        string AddQuotaCard(string userAuthentication, string cardData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/GetQuotaHistory", ReplyAction="http://tempuri.org/IAccessService/GetQuotaHistoryResponse")]
        string GetQuotaHistory(string userCredential, string initialTime, string endTime, int isCorporative);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/GetInfo", ReplyAction="http://tempuri.org/IAccessService/GetInfoResponse")]
        string GetInfo(string deviceSerialNumber, string userAuthentication);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/GetPrinter", ReplyAction="http://tempuri.org/IAccessService/GetPrinterResponse")]
        string GetPrinter(string ipAddress);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/GetPrinterWithSnmpInfo", ReplyAction="http://tempuri.org/IAccessService/GetPrinterWithSnmpInfoResponse")]
        string GetPrinterWithSnmpInfo(string ipAddress, string snmpInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/ReleaserPrinters", ReplyAction="http://tempuri.org/IAccessService/ReleaserPrintersResponse")]
        string ReleaserPrinters(string releaserLicensePrinters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/CleanWcfCache", ReplyAction="http://tempuri.org/IAccessService/CleanWcfCacheResponse")]
        void CleanWcfCache();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAccessService/CleanBusinessCache", ReplyAction="http://tempuri.org/IAccessService/CleanBusinessCacheResponse")]
        void CleanBusinessCache();
    }
}
