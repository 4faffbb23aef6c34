/*
 * Registers printer quotas as a quota subtype, selected when QuotaType holds "Printer", and
 * optionally linked to a printer.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class PrinterQuotaConfiguration : EntityTypeConfiguration<PrinterQuota>
    {
        public PrinterQuotaConfiguration()
        {
            Map<PrinterQuota>(m =>
            {
                m.Requires("QuotaType").HasValue("Printer");
            });            
            // PrinterID is nullable. Cascade delete removes a printer's quota rows when that
            // printer is deleted.
            HasOptional(q => q.Printer).WithMany().HasForeignKey(q => q.PrinterID).WillCascadeOnDelete(true);
            Property(q => q.PrinterID).HasColumnName("PrinterID");
        }
    }
}
