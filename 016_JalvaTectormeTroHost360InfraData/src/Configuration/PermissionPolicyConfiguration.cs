/*
 * Maps PermissionPolicy as an inherited policy type, told apart by the PolicyType discriminator
 * column.
 */
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using System;
using System.Data.Entity.ModelConfiguration;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class PermissionPolicyConfiguration : EntityTypeConfiguration<PermissionPolicy>
    {
        public PermissionPolicyConfiguration()
        {
            Map<PermissionPolicy>(m =>
            {
                m.Requires("PolicyType").HasValue("PermissionPolicy");
            });
            // Type is stored under the name PermissionPolicyType, which is a separate column from
            // the PolicyType discriminator.
            Property(p => p.Type).HasColumnName("PermissionPolicyType");
        }
    }
}
