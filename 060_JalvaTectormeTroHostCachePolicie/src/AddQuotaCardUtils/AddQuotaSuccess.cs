/*
 * Holds a response whose Result is "Success", filled by Newtonsoft.Json matching JSON fields to
 * property names.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.AddQuotaCardUtils
{

    public class AddQuotaSuccess
    {
        public string ObjectName { get; set; }

        public string Result { get; set; }

        public string CardValue { get; set; }

        public int IsCorporativePrepaidCard { get; set; }
    }
}
