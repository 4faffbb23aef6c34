/*
 * Maps printer cost groups to their table and flattens the DefaultCost value's six per-operation
 * prices into columns prefixed "Default". It also links each group to its paper size costs.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class PrinterCostGroupConfiguration : EntityTypeConfiguration<PrinterCostGroup>
    {
        public PrinterCostGroupConfiguration()
        {
            ToTable("PrinterCostGroups");
            HasKey(pg => pg.PrinterCostGroupID).Property(pg => pg.PrinterCostGroupID).HasColumnName("PrinterCostGroupID");
            Property(pg => pg.PrimaryKeyDC).HasColumnName("PrimaryKeyDC");
            Property(pg => pg.Name).HasColumnName("Name").HasMaxLength(2048);
            Property(pg => pg.IsDefault).HasColumnName("IsDefault");
            // These are DefaultCost's fields, stored as columns of this row rather than in a
            // separate table. Precision 32 with scale 6 keeps six decimal places and up to 26
            // integer digits, so 0.0125 is stored exactly.
            Property(pg => pg.DefaultCost.SimplexMonoCost).HasColumnName("DefaultSimplexMonoCost").HasPrecision(32, 6);
            Property(pg => pg.DefaultCost.SimplexColorCost).HasColumnName("DefaultSimplexColorCost").HasPrecision(32, 6);
            Property(pg => pg.DefaultCost.DuplexMonoCost).HasColumnName("DefaultDuplexMonoCost").HasPrecision(32, 6);
            Property(pg => pg.DefaultCost.DuplexColorCost).HasColumnName("DefaultDuplexColorCost").HasPrecision(32, 6);
            Property(pg => pg.DefaultCost.ScanCost).HasColumnName("DefaultScanCost").HasPrecision(32, 6);
            Property(pg => pg.DefaultCost.SentFaxCost).HasColumnName("DefaultSentFaxCost").HasPrecision(32, 6);
            // Each paper size cost must belong to a group, so its PrinterCostGroupID column is
            // non-nullable.
            HasMany(pg => pg.PaperSizeCosts).WithRequired(ps => ps.PrinterCostGroup).HasForeignKey(ps => ps.PrinterCostGroupID);
        }
    }
}
