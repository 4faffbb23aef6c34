/*
 * Reply object for a quota debit, carrying a status, a transaction id and separate corporate and
 * private balances, each starting as a page-type NewBalance.
 */
using Newtonsoft.Json;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class AccessQuotaDebit
    {
        public string objectName { get; set; }
        public string version { get; set; }
        public string result { get; set; }
        public string status { get; set; }
        public long transactionId { get; set; }
        [JsonProperty("corporativeBalance")]
        public NewBalance corporativeBalance { get; set; }
        [JsonProperty("privateBalance")]
        public NewBalance privateBalance { get; set; }

        public AccessQuotaDebit()
        {
            this.objectName = "Access_QuotaDebit";
            this.version = "1.0.0";
            this.result = "success";
            this.status = "";
            this.corporativeBalance = new NewBalance("page");
            this.privateBalance = new NewBalance("page");
        }

    }

    public class NewBalance
    {
        public bool enabled { get; set; }
        public bool block { get; set; }
        public string quotaType { get; set; }
        public int pagesColorBalance { get; set; }
        public int pagesMonoBalance { get; set; }
        public int pagesBalance { get; set; }
        public double costBalance { get; set; }

        /// <summary>
        /// This is NewBalance's only constructor, so Json.NET deserializes by calling it with the
        /// JSON value whose name matches the parameter, quotaType. All counts and the cost start at
        /// zero.
        /// </summary>
        public NewBalance(string quotaType)
        {
            this.quotaType = quotaType;
        }
    }
}
