/*
 * Looks up a printer by IP address through the access service, with or without SNMP data,
 * returning the exception message if the call fails.
 */
using System;
using JalvaTec.DCS.Services;

namespace JalvaTec.tormeTro.Host.Cache.ProxyDCS
{
    [DCSServiceClass()]
    public class PrinterSettings
    {
        [DCSServiceMethod()]
        public static string GetPrinter(string ipAddress)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                return channel.GetPrinter(ipAddress);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// The two-argument overload reaches the service's GetPrinterWithSnmpInfo rather than
        /// GetPrinter.
        /// </summary>
        [DCSServiceMethod()]
        public static string GetPrinter(string ipAddress, string snmpInfo)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                return channel.GetPrinter(ipAddress, snmpInfo);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
