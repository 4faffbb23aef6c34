/*
 * Maps ScanFlowFtpSettings onto the ScanFlowFtpSettings table, storing an FTP address, a port,
 * credentials and an encryption mode, and it keeps the decrypted password out of the database.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule;
using System.Data.Entity.ModelConfiguration;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class ScanFlowFtpSettingsConfiguration : EntityTypeConfiguration<ScanFlowFtpSettings>
    {
        public ScanFlowFtpSettingsConfiguration()
            : base()
        {
            ToTable("ScanFlowFtpSettings");
            HasKey(sf => sf.ScanFlowFtpSettingsID)
                .Property(sf => sf.ScanFlowFtpSettingsID)
                .HasColumnName("ScanFlowFtpSettingsID");

            // Address is the only required text column. Domain, User and Password can be null,
            // while UseAnonymousUser and Port are required.
            Property(sf => sf.Address)
                .HasColumnName("Address")
                .HasMaxLength(4000)
                .IsRequired();

            Property(sf => sf.Domain)
                .HasColumnName("Domain")
                .HasMaxLength(4000)
                .IsOptional();

            Property(sf => sf.User)
                .HasColumnName("User")
                .HasMaxLength(4000)
                .IsOptional();

            Property(sf => sf.Password)
                .HasColumnName("Password")
                .HasMaxLength(4000)
                .IsOptional();

            // PrimaryKeyDC and EncryptionMode set no nullability, so it follows their property
            // types.
            Property(sf => sf.PrimaryKeyDC)
                .HasColumnName("PrimaryKeyDC");

            Property(sf => sf.EncryptionMode)
                .HasColumnName("EncryptionMode");

            Property(sf => sf.UseAnonymousUser)
                .HasColumnName("UseAnonymousUser")
                .IsRequired();

            Property(sf => sf.Port)
                .HasColumnName("Port")
                .IsRequired();

            // DecryptedPassword is left out of the model, so it gets no column and exists only on
            // the object in memory. Only the Password column is read and written.
            Ignore(sf => sf.DecryptedPassword);
        }
    }
}
