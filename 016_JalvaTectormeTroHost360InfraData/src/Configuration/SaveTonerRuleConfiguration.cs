/*
 * Maps SaveTonerRule onto the SaveTonerRules table, with SaveTonerRuleID as key and each mapped
 * column named exactly after its property.
 */
using JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Configuration;


namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class SaveTonerRuleConfiguration : EntityTypeConfiguration<SaveTonerRule>
    {
        public SaveTonerRuleConfiguration()
        {
            ToTable("SaveTonerRules");

            // SaveTonerRulePrinterMemberConfiguration points its RuleID foreign key at this key,
            // so member rows depend on it.
            HasKey(r => r.SaveTonerRuleID).Property(r => r.SaveTonerRuleID).HasColumnName("SaveTonerRuleID");
            Property(r => r.PrimaryKeyDC).HasColumnName("PrimaryKeyDC");
            Property(r => r.Name).HasColumnName("Name");
            Property(r => r.UseSavingPercentage).HasColumnName("UseSavingPercentage");
            Property(r => r.SavingPercentage).HasColumnName("SavingPercentage"); 
            // Listing the columns explicitly pins their names even if the properties are later
            // renamed.
            Property(r => r.MemberType).HasColumnName("MemberType");
        }
    }
}
