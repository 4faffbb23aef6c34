/*
 * Reply of the token call: IdentityApi.GenerateToken deserializes the server's JSON into the
 * access token, its token type and the ExpiresIn count.
 */
using tormeTro360.Common.Sync.Domain.AuthenticationModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.IdentityModule.Models
{
    public class AuthenticationModel : IAuthenticationModel
    {
        #region - Properties -

        public string AccessToken { get; set; }

        public long ExpiresIn { get; set; }

        public string TokenType { get; set; }

        #endregion
    }
}
