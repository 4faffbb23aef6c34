/*
 * Registers a policy member subtype, selected by the PolicyMemberType discriminator, that points
 * to one printer cost group.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyMembersModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class PrinterCostGroupPolicyMemberConfiguration : EntityTypeConfiguration<PrinterCostGroupPolicyMember>
    {
        public PrinterCostGroupPolicyMemberConfiguration()
        {
            Map(m =>
            {
                m.Requires("PolicyMemberType").HasValue("PrinterCostGroupPolicyMember");
            });
            // The member must name a cost group. WithMany() gives PrinterCostGroup no navigation
            // back to its policy members.
            HasRequired(p => p.PrinterCostGroup).WithMany().HasForeignKey(p => p.PrinterCostGroupID);
            Property(p => p.PrinterCostGroupID).HasColumnName("PrinterCostGroupID");
        }
    }
}
