using DCSClientNET;
using JalvaTec.Core.Globalization;
using System;

namespace tormeTro.Host.Tools.TroubleshootTool.ReleaserModule
{
    /// <summary>
    /// Releaser test over a DCS socket channel; a fresh channel is opened per call and always
    /// disposed afterwards.
    /// </summary>
    public class DCSCallHelper : CallHelper
    {
        //dcs variables
        object p1, p2, p3, p4, p5;

        byte ret;

        DCSClient dcsClient;

        public DCSCallHelper(string ipAddress, string port)
        {
            ServerIpAddress = ipAddress;
            Port = port;
            Initialize();
        }

        /// <summary>
        /// Builds the full service name the DCS client calls, prefixed with "NET:".
        /// </summary>
        private void Initialize()
        {
            string terminalReleaserBase = "NET:JalvaTec.tormeTro.Releaser.Proxy.DCS.TerminalReleaser";

            GET_NEW_SESSION = terminalReleaserBase + ".GetNewSession";

            p1 = new object();
            p2 = new object();
            p3 = new object();
            p4 = new object();
            p5 = new object();

            ret = 0;
        }

        /// <summary>
        /// Port is passed as the "port=" option of the sockets transport, so it must be the numeric
        /// port text.
        /// </summary>
        private void OpenDcsChannel()
        {
            dcsClient = new DCSClient();
            dcsClient.Channel(ServerIpAddress, "sockets", "port=" + Port);
        }

        private void CloseDcsChannel()
        {
            // Guarded so a failure before the channel was created does not throw again from the
            // finally block.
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

                p1 = GetUserJson(logon, domain);
                p2 = DEFAULT_TERMINAL;
                p3 = PRELOAD_DOCUMENTS;
                p4 = DEFAULT_RELEASER_ID;
                p5 = string.Empty;
                // The order of p1 to p5 is the parameter order of the remote method; reordering
                // sends values to the wrong parameters.
                this.dcsClient.CallService(
                    GET_NEW_SESSION,
                    out ret,
                    ref p1,
                    ref p2,
                    ref p3,
                    ref p4,
                    ref p5);

                // Only 1 counts as success; the error text appends whatever came back in p5.
                if (ret != 1)
                    throw new Exception(ResourceHelper.GetString("InvalidtormeTroReleaserReturn") + " " + this.ServerIpAddress + " " +
                        ResourceHelper.GetString("Error") +
                            ": " + p5?.ToString());

                // Unlike the HTTP helper, failures here propagate as exceptions rather than a 0
                // return.
                outResult = (string)p5;
                return 1;
            }
            finally
            {
                this.CloseDcsChannel();
            }
        }
    }
}
