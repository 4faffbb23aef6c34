/*
 * Maps SaveTonerRulePrinterMember rows, each linking one rule to one printer through required
 * foreign keys; deleting either the rule or the printer deletes the link row.
 */
using JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Configuration;


namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class SaveTonerRulePrinterMemberConfiguration : EntityTypeConfiguration<SaveTonerRulePrinterMember>
    {
        public SaveTonerRulePrinterMemberConfiguration()
        {
            ToTable("SaveTonerRulePrinterMembers");

            HasKey(p => p.SaveTonerRuleMemberID).Property(p => p.SaveTonerRuleMemberID).HasColumnName("SaveTonerRuleMemberID");
            // WithMany() with no argument means SaveTonerRule exposes no collection of its
            // members, so the link is navigable only from the member side.
            HasRequired(p => p.Rule).WithMany().HasForeignKey(p => p.RuleID).WillCascadeOnDelete(true);
            Property(p => p.RuleID).HasColumnName("RuleID");
            Property(p => p.PrimaryKeyDC).HasColumnName("PrimaryKeyDC");
            // Printer follows the same pattern: required, no back-collection, cascade on delete.
            HasRequired(p => p.Printer).WithMany().HasForeignKey(p => p.PrinterID).WillCascadeOnDelete(true);
            Property(p => p.PrinterID).HasColumnName("PrinterID");
        }
    }
}
