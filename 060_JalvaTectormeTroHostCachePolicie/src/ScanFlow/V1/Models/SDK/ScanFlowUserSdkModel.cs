/*
 * Identifies a user by domain name and logon name, and treats two users as equal when both names
 * match regardless of case.
 */
using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models.SDK
{
    public class ScanFlowUserSdkModel
    {
        public string DomainName { get; set; }
        public string LogonName { get; set; }

        /// <summary>
        /// Equality needs obj to be this type and both names to match under an invariant-culture,
        /// case-insensitive comparison, so "DOMAIN"/"User1" equals "domain"/"user1". If this
        /// instance's DomainName or LogonName is null, the call throws a NullReferenceException.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is ScanFlowUserSdkModel && this.DomainName.Equals(((ScanFlowUserSdkModel)obj).DomainName, StringComparison.InvariantCultureIgnoreCase) &&
                this.LogonName.Equals(((ScanFlowUserSdkModel)obj).LogonName, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
