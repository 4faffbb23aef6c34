/*
 * Maps printer shared names to their own table. Each row holds one share name of up to 1024
 * characters and may belong to a printer through its Shares collection.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class PrinterSharedNameConfiguration : EntityTypeConfiguration<PrinterSharedName>
    {
        public PrinterSharedNameConfiguration()
        {
            ToTable("PrinterSharedNames");
            HasKey(ps => ps.PrinterSharedNameID).Property(ps => ps.PrinterSharedNameID).HasColumnName("PrinterSharedNameID");
            Property(ps => ps.SharedName).HasColumnName("SharedName").HasMaxLength(1024);
            Property(ps => ps.PrinterID).HasColumnName("PrinterID");
            // WillCascadeOnDelete() with no argument turns cascade on. Deleting a printer also
            // deletes its shared name rows, although a row may have a null PrinterID.
            HasOptional(ps => ps.Printer).WithMany(p => p.Shares).HasForeignKey(ps => ps.PrinterID).WillCascadeOnDelete();
        }
    }
}
