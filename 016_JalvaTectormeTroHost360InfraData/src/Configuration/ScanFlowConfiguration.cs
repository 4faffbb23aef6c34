/*
 * Maps ScanFlow onto the ScanFlows table and flattens its ScanProperties and Destination values
 * into columns of the same row, including the nested IntegrationBehavior and SharePointProperties.
 * Steps live in their own rows, and each of those rows requires a parent flow. FTP and SharePoint
 * settings are optional rows referenced through nullable foreign keys. Explicit column names keep
 * the flattened columns free of EF's default prefix.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Configuration;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class ScanFlowConfiguration : EntityTypeConfiguration<ScanFlow>
    {
        public ScanFlowConfiguration()
        {
            ToTable("ScanFlows");

            HasKey(sf => sf.ScanFlowID).Property(sf => sf.ScanFlowID).HasColumnName("ScanFlowID");
            Property(sf => sf.PrimaryKeyDC).HasColumnName("PrimaryKeyDC");
            // Both names are required and capped at 4000 characters, so saving a flow with either
            // one null fails.
            Property(sf => sf.Name).HasColumnName("Name").HasMaxLength(4000).IsRequired();
            Property(sf => sf.ScanFlowGroupName).HasColumnName("ScanFlowGroupName").HasMaxLength(4000).IsRequired();
            // The column name is written out here rather than taken from the property, so it has
            // to stay exactly as the database spells it.
            Property(sf => sf.ApplicableToAll).HasColumnName("ApplicabbleToAll");
            // Each step must belong to a ScanFlow; no foreign key is named here, so EF's
            // convention chooses the column on the steps table.
            HasMany(sf => sf.Steps).WithRequired(s => s.ScanFlow);

            // ScanProperties is a value held inside ScanFlow, not a separate table; without
            // HasColumnName, PaperSize would map to ScanProperties_PaperSize. Each setting is
            // paired with a Changeable column of the same suffix.
            Property(sf => sf.ScanProperties.DigitalizationQuality).HasColumnName("DigitalizationQuality");
            Property(sf => sf.ScanProperties.ChangeableDigitalizationQuality).HasColumnName("ChangeableDigitalizationQuality");
            Property(sf => sf.ScanProperties.PaperSize).HasColumnName("PaperSize");
            Property(sf => sf.ScanProperties.ChangeablePaperSize).HasColumnName("ChangeablePaperSize");
            Property(sf => sf.ScanProperties.Orientation).HasColumnName("Orientation");
            Property(sf => sf.ScanProperties.ChangeableOrientation).HasColumnName("ChangeableOrientation");
            Property(sf => sf.ScanProperties.ColorMode).HasColumnName("ColorMode");
            Property(sf => sf.ScanProperties.ChangeableColorMode).HasColumnName("ChangeableColorMode");
            Property(sf => sf.ScanProperties.KeepBlankPages).HasColumnName("KeepBlankPages");
            Property(sf => sf.ScanProperties.ChangeableKeepBlankPages).HasColumnName("ChangeableKeepBlankPages");
            Property(sf => sf.ScanProperties.ScanMode).HasColumnName("ScanMode");
            Property(sf => sf.ScanProperties.ChangeableScanMode).HasColumnName("ChangeableScanMode");

            // Destination is flattened the same way, and this DestinationType column sits in
            // ScanFlows, apart from the one in ScanFlowBatches.
            Property(sf => sf.Destination.DestinationType).HasColumnName("DestinationType");
            Property(sf => sf.Destination.DefaultFolderPath).HasColumnName("DefaultFolderPath").HasMaxLength(4000);
            Property(sf => sf.Destination.FtpFolderPath).HasColumnName("FtpFolderPath").HasMaxLength(4000);
            // Optional with WithMany(): ScanFlowFtpSettingsID may be null, and one settings row
            // can be referenced by several flows.
            HasOptional(sf => sf.ScanFlowFtpSettings).WithMany().HasForeignKey(fs => fs.ScanFlowFtpSettingsID);
            Property(sf => sf.ScanFlowFtpSettingsID).HasColumnName("ScanFlowFtpSettingsID");
            // SharePoint settings follow the same optional, shared pattern.
            HasOptional(sf => sf.ScanFlowSharePointSettings).WithMany().HasForeignKey(fs => fs.ScanFlowSharePointSettingsID);
            Property(sf => sf.ScanFlowSharePointSettingsID).HasColumnName("ScanFlowSharePointSettingsID");

            // IntegrationBehavior sits two levels deep, inside Destination; Enabled is stored in
            // GenerateXML and IntegrationFolderPath in XMLDestinationPath, so these column names
            // do not follow the property names.
            Property(sf => sf.Destination.IntegrationBehavior.Enabled).HasColumnName("GenerateXML");
            Property(sf => sf.Destination.IntegrationBehavior.IntegrationFolderPath).HasColumnName("XMLDestinationPath").HasMaxLength(4000);
            Property(sf => sf.Destination.IntegrationBehavior.IntegrationFtpFolderPath).HasColumnName("IntegrationFtpFolderPath").HasMaxLength(4000);
            Property(sf => sf.Destination.IntegrationBehavior.IntegrationDestinationType).HasColumnName("IntegrationDestinationType");

            // The SharePoint prefix keeps Site, ClientFolder and Library distinct from the other
            // columns flattened into this table.
            Property(sf => sf.Destination.SharePointProperties.Site).HasColumnName("SharePointSite").HasMaxLength(4000);
            Property(sf => sf.Destination.SharePointProperties.ClientFolder).HasColumnName("SharePointClientFolder").HasMaxLength(4000);
            Property(sf => sf.Destination.SharePointProperties.Library).HasColumnName("SharePointLibrary").HasMaxLength(4000);
        }
    }
}
