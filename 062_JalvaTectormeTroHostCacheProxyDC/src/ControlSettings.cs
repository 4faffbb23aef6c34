/*
 * Relays device control settings and cost tables from the access service over WcfChannels created
 * for each call. Each method returns the service's string, or the exception message on failure.
 */
using System;
using JalvaTec.DCS.Services;

namespace JalvaTec.tormeTro.Host.Cache.ProxyDCS
{
    [DCSServiceClass()]
    public class ControlSettings
    {
        [DCSServiceMethod()]
        public static string GetSettings(string machineStrongName, string machineName, string machineAddress, string macAddress)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                // The DCS name GetSettings maps to the service's GetControlSettings.
                return channel.GetControlSettings(machineStrongName, machineName, machineAddress, macAddress);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Takes the same four inputs as GetSettings but routes them to the service's
        /// GetControlSettings52 operation.
        /// </summary>
        [DCSServiceMethod()]
        public static string GetSettings52(string machineStrongName, string machineName, string machineAddress, string macAddress)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                return channel.GetControlSettings52(machineStrongName, machineName, machineAddress, macAddress);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Both update ids are passed through in order, and the service receives them as its
        /// printer-group and printer update ids.
        /// </summary>
        [DCSServiceMethod()]
        public static string GetCosts(int lastUpdateId, int lastPrinterUpdateId)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                return channel.GetCosts(lastUpdateId, lastPrinterUpdateId);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// This single-id overload fills the printer update id with 0, so GetCosts(17) sends
        /// GetCosts(17, 0).
        /// </summary>
        [DCSServiceMethod()]
        public static string GetCosts(int lastUpdateId)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                return channel.GetCosts(lastUpdateId, 0);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
