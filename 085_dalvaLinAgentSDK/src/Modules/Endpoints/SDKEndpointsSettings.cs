/*
 * Holds the three server addresses returned by the endpoints call.
 */
namespace dalvaLin.Agent.SDK.Modules.Endpoints;
public class SDKEndpointsSettings
{
    public string SignalRApiEndpoint { get; set; }
    public string LogsApiEndPoint { get; set; }
    public string SDKApiEndPoint { get; set; }
}
