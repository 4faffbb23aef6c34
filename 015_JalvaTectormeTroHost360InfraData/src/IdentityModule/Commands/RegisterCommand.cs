/*
 * Request body for host registration: IdentityApi.Register serializes the machine name and unique
 * key to JSON and posts them.
 */
using tormeTro360.Common.Sync.Domain.AuthorizationModule.Models.Commands;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.IdentityModule.Commands
{
    public class RegisterCommand : IRegisterCommand
    {
        #region - Properties -

        public string MachineName { get; set; }

        public string UniqueKey { get; set; }

        #endregion
    }
}
