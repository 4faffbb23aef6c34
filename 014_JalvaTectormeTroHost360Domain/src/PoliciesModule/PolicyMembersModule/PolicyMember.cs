namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyMembersModule
{
    /// <summary>
    /// Represents a member of Policies.
    /// The members are the objects that represents the list of objects.
    /// Those objects are users, printer, groups, printQueue.
    /// This enables the rule to be linked to one or more objects.
    /// </summary>
    public abstract class PolicyMember
    {
        /// <summary>
        /// Holds the reference to the policy to which this member belongs to.
        /// </summary>
        private Policy _policy = null;

        /// <summary>
        /// Gets or sets the int value that identifies the policy member at the database.
        /// </summary>
        public int PolicyMemberID { get; set; }

        /// <summary>
        /// Gets or sets the int value that identifies the policy that
        /// this member belongs to at the database.
        /// </summary>
        public int PolicyID { get; set; }

        /// <summary>
        /// Gets or sets the int value that gets or sets the unique id shared between
        /// 360 and DC for this policy.
        /// </summary>
        public int PrimaryKeyDC { get; set; }

        /// <summary>
        /// Gets or sets the int valur that gets or sets the unique id shared between 360 and DC
        /// for this policy's primarykey.
        /// </summary>
        public int PolicyPrimaryKeyDC { get; set; }
        
        /// <summary>
        /// Gets or sets the object that represents the policy that the member belongs to.
        /// </summary>
        public Policy Policy
        {
            // PolicyID follows this reference only through the setter. PolicyPrimaryKeyDC is never
            // derived from Policy and must be set on its own.
            get
            {
                return _policy;
            }
            set
            {
                // The ID is taken at assignment time. If the policy is saved later and gets a new
                // PolicyID, this member keeps the old value until Policy is assigned again.
                PolicyID = value == null ? 0 : value.PolicyID;

                _policy = value;
            }
        }

        /// <summary>
        /// Initializes an instance of PolicyMember.
        /// </summary>
        protected PolicyMember()
        {

        }
    }
}
