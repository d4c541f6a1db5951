/*
 * Checks that each way of storing an object in the shared SolvaNexCache instance lets the same
 * reference be read back by its key. The monitored case passes a SqlChangeMonitor built on a new
 * SqlDependency.
 */
using SolvaNex.Utility.CacheUtility;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.Caching;
using Xunit;

namespace SolvaNex.Tests
{
    public class SolvaNexCacheTests
    {
        private readonly SolvaNexCache cache = SolvaNexCache.GetInstance();
        private readonly DataTable table = new DataTable();

        [Fact]
        public void AddObject()
        {
            cache.AddObject("object", table);
            // Assert.Same requires the cached object itself, not an equal copy.
            Assert.Same(table, cache.GetCache("object"));
        }

        [Fact]
        public void AddObjectForever()
        {
            cache.AddObjectForever("forever", table);
            Assert.Same(table, cache.GetCache("forever"));
        }

        [Fact]
        public void AddObjectWithChangeMonitor()
        {
            cache.AddObject("monitored", table, new SqlChangeMonitor(new SqlDependency()));
            Assert.Same(table, cache.GetCache("monitored"));
        }
    }
}
