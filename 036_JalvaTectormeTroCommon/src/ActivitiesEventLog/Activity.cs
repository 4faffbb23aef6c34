/*
 * Writes a message to the Windows event log under one of two registered sources. It fetches the
 * shared, lazily created EventLog for the chosen source and uses the activity type as the event
 * ID.
 */
using System.Diagnostics;

namespace JalvaTec.tormeTro.Common.ActivitiesEventLog
{
    #region Enumeradores

    public enum ActivitiesSources { tormeTroReleaser = 1, tormeTroHostAccess = 2 }
    /// <summary>
    /// These numeric values become event IDs, so changing them changes the IDs recorded for each
    /// activity.
    /// </summary>
    public enum ActivitiesType { General = 0, UserLogonPinSuccessful = 1, UserLogonPinFailed = 2, UserLogonCardSuccessful = 3, UserLogonCardFailed = 4 }

    #endregion Enumeradores

    public class Activity
    {
        #region Methods

        public static void Publish(ActivitiesSources activitySource, string message, EventLogEntryType eventEntryType, ActivitiesType activityType)
        {
            switch (activitySource)
            {
                case ActivitiesSources.tormeTroHostAccess:
                    #region Logs tormeTro Host Access
                    EventLog eventLog = HostAccessEventLog.AuthenticationInstance();

                    // An enum's GetHashCode yields its underlying value, so UserLogonCardFailed is
                    // written with event ID 4.
                    eventLog.WriteEntry(message, eventEntryType, activityType.GetHashCode());
                    #endregion Logs tormeTro Host Access
                    break;
                case ActivitiesSources.tormeTroReleaser:
                    #region Logs tormeTro Releaser
                    EventLog releaserEventLog = ReleaserSourceEventLog.ReleaserInstance();

                    releaserEventLog.WriteEntry(message, eventEntryType, activityType.GetHashCode());
                    #endregion Logs tormeTro Releaser
                    break;
            }
        }

        #endregion Methods
    }
}
