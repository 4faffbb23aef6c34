/*
 * Runs three quota operations that each take a JSON user credential and return a JSON string. Each
 * one decrypts logon and domain when the credential says they are encrypted, then maps the domain
 * through the domain rules service. DebitJob finds the printer, has QuotasManager debit the job
 * and turns the integer result into a status with balances. AddQuotaCard sends the card data to
 * the host through SyncQuotas, parses the reply and credits the local quota. GetQuotaHistory
 * forwards the query to the mobile web service.
 */
using Newtonsoft.Json;
using JalvaTec.tormeTro.Host._360.Domain.ICC.CreditsMonitorModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.CryptoRijndaelManaged;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.AddQuotaCardUtils;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.HostUtils;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.MobileUtils;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.Models;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.SharedQuotaUtils;
using JalvaTec.tormeTro.Host.Cache.Quota.Cache;
using JalvaTec.tormeTro.Host.Cache.Sync.DC;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using System;
using System.Globalization;
using System.Text;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class Quota
    {
        /// <summary>
        /// Returns a serialized AccessQuotaDebit on success, or an AccessError when an exception is
        /// caught. Only forceDebit equal to 1 makes QuotasManager force the debit; any other value
        /// passes false.
        /// </summary>
        public string DebitJob(string deviceSerialNumber, string userCredential, string jobInfo, int forceDebit)
        {
            try
            {
                // Logon information.
                AccessUserCredential userInfo = JsonConvert
                    .DeserializeObject<AccessUserCredential>(userCredential);

                // Decryption must come before the domain rule lookup, or the rules service would
                // receive ciphertext instead of the domain name.
                if (userInfo.encryptSerialization)
                {
                    userInfo.logon = CryptoRijndaelManagedHelper.Decrypt(userInfo.logon);
                    userInfo.domainName = CryptoRijndaelManagedHelper.Decrypt(userInfo.domainName);
                }

                var userDomainRuleService = IoC.GetInstance().Get<IUserDomainRulesService>();
                // From here on the mapped domain name is used, both by QuotasManager and by the
                // shared quota account lookup.
                userInfo.domainName = userDomainRuleService.GetRuleDomainName(userInfo.domainName);

                // Job info.
                AccessJobInfo jobData = JsonConvert
                    .DeserializeObject<AccessJobInfo>(jobInfo);

                // Printers cache.
                IRepositorioPrinterDevice printerDevice = CacheRepositoryIoC.GetInstance()
                    .Get<IRepositorioPrinterDevice>();

                QuotasManager quotasManager = new QuotasManager(userInfo, forceDebit == 1);
                AccessQuotaDebit response = new AccessQuotaDebit();

                PrinterModel printer = null;
                try
                {
                    // deviceSerialNumber may hold either a JSON PrinterModel or a plain serial
                    // number. A failed parse is swallowed, so printer stays null and the raw
                    // string is used as the serial in the cache lookup.
                    printer = JsonHelper.Deserialize<PrinterModel>(deviceSerialNumber);
                }
                catch { }

                if (printer != null)
                {
                    // Replaces the JSON text with its serial, so the printer device cache lookup
                    // below gets a plain serial in both cases.
                    deviceSerialNumber = printer.SerialNumber;

                    // A registered printer is required only when quotas are kept per printer.
                    // GetPrinter matches on serial, MAC address and address name.
                    if (quotasManager.QuotaInfo.QuotaObjectType == QuotaObjectTypes.Printers)
                    {
                        var printerService = IoC.GetInstance().Get<IPrintersService>();

                        try
                        {
                            quotasManager.Printer = printerService.GetPrinter(
                                         printer.SerialNumber,
                                         printer.MacAddress,
                                         printer.AddressName);

                            if (quotasManager.Printer == null)
                            {
                                // A missing registration is reported through the
                                // PrinterNotRegisteredException handler below, which returns that
                                // exception's ErrorDescription and ErrorId.
                                throw new PrinterNotRegisteredException("Printer is not registered on database.");
                            }
                        }
                        catch (ArgumentException ex)
                        {
                            // Argument errors from the printer lookup are rethrown with the same
                            // message, so the caller gets the InvalidPrinterModelException error
                            // id.
                            throw new InvalidPrinterModelException(ex.Message);
                        }
                    }
                }

                // The SharedQuotas flag in the cached quota info chooses between the shared and
                // the per-user response shapes below.
                var quotaInfo = CacheRepositoryIoC.GetInstance()
                        .Get<IRepositorioQuotaInfo>()
                        .Retrieve();

                var pDevice = printerDevice.RetrieveBySerialNumber(deviceSerialNumber);

                // The result is mapped as 1 to "success", 0 to "successAndWarning" and -1 to
                // "denied". Any other value leaves status unset, and the balances are still filled
                // in.
                var debitJobResponse = quotasManager.DebitJob(jobData, pDevice, null);
                switch (debitJobResponse)
                {
                    case 1:
                        response.status = "success";
                        break;
                    case 0:
                        response.status = "successAndWarning";
                        break;
                    case -1:
                        response.status = "denied";
                        // With shared quotas a denial is still reported as "success", but both
                        // balances come back enabled and blocked. The early return skips the
                        // balance lookup and transactionId.
                        if (quotaInfo.SharedQuotas)
                        {
                            response.status = "success";
                            response.corporativeBalance = new NewBalance("page"); //to block the page
                            response.corporativeBalance.enabled = true;
                            response.corporativeBalance.block = true;

                            response.privateBalance = new NewBalance("page"); //to block the page
                            response.privateBalance.enabled = true;
                            response.privateBalance.block = true;

                            return Newtonsoft.Json.JsonConvert.SerializeObject(response);
                        }
                        break;
                }

                if (quotaInfo.SharedQuotas)
                {
                    SharedQuotaHelper shQuotaHelper = new SharedQuotaHelper();
                    QuotaInfo quotaInfoTemp = CacheRepositoryIoC.GetInstance().Get<IRepositorioQuotaInfo>().Retrieve();
                    int accountId = 0;
                    // Only the first job's accountId is used. An empty job list leaves accountId
                    // at 0.
                    foreach (Job job in jobData.jobs)
                    {
                        accountId = job.accountId;
                        break;
                    }
                    response.corporativeBalance = shQuotaHelper.GetAccoutQuota(userInfo.logon, userInfo.domainName, accountId, quotaInfoTemp);
                    response.corporativeBalance.enabled = true;
                    // In shared mode the private balance is always sent back blocked.
                    response.privateBalance = new NewBalance("page") { block = true };
                }
                else
                {
                    // Balances are read after the debit, so they already include it. transactionId
                    // is set only in this branch.
                    response.corporativeBalance = quotasManager.GetCorporativeBalance();
                    response.privateBalance = quotasManager.GetPrivateBalance();

                    response.transactionId = quotasManager.TransactionId;
                }
                return Newtonsoft.Json.JsonConvert.SerializeObject(response);
            }
            catch (PrinterNotRegisteredException ex)
            {
                return JsonConvert.SerializeObject(new AccessError()
                {
                    errorDescription = ex.ErrorDescription,
                    errorId = ex.ErrorId
                });
            }
            catch (InvalidPrinterModelException ex)
            {
                return JsonConvert.SerializeObject(new AccessError()
                {
                    errorDescription = ex.ErrorDescription,
                    errorId = ex.ErrorId
                });
            }
            catch(HostCommunicationException ex)
            {
                return JsonConvert.SerializeObject(new AccessError()
                {
                    errorDescription = ex.ErrorDescription,
                    errorId = ex.Erroid
                });
            }
            catch (Exception ex)
            {
                // Any other failure returns the exception message with the fixed error id 1100000.
                return JsonConvert.SerializeObject(new AccessError()
                {
                    errorDescription = ex.Message,
                    errorId = 1100000
                });
            }
        }

        public string AddQuotaCard(string userCredential, string cardData)
        {
            try
            {
                // User info.
                AccessUserCredential userInfo = JsonConvert
                    .DeserializeObject<AccessUserCredential>(userCredential);

                if (userInfo.encryptSerialization)
                {
                    userInfo.logon = CryptoRijndaelManagedHelper.Decrypt(userInfo.logon);
                    userInfo.domainName = CryptoRijndaelManagedHelper.Decrypt(userInfo.domainName);
                }

                var userDomainRuleService = IoC.GetInstance().Get<IUserDomainRulesService>();
                userInfo.domainName = userDomainRuleService.GetRuleDomainName(userInfo.domainName);

                AccessQuotaCardAddition accessQuotaCardAddition = new AccessQuotaCardAddition();
                // Crediting never uses the forced mode here.
                QuotasManager quotasManager = new QuotasManager(userInfo, false);

                // Enterprise key.
                string enterpriseKey = HostSettings.GetEnterpriseKey();

                SyncQuotas syncQuotas = new SyncQuotas();

                string initials = "Network:" + userInfo.domainName + "\\" + userInfo.logon;

                var result = syncQuotas.InsertCredit(enterpriseKey, cardData, initials);

                // Parse Host result.
                var parser = new AddQuotaCardJsonHelper();
                // A parsed result that is not AddQuotaSuccess is cast to AddQuotaError further
                // down. If the cast fails, the general handler returns the exception message.
                var resultParsed = parser.Parse((string)result);

                // Error description and code to send.
                string errorResult = "";
                // This default is also returned with an empty description when AddCredits reports
                // false.
                int errorCode = 1100000;

                if (resultParsed is AddQuotaSuccess)
                {
                    AddQuotaSuccess success = (AddQuotaSuccess)resultParsed;
                    // CardValue is parsed with the invariant culture, so "12.50" becomes 12.5
                    // whatever the server locale. It goes through double before becoming decimal.
                    accessQuotaCardAddition.cardValue = (decimal)Convert.ToDouble(success.CardValue, CultureInfo.InvariantCulture);

                    // Add credits.
                    if (quotasManager.AddCredits(accessQuotaCardAddition.cardValue, Convert.ToBoolean(success.IsCorporativePrepaidCard)))
                    {
                        // Return balance.
                        if (Convert.ToBoolean(success.IsCorporativePrepaidCard))
                        {
                            // A corporate prepaid card returns the corporate balance and sets
                            // isCorporative to true.
                            accessQuotaCardAddition.newBalance = quotasManager.GetCorporativeBalance();
                            accessQuotaCardAddition.isCorporative = true;

                            return Newtonsoft.Json.JsonConvert.SerializeObject(accessQuotaCardAddition);
                        }

                        // Any other card returns the private balance and leaves isCorporative at
                        // its default.
                        accessQuotaCardAddition.newBalance = quotasManager.GetPrivateBalance();
                        return Newtonsoft.Json.JsonConvert.SerializeObject(accessQuotaCardAddition);
                    }
                }
                else
                {
                    errorResult = ((AddQuotaError)resultParsed).ErrorDescription;

                    // A host ErrorStatus of "0" keeps the default code, so "0" gives 1100000,
                    // while "42" gives 42.
                    if (Convert.ToInt32(((AddQuotaError)resultParsed).ErrorStatus) != 0)
                    {
                        errorCode = Convert.ToInt32(((AddQuotaError)resultParsed).ErrorStatus);
                    }
                }

                // Return Access error.
                return JsonConvert.SerializeObject(new AccessError()
                {
                    errorDescription = errorResult,
                    errorId = errorCode
                });
            }
            catch (HostCommunicationException ex)
            {
                // Host communication failures pass the exception's Erroid through as the error id.
                return JsonConvert.SerializeObject(new AccessError()
                {
                    errorDescription = ex.ErrorDescription,
                    errorId = ex.Erroid
                });
            }
            catch (Exception ex)
            {
                return JsonConvert.SerializeObject(new AccessError()
                {
                    errorDescription = ex.Message,
                    errorId = 1100000
                });
            }
        }

        /// <summary>
        /// Returns the web service's history string. initialTime must match "yyyy/MM/dd HH:mm:ss"
        /// exactly. Any nonzero isCorporative becomes true.
        /// </summary>
        public string GetQuotaHistory(string userCredential, string initialTime, string endTime, int isCorporative)
        {
            // Parsing, decryption and domain mapping run outside the try, so their exceptions
            // reach the caller instead of becoming a GetQuotasHistoryError.
            AccessUserCredential userInfo = JsonConvert
                  .DeserializeObject<AccessUserCredential>(userCredential);

            if (userInfo.encryptSerialization)
            {
                userInfo.logon = CryptoRijndaelManagedHelper.Decrypt(userInfo.logon);
                userInfo.domainName = CryptoRijndaelManagedHelper.Decrypt(userInfo.domainName);
            }

            var userDomainRuleService = IoC.GetInstance().Get<IUserDomainRulesService>();
            userInfo.domainName = userDomainRuleService.GetRuleDomainName(userInfo.domainName);
            try
            {
                WsMobile webService = new WsMobile();

                // Enterprise information.
                string enterpriseKey = HostSettings.GetEnterpriseKey();
                string initials = string.Format("{0}\\{1}", userInfo.domainName, userInfo.logon);

                DateTime initialTimestamp = DateTime.ParseExact(initialTime, "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);

                return (string)webService.GetQuotaHistory(enterpriseKey, Convert.ToBase64String(Encoding.UTF8.GetBytes(initials)), initialTimestamp, Convert.ToBoolean(isCorporative));
            }
            catch (Exception ex)
            {
                // The error object carries only the exception message, with no error id.
                return JsonConvert.SerializeObject(new GetQuotasHistoryError { errorDescription = ex.Message });
            }
        }
    }
}
