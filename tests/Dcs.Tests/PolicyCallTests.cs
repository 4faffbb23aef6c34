using DCSClientNET;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Dcs.Tests
{
    /// <summary>
    /// Printers' calls over DCS that the relays (ProxyDCS) pass to the policy service (061) over
    /// net.tcp, which answers from the cache database.
    /// </summary>
    [Collection("Dcs")]
    public class PolicyCallTests : IClassFixture<PolicyService>
    {
        private readonly DcsFixture _dcs;

        public PolicyCallTests(DcsFixture dcs, PolicyService service)
        {
            _dcs = dcs;
        }

        private JObject AuthenticateWithPin(string pin)
        {
            using (DCSClient client = _dcs.Connect())
            {
                string serial = "SN-DCS-0001";
                string authentication = JsonConvert.SerializeObject(new { authenticationType = "PIN", encryptSerialization = false, authenticationData = new[] { pin } });
                string result;
                client.CallService("NET:JalvaTec.tormeTro.Host.Cache.ProxyDCS.Authentication.AuthenticateUser", out result, ref serial, ref authentication);
                return JObject.Parse(result);
            }
        }

        [Fact]
        public void APinAuthenticatesItsUserThroughThePolicyService()
        {
            JObject result = AuthenticateWithPin(PolicyService.Pin);

            Assert.Equal("success", (string)result["result"]);
            Assert.Equal(PolicyService.PinUser, (string)result["userInfo"]["logon"]);
            Assert.Equal(PolicyService.Domain, (string)result["userInfo"]["domain"]);
        }
    }
}
