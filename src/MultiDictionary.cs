/*
 * Maps each key to a list of values and keeps the keys sorted through a SortedDictionary, using
 * the optional comparer if one is given. Add creates a key's list on first use, while the indexer
 * gives back an empty, unstored list for an absent key.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal class MultiDictionary<TKey, TValue>
{
    private SortedDictionary<TKey, List<TValue>> m_dic;

    public MultiDictionary()
    {
        m_dic = new SortedDictionary<TKey, List<TValue>>();
    }

    public MultiDictionary(IComparer<TKey> comparer)
    {
        m_dic = new SortedDictionary<TKey, List<TValue>>(comparer);
    }

    public SortedDictionary<TKey, List<TValue>> m_dictionary { get { return m_dic; } }

    /// <summary>
    /// Total number of values across all keys, summed list by list; for example, lists of 2 and 3
    /// values give 5.
    /// </summary>
    public int m_count
    {
        get
        {
            int count = 0;

            foreach (List<TValue> list in m_dic.Values)
            {
                count += list.Count;
            }

            return count;
        }
    }

    /// <summary>
    /// Number of keys, counted by walking the value lists, so a key whose list was emptied by
    /// Remove still counts.
    /// </summary>
    public int list_count
    {
        get
        {
            int count = 0;

            foreach (List<TValue> list in m_dic.Values)
            {
                count++;
            }

            return count;
        }
    }

    public void Add(TKey key, TValue value)
    {
        List<TValue> list = null;

        if (m_dic.TryGetValue(key, out list))
        {
            list.Add(value);
        }
        else
        {
            list = new List<TValue>();
            list.Add(value);
            m_dic.Add(key, list);
        }
    }

    /// <summary>
    /// Removes only the first equal value found in key order and returns at once, so no list is
    /// enumerated after it changes. The key stays even if its list becomes empty. Equals is called
    /// on value, so value must not be null.
    /// </summary>
    public void Remove(TValue value)
    {
        foreach (TKey k in m_dic.Keys)
        {
            List<TValue> list = this[k];

            foreach (TValue v in list)
            {
                if (value.Equals(v))
                {
                    list.Remove(v);
                    return;
                }
            }
        }
    }

    public void Clear()
    {
        m_dic.Clear();
    }

    public IEnumerable<TKey> Keys { get { return m_dic.Keys; } }

    public List<TValue> this[TKey key]
    {
        get
        {
            List<TValue> list = null;

            if (m_dic.TryGetValue(key, out list))
                return list;

            // This new list is not stored, so adding to it leaves the dictionary unchanged.
            return new List<TValue>();
        }
    }
}
