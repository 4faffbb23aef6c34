/*
 * Runs a subclass action on a System.Threading.Timer, first 5 seconds after construction and then
 * every _timerPeriod. Each run sets the timer through SetInfiniteInterval before the action. The
 * finally block resets it to _timerPeriod, whether the action succeeded or threw.
 */
using System;
using System.Reflection;
using System.Threading;
using dalvaLin.Agent.SDK.Common.Exceptions;
using dalvaLin.Agent.SDK.Common.Helpers;
using dalvaLin.Agent.SDK.Setup;
using Result = dalvaLin.DesignPatterns.Results.Result<torrelio.SharedKernel.Exceptions.BusinessException, dalvaLin.Agent.SDK.Common.Base.BaseTask>;

namespace dalvaLin.Agent.SDK.Common.Base
{
    internal abstract class BaseTask
    {
        private readonly Timer _timer;
        private readonly TimeSpan _timerDueTime = TimeSpan.FromSeconds(5);
        /// <summary>
        /// Protected and mutable. A subclass can change it, and the new value is used the next time
        /// a run finishes.
        /// </summary>
        protected TimeSpan _timerPeriod;

        public BaseTask(TimeSpan timerPeriod)
        {
            _timerPeriod = timerPeriod;
            // The timer starts here in the base constructor, so a subclass's fields must be ready
            // before the first callback, 5 seconds later.
            _timer = new Timer(Callback, state: null, dueTime: _timerDueTime, period: _timerPeriod);
        }

        protected abstract void CallbackAction();

        /// <summary>
        /// Unless a subclass overrides it, this returns a failed Result whose message names
        /// "TryReset" and the concrete type.
        /// </summary>
        public virtual Result TryReset(TimeSpan newTimerPeriod) => new Exceptions.NotImplementedException($"The {MethodBase.GetCurrentMethod().Name} was not implemented for {GetType().Name}");

        protected virtual void Callback(object state)
        {
            try
            {
                _timer.SetInfiniteInterval();
                CallbackAction();
            }
            catch (Exception ex)
            {
                // A failed run must not end the process; the next run is still scheduled below.
                AgentSDK.Log.Error(ex, "{TaskName} failed; the next run is still scheduled", GetType().Name);
            }
            finally
            {
                _timer.SetInterval(_timerPeriod);
            }
        }

        /// <summary>
        /// Disposing stops later callbacks.
        /// </summary>
        public void Dispose() => _timer?.Dispose();
    }
}
