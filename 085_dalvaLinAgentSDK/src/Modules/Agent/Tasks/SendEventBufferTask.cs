/*
 * Resends events that were written to disk after a failed live send. On each timer run the task
 * reads the buffered files, posts all parsed events in one batch request, and deletes those files
 * only when the server reports success, so a failed batch stays on disk for the next run. TryReset
 * replaces the task with a new instance when the period changes and keeps it otherwise.
 */
using dalvaLin.Agent.SDK.Common.Base;
using dalvaLin.Agent.SDK.Common.Helpers;
using dalvaLin.Agent.SDK.Modules.Event.Buffer;
using dalvaLin.Agent.SDK.Modules.Event.Models;
using dalvaLin.Agent.SDK.Setup;
using dalvaLin.DesignPatterns.Results;
using torrelio.SharedKernel.Exceptions;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace dalvaLin.Agent.SDK.Modules.Agent.Tasks;

internal class SendEventBufferTask : BaseTask
{
    private EventBufferService _eventBuffer;
    private ServerApi _serverApi;

    public SendEventBufferTask(EventBufferService eventBuffer, ServerApi serverApi, TimeSpan checkBufferFrequencyInMinutes) : base(checkBufferFrequencyInMinutes)
    {
        _eventBuffer = eventBuffer;
        _serverApi = serverApi;
    }

    /// <summary>
    /// Runs the send to its end, so an exception thrown here reaches the timer's handler.
    /// </summary>
    protected override void CallbackAction() => AsyncHelper.RunSync(SendBufferedEventsAsync);

    private async Task SendBufferedEventsAsync()
    {
        // Null means the folder is missing, holds no .txt files, or none of them could be read and
        // parsed, so there is nothing to post.
        var events = _eventBuffer.ReadBufferFiles();

        if (events is null)
        {
            AgentSDK.Log.Debug("There are no events to send");
            return;
        }

        var eventsModel = new AgentSendEventsModel(events.Values.ToList());

        var response = await _serverApi.Event.SendBatchEvents(eventsModel);

        if (response.Success)
        {
            AgentSDK.Log.Debug("Buffered events successfully sent");
            // Only the paths read at the start of this run are removed, so events buffered while
            // the request was in flight survive for a later run.
            _eventBuffer.RemoveBufferFiles(events.Keys.ToList());
        }
        else
        {
            AgentSDK.Log.Error("Failed to send buffered events {@ApiErrors}", response.Errors);
        }
    }

    /// <summary>
    /// Disposes this instance and returns a fresh task on the new period that shares the same
    /// buffer and API; an equal period returns this instance untouched.
    /// </summary>
    public override Result<BusinessException, BaseTask> TryReset(TimeSpan newTimerPeriod)
    {
        if (_timerPeriod != newTimerPeriod)
        {
            var oldTimerPeriod = _timerPeriod;
            Dispose();
            _timerPeriod = newTimerPeriod;

            AgentSDK.Log.Debug("{TaskName} was restarted because it's frequency was changed from {OldTimerPeriod} to {NewTimerPeriod}",
                nameof(SendEventBufferTask),
                oldTimerPeriod,
                newTimerPeriod);

            return new SendEventBufferTask(_eventBuffer, _serverApi, newTimerPeriod);
        }

        return this;
    }
}
