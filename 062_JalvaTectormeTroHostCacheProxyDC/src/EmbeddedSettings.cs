/*
 * Fetches embedded-device settings for a serial number from the access service over a WcfChannel
 * created for the call, returning the exception message instead if the call fails.
 */
using System;
using JalvaTec.DCS.Services;

namespace JalvaTec.tormeTro.Host.Cache.ProxyDCS
{
    [DCSServiceClass()]
    public class EmbeddedSettings
    {
        [DCSServiceMethod()]
        public static string GetSettings(string serialNumber)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                return channel.GetEmbeddedSettings(serialNumber);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
