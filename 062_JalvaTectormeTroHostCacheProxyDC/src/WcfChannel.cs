/*
 * Builds a NetTcpBinding with 40-second timeouts and maximal size quotas, then points a
 * ChannelFactory<IAccessService> at a fixed localhost endpoint. Each service operation gets one
 * method that forwards its arguments to the channel. The constructor must finish before any call,
 * and Dispose ends the instance, so relay methods create it per call, mostly in using
 * declarations. Two local names differ from the operations they reach: the one-string GetAccounts
 * calls GetAccountsList, and the two-string GetPrinter calls GetPrinterWithSnmpInfo.
 */
using System;
using System.ServiceModel;
using JalvaTec.tormeTro.Host.Cache.ProxyDCS.AccessService;

namespace JalvaTec.tormeTro.Host.Cache.ProxyDCS
{
    /// <summary>
    /// A thin wrapper over one channel to the policy service's IAccessService. Each relay call
    /// builds a new instance, so the binding, factory and channel are created per call and never
    /// shared; disposing it closes them.
    /// </summary>
    public class WcfChannel : IDisposable
    {
        /// <summary>
        /// These fields are public and reassignable, but the factory is built from them in the
        /// constructor, so changing them afterwards does not redirect an existing instance.
        /// </summary>
        public NetTcpBinding MyBinding;
        public EndpointAddress MyEndpoint;
        /// <summary>
        /// Built once per instance from MyBinding and MyEndpoint; Dispose closes or aborts it.
        /// </summary>
        readonly ChannelFactory<IAccessService> _myChannelFactory;
        /// <summary>
        /// The proxy returned by CreateChannel: every forwarding method calls through it, and
        /// Dispose casts it to IClientChannel to close it.
        /// </summary>
        readonly IAccessService _wcfClient1;

        public WcfChannel()
        {
            // Each timeout is new TimeSpan(0, 0, 40), which is 40 seconds. On a client,
            // SendTimeout bounds the whole request-reply call, so a service slower than 40 s makes
            // the forwarded call throw, and most relays turn that into their result text. Size and
            // reader quotas are Int32.MaxValue (2,147,483,647), so large replies are not rejected
            // for size. MaxBufferSize matches MaxReceivedMessageSize, as buffered transfer
            // requires. Security stays at the NetTcpBinding default, so the service must accept
            // it.
            MyBinding = new NetTcpBinding()
            {
                MaxReceivedMessageSize = Int32.MaxValue,
                SendTimeout = new TimeSpan(0, 0, 40),
                OpenTimeout = new TimeSpan(0, 0, 40),
                ReceiveTimeout = new TimeSpan(0, 0, 40),
                CloseTimeout = new TimeSpan(0, 0, 40),
                MaxBufferSize = Int32.MaxValue,
                MaxBufferPoolSize = Int32.MaxValue,
                ListenBacklog = 1000,
                MaxConnections = 1000,
                ReaderQuotas =
                {
                    MaxStringContentLength = Int32.MaxValue,
                    MaxArrayLength = Int32.MaxValue,
                    MaxBytesPerRead = Int32.MaxValue,
                    MaxDepth = Int32.MaxValue,
                    MaxNameTableCharCount = Int32.MaxValue
                }
            };

            // The address is fixed at host localhost, port 56561, so the access service must
            // listen on this machine at this path. Nothing reads the address from configuration.
            MyEndpoint = new EndpointAddress("net.tcp://localhost:56561/JalvaTec.tormeTro.Host.Cache.Policies.WCFService/AccessService/");
            _myChannelFactory = new ChannelFactory<IAccessService>(MyBinding, MyEndpoint);
            // Creating the proxy does not connect; the TCP connection opens on the first forwarded
            // call, so an unreachable service surfaces as an exception from that call rather than
            // here.
            _wcfClient1 = _myChannelFactory.CreateChannel();
        }

        /// <summary>
        /// Closes the channel and its factory, so the connection to the service ends with the
        /// call; a channel the call left faulted cannot close and is aborted instead.
        /// </summary>
        public void Dispose()
        {
            // Close can wait up to CloseTimeout, 40 seconds, and if it throws, the catch falls
            // back to Abort.
            try
            {
                ((IClientChannel)_wcfClient1).Close();
                // The channel is closed before its factory, so if the channel's Close throws, the
                // factory's Close is skipped and the catch aborts both.
                _myChannelFactory.Close();
            }
            catch (Exception)
            {
                ((IClientChannel)_wcfClient1).Abort();
                // Abort ends both objects without the graceful handshake, and the caught exception
                // is discarded, so Dispose does not pass a Close failure on to the caller.
                _myChannelFactory.Abort();
            }
        }

        public string GetAccounts(string deviceSerialNumber, int lastUpdateId)
        {
            return _wcfClient1.GetAccounts(deviceSerialNumber, lastUpdateId);
        }

        /// <summary>
        /// This local overload of GetAccounts reaches the service operation GetAccountsList.
        /// </summary>
        public string GetAccounts(string accountIdList)
        {
            return _wcfClient1.GetAccountsList(accountIdList);
        }

        public string GetAccount(int accountId)
        {
            return _wcfClient1.GetAccount(accountId);
        }

        internal string AddCardByUser(string deviceSerialNumber, string userCredential, string cardInformation)
        {
            return _wcfClient1.AddCardByUser(deviceSerialNumber, userCredential, cardInformation);
        }

        /// <summary>
        /// Returns the service's reply unchanged; the Authentication callers replace any exception
        /// with a fixed error object.
        /// </summary>
        internal string AuthenticateUser(string deviceSerialNumber, string userAuthentication)
        {
            return _wcfClient1.AuthenticateUser(deviceSerialNumber, userAuthentication);
        }

        internal string AuthenticateUserToSession(string deviceSerialNumber, string userAuthentication)
        {
            return _wcfClient1.AuthenticateUserToSession(deviceSerialNumber, userAuthentication);
        }

        internal string GetAuthorization(string deviceSerialNumber, string userCredential, string targetBilling, int accountId)
        {
            return _wcfClient1.GetAuthorization(deviceSerialNumber, userCredential, targetBilling, accountId);
        }

        internal string GetJobsAuthorizations(string deviceSerialNumber, string userCredential, string jobs, int reviewedPolicies)
        {
            return _wcfClient1.GetJobsAuthorizations(deviceSerialNumber, userCredential, jobs, reviewedPolicies);
        }

        internal string CancelJob(string deviceSerialNumber, string quotaTransaction, string jobs)
        {
            return _wcfClient1.CancelJob(deviceSerialNumber, quotaTransaction, jobs);
        }

        internal string GetSessionInformation(string deviceSerialNumber, string userCredential)
        {
            return _wcfClient1.GetSessionInformation(deviceSerialNumber, userCredential);
        }

        internal string GetUserProfileLocalPrint(string machineStrongName, string userCredential, string printerInfo, string jobInfo)
        {
            return _wcfClient1.GetUserProfileLocalPrint(machineStrongName, userCredential, printerInfo, jobInfo);
        }

        internal string GetUserProfileRemotePrint(string machineStrongName, string userCredential, string printerInfo, string jobInfo)
        {
            return _wcfClient1.GetUserProfileRemotePrint(machineStrongName, userCredential, printerInfo, jobInfo);
        }

        internal string GetCompcatSession(string userCredential)
        {
            return _wcfClient1.GetCompcatSession(userCredential);
        }

        public string GetUserInfo(string userCredential)
        {
            return _wcfClient1.GetUserInfo(userCredential);
        }

        public string GetJobCost(string userCredential, string jobInfo)
        {
            return _wcfClient1.GetJobCost(userCredential, jobInfo);
        }

        internal string GetControlSettings(string machineStrongName, string machineName, string machineAddress, string macAddress)
        {
            return _wcfClient1.GetControlSettings(machineStrongName, machineName, machineAddress, macAddress);
        }

        internal string GetControlSettings52(string machineStrongName, string machineName, string machineAddress, string macAddress)
        {
            return _wcfClient1.GetControlSettings52(machineStrongName, machineName, machineAddress, macAddress);
        }

        /// <summary>
        /// Parameters are positional: lastUpdateId fills the contract's lastPrinterGroupUpdateId.
        /// </summary>
        internal string GetCosts(int lastUpdateId, int lastPrinterUpdateId)
        {
            return _wcfClient1.GetCosts(lastUpdateId, lastPrinterUpdateId);
        }

        public string GetEmbeddedSettings(string serialNumber)
        {
            return _wcfClient1.GetEmbeddedSettings(serialNumber);
        }

        internal string DebitJob(string deviceSerialNumber, string userCredential, string jobInfo, int forceDebit)
        {
            return _wcfClient1.DebitJob(deviceSerialNumber, userCredential, jobInfo, forceDebit);
        }

        internal string AddQuotaCard(string userAuthentication, string cardData)
        {
            return _wcfClient1.AddQuotaCard(userAuthentication, cardData);
        }

        public string GetQuotaHistory(string userCredential, string initialTime, string endTime, int isCorporative)
        {
            return _wcfClient1.GetQuotaHistory(userCredential, initialTime, endTime, isCorporative);
        }

        internal string GetUsers(string domains, string filter)
        {
            return _wcfClient1.GetUsers(domains, filter);
        }

        internal string GetUserByEmail(string userEmail)
        {
            return _wcfClient1.GetUserByEmail(userEmail);
        }

        internal string GetDomains()
        {
            return _wcfClient1.GetDomains();
        }

        internal string GetGroups(string domain, string filter)
        {
            return _wcfClient1.GetGroups(domain, filter);
        }

        internal byte IsMember(string domain, string group, string userLogon)
        {
            // The service's byte result is passed through without conversion.
            return _wcfClient1.IsMember(domain, group, userLogon);
        }

        internal string GetInfo(string deviceSerialNumber, string userCredential)
        {
            return _wcfClient1.GetInfo(deviceSerialNumber, userCredential);
        }

        internal string GetPrinter(string ipAddress)
        {
            return _wcfClient1.GetPrinter(ipAddress);
        }

        internal string GetPrinter(string ipAddress, string snmpInfo)
        {
            // The two-argument GetPrinter reaches GetPrinterWithSnmpInfo.
            return _wcfClient1.GetPrinterWithSnmpInfo(ipAddress, snmpInfo);
        }

        public string ReleaserPrinters(string releaserLicensePrinters)
        {
            return _wcfClient1.ReleaserPrinters(releaserLicensePrinters);
        }

        internal void CleanWcfCache()
        {
            // Returns nothing, so success shows only as the absence of an exception.
            _wcfClient1.CleanWcfCache();
        }

        internal void CleanBusinessCache()
        {
            _wcfClient1.CleanBusinessCache();
        }
    }
}
