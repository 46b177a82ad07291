using System.Collections.Generic;

namespace QUALARA{

// A list of items in the order they were added, each with a key (keys may repeat or be empty).
public class IndexedList_QUALARA<T>
{
    private List<KeyValuePair<string, T>> m_List = new List<KeyValuePair<string, T>>();

    public int Count { get{ return m_List.Count; } }

    /// <summary>
    /// Items are indexed by position in adding order; the key plays no part.
    /// </summary>
    public T this[int p_idx] { get{ return m_List[p_idx].Value; } }

    public void Add(string p_key, T p_val)
    {
        m_List.Add(new KeyValuePair<string, T>(p_key, p_val));
    }
}

}
