/*
 * Periodic task that samples host usage and posts it to the server, at the frequency given to
 * BaseTask. Each run calls GetFunctionValue on every dynamic data entry, reads disk, CPU and RAM
 * usage from EnviromentSettings, and sends one AgentSendMonitoringDataOptions through
 * ServerApi.Agent. Server failures are logged, not thrown. TryReset replaces the task with a new
 * instance when the frequency changes, so callers must keep the task it returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using dalvaLin.Agent.SDK.Common.Base;
using dalvaLin.Agent.SDK.Common.Helpers;
using dalvaLin.Agent.SDK.Modules.Agent.Api.Options;
using dalvaLin.Agent.SDK.Setup;
using dalvaLin.DesignPatterns.Results;
using torrelio.SharedKernel.Exceptions;
using Newtonsoft.Json;

namespace dalvaLin.Agent.SDK.Modules.Agent.Tasks
{
    internal class SendMonitoringDataTask : BaseTask
    {
        private readonly ServerApi _serverApi;
        /// <summary>
        /// The same list is used in every sample and handed to any replacement task built by
        /// TryReset.
        /// </summary>
        private List<DynamicData> _dynamicDataList;

        public SendMonitoringDataTask(ServerApi serverApi, TimeSpan hostMonitoringFrequencyPeriod, List<DynamicData> dynamicDataList) : base(hostMonitoringFrequencyPeriod)
        {
            _serverApi = serverApi;
            _dynamicDataList = dynamicDataList;
        }

        /// <summary>
        /// Runs the send to its end, so an exception thrown here reaches the timer's handler;
        /// failures from the server are only logged.
        /// </summary>
        protected override void CallbackAction() => AsyncHelper.RunSync(SendMonitoringDataAsync);

        private async Task SendMonitoringDataAsync()
        {
            // A null or empty list skips the GetFunctionValue step, but the list is still passed,
            // even when null, into the sample.
            if (_dynamicDataList != null && _dynamicDataList.Any())
            {
                _dynamicDataList.ForEach(x => x.GetFunctionValue());
            }
            var options = new AgentSendMonitoringDataOptions(
                DateTime.UtcNow, EnviromentSettings.Instance.GetDiskInUse(), EnviromentSettings.Instance.GetCPUInUse(), 
                EnviromentSettings.Instance.GetRamMemoryInUse(), _dynamicDataList);

            var result = await _serverApi.Agent.SendMonitoringData(options);

            if (result.Success)
            {
                AgentSDK.Log.Debug("Monitoring data sent successfully - {options}", JsonConvert.SerializeObject(options));
            }
            else
            {
                AgentSDK.Log.Error("Failed to send Monitoring data {@ApiErrors}", result.Errors);
            }
        }

        /// <summary>
        /// An unchanged period returns this. Any other period disposes this task and returns a new
        /// one with the same API and list; for example 00:01:00 to 00:05:00 yields a new task. The
        /// change to _timerPeriod on the disposed instance is used only by the log line.
        /// </summary>
        public override Result<BusinessException, BaseTask> TryReset(TimeSpan newTimerPeriod)
        {
            if (_timerPeriod != newTimerPeriod)
            {
                Dispose();
                var oldTimerPeriod = _timerPeriod;
                _timerPeriod = newTimerPeriod;
                AgentSDK.Log.Debug("{TaskName} was restarted because it's frequency was changed from {OldTimerPeriod} to {NewTimerPeriod}",
                    nameof(SendMonitoringDataTask), oldTimerPeriod, newTimerPeriod);
                return new SendMonitoringDataTask(_serverApi, _timerPeriod, _dynamicDataList);
            }
            return this;
        }
    }
}
