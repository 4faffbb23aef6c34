using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using JalvaTec.tormeTro.LiveUpdate.Client.Business.LiveUpdate510;

namespace JalvaTec.tormeTro.LiveUpdate.Client.Business
{
    /// <summary>
    /// The LiveUpdate client as the administration reaches it by remoting
    /// (tcp://localhost:56665/LiveUpdateRemoting, published by the LiveUpdate host service). Each
    /// call goes to the LiveUpdate server through <see cref="Updater510Client"/>.
    /// </summary>
    public class Updater : MarshalByRefObject
    {
        private readonly Tracer _tracer = new Tracer("LiveUpdateRemoting.txt");

        /// <summary>
        /// Answers as soon as the remoting object is reached.
        /// </summary>
        public bool IsRemotingAlive()
        {
            return true;
        }

        /// <summary>
        /// Whether the LiveUpdate server answers.
        /// </summary>
        public bool ConnectionTester()
        {
            Updater510Client client = new Updater510Client();
            try
            {
                return client.IsItWorking();
            }
            finally
            {
                Close(client);
            }
        }

        /// <summary>
        /// Asks the server for a host version newer than installedVersion; true with the package
        /// file, its version and download address when there is one.
        /// </summary>
        public bool RequestTormeTroHostUpdateByRemoting(string installedVersion, string enterpriseKey, string enterpriseName, string machineName, string strongName, out string fileName, out string availableVersion, out string urlDownload)
        {
            fileName = string.Empty;
            availableVersion = string.Empty;
            urlDownload = string.Empty;
            Updater510Client client = new Updater510Client();
            try
            {
                return client.RequestTormeTroHostUpdate(enterpriseKey, enterpriseName, installedVersion, machineName, strongName, ref availableVersion, ref fileName, ref urlDownload);
            }
            finally
            {
                Close(client);
            }
        }

        /// <summary>
        /// Asks the server for a configuration pack for this machine.
        /// </summary>
        public bool RequestTormeTroHostConfigsPackByRemoting(string enterpriseKey, string enterpriseName, string machineName, string strongName, out string fileName, out string urlDownload)
        {
            fileName = string.Empty;
            urlDownload = string.Empty;
            Updater510Client client = new Updater510Client();
            try
            {
                return client.RequestTormeTroHostConfigsPack(enterpriseKey, enterpriseName, machineName, strongName, ref fileName, ref urlDownload);
            }
            finally
            {
                Close(client);
            }
        }

        /// <summary>
        /// Downloads the package (urlDownload) to Packages\tormeTro.Host\ under the LiveUpdate work
        /// folder, starts it and tells the server the result. A failure is reported to the server
        /// and thrown to the caller.
        /// </summary>
        public void DoHostUpdateByRemoting(string fileName, string urlDownload, string enterpriseKey, string enterpriseName, string machineName, string strongName, string newestVersion, bool isConfigsPack)
        {
            bool succeeded = false;
            string description = string.Empty;
            try
            {
                string folder = Settings.WorkFolder + @"Packages\tormeTro.Host\";
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);

                using (WebClient webClient = new WebClient())
                {
                    webClient.Proxy = GetProxy();
                    webClient.DownloadFile(urlDownload, folder + fileName);
                }
                Process.Start(folder + fileName);
                succeeded = true;
            }
            catch (Exception e)
            {
                description = e.Message;
                _tracer.Write("Falha ao atualizar o host: " + e);
                throw;
            }
            finally
            {
                SaveResult(enterpriseKey, enterpriseName, machineName, strongName, fileName, newestVersion, isConfigsPack, succeeded, description);
            }
        }

        private void SaveResult(string enterpriseKey, string enterpriseName, string machineName, string strongName, string fileName, string newestVersion, bool isConfigsPack, bool succeeded, string description)
        {
            Updater510Client client = new Updater510Client();
            try
            {
                if (isConfigsPack)
                    client.SaveTormeTroHostConfigsPackResult(enterpriseKey, enterpriseName, machineName, strongName, fileName, succeeded, description);
                else
                    client.SaveTormeTroHostUpdateResult(enterpriseKey, enterpriseName, machineName, strongName, newestVersion, succeeded, description);
            }
            catch (Exception e)
            {
                _tracer.Write("Falha ao enviar o resultado da atualização: " + e);
            }
            finally
            {
                Close(client);
            }
        }

        private static IWebProxy GetProxy()
        {
            ProxySettings proxySettings = new ProxySettings();
            proxySettings.Load();
            if (!proxySettings.Enabled)
                return WebRequest.DefaultWebProxy;

            WebProxy proxy = new WebProxy(proxySettings.ServerAddress, true);
            if (proxySettings.NeedAuthentication)
                proxy.Credentials = new NetworkCredential(proxySettings.User, proxySettings.Pass, proxySettings.Domain);
            return proxy;
        }

        private static void Close(Updater510Client client)
        {
            try
            {
                client.Close();
            }
            catch (Exception)
            {
                client.Abort();
            }
        }
    }
}
