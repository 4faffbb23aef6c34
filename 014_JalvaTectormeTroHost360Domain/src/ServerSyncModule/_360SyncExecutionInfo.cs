using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule
{
    /// <summary>
    /// Record of one 360 sync run. Every change of a property raises PropertyChanged, so a listener
    /// (the sync manager) can save the record as the run goes through its steps.
    /// </summary>
    public class _360SyncExecutionInfo : INotifyPropertyChanged
    {
        private int _syncExecutionInfoID;
        private _360SyncStatus _status;
        private DateTime _initialDateTime;
        private DateTime _finalDateTime;
        private string _description;
        private string _errorMessage;
        private string _errorStackTrace;
        private _360SyncType _syncType;
        private _360SyncStep _currentStep;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Both dates start at construction time, so FinalDateTime is set even before the run
        /// finishes.
        /// </summary>
        public _360SyncExecutionInfo()
        {
            _initialDateTime = DateTime.Now;
            _finalDateTime = _initialDateTime;
            _status = _360SyncStatus.Processing;
            _currentStep = _360SyncStep.Starting;
        }

        public int SyncExecutionInfoID
        {
            get { return _syncExecutionInfoID; }
            set { Set(ref _syncExecutionInfoID, value); }
        }

        public _360SyncStatus Status
        {
            get { return _status; }
            set { Set(ref _status, value); }
        }

        public DateTime InitialDateTime
        {
            get { return _initialDateTime; }
            set { Set(ref _initialDateTime, value); }
        }

        public DateTime FinalDateTime
        {
            get { return _finalDateTime; }
            set { Set(ref _finalDateTime, value); }
        }

        public string Description
        {
            get { return _description; }
            set { Set(ref _description, value); }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { Set(ref _errorMessage, value); }
        }

        public string ErrorStackTrace
        {
            get { return _errorStackTrace; }
            set { Set(ref _errorStackTrace, value); }
        }

        public _360SyncType SyncType
        {
            get { return _syncType; }
            set { Set(ref _syncType, value); }
        }

        public _360SyncStep CurrentStep
        {
            get { return _currentStep; }
            set { Set(ref _currentStep, value); }
        }

        /// <summary>
        /// A new run that clears the local copy before syncing everything.
        /// </summary>
        public static _360SyncExecutionInfo StartFullSync()
        {
            return new _360SyncExecutionInfo { SyncType = _360SyncType.Full };
        }

        /// <summary>
        /// A new run that syncs the changes since the last one.
        /// </summary>
        public static _360SyncExecutionInfo StartIncrementalSync()
        {
            return new _360SyncExecutionInfo { SyncType = _360SyncType.Incremental };
        }

        public void ChangeCurrentStep(_360SyncStep step)
        {
            CurrentStep = step;
        }

        public void Succeed()
        {
            Finish(_360SyncStatus.Success, null);
        }

        public void Fail(Exception exception)
        {
            Finish(_360SyncStatus.Failed, exception);
        }

        public void Abort(Exception exception)
        {
            Finish(_360SyncStatus.Aborted, exception);
        }

        public bool HasFinished()
        {
            return Status != _360SyncStatus.Processing;
        }

        /// <summary>
        /// The step becomes Finished and the final date is stamped; the exception, when given,
        /// fills ErrorMessage and ErrorStackTrace (ToString, so inner exceptions are kept).
        /// </summary>
        private void Finish(_360SyncStatus status, Exception exception)
        {
            if (exception != null)
            {
                ErrorMessage = exception.Message;
                ErrorStackTrace = exception.ToString();
            }

            FinalDateTime = DateTime.Now;
            CurrentStep = _360SyncStep.Finished;
            Status = status;
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(field, value))
            {
                return;
            }

            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
