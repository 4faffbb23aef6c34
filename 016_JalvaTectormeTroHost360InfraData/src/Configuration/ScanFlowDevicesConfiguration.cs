/*
 * Maps the ScanFlowDevice entity onto the ScanFlowDevices table in Entity Framework's code-first
 * model, setting its key, column names, lengths and nullability. All of it is set in the
 * constructor and applies once the model is built.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.DevicesModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class ScanFlowDevicesConfiguration : EntityTypeConfiguration<ScanFlowDevice>
    {
        public ScanFlowDevicesConfiguration()
            : base()
        {
            this.ToTable("ScanFlowDevices");

            // ScanFlowDeviceID is the primary key. HasKey returns this configuration, so the
            // chained Property call names that same key column.
            this.HasKey(sd => sd.ScanFlowDeviceID)
                .Property(sf => sf.ScanFlowDeviceID)
                .HasColumnName("ScanFlowDeviceID");

            // These text columns are limited to 4000 characters and are required. By default EF
            // validation rejects null or longer values on save, before they reach the database.
            this.Property(sd => sd.AddressName)
                .HasColumnName("AddressName")
                .HasMaxLength(4000)
                .IsRequired();
            
            this.Property(sd => sd.Manufacturer)
                .HasColumnName("Manufacturer")
                .HasMaxLength(4000)
                .IsRequired();
            
            this.Property(sd => sd.Model) 
                .HasColumnName("Model")
                .HasMaxLength(4000)
                .IsRequired();
            
            this.Property(sd => sd.SerialNumber) 
                .HasColumnName("SerialNumber")
                .HasMaxLength(4000)
                .IsRequired();

            this.Property(sd => sd.DeviceType) 
                .HasColumnName("DeviceType");

            // The datetime column type cannot hold dates before 1753, so an unset DateTime, whose
            // year is 1, fails when it is saved.
            this.Property(sd => sd.EntryDateTime)
                .HasColumnName("EntryDateTime")
                .HasColumnType("datetime");

            this.Property(sd => sd.UserDomain)
                .HasColumnName("UserDomain")
                .HasMaxLength(4000)
                .IsRequired();

            this.Property(sd => sd.UserLogon)
                .HasColumnName("UserLogon")
                .HasMaxLength(4000)
                .IsRequired();

            this.Property(sd => sd.DeviceUseCount)
                .HasColumnName("DeviceUseCount")
                .IsRequired();
        }
    }
}
