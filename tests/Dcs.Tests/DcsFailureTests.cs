using System;
using System.Runtime.InteropServices;
using DCSClientNET;
using JalvaTec.DCS.BaseServices;
using Xunit;

namespace Dcs.Tests
{
    [Collection("Dcs")]
    public class DcsFailureTests
    {
        private readonly DcsFixture _dcs;

        public DcsFailureTests(DcsFixture dcs)
        {
            _dcs = dcs;
        }

        [Fact]
        public void AFailedCallOfTheStatusFormReturnsItsStatusAndMessage()
        {
            using (DCSClient client = _dcs.Connect())
            {
                int answer;
                string errorMessage;
                DCSClientRET ret = client.CallService("NET:JalvaTec.tormeTro.Host.Cache.ProxyDCS.Connection.TestConnections", out answer, out errorMessage);

                Assert.Equal(DCSClientRET.INTERNAL_ERROR, ret);
                Assert.StartsWith("ERRO:", errorMessage);
            }
        }

        [Fact]
        public void AnAnswerWithOutParametersAndAReturnValueHoldsEachKeyOnce()
        {
            DCSParameterCollection call = new DCSParameterCollection();
            string[] values = { "1.x", "PC1", "SN1", "", "", "", "" };
            for (int t = 0; t < values.Length; t++)
                call.Add("p" + t, values[t]);
            string data = "";
            call.Serialize(ref data);

            IntPtr answerPtr = DCSAdapter.CallClassLibraryNET("JalvaTec.tormeTro.LiveUpdate.Client.Proxy.Updater.RequestTormeTroAgentUpdate", data);
            string answer = Marshal.PtrToStringAnsi(answerPtr);
            Marshal.FreeCoTaskMem(answerPtr);

            DCSParameterCollection result = new DCSParameterCollection();
            result.DeSerialize(ref answer);
            object callReturn = null, hasAvailableVersion = null;
            Assert.True(result.Get("_callReturn", ref callReturn));
            Assert.True(result.Get("pout3", ref hasAvailableVersion));
            Assert.Equal("0", callReturn);
            Assert.Equal("0", hasAvailableVersion);
        }
    }
}
