/*
 * Maps user domain rules to the UserDomainRules table, each row holding a rule text, a priority,
 * and the key and name of a domain.
 */
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using System.Data.Entity.ModelConfiguration;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class UserDomainRuleConfiguration : EntityTypeConfiguration<UserDomainRule>
    {
        public UserDomainRuleConfiguration()
        {
            this.ToTable("UserDomainRules");

            this.HasKey(dr => dr.UserDomainRuleID)
                .Property(dr => dr.UserDomainRuleID)
                .HasColumnName("UserDomainRuleID");

            this.Property(dr => dr.PrimaryKeyDC)
                .HasColumnName("PrimaryKeyDC");

            this.Property(dr => dr.Rule)
                .HasColumnName("Rule")
                .HasMaxLength(4000);

            this.Property(dr => dr.Priority)
                .HasColumnName("Priority");

            // The domain is referenced by copied values rather than a navigation property, so this
            // mapping configures no foreign key to UserDomains.
            this.Property(dr => dr.DomainPrimaryKeyDC)
                .HasColumnName("DomainPrimaryKeyDC");

            this.Property(dr => dr.DomainName)
                .HasColumnName("DomainName")
                .HasMaxLength(4000);
        }
    }
}
