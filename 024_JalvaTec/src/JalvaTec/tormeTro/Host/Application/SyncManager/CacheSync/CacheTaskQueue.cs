/*
 * Holds pending cache sync tasks in a list and releases them one at a time by priority. Enqueue
 * stamps each task with the time it was queued. Dequeue returns a task marked -1 if there is one,
 * otherwise the task with the lowest priority value, and removes it from the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tormeTro.Host.Application.SyncManager.Interfaces.Common;
using JalvaTec.tormeTro.Host.Application.SyncManager.Interfaces;

namespace JalvaTec.tormeTro.Host.Application.SyncManager.CacheSync
{
    public class CacheTaskQueue : ITaskQueue<ICacheSyncTask>
    {
        private readonly List<ICacheSyncTask> queue = new List<ICacheSyncTask>();

        public int Count
        {
            get
            {
                return queue.Count;
            }
        }

        public void Enqueue(ICacheSyncTask item)
        {
            queue.Add(item);
            item.QueuedDate = DateTime.Now;
        }

        public ICacheSyncTask Dequeue()
        {
            if (queue.Count == 0)
            {
                return null;
            }

            var item = GetPriorityItem();
            queue.Remove(item);
            return item;
        }

        public void Clear()
        {
            queue.Clear();
        }

        private ICacheSyncTask GetPriorityItem()
        {
            ICacheSyncTask item = queue.FirstOrDefault(x => x.Priority == -1);
            if (item == null)
            {
                // OrderBy is stable, so equal priorities come out in the order they were added.
                // For example, priorities 1, 0, 1 yield the 0 task first.
                item = queue.OrderBy(x => x.Priority).First();
            }
            return item;
        }

        public bool Contains(ICacheSyncTask item)
        {
            // List.Contains calls the item's Equals, and CacheSyncTask's Equals matches on cache
            // type, so a second task for the same type counts as already present.
            return queue.Contains(item);
        }
    }
}
