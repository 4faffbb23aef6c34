using System;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule
{
    /// <summary>
    /// Represents specifically a rule concerning diversion of printed files.
    /// </summary>
    public class ConversionPolicy : Policy
    {
        /// <summary>
        /// Gets or sets the Type of the Conversion Policy.
        /// </summary>
        public ConversionPolicyType Type { get; set; }

        /// <summary>
        /// Gets or sets the Action of the Conversion Policy.
        /// </summary>
        public ConversionAction Action { get; set; }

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
            // The base copy throws when the target is null or of another type, so the casts below
            // on the target cannot be null.
            base.CopyTo(policyToCopyTo);
            (policyToCopyTo as ConversionPolicy).Type = this.Type;
            (policyToCopyTo as ConversionPolicy).Action = this.Action;
            (policyToCopyTo as ConversionPolicy).Notify = this.Notify;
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
            // The base check fails for null and for a different runtime type, so the casts below
            // run only when the argument is a ConversionPolicy.
            return base.IsEqual(policy) && this.Type == (policy as ConversionPolicy).Type && this.Action == (policy as ConversionPolicy).Action && this.Notify == (policy as ConversionPolicy).Notify;
        }
    }
}
