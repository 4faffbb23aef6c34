/*
 * Links a main user to a bound user and keeps MainUserID and BoundUserID in step with the assigned
 * User objects. Assigning a user copies its UserID, and assigning null resets the ID to 0.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule.MergedUsersModule
{
    public class MergedUser
    {
        private User _mainUser;
        private User _boundUser;

        public int MergedUserID { get; set; }
        public User MainUser
        {
            get => _mainUser;
            set
            {
                _mainUser = value;
                if (_mainUser == null)
                {
                    MainUserID = 0;
                    return;
                }
                MainUserID = _mainUser.UserID;
            }
        }
        public User BoundUser
        {
            get => _boundUser;
            set
            {
                _boundUser = value;
                if (_boundUser == null)
                {
                    BoundUserID = 0;
                    return;
                }
                BoundUserID = _boundUser.UserID;
            }
        }
        /// <summary>
        /// Writing these IDs directly does not touch MainUser or BoundUser, and a later change to a
        /// user's UserID is not picked up.
        /// </summary>
        public int MainUserID { get; set; }
        public int BoundUserID { get; set; }

        public int MainUserPrimaryKeyDC { get; set; }
        public int BoundUserPrimaryKeyDC { get; set; }
    }
}
