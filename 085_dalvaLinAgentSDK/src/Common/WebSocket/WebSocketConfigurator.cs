namespace dalvaLin.Agent.SDK.Common.WebSocket
{
    /// <summary>
    /// Shared by the websocket listeners (BaseListener); the SDK keeps one for its lifetime.
    /// Nothing opens a websocket connection in this SDK yet, so it holds no state.
    /// </summary>
    internal class WebSocketConfigurator
    {
    }
}
