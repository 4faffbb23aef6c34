namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    using System.Data.Entity.ModelConfiguration;
    using Domain.PrintersModule;

    /// <summary>
    /// Configuração do Mapeamento da entidade ConsolidatedPrinter com as tabelas do Modelo Relacional
    /// </summary>
    public class ConsolidatedPrinterConfiguration : EntityTypeConfiguration<ConsolidatedPrinter>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public ConsolidatedPrinterConfiguration()
        {
            // Consolidated printers share the printer table and are identified by PrinterType
            // "Consolidated". Each must reference an existing main printer through MainPrinterID.
            Map<ConsolidatedPrinter>(m => m.Requires("PrinterType").HasValue("Consolidated"));
            // WithMany() without an argument adds no back-collection on the main printer, so the
            // main printer does not list its consolidated printers.
            HasRequired(printer => printer.MainPrinter).WithMany().HasForeignKey(printer => printer.MainPrinterID);
            Property(p => p.MainPrinterID).HasColumnName("MainPrinterID");
        }
    }
}
