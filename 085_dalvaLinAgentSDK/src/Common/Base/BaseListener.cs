/*
 * Base for listeners that hold a WebSocketConfigurator and a subscription handle, which Dispose
 * releases if one is set.
 */
using System;
using dalvaLin.Agent.SDK.Agent;
using dalvaLin.Agent.SDK.Common.WebSocket;

namespace dalvaLin.Agent.SDK.Common.Base
{
    internal abstract class BaseListener
    {
        protected readonly WebSocketConfigurator _webSocketConfigurator;
        protected readonly string _listenerName;
        protected IDisposable _onSubscription;
        
        public abstract WebSocketConfigurator StartListening();

        internal BaseListener(WebSocketConfigurator WebSocketConfigurator)
        {
            _webSocketConfigurator = WebSocketConfigurator;
            // The runtime type name is used, so each subclass gets its own name.
            _listenerName = GetType().Name;
        }

        public void Dispose() => _onSubscription?.Dispose();
    }
}
