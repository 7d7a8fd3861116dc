/*
 * A binary min-heap stored in a List. The smallest item by CompareTo sits at index 0. The children
 * of index i are at 2i+1 and 2i+2. enqueue sifts a new item up and dequeue sifts the moved last
 * item down. is_consistent checks the heap order, and it is the one check of that order.
 */
using UnityEngine;
using System.Collections.Generic;

namespace qualalio
{
    public class priority_queue<T> where T : System.IComparable<T>
    {
        List<T> data;

        public priority_queue()
        {
            this.data = new List<T>();
        }

        /// <summary>
        /// Appends at the end, then swaps upward with the parent at (ci-1)/2 while the item is
        /// smaller. Example: with [2,5,4], adding 1 at index 3 swaps with 5 at index 1, then with 2
        /// at index 0, giving [1,2,4,5].
        /// </summary>
        public void enqueue(T item)
        {
            data.Add(item);

            for (int ci = data.Count - 1; 0 < ci; )
            {
                int pi = (ci - 1) / 2;
                // Stops on ties as well, so equal items are not swapped.
                if (data[ci].CompareTo(data[pi]) >= 0)
                {
                    break;
                }

                T tmp = data[ci];
                data[ci] = data[pi];
                data[pi] = tmp;

                ci = pi;
            }
        }

        /// <summary>
        /// On an empty queue the data[0] read throws from the List indexer. With one item, the root
        /// overwrites itself, gets removed, and li becomes -1, so the loop exits at once.
        /// </summary>
        public T dequeue()
        {
            int li = data.Count - 1;
            T frontItem = data[0];
            // Moves the last item to the root, then sifts it down to restore the order.
            data[0] = data[li];
            data.RemoveAt(li);

            --li;
            int pi = 0;

            while (true)
            {
                int ci = pi * 2 + 1;
                if (ci > li)
                {
                    break;
                }

                // Takes the smaller of the two children, so the item that moves up is not larger
                // than its sibling.
                int rc = ci + 1;
                if (rc <= li)
                {
                    if (data[rc].CompareTo(data[ci]) < 0)
                    {
                        ci = rc;
                    }
                }

                if (data[pi].CompareTo(data[ci]) <= 0)
                {
                    break;
                }

                T tmp = data[pi];
                data[pi] = data[ci];
                data[ci] = tmp;

                pi = ci;
            }

            return frontItem;
        }

        public T peek()
        {
            // Throws on an empty queue, like dequeue.
            T frontItem = data[0];

            return frontItem;
        }

        public int count()
        {
            return data.Count;
        }

        public override string ToString()
        {
            string s = string.Empty;

            for (int i = 0; i < data.Count; ++i)
            {
                s += data[i].ToString() + " ";
            }

            s += "count = " + data.Count;

            return s;
        }

        public bool is_consistent()
        {
            if (data.Count == 0)
            {
                return true;
            }

            int li = data.Count - 1;

            // Checks that each parent is not greater than either child that exists. Leaves have no
            // children in range and pass.
            for (int pi = 0; pi < data.Count; ++pi)
            {
                int lci = 2 * pi + 1;
                int rci = 2 * pi + 2;

                if (lci <= li)
                {
                    if (data[pi].CompareTo(data[lci]) > 0)
                    {
                        return false;
                    }
                }

                if (rci <= li)
                {
                    if (data[pi].CompareTo(data[rci]) > 0)
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
