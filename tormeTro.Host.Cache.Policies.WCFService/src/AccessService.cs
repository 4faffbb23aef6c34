/*
 * Maps each contract operation to one business call. For every operation except ReleaserPrinters,
 * it creates a new business object for that call only, so the class has no fields and keeps no
 * state between requests. Arguments pass through unchanged and the reply string comes back
 * unchanged; the only conversion is IsMember's result into a byte. ReleaserPrinters alone catches
 * exceptions, reads the caller's network address from the WCF message properties and reports
 * failure in its return text. The two cache-cleaning operations do no work.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using JalvaTec.tormeTro.Host.Cache.Business.Licenses;
using JalvaTec.tormeTro.Host.Cache.Policies.Business;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.MobileUtils;
using Newtonsoft.Json;

namespace tormeTro.Host.Cache.Policies.WCFService
{
    /// <summary>
    /// The policy service that the DCS relays (ProxyDCS) call over net.tcp. Each operation does what
    /// the Nancy service's route for the same job does: it builds the business object and returns
    /// its reply text. Errors reach the caller as faults, which the relays turn into their error
    /// replies.
    /// </summary>
    public class AccessService : IAccessService
    {
        /// <summary>
        /// lastUpdateId goes to Accounts.GetAccounts as given; what counts as newer than it is
        /// decided there.
        /// </summary>
        public string GetAccounts(string deviceSerialNumber, int lastUpdateId)
        {
            return new Accounts().GetAccounts(deviceSerialNumber, lastUpdateId);
        }

        /// <summary>
        /// Uses the one-string overload of Accounts.GetAccounts, so the account id list stays in
        /// the caller's text format and that overload parses it.
        /// </summary>
        public string GetAccountsList(string accountIdList)
        {
            return new Accounts().GetAccounts(accountIdList);
        }

        public string GetAccount(int accountId)
        {
            return new Accounts().GetAccount(accountId);
        }

        public string AddCardByUser(string deviceSerialNumber, string userCredential, string cardInformation)
        {
            return new UserAuthentication().AddCardByUser(deviceSerialNumber, userCredential, cardInformation);
        }

        /// <summary>
        /// AuthenticateUser and AuthenticateUserToSession take the same arguments but reach
        /// different UserAuthentication methods, so a relay picks the behaviour by which operation
        /// it calls.
        /// </summary>
        public string AuthenticateUser(string deviceSerialNumber, string userAuthentication)
        {
            return new UserAuthentication().AuthenticateUser(deviceSerialNumber, userAuthentication);
        }

        public string AuthenticateUserToSession(string deviceSerialNumber, string userAuthentication)
        {
            return new UserAuthentication().AuthenticateUserToSession(deviceSerialNumber, userAuthentication);
        }

        /// <summary>
        /// The singular operation name maps to Authorization.GetAuthorizations; renaming either
        /// side does not rename the other.
        /// </summary>
        public string GetAuthorization(string deviceSerialNumber, string userCredential, string targetBilling, int accountId)
        {
            return new Authorization().GetAuthorizations(deviceSerialNumber, userCredential, targetBilling, accountId);
        }

        public string GetJobsAuthorizations(string deviceSerialNumber, string userCredential, string jobs, int reviewedPolicies)
        {
            return new Authorization().GetJobsAuthorizations(deviceSerialNumber, userCredential, jobs, reviewedPolicies);
        }

        public string CancelJob(string deviceSerialNumber, string quotaTransaction, string jobs)
        {
            return new Authorization().CancelJob(deviceSerialNumber, quotaTransaction, jobs);
        }

        /// <summary>
        /// GetSessionInformation and the four ControlProfile operations below each use a new
        /// ControlProfile instance.
        /// </summary>
        public string GetSessionInformation(string deviceSerialNumber, string userCredential)
        {
            return new ControlProfile().GetSessionInformation(deviceSerialNumber, userCredential);
        }

        public string GetUserProfileLocalPrint(string machineStrongName, string userCredential, string printerInfo, string jobInfo)
        {
            return new ControlProfile().GetUserProfileLocalPrint(machineStrongName, userCredential, printerInfo, jobInfo);
        }

        public string GetUserProfileRemotePrint(string machineStrongName, string userCredential, string printerInfo, string jobInfo)
        {
            return new ControlProfile().GetUserProfileRemotePrint(machineStrongName, userCredential, printerInfo, jobInfo);
        }

        public string GetCompcatSession(string userCredential)
        {
            return new ControlProfile().GetCompcatSession(userCredential);
        }

        public string GetUserInfo(string userCredential)
        {
            return new ControlProfile().GetUserInfo(userCredential);
        }

        public string GetJobCost(string userCredential, string jobInfo)
        {
            return new ControlProfile().GetJobCost(userCredential, jobInfo);
        }

        public string GetDomains()
        {
            return new UsersManager().GetDomains();
        }

        public string GetUsers(string domains, string filter)
        {
            return new UsersManager().GetUsers(domains, filter);
        }

        public string GetGroups(string domain, string filter)
        {
            return new UsersManager().GetGroups(domain, filter);
        }

        public string GetCosts(int lastPrinterGroupUpdateId, int lastPrinterUpdateId)
        {
            return new ControlSettings().GetCosts(lastPrinterGroupUpdateId, lastPrinterUpdateId);
        }

        /// <summary>
        /// Convert.ToByte turns UsersManager.IsMember's result into the contract's byte; for a bool
        /// result, true becomes 1 and false becomes 0.
        /// </summary>
        public byte IsMember(string domain, string group, string userLogon)
        {
            return System.Convert.ToByte(new UsersManager().IsMember(domain, group, userLogon));
        }

        public string GetUserByEmail(string UserEmail)
        {
            return new UsersManager().GetUserByEmail(UserEmail);
        }

        public string GetControlSettings(string machineStrongName, string machineName, string machineAddress, string macAddress)
        {
            return new ControlSettings().GetSettings(machineStrongName, machineName, machineAddress, macAddress);
        }

        /// <summary>
        /// Same arguments as GetControlSettings, but it is routed to ControlSettings.GetSettings52,
        /// so both reply forms stay available side by side.
        /// </summary>
        public string GetControlSettings52(string machineStrongName, string machineName, string machineAddress, string macAddress)
        {
            return new ControlSettings().GetSettings52(machineStrongName, machineName, machineAddress, macAddress);
        }

        public string GetEmbeddedSettings(string serialNumber)
        {
            return new EmbeddedSettings().GetSettings(serialNumber);
        }

        public string DebitJob(string deviceSerialNumber, string userCredential, string jobInfo, int forceDebit)
        {
            return new Quota().DebitJob(deviceSerialNumber, userCredential, jobInfo, forceDebit);
        }

        public string AddQuotaCard(string userAuthentication, string cardData)
        {
            return new Quota().AddQuotaCard(userAuthentication, cardData);
        }

        public string GetQuotaHistory(string userCredential, string initialTime, string endTime, int isCorporative)
        {
            return new Quota().GetQuotaHistory(userCredential, initialTime, endTime, isCorporative);
        }

        public string GetInfo(string deviceSerialNumber, string userAuthentication)
        {
            return new Mobile().GetInfo(deviceSerialNumber, userAuthentication);
        }

        public string GetPrinter(string ipAddress)
        {
            return new PrinterSettings().GetPrinter(ipAddress);
        }

        /// <summary>
        /// Uses the two-argument GetPrinter overload; GetPrinter above uses the one-argument one.
        /// They need distinct operation names because the contract cannot carry two operations with
        /// the same name.
        /// </summary>
        public string GetPrinterWithSnmpInfo(string ipAddress, string snmpInfo)
        {
            return new PrinterSettings().GetPrinter(ipAddress, snmpInfo);
        }

        /// <summary>
        /// Records the printer count a releaser reports, with the caller's address; the reply is
        /// empty on success and the error text otherwise.
        /// </summary>
        public string ReleaserPrinters(string releaserLicensePrinters)
        {
            // The try covers parsing, address lookup and processing, so any failure in them
            // becomes the returned message instead of a fault.
            try
            {
                // A JSON text of null yields a null parameter, and the property assignment below
                // then throws; that exception is caught like any other.
                var parameter = JsonConvert.DeserializeObject<ReleaserLicensePrinters>(releaserLicensePrinters);
                object endpoint = null;
                // OperationContext.Current is null when the method is called outside a WCF
                // request. The ?. then skips the lookup, and endpoint also stays null when the
                // property is absent.
                OperationContext.Current?.IncomingMessageProperties.TryGetValue(RemoteEndpointMessageProperty.Name, out endpoint);
                // The as cast leaves the address null when no RemoteEndpointMessageProperty was
                // found, so the license record is processed without an address.
                parameter.IpAddress = (endpoint as RemoteEndpointMessageProperty)?.Address;
                new LicensesManager().ProcessReleaserLicensePrinters(parameter);
                // An empty string is the success reply; callers tell success from failure by
                // whether text came back.
                return string.Empty;
            }
            catch (System.Exception ex)
            {
                // Only the message is returned, not the exception type or stack, so the caller
                // gets text rather than a fault.
                return ex.Message;
            }
        }

        /// <summary>
        /// Neither this service nor the business layer keeps results between calls (every
        /// operation reads the cache database anew), so there is nothing to drop.
        /// </summary>
        public void CleanWcfCache()
        {
        }

        /// <summary>
        /// See <see cref="CleanWcfCache"/>.
        /// </summary>
        public void CleanBusinessCache()
        {
        }
    }
}
