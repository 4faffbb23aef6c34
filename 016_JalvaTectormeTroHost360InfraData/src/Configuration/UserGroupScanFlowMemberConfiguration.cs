/*
 * Maps UserGroupScanFlowMember as a discriminated subtype of scan flow members that points to a
 * required UserGroup through its UserGroupID column.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowMembersModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class UserGroupScanFlowMemberConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<UserGroupScanFlowMember>
    {
        public UserGroupScanFlowMemberConfiguration()
        {               

            this.Map<UserGroupScanFlowMember>(sm =>
            {
                // This hierarchy uses a MemberType discriminator column rather than
                // PolicyMemberType, and rows holding this value load as UserGroupScanFlowMember.
                sm.Requires("MemberType").HasValue("UserGroupScanFlowMember");                
            });

            this.HasRequired(sm => sm.UserGroup).WithMany().HasForeignKey(sm => sm.UserGroupID);
            this.Property(sm=>sm.UserGroupID).HasColumnName("UserGroupID");
        }
    }
}
