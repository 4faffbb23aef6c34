/*
 * Loads XML documents from fixed paths on a printer's web server, addressed by the device's
 * resolved IP. Most getters go through GetXMl, which writes the path and any exception to the
 * optional tracer and returns null on failure. GetEPrintConfigDyn loads with the device's HTTP
 * credentials instead. It returns an empty document when no credentials are set and lets its
 * exceptions propagate.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Tracer;
using System;
using System.IO;
using System.Net;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser
{
    public class HPXmlHelper
    {
        private PrinterDevice _printerDevice;
        /// <summary>
        /// This field is replaced on every GetXMl call; the returned document is the same object
        /// stored here.
        /// </summary>
        private XmlDocument _xmlDoc;
        private TraceHelper _traceHelper;

        public HPXmlHelper(PrinterDevice pd, TraceHelper traceHelper = null)
        {
            _printerDevice = pd;
            _traceHelper = traceHelper;
        }

        public XmlDocument GetXMl(string xnmlPath)
        {
            try
            {
                if (_traceHelper != null)
                    _traceHelper.Write(xnmlPath);

                _xmlDoc = new XmlDocument();
                // With no resolver, external resources referenced by the document are not fetched.
                _xmlDoc.XmlResolver = null;
                // ServicePointManager's callback is static, so this assignment affects every later
                // HTTPS request in the process, not only this load.
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(OnValidationCallback);
                _xmlDoc.Load(xnmlPath);
                return _xmlDoc;
            }
            catch (Exception ex)
            {
                if (_traceHelper != null)
                    _traceHelper.Write(ex.ToString());
                // Callers receive null on any failure and must check for it before use.
                return null;
            }
        }

        internal XmlDocument GetProductConfigDyn()
        {
            var ip = string.Format( "http://{0}/DevMgmt/ProductConfigDyn.xml", _printerDevice.IpAddressResolved);
            return GetXMl(ip);
        }

        internal XmlDocument GetConsumableConfigDyn()
        {
            var ip = string.Format("http://{0}/DevMgmt/ConsumableConfigDyn.xml", _printerDevice.IpAddressResolved);
            return GetXMl(ip);
        }

        public XmlDocument GetProductUsageDyn()
        {
            var ip = string.Format("http://{0}/DevMgmt/ProductUsageDyn.xml", _printerDevice.IpAddressResolved);
            return GetXMl(ip);
        }

        public XmlDocument GetOpenUsage()
        {
            var ip = string.Format("http://{0}/hp/device/webAccess/open_usage.xml", _printerDevice.IpAddressResolved);
            return GetXMl(ip);
        }

        public XmlDocument GetEPrintConfigDyn()
        {
            XmlDocument xmlDoc = new XmlDocument();
            // If there is no credential, or both user name and password are empty, an empty
            // XmlDocument is returned without any request.
            if (_printerDevice.HttpCredential != null)
            {
                if (_printerDevice.HttpCredential.UserName != "" || _printerDevice.HttpCredential.Password != "")
                {
                    NetworkCredential netCredential = new NetworkCredential(_printerDevice.HttpCredential.UserName, _printerDevice.HttpCredential.Password);
                    XmlUrlResolver xmlResolver = new XmlUrlResolver();
                    xmlResolver.Credentials = netCredential;

                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    // DTDs are prohibited, so a response containing one throws while loading.
                    readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                    readerSettings.XmlResolver = xmlResolver;

                    var ip = string.Format("http://{0}/ePrint/ePrintConfigDyn.xml", _printerDevice.IpAddressResolved);

                    // There is no try/catch here, so network and parse errors reach the caller.
                    using (XmlReader reader = XmlReader.Create(ip, readerSettings))
                    {
                        xmlDoc.Load(reader);
                    }
                }
            }
            return xmlDoc;
        }

        private static bool OnValidationCallback(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // A certificate is accepted only when there are no SSL policy errors of any kind.
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }
    }
}
