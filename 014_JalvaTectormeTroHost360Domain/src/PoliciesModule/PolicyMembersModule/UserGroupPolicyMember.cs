using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyMembersModule
{
    /// <summary>
    /// Represents a UserGroup as member of Policies.
    /// </summary>
    public class UserGroupPolicyMember : PolicyMember
    {
        /// <summary>
        /// Holds the reference to the user group that this member is linked.
        /// </summary>
        private UserGroup _userGroup = null;

        /// <summary>
        /// Gets or sets the int value that identifies the user group that this member is linked.
        /// UserGroupID can be null when the member is linked to a pattern (all users not already declared 
        /// in one policy).
        /// </summary>
        public int? UserGroupID { get; set; }

        /// <summary>
        /// Gets or sets the reference to the user group that this member is linked.
        /// UserGroup could be null when the member is linked to a pattern (all users not already declared 
        /// in one policy).
        /// </summary>
        public UserGroup UserGroup
        {
            // UserGroupID mirrors this reference only when it is set through this setter.
            get
            {
                return _userGroup;
            }
            set
            {
                // Null clears UserGroupID. A non-null group copies its UserGroupID at assignment
                // time.
                _userGroup = value;
                if (value != null)
                {
                    this.UserGroupID = value.UserGroupID;
                }
                else
                {
                    this.UserGroupID = null;
                }
            }
        }
    }
}
