/*
 * Registers a policy member subtype, selected by its discriminator value, that points to one
 * printer.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyMembersModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class PrinterPolicyMemberConfiguration : EntityTypeConfiguration<PrinterPolicyMember>
    {
        public PrinterPolicyMemberConfiguration()
        {
            Map(m =>
            {
                m.Requires("PolicyMemberType").HasValue("PrinterPolicyMember");
            });
            // The member must name a printer. WithMany() means Printer has no collection of the
            // policy members that reference it.
            HasRequired(p => p.Printer).WithMany().HasForeignKey(p => p.PrinterID);
            Property(p => p.PrinterID).HasColumnName("PrinterID");
        }
    }
}
