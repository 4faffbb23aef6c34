using System.IO;
using DCSClientNET;
using Microsoft.Win32;
using Xunit;

namespace Dcs.Tests
{
    [Collection("Dcs")]
    public class DcsCallTests
    {
        private readonly DcsFixture _dcs;

        public DcsCallTests(DcsFixture dcs)
        {
            _dcs = dcs;
        }

        [Fact]
        public void TheProxyConnectionTestAnswersThroughTheDcsServer()
        {
            using (DCSClient client = _dcs.Connect())
            {
                int answer;
                client.CallService("NET:JalvaTec.tormeTro.Host.Cache.ProxyDCS.Connection.TestConnection", out answer);

                Assert.Equal(1, answer);
            }
        }

        [Fact]
        public void AnUnknownMethodIsRefusedWithTheDcsErrorForm()
        {
            using (DCSClient client = _dcs.Connect())
            {
                int answer;
                DCSException error = Assert.Throws<DCSException>(() =>
                    client.CallService("NET:JalvaTec.tormeTro.Host.Cache.ProxyDCS.Connection.TestConnections", out answer));

                Assert.StartsWith("INTERNAL_ERROR: ERRO:", error.Message);
                Assert.Contains("Connection.TestConnections", error.Message);
            }
        }

        [Fact]
        public void OutParametersAndTheReturnValueComeBackToTheCaller()
        {
            using (DCSClient client = _dcs.Connect())
            {
                string installed = "1.x", machine = "PC1", strongName = "SN1";
                string hasAvailableVersion = "", availableVersion = "", fileName = "", errorDescription = "";
                string result;
                client.CallService("NET:JalvaTec.tormeTro.LiveUpdate.Client.Proxy.Updater.RequestTormeTroAgentUpdate", out result,
                    ref installed, ref machine, ref strongName, ref hasAvailableVersion, ref availableVersion, ref fileName, ref errorDescription);

                Assert.Equal("0", result);
                Assert.Equal("0", hasAvailableVersion);
                Assert.NotEqual("", errorDescription);
                Assert.Equal("1.x", installed);
            }
        }

        [Fact]
        public void AFileSentToABoxIsCommitted()
        {
            string box = Path.Combine(_dcs.Folder, "box");
            Directory.CreateDirectory(box);
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\JalvaTec\DCSServer\FileBoxes", "Logs", box);
            string local = Path.Combine(_dcs.Folder, "print.log");
            File.WriteAllText(local, "job 1");

            using (DCSClient client = _dcs.Connect())
            {
                client.SendFile(local, "Logs", "printer-1.log");
                string name = "printer-1.log", fileBox = "Logs", committed;
                client.CallService("NET:tormeTro.Host.ServicesDCS.FilesTransfer.CommitFile", out committed, ref name, ref fileBox);

                Assert.Equal("true", committed);
                Assert.Equal("job 1", File.ReadAllText(Path.Combine(box, "printer-1.log")));
            }
        }
    }
}
