using System.Collections.Generic;

namespace LabXpertDmuClient
{
  /// <summary>
  /// Thread-safe cache that holds up to maxCount entries strongly, most recent at the head of
  /// queue. Evicted entries keep a weak reference, so they can come back until collected.
  /// </summary>
  public class LruCache
  {
    public int Count
    {
      get
      {
        lock (this.syncRoot)
        {
          return this.dict == null ? 0 : this.dict.Count;
        }
      }
    }

    public LruCache(int capacity, int max)
    {
      // capacity only presizes the dictionary. max bounds the number of strongly held entries.
      dict = new Dictionary<object, object>(capacity);
      maxCount = max;
    }

    // To add an object
    public int AddObject(object key, object data)
    {
      int total = 0;
      lock (syncRoot)
      {
        total += Add(key, data);
      }
      return total;
    }

    // To get an object with key
    // If there's no matched object if this cache. It will new a new object from handler
    // and save it into this cache
    // Thread-safe method
    public object GetObject(object key, BuildObjectHandler handler)
    {
      if (handler == null)
      {
        throw new System.ArgumentNullException("handler");
      }

      object obj = null;
      lock (syncRoot)
      {
        if (dict.ContainsKey(key))
        {
          obj = dict[key];
          // promote the key to the head of the queue
          queue.Remove(key);
          queue.AddFirst(key);
        }
        else
        {
          //retrieve target from wr.
          if (weakRefs.ContainsKey(key))
          {
            System.WeakReference wr = weakRefs[key];
            // Target is null once the object has been collected, and then the handler rebuilds it.
            obj = wr.Target;
            weakRefs.Remove(key);
          }

          if (obj == null)
          {
            // Runs inside the lock, so every other cache call waits while the object is built.
            obj = handler(key);
          }
          // Null results are not stored, so the handler is asked again on every request for that
          // key.
          if (obj != null)
          {
            Add(key, obj);
          }
        }
      }
      return obj;
    }

    // To remove object with the key
    public int RemoveObject(object key)
    {
      lock (syncRoot)
      {
        if (dict.ContainsKey(key))
        {
          dict.Remove(key);
          queue.Remove(key);
        }

        if (weakRefs.ContainsKey(key))
        {
          weakRefs.Remove(key);
        }
      }
      return dict.Count;
    }

    // To clear the whole cache contents
    public void Clear()
    {
      lock (syncRoot)
      {
        dict.Clear();
        queue.Clear();
        weakRefs.Clear();
      }
    }

    // If the count of cache more than maxCount,
    // the cache will delete the last recent used object for next being new object needed
    private void CheckAndTruncate()
    {
      // Evicts from the tail until there is room for one more. With maxCount 50 and 50 entries,
      // one is removed and the new entry brings the count back to 50.
      for (int i = dict.Count; i >= maxCount; i--)
      {
        //add to weak ref first; a key evicted before gets its weak reference replaced.
        weakRefs[queue.Last.Value] = new System.WeakReference(dict[queue.Last.Value], false);

        dict.Remove(queue.Last.Value);
        queue.RemoveLast();
      }
    }

    // Call this method in a thread-safe block.
    private int Add(object key, object data)
    {
      // An existing key keeps its data and position, and the new data is dropped.
      if (!dict.ContainsKey(key))
      {
        this.CheckAndTruncate();
        queue.AddFirst(key);
        dict.Add(key, data);
      }

      return dict.Count;
    }

    private readonly LinkedList<object> queue = new LinkedList<object>();
    private readonly object syncRoot = new object();
    private readonly System.Collections.Generic.Dictionary<object, object> dict;
    private readonly System.Collections.Generic.Dictionary<object, System.WeakReference>
      weakRefs = new System.Collections.Generic.Dictionary<object, System.WeakReference>();
    private readonly int maxCount;
  }
}
