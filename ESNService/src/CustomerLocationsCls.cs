/*
 * Result types for a customer locations lookup: CustomerLocations is a list of
 * CustomerLocationsResponse, each carrying Status, StatusDescription, a RecordCount and a
 * CustomerLocationsArray that starts as a fresh instance. AdditionalParameters starts null, so
 * callers create it before use.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
	/// <summary>
	/// Summary description for CustomerLocationsCls.
	/// </summary>
	[Serializable]
	public class CustomerLocations:List<CustomerLocationsResponse>
	{
		public CustomerLocations()
		{}
	}

	[Serializable]
	public class CustomerLocationsResponse
	{
		#region " Operation "
		private List<KeyValuePair<string, string>> _additionalparameters;

		public List<KeyValuePair<String, String>> AdditionalParameters
		{
			get { return _additionalparameters; }
			set { _additionalparameters = value; }
		}

		private string _status = string.Empty;
		public string Status
		{
			get { return _status; }
			set { _status = value; }
		}

		private string _statusDescription = string.Empty;
		public string StatusDescription
		{
			get { return _statusDescription; }
			set { _statusDescription = value; }
		}

        /// <summary>
        /// Set independently of CustomerLocationsArray and starting at 0; nothing here keeps it
        /// equal to that collection's size.
        /// </summary>
        private int _recordCount;

        public int RecordCount
        {
            get { return _recordCount; }
            set { _recordCount = value; }
        }

		private CustomerLocationsArray _customerLocationsArray = new CustomerLocationsArray();

		public CustomerLocationsArray CustomerLocationsArray
		{
			get { return _customerLocationsArray; }
			set { _customerLocationsArray=value;}
		}

		#endregion

	}


}
