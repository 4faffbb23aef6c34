/*
 * Maps printers to the Printers table. It sets column names and length limits for identity and
 * address fields, and adds an optional link to a cost group.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class PrinterConfiguration : EntityTypeConfiguration<Printer>
    {
        public PrinterConfiguration()
        {
            // The base Printer type itself takes part in a hierarchy. Only rows whose PrinterType
            // column holds "Printer" load as a plain Printer.
            Map<Printer>(m =>
            {
                m.Requires("PrinterType").HasValue("Printer");
            });
            ToTable("Printers");
            HasKey(p => p.PrinterID).Property(p => p.PrinterID).HasColumnName("PrinterID");
            Property(p => p.PrimaryKeyDC).HasColumnName("PrimaryKeyDC");
            // The length caps differ by field: SerialNumber and the address, model, manufacturer
            // and MAC fields allow 512 characters, while PrinterName allows 1024.
            Property(p => p.SerialNumber).HasColumnName("SerialNumber").HasMaxLength(512);
            Property(p => p.PrinterName).HasColumnName("PrinterName").HasMaxLength(1024);
            Property(p => p.AddressPort).HasColumnName("AddressPort").HasMaxLength(512);
            Property(p => p.AddressName).HasColumnName("AddressName").HasMaxLength(512);
            Property(p => p.ModelName).HasColumnName("ModelName").HasMaxLength(512);
            Property(p => p.Manufacturer).HasColumnName("Manufacturer").HasMaxLength(512);
            Property(p => p.MacAddress).HasColumnName("MacAddress").HasMaxLength(512);
            Property(p => p.IsUsb).HasColumnName("IsUsb");
            Property(p => p.AccountingEnabled).HasColumnName("AccountingEnabled");

            // A printer may have no cost group, so CostGroupID must be nullable. WithMany()
            // without an argument means PrinterCostGroup exposes no collection of its printers.
            HasOptional<PrinterCostGroup>(p => p.CostGroup).WithMany().HasForeignKey(p => p.CostGroupID);
            // The property is CostGroupID, but the column is PrinterCostGroupID. Raw SQL and
            // migrations must use the column name.
            Property(p => p.CostGroupID).HasColumnName("PrinterCostGroupID");

            Property(p => p.ForceColorConfiguration).HasColumnName("ForceColorConfiguration");
        }
    }
}
