using System.Collections.Generic;

namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IIntegrationBehavior
    {
        bool Enabled { get; set; }
        string BatchDestinationPath { get; set; }
        IEnumerable<ITag> Tags { get; set; }
        IntegrationType IntegrationType { get; set; }
        string FtpFolderPath { get; set; }
        int? FtpSettingID { get; set; }
    }
}
