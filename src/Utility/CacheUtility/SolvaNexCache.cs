/*
 * Keeps objects in the process-wide default MemoryCache through a lazily created singleton,
 * storing each entry with a 30-minute sliding expiry, no eviction, or a SQL change monitor.
 */
using System.Runtime.Caching;
using System.Data;
using System;
namespace SolvaNex.Utility.CacheUtility
{
    public class SolvaNexCache
    {
        static Object lockHelper = new Object();
        private static SolvaNexCache instance = null;

        private SolvaNexCache()
        {            
        }

        public static SolvaNexCache GetInstance()
        {
            // The outer check skips locking once the instance exists, and the inner check stops
            // two racing threads from both creating one.
            if (instance == null)
            {
                lock (lockHelper)
                {
                    if (instance == null)
                    {
                        instance = new SolvaNexCache();
                    }
                }
            }

            return instance;
        }

        public void AddObject(string name, object obj)
        {
            ObjectCache cache = MemoryCache.Default;
            CacheItemPolicy cip = new CacheItemPolicy();
            // Each access within 30 minutes keeps the entry alive.
            cip.SlidingExpiration = TimeSpan.FromMinutes(30);
            cache.Set(name, obj, cip);
        }

        public void AddObjectForever(string name, object obj)
        {
            ObjectCache cache = MemoryCache.Default;
            CacheItemPolicy cip = new CacheItemPolicy();
            // The entry is not evicted under memory pressure and stays until its key is
            // overwritten or removed.
            cip.Priority = CacheItemPriority.NotRemovable;
            cache.Set(name, obj, cip);
        }

        public void AddObject(string name, DataTable dt, SqlChangeMonitor sm)
        {
            ObjectCache cache = MemoryCache.Default;
            CacheItemPolicy cip = new CacheItemPolicy();
            // The entry is dropped when the monitor reports a change.
            cip.ChangeMonitors.Add(sm);
            cache.Set(name, dt,cip);
        }

        public object GetCache(string cacheKey)
        {
            ObjectCache cache = MemoryCache.Default;
            // Yields null for a missing or expired key.
            return cache[cacheKey];
        }
    }
}
