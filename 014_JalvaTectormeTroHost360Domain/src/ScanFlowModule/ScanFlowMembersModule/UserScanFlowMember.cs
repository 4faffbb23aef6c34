/*
 * Scan flow member that points at a user; assigning User also sets UserID to that user's UserID,
 * or to null when the user is cleared.
 */
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowMembersModule
{
    public class UserScanFlowMember : ScanFlowMember
    {
        private User _user;

        public int? UserID { get; set; }
        public User User
        {
            get { return _user; }
            set
            {
                _user = value;

                if (value != null)
                {
                    UserID = value.UserID;
                }
                else
                {
                    UserID = null;
                }
            }
        }
    }
}
