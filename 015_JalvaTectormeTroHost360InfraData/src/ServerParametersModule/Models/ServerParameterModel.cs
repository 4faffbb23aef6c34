using tormeTro360.Common.Sync.Domain.PoliciesModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ServerParametersModule.Models
{
    /// <summary>
    /// A single name/value policy parameter, both kept as strings.
    /// </summary>
    public class ServerParameterModel : IPolicyParameter
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
