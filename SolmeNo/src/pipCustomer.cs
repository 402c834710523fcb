/*
 * Serializable data objects that carry customer records, customer lists and account audit dates,
 * built from the wrapper types String_ex, Bool_ex, eaCodeType, DateTime_ex and Decimal_ex. The two
 * list classes keep their rows in an untyped ArrayList that starts out null, add to it through
 * addDetail, and expose it as a typed Details array that is rebuilt on every read.
 * pipFMACustomerList pairs one such list with Status and StatusDescription strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolmeNo.PIPTypes;
using System.Collections;


namespace SolmeNo
{
	#region pipCustomer Extensions

	#region FMA Fire Track Extensions
	[Serializable]
	public class pipFMACustomerList
	{
		public pipCustomerListData Customers;
		
		public string Status;
		public string StatusDescription;

		/// <summary>
		/// Customers is created here, so a caller can call Customers.addDetail at once; Status and
		/// StatusDescription stay null until they are set.
		/// </summary>
		public pipFMACustomerList()
		{
			Customers = new pipCustomerListData();
		}
	}

    [Serializable]
    public class pipFMAAccountAuditDates
    {
        public List<pipFMAAccountAuditDate> AuditDates;

        /// <summary>
        /// AuditDates is left null, so a caller must create the list before adding entries.
        /// </summary>
        public pipFMAAccountAuditDates()
        {
        }
    }

    [Serializable]
    public class pipFMAAccountAuditDate
    {
        public String_ex AccountID;
        public DateTime_ex LastAuditDate;

        public pipFMAAccountAuditDate()
        {
        }
    }
	#endregion

	#endregion

	#region FMA Object List
	/// <summary>
	/// pip Customer List Response Data Object
	/// </summary>
	/// <remarks></remarks>
	[Serializable()]
	public class pipCustomerListData
	{
		public string TimeStamp;
		/// <summary>
		/// A null list means no details at all, and the Details getter then returns null rather
		/// than an empty array.
		/// </summary>
		private System.Collections.ArrayList _details;
		public pipCustomerListDetail[] Details {
			get {
				if ((_details != null)) {
					// ToArray(Type) builds a new typed array on every read, so replacing a slot in
					// the returned array does not change the stored list, though both refer to the
					// same detail objects.
					return ((pipCustomerListDetail[])(_details.ToArray(typeof(pipCustomerListDetail))));
				} else {
					return null;
				}
			}
			set {
				// The old list is always dropped first, so assigning null leaves Details null,
				// while assigning an empty array leaves an empty list, and the getter then returns
				// an empty array.
				clearDetails();
				if ((value != null)) {
					_details = new System.Collections.ArrayList();
					foreach (pipCustomerListDetail x in value) {
						_details.Add(x);
					}
				}
				
			}
		}
		
		public void clearDetails()
		{
			if ((_details != null)) {
				_details.Clear();
			}
			// After a clear, Details reads as null until the next addDetail or assignment.
			_details = null;
		}
		public int addDetail(pipCustomerListDetail dt)
		{
			if ((_details == null)) {
				_details = new System.Collections.ArrayList();
			}
			// Returns the zero-based position of the new row, for example 0 for the first add
			// after a clear and 2 for the third.
			return _details.Add(dt);
		}
	}

	[Serializable()]
	public class pipCustomerListDetail
	{
		public eaCodeType CustomerNumber;
		public String_ex CustomerName;
		public Bool_ex Active;
	}

	[Serializable]
	public class pipCustomerPOPInfo
	{
		public Bool_ex RoutingLabel;
	}
	#endregion

	#region pipCustomer Object Lists
	/// <summary>
	/// pip Customer Data Object
	/// </summary>
	/// <remarks></remarks>
	[Serializable()]
	public class pipCustomerData
	{
		public eaCodeType CustomerNumber;
		public String_ex CustomerName;
		public String_ex Attn;
		public String_ex Address;
		public String_ex City;
		public String_ex State;
		public String_ex Zip;
		public String_ex Country;
		public String_ex Phone1;
		public String_ex Phone2;
		public String_ex Fax;
		public String_ex Email;
		public String_ex WebSite;
		public Bool_ex Active;
		public Bool_ex Prospect;
		public Bool_ex AllowAutoMeterRequests;
		public Bool_ex AllowAutoOnHoldUpdates;
		public Bool_ex ShipTo;
		public String_ex Remarks;
		public Bool_ex RequirePONum;
		public Bool_ex OnHold;
		public eaCodeType ParentLocationNumber;
		public eaCodeType MailToNumber;
		public eaCodeType BillToNumber;
		public eaCodeType CustomerTypeCode;
		public eaCodeType SalesRep;
		public eaCodeType ShipMethodCode;
		public eaCodeType InvoiceMethod;
		public eaCodeType TermCode;
		public eaCodeType TerritoryCode;
		public eaCodeType TaxCode;
		public Bool_ex Taxable;
		public String_ex TaxCodeDescription;
		public Decimal_ex TaxRate;
		public eaCodeType ARContact;
		public eaCodeType DecisionContact;
		public eaCodeType EquipmentContact;
		public eaCodeType MeterContact;
		public Bool_ex UseBillToAddress;
		public String_ex BillToAttn;
		public String_ex BillToAddress;
		public String_ex BillToCity;
		public String_ex BillToCounty;
		public String_ex BillToState;
		public String_ex BillToZip;
		public String_ex BillToCountry;
		public eaCodeType OnHoldCode;
		public eaCodeType BranchNumber;
		public String_ex County;
		public pipCustomProperty[] CustomProperties;
	}

	/// <summary>
	/// pip Customer Data Response Object
	/// </summary>
	/// <remarks></remarks>
	[Serializable()]
	public class pipCustomerDataList
	{
		public string TimeStamp;
		private System.Collections.ArrayList _details;
		/// <summary>
		/// Works the same way as pipCustomerListData.Details: null when nothing is stored, and a
		/// freshly built pipCustomerData array on every read.
		/// </summary>
		public pipCustomerData[] Details {
			get {
				if ((_details != null)) {
					return ((pipCustomerData[])(_details.ToArray(typeof(pipCustomerData))));
				} else {
					return null;
				}
			}
			set {
				clearDetails();
				if ((value != null)) {
					_details = new System.Collections.ArrayList();
					foreach (pipCustomerData x in value) {
						_details.Add(x);
					}
				}
			}
		}
		
		public void clearDetails()
		{
			if ((_details != null)) {
				_details.Clear();
			}
			_details = null;
		}
		public int addDetail(pipCustomerData data)
		{
			if ((_details == null)) {
				_details = new System.Collections.ArrayList();
			}
			// Creates the list on the first add, and returns the new row's index the same way as
			// pipCustomerListData.addDetail.
			return _details.Add(data);
		}
	}
	#endregion
}
