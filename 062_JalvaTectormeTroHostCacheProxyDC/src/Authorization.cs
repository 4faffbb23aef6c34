/*
 * Relays authorization, job-authorization and job-cancel requests to the access service through a
 * WcfChannel created for each call. Each method returns the service's string, or error text in its
 * place if an exception occurs.
 */
using System;
using JalvaTec.DCS.Services;

namespace JalvaTec.tormeTro.Host.Cache.ProxyDCS
{
    [DCSServiceClass()]
    public class Authorization
    {
        [DCSServiceMethod()]
        public static string GetAuthorization(string deviceSerialNumber, string userCredential, string targetBilling, int accountID)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                return channel.GetAuthorization(deviceSerialNumber, userCredential, targetBilling, accountID);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        [DCSServiceMethod()]
        public static string GetJobsAuthorizations(string deviceSerialNumber, string userCredential, string jobs, int isPrivate)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                // isPrivate is forwarded unchanged as the service's fourth int argument, with no
                // conversion here.
                return channel.GetJobsAuthorizations(deviceSerialNumber, userCredential, jobs, isPrivate);
            }
            catch (Exception ex)
            {
                // Unlike the other relays, this error result appends the exception's stack trace
                // after its message, so the returned text can be long and span several lines.
                return ex.Message + "Stak : " + ex.StackTrace;
            }
        }

        [DCSServiceMethod()]
        public static string CancelJob(string deviceSerialNumber, string quotaTransaction, string jobs)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                return channel.CancelJob(deviceSerialNumber, quotaTransaction, jobs);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
