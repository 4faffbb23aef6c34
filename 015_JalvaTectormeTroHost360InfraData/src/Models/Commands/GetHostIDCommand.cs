/*
 * Carries only the strong name used in a host ID request.
 */
namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models.Commands
{
    public class GetHostIDCommand
    {
        #region - Properties -

        public string StrongName{ get; set; }

        #endregion
    }
}
