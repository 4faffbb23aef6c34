/*
 * Relays directory queries (domains, users, groups, lookup by email and group membership) to the
 * access service, with one WcfChannel per call. The string methods turn any exception into its
 * message as the result.
 */
using JalvaTec.DCS.Services;
using System;

namespace JalvaTec.tormeTro.Host.Cache.ProxyDCS
{
    [DCSServiceClass()]
    public class UsersManager
    {
        [DCSServiceMethod()]
        public static string GetDomains()
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                return channel.GetDomains();
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        [DCSServiceMethod()]
        public static string GetUsers(string domains, string filter)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                // domains and filter are passed unchanged, and no filtering happens in this
                // process.
                return channel.GetUsers(domains, filter);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        [DCSServiceMethod()]
        public static string GetUserByEmail(string userEmail)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                // The email's form is not checked before the call.
                return channel.GetUserByEmail(userEmail);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        [DCSServiceMethod()]
        public static string GetGroups(string domain, string filter)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                return channel.GetGroups(domain, filter);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// There is no try block here because a byte result cannot carry an error message. A
        /// failure therefore throws to the caller, after the using declaration has disposed the
        /// channel.
        /// </summary>
        [DCSServiceMethod()]
        public static byte IsMember(string domain, string group, string userLogon)
        {
            using WcfChannel channel = new WcfChannel();
            return channel.IsMember(domain, group, userLogon);
        }
    }
}
