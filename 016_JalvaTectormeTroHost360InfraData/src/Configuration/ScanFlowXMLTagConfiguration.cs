/*
 * Maps key/value XML tags to the ScanFlowXMLTags table, each tag belonging to one required scan
 * flow, with Key and Value capped at 4000 characters.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using System.Data.Entity.ModelConfiguration;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class ScanFlowXMLTagConfiguration : EntityTypeConfiguration<ScanFlowXMLTag>
    {
        public ScanFlowXMLTagConfiguration()
        {
            this.ToTable("ScanFlowXMLTags");

            this.HasKey(st => st.TagID)
            .Property(st => st.TagID)
            .HasColumnName("TagID");

            this.Property(st => st.Key)
                .HasColumnName("Key")
                .HasMaxLength(4000);
            this.Property(st => st.Value)
                .HasColumnName("Value")
                .HasMaxLength(4000);

            // ScanFlow has no tag collection, and deleting a scan flow cascades to delete its tag
            // rows.
            this.HasRequired(st => st.ScanFlow)
                .WithMany()
                .HasForeignKey(st => st.ScanFlowID)
                .WillCascadeOnDelete(true);
            this.Property(st => st.ScanFlowID)
                .HasColumnName("ScanFlowID");
        }
    }
}
