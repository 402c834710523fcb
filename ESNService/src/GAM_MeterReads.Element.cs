/*
 * Holds one meter on an asset: its type, description and source, the current reading date and two
 * reading values, two flags, and extra key/value pairs.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class gam_MeterReads
    {
        private string _meterType = string.Empty;
        private string _meterDescription = string.Empty;
        private string _meterSource = string.Empty;
        /// <summary>
        /// Starts at DateTime.MinValue, not null, so HasValue is true on a new instance; it only
        /// reads as null if a caller sets null.
        /// </summary>
        private DateTime? _currentMeterReadingDate = DateTime.MinValue;
        /// <summary>
        /// Both reading values start as null, so a missing reading differs from 0; a caller that
        /// reads .Value before setting one gets an InvalidOperationException.
        /// </summary>
        private decimal? _currentMeterReadingActual;
        private decimal? _currentMeterReadingDisplay;
        /// <summary>
        /// Both flags start as false until set.
        /// </summary>
        private bool _isActive;
        private bool _isRequired;
		/// <summary>
		/// Starts as null, so callers must assign a list before adding pairs.
		/// </summary>
		private List<KeyValuePair<string, string>> _additionalParameters;
        


		public string MeterType
		{
			get { return _meterType; }
			set { _meterType = value; }
		}
		
		public string MeterDescription
		{
			get { return _meterDescription; }
			set { _meterDescription = value; }
		}
		
		public string MeterSource
		{
			get { return _meterSource; }
			set { _meterSource = value; }
		}
		
		public DateTime? CurrentMeterReadingDate
		{
			get { return _currentMeterReadingDate; }
			set { _currentMeterReadingDate = value; }
		}
		
		public decimal? CurrentMeterReadingActual
		{
			get { return _currentMeterReadingActual; }
			set { _currentMeterReadingActual = value; }
		}
		
		public decimal? CurrentMeterReadingDisplay
		{
			get { return _currentMeterReadingDisplay; }
			set { _currentMeterReadingDisplay = value; }
		}
		
		public bool IsActive
		{
			get { return _isActive; }
			set { _isActive = value; }
		}
		
		public bool IsRequired
		{
			get { return _isRequired; }
			set { _isRequired = value; }
		}

		public List<KeyValuePair<string, string>> AdditionalParameters
		{
			get { return _additionalParameters; }
			set { _additionalParameters = value; }
		}
    }
}
