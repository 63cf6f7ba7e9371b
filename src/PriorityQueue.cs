/*
 * Keeps a SortedDictionary from priority to a linked list of values, so Dequeue returns the oldest
 * value of the smallest priority. A bucket is removed as soon as it empties, so IsEmpty reduces to
 * a key count.
 */
using System.Collections.Generic;

public class PriorityQueue<P, V>
{
    private SortedDictionary<P, LinkedList<V>> list = new SortedDictionary<P, LinkedList<V>>();

	public void Enqueue(V value, P priority)
	{
		LinkedList<V> values;
		if(!list.TryGetValue(priority, out values))
		{
			values = new LinkedList<V>();
			list.Add(priority, values);
		}
		values.AddLast(value);
	}
	
	/// <summary>
	/// On an empty queue the enumerator yields no key and the lookup throws, so check IsEmpty
	/// first.
	/// </summary>
	public V Dequeue()
	{
        var enumerator = list.Keys.GetEnumerator();
        enumerator.MoveNext();
        var k = enumerator.Current;
		LinkedList<V> values = list[k];
		V val = values.First.Value;
		values.RemoveFirst();
		if(values.Count==0)
			list.Remove(k);
		return val;
	}

    /// <summary>
    /// The value must sit under oldPriority, or the lookup throws. It is removed by equality and
    /// rejoins at the back of its new bucket.
    /// </summary>
    public void Replace(V value,P oldPriority,P newPriority)
    {
        LinkedList<V> values = list[oldPriority];
        values.Remove(value);
        if(values.Count==0)
            list.Remove(oldPriority);
        Enqueue(value,newPriority);
    }

	public bool IsEmpty
	{
		get { return list.Count == 0; }
	}

	public override string ToString()
	{
		string str = string.Empty;
		foreach(var w in list.Keys)
		{
			foreach(var v in list[w])
				str += v + ", ";
		}
		return str;
	}
}
