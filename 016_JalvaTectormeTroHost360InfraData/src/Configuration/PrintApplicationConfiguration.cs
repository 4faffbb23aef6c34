/*
 * Maps the print application entity to the PrintApplications table. It pins each column name, caps
 * Name at 4000 characters, and links each application to its identification criteria.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class PrintApplicationConfiguration : EntityTypeConfiguration<PrintApplication>
    {
        public PrintApplicationConfiguration()
        {
            ToTable("PrintApplications");
            HasKey(p => p.PrintApplicationID).Property(p => p.PrintApplicationID).HasColumnName("PrintApplicationID");
            Property(p => p.PrimaryKeyDC).HasColumnName("PrimaryKeyDC");
            Property(p => p.Name).HasColumnName("Name").HasMaxLength(4000);
            // Criteria rows cannot exist without an application, so their PrintApplicationID
            // column is non-nullable. The criteria configuration declares the same relationship
            // from its own side, and the two declarations must agree.
            HasMany(p => p.IdentificationCriterias).WithRequired(ic => ic.PrintApplication).HasForeignKey(ic => ic.PrintApplicationID);
        }
    }
}
