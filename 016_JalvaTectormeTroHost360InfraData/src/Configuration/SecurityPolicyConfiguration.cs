/*
 * Maps SecurityPolicy as a subtype in the policy hierarchy, adding its two columns to the rows it
 * shares with the other policy types.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class SecurityPolicyConfiguration : EntityTypeConfiguration<SecurityPolicy>
    {
        public SecurityPolicyConfiguration()
        {
            // EF loads rows whose PolicyType column equals SecurityPolicy as this type and writes
            // that value when it inserts one.
            this.Map<SecurityPolicy>(m =>
            {
                m.Requires("PolicyType").HasValue("SecurityPolicy");
            });

            this.Property(p => p.PrintStampLogon).HasColumnName("PrintStampLogon");
            this.Property(p => p.Notify).HasColumnName("Notify");
        }
                
    }
}
