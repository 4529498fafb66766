/*
 * Keeps loaded configuration objects in caches keyed by type name: one cache for a designated UI
 * thread and one for each other thread that registers itself. A missing object is created by
 * reflection and filled through ConfigKeeper.GetConfigData, which takes a ConfigType and the
 * instance to fill. When ConfigKeeper raises UpdateAction, the UI cache drops that type at once,
 * but each other thread's cache only marks the type name in HaveUpdate and keeps serving the old
 * object until that thread calls UpdateThreadConfig. After the caches are updated, ConfigUpdated
 * and any handlers registered for the data's TemplateName are invoked.
 */
#pragma warning disable 1591

namespace Quavito.Hematology.ConfigService
{
    using System;
    using System.Threading;
    using System.Collections.Generic;

    public sealed class ConfigProvider
    {
        /// <summary>
        /// Maps a template name to a delegate chain, with null names stored as the empty string so
        /// both forms reach the same handlers.
        /// </summary>
        private static readonly Dictionary<string, Delegate> CustomEvents = 
            new Dictionary<string, Delegate>();
        /// <summary>
        /// UI-thread cache; it is also the lock object taken when the UI thread id changes.
        /// </summary>
        private static ThreadConfigDictionary objectcollection = 
            new ThreadConfigDictionary();
        /// <summary>
        /// Caches keyed by managed thread id, added by CreateThreadConfig; the list itself is the
        /// lock for all access to it and its caches.
        /// </summary>
        private static SortedList<int, ThreadConfigDictionary> otherthreadobjects = 
            new SortedList<int, ThreadConfigDictionary>();
        /// <summary>
        /// Managed thread ids are positive, so while this stays -1 no thread takes the UI path.
        /// </summary>
        private static int uiThreadId = -1;

        static ConfigProvider()
        {
            // Subscribing in the static constructor means the handler is attached before any
            // member of this class runs.
            ConfigKeeper.UpdateAction +=
                new EventHandler<ConfigEventArgs>(OnConfigUpdateAction);
        }

        private ConfigProvider()
        {

        }

        public static event EventHandler<ConfigEventArgs> ConfigUpdated;

        public static bool IsOutdated
        {
            get
            {
                int thrdId = Thread.CurrentThread.ManagedThreadId;

                // The UI thread reports true here even when nothing has changed.
                if (thrdId == uiThreadId)
                {
                    return true;
                }

                lock (otherthreadobjects)
                {
                    // The current thread must have called CreateThreadConfig first, or the indexer
                    // throws KeyNotFoundException.
                    return otherthreadobjects[thrdId].HaveUpdate.Count > 0;
                }
            }
        }

        public static void InitializeUIThread(Thread uithread)
        {
            if (null == uithread)
            {
                throw new ArgumentNullException("uithread");
            }

            lock (objectcollection)
            {
                uiThreadId = uithread.ManagedThreadId;
                // Objects cached under a previous UI thread are discarded, so the new UI thread
                // loads its own.
                objectcollection.Clear();
            }
        }

        public static void AddUpdateNotify(string cfgName, EventHandler<ConfigEventArgs> handler)
        {
            if (null == cfgName)
            {
                cfgName = string.Empty;
            }

            Delegate d = null;
            // Several handlers may share one name; Delegate.Combine chains them so all run on an
            // update.
            if (CustomEvents.TryGetValue(cfgName, out d))
            {
                CustomEvents[cfgName] = Delegate.Combine(d, handler);
            }
            else
            {
                CustomEvents.Add(cfgName, handler);
            }
        }

        public static void RemoveUpdateNotify(string cfgName, EventHandler<ConfigEventArgs> handler)
        {
            if (null == cfgName)
            {
                cfgName = string.Empty;
            }

            Delegate d = null;
            if (false == CustomEvents.TryGetValue(cfgName, out d))
            {
                return;
            }

            // Delegate.Remove returns null once the last handler is gone, and the entry is then
            // dropped rather than stored as null.
            d = Delegate.Remove(d, handler);
            if (null == d)
            {
                CustomEvents.Remove(cfgName);
                return;
            }

            CustomEvents[cfgName] = d;
        }
        
        /// <summary>
        /// Builds a fresh, uncached instance by reflection and loads it using the ConfigFileType
        /// the instance itself reports; throws InvalidOperationException when ConfigKeeper cannot
        /// load it.
        /// </summary>
        public static T New<T>() where T : BaseConfigData
        {
            Type ctype = typeof(T);

            IConfigData field = (IConfigData)ctype.Assembly.CreateInstance(ctype.FullName);

            BaseConfigData bfield = field as BaseConfigData;
            if (null == bfield)
            {
                return (T)field;
            }

            if (ConfigKeeper.GetConfigData(bfield.ConfigFileType, bfield))
            {
                return (T)field;
            }

            throw new InvalidOperationException();
        }

        /// <summary>
        /// Like the other overload, but the caller picks the ConfigType; if CreateInstance yields
        /// null, that null is returned without loading.
        /// </summary>
        public static T New<T>(ConfigType cfgType) where T : IConfigData
        {
            Type cfg = typeof(T);

            IConfigData field = (IConfigData)cfg.Assembly.CreateInstance(cfg.FullName);
            if (null != field)
            {
                if (ConfigKeeper.GetConfigData(cfgType, field))
                {
                    return (T)field;
                }

                throw new InvalidOperationException();
            }

            return (T)field;
        }

        /// <summary>
        /// The UI thread reads from the shared UI cache; every other thread reads from its own
        /// cache, or gets a fresh instance if it never registered.
        /// </summary>
        public static T ReadConfig<T>() where T : IConfigData
        {
            Type cfg = typeof(T);

            int threadid = Thread.CurrentThread.ManagedThreadId;

            if (threadid != uiThreadId)
            {
                IConfigData dt = GetOtherThreadConfig(threadid, cfg);
                return (T)dt;
            }

            IConfigData dct = GetUiThreadConfig(cfg);
            return (T)dct;
        }

        /// <summary>
        /// Registers a cache for the calling thread; calling it twice keeps the first cache, and
        /// the UI thread needs no registration.
        /// </summary>
        public static void CreateThreadConfig()
        {
            int threadid = Thread.CurrentThread.ManagedThreadId;

            if (uiThreadId == threadid)
            {
                return;
            }

            lock (otherthreadobjects)
            {
                if (false == otherthreadobjects.ContainsKey(threadid))
                {
                    otherthreadobjects.Add(threadid, new ThreadConfigDictionary());
                }
            }
        }

        /// <summary>
        /// Drops the calling thread's cache and any pending marks; later reads on this thread are
        /// no longer cached.
        /// </summary>
        public static void DestroyThreadConfig()
        {
            int threadid = Thread.CurrentThread.ManagedThreadId;

            if (uiThreadId == threadid)
            {
                return;
            }

            lock (otherthreadobjects)
            {
                otherthreadobjects.Remove(threadid);
            }
        }

        public static void UpdateThreadConfig(ConfigEventArgs e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            // Only the runtime type of the data is used, so this evicts the cached object of that
            // type.
            UpdateThreadConfig(e.ConfigData.GetType());
        }

        /// <summary>
        /// Evicts one type from the calling thread's cache and clears its pending mark, so the next
        /// ReadConfig reloads it.
        /// </summary>
        public static void UpdateThreadConfig(Type cfgtype)
        {
            int threadid = Thread.CurrentThread.ManagedThreadId;

            if (uiThreadId == threadid)
            {
                return;
            }

            if (null == cfgtype)
            {
                throw new ArgumentNullException("cfgtype");
            }

            lock (otherthreadobjects)
            {
                ThreadConfigDictionary dic = null;

                if (otherthreadobjects.TryGetValue(threadid, out dic))
                {
                    dic.Remove(cfgtype.Name);
                    dic.HaveUpdate.Remove(cfgtype.Name);
                }
            }
        }

        /// <summary>
        /// Evicts every type marked as updated for the calling thread; objects not marked stay
        /// cached.
        /// </summary>
        public static void UpdateThreadConfig()
        {
            int threadid = Thread.CurrentThread.ManagedThreadId;

            if (uiThreadId == threadid)
            {
                return;
            }

            lock (otherthreadobjects)
            {
                ThreadConfigDictionary dic = null;
                if (otherthreadobjects.TryGetValue(threadid, out dic))
                {
                    // Removing entries from the dictionary while iterating the separate HaveUpdate
                    // list is allowed; the list is cleared only after the loop because changing it
                    // during foreach would throw.
                    foreach (string key in dic.HaveUpdate)
                    {
                        dic.Remove(key);
                    }

                    dic.HaveUpdate.Clear();
                }
            }
        }

        private static void OnConfigUpdateAction(object sender, ConfigEventArgs e)
        {
            Type cfgtype = e.ConfigData.GetType();

            lock (objectcollection)
            {
                // The UI cache loses the entry at once, so the next UI read loads the new data.
                objectcollection.Remove(cfgtype.Name);
            }

            lock (otherthreadobjects)
            {
                foreach (ThreadConfigDictionary dic in otherthreadobjects.Values)
                {
                    // The IndexOf check keeps each type name at most once in a pending list,
                    // however many updates arrive.
                    if (-1 == dic.HaveUpdate.IndexOf(cfgtype.Name))
                    {
                        dic.HaveUpdate.Add(cfgtype.Name);
                    }
                }
            }

            // The event receives a null sender, as do the per-name handlers below.
            if (null != ConfigUpdated)
            {
                ConfigUpdated(null, e);
            }

            {
                // Per-name handlers are looked up by TemplateName, not by type name; a null name
                // matches handlers added with null or the empty string.
                string cfgName = e.ConfigData.TemplateName;
                if (null == cfgName)
                {
                    cfgName = string.Empty;
                }
                {
                    Delegate d = null;
                    if (CustomEvents.TryGetValue(cfgName, out d))
                    {
                        // Combining EventHandler<ConfigEventArgs> delegates yields that same type,
                        // so the cast succeeds for any chain built by AddUpdateNotify.
                        EventHandler<ConfigEventArgs> handler = d as EventHandler<ConfigEventArgs>;
                        if (null != handler)
                        {
                            handler(null, e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lazily creates and loads the object under the lock, so concurrent first reads on the UI
        /// path yield one cached instance.
        /// </summary>
        private static IConfigData GetUiThreadConfig(Type cfgtype)
        {
            lock (objectcollection)
            {
                IConfigData field = null;
                if (false == objectcollection.TryGetValue(cfgtype.Name, out field))
                {
                    // Types that are not BaseConfigData are cached without being loaded through
                    // ConfigKeeper.
                    field = (IConfigData)cfgtype.Assembly.CreateInstance(cfgtype.FullName);
                    BaseConfigData bdata = field as BaseConfigData;
                    if (null != bdata)
                    {
                        if (false == ConfigKeeper.GetConfigData(bdata.ConfigFileType, bdata))
                        {
                            throw new InvalidOperationException();
                        }
                    }
                    objectcollection.Add(cfgtype.Name, field);
                }

                return field;
            }
        }

        /// <summary>
        /// For a registered thread the object is cached on first read; for an unregistered thread
        /// every call below creates and loads a new instance.
        /// </summary>
        private static IConfigData GetOtherThreadConfig(int threadId, Type cfgtype)
        {
            IConfigData field = null;
            BaseConfigData bfield = null;

            lock (otherthreadobjects)
            {
                ThreadConfigDictionary dic = null;

                if (otherthreadobjects.TryGetValue(threadId, out dic))
                {
                    if (false == dic.TryGetValue(cfgtype.Name, out field))
                    {
                        field = (IConfigData)cfgtype.Assembly.CreateInstance(cfgtype.FullName);
                        bfield = field as BaseConfigData;
                        if (null != bfield)
                        {
                            if (false == ConfigKeeper.GetConfigData(bfield.ConfigFileType, bfield))
                            {
                                // The exception leaves the cache without an entry, so a later read
                                // retries the load.
                                throw new InvalidOperationException();
                            }
                        }

                        dic.Add(cfgtype.Name, field);
                    }

                    return field;
                }
            }

            // This path runs outside the lock because nothing shared is touched.
            field = (IConfigData)cfgtype.Assembly.CreateInstance(cfgtype.FullName);
            bfield = field as BaseConfigData;
            if (null != bfield)
            {
                if (false == ConfigKeeper.GetConfigData(bfield.ConfigFileType, bfield))
                {
                    throw new InvalidOperationException();
                }
            }

            return field;
        }
    }

    /// <summary>
    /// A thread's cache, sorted by type name, with HaveUpdate listing the type names changed since
    /// that thread last refreshed.
    /// </summary>
    internal class ThreadConfigDictionary : SortedList<string, IConfigData>
    {
        private List<string> haveUpdate;

        public ThreadConfigDictionary()
        {
            haveUpdate = new List<string>();
        }

        public List<string> HaveUpdate
        {
            get
            {
                return haveUpdate;
            }
        }
    }

    internal class RuntimeHelper
    {
        /// <summary>
        /// Created eagerly by the static initializer; the private constructor keeps Instance as the
        /// only instance.
        /// </summary>
        private static RuntimeHelper instance = new RuntimeHelper();

        private RuntimeHelper()
        {
        }

        public static RuntimeHelper Instance
        {
            get
            {
                return instance;
            }
        }

        public bool IsRunningAsX64()
        {
            return IsRunningAsX64ImplByIntPtrSize();
        }

        private bool IsRunningAsX64ImplByIntPtrSize()
        {
            // IntPtr is 8 bytes in a 64-bit process and 4 bytes in a 32-bit one, so the size tells
            // the process bitness.
            int intPtrSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(IntPtr));

            return (intPtrSize == 8);
        }
    }
}
