/*
 * Maps ScanFlowSharePointSettings onto its own table, holding a server URL, a login, a password
 * and an online flag.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowSharePointModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
	public class ScanFlowSharePointSettingsConfiguration : EntityTypeConfiguration<ScanFlowSharePointSettings>
	{
		public ScanFlowSharePointSettingsConfiguration() : base()
		{
			this.ToTable("ScanFlowSharePointSettings");

			this.HasKey(sfsps => sfsps.ScanFlowSharePointSettingsID)
				.Property(sff => sff.ScanFlowSharePointSettingsID)
				.HasColumnName("ScanFlowSharePointSettingsID");

			this.Property(sfsps => sfsps.PrimaryKeyDC)
				.HasColumnName("PrimaryKeyDC");

			// The text columns carry no IsRequired, so they accept null, and each is limited to
			// 4000 characters.
			this.Property(sfsps => sfsps.ServerUrl)
				.HasMaxLength(4000)
				.HasColumnName("ServerUrl");

			this.Property(sfsps => sfsps.Login)
				.HasMaxLength(4000)
				.HasColumnName("Login");

			this.Property(sfsps => sfsps.Password)
				.HasMaxLength(4000)
				.HasColumnName("Password");

			this.Property(sfsps => sfsps.IsOnline)
			    .HasColumnName("IsOnline");

			// DecryptedPassword has no column. Only the Password value is stored and loaded, and
			// the decrypted form exists only on the object.
			this.Ignore(sf => sf.DecryptedPassword);
		}
	}
}
