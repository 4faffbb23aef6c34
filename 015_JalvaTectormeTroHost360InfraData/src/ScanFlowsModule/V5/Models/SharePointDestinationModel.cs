/*
 * Holds the SharePoint target of a V5 destination: an optional connection ID, site, library,
 * client folder and an Overwrite flag. SharePointConnectionID is nullable, so a destination can
 * carry no connection reference at all.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V5.Models
{
    public class SharePointDestinationModel : ISharePointDestinationProperties
    {
        #region ISharePointDestinationProperties

        public int? SharePointConnectionID { get; set; }

        public string Site { get; set; }

        public string Library { get; set; }

        public string ClientFolder { get; set; }

        public bool Overwrite { get; set; }

        #endregion
    }
}
