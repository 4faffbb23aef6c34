/*
 * Maps PhysicalIdentifier to the PhysicalIdentifiers table. Each row holds a required code, an
 * Unsynced flag and a required owner reached through OwnerID.
 */
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using System;
using System.Data.Entity.ModelConfiguration;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class PhysicalIdentifierConfiguration : EntityTypeConfiguration<PhysicalIdentifier>
    {
        public PhysicalIdentifierConfiguration()
        {
            ToTable("PhysicalIdentifiers");
            HasKey(p => p.PhysicalIdentifierID).Property(p => p.PhysicalIdentifierID).HasColumnName("PhysicalIdentifierID");
            // Saving fails validation if Code is null or longer than 4000 characters.
            Property(p => p.Code).IsRequired().HasColumnName("Code").HasMaxLength(4000);
            Property(p => p.Unsynced).HasColumnName("Unsynced");
            
            // Owner Attribute
            HasRequired(u => u.Owner).WithMany().HasForeignKey(u => u.OwnerID);
            // The owner link above is required and one-way, since the owner side has no collection
            // of identifiers.
            Property(u => u.OwnerID).HasColumnName("OwnerID");

        }
    }
}
