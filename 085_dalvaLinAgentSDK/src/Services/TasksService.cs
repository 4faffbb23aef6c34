/*
 * Owns the agent's periodic jobs: heartbeat, monitoring data, event buffer and remote-settings
 * refresh. UseTasks creates the first three with frequencies read from the stored remote-settings
 * file. ResetTasks reapplies the stored frequencies to jobs that already exist, and Suspend
 * disposes them and drops them. The remote-settings job is created separately and receives this
 * service, so it can call ResetTasks after each download.
 */
using System;
using System.Collections.Generic;
using dalvaLin.Agent.SDK.Common;
using dalvaLin.Agent.SDK.Modules.Agent.Api.Options;
using dalvaLin.Agent.SDK.Modules.Agent.Tasks;
using dalvaLin.Agent.SDK.Modules.Event.Buffer;
using dalvaLin.Agent.SDK.Modules.RemoteSettings;
using dalvaLin.Agent.SDK.Setup;

namespace dalvaLin.Agent.SDK.Services
{
    internal class TasksService : ISuspendable
    {
        private SendMonitoringDataTask _sendMonitoringDataTask;
        private SendHeartbeatTask _sendHeartbeatTask;
        private SendEventBufferTask _sendBufferEventsTask;
        private GetRemoteSettingsTask _getRemoteSettingsTask;
        private readonly SettingsFileService _fileService;
        private readonly RemoteSettingsService _remoteSettingsService;
        private readonly ServerApi _serverApi;
        private readonly EventBufferService _eventBuffer;

        public TasksService(SettingsFileService fileService, ServerApi serverApi, RemoteSettingsService remoteSettingsService, EventBufferService eventBuffer)
        {
            _fileService = fileService;
            _serverApi = serverApi;
            _remoteSettingsService = remoteSettingsService;
            _eventBuffer = eventBuffer;
        }

        public void UseTasks(List<DynamicData> dynamicDataList)
        {
            var remoteSettings = _fileService.ReadFromFile<SDKRemoteSettings>();
            if (remoteSettings.IsSuccess)
            {
                // The ?? operator keeps a job that already exists, so calling UseTasks again does
                // not change its period. A stored value of 5 becomes TimeSpan.FromMinutes(5).
                _sendMonitoringDataTask = _sendMonitoringDataTask ?? new SendMonitoringDataTask(_serverApi, TimeSpan.FromMinutes(remoteSettings.Success.HostMonitoringFrequencyInMinutes), dynamicDataList);
                _sendHeartbeatTask = _sendHeartbeatTask ?? new SendHeartbeatTask(_serverApi, TimeSpan.FromMinutes(remoteSettings.Success.HeartBeatFrequencyInMinutes));
                _sendBufferEventsTask = _sendBufferEventsTask ?? new SendEventBufferTask(_eventBuffer, _serverApi, TimeSpan.FromMinutes(remoteSettings.Success.BufferEventsFrequencyInMinutes));
                return;
            }

            // When the settings cannot be read, no jobs are created and only the error message is
            // logged.
            AgentSDK.Log.Error("An error occurred while trying to use the tasks: {@ErrorMessage}", remoteSettings.Failure.Message);
        }

        public void UseRemoteSettingsTask()
        {
            // The settings refresh runs every 4 hours, whatever job frequencies were downloaded.
            const int hoursToResetRemoteSettings = 4;
            _getRemoteSettingsTask = _getRemoteSettingsTask ?? new GetRemoteSettingsTask(_remoteSettingsService, this, TimeSpan.FromHours(hoursToResetRemoteSettings));
        }

        public void ResetTasks()
        {
            var remoteSettings = _fileService.ReadFromFile<SDKRemoteSettings>();
            if (remoteSettings.IsSuccess)
            {
                // Each job is dereferenced directly, so UseTasks must have created all three
                // first. TryReset's Success is cast back to the concrete job type and replaces the
                // field.
                _sendHeartbeatTask = (SendHeartbeatTask)_sendHeartbeatTask.TryReset(TimeSpan.FromMinutes(remoteSettings.Success.HeartBeatFrequencyInMinutes)).Success;
                _sendMonitoringDataTask = (SendMonitoringDataTask)_sendMonitoringDataTask.TryReset(TimeSpan.FromMinutes(remoteSettings.Success.HostMonitoringFrequencyInMinutes)).Success;
                _sendBufferEventsTask = (SendEventBufferTask)_sendBufferEventsTask.TryReset(TimeSpan.FromMinutes(remoteSettings.Success.BufferEventsFrequencyInMinutes)).Success;
                return;
            }

            AgentSDK.Log.Error("An error occurred while resetting the tasks: {@ErrorMessage}", remoteSettings.Failure.Message);
        }

        /// <summary>
        /// Returns early if either of the first two jobs was never created, so nothing is disposed
        /// or logged before UseTasks has run. The disposed jobs are dropped, so the next UseTasks
        /// creates them again.
        /// </summary>
        public void Suspend()
        {
            if (_sendHeartbeatTask == null || _sendMonitoringDataTask == null)
            {
                return;
            }

            _sendHeartbeatTask.Dispose();
            _sendMonitoringDataTask.Dispose();
            _sendBufferEventsTask.Dispose();
            _sendHeartbeatTask = null;
            _sendMonitoringDataTask = null;
            _sendBufferEventsTask = null;

            AgentSDK.Log.Warning("Agent removed, all your services have been suspended");
        }
    }
}
