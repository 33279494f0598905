/*
 * Thread-safe producer-consumer queue: Enqueue adds an item under a lock and then releases the
 * semaphore, so each Dequeue waits on the semaphore until an item is present and then removes it
 * under the same lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace LoggerdotNET
{
    public class BlockingQueue<T>
    {
        private Queue<T> _queue;
        /// <summary>
        /// The count equals items added but not yet claimed; it starts at zero, so Dequeue blocks
        /// until the first Enqueue.
        /// </summary>
        private Semaphore _semaphore = new Semaphore(0, Int32.MaxValue);

        public BlockingQueue(int count)
        {
            _queue = new Queue<T>(count);
        }

        public int Count
        {
            get
            {
                return _queue.Count();
            }
        }

        public void Enqueue(T item)
        {
            lock (_queue)
            {
                _queue.Enqueue(item);
            }
            // Released only after the item is stored, so a woken Dequeue always finds an item.
            _semaphore.Release();
        }

        public T Dequeue()
        {
            _semaphore.WaitOne();
            lock (_queue)
            {
                return _queue.Dequeue();
            }
        }
    }
}
