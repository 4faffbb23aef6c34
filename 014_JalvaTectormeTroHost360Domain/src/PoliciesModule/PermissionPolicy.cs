using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule
{
    /// <summary>
    /// Represents a Permission Policy.
    /// </summary>
    public class PermissionPolicy : Policy
    {
        /// <summary>
        /// Gets or sets the PermissionPolicyType of the Permission Policy.
        /// </summary>
        public PermissionPolicyType Type { get; set; }

        /// <summary>
        /// Copies the values of this Policy to another instance of Policy.
        /// </summary>
        /// <param name="policyToCopyTo">
        /// An instance of Policy that will receive the copy.
        /// </param>
        public override void CopyTo(Policy policyToCopyTo)
        {
            // Type is copied only after the base has confirmed that the target is a
            // PermissionPolicy.
            base.CopyTo(policyToCopyTo);
            (policyToCopyTo as PermissionPolicy).Type = this.Type;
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
            // The short-circuit makes sure the cast runs only after the base has confirmed the
            // type.
            return base.IsEqual(policy) && this.Type == (policy as PermissionPolicy).Type;
        }
    }
}
