/*
 * Code-first mapping of the domain connection settings entity onto the DomainsConnectionSettings
 * table. Each property is tied to an explicit column name, and because the context never alters
 * the schema, these names and lengths must match the existing table exactly. Settings held as
 * objects reach the database only through their serialized string forms.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;

namespace JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.Configuration
{
    public class DomainConnectionSettingsConfiguration : EntityTypeConfiguration<DomainConnectionSettings>
    {
        public DomainConnectionSettingsConfiguration()
        {
            this.ToTable("DomainsConnectionSettings");

            this.HasKey(d => d.DomainConnectionSettingsID)
             .Property(s => s.DomainConnectionSettingsID)
             .HasColumnName("DomainConnectionSettingsID");

            // 4000 is also the largest nvarchar length SQL Server Compact allows, and Compact is
            // one of the two providers the context can run on.
            this.Property(d => d.AdvancedParametersSerialized)
               .HasColumnName("AdvancedParameters")
               .HasMaxLength(4000);

            // ntext stores text beyond 4000 characters and is accepted by both SQL Server and SQL
            // Server Compact.
            this.Property(d => d.SyncSettingsSerialized)
               .HasColumnName("SyncSettings")
               .HasColumnType("ntext")
               .IsMaxLength();

            this.Property(d => d.SearchSettingsSerialized)
                .HasColumnName("SearchSettings")
                .HasColumnType("ntext")
                .IsMaxLength();

            // The object forms are left out of the model, so only the Serialized strings above are
            // read and written; an edit is saved only if it ends up in those strings.
            this.Ignore(d => d.AdvancedParameters);

            this.Ignore(d => d.SyncSettings);

            this.Ignore(d => d.SearchSettings);

            this.Property(d => d.AuthenticationType)
                .HasColumnName("AuthenticationType");

            this.Property(d => d.BaseDN)
                .HasColumnName("BaseDN");

            this.Property(d => d.DomainName)
                .HasColumnName("DomainName");

            this.Property(d => d.EnableSSL)
                .HasColumnName("EnableSSL");

            this.Property(d => d.ServerAddress)
                .HasColumnName("ServerAddress");

            this.Property(d => d.Port)
                .HasColumnName("Port");

            this.Property(d => d.Timeout)
                .HasColumnName("Timeout");

            this.Property(d => d.ValidateCertificate)
                .HasColumnName("ValidateCertificate");

            this.Property(d => d.LdapVersion)
                .HasColumnName("LdapVersion");

            this.Property(d => d.Logon)
                .HasColumnName("Logon");

            // Here the property and column names differ, as they also do for
            // IntegratedAuthenticationEnabled (IsIntegrateDomain); renaming either side means
            // keeping this mapping in step.
            this.Property(d => d.EncryptedPassword)
                .HasColumnName("Password");

            this.Property(d => d.IgnoreDomain)
                .HasColumnName("IgnoreDomain");

            this.Property(d => d.UseDnOnAuthentication)
                .HasColumnName("UseDnOnAuthentication");

            this.Property(d => d.IntegratedAuthenticationEnabled)
                .HasColumnName("IsIntegrateDomain");

            this.Property(d => d.LdapConnectionType)
                .HasColumnName("LdapConnectionType");

            this.Property(d => d.CertificateThumbPrint)
                .HasColumnName("CertificateThumbPrint");
        }
    }
}
