/*
 * Request body for the token call: IdentityApi.GenerateToken serializes this client id and secret
 * key pair to JSON and posts it.
 */
using tormeTro360.Common.Sync.Domain.AuthenticationModule.Models.Commands;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.IdentityModule.Commands
{
    public class AuthenticationCommand : IAuthenticationCommand
    {
        #region - Properties -

        public string SecretKey { get; set; }

        public string ClientId { get; set; }

        #endregion
    }
}
