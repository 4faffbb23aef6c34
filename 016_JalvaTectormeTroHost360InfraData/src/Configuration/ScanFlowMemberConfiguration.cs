/*
 * Maps ScanFlowMember onto the ScanFlowMembers table and links each member to its scan flow.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowMembersModule;
using System.Data.Entity.ModelConfiguration;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class ScanFlowMemberConfiguration : EntityTypeConfiguration<ScanFlowMember>
    {
        public ScanFlowMemberConfiguration() : base()
        {
            ToTable("ScanFlowMembers");
            HasKey(sm => sm.ScanFlowMemberID)
                .Property(sm => sm.ScanFlowMemberID)
                .HasColumnName("ScanFlowMemberID");

            Property(sm => sm.PrimaryKeyDC)
                .HasColumnName("PrimaryKeyDC");
            
            // Each member needs a ScanFlow through ScanFlowID. Cascade delete makes deleting a
            // scan flow remove its member rows as well. The flow side has no collection of
            // members.
            this.HasRequired(sm => sm.ScanFlow)
                .WithMany()
                .HasForeignKey(sm => sm.ScanFlowID)
                .WillCascadeOnDelete(true);
            
            // Naming the foreign key column after the relationship is configured works because
            // fluent settings apply when the model is built, in any order.
            Property(sm => sm.ScanFlowID)
                .HasColumnName("ScanFlowID");

            Property(sm => sm.ScanFlowPrimarykeyDC)
                .HasColumnName("ScanFlowPrimarykeyDC");
        }
    }
}
