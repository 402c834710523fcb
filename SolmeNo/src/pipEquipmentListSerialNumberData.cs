/*
 * Collects serial numbers, each with optional make and model strings, in a lazily created list
 * alongside a time stamp. Entries are added one at a time or assigned as an array. They are read
 * back as a new typed array, or as null when no list exists.
 */
using System;
using System.Collections;

namespace SolmeNo
{
    public class pipSerialNumberListData
    {
        public string TimeStamp;
        private ArrayList _details;
        #region methods
        /// <summary>
        /// Setting the field to null after clearing means Details reads null until the next
        /// addDetail, which then starts a fresh list.
        /// </summary>
        public void clearDetails()
        {
            if (null != _details)
                _details.Clear();
            _details = null;
        }

        public Int32 addDetail(pipSerialNumberListDetail dt)
        {
            if (null == _details)
                _details = new ArrayList();
            return _details.Add(dt);
        }
        #endregion methods

        #region accessors
        public pipSerialNumberListDetail[] Details
        {
            get
            {
                if (_details != null)
                    return (pipSerialNumberListDetail[])_details.ToArray(typeof(pipSerialNumberListDetail));
                else
                    return null;
            }
            set
            {
                clearDetails();
                if (null != value)
                {
                    _details = new ArrayList();
                    foreach (pipSerialNumberListDetail dt in value)
                        _details.Add(dt);
                }
            }

        }
        #endregion
    }

    public class pipSerialNumberListDetail
    {
        public PIPTypes.String_ex SerialNumber;
        public PIPTypes.String_ex optMake;
        public PIPTypes.String_ex optModel;

    }
}
