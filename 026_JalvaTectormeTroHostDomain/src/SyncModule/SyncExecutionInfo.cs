/*
 * Tracks one sync run's status, error details and start and end times; UpdateStatus records status
 * changes and stamps the times, and HasFinished reports whether the current status is terminal.
 */
using System;

namespace JalvaTec.tormeTro.Host.Domain.SyncModule
{
    public class SyncExecutionInfo
    {
        /// <summary>
        /// Both dates start at construction time, so FinalDate equals InitialDate until an end
        /// status is recorded.
        /// </summary>
        public SyncExecutionInfo()
        {
            this.InitialDate = DateTime.Now;
            this.FinalDate = DateTime.Now;
        }

        public string DomainName { get; set; }

        public int SyncExecutionInfoID { get; set; }

        public SyncStatus Status { get; set; }

        public string ErrorMessage { get; set; }

        public string ErrorStackTrace { get; set; }

        public string Description { get; set; }

        public DateTime InitialDate { get; set; }

        public DateTime FinalDate { get; set; }

        /// <summary>
        /// Error fields are overwritten only when an exception is passed, so a later call without
        /// one keeps the earlier message. Processing restamps InitialDate, the four end statuses
        /// stamp FinalDate, and any other status changes no date.
        /// </summary>
        public void UpdateStatus(SyncStatus status, Exception exception = null)
        {
            this.Status = status;

            if (exception != null)
            {
                this.ErrorMessage = exception.Message;
                this.ErrorStackTrace = exception.ToString();
            }

            switch (status)
            {
                case SyncStatus.Processing:
                    this.InitialDate = DateTime.Now;
                    break;
                case SyncStatus.FinishedSuccessfully:
                case SyncStatus.Failed:
                case SyncStatus.Canceled:
                case SyncStatus.FinishedWithWarnings:
                    this.FinalDate = DateTime.Now;
                    break;
            }
        }


        /// <summary>
        /// Five statuses count as finished; any other value, such as Processing, returns false.
        /// </summary>
        public bool HasFinished()
        {
            switch (this.Status)
            {
                case SyncStatus.FinishedSuccessfully:
                case SyncStatus.Failed:
                case SyncStatus.Canceled:
                case SyncStatus.ServerUnavailable:
                case SyncStatus.FinishedWithWarnings:
                    return true;
            }

            return false;
        }


    }
}
