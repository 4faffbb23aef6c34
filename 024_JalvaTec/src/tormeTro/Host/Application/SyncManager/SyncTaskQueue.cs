/*
 * Keeps queued LDAP sync tasks in a list and releases the one with the lowest Priority value,
 * taking the earliest added among equals. Enqueue requires connection settings and refuses a
 * second force sync (priority -2) for a domain whose name matches, ignoring case. It throws
 * ArgumentException in both cases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tormeTro.Host.Application.SyncManager.Interfaces;
using tormeTro.Host.Application.SyncManager.Interfaces.Common;

namespace tormeTro.Host.Application.SyncManager
{
    public class SyncTaskQueue : ITaskQueue<ISyncTask>
    {
        private readonly List<ISyncTask> queue = new List<ISyncTask>();

        public int Count
        {
            get
            {
                return queue.Count;
            }
        }

        public void Enqueue(ISyncTask item)
        {
            if (item.DomainConnectionSettings == null)
            {
                throw new ArgumentException("Task must have DomainConnectionSettings property set in order to be queued.");
            }

            if (item.Priority == -2 &&
                queue.Exists(i => i.Priority == -2 &&
                i.DomainConnectionSettings.DomainName.Equals(item.DomainConnectionSettings.DomainName,
                StringComparison.InvariantCultureIgnoreCase)))
            {
                throw new ArgumentException("ForceSync Task already queued.");
            }

            queue.Add(item);
            // QueuedDate is stamped only after the checks pass and the task has been added.
            item.QueuedDate = DateTime.Now;
        }

        public ISyncTask Dequeue()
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

        private ISyncTask GetPriorityItem()
        {
            // OrderBy is stable. For example, priorities 1, -1, -2, 1 release the -2 task first,
            // then the -1 task, then the two 1 tasks in the order they were added.
            return queue.OrderBy(x => x.Priority).FirstOrDefault();
        }

        public bool Contains(ISyncTask item)
        {
            // SyncTask does not override Equals, so this matches only the same object.
            return queue.Contains(item);
        }
    }
}
