/*
 * Maps UserOnPrinterPolicyMember, the policy-member subtype that pairs a required User with a
 * required Printer, into the discriminated policy-member hierarchy.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyMembersModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class UserOnPrinterPolicyMemberConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<UserOnPrinterPolicyMember>
    {
        public UserOnPrinterPolicyMemberConfiguration()
        {               

            this.Map(m =>
            {
                m.Requires("PolicyMemberType").HasValue("UserOnPrinterPolicyMember");                
            });

            // Deleting the user does not cascade to these rows, and the printer link below is set
            // the same way.
            this.HasRequired(p => p.User).WithMany().HasForeignKey(p => p.UserID).WillCascadeOnDelete(false);
            // The UserOnPrinter_ prefix keeps this foreign key apart from the UserID column that
            // UserPolicyMember maps under the same PolicyMemberType discriminator.
            this.Property(p=>p.UserID).HasColumnName("UserOnPrinter_UserID");
            this.HasRequired(p => p.Printer).WithMany().HasForeignKey(p => p.PrinterID).WillCascadeOnDelete(false);;
            this.Property(p=>p.PrinterID).HasColumnName("UserOnPrinter_PrinterID");
        }
    }
}
