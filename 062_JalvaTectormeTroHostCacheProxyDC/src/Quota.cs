/*
 * Relays quota operations (job debits, quota-card additions and quota history) to the access
 * service over WcfChannels created for each call. Each method returns the service's string, or the
 * exception message on failure.
 */
using System;
using JalvaTec.DCS.Services;

namespace JalvaTec.tormeTro.Host.Cache.ProxyDCS
{
    [DCSServiceClass()]
    public class Quota
    {
        [DCSServiceMethod()]
        public static string DebitJob(string deviceSerialNumber, string userCredential, string jobInfo, int forceDebit)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                // forceDebit travels as a plain int, and no value is checked or interpreted here.
                return channel.DebitJob(deviceSerialNumber, userCredential, jobInfo, forceDebit);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        [DCSServiceMethod()]
        public static string AddQuotaCard(string userAuthentication, string carId)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                // carId is forwarded as the service's cardData argument.
                return channel.AddQuotaCard(userAuthentication, carId);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        [DCSServiceMethod()]
        public static string GetQuotaHistory(string userCredential, string initialTime, string endTime, int isCorporative)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                // The time range stays as two strings, with no parsing or ordering check before
                // the call.
                return channel.GetQuotaHistory(userCredential, initialTime, endTime, isCorporative);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
