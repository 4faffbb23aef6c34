/*
 * Relays account queries from DCS service callers to the local access service, using a new
 * WcfChannel for each call. Each method returns the service's string reply, or the exception's
 * message in its place if anything throws.
 */
using System;
using JalvaTec.DCS.Services;

namespace JalvaTec.tormeTro.Host.Cache.ProxyDCS
{
    [DCSServiceClass()]
    public class Accounts
    {
        [DCSServiceMethod()]
        public static string GetAccounts(string deviceSerialNumber, int lastUpdateID)
        {
            try
            {
                using WcfChannel objWcfChannel = new WcfChannel();
                return objWcfChannel.GetAccounts(deviceSerialNumber, lastUpdateID);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// This overload shares the name GetAccounts with the method above but reaches the
        /// service's GetAccountsList, so the argument's type picks the operation.
        /// </summary>
        [DCSServiceMethod()]
        public static string GetAccounts(string accountIdList)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                return channel.GetAccounts(accountIdList);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        [DCSServiceMethod()]
        public static string GetAccount(int accountId)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                return channel.GetAccount(accountId);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
