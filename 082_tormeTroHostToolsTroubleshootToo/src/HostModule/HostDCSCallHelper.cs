/*
 * Sends the authentication command to the host over a DCS socket channel. A new channel is opened
 * for the single call and disposed afterwards. The result text is whatever CallService leaves in
 * outResult.
 */
using DCSClientNET;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using tormeTro.Host.Tools.TroubleshootTool.HostModule.Models;

namespace tormeTro.Host.Tools.TroubleshootTool.HostModule
{
    public class HostDCSCallHelper : HostCallHelper
    {
        DCSClient dcsClient;

        public HostDCSCallHelper(string ipAddress, string port)
        {
            ServerIpAddress = ipAddress;
            Port = port;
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

        public override void AuthenticateUserToSession(string[] authenticationData, AuthenticationType authType, out string outResult)
        {
            try
            {
                // Serializing before OpenDcsChannel means a failure here never opens a channel.
                string strAuthenticate = JsonHelper.Serialize(BuildAuthCommand(authenticationData, authType));
                OpenDcsChannel();

                // A local copy is needed because a const cannot be passed by ref.
                string serial = DEFAULT_SERIAL;
                this.dcsClient.CallService(
                    AUTHENTICATE_USER_TO_SESSION_NAMESPACE,
                    out outResult,
                    ref serial,
                    ref strAuthenticate);
            }

            finally
            {
                // Runs even when CallService throws, and the channel field is reset to null. The
                // exception still reaches the caller, since there is no catch.
                this.CloseDcsChannel();
            }
        }
    }
}
