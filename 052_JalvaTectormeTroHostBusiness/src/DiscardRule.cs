/*
 * Describes a discard rule as a value plus a DiscardRuleType, and offers static calls that read,
 * add and delete rules through a new DiscardRuleDB each time. Serial-number and network-address
 * rules have their own helpers, which build rules of the matching type from plain strings.
 * ClearConfigurations deletes all rules at once.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.DataAccess;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Business
{
    /// <summary>
    /// Discard Rules to be applied in the agent
    /// </summary>
    public class DiscardRule
    {
        /// <summary>
        /// The text of the rule; the helpers below store a serial number or a network address here.
        /// </summary>
        public string DiscardRuleValue { get; set; }
        public DiscardRuleType DiscardRuleType { get; set; }

        /// <summary>
        /// Static method to retrieve all the discard rules
        /// </summary>
        public static List<DiscardRule> GetAll()
        {
            DiscardRuleDB discardRuleDB = new DiscardRuleDB();
            return discardRuleDB.RetrieveAll();
        }

        public static List<string> GetAllSerialNumberDiscardRuleValues()
        {
            DiscardRuleDB discardRuleDB = new DiscardRuleDB();
            return discardRuleDB.RetrieveAllSerialNumberDiscardRuleValues();
        }

        public static List<string> GetAllNetworkAddressDiscardRuleValues()
        {
            DiscardRuleDB discardRuleDB = new DiscardRuleDB();
            return discardRuleDB.RetrieveAllNetworkAddressDiscardRuleValues();
        }

        /// <summary>
        /// Inserts each rule one at a time in list order. Nothing here checks for rules already
        /// stored, an empty list writes nothing, and a null list throws when enumerated.
        /// </summary>
        public static void Save(List<DiscardRule> discardRules)
        {
             DiscardRuleDB discardRuleDB = new DiscardRuleDB();
             foreach (DiscardRule discardRule in discardRules)
             {
                 discardRuleDB.Insert(discardRule);                
             }
        }

        /// <summary>
        /// Wraps each string in a new SerialNumber rule and inserts it, so a list of two strings
        /// makes two inserts.
        /// </summary>
        public static void SaveSerialNumberDiscardRules(List<string> serialNumbers)
        {
             DiscardRuleDB discardRuleDB = new DiscardRuleDB();
             foreach (string serialNumber in serialNumbers)
             {
                 DiscardRule discardRule = new DiscardRule();
                 discardRule.DiscardRuleType = DiscardRuleType.SerialNumber;
                 discardRule.DiscardRuleValue = serialNumber;
                 discardRuleDB.Insert(discardRule);
             }
        }

        /// <summary>
        /// Same as the serial-number helper, except that every rule gets type NetworkAddress.
        /// </summary>
        public static void SaveNetworkAddressDiscardRules(List<string> networkAddresses)
        {
            DiscardRuleDB discardRuleDB = new DiscardRuleDB();
            foreach (string networkAddress in networkAddresses)
            {
                DiscardRule discardRule = new DiscardRule();
                discardRule.DiscardRuleType = DiscardRuleType.NetworkAddress;
                discardRule.DiscardRuleValue = networkAddress;
                discardRuleDB.Insert(discardRule);
            }
        }

        /// <summary>
        /// The whole list goes to the data layer in one call, not one delete per value.
        /// </summary>
        public static void RemoveSerialNumberDiscardRules(List<string> serialNumbers)
        {
            DiscardRuleDB discardRuleDB = new DiscardRuleDB();

            discardRuleDB.DeleteSerialNumberDiscardRules(serialNumbers);
        }

        public static void RemoveNetworkAddressDiscardRules(List<string> networkAddresses)
        {
            DiscardRuleDB discardRuleDB = new DiscardRuleDB();

            discardRuleDB.DeleteNetworkAddressDiscardRules(networkAddresses);
        }

        public static void ClearConfigurations()
        {
            DiscardRuleDB discardRuleDB = new DiscardRuleDB();

            discardRuleDB.DeleteAll();
        }
    }
}
