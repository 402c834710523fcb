/*
 * Serializable list and record types for the labor entries that talviVexTicketDetails2.LaborArray
 * holds. Each record holds an ID, technician number and name, activity code and description, start
 * and end times, remarks and notes.
 */
using System;
using System.Collections.Generic;


namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class TALVIVEXTicketDetails2Labor : List<talviVexTicketDetails2Labor>
    {

    }

    /// <summary>
    /// Unlike the hold, ticket and equipment records, it has no AdditionalParameters list, so extra
    /// key/value pairs cannot be attached to a labor entry.
    /// </summary>
    [Serializable]
    public class talviVexTicketDetails2Labor
    {
        #region Private Members
        /// <summary>
        /// An int defaulting to 0 until assigned.
        /// </summary>
        private int _laborDetailID;

        private string _technicianNumber = string.Empty;
        private string _technician = string.Empty;
        private string _activityCode = string.Empty;
        private string _ActivityCodeDescription = string.Empty;
        /// <summary>
        /// Both times start at DateTime.MinValue and nothing compares them, so an entry may have an
        /// end before its start, or a start with no end set.
        /// </summary>
        private DateTime _startDateTime = DateTime.MinValue;
        private DateTime _endDateTime = DateTime.MinValue;
        private string _remarks = string.Empty;
        private string _notes = string.Empty;

        #endregion

        public int LaborDetailID
        {
            get { return _laborDetailID; }
            set { _laborDetailID = value; }
        }

        public string TechnicianNumber
        {
            get { return _technicianNumber; }
            set { _technicianNumber = value; }
        }

        public string Technician
        {
            get { return _technician; }
            set { _technician = value; }
        }

        public string ActivityCode
        {
            get { return _activityCode; }
            set { _activityCode = value; }
        }

        public string ActivityCodeDescription
        {
            get { return _ActivityCodeDescription; }
            set { _ActivityCodeDescription = value; }
        }

        public DateTime StartDatetime
        {
            get { return _startDateTime; }
            set { _startDateTime = value; }
        }

        public DateTime EndDatetime
        {
            get { return _endDateTime; }
            set { _endDateTime = value; }
        }

        public string Remarks
        {
            get { return _remarks; }
            set { _remarks = value; }
        }

        public string Notes
        {
            get { return _notes; }
            set { _notes = value; }
        }
    }
}
