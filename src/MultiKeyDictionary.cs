/*
 * A dictionary of dictionaries keyed by two values. Reading the outer indexer adds an empty inner
 * dictionary for an unknown key, while the two-key ContainsKey checks without adding anything.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!ContainsKey(key))
            {
                Add(key, new Dictionary<T2, T3>());
            }
            TryGetValue(key, out Dictionary<T2, T3>? ret);

            return ret;
        }
    }

    public bool ContainsKey(T1 key1, T2 key2)
    {
        TryGetValue(key1, out Dictionary<T2, T3>? ret);
        if (ret == null)
        {
            return false;
        }

        return ret.ContainsKey(key2);
    }
}
