using JalvaTec.tormeTro.Host._360.Domain.UsersModule;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyMembersModule
{
    /// <summary>
    /// Represents an User as member of Policies.
    /// </summary>
    public class UserPolicyMember : PolicyMember
    {
        /// <summary>
        /// Holds the reference to the user that this member is linked.
        /// </summary>
        private User _user = null;

        /// <summary>
        /// Gets or sets the int value that identifies the user that this member is linked.
        /// UserID can be null when the member is linked to a pattern (all users not already declared 
        /// in one policy).
        /// </summary>
        public int? UserID { get; set; }

        /// <summary>
        /// Gets or sets the reference to the user that this member is linked.
        /// User can be null when the member is linked to a pattern (all users not already declared 
        /// in one policy).
        /// </summary>
        public User User
        {
            // UserID follows this reference only when it is set through the setter.
            get
            {
                return _user;
            }
            set
            {
                // Null clears UserID. Otherwise the user's current UserID is copied, and that copy
                // does not track later changes to the user.
                _user = value;
                if(value != null)
                {
                    this.UserID = value.UserID;
                }
                else
                {
                    this.UserID = null;
                }
            }
        }
    }
}
