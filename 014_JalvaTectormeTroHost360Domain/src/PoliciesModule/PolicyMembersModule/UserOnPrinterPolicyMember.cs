using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyMembersModule
{
    /// <summary>
    /// Represents a User on Printer member of Policies.
    /// </summary>
    public class UserOnPrinterPolicyMember : PolicyMember
    {
        /// <summary>
        /// Holds the reference to the user that this member is linked.
        /// </summary>
        private User _user;

        /// <summary>
        /// Holds the reference to the printer that this member is linked.
        /// </summary>
        private Printer _printer;

        /// <summary>
        /// Gets or sets the int value that identifies the user that this member is linked.
        /// UserID can be null when the member is linked to a pattern (all users not already declared 
        /// in one print policy).
        /// </summary>
        public int? UserID { get; set; }

        /// <summary>
        /// Gets or sets the reference to the user that this member is linked.
        /// User can be null when the member is linked to a pattern (all users not already declared 
        /// in one print policy).
        /// </summary>
        public User User
        {
            // User and Printer are tracked independently, so either side can be null while the
            // other is set.
            get
            {
                return _user;
            }
            set
            {
                // Null clears UserID, and a non-null user copies its UserID at assignment time.
                _user = value;
                if (value != null)
                {
                    this.UserID = value.UserID;
                }
                else
                {
                    this.UserID = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the int value that identifies the printer that this member is linked.
        /// PrinterID can be null when the member is linked to a pattern (all printers not already declared 
        /// in one policy).
        /// </summary>
        public int? PrinterID { get; set; }

        /// <summary>
        /// Gets or sets the reference to the printer that this member is linked.
        /// Printer can be null when the member is linked to a pattern (all printers not already declared 
        /// in one policy).
        /// </summary>
        public Printer Printer
        {
            get
            {
                return _printer;
            }
            set
            {
                // This follows the same rule as User: null clears PrinterID, and otherwise the
                // current PrinterID is copied.
                _printer = value;
                if (value != null)
                {
                    this.PrinterID = value.PrinterID;
                }
                else
                {
                    this.PrinterID = null;
                }
            }
        }
    }
}
