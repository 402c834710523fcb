/*
 * Holds a meter source query result: extra key/value pairs, a record count, a status pair and the
 * list of sources.
 */
using System;
using System.Collections.Generic;
using SolmeNo;

namespace PriviLix.GARBERO.ESNService
{
	[Serializable]
	public class MeterSourcesResponse
	{
		private List<KeyValuePair<string, string>> _additionalparameters;
		private string _status = string.Empty;
		private string _statusDescription = string.Empty;
		/// <summary>
		/// Set separately and not derived from the list, so it need not match MeterSources.Count.
		/// </summary>
		private int _recordCount;
		/// <summary>
		/// Starts as null; readers must check it before iterating.
		/// </summary>
		private List<MeterSource> _meterSources;

		public List<KeyValuePair<string, string>> AdditionalParameters
		{
			get { return _additionalparameters; }
			set { _additionalparameters = value; }
		}
		
		public int RecordCount
		{
			get { return _recordCount; }
			set { _recordCount = value; }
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

		public List<MeterSource> MeterSources
		{
			get { return _meterSources; }
			set { _meterSources = value; }
		}
	}
}
