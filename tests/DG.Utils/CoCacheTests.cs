/*
 * Checks CoCache write and expiry rules. A key is written only once unless overwrite is asked for,
 * an empty key is refused, and a write time older than TimeOutMinutes empties the cache.
 */
using System;
using DG.Utils;
using Xunit;

namespace Backend.Tests.DG.Utils
{
    public class CoCacheTests
    {
        [Fact]
        public void WrittenValuesAreReadUntilTheTimeoutEmptiesTheCache()
        {
            CoCache c = new CoCache();
            Assert.True(c.WriteValue("k", 1));
            Assert.False(c.WriteValue("k", 2));
            Assert.True(c.WriteValue("k", 3, true));
            Assert.False(c.WriteValue("", 4));
            Assert.Equal(3, c.ReadValue("k"));
            c.setWriteTime(DateTime.Now.AddMinutes(-c.TimeOutMinutes - 1));
            // The write time is past the timeout, so the read gives null and the cache is emptied.
            // Resetting the time to now afterwards still finds nothing.
            Assert.Null(c.ReadValue("k"));
            c.setWriteTime(DateTime.Now);
            Assert.Null(c.ReadValue("k"));
            // All three reads are counted, the misses included.
            Assert.Equal(3, c.TotalReadCount);
        }
    }
}
