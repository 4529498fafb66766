using System;

namespace Quavito.Hematology.LabXpertServices
{
  /// <summary>
  /// Base class of all ClientService operator
  /// </summary>
  public class ServiceOPBase
  {
    /// <summary>
    /// ctor
    /// </summary>
    public ServiceOPBase()
    {
    }

    /// <summary>
    /// Get entry value, null if error
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="getter"></param>
    /// <param name="preparer"></param>
    /// <returns></returns>
    protected T GetEntry<T>(Func<T> getter, Action preparer) where T : class
    {
      // Returns null when either delegate is missing.
      if (getter == null ||
        preparer == null)
      {
        return null;
      }

      // When the getter yields null, the preparer runs once under the lock and the getter is read
      // again. The result can still be null.
      lock (this)
      {
        T t = getter();
        if (t != null)
        {
          return t;
        }

        preparer();
        return getter();
      }
    }
  }
}
