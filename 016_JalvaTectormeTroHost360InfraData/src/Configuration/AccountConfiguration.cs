namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    using System.Data.Entity.ModelConfiguration;
    using Domain.AccountsModule;

    /// <summary>
    /// Configuração do mapeamento de entidade Account com o modelo relacional
    /// </summary>
    public class AccountConfiguration : EntityTypeConfiguration<Account>
    {
        /// <summary>
        /// Construtor 
        /// </summary>
        public AccountConfiguration()
        {
            // Name is the only required column here. Name allows up to 1024 characters and Code up
            // to 512, and longer values fail validation on save.
            ToTable("Accounts");

            // Primary Key Mapping
            HasKey(a => a.AccountID).Property(a => a.AccountID).HasColumnName("AccountID");
            Property(a => a.PrimaryKeyDC).HasColumnName("PrimaryKeyDC");
            Property(a => a.Name).IsRequired().HasColumnName("Name").HasMaxLength(1024);
            Property(a => a.Code).HasColumnName("Code").HasMaxLength(512);
            Property(a => a.SelectionType).HasColumnName("SelectionType");

            // Ignored Properties
            Ignore(a => a.SelectionAllowedUsers);
        }
    }
}
