/*
 * Holds one billing rule for printer devices: an integer ID, the rule as text and an integer rule
 * type ID.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents BillingRule
    /// </summary>
    public class PrinterDeviceBillingRule
    {

        #region    Class Variables

        private int _billingRuleID;
        /// <summary>
        /// Rule kept as a string, so this class does no parsing or checking of it; it starts null.
        /// </summary>
        private string _billingRule;
        /// <summary>
        /// Type ID starts at zero and has no range check here.
        /// </summary>
        private int _billingRuleTypeID;
        #endregion

        #region    Public Properties

        /// <summary>
        /// BillingRuleId property identification.
        /// </summary>
        public int BillingRuleID
        {
            get { return _billingRuleID; }
            set { _billingRuleID = value; }
        }

        /// <summary>
        /// BillingRule property.
        /// </summary>
        public string BillingRule
        {
            get { return _billingRule; }
            set { _billingRule = value; }
        }

        /// <summary>
        /// BillingRuleTypeId property.
        /// </summary>
        public int BillingRuleTypeID
        {
            get { return _billingRuleTypeID; }
            set { _billingRuleTypeID = value; }
        }
        #endregion

    }
}
