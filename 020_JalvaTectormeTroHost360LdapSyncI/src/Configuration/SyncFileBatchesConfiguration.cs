/*
 * Maps SyncFileBatch to the SyncFileBatches table and stores FailureDescription as an ntext column
 * with no length cap, so long failure texts fit; every other property follows EF conventions.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.Configuration
{
    public class SyncFileBatchesConfiguration : EntityTypeConfiguration<SyncFileBatch>
    {
        public SyncFileBatchesConfiguration()
        {
            ToTable("SyncFileBatches");
            HasKey(sb => sb.SyncFileBatchID);

            Property(sb => sb.FailureDescription).HasColumnName("FailureDescription").HasColumnType("ntext").IsMaxLength();
        }
    }
}
