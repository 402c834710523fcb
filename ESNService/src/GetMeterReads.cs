/*
 * Declares a serializable record of seven strings for one meter reading, plus a list type that
 * holds several readings in order. The reading and its timestamp are kept as text, so no numeric
 * or date check happens when they are set. Every field starts empty, and each property just reads
 * or writes its field.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// The collection adds nothing to List, so an empty MeterReads is just a list with Count 0.
    /// </summary>
    [Serializable]
    // ReSharper disable InconsistentNaming
    public class MeterReads : List<meterReads>
    // ReSharper restore InconsistentNaming
    {
    }
    [Serializable]
    // ReSharper disable InconsistentNaming
    public class meterReads
    {
        // ReSharper restore InconsistentNaming
        string _confirmation = string.Empty;
        public string _Confirmation
        {
            get
            {
                return _confirmation;
            }
            set
            {
                _confirmation = value;
            }
        }
        string _meterCode = string.Empty;
        public string _MeterCode
        {
            get
            {
                return _meterCode;
            }
            set
            {
                _meterCode = value;
            }
        }
        string _meterDesc = string.Empty;
        public string _MeterDesc
        {
            get
            {
                return _meterDesc;
            }
            set
            {
                _meterDesc = value;
            }
        }
        /// <summary>
        /// The record time is text. Two times written in different layouts cannot be ordered
        /// correctly by string comparison, so callers must parse them before sorting or comparing.
        /// </summary>
        string _rec_date_time = string.Empty;
        public string _Rec_Date_Time
        {
            get
            {
                return _rec_date_time;
            }
            set
            {
                _rec_date_time = value;
            }
        }
        /// <summary>
        /// The reading is a string here, while AssetData holds its reading as an int. Moving a
        /// value from this record to that one needs a parse, which throws on the empty default if
        /// it is done without a check.
        /// </summary>
        string _meterRead = string.Empty;
        public string _MeterRead
        {
            get
            {
                return _meterRead;
            }
            set
            {
                _meterRead = value;
            }
        }
        string _meterComment = string.Empty;
        public string _MeterComment
        {
            get
            {
                return _meterComment;
            }
            set
            {
                _meterComment = value;
            }
        }
        /// <summary>
        /// Nothing in this class sets _error, so an empty value only means that no caller assigned
        /// one.
        /// </summary>
        string _error = string.Empty;
        public string _Error
        {
            get
            {
                return _error;
            }
            set
            {
                _error = value;
            }
        }
    }
    // ReSharper restore InconsistentNaming
}
