/*
 * Maps PaperSizeCost to the PaperSizeCosts table. The four fields of its Cost value become columns
 * of the same row, and each row is tied to a required PrinterCostGroup.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class PaperSizeCostConfiguration : EntityTypeConfiguration<PaperSizeCost>
    {
        public PaperSizeCostConfiguration()
        {
            ToTable("PaperSizeCosts");

            // PK Configuration
            HasKey(ps => ps.PaperSizeCostID).Property(ps => ps.PaperSizeCostID).HasColumnName("PaperSizeCostID");

            // Common Properties
            Property(ps => ps.PaperSizeTypeID).HasColumnName("PaperSizeTypeID");
            // Precision 32 with scale 6 keeps six decimal places, so a cost such as 0.012345 is
            // stored exactly. The same setting repeats for all four cost columns.
            Property(ps => ps.Cost.SimplexMonoCost).HasPrecision(32, 6).HasColumnName("SimplexMonoCost");
            Property(ps => ps.Cost.SimplexColorCost).HasPrecision(32, 6).HasColumnName("SimplexColorCost");
            Property(ps => ps.Cost.DuplexMonoCost).HasPrecision(32, 6).HasColumnName("DuplexMonoCost");
            Property(ps => ps.Cost.DuplexColorCost).HasPrecision(32, 6).HasColumnName("DuplexColorCost");
            Property(ps => ps.PrinterCostGroupID).HasColumnName("PrinterCostGroupID");
            // Pairs with the group's PaperSizeCosts collection, so both ends share the one
            // PrinterCostGroupID foreign key.
            HasRequired(ps => ps.PrinterCostGroup).WithMany(pg => pg.PaperSizeCosts).HasForeignKey(ps => ps.PrinterCostGroupID);
        }
    }
}
