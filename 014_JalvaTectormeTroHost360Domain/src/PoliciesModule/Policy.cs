using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyMembersModule;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule
{
    /// <summary>
    /// Represents a set of rules applied to the associated printers and users.
    /// </summary>
    public abstract class Policy
    {
        /// <summary>
        /// Holds the reference of the policy filter associated with this policy.
        /// </summary>
        private PolicyFilter _jobFilter = null;

        /// <summary>
        /// Gets or sets the int value that identifies the policy at the database.
        /// </summary>
        public int PolicyID { get; set; }

        /// <summary>
        /// Gets or sets the int value that gets or sets the unique id shared between
        /// 360 and DC for this policy.
        /// </summary>
        public int PrimaryKeyDC { get; set; }

        /// <summary>
        /// Gets or sets the name of the policy.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets value that represents the user message that will be displayed once the policy 
        /// rule is reached.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the value indicating if the policy rule will be considered.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the enumeration value that specifies which jobs will be affected
        /// by the policy rule.
        /// </summary>
        public PolicyJobType TargetJobType { get; set; }

        /// <summary>
        /// Gets or sets the int value that identifies the policy filter applied to the current policy
        /// rule at the database.
        /// </summary>
        public int JobFilterID { get; set; }
        
        /// <summary>
        /// Gets or sets the object that represents the policy filter applied to the current rule.
        /// </summary>
        public PolicyFilter JobFilter
        {
            // JobFilterID is kept in step with this reference only through the setter.
            get
            {
                return _jobFilter;
            }
            set
            {
                // Null stores 0 as the filter ID. A filter that has not been saved yet also yields
                // its current PolicyFilterID.
                JobFilterID = value == null ? 0 : value.PolicyFilterID;

                _jobFilter = value;
            }
        }

        /// <summary>
        /// Gets or sets the value indicating whether the printer policy rule is applicable to all users.
        /// </summary>
        public bool ApplicableToAllUsers { get; set; }

        /// <summary>
        /// Gets or sets the list of members associated with the policy.
        /// </summary>
        public List<PolicyMember> Members { get; set; }

        /// <summary>
        /// Gets or sets the object that represents the billing target.
        /// </summary>
        public PolicyBillingTargets BillingTarget { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Policy"/> class.
        /// </summary>
        public Policy()
        {
            // New policies are enabled by default, and Members starts as an empty list so that
            // callers can add to it straight away.
            Enabled = true;
            Members = new List<PolicyMember>();
        }
        
        /// <summary>
        /// Copies the values of this Policy to another instance of Policy.
        /// </summary>
        /// <param name="policyToCopyTo">
        /// An instance of Policy that will receive the copy.
        /// </param>
        public virtual void CopyTo(Policy policyToCopyTo)
        {
            if (policyToCopyTo == null)
            {
                throw new ArgumentNullException("policyToCopyTo");
            }

            // The types must match exactly, so a subclass's cast of the target after the base call
            // is non-null.
            if (this.GetType() != policyToCopyTo.GetType())
            {
                throw new ArgumentException(string.Format("Invalid type: policyToCopyTo should be of type {0}, not {1}.", this.GetType(), policyToCopyTo.GetType()));
            }

            // PolicyID and Members are not copied. The JobFilter reference below is shared, and
            // its setter updates JobFilterID.
            policyToCopyTo.Name = Name;
            policyToCopyTo.Message = Message;
            policyToCopyTo.Enabled = Enabled;
            policyToCopyTo.TargetJobType = TargetJobType;
            policyToCopyTo.BillingTarget = BillingTarget;
            policyToCopyTo.PrimaryKeyDC = this.PrimaryKeyDC;
            policyToCopyTo.ApplicableToAllUsers = this.ApplicableToAllUsers;
            policyToCopyTo.JobFilter = this.JobFilter;
        }

        /// <summary>
        /// Checks whether a policy is equal to current.
        /// </summary>
        /// <param name="policyToCompare">
        /// An instance of Policy to compare to the current policy.
        /// </param>
        /// <returns>
        /// Returns true if all the values of the policies are equal.
        /// </returns>
        public virtual bool IsEqual(Policy policyToCompare)
        {
            // JobFilterID, PolicyID and Members take no part in the comparison. A filter that is
            // present on only one side makes the policies unequal, provided PolicyFilter.IsEqual
            // returns false for null.
            return policyToCompare != null &&
                policyToCompare.GetType() == this.GetType() &&
                this.PrimaryKeyDC == policyToCompare.PrimaryKeyDC &&
                string.Equals(this.Name, policyToCompare.Name, StringComparison.InvariantCultureIgnoreCase) &&
                string.Equals(this.Message, policyToCompare.Message, StringComparison.InvariantCultureIgnoreCase) &&
                this.Enabled == policyToCompare.Enabled &&
                this.TargetJobType == policyToCompare.TargetJobType &&
                this.BillingTarget == policyToCompare.BillingTarget &&
                ((this.JobFilter == null && policyToCompare.JobFilter == null) ||
                (this.JobFilter != null && this.JobFilter.IsEqual(policyToCompare.JobFilter))) &&
                this.ApplicableToAllUsers == policyToCompare.ApplicableToAllUsers;

        }
    }
}
