/*
 * Turns a JSON quota response into a typed object. If the top-level "Result" is exactly "Success",
 * the whole text becomes an AddQuotaSuccess. Anything else, including a missing "Result", becomes
 * an AddQuotaError. The return type is object, so callers must test which type came back.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.AddQuotaCardUtils
{
    public class AddQuotaCardJsonHelper
    {
        public object Parse(string quotaReponse)
        {
            if ((string)JObject.Parse(quotaReponse)["Result"] != "Success")
            {
                var error = new AddQuotaError();

                error = JsonConvert.DeserializeObject<AddQuotaError>(quotaReponse);

                if (error.ErrorStatus != null)
                {
                    #region Remapeamento de Error status

                    // Only "1", "2" and "3" are rewritten, so "2" becomes "1201002". Any other
                    // status passes through unchanged.
                    switch (error.ErrorStatus)
                    {
                        case "1":
                            error.ErrorStatus = "1201001";
                            break;

                        case "2":
                            error.ErrorStatus = "1201002";
                            break;

                        case "3":
                            error.ErrorStatus = "1201003";
                            break;
                    }
                    #endregion
                }

                return error;
            }

            return JsonConvert.DeserializeObject<AddQuotaSuccess>(quotaReponse);
        }
    }
}
