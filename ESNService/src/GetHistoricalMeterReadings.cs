/*
 * Holds serializable results of a historical meter-reading query: a named list of responses, each
 * carrying status text, a stored record count, optional extras and a plain generic list of
 * readings.
 */
using System;
using System.Collections.Generic;
using SolmeNo;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class HistoricalMeterReadings : List<HistoricalMeterReadingResponse>
    { }

    [Serializable]
    public class HistoricalMeterReadingResponse
    {
        private List<KeyValuePair<string, string>> _additionalparameters;
        /// <summary>
        /// Stored independently of MeterReadings, so it need not match that list's count.
        /// </summary>
        private int _recordCount;
        /// <summary>
        /// Not created by the constructor, so the readings list is null until assigned, and callers
        /// must check it before iterating.
        /// </summary>
        private List<HistoricalMeterReading> _meterReadings;
        private string _status;
        private string _statusDescription;

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get
            {
                return _additionalparameters;
            }
            set
            {
                _additionalparameters = value;
            }
        }
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
        public int RecordCount
        {
            get { return _recordCount; }
            set { _recordCount = value; }
        }
        public List<HistoricalMeterReading> MeterReadings
        {
            get { return _meterReadings; }
            set { _meterReadings = value; }
        }

        /// <summary>
        /// Only the status strings are initialized; the readings and extras stay null.
        /// </summary>
        public HistoricalMeterReadingResponse()
        {
            Status = string.Empty;
            StatusDescription = string.Empty;
        }
    }
}
