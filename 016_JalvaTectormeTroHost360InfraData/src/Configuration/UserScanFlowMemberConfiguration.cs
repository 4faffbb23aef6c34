/*
 * Maps UserScanFlowMember as the scan flow member subtype that refers to one required User through
 * its UserID column.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowMembersModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class UserScanFlowMemberConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<UserScanFlowMember>
    {
        public UserScanFlowMemberConfiguration()
        {               

            this.Map<UserScanFlowMember>(sm =>
            {
                // Shares the MemberType discriminator with UserGroupScanFlowMember, and this value
                // marks rows for a single user rather than a group.
                sm.Requires("MemberType").HasValue("UserScanFlowMember");                
            });

            this.HasRequired(sm => sm.User).WithMany().HasForeignKey(sm => sm.UserID);
            this.Property(sm=>sm.UserID).HasColumnName("UserID");
        }
    }
}
