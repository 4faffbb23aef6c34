/*
 * Maps DisablePrinterAccountingRule onto its own table, with DisablePrinterAccountingRuleID as the
 * key and Pattern, Type and PrimaryKeyDC stored in same-named columns.
 */
namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    using System.Data.Entity.ModelConfiguration;
    using Domain.PrintersModule.DisablePrinterAccountingRulesModule;

    /// <summary>
    /// Configuração do mapeamento de entidade da DisablePrinterAccountingRule com o modelo relacional
    /// </summary>
    public class DisablePrinterAccountingRuleConfiguration : EntityTypeConfiguration<DisablePrinterAccountingRule>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public DisablePrinterAccountingRuleConfiguration()
        {
            ToTable("DisablePrinterAccountingRules");

            // Primary Key Mapping
            HasKey(d => d.DisablePrinterAccountingRuleID).Property(d => d.DisablePrinterAccountingRuleID).HasColumnName("DisablePrinterAccountingRuleID");
            // Pattern may hold up to 4000 characters; the same cap sizes the column when Entity
            // Framework generates the schema, so lowering it would cut existing longer patterns.
            Property(d => d.Pattern).HasMaxLength(4000).HasColumnName("Pattern");
            Property(d => d.Type).HasColumnName("Type");
            Property(d => d.PrimaryKeyDC).HasColumnName("PrimaryKeyDC");
        }
    }
}
