/*
 * Maps _360SyncExecutionInfo onto the SyncExecutionInfo table, so the class name and the table
 * name differ; SyncExecutionInfoID is the key and every other listed property keeps its own name
 * as its column.
 */
namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    using System.Data.Entity.ModelConfiguration;
    using Domain.ServerSyncModule;

    /// <summary>
    /// Mapeamento da entidade informação de execução do sync com o modelo relacional
    /// </summary>
    public class _360SyncExecutionInfoConfiguration : EntityTypeConfiguration<_360SyncExecutionInfo>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public _360SyncExecutionInfoConfiguration()
        {
            ToTable("SyncExecutionInfo");

            // Primary Key Mapping
            HasKey(info => info.SyncExecutionInfoID).Property(info => info.SyncExecutionInfoID).HasColumnName("SyncExecutionInfoID");
            Property(info => info.Status).HasColumnName("Status");
            Property(info => info.InitialDateTime).HasColumnName("InitialDateTime");
            Property(info => info.FinalDateTime).HasColumnName("FinalDateTime");
            Property(info => info.Description).HasColumnName("Description");
            Property(info => info.ErrorMessage).HasColumnName("ErrorMessage");
            // ErrorStackTrace is forced to the unbounded ntext type so a long stack trace fits,
            // while Description and ErrorMessage get no explicit size and keep the default string
            // mapping.
            Property(info => info.ErrorStackTrace).HasColumnName("ErrorStackTrace").HasColumnType("ntext").IsMaxLength();
            Property(info => info.SyncType).HasColumnName("SyncType");
            Property(info => info.CurrentStep).HasColumnName("CurrentStep");
        }
    }
}
