/*
 * Declares the WCF contract that AccessService implements, one operation per business call. Each
 * [OperationContract] has no Name, so WCF uses the method name as the operation name and its
 * action. Parameter names become message element names, so renaming a method or a parameter
 * changes the wire format that generated client copies depend on. Most values travel as strings;
 * numbers travel as int or byte.
 */
using System.ServiceModel;

namespace tormeTro.Host.Cache.Policies.WCFService
{
    /// <summary>
    /// The policy service's contract (namespace http://tempuri.org/, as the ProxyDCS relays' generated
    /// copy of it expects): the printers' authentication, authorization, quota, account, settings,
    /// directory and profile calls, each answering with the business layer's reply text.
    /// </summary>
    [ServiceContract]
    public interface IAccessService
    {
        /// <summary>
        /// Changing a parameter's type or order here also changes the message, so the relays' copy
        /// of the contract must change with it.
        /// </summary>
        [OperationContract]
        string GetAccounts(string deviceSerialNumber, int lastUpdateId);

        [OperationContract]
        string GetAccountsList(string accountIdList);

        [OperationContract]
        string GetAccount(int accountId);

        [OperationContract]
        string AddCardByUser(string deviceSerialNumber, string userCredential, string cardInformation);

        [OperationContract]
        string AuthenticateUser(string deviceSerialNumber, string userAuthentication);

        [OperationContract]
        string AuthenticateUserToSession(string deviceSerialNumber, string userAuthentication);

        [OperationContract]
        string GetAuthorization(string deviceSerialNumber, string userCredential, string targetBilling, int accountId);

        [OperationContract]
        string GetJobsAuthorizations(string deviceSerialNumber, string userCredential, string jobs, int reviewedPolicies);

        [OperationContract]
        string CancelJob(string deviceSerialNumber, string quotaTransaction, string jobs);

        [OperationContract]
        string GetSessionInformation(string deviceSerialNumber, string userCredential);

        [OperationContract]
        string GetUserProfileLocalPrint(string machineStrongName, string userCredential, string printerInfo, string jobInfo);

        [OperationContract]
        string GetUserProfileRemotePrint(string machineStrongName, string userCredential, string printerInfo, string jobInfo);

        [OperationContract]
        string GetCompcatSession(string userCredential);

        [OperationContract]
        string GetUserInfo(string userCredential);

        [OperationContract]
        string GetJobCost(string userCredential, string jobInfo);

        [OperationContract]
        string GetDomains();

        [OperationContract]
        string GetUsers(string domains, string filter);

        [OperationContract]
        string GetGroups(string domain, string filter);

        [OperationContract]
        string GetCosts(int lastPrinterGroupUpdateId, int lastPrinterUpdateId);

        /// <summary>
        /// Declared as byte rather than bool; the implementation converts the business result
        /// before returning it.
        /// </summary>
        [OperationContract]
        byte IsMember(string domain, string group, string userLogon);

        /// <summary>
        /// The capitalised parameter name is the element name on the wire; renaming it to match the
        /// others changes the message.
        /// </summary>
        [OperationContract]
        string GetUserByEmail(string UserEmail);

        [OperationContract]
        string GetControlSettings(string machineStrongName, string machineName, string machineAddress, string macAddress);

        /// <summary>
        /// A separate operation, not a change to GetControlSettings, so callers of either name keep
        /// working.
        /// </summary>
        [OperationContract]
        string GetControlSettings52(string machineStrongName, string machineName, string machineAddress, string macAddress);

        [OperationContract]
        string GetEmbeddedSettings(string serialNumber);

        [OperationContract]
        string DebitJob(string deviceSerialNumber, string userCredential, string jobInfo, int forceDebit);

        [OperationContract]
        string AddQuotaCard(string userAuthentication, string cardData);

        [OperationContract]
        string GetQuotaHistory(string userCredential, string initialTime, string endTime, int isCorporative);

        [OperationContract]
        string GetInfo(string deviceSerialNumber, string userAuthentication);

        [OperationContract]
        string GetPrinter(string ipAddress);

        /// <summary>
        /// Needs its own name because overloads cannot share an operation name in one contract.
        /// </summary>
        [OperationContract]
        string GetPrinterWithSnmpInfo(string ipAddress, string snmpInfo);

        /// <summary>
        /// The only operation that reports failure in its return text instead of as a fault.
        /// </summary>
        [OperationContract]
        string ReleaserPrinters(string releaserLicensePrinters);

        /// <summary>
        /// IsOneWay is not set, so these void operations are still request-reply and the caller
        /// waits for the empty reply.
        /// </summary>
        [OperationContract]
        void CleanWcfCache();

        [OperationContract]
        void CleanBusinessCache();
    }
}
