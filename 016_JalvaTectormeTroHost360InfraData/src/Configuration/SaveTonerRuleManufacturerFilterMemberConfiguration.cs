/*
 * Maps SaveTonerRuleManufacturerFilterMember to its own table. Each row belongs to a required rule
 * and stores a manufacturer, a model and an ApplicableToAll flag.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule;
using System.Data.Entity.ModelConfiguration;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class SaveTonerRuleManufacturerFilterMemberConfiguration : EntityTypeConfiguration<SaveTonerRuleManufacturerFilterMember>
    {
        public SaveTonerRuleManufacturerFilterMemberConfiguration()
        {
            ToTable("SaveTonerRuleManufacturerFilterMembers");
            // The key column is named SaveTonerRuleMemberID after the key property, not after the
            // class name.
            HasKey(p => p.SaveTonerRuleMemberID).Property(p => p.SaveTonerRuleMemberID).HasColumnName("SaveTonerRuleMemberID");

            // Deleting the rule deletes its members, and the rule side has no collection back to
            // them.
            HasRequired(p => p.Rule).WithMany().HasForeignKey(p => p.RuleID).WillCascadeOnDelete(true);
            Property(p => p.RuleID).HasColumnName("RuleID");

            Property(p => p.PrimaryKeyDC).HasColumnName("PrimaryKeyDC");
            Property(m => m.Manufacturer).HasColumnName("Manufacturer");
            Property(m => m.Model).HasColumnName("Model");
            Property(m => m.ApplicableToAll).HasColumnName("ApplicableToAll");

        }
            
    }
}
