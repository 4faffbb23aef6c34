/*
 * Requests a new releaser session over a DCS socket channel. The constructor stores the server and
 * sets the service name. Each GetNewSession call opens a channel, writes the user JSON and shared
 * constants into the argument fields, and calls the service. The channel is closed in finally, so
 * it is released even when an error is thrown. Failures surface as exceptions, never as a 0
 * return.
 */
using DCSClientNET;
using JalvaTec.Core.Globalization;
using System;

namespace tormeTro.Host.Tools.TroubleshootTool.ReleaserModule
{
    public class DCSCallHelper : CallHelper
    {
        //dcs variables
        object userJson, terminal, preloadDocuments, releaserId, resultText;

        byte ret;

        DCSClient dcsClient;

        public DCSCallHelper(string ipAddress, string port)
        {
            ServerIpAddress = ipAddress;
            Port = port;
            Initialize();
        }

        /// <summary>
        /// Placeholder objects keep the argument fields non-null until the first call assigns real
        /// values.
        /// </summary>
        private void Initialize()
        {
            string terminalReleaserBase = "NET:JalvaTec.tormeTro.Releaser.Proxy.DCS.TerminalReleaser";

            // The service name is the TerminalReleaser base name plus ".GetNewSession".
            GET_NEW_SESSION = terminalReleaserBase + ".GetNewSession";

            userJson = new object();
            terminal = new object();
            preloadDocuments = new object();
            releaserId = new object();
            resultText = new object();

            ret = 0;
        }

        private void OpenDcsChannel()
        {
            dcsClient = new DCSClient();
            dcsClient.Channel(ServerIpAddress, "sockets", "port=" + Port);
        }

        private void CloseDcsChannel()
        {
            if (dcsClient != null)
            {
                dcsClient.Dispose();
            }
            dcsClient = null;
        }

        public override byte GetNewSession(string logon, string domain, out string outResult)
        {
            try
            {
                this.OpenDcsChannel();

                userJson = GetUserJson(logon, domain);
                terminal = DEFAULT_TERMINAL;
                preloadDocuments = PRELOAD_DOCUMENTS;
                releaserId = DEFAULT_RELEASER_ID;
                resultText = string.Empty;
                // The order of userJson to resultText is the parameter order of the remote method; reordering
                // sends values to the wrong parameters.
                this.dcsClient.CallService(
                    GET_NEW_SESSION,
                    out ret,
                    ref userJson,
                    ref terminal,
                    ref preloadDocuments,
                    ref releaserId,
                    ref resultText);

                // Only 1 counts as success; the error text appends whatever came back in resultText.
                if (ret != 1)
                    throw new Exception(ResourceHelper.GetString("InvalidtormeTroReleaserReturn") + " " + this.ServerIpAddress + " " +
                        ResourceHelper.GetString("Error") +
                            ": " + resultText?.ToString());

                // The cast expects the service to leave a string or null in resultText.
                outResult = (string)resultText;
                // Returns a literal 1, since ret is already known to equal 1 here.
                return 1;
            }
            finally
            {
                this.CloseDcsChannel();
            }
        }
    }
}
