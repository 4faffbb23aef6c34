/*
 * Reply shape shared by both version calls in IdentityApi: a plain list of version strings.
 */
using System.Collections.Generic;
using tormeTro360.Common.Sync.Domain.VersionModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.IdentityModule.Models
{
    public class VersionModel : IVersionModel
    {
        #region - Properties -

        public IList<string> Versions { get; set; }

        #endregion
    }
}
