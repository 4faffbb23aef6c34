/*
 * Sends a heartbeat to the server each time its timer fires and logs whether the call succeeded; a
 * failure is only logged, with no retry before the next tick. TryReset rebuilds the task when the
 * requested period differs from the current one.
 */
using dalvaLin.Agent.SDK.Common.Base;
using dalvaLin.Agent.SDK.Common.Helpers;
using dalvaLin.Agent.SDK.Setup;
using dalvaLin.DesignPatterns.Results;
using System;
using System.Threading.Tasks;
using torrelio.SharedKernel.Exceptions;

namespace dalvaLin.Agent.SDK.Modules.Agent.Tasks;

internal class SendHeartbeatTask : BaseTask
{
    private ServerApi _serverApi;


    public SendHeartbeatTask(ServerApi serverApi, TimeSpan heartBeatFrequencyInMinutes) : base(heartBeatFrequencyInMinutes)
    {
        _serverApi = serverApi;
    }

    /// <summary>
    /// Runs the send to its end, so an exception thrown here reaches the timer's handler.
    /// </summary>
    protected override void CallbackAction() => AsyncHelper.RunSync(SendHeartbeatAsync);

    private async Task SendHeartbeatAsync()
    {
        var response = await _serverApi.Agent.SendHeartbeat();

        if (response.Success)
        {
            AgentSDK.Log.Debug("Heartbeat sent successfully");
        }
        else
        {
            AgentSDK.Log.Error("Failed to send Heartbeat {@ApiErrors}", response.Errors);
        }
    }

    /// <summary>
    /// When the period changes, this instance is disposed and a new task with the same API client
    /// and the new period is returned, so callers must keep the returned task and drop the old one.
    /// </summary>
    public override Result<BusinessException, BaseTask> TryReset(TimeSpan newTimerPeriod)
    {
        if (_timerPeriod != newTimerPeriod)
        {
            var oldTimerPeriod = _timerPeriod;
            Dispose();
            _timerPeriod = newTimerPeriod;

            AgentSDK.Log.Debug("{TaskName} was restarted because it's frequency was changed from {OldTimerPeriod} to {NewTimerPeriod}",
                nameof(SendHeartbeatTask),
                oldTimerPeriod,
                newTimerPeriod);

            return new SendHeartbeatTask(_serverApi, newTimerPeriod);
        }

        return this;
    }
}
