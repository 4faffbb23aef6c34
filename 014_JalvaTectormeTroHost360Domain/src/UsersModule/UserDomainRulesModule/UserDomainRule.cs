/*
 * A wildcard rule that maps names to a domain, with a priority and domain keys. IsEqual and CopyTo
 * handle its fields, and IsRuleMatch tests a name against the wildcard pattern.
 */
using System;
using System.Text.RegularExpressions;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule
{
    public class UserDomainRule
    {
        public int UserDomainRuleID { get; set; }
        public int PrimaryKeyDC { get; set; }
        public string Rule { get; set; }
        public int Priority { get; set; }
        public int DomainPrimaryKeyDC { get; set; }
        public string DomainName { get; set; }

        public bool IsEqual(UserDomainRule userDomainRuleToCompare)
        {
            if (userDomainRuleToCompare == null)
            {
                return false;
            }

            // Rule and DomainName must be non-null on this instance, and both are compared
            // exactly, including case.
            return Rule.Equals(userDomainRuleToCompare.Rule)                       &&
                   DomainName.Equals(userDomainRuleToCompare.DomainName)           &&
                   PrimaryKeyDC         == userDomainRuleToCompare.PrimaryKeyDC    &&
                   Priority             == userDomainRuleToCompare.Priority        &&
                   DomainPrimaryKeyDC   == userDomainRuleToCompare.DomainPrimaryKeyDC;
        }

        public void CopyTo(UserDomainRule userDomainRuleToCopy)
        {
            if (userDomainRuleToCopy == null)
            {
                throw new ArgumentNullException();
            }
            if (userDomainRuleToCopy.Equals(this))
            {
                throw new ArgumentException("Copy target cannot be equal to origin.");
            }
            userDomainRuleToCopy.Rule = Rule;
            userDomainRuleToCopy.PrimaryKeyDC = PrimaryKeyDC;
            userDomainRuleToCopy.Priority = Priority;
            userDomainRuleToCopy.DomainPrimaryKeyDC = DomainPrimaryKeyDC;
            userDomainRuleToCopy.DomainName = DomainName;
        }

        public bool IsRuleMatch(string domainName)
        {
            // Turns the wildcard into an anchored regex: backslashes become escaped literals, ?
            // becomes a one-character group and * becomes a group of any run of characters. Other
            // regex characters, such as a dot, keep their regex meaning. Example: rule dom? gives
            // ^dom(.)$, which matches DOM1 under IgnoreCase but not dom12.
            var converted = "^" + Rule.Replace("\\", "\\\\").Replace("?", "(.)").Replace("*", "(.*)") + "$";

            return new Regex(converted, RegexOptions.IgnoreCase).IsMatch(domainName);
        }
    }
}
