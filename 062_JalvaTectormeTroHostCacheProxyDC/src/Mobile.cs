/*
 * Fetches info for a device and user from the access service over a WcfChannel created for the
 * call, returning the exception message on failure.
 */
using System;
using JalvaTec.DCS.Services;

namespace JalvaTec.tormeTro.Host.Cache.ProxyDCS
{
    [DCSServiceClass()]
    public class Mobile
    {
        [DCSServiceMethod()]
        public static string GetInfo(string deviceSerialNumber, string userCredential)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                // userCredential fills the service's userAuthentication argument.
                return channel.GetInfo(deviceSerialNumber, userCredential);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
