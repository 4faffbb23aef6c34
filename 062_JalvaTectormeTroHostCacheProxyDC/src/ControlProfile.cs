/*
 * Relays session, user-profile, user-info and job-cost queries to the access service. Each method
 * opens a new WcfChannel, forwards its arguments unchanged and returns the service's string. Any
 * exception is caught, including a failure to reach the service or a 40-second timeout, and its
 * message is returned as if it were the reply.
 */
using System;
using JalvaTec.DCS.Services;

namespace JalvaTec.tormeTro.Host.Cache.ProxyDCS
{
    [DCSServiceClass()]
    public class ControlProfile
    {
        [DCSServiceMethod()]
        public static string GetSessionInformation(string deviceSerialNumber, string userCredential)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                return channel.GetSessionInformation(deviceSerialNumber, userCredential);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        [DCSServiceMethod()]
        public static string GetCompcatSession(string userCredential)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                // Takes only the credential, whereas GetSessionInformation also sends the device
                // serial number.
                return channel.GetCompcatSession(userCredential);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// The local and remote profile lookups take the same four strings and differ only in the
        /// service operation they reach.
        /// </summary>
        [DCSServiceMethod()]
        public static string GetUserProfileLocalPrint(string machineStrongName, string userCredential, string printerInfo, string jobInfo)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                // Arguments go in the service contract's order: machine name, credential, printer
                // info, then job info.
                return channel.GetUserProfileLocalPrint(machineStrongName, userCredential, printerInfo, jobInfo);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        [DCSServiceMethod()]
        public static string GetUserProfileRemotePrint(string machineStrongName, string userCredential, string printerInfo, string jobInfo)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                return channel.GetUserProfileRemotePrint(machineStrongName, userCredential, printerInfo, jobInfo);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        [DCSServiceMethod()]
        public static string GetUserInfo(string userCredential)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                return channel.GetUserInfo(userCredential);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        [DCSServiceMethod()]
        public static string GetJobCost(string userCredential, string jobInfo)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                // The job cost comes back as the service's string, and nothing is parsed or
                // computed here.
                return channel.GetJobCost(userCredential, jobInfo);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
