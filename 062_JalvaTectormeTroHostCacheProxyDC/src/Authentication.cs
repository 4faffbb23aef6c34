/*
 * Relays card registration and user authentication to the access service over a WcfChannel created
 * for each call. AddCardByUser returns the exception message on failure. Both authentication
 * methods drop the exception and return one fixed JSON error object, so a failed call still yields
 * JSON.
 */
using System;
using JalvaTec.DCS.Services;

namespace JalvaTec.tormeTro.Host.Cache.ProxyDCS
{
    [DCSServiceClass()]
    public class Authentication
    {
        [DCSServiceMethod()]
        public static string AddCardByUser(string deviceSerialNumber, string userCredential, string cardInformation)
        {
            try
            {
                using WcfChannel wcfChannel = new WcfChannel();
                return wcfChannel.AddCardByUser(deviceSerialNumber, userCredential, cardInformation);
            }
            catch (Exception ex)
            {
                // The failure text is returned as the result, so by type alone callers cannot tell
                // it from a service reply.
                return ex.Message;
            }
        }

        [DCSServiceMethod()]
        public static string AuthenticateUser(string deviceSerialNumber, string userAuthentication)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                return channel.AuthenticateUser(deviceSerialNumber, userAuthentication);
            }
            catch (Exception)
            {
                // Any failure, including an unreachable service or a timeout, yields this same
                // Access_Error object with errorId 1001001, and the exception text is discarded.
                return "{\"objectName\":\"Access_Error\",\"version\": \"1.0.0\",\"errorId\":1001001,\"errorDescription\":\"Login inválido!\"}";
            }
        }

        [DCSServiceMethod()]
        public static string AuthenticateUserToSession(string deviceSerialNumber, string userAuthentication)
        {
            try
            {
                using WcfChannel channel = new WcfChannel();
                return channel.AuthenticateUserToSession(deviceSerialNumber, userAuthentication);
            }
            catch (Exception)
            {
                return "{\"objectName\":\"Access_Error\",\"version\": \"1.0.0\",\"errorId\":1001001,\"errorDescription\":\"Login inválido!\"}";
            }
        }
    }
}
