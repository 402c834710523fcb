/*
 * Holds the meter result for an asset: a list of meter reads, a status pair and optional key/value
 * pairs.
 */
using System;
using System.Collections.Generic;


namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class getAssetMeters 
    {
        /// <summary>
        /// Starts as an empty GAM_MeterReads, so meters can be added at once; it is exposed under
        /// the name MeterList.
        /// </summary>
        private GAM_MeterReads _meterReads = new GAM_MeterReads();
        private string _Status = string.Empty;
        private string _StatusDescription = string.Empty;

		/// <summary>
		/// Unlike the meter list, this starts as null and must be assigned before use.
		/// </summary>
		private List<KeyValuePair<string, string>> _additionalParameters;


		

		public GAM_MeterReads MeterList
		{
			get { return _meterReads; }
			set { _meterReads = value; }
		}
		
		public string Status
		{
			get { return _Status; }
			set { _Status = value; }
		}
		
		public string StatusDescription
		{
			get { return _StatusDescription; }
			set { _StatusDescription = value; }
		}

		public List<KeyValuePair<string, string>> AdditionalParameters
		{
			get { return _additionalParameters; }
			set { _additionalParameters = value; }
		}
    }
}
