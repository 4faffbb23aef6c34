/*
 * Sends one event per call to the server and, when the server reports failure, writes it to the
 * disk buffer for the resend task. Calls are dropped without buffering while suspended or before
 * the SDK has started. GetEventSender hands out one EventProvider that routes back into Send.
 */
using dalvaLin.Agent.SDK.Common;
using dalvaLin.Agent.SDK.Common.Helpers;
using dalvaLin.Agent.SDK.Modules.Event.Api.Options;
using dalvaLin.Agent.SDK.Modules.Event.Buffer;
using dalvaLin.Agent.SDK.Setup;
using System;
using System.Threading.Tasks;

namespace dalvaLin.Agent.SDK.Modules.Event;

/// <summary>
/// A service to send events that occur on agent
/// </summary>
internal class EventService : ISuspendable
{
    private bool _isSuspended = false;
    private IEvent _eventSender;
    private ServerApi _serverApi;
    private EventBufferService _eventBuffer;
    public EventService(ServerApi serverApi, EventBufferService eventBuffer)
    {
        _serverApi = serverApi;
        _eventBuffer = eventBuffer;
    }

    internal void Send(EventCriticalityEnum criticality, string displayName, string additionalInfo)
    {
        if (_isSuspended)
            return;

        if (!AgentSDK.Started)
            return;

        // Blocks the caller until the request completes.
        AsyncHelper.RunSync(() => SendAsync(criticality, displayName, additionalInfo));
    }

    private async Task SendAsync(EventCriticalityEnum criticality, string displayName, string additionalInfo)
    {
        // A null detail becomes an empty string before the event is built.
        additionalInfo = additionalInfo ?? string.Empty;

        var options = new AgentSendEventOptions(displayName, additionalInfo, criticality);
        var response = await _serverApi.Event.SendEvent(options);

        if (response.Success)
        {
            AgentSDK.Log.Debug("Event sent successfully");
        }
        else
        {
            // The same options object, with its original timestamp, is saved for the later batch
            // resend.
            _eventBuffer.WriteBufferFile(options);
            AgentSDK.Log.Error("Failed to send Event {@ApiErrors}", response.Errors);
        }
    }

    public IEvent GetEventSender()
    {
        _eventSender ??= new EventProvider(this);
        return _eventSender;
    }

    public void Suspend()
    {
        AgentSDK.Log.Warning("Events service was suspended. The events logged is not going to sync with server.");
        // Nothing in this class clears the flag, so every later Send returns immediately.
        _isSuspended = true;
    }
}
