/*
 * Lists the states of a cache sync run; each nonzero value is a distinct bit.
 */
namespace tormeTro.Host.CacheSyncManager.Contracts
{
    public enum CacheSyncStatus
    {
        Pending = 0,
        Processing = 1,
        FinishedSuccessfully = Processing * 8,
        Failed = Processing * 16,
        Canceled = Processing * 32,
        ServerUnavailable = Processing * 64,
        WaitingNext = Processing * 128
    }
}
