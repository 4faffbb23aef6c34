/*
 * Describes a SharePoint upload target by site, library and client folder, plus whether existing
 * files are overwritten.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V4.Models
{
    public class SharePointDestinationModel : ISharePointDestinationProperties
    {
        /// <summary>
        /// Nullable, so a destination can carry no connection ID.
        /// </summary>
        public int? SharePointConnectionID { get; set; }
        public string Site { get; set; }
        public string Library { get; set; }
        public string ClientFolder { get; set; }
        public bool Overwrite { get; set; }
    }
}
