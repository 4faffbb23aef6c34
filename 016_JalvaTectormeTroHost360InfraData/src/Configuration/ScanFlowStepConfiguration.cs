/*
 * Maps scan-flow steps to the ScanFlowSteps table through Entity Framework's fluent API, fixing
 * each column name and linking every step to one required scan flow by ScanFlowID.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowStepsModule;
using System.Data.Entity.ModelConfiguration;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class ScanFlowStepConfiguration : EntityTypeConfiguration<ScanFlowStep>
    {
        public ScanFlowStepConfiguration()
        {
            this.ToTable("ScanFlowSteps");
 
            this.HasKey(ss => ss.StepID)
                .Property(ss => ss.StepID)
                .HasColumnName("StepID");

            this.Property(ss => ss.PrimaryKeyDC)
                .HasColumnName("PrimaryKeyDC");

            this.Property(ss => ss.Order)
                .HasColumnName("Order");

            // WithMany() with no argument means ScanFlow has no step collection, and cascade
            // delete removes a flow's step rows along with the flow.
            this.HasRequired(ss => ss.ScanFlow)
                .WithMany()
                .HasForeignKey(ss => ss.ScanFlowID)
                .WillCascadeOnDelete(true);
            this.Property(ss => ss.ScanFlowID)
                .HasColumnName("ScanFlowID");
        }
    }
}
