/*
 * Keeps items in a List laid out as a binary heap: the item at i has children at 2i+1 and 2i+2,
 * and neither child is greater than it. Push appends and sifts up. Pop takes the root and refills
 * the hole from the end, and Remove does the same at any index it finds. Nothing here locks.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Soft.Core.Tasks
{
    /// <summary>
    /// Binary max-heap behind the scheduler's task queue: Pop and Peek give the greatest item by
    /// its CompareTo, i.e. for tasks the highest TaskPriority and, within one priority, the oldest.
    /// Enumeration walks the heap in storage order.
    /// </summary>
    internal class PriorityQueue<T> : IEnumerable<T>
    {
        private readonly List<T> heap = new List<T>();
        /// <summary>
        /// Comparer&lt;T&gt;.Default orders items by T's own IComparable implementation.
        /// </summary>
        private readonly IComparer<T> comparer = Comparer<T>.Default;

        public int Count
        {
            get { return heap.Count; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public void Clear()
        {
            heap.Clear();
        }

        public bool Contains(T item)
        {
            return heap.Contains(item);
        }

        public void Push(T item)
        {
            heap.Add(item);
            SiftUp(heap.Count - 1);
        }

        public T Peek()
        {
            // Peek and Pop throw on an empty queue.
            if (heap.Count == 0)
                throw new InvalidOperationException("The queue is empty.");
            return heap[0];
        }

        public T Pop()
        {
            T top = Peek();
            RemoveAt(0);
            return top;
        }

        public bool Remove(T item)
        {
            // IndexOf finds the first item that is equal by Equals, in linear time.
            int index = heap.IndexOf(item);
            if (index < 0)
                return false;
            RemoveAt(index);
            return true;
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)heap).CopyTo(array, index);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return heap.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void RemoveAt(int index)
        {
            int last = heap.Count - 1;
            // The last item fills the hole and may need to rise or sink, so both sifts run. E.g.
            // in 9,1,8,0,0,7,6, removing index 4 puts 6 there, and 6 rises past 1.
            heap[index] = heap[last];
            heap.RemoveAt(last);
            if (index < heap.Count)
            {
                SiftUp(index);
                SiftDown(index);
            }
        }

        private void SiftUp(int index)
        {
            while (index > 0)
            {
                int parent = (index - 1) / 2;
                // Equal items stop the climb, so ties keep their positions.
                if (comparer.Compare(heap[index], heap[parent]) <= 0)
                    break;
                Swap(index, parent);
                index = parent;
            }
        }

        private void SiftDown(int index)
        {
            while (true)
            {
                // The item is swapped with its larger child until neither child is greater.
                int largest = index;
                int left = 2 * index + 1;
                int right = left + 1;
                if (left < heap.Count && comparer.Compare(heap[left], heap[largest]) > 0)
                    largest = left;
                if (right < heap.Count && comparer.Compare(heap[right], heap[largest]) > 0)
                    largest = right;
                if (largest == index)
                    return;
                Swap(index, largest);
                index = largest;
            }
        }

        private void Swap(int a, int b)
        {
            T tmp = heap[a];
            heap[a] = heap[b];
            heap[b] = tmp;
        }
    }
}
