/*
 * Forwards the releaser license printer string to the access service's ReleaserPrinters and
 * returns its reply, or the exception message if the call throws.
 */
using System;
using JalvaTec.DCS.Services;

namespace JalvaTec.tormeTro.Host.Cache.ProxyDCS
{
    [DCSServiceClass()]
    public class Licenses
    {
        [DCSServiceMethod()]
        public static string ReleaserPrinters(string releaserLicensePrinters)
        {
            try
            {
                WcfChannel channel = new WcfChannel();
                return channel.ReleaserPrinters(releaserLicensePrinters);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
