/*
 * Reply of IdentityApi.Register, holding the same ClientId and SecretKey fields that
 * AuthenticationCommand sends to the token endpoint.
 */
using tormeTro360.Common.Sync.Domain.AuthorizationModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.IdentityModule.Models
{
    public class RegisterModel : IRegisterModel
    {
        #region - Properties -

        public string SecretKey { get; set; }

        public string ClientId { get; set; }

        #endregion
    }
}
