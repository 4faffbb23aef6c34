/*
 * Serves cached cost accounts to client callers as JSON strings: every account with the current
 * sync marker, a chosen set given as a JSON list of ids, or a single account. Each method reads
 * through repositories resolved from CacheRepositoryIoC and reports any exception as an
 * AccessError with id 1100000. A missing account yields id 1103001. The two GetAccounts overloads
 * first run the database check and return its failure text unchanged, while GetAccount skips that
 * check.
 */
using Newtonsoft.Json;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.JSONResults;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class Accounts
    {
        /// <summary>
        /// Returns every account plus newUpdateID, which is read from the "CacheCostAccounts"
        /// control record, or 0 when that record does not exist, so a caller can store it as its
        /// sync marker.
        /// </summary>
        public string GetAccounts(string deviceSerialNumber, int lastUpdateId)
        {
            try
            {
                var testService = new DatabaseTestService();
                var validationResult = testService.IsWorking();
                if (validationResult.IsFailure)
                {
                    return validationResult.Failure;
                }

                IRepositorioControlUpdate rc = CacheRepositoryIoC.GetInstance().Get<IRepositorioControlUpdate>();
                IRepositorioAccount ra = CacheRepositoryIoC.GetInstance().Get<IRepositorioAccount>();

                ControlUpdate controlUpdate = rc.RetrieveByControlIdName("CacheCostAccounts");

                AccessAccounts ret = new AccessAccounts();
                List<Account> accounts = new List<Account>();
                accounts = ra.RetrieveAll();

                ret.newUpdateID = (controlUpdate != null) ? controlUpdate.Value : 0;
                ret.data = accounts;

                return JsonConvert.SerializeObject(ret);
            }
            catch (Exception ex)
            {
                return JsonConvert.SerializeObject(new AccessError { errorDescription = ex.Message, errorId = 1100000 });
            }
        }

        /// <summary>
        /// Expects a JSON integer array such as "[3,7]". Accounts are looked up in that order, and
        /// the first id with no account aborts the whole reply, so a reply never holds a partial
        /// list. Malformed JSON throws and is reported through the catch as error 1100000.
        /// </summary>
        public string GetAccounts(string accountIdList)
        {
            try
            {
                var testService = new DatabaseTestService();
                var validationResult = testService.IsWorking();
                if (validationResult.IsFailure)
                {
                    return validationResult.Failure;
                }

                IRepositorioAccount ra = CacheRepositoryIoC.GetInstance().Get<IRepositorioAccount>();
                List<int> accountIds = JsonConvert.DeserializeObject<List<int>>(accountIdList);
                AccessAccounts ret = new AccessAccounts();

                foreach (int accountId in accountIds)
                {
                    Account account = ra.Retrieve(accountId);
                    if (account != null)
                    {
                        ret.data.Add(account);
                    }
                    else
                    {
                        return JsonConvert.SerializeObject(new AccessError { errorDescription = "Conta não Encontrada: " + accountId.ToString(), errorId = 1103001 });
                    }
                }

                return JsonConvert.SerializeObject(ret);
            }
            catch (Exception ex)
            {
                return JsonConvert.SerializeObject(new AccessError { errorDescription = ex.Message, errorId = 1100000 });
            }
        }

        public string GetAccount(int accountId)
        {
            try
            {
                Account account = CacheRepositoryIoC.GetInstance().Get<IRepositorioAccount>().Retrieve(accountId);
                AccessAccounts ret = new AccessAccounts();

                if (account != null)
                {
                    ret.data.Add(account);
                    return JsonConvert.SerializeObject(ret);
                }
            }
            catch (Exception ex)
            {
                return JsonConvert.SerializeObject(new AccessError { errorDescription = ex.Message, errorId = 1100000 });
            }
            // Reached only when the lookup returned null. Unlike the list overload, this message
            // does not include the id.
            return JsonConvert.SerializeObject(new AccessError { errorDescription = "Conta não Encontrada", errorId = 1103001 });
        }
    }
}
