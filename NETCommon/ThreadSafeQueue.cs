using System.Collections.Generic;

namespace NETCommon
{
    /// <summary>A queue shared between threads; Dequeue does not wait and gives default(T) when empty.</summary>
    public class ThreadSafeQueue<T>
    {
        readonly LinkedList<T> items = new LinkedList<T>();

        /// <summary>Adds the item at the end (atEnd) or, to be taken next, at the front.</summary>
        public void Enqueue(T item, bool atEnd)
        {
            lock (items)
            {
                if (atEnd)
                    items.AddLast(item);
                else
                    items.AddFirst(item);
            }
        }

        public T Dequeue()
        {
            lock (items)
            {
                if (items.Count == 0)
                    return default(T);
                T item = items.First.Value;
                items.RemoveFirst();
                return item;
            }
        }
    }
}
