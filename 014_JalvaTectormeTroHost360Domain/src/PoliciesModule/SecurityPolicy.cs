using System;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule
{
    /// <summary>
    /// Represents specifically a rule concerning the security settings.
    /// </summary>
    public class SecurityPolicy : Policy
    {
        /// <summary>
        /// Gets or sets a value indicating whether or not should be printed
        /// a text containing the User Logon and the Time of the print job.
        /// </summary>
        public bool PrintStampLogon { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to notify the policy that should be fired.
        /// </summary>
        public bool Notify { get; set; }

        /// <summary>
        /// Copies the values of this Policy to another instance of Policy.
        /// </summary>
        /// <param name="policyToCopyTo">
        /// An instance of Policy that will receive the copy.
        /// </param>
        public override void CopyTo(Policy policyToCopyTo)
        {
            // The base copy runs first, so it validates the target before the cast.
            base.CopyTo(policyToCopyTo);
            (policyToCopyTo as SecurityPolicy).PrintStampLogon = this.PrintStampLogon;
            (policyToCopyTo as SecurityPolicy).Notify = this.Notify;
        }

        /// <summary>
        /// Checks whether a policy is equal to current policy.
        /// </summary>
        /// <param name="policy">
        /// An instance of policy to compare to the current policy.
        /// </param>
        /// <returns>
        /// Returns true if all the values of the policies are equal.
        /// </returns>
        public override bool IsEqual(Policy policy)
        {
            // The base check confirms the argument is a SecurityPolicy before either cast runs.
            return base.IsEqual(policy) && this.PrintStampLogon == (policy as SecurityPolicy).PrintStampLogon && this.Notify == (policy as SecurityPolicy).Notify;
        }
    }
}
