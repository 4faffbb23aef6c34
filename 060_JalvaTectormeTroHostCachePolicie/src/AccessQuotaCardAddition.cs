/*
 * Reply object for adding a quota card: it starts as a success, with result "success" and a
 * page-type balance, and callers fill in cardValue, isCorporative and the balance figures.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class AccessQuotaCardAddition
    {
        public string objectName { get; set; }
        public string version { get; set; }
        public string result { get; set; }
        public decimal cardValue { get; set; }
        public bool isCorporative { get; set; }
        public NewBalance newBalance { get; set; }

        public AccessQuotaCardAddition()
        {
            this.objectName = "Access_QuotaCardAddition";
            this.version = "1.0.0";
            this.result = "success";
            this.newBalance = new NewBalance("page");
        }

    }
}
