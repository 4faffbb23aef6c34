/*
 * Records one cache synchronization run: the cache it targets, its status, when it started and
 * ended, and any failure text. UpdateStatus sets the status and stamps the matching date, and it
 * also stores the exception's message and stack trace when one is passed.
 */
using System;
using System.Linq;
using System.Text;

namespace tormeTro.Host.CacheSyncManager.Contracts
{
    public class CacheSyncExecutionInfo
    {
        /// <summary>
        /// Both dates start at construction time, so until a finishing status is set, FinalDate
        /// does not mark a real end.
        /// </summary>
        public CacheSyncExecutionInfo()
        {
            InitialDate = DateTime.Now;
            FinalDate = DateTime.Now;
        }

        public int SyncExecutionInfoID { get; set; }
        public string CacheType { get; set; }
        public CacheSyncStatus Status { get; set; }
        public string ErrorMessage { get; set; }
        public string ErrorStackTrace { get; set; }
        public string Description { get; set; }
        public DateTime InitialDate { get; set; }
        public DateTime FinalDate { get; set; }

        public void UpdateStatus(CacheSyncStatus status, Exception exception = null)
        {
            this.Status = status;

            // Error fields are only overwritten when an exception is given, so a later call
            // without one keeps the earlier error text.
            if (exception != null)
            {
                ErrorMessage = exception.Message;

                var stackMessage = new StringBuilder();
                stackMessage.Append($"{exception.Message}\r\n\r\n{exception.StackTrace}");
                // Flatten unwraps nested AggregateExceptions, so each innermost exception gets its
                // own section after the outer message.
                if (exception is AggregateException)
                {
                    foreach (var aggregateException in (exception as AggregateException).Flatten().InnerExceptions)
                    {
                        stackMessage.Append($"\r\n---------- INNER EXCEPTION ----------\r\n");
                        stackMessage.Append($"{aggregateException.Message}\r\n\r\n{aggregateException.StackTrace}");
                    }
                }
                ErrorStackTrace = stackMessage.ToString();
            }

            // Pending, ServerUnavailable and WaitingNext leave both dates unchanged.
            switch (status)
            {
                case CacheSyncStatus.Processing:
                    this.InitialDate = DateTime.Now;
                    break;
                case CacheSyncStatus.FinishedSuccessfully:
                case CacheSyncStatus.Failed:
                case CacheSyncStatus.Canceled:
                    this.FinalDate = DateTime.Now;
                    break;
            }
        }
    }
}
