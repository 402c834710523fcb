namespace DG.Utils
{
    #region Using Directives

    using System;
    using System.Collections;

    #endregion

    /// <summary>
    /// Name/Value pair basic cache object with a timeout.
    /// </summary>
    public class CoCache
    {
        /// <summary>
        /// Support string for Err.Raise events
        /// </summary>
        private const string ME_NAME = "CoCache";

        #region Ordinary Data Descriptors

        /// <summary>
        /// Dictionary object that contains the cache.
        /// </summary>
        private Hashtable dicCache;

        /// <summary>
        /// Integer that represents the amount of time in minutes that the information will be retained before it is automatically deleted.
        /// </summary>
        public int TimeOutMinutes;

        /// <summary>
        /// Public counter to allow VB / other code to track how many reads were triggered on this cache.
        /// </summary>
        private int _iTotalReadCount;
        public int TotalReadCount { get { return _iTotalReadCount; } }

        /// <summary>
        /// Local variable that tracks when the last time the cache was written, so that it can implement a timeout.
        /// </summary>
        private System.DateTime WriteTime = DG.DB.Utils.Basic.DateNull;
        #endregion

        #region public methods

        /// <summary>
        /// basic constructor implementation.
        /// </summary>
        public CoCache()
        {
            this.dicCache = new Hashtable();
            // The default timeout of 1440 minutes is one day.
            this.TimeOutMinutes = 1440;
            // The clock starts at construction, so an empty cache can already be expired at its
            // first read.
            this.WriteTime = System.DateTime.Now;
        }

        /// <summary>
        /// destructor.  Clears the dictionary.
        /// </summary>
        ~CoCache()
        {
            if (dicCache != null)
            {
                dicCache.Clear();
                dicCache = null;
            }
        }

        /// <summary>
        /// Sets the write time for cache.
        /// </summary>
        /// <param name="theDate">Date time object that determines when the cache was last written.</param>
        public void setWriteTime(DateTime theDate)
        {
            WriteTime = theDate;
        }

        /// <summary>
        /// Increments the read count.
        /// </summary>
        public void IncrementReadCount()
        {
            this._iTotalReadCount = this._iTotalReadCount + 1;
        }

        /// <summary>
        /// Read the value of the cache that is stored under the key.
        /// </summary>
        /// <param name="Key">String that is the key to lookup the cache.</param>
        /// <returns>An object containing the value of the cache.</returns>
        public object ReadValue(string Key)
        {
            IncrementReadCount();

            // Check to see if the write time, plus the TimeOut is < now.
            if (WriteTime.AddMinutes(TimeOutMinutes) < System.DateTime.Now)
            {
                // Clear the cache.
                dicCache.Clear();
                // Stop processing, return NULL.
                return null;
            }
            // Otherwise the cache hasn't been timed out, so lets try to read it.
            if (dicCache.ContainsKey(Key))
                return dicCache[Key];
            else
                return null;
        }

        /// <summary>
        /// Implements the writing of the value to the cache.
        /// </summary>
        /// <param name="Key">String that is the key to lookup the cache.</param>
        /// <param name="obj">An object containing the value to be stored into the cache.</param>
        /// <param name="OverWrite">True to overwrite an existing cache value in the set, false to abort if the value exists already.</param>
        /// <returns>True if the write succeeded, false if it did not.</returns>
        public bool WriteValue(string Key, object obj, bool OverWrite)
        {
            bool bRetVal = false;
            // Check for an attempt to write a null.  Reject it.
            if (Key == "" || obj == null)
                bRetVal = false;

            else if (dicCache.ContainsKey(Key))
            {
                if (OverWrite == true)
                {
                    // An overwrite removes the old entry first so that the Add below cannot throw
                    // on a duplicate key.
                    dicCache.Remove(Key);
                    bRetVal = true;
                }
                else
                    // Dont overwrite and it exists already, so fail.
                    bRetVal = false;
            }

            else
            {
                // No problems detected, so add the new value to the collection.
                bRetVal = true;
            }

            if (bRetVal)
            {
                // The timer restarts only when the cache goes from empty to non-empty; later
                // writes do not extend its life. Overwriting the only entry also restarts it,
                // because Count is zero after the Remove above.
                if (dicCache.Count == 0)
                    WriteTime = System.DateTime.Now;

                dicCache.Add(Key, obj);
            }

            return bRetVal;
        }

        /// <summary>
        /// Passthrough, call WriteValue(key,obj,false).
        /// </summary>
        /// <param name="Key">String that is the key to lookup the cache.</param>
        /// <param name="obj">An object containing the value to be stored into the cache.</param>
        /// <returns>True if the write succeeded, false if it did not.</returns>
        public bool WriteValue(string Key, object obj)
        {
            return WriteValue(Key, obj, false);
        }

        /// <summary>
        /// Clear all the data out of the cache.
        /// </summary>
        public void Clear()
        {
            dicCache.Clear();
            // Clearing restarts the timeout window.
            WriteTime = System.DateTime.Now;
        }

        #endregion
    }
}
