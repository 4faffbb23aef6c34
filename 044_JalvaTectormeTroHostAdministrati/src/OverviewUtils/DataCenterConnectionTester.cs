/*
 * Checks that the configured FilesTransfer web services answer. TestMPSServerConnection and
 * Test360ServerConnection each build a service address from Business.Settings.ServerType. Each
 * first calls IsItWorkingAttach with a DIME attachment, then, where a key applies, calls
 * ExistsEnterprise with the enterprise key. A false result becomes AttachmentSendingException or
 * InvalidEnterpriseKeyException, so the public methods either throw or return true, and on success
 * they record the last-communication time. Both service calls share the proxy and Windows
 * authentication setup from Business.AdvancedSettings. HTTP 404 becomes RouteNotFoundException and
 * non-web exceptions become WebServiceCommunicationException.
 */
using System;
using System.Net;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Business.SendFile.WsNsl;
using JalvaTec.tormeTro.Common.Metadata.General;

using Microsoft.Web.Services2.Dime;
using System.IO;

namespace JalvaTec.tormeTro.Host.Administration.OverviewUtils
{
    public class DataCenterConnectionTester
    {
        /// <summary>
        /// Testa se o servidor de MPS está funcionando, e se a chave está correta
        /// </summary>
        /// <returns></returns>
        public static bool TestMPSServerConnection()
        {
            // The address and key are both resolved from the current ServerType before any call;
            // for Local neither switch has a case, so both come back empty.
            string serverAddress = GetMPSServerAddress();
            string serverKey = GetMPSEnterpriseKey();

            // The attachment round trip runs first, so a bad key is only reported once the service
            // itself has answered.
            bool success = TestAttachmentSending(serverAddress);

            if (!success)
                throw new AttachmentSendingException();

            success = TestEnterpriseKey(serverAddress, serverKey);
            if (!success)
                throw new InvalidEnterpriseKeyException();

            // Any exception while storing the timestamp is discarded, so a passed test still
            // returns true.
            try
            {
                Business.Settings.LastCommunicationMPS = DateTime.Now;
            }
            catch { }

            // Reaching this point means both checks passed, so this is always true.
            return success;
        }

        /// <summary>
        /// Testa se o servidor de 360 está funcionando, e se a chave está correta (quando ela é informada)
        /// </summary>
        /// <returns></returns>
        public static bool Test360ServerConnection()
        {
            string serverAddress = Get360ServerAddress();
            
            bool success = TestAttachmentSending(serverAddress);

            if (!success)
                throw new AttachmentSendingException();

            // The key is checked for Cloud, or for Hybrid when IsUseEnterpriseKeyFor360 is set;
            // for Local, or Hybrid without the flag, success rests on the attachment test alone.
            if (Business.Settings.ServerType == Business.ServerSettings.ServerType.Cloud
                || (Business.Settings.ServerType == Business.ServerSettings.ServerType.Hybrid
                    && Business.ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360))
            {
                // Under this condition the Hybrid branch of Get360EnterpriseKey always sees the
                // flag set, so it returns EnterpriseKey360 rather than the empty string.
                string serverKey = Get360EnterpriseKey();

                success = TestEnterpriseKey(serverAddress, serverKey);
                if (!success)
                    throw new InvalidEnterpriseKeyException();
            }

            try
            {
                Business.Settings.LastCommunication360 = DateTime.Now;
            }
            catch { }

            return success;
        }

        /// <summary>
        /// Returns the service's IsItWorkingAttach answer; a WebException other than HTTP 404 is
        /// swallowed and leaves the result false, which the callers turn into
        /// AttachmentSendingException.
        /// </summary>
        private static bool TestAttachmentSending(string serverAddress)
        {
            bool success = false;

            try
            {
                // A new client is created for each test, so proxy, credentials and Url are set on
                // it every time before the call.
                FilesTransfer service = new FilesTransfer();

                //configured Proxy
                if (Business.AdvancedSettings.SendFileSettings.UseProxy == true)
                    service.Proxy = GetProxy();

                //configured Windows Autentication
                if(Business.AdvancedSettings.WindowsAuthentication.IsUseWindowsAuthentication == true)                    
                    service.Credentials = Business.AdvancedSettings.WindowsAuthentication.NetworkCredentials;

                service.Url = serverAddress;

                // The JSON request naming IsItWorkingAttach is packaged by Manager.SetDataFile
                // with the GZip and no-cryptography options, then turned into bytes with code page
                // 28591 for the attachment stream.
                string packageStr = Common.Metadata.General.Manager.SetDataFile("{\"ObjectName\": \"IsItWorkingAttach\", \"Version\": \"5.1.1\"}", Common.Metadata.General.CompressionMethod.cmpGZipStream, Common.Metadata.General.CryptographyMethod.crtNone);                           
                MemoryStream anexo = new MemoryStream(System.Text.Encoding.GetEncoding(28591).GetBytes(packageStr));    
                DimeAttachment dimeAttach = new DimeAttachment("text/plain", TypeFormat.MediaType, anexo);                    
                // The attachment must be on RequestSoapContext before the call, since it travels
                // with that request.
                service.RequestSoapContext.Attachments.Add(dimeAttach);

                success = service.IsItWorkingAttach();

                if (service.ResponseSoapContext.Attachments.Count >= 1)
                {                        
                    Stream responseAnexo = service.ResponseSoapContext.Attachments[0].Stream;                        
                }
            }
            catch (WebException exceptionCast)
            {
                // Response is null when no HTTP reply came back, such as on a connection failure,
                // so only an actual 404 status reaches RouteNotFoundException.
                HttpWebResponse response = exceptionCast.Response as HttpWebResponse;
                if (response != null && response.StatusCode == HttpStatusCode.NotFound)
                {
                    throw new RouteNotFoundException(exceptionCast.Message, exceptionCast);
                }
            }
            catch (Exception e)
            {
                // A RouteNotFoundException thrown in the WebException handler is not caught here,
                // because sibling catch clauses do not catch each other's throws; only non-web
                // exceptions are wrapped.
                throw new WebServiceCommunicationException(e.Message, e);
            }
            

            return success;
        }

        /// <summary>
        /// Uses the same client setup and error mapping as TestAttachmentSending, but asks
        /// ExistsEnterprise whether the key is known; a non-404 WebException likewise yields false
        /// and so InvalidEnterpriseKeyException in the callers.
        /// </summary>
        private static bool TestEnterpriseKey(string serverAddress, string enterpriseKey)
        {
            bool success = false;

            try
            {
                FilesTransfer service = new FilesTransfer();

                //configured Proxy
                if (Business.AdvancedSettings.SendFileSettings.UseProxy == true)
                    service.Proxy = GetProxy();

                //configured Windows Autentication
                if (Business.AdvancedSettings.WindowsAuthentication.IsUseWindowsAuthentication == true)
                    service.Credentials = Business.AdvancedSettings.WindowsAuthentication.NetworkCredentials;

                service.Url = serverAddress;
                success = service.ExistsEnterprise(enterpriseKey);
            }
            catch (WebException exceptionCast)
            {
                HttpWebResponse response = exceptionCast.Response as HttpWebResponse;
                if (response != null && response.StatusCode == HttpStatusCode.NotFound)
                {
                    throw new RouteNotFoundException(exceptionCast.Message, exceptionCast);
                }
            }
            catch (Exception e)
            {
                throw new WebServiceCommunicationException(e.Message, e);
            }

            return success;
        }

        internal static WebProxy GetProxy()
        {
            // The second argument is bypassOnLocal, so local addresses skip the proxy.
            WebProxy webProxy = new WebProxy(Business.AdvancedSettings.SendFileSettings.ProxyServer, true);

            // Without UseCredentials, no credentials are set on the proxy here.
            if (Business.AdvancedSettings.SendFileSettings.UseCredentials)
            {
                webProxy.Credentials = new NetworkCredential(
                Business.AdvancedSettings.SendFileSettings.ProxyUser,
                Business.AdvancedSettings.SendFileSettings.ProxyPassword,
                Business.AdvancedSettings.SendFileSettings.ProxyDomain);
            }

            return webProxy;

        }

        private static string Get360ServerAddress()
        {
            string output = string.Empty;

            switch (Business.Settings.ServerType)
            {
                case Business.ServerSettings.ServerType.Cloud:
                    output = Business.ServerSettings.CloudTormetro.IsUseHTTPSCloud ? "https://" : "http://";
                    // For Cloud, the 360 address uses the NPL datacenter server, while the MPS
                    // address uses the NSL one.
                    if (Business.ServerSettings.CloudTormetro.IsDatacenterJalvaTecCloud)
                        output += Business.ServerSettings.URlsDatacenterJalvaTec.NPL_JalvaTec_Server + "/nHWS_5/FilesTransfer.asmx";
                    else
                        output += Business.ServerSettings.CloudTormetro.OtherAddressCloud + "/nHWS_5/FilesTransfer.asmx";

                    break;

                // Hybrid 360 has no datacenter option and always uses OtherAddress360 with its own
                // HTTPS flag.
                case Business.ServerSettings.ServerType.Hybrid:
                    output = Business.ServerSettings.HybridTormetro.IsUseHTTPS360 ? "https://" : "http://";
                    output += Business.ServerSettings.HybridTormetro.OtherAddress360 + "/nHWS_5/FilesTransfer.asmx";
                    break;

                case Business.ServerSettings.ServerType.Local:
                    output = Business.ServerSettings.LocalTormetro.UseHTTPS ?  "https://" : "http://";
                    output += Business.ServerSettings.LocalTormetro.ServerAddress + "/nHWS_5/FilesTransfer.asmx";
                    break;                
            }
            return output;
        }

        /// <summary>
        /// Unlike the 360 address, this switch has no Local case, so for Local the empty string is
        /// returned.
        /// </summary>
        private static string GetMPSServerAddress()
        {
            string output = string.Empty;

            switch (Business.Settings.ServerType)
            {
                case Business.ServerSettings.ServerType.Cloud:
                    output = Business.ServerSettings.CloudTormetro.IsUseHTTPSCloud ? "https://" : "http://";
                    if (Business.ServerSettings.CloudTormetro.IsDatacenterJalvaTecCloud)
                        output += Business.ServerSettings.URlsDatacenterJalvaTec.NSL_JalvaTec_Server + "/nHWS_5/FilesTransfer.asmx";
                    else
                        output += Business.ServerSettings.CloudTormetro.OtherAddressCloud + "/nHWS_5/FilesTransfer.asmx";

                    break;

                case Business.ServerSettings.ServerType.Hybrid:
                    output = Business.ServerSettings.HybridTormetro.IsUseHTTPSMPS ? "https://" : "http://";
                    // Hybrid MPS points either at the NSL datacenter server or at OtherAddressMPS,
                    // with an HTTPS flag separate from the 360 one.
                    if (Business.ServerSettings.HybridTormetro.IsDatacenterJalvaTecMPS)
                        output += Business.ServerSettings.URlsDatacenterJalvaTec.NSL_JalvaTec_Server + "/nHWS_5/FilesTransfer.asmx";
                    else
                        output += Business.ServerSettings.HybridTormetro.OtherAddressMPS + "/nHWS_5/FilesTransfer.asmx";
                    break;
            }
            return output;
        }

        /// <summary>
        /// Cloud shares the single EnterpriseKeyCloud between MPS and 360; any other server type
        /// than Cloud or Hybrid yields the empty string.
        /// </summary>
        private static string GetMPSEnterpriseKey()
        {
            switch (Business.Settings.ServerType)
            {
                case Business.ServerSettings.ServerType.Cloud:
                    return Business.ServerSettings.CloudTormetro.EnterpriseKeyCloud;                    

                case Business.ServerSettings.ServerType.Hybrid:
                    return Business.ServerSettings.HybridTormetro.EnterpriseKeyMPS;                   
            }

            return string.Empty;
        }

        private static string Get360EnterpriseKey()
        {
            switch (Business.Settings.ServerType)
            {
                case Business.ServerSettings.ServerType.Cloud:
                    return Business.ServerSettings.CloudTormetro.EnterpriseKeyCloud;

                case Business.ServerSettings.ServerType.Hybrid:

                    // When the flag is off the empty string comes back, but
                    // Test360ServerConnection only calls this with the flag on.
                    if(Business.ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360)
                        return Business.ServerSettings.HybridTormetro.EnterpriseKey360;
                    else
                        return string.Empty;

            }

            return string.Empty;
        }

    }      
}
