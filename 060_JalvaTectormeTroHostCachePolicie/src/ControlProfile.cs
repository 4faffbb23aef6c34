/*
 * Answers print-client requests that arrive as JSON strings and returns JSON strings: it
 * authorizes local or remote print jobs, prices jobs, and builds session and user information.
 * Each public method deserializes its arguments and swaps the credential's domain for the one
 * mapped by the domain-rules service from the IoC container. It then drives managers built fresh
 * for that call, such as policies, quotas, sessions and users, and serializes a result object.
 * Print authorization runs in this order: database check, printer lookup, policy loading and
 * processing, toner-saving flags, then a quota debit. When the debit returns -1 it is retried
 * after forcing mono, then duplex, then both, before the job is marked quotasExceeded. The print
 * and session-information methods turn caught exceptions into serialized AccessError objects.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using tormeTro.Host.Domain.ResultModule;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.JSONResults;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.CryptoRijndaelManaged;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.Models;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.SaveToner;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using System.Globalization;
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;
using PrinterDevice = JalvaTec.tormeTro.Host.Cache.Business.PrinterDevice;
using Settings = JalvaTec.tormeTro.Host.Cache.Business.Settings;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    /// <summary>
    /// The class has no fields, so one instance can serve many calls; each method creates its own
    /// services and managers.
    /// </summary>
    public class ControlProfile
    {
        /// <summary>
        /// Authorizes jobs for a printer identified by serial number, MAC and address. It returns a
        /// serialized AccessAuthenticateResultToPrint, or a serialized AccessError when one of the
        /// caught exceptions occurs.
        /// </summary>
        public string GetUserProfileLocalPrint(string machineStrongName, string user, string printer, string job)
        {
            // Culture is set up before anything below fetches ResourceHelper strings.
            GlobalizationSettings.InitializeCulture();

            var databaseTestService = new DatabaseTestService();
            // The database check runs before the try block. When it fails, its Failure text is
            // returned unchanged rather than wrapped in an AccessError.
            Result<string, bool> databaseAnswer = databaseTestService.IsWorking();

            if (databaseAnswer.IsFailure)
            {
                return databaseAnswer.Failure;
            }   

            try
            {
                // These three calls are inside the try block, so malformed JSON reaches the final
                // catch and comes back as an AccessError carrying the parser's message.
                var objAccessUserCredential = JsonConvert.DeserializeObject<AccessUserCredential>(user);
                var objAccessPrinterInfo = JsonConvert.DeserializeObject<AccessPrinterInfo>(printer);
                var objAccessJobInfo = JsonConvert.DeserializeObject<AccessJobInfo>(job);

                // The logon is trimmed before any lookup that uses it. A null logon throws here
                // and is reported through the generic catch.
                objAccessUserCredential.logon = objAccessUserCredential.logon.Trim();

                IUserDomainRulesService service = IoC.GetInstance().Get<IUserDomainRulesService>();
                // From here on every lookup uses the rule-mapped domain instead of the one the
                // client sent: policies, quotas and the user for email alerts.
                objAccessUserCredential.domainName = service.GetRuleDomainName(objAccessUserCredential.domainName);

                var objAccessAuthenticateResultToPrint = new AccessAuthenticateResultToPrint();

                var objLocalPrinterManager = new LocalPrinterManager(objAccessPrinterInfo);
                // The device can be null, as the check further down shows. It is passed as it is
                // to policy loading, policy processing and every DebitJob call.
                PrinterDevice printerDevice = objLocalPrinterManager.GetPrinter();

                var objPoliciesManager = new PoliciesManager();
                // Policies must be loaded before processing, because Process reads PolicyList from
                // this manager.
                objPoliciesManager.LoadPolicyList(printerDevice, objAccessUserCredential);

                var objPoliciesManagerProcessor = new PoliciesProcessor(printerDevice);
                // Process returns the authorization list that the quota stages below read and
                // change through index 0. It also leaves JobAuthorizationStatus and PolicyDeny on
                // the processor, and the next line and the quota gate read them.
                objAccessAuthenticateResultToPrint.jobAuthorizationList = objPoliciesManagerProcessor.Process(objAccessJobInfo.jobs, objPoliciesManager.PolicyList, objAccessUserCredential);
                objAccessAuthenticateResultToPrint.jobAuthorizationStatus = objPoliciesManagerProcessor.JobAuthorizationStatus;

                //Verificar se a impressora está forçando cor
                if (printerDevice != null)
                {
                    // When no device was found, forceColor keeps its default value in the result.
                    objAccessAuthenticateResultToPrint.forceColor = printerDevice.ForceColor;
                }

                //Verificar se a impressora está em modelo de economia de toner
                var saveTonerManager = new SaveTonerManager(IoC.GetInstance().Get<ISaveTonerService>(), IoC.GetInstance().Get<IServerSettingsService>(), IoC.GetInstance().Get<IPrintersService>());
                // The toner-saving flags are set whatever the policy or quota outcome. The
                // percentage is looked up by the same serial number, MAC and address used to find
                // the printer.
                if(saveTonerManager.IsSaveTonerEnabled())
                {
                    objAccessAuthenticateResultToPrint.saveTonerRuleEnabled = true;
                    objAccessAuthenticateResultToPrint.savingPercentage = saveTonerManager.GetPrinterSavingPercentage(objAccessPrinterInfo.serialNumber, objAccessPrinterInfo.macAddress,objAccessPrinterInfo.address);
                }

                // The quota manager is built from the mapped credential. Its QuotaInfo decides
                // whether quotas are kept per printer.
                var objQuotaManager = new QuotasManager(objAccessUserCredential, false);

                // With per-printer quotas, the registered Printer must be attached to the quota
                // manager before DebitJob runs. A lookup that returns null aborts the request with
                // PrinterNotRegisteredException, which the catch below turns into an AccessError.
                if (objQuotaManager.QuotaInfo.QuotaObjectType == QuotaObjectTypes.Printers)
                {
                    try
                    {
                        var printersService = IoC.GetInstance().Get<IPrintersService>();
                        objQuotaManager.Printer = printersService.GetPrinter(objAccessPrinterInfo.serialNumber, objAccessPrinterInfo.macAddress, objAccessPrinterInfo.address);
                        
                        if (objQuotaManager.Printer == null)
                        {
                            throw new PrinterNotRegisteredException("Printer is not registered on database.");
                        }
                    }
                    catch (ArgumentException error)
                    {
                        // An ArgumentException from the printer lookup is rewrapped so that it
                        // reaches its own catch and reports that exception's description and id.
                        throw new Cache.Common.Exceptions.InvalidPrinterModelException(error.Message);
                    }
                }

                // Quota is only debited when policy processing did not deny the job. A denied job
                // keeps the status set by the processor and never reaches DebitJob.
                if (!objPoliciesManagerProcessor.PolicyDeny)
                {

                    // A return of -1 is the only value that starts the fallback stages below. If
                    // it is still -1 after all of them, the status becomes quotasExceeded.
                    int codeDebit = objQuotaManager.DebitJob(objAccessJobInfo, printerDevice, objAccessAuthenticateResultToPrint.jobAuthorizationList);

                    if (codeDebit == -1)
                    {
                        // codeDebitAux holds the latest debit result through the three fallback
                        // stages, and each stage runs only while it is still -1.
                        int codeDebitAux = codeDebit;

                        string behaviorMono = "";
                        int notifyMono = 0;

                        string behaviorDuplex = "";
                        int notifyDuplex = 0;

                        // These flags record whether the mono stage and the duplex stage were
                        // eligible. The combined stage further down needs both to be true.
                        bool sugestMono = false;
                        bool sugestDuplex = false;

                        // The mono stage is eligible when any action on the first job
                        // authorization has behavior "sugest" or type "convertToMono". Only
                        // jobAuthorizationList[0] is examined, so an empty list throws here and
                        // ends in the generic catch.
                        if (objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyActions.Any(quotaDebitse => quotaDebitse.action.behavior == "sugest" || quotaDebitse.action.actionType == "convertToMono"))
                        {
                            sugestMono = true;
                            // The test holds when monoDiscount is positive. For example, cost 10
                            // and discount 4 give 6 < 10, so the stage retries; a discount of 0
                            // gives 10 < 10, which is false, and the stage is skipped.
                            if (objAccessAuthenticateResultToPrint.jobAuthorizationList[0].jobCost - objAccessAuthenticateResultToPrint.jobAuthorizationList[0].monoDiscount < objAccessAuthenticateResultToPrint.jobAuthorizationList[0].jobCost)
                            {

                                // Only the first convertToMono action is changed. Its behavior and
                                // notify are saved first, then set to "required" and 1, and the
                                // job is given the coercive-conversion message and a "warning"
                                // allowance.
                                foreach (PolicyAction objAction in objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyActions)
                                {
                                    if (objAction.action.actionType == "convertToMono")
                                    {
                                        behaviorMono = objAction.action.behavior;
                                        notifyMono = objAction.action.notify;
                                        objAction.action.behavior = "required";
                                        objAction.action.notify = 1;
                                        objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyMessage = ResourceHelper.GetString("CoerciveConversionMono");
                                        objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyAllowance = "warning";

                                        break;
                                    }
                                }

                                // The debit is retried with the same authorization list, which now
                                // carries the required mono conversion.
                                codeDebitAux = objQuotaManager.DebitJob(objAccessJobInfo, printerDevice, objAccessAuthenticateResultToPrint.jobAuthorizationList);

                                if (codeDebitAux == -1)
                                {
                                    // After a failed retry, the job info is read again from the
                                    // original JSON string so the next stage starts from the job
                                    // as the client sent it. The mono action then gets its saved
                                    // behavior and notify back.
                                    objAccessJobInfo = JsonConvert.DeserializeObject<AccessJobInfo>(job);

                                    foreach (PolicyAction objAction in objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyActions)
                                    {
                                        if (objAction.action.actionType == "convertToMono")
                                        {
                                            //Reset setting to policy values
                                            objAction.action.behavior = behaviorMono;
                                            objAction.action.notify = notifyMono;
                                            break;
                                        }
                                    }
                                }
                            }                            
                        }

                        // The duplex stage runs when the mono stage was not eligible, was skipped
                        // for lack of a discount, or its retry also returned -1.
                        if (codeDebitAux == -1)
                        {

                            // The rule is the same as for mono but with convertToDuplex. Any
                            // action whose behavior is "sugest" satisfies both checks, so a single
                            // such action sets both flags.
                            if (objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyActions.Any(quotaDebitse => quotaDebitse.action.behavior == "sugest" || quotaDebitse.action.actionType == "convertToDuplex"))
                            {

                                sugestDuplex = true;
                                // This is the same sign test applied to duplexDiscount. For
                                // example, cost 10 and duplexDiscount 2 give 8 < 10, so the retry
                                // happens.
                                if (objAccessAuthenticateResultToPrint.jobAuthorizationList[0].jobCost - objAccessAuthenticateResultToPrint.jobAuthorizationList[0].duplexDiscount < objAccessAuthenticateResultToPrint.jobAuthorizationList[0].jobCost)
                                {
                                    // Only the first convertToDuplex action is made "required"
                                    // with notify 1, and the job's message and allowance are set
                                    // as in the mono stage.
                                    foreach (PolicyAction objAction in objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyActions)
                                    {
                                        if (objAction.action.actionType == "convertToDuplex")
                                        {
                                            objAction.action.behavior = "required";
                                            objAction.action.notify = 1;
                                            objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyMessage = ResourceHelper.GetString("CoerciveConversionMono");
                                            objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyAllowance = "warning";

                                            break;
                                        }
                                    }

                                    // This is the second retry, with the duplex conversion now
                                    // required in the list.
                                    codeDebitAux = objQuotaManager.DebitJob(objAccessJobInfo, printerDevice, objAccessAuthenticateResultToPrint.jobAuthorizationList);

                                    if (codeDebitAux == -1)
                                    {
                                        // After a failed duplex retry, the job info is read again
                                        // from the original JSON before the combined stage.
                                        objAccessJobInfo = JsonConvert.DeserializeObject<AccessJobInfo>(job);

                                        foreach (PolicyAction objAction in objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyActions)
                                        {
                                            if (objAction.action.actionType == "convertToDuplex")
                                            {
                                                objAction.action.behavior = behaviorDuplex;
                                                objAction.action.notify = notifyDuplex;
                                                break;
                                            }
                                        }
                                    }
                                }                                 

                            } 

                        }

                        // The combined stage needs three things: the debit still failing, both
                        // earlier stages eligible, and a positive duplexMonoDiscount. For example,
                        // cost 10 and duplexMonoDiscount 6 give 4 < 10, so both conversions are
                        // tried together.
                        if(codeDebitAux == -1 && sugestDuplex && sugestMono &&
                            objAccessAuthenticateResultToPrint.jobAuthorizationList[0].jobCost - objAccessAuthenticateResultToPrint.jobAuthorizationList[0].duplexMonoDiscount < objAccessAuthenticateResultToPrint.jobAuthorizationList[0].jobCost
                            ){
                            
                            // There is no break in this loop, so every convertToDuplex and every
                            // convertToMono action becomes "required" with notify 1.
                            foreach (PolicyAction objAction in objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyActions)
                            {
                                if (objAction.action.actionType == "convertToDuplex")
                                {
                                    objAction.action.behavior = "required";
                                    objAction.action.notify = 1;
                                }

                                if (objAction.action.actionType == "convertToMono")
                                {
                                    objAction.action.behavior = "required";
                                    objAction.action.notify = 1;
                                }
                            }

                            objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyMessage = ResourceHelper.GetString("CoerciveConversionMono");
                            objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyAllowance = "warning";

                            // This is the final debit attempt, with both conversions required.
                            codeDebitAux = objQuotaManager.DebitJob(objAccessJobInfo, printerDevice, objAccessAuthenticateResultToPrint.jobAuthorizationList);

                            if (codeDebitAux == -1)
                            {
                                // After a failed final attempt, the job info is read again from
                                // the original JSON. That fresh copy is what SendEmailAlert later
                                // receives.
                                objAccessJobInfo = JsonConvert.DeserializeObject<AccessJobInfo>(job);

                                foreach (PolicyAction objAction in objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyActions)
                                {
                                    if (objAction.action.actionType == "convertToDuplex")
                                    {
                                        objAction.action.behavior = behaviorDuplex;
                                        objAction.action.notify = notifyDuplex;
                                        break;
                                    }
                                }
                            }
                        }

                        // When every attempt returned -1, the status becomes quotasExceeded and
                        // replaces the processor's status. policyDeniedId is zeroed on every
                        // authorization in the list, not only the first.
                        if (codeDebitAux == -1)
                        {
                            
                            objAccessAuthenticateResultToPrint.jobAuthorizationStatus = "quotasExceeded"; 
                           
                            foreach (JobAuthorization jobAuthorization in objAccessAuthenticateResultToPrint.jobAuthorizationList)
                            {
                                jobAuthorization.policyDeniedId = 0;
                            }
                        }
                    }
                }

                //notificar usuário por e-mail
                if (Settings.NotifyUserByEmail && objAccessAuthenticateResultToPrint.jobAuthorizationStatus.ToLower() != "success")
                {
                    // The alert is sent only when NotifyUserByEmail is on and the status differs
                    // from "success" in any letter case. Most of SendEmailAlert runs inside its
                    // own try, so a mail failure is logged and the JSON is still returned.
                    SendEmailAlert(objAccessAuthenticateResultToPrint, objAccessUserCredential, objAccessJobInfo);
                }

                // Both balances are read after all debit attempts, so the result shows the quota
                // as it stands once those attempts are done.
                objAccessAuthenticateResultToPrint.corporateActualQuota = objQuotaManager.GetCorporativeBalance();
                objAccessAuthenticateResultToPrint.privateActualQuota = objQuotaManager.GetPrivateBalance();


                return JsonConvert.SerializeObject(objAccessAuthenticateResultToPrint);
            }

            catch (PrinterNotRegisteredException er)
            {
                // Each specific exception becomes an AccessError with its own description and id.
                // They must stay above the final catch for Exception, or they would never be
                // reached.
                return JsonConvert.SerializeObject(new AccessError() { errorDescription = er.ErrorDescription, errorId = er.ErrorId });
            }

            catch (Cache.Common.Exceptions.InvalidPrinterModelException er)
            {
                return JsonConvert.SerializeObject(new AccessError() { errorDescription = er.ErrorDescription, errorId = er.ErrorId });
            }

            catch (HostCommunicationException er)
            {
                // This exception type exposes its id through the member named Erroid.
                return JsonConvert.SerializeObject(new AccessError() { errorDescription = er.ErrorDescription, errorId = er.Erroid });
            }

            catch (Exception ex)
            {
                // Any other exception is returned with its message and a fixed errorId.
                return JsonConvert.SerializeObject(new AccessError() { errorDescription = ex.Message, errorId = 1100000 });
            }
        }


        /// <summary>
        /// Prices each job with no policies, printer or debit, and returns the list with the
        /// current balances. There is no try block, so JSON or service errors reach the caller as
        /// exceptions instead of an AccessError.
        /// </summary>
        public string GetJobCost(string userCredential, string jobInfo)
        {  
            DatabaseTestService databaseTestService = new DatabaseTestService();
            Result<string, bool> databaseAnswer = databaseTestService.IsWorking();

            if (databaseAnswer.IsFailure)
            {
                return databaseAnswer.Failure;
            }
            
            AccessJobInfo objAccessJobInfo = JsonConvert.DeserializeObject<AccessJobInfo>(jobInfo);

            var objAccessAuthenticateResultToPrint = new AccessAuthenticateResultToPrint();

            AccessUserCredential objAccessUserCredential = JsonConvert.DeserializeObject<AccessUserCredential>(userCredential);
            IUserDomainRulesService service = IoC.GetInstance().Get<IUserDomainRulesService>();
            objAccessUserCredential.domainName = service.GetRuleDomainName(objAccessUserCredential.domainName);

            // The list is created here because no policy processor fills it in this method.
            objAccessAuthenticateResultToPrint.jobAuthorizationList = new List<JobAuthorization>();

            var objQuotaManager = new QuotasManager(objAccessUserCredential, false);

            // The balances are read before any costing, and nothing here debits them.
            objAccessAuthenticateResultToPrint.corporateActualQuota = objQuotaManager.GetCorporativeBalance();
            objAccessAuthenticateResultToPrint.privateActualQuota = objQuotaManager.GetPrivateBalance();

            foreach (Job job in objAccessJobInfo.jobs)
            {
                var jobAuthorization = new JobAuthorization();
                // Calculate always receives a null device in this method.
                PrinterDevice printerDevice = null;

                var objJobCostCalculator = new JobCostCalculator();
                jobAuthorization.jobCost = objJobCostCalculator.Calculate(job, printerDevice);

                // Each cost entry carries the job's jobId so the caller can match it to its job.
                jobAuthorization.jobId = job.jobId;

                objAccessAuthenticateResultToPrint.jobAuthorizationList.Add(jobAuthorization);

            }
            
            return JsonConvert.SerializeObject(objAccessAuthenticateResultToPrint);
        }


        /// <summary>
        /// Follows the same flow as the local-print method for a printer identified by server and
        /// share name. Culture is not initialized here, toner saving is looked up by share, and
        /// there is no separate catch for InvalidPrinterModelException.
        /// </summary>
        public string GetUserProfileRemotePrint(string machineStrongName, string user, string printer, string job)
        {
            var databaseTestService = new DatabaseTestService();
            Result<string, bool> databaseAnswer = databaseTestService.IsWorking();

            if (databaseAnswer.IsFailure)
            {
                return databaseAnswer.Failure;
            }

            try
            {
                var objAccessUserCredential = JsonConvert.DeserializeObject<AccessUserCredential>(user);
                var objAccessRemotePrinterInfo = JsonConvert.DeserializeObject<AccessRemotePrinterInfo>(printer);
                var objAccessJobInfo = JsonConvert.DeserializeObject<AccessJobInfo>(job);

                // Trimming happens before the domain mapping and every lookup, as in the local
                // method; a null logon throws into the generic catch.
                objAccessUserCredential.logon = objAccessUserCredential.logon.Trim();

                IUserDomainRulesService service = IoC.GetInstance().Get<IUserDomainRulesService>();
                objAccessUserCredential.domainName = service.GetRuleDomainName(objAccessUserCredential.domainName);

                var objAccessAuthenticateResultToPrint = new AccessAuthenticateResultToPrint();

                var objRemotePrinterManager = new RemotePrinterManager(objAccessRemotePrinterInfo);
                // The device comes from the remote printer info, and it can be null just like on
                // the local path.
                PrinterDevice printerDevice = objRemotePrinterManager.GetPrinter();

                var objPoliciesManager = new PoliciesManager();
                objPoliciesManager.LoadPolicyList(printerDevice, objAccessUserCredential);

                var objPoliciesManagerProcessor = new PoliciesProcessor(printerDevice);
                // The processor's list and status come before any quota step and are the ones the
                // fallback stages below change.
                objAccessAuthenticateResultToPrint.jobAuthorizationList = objPoliciesManagerProcessor.Process(objAccessJobInfo.jobs, objPoliciesManager.PolicyList, objAccessUserCredential);
                objAccessAuthenticateResultToPrint.jobAuthorizationStatus = objPoliciesManagerProcessor.JobAuthorizationStatus;

                //Verificar se a impressora está forçando cor
                if (printerDevice != null)
                {
                    objAccessAuthenticateResultToPrint.forceColor = printerDevice.ForceColor;
                }

                //Verificar se a impressora está em modelo de economia de toner
                var saveTonerManager = new SaveTonerManager(IoC.GetInstance().Get<ISaveTonerService>(), IoC.GetInstance().Get<IServerSettingsService>(), IoC.GetInstance().Get<IPrintersService>());
                if(saveTonerManager.IsSaveTonerEnabled())
                {
                    objAccessAuthenticateResultToPrint.saveTonerRuleEnabled = true;
                    // The saving percentage is found by server and share name instead of serial,
                    // MAC and address.
                    objAccessAuthenticateResultToPrint.savingPercentage = saveTonerManager.GetPrinterSavingPercentageBySharedName(objAccessRemotePrinterInfo.server, objAccessRemotePrinterInfo.shared);
                }
                
                var objQuotaManager = new QuotasManager(objAccessUserCredential, false);
                //Alteracao para poder aplicar a cota por impressora
                Printer pclPrinter = IoC.GetInstance().Get<IPrintersService>().GetPrinterBySharedName($@"{objAccessRemotePrinterInfo.server}\{objAccessRemotePrinterInfo.shared}");
                objQuotaManager.Printer = pclPrinter;
                // Only per-printer quotas reject an unregistered printer. For other quota types a
                // null Printer is attached and processing goes on.
                if (objQuotaManager.QuotaInfo.QuotaObjectType == QuotaObjectTypes.Printers && pclPrinter == null)
                {
                    throw new PrinterNotRegisteredException("Printer is not registered on database.");
                }

                // As on the local path, a policy denial skips every quota debit.
                if (!objPoliciesManagerProcessor.PolicyDeny)
                {
                    int codeDebit = objQuotaManager.DebitJob(objAccessJobInfo, printerDevice, objAccessAuthenticateResultToPrint.jobAuthorizationList);

                    // The fallback sequence is the same as in the local method: mono, then duplex,
                    // then both, each retried only while the debit result is -1.
                    if (codeDebit == -1)
                    {
                        int codeDebitAux = codeDebit;

                        string behaviorMono = "";
                        int notifyMono = 0;

                        string behaviorDuplex = "";
                        int notifyDuplex = 0;

                        bool sugestMono = false;
                        bool sugestDuplex = false;

                        // Mono eligibility reads only the first authorization, as above, so an
                        // empty list throws into the generic catch.
                        if (objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyActions.Any(quotaDebitse => quotaDebitse.action.behavior == "sugest" || quotaDebitse.action.actionType == "convertToMono"))
                        { 
                            sugestMono = true;
                            // This is the positive-discount test. For example, cost 8 and
                            // monoDiscount 3 give 5 < 8, so the retry happens.
                            if (objAccessAuthenticateResultToPrint.jobAuthorizationList[0].jobCost - objAccessAuthenticateResultToPrint.jobAuthorizationList[0].monoDiscount < objAccessAuthenticateResultToPrint.jobAuthorizationList[0].jobCost)
                            {
                                foreach (PolicyAction objAction in objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyActions)
                                {
                                    // The first convertToMono action's behavior and notify are
                                    // saved before it is forced to "required" with notify 1.
                                    if (objAction.action.actionType == "convertToMono")
                                    {
                                        behaviorMono = objAction.action.behavior;
                                        notifyMono = objAction.action.notify;
                                        objAction.action.behavior = "required";
                                        objAction.action.notify = 1;
                                        objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyMessage = ResourceHelper.GetString("CoerciveConversionMono");
                                        objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyAllowance = "warning";

                                        break;
                                    }
                                }

                                // This retry carries the forced mono conversion in the same list.
                                codeDebitAux = objQuotaManager.DebitJob(objAccessJobInfo, printerDevice, objAccessAuthenticateResultToPrint.jobAuthorizationList);

                                if (codeDebitAux == -1)
                                {
                                    // The job info is read again from the original JSON so the
                                    // next stage does not start from a job the failed attempt
                                    // used.
                                    objAccessJobInfo = JsonConvert.DeserializeObject<AccessJobInfo>(job);

                                    foreach (PolicyAction objAction in objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyActions)
                                    {
                                        if (objAction.action.actionType == "convertToMono")
                                        {
                                            objAction.action.behavior = behaviorMono;
                                            objAction.action.notify = notifyMono;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // The duplex stage runs whenever the debit is still failing, whether or
                        // not the mono stage ran.
                        if (codeDebitAux == -1)
                        {
                            if (objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyActions.Any(quotaDebitse => quotaDebitse.action.behavior == "sugest" || quotaDebitse.action.actionType == "convertToDuplex"))
                            {
                                sugestDuplex = true;
                                // This is the same positive-discount test, applied to
                                // duplexDiscount.
                                if (objAccessAuthenticateResultToPrint.jobAuthorizationList[0].jobCost - objAccessAuthenticateResultToPrint.jobAuthorizationList[0].duplexDiscount < objAccessAuthenticateResultToPrint.jobAuthorizationList[0].jobCost)
                                {
                                    foreach (PolicyAction objAction in objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyActions)
                                    {
                                        if (objAction.action.actionType == "convertToDuplex")
                                        {
                                            objAction.action.behavior = "required";
                                            objAction.action.notify = 1;
                                            objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyMessage = ResourceHelper.GetString("CoerciveConversionMono");
                                            objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyAllowance = "warning";

                                            break;
                                        }
                                    }

                                    // This is the duplex retry.
                                    codeDebitAux = objQuotaManager.DebitJob(objAccessJobInfo, printerDevice, objAccessAuthenticateResultToPrint.jobAuthorizationList);

                                    if (codeDebitAux == -1)
                                    {
                                        objAccessJobInfo = JsonConvert.DeserializeObject<AccessJobInfo>(job);

                                        foreach (PolicyAction objAction in objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyActions)
                                        {
                                            if (objAction.action.actionType == "convertToDuplex")
                                            {
                                                objAction.action.behavior = behaviorDuplex;
                                                objAction.action.notify = notifyDuplex;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The combined stage needs both stages to have been eligible and a
                        // positive duplexMonoDiscount.
                        if (codeDebitAux == -1 && sugestDuplex && sugestMono &&
                               objAccessAuthenticateResultToPrint.jobAuthorizationList[0].jobCost - objAccessAuthenticateResultToPrint.jobAuthorizationList[0].duplexMonoDiscount < objAccessAuthenticateResultToPrint.jobAuthorizationList[0].jobCost
                               )
                        {
                            // Every matching action is forced, not only the first of each type.
                            foreach (PolicyAction objAction in objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyActions)
                            {
                                if (objAction.action.actionType == "convertToDuplex")
                                {
                                    objAction.action.behavior = "required";
                                    objAction.action.notify = 1;
                                }

                                if (objAction.action.actionType == "convertToMono")
                                {
                                    objAction.action.behavior = "required";
                                    objAction.action.notify = 1;
                                }
                            }

                            objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyMessage = ResourceHelper.GetString("CoerciveConversionMono");
                            objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyAllowance = "warning";

                            // This is the last debit attempt on the remote path.
                            codeDebitAux = objQuotaManager.DebitJob(objAccessJobInfo, printerDevice, objAccessAuthenticateResultToPrint.jobAuthorizationList);

                            if (codeDebitAux == -1)
                            {
                                objAccessJobInfo = JsonConvert.DeserializeObject<AccessJobInfo>(job);

                                foreach (PolicyAction objAction in objAccessAuthenticateResultToPrint.jobAuthorizationList[0].policyActions)
                                {
                                    if (objAction.action.actionType == "convertToDuplex")
                                    {
                                        objAction.action.behavior = behaviorDuplex;
                                        objAction.action.notify = notifyDuplex;
                                        break;
                                    }
                                }
                            }
                        }

                        // The final failure marks the request quotasExceeded and zeroes
                        // policyDeniedId on every authorization.
                        if (codeDebitAux == -1)
                        {
                            objAccessAuthenticateResultToPrint.jobAuthorizationStatus = "quotasExceeded";
                           
                            foreach (JobAuthorization jobAuthorization in objAccessAuthenticateResultToPrint.jobAuthorizationList)
                            {
                                jobAuthorization.policyDeniedId = 0;
                            }
                        }
                    }
                }

                //notificar usuário por e-mail
                if (Settings.NotifyUserByEmail && objAccessAuthenticateResultToPrint.jobAuthorizationStatus.ToLower() != "success")
                {
                    // The alert receives the job info as it stands after any re-reads from the
                    // original JSON.
                    SendEmailAlert(objAccessAuthenticateResultToPrint, objAccessUserCredential, objAccessJobInfo);
                }

                // The balances are taken after all debit attempts, as on the local path.
                objAccessAuthenticateResultToPrint.corporateActualQuota = objQuotaManager.GetCorporativeBalance();
                objAccessAuthenticateResultToPrint.privateActualQuota = objQuotaManager.GetPrivateBalance();

                return JsonConvert.SerializeObject(objAccessAuthenticateResultToPrint);
            }

            catch (PrinterNotRegisteredException er)
            {
                // A printer missing from the per-printer quota check is returned here as an
                // AccessError.
                return JsonConvert.SerializeObject(new AccessError() { errorDescription = er.ErrorDescription, errorId = er.ErrorId });
            }

            catch (HostCommunicationException er)
            {
                return JsonConvert.SerializeObject(new AccessError() { errorDescription = er.ErrorDescription, errorId = er.Erroid });
            }

            catch (Exception ex)
            {
                // Any other exception, including JSON errors, is returned with its message and the
                // fixed errorId.
                return JsonConvert.SerializeObject(new AccessError() { errorDescription = ex.Message, errorId = 1100000 });
            }
        }

        /// <summary>
        /// Builds a reduced session summary from a credential alone, with no printer. There is no
        /// database check and no try block, so failures reach the caller as exceptions.
        /// </summary>
        public string GetCompcatSession(string userCredential)
        {
            AccessUserCredential objAccessUserCredential = JsonConvert.DeserializeObject<AccessUserCredential>(userCredential);

            // When encryptSerialization is set, the logon and domain arrive encrypted and are
            // decrypted before any other use.
            if (objAccessUserCredential.encryptSerialization)
            {
                objAccessUserCredential.logon = CryptoRijndaelManagedHelper.Decrypt(objAccessUserCredential.logon);
                objAccessUserCredential.domainName = CryptoRijndaelManagedHelper.Decrypt(objAccessUserCredential.domainName);
            }

            // sessionDomain keeps the domain as sent, after decryption but before the rule
            // mapping, and the session manager receives it. The credential itself carries the
            // mapped name.
            var sessionDomain = objAccessUserCredential.domainName;

            IUserDomainRulesService service = IoC.GetInstance().Get<IUserDomainRulesService>();
            objAccessUserCredential.domainName = service.GetRuleDomainName(objAccessUserCredential.domainName);

            SessionManager sessionManager = new SessionManager();
            var userManager = new UserManager();
            var user = userManager.GetUserByUserCredential(objAccessUserCredential);
            // The session is processed with a null printer device.
            sessionManager.Process(sessionDomain, objAccessUserCredential, null, user);

            QuotasManager objQuotaManager = new QuotasManager(objAccessUserCredential, false);
            // The request's encryptSerialization flag is passed on to the builder.
            AccessAuthenticateResultToSession objAccessAuthenticateResultToSession = AuthenticateResultToSessionBuilder.Build(user, sessionManager, objQuotaManager, objAccessUserCredential.encryptSerialization);

            // Only part of the full session result is copied. The corporate and private quota
            // objects shrink to their enabled flags, so a null quota object would throw here.
            return JsonConvert.SerializeObject(new AccessCompactSession
            {
                userInfo = objAccessAuthenticateResultToSession.userInfo,
                releaseStorageQuota = objAccessAuthenticateResultToSession.releaseStorageQuota,
                hasMfdPolicies = objAccessAuthenticateResultToSession.hasMFDPolicies,
                hasPrintPolicies = objAccessAuthenticateResultToSession.hasPrintPolicies,
                corporateQuotaEnabled = objAccessAuthenticateResultToSession.corporateActualQuota.enabled,
                privateQuotaEnabled = objAccessAuthenticateResultToSession.privateActualQuota.enabled,
                billingAccountEnabled = objAccessAuthenticateResultToSession.billingAccountEnable,
                billingPrivateEnabled = objAccessAuthenticateResultToSession.billingPrivateEnable,
                allowedEmptyAccount = objAccessAuthenticateResultToSession.allowedEmptyAccount,
                allowAddPrepaidCard = objAccessAuthenticateResultToSession.allowAddPrepaidCard,
                isCorporativePrepaidCard = objAccessAuthenticateResultToSession.isCorporativePrepaidCard
            });
        }

        /// <summary>
        /// Builds the full session result. The serialNumber argument can be a plain serial number,
        /// a JSON object with an objectName, or a JSON PrinterModel without one.
        /// </summary>
        public string GetSessionInformation(string serialNumber, string userCredential)
        {
            var databaseTestService = new DatabaseTestService();
            Result<string, bool> databaseAnswer = databaseTestService.IsWorking();

            if (databaseAnswer.IsFailure)
            {
                return databaseAnswer.Failure;
            }

            try
            {
                AccessUserCredential objAccessUserCredential = JsonConvert.DeserializeObject<AccessUserCredential>(userCredential);

                if (objAccessUserCredential.encryptSerialization)
                {
                    objAccessUserCredential.logon = CryptoRijndaelManagedHelper.Decrypt(objAccessUserCredential.logon);
                    objAccessUserCredential.domainName = CryptoRijndaelManagedHelper.Decrypt(objAccessUserCredential.domainName);
                }

                var sessionDomain = objAccessUserCredential.domainName;

                IUserDomainRulesService service = IoC.GetInstance().Get<IUserDomainRulesService>();
                objAccessUserCredential.domainName = service.GetRuleDomainName(objAccessUserCredential.domainName);

                // The quota manager is created before the printer is known, and its Printer is
                // assigned below when one is identified.
                var objQuotaManager = new QuotasManager(objAccessUserCredential, false);

                JObject objJson = null;

                try
                {
                    // JObject.Parse throws on anything that is not a JSON object, so a bare serial
                    // number leaves objJson null.
                    objJson = JObject.Parse(serialNumber);
                }
                catch
                {
                    //ignorado, se não conseguir parsear será json como legado ou somente o numero de serie
                }

                if (objJson != null)
                {
                    Printer objPrinter;

                    var printersServices = IoC.GetInstance().Get<IPrintersService>();

                    // objectName is compared after lowercasing, so "Access_PrinterInfo" and
                    // "access_printerinfo" both match. An unknown name throws and comes back as an
                    // AccessError.
                    if(objJson.TryGetValue("objectName", out var firstPart))
                    {
                        var firstPartStr = firstPart.ToString().ToLower();

                        if (firstPartStr.Equals("access_printerinfo"))
                        {
                            // The whole argument is deserialized again as AccessPrinterInfo, and
                            // the printer is found by serial, MAC and address.
                            AccessPrinterInfo objPrinterInfo = JsonConvert.DeserializeObject<AccessPrinterInfo>(serialNumber);
                            objPrinter = printersServices.GetPrinter(objPrinterInfo.serialNumber, objPrinterInfo.macAddress, objPrinterInfo.address);
                        }
                        else if (firstPartStr.Equals("access_remoteprinterinfo"))
                        {
                            AccessRemotePrinterInfo objRemotePrinterInfo = JsonConvert.DeserializeObject<AccessRemotePrinterInfo>(serialNumber);
                            // The remote form finds the printer by "server\share", built as in the
                            // remote-print method.
                            objPrinter = printersServices.GetPrinterBySharedName($@"{objRemotePrinterInfo.server}\{objRemotePrinterInfo.shared}");
                        }
                        else
                        {
                            throw new Exception("Invalid printer object!");
                        }

                        // Clearing the argument means the objectName forms never look up a
                        // PrinterDevice below; their printer only goes to the quota manager.
                        serialNumber = string.Empty;
                    }
                    else
                    {
                        PrinterModel printerModel = null;

                        // JSON without objectName is read as a PrinterModel. Its SerialNumber
                        // replaces the argument, so the device lookup below uses that serial.
                        printerModel = JsonHelper.Deserialize<PrinterModel>(serialNumber, (CultureInfo)null, false);

                        serialNumber = printerModel.SerialNumber;

                        objPrinter = printersServices.GetPrinter(printerModel.SerialNumber, printerModel.MacAddress, printerModel.AddressName);
                    }

                    // The printer can be null when it is not registered; nothing here rejects
                    // that.
                    objQuotaManager.Printer = objPrinter;
                }
                else if (objQuotaManager.QuotaInfo.QuotaObjectType == QuotaObjectTypes.Printers)
                {
                    // A plain serial number gives no printer record. Per-printer quotas therefore
                    // cannot be served, and the request fails with an AccessError.
                    throw new Exception("Client incompatible with printer quotas!");
                }

                // The device repository comes from the cache's legacy container, not the main IoC
                // container used above.
                var repositorioPrinterDevice = Cache.Business.LegacyIoC.CacheRepositoryIoC.GetInstance().Get<Cache.Business.DataAccess.Repositorio.Interfaces.IRepositorioPrinterDevice>();

                PrinterDevice printerDevice = null;

                // An empty serial number leaves the device null, as in both objectName forms.
                if(!string.IsNullOrEmpty(serialNumber))
                {
                    printerDevice = repositorioPrinterDevice.RetrieveBySerialNumber(serialNumber);
                }

                SessionManager sessionManager = new SessionManager();
                var userManager = new UserManager();
                var user = userManager.GetUserByUserCredential(objAccessUserCredential);
                // As in GetCompcatSession, the session is processed with the unmapped
                // sessionDomain and the mapped credential.
                sessionManager.Process(sessionDomain, objAccessUserCredential, printerDevice, user);

                // The full session result is serialized, with encryption following the request's
                // flag.
                return JsonConvert.SerializeObject(AuthenticateResultToSessionBuilder.Build(user, sessionManager, objQuotaManager, objAccessUserCredential.encryptSerialization));
            }

            catch (HostCommunicationException er)
            {
                return JsonConvert.SerializeObject(new AccessError() { errorDescription = er.ErrorDescription, errorId = er.Erroid });
            }

            catch (Exception ex)
            {
                return JsonConvert.SerializeObject(new AccessError() { errorDescription = ex.Message, errorId = 1100000 });
            }
        }

        /// <summary>
        /// Returns a user's logon and domain, plus email and full name when the user is known
        /// locally. Every value set is encrypted. There is no try block, so errors reach the
        /// caller.
        /// </summary>
        public String GetUserInfo(string userCredential)
        {
            AccessUserCredential objAccessUserCredential = JsonConvert.DeserializeObject<AccessUserCredential>(userCredential);

            // Encrypted input is decrypted before the domain mapping, as in the session methods.
            if (objAccessUserCredential.encryptSerialization)
            {
                objAccessUserCredential.logon = CryptoRijndaelManagedHelper.Decrypt(objAccessUserCredential.logon);
                objAccessUserCredential.domainName = CryptoRijndaelManagedHelper.Decrypt(objAccessUserCredential.domainName);
            }

            IUserDomainRulesService service = IoC.GetInstance().Get<IUserDomainRulesService>();
            objAccessUserCredential.domainName = service.GetRuleDomainName(objAccessUserCredential.domainName);

            var userManager = new UserManager();

            User user;

            user = userManager.GetUserByUserCredential(objAccessUserCredential);

            var result = new AccessUserAuthenticateResult();

            result.objectName = "Access_UserUserInfoResult";
            // The result is always marked as encrypted, whatever encryptSerialization the request
            // carried.
            result.encryptSerialization = true;

            if (user != null)
            {
                // For a known user, the logon and domain come from the stored user record, not
                // from the credential.
                result.userInfo.logon = CryptoRijndaelManagedHelper.Encrypt(user.LogonName);
                result.userInfo.domain = CryptoRijndaelManagedHelper.Encrypt(user.Domain.Name);

                result.userInfo.properties = new UserProperties
                {
                    email = CryptoRijndaelManagedHelper.Encrypt(user.Email),
                    fullName = CryptoRijndaelManagedHelper.Encrypt(user.FullName)
                };
            }
            else
            {
                // For an unknown user, the directory is searched with the domain plus ";" as the
                // server list and the logon as the pattern. For example, domain "CORP" and logon
                // "user1" give "CORP;" and "user1".
                var directoryUsers = new UsersManager();

                var serversList = objAccessUserCredential.domainName + ";";
                var searchPattern = objAccessUserCredential.logon;

                var servers = directoryUsers.GetUsers(serversList, searchPattern);

                if (servers != null)
                {
                    var userses = JsonConvert.DeserializeObject<AccessUsers>(servers);

                    foreach (var accessUsers in from userses1 in userses.userList
                                                where userses1.logon == objAccessUserCredential.logon
                                                select userses1)
                    {
                        result.userInfo.logon = accessUsers.email;
                        result.userInfo.domain = accessUsers.fullName;
                    }
                }

                // Whatever the directory search produced, the logon and domain are finally set to
                // the encrypted credential values, and no properties are filled.
                result.userInfo.logon = CryptoRijndaelManagedHelper.Encrypt(objAccessUserCredential.logon);
                result.userInfo.domain = CryptoRijndaelManagedHelper.Encrypt(objAccessUserCredential.domainName);
            }

            return JsonConvert.SerializeObject(result);
        }


        /// <summary>
        /// Mails the user about a failed authorization. Only the statuses quotasExceeded and
        /// policyIssues produce mail, and exceptions inside the try are written to the event log
        /// instead of being thrown.
        /// </summary>
        private void SendEmailAlert(AccessAuthenticateResultToPrint objAccessAuthenticateResultToPrint, AccessUserCredential objAccessUserCredential, AccessJobInfo objAccessJobInfo)
        {
            string strServerOrigin = HostEmailSettings.EmailOrigin;
            string strServerAddress = HostEmailSettings.EmailServerAddress;
            string strServerPort = HostEmailSettings.EmailServerPort;
            string strAsAuthenticationUser = HostEmailSettings.EmailAuthenticationUser;
            string strAsAuthenticationPass = HostEmailSettings.EmailAuthenticationPass;
            bool bAsAuthenticationWithSSL = HostEmailSettings.EmailAuthenticationWithSSL;
            string strServerBCC = HostEmailSettings.EmailCopyTo;

            // The settings reads and the title lookup run before the try, so exceptions there
            // reach the calling print method.
            string emailMessageTitle = ResourceHelper.GetString("EmailNotifycationTitle");

            try
            {
                var sendEmail = new HostSendEmail(strServerOrigin, strServerAddress, strServerPort, strAsAuthenticationUser, strAsAuthenticationPass, bAsAuthenticationWithSSL);

                var objUserManager = new UserManager();

                // The user is found again from the mapped credential.
                var objUser = objUserManager.GetUserByUserCredential(objAccessUserCredential);


                // With a default email configured, Email is replaced by it while OwnEmail keeps
                // the user's address. The messages below go to OwnEmail either way.
                if (HasDefaultEmail())
                {
                    objUser.OwnEmail = objUser.Email;
                    objUser.Email = GetDefaultEmail();
                }
                else
                {
                    objUser.OwnEmail = objUser.Email;
                }

                //verifica se o e-mail do usuário foi retornado. 
                if (objUser != null && !string.IsNullOrEmpty(objUser.OwnEmail))
                {
                    //verifica se as cotas foram excedidas
                    if (objAccessAuthenticateResultToPrint.jobAuthorizationStatus == "quotasExceeded")
                    {
                        // A quota failure sends one message listing every job title, each followed
                        // by a comma, then a carriage return and the ExpiredQuota text. A copy
                        // goes to the configured EmailCopyTo address.
                        sendEmail.SendEmail(objUser.OwnEmail,
                            strServerBCC, emailMessageTitle,
                            GetJobsName(objAccessJobInfo) + 
                            "\r" + ResourceHelper.GetString("ExpiredQuota"),
                            string.Empty);
                    }

                    //verifica se existe algum conflito com as policies aplicadas
                    if (objAccessAuthenticateResultToPrint.jobAuthorizationStatus == "policyIssues")
                    {
                        // Policy issues send a separate message for each authorization whose
                        // allowance is "denied", pairing that job's title with its policy message.
                        foreach (var jobAuthorization in objAccessAuthenticateResultToPrint.jobAuthorizationList)
                        {
                            if (jobAuthorization.policyAllowance == "denied")
                            {
                                sendEmail.SendEmail(objUser.OwnEmail, strServerBCC, emailMessageTitle,
                                getJobNameById(jobAuthorization.jobId, objAccessJobInfo) + 
                                "\r" + jobAuthorization.policyMessage,
                                string.Empty);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //grava log da exception não tratada no event viewer.
                EventLog.WriteEntry("JalvaTec tormeTro Host-alert email ", ex.Message);
            }
        }

        /// <summary>
        /// Returns the first job whose jobId matches, as its title plus a comma, for example
        /// "Report,", or "" when none matches.
        /// </summary>
        private string getJobNameById(int jobId, AccessJobInfo objAccessJobInfo)
        {
            foreach (var job in objAccessJobInfo.jobs)
            {
                if (job.jobId == jobId)
                {
                    return (job.docTitle + ",");
                }
            }

            return "";
        }

        /// <summary>
        /// Joins every job title with a trailing comma; for example, titles "A" and "B" give
        /// "A,B,". An empty job list gives "".
        /// </summary>
        private string GetJobsName(AccessJobInfo objAccessJobInfo)
        {
            string jobsName = "";

            foreach (var job in objAccessJobInfo.jobs)
            {
                jobsName = jobsName + job.docTitle + ",";
            }

            return jobsName;
        }

        /// <summary>
        /// A missing HasDefaultEmail parameter counts as false. Otherwise the stored value goes
        /// through Convert.ToBoolean, and if it throws, the catch in SendEmailAlert logs it.
        /// </summary>
        protected bool HasDefaultEmail()
        {
            var repositorioParameters = new tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO.RepositorioAdoParameters();
            var hasDefaultEmailParameter = repositorioParameters.Retrieve("HasDefaultEmail");

            if (hasDefaultEmailParameter == null)
            {
                return false;
            }

            return Convert.ToBoolean(hasDefaultEmailParameter.Value);
        }

        /// <summary>
        /// A missing DefaultEmail parameter gives an empty string. Each call builds a new
        /// repository and queries it separately from HasDefaultEmail.
        /// </summary>
        protected string GetDefaultEmail()
        {
            var repositorioParameters = new tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO.RepositorioAdoParameters();
            var defaultEmailParameter = repositorioParameters.Retrieve("DefaultEmail");

            if (defaultEmailParameter == null)
            {
                return string.Empty;
            }

            return defaultEmailParameter.Value;
        }
    }
}
