/*
 * Maps identification criteria to their own table, each row tied to one print application. Text is
 * capped at 4000 characters, and Type and RemoveTextFromJobTitle are stored as plain columns.
 */
using System;
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class PrintApplicationIdentificationCriteriaConfiguration : EntityTypeConfiguration<PrintApplicationIdentificationCriteria>
    {
        public PrintApplicationIdentificationCriteriaConfiguration()
        {
            ToTable("PrintApplicationIdentificationCriterias");
            HasKey(ic => ic.PrintApplicationIdentificationCriteriaID).Property(ic => ic.PrintApplicationIdentificationCriteriaID).HasColumnName("PrintApplicationIdentificationCriteriaID");
            Property(ic => ic.RemoveTextFromJobTitle).HasColumnName("RemoveTextFromJobTitle");
            Property(ic => ic.Text).HasColumnName("Text").HasMaxLength(4000);
            Property(ic => ic.Type).HasColumnName("Type");
            // The relationship is declared again from this side, and it adds cascade delete.
            // Deleting a print application therefore also deletes its criteria rows in the
            // database, rather than failing on the foreign key.
            HasRequired(ic => ic.PrintApplication).WithMany(p => p.IdentificationCriterias).HasForeignKey(ic => ic.PrintApplicationID).WillCascadeOnDelete(true);
        }
    }
}
