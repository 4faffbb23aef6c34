/*
 * Declares a queue of queueable tasks with a count, a membership check and clearing.
 */
namespace tormeTro.Host.Application.SyncManager.Interfaces.Common
{
    interface ITaskQueue<T> where T : IQueableTask
    {
        int Count { get; }

        void Enqueue(T item);
        T Dequeue();
        bool Contains(T item);
        void Clear();
    }
}
