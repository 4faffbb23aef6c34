/*
 * Holds a failed quota response; ErrorStatus may hold a code rewritten by AddQuotaCardJsonHelper.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.AddQuotaCardUtils
{
    public class AddQuotaError
    {
        public string ObjectName { get; set; }

        public string Result { get; set; }

        public string ErrorDescription { get; set; }

        public string ErrorStatus { get; set; }
    }
}
