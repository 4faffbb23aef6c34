/*
 * Runs on a timer and downloads the remote settings on each tick. When the download succeeds and
 * the agent is not marked as removed, it resets the other scheduled jobs.
 */
using dalvaLin.Agent.SDK.Common.Base;
using dalvaLin.Agent.SDK.Services;
using System;

namespace dalvaLin.Agent.SDK.Modules.RemoteSettings
{
    internal class GetRemoteSettingsTask : BaseTask
    {
        private readonly RemoteSettingsService _remoteSettingsService;
        private readonly TasksService _tasksService;

        public GetRemoteSettingsTask(RemoteSettingsService remoteSettingsService, TasksService tasksService, TimeSpan timerPeriod) : base(timerPeriod)
        {
            _remoteSettingsService = remoteSettingsService;
            _tasksService = tasksService;
        }

        protected override void CallbackAction()
        {
            var remoteSettingsDownload = _remoteSettingsService.DownloadRemoteSettings();
            if (remoteSettingsDownload.IsSuccess && !remoteSettingsDownload.Success.AgentIsRemoved)
            {
                // ResetTasks rereads the settings file that DownloadRemoteSettings has just
                // written, so the job timers follow the downloaded frequencies.
                _tasksService.ResetTasks();
            }
        }
    }
}
