/*
 * Maps Debit onto the Debits table with Entity Framework's fluent API: DebitID is the key, each
 * listed property gets a same-named column, the two string columns are capped at 512 characters,
 * and the required Printer reference is keyed by PrinterID with no collection on the printer side.
 */
namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    using System.Data.Entity.ModelConfiguration;
    using Domain.QuotasModule.DebitsModule;

    /// <summary>
    /// Configuração do Mapeamento de entidade Débito com relação ao Modelo Relacional
    /// </summary>
    public class DebitConfiguration : EntityTypeConfiguration<Debit>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public DebitConfiguration()
        {
            ToTable("Debits");

            // Primary Key Mapping
            HasKey(d => d.DebitID).Property(d => d.DebitID).HasColumnName("DebitID");
            // The page counts are stored side by side; nothing here keeps TotalPages equal to
            // ColorPages plus MonoPages.
            Property(d => d.ColorPages).HasColumnName("ColorPages");
            Property(d => d.MonoPages).HasColumnName("MonoPages");
            Property(d => d.TotalPages).HasColumnName("TotalPages");
            Property(d => d.CurrencyValue).HasColumnName("CurrencyValue");
            Property(d => d.DebitDate).HasColumnName("DebitDate");
            Property(d => d.UserLogon).HasColumnName("UserLogon").HasMaxLength(512);
            Property(d => d.DomainName).HasColumnName("DomainName").HasMaxLength(512);

            // Navigation Properties Mapping
            HasRequired(d => d.Printer).WithMany().HasForeignKey(d => d.PrinterID);
        }
    }
}
