using System;
using System.Collections;

namespace SolmeNo
{
	#region item master data container classes

	/// <summary>
	/// pipItemListData
	/// </summary>
	public class pipItemListData
	{   
		#region class properties declarations
		/// <summary>
		/// Free-form timestamp string carried with the list. This class does not read it.
		/// </summary>
		public String	TimeStamp;
		#endregion

		#region member variable declarations
		/// <summary>
		/// Stays null until the first addDetail call or a non-null Details assignment. Details
		/// returns null in that state, not an empty array.
		/// </summary>
		private ArrayList _details;
		#endregion

		#region public functions

		/// <summary>
		/// removes all items from _details list if not NULL
		/// </summary>
		public void clearDetails()
		{
			if (_details != null)
			{
				_details.Clear();
			}
			// Set to null after clearing, so Details returns null rather than an empty array once
			// cleared.
			_details = null;
		}

		/// <summary>
		/// adds an item to the _details list
		/// </summary>
		public int addDetail(pipItemListDetail dt)
		{
			if (_details == null)
			{
				_details = new ArrayList();
			}
			// Returns the index of the new item in the list. The first item added gets index 0.
			return _details.Add(dt);
		}

		#endregion

		#region public properties (documents)

		/// <summary>
		/// gets/sets pipItemListData.Details property
		/// if _details is not null.
		/// </summary>
		public pipItemListDetail[] Details
		{
			set
			{
				// Assigning replaces the whole list. Assigning null leaves the list null.
				clearDetails();
				if (value != null)
				{
					_details = new ArrayList();
					foreach (pipItemListDetail dt in value)
					{
						_details.Add(dt);
					}
				}
			}
			get
			{
				if (_details != null)
					return (pipItemListDetail[])_details.ToArray(typeof(pipItemListDetail));

				return null;
			}
		}
		#endregion
	}


	/// <summary>
	/// pipItemListDetail
	/// </summary>
	public class pipItemListDetail
	{   
		#region class properties declarations

		public PIPTypes.eaCodeType Item;
		public PIPTypes.Bool_ex Active;

		#endregion
	}
	#endregion



	#region item master data container classes

	/// <summary>
	/// pipItemListDataEx
	/// </summary>
	public class pipItemListDataEx
	{   
		#region class properties declarations
		/// <summary>
		/// Free-form timestamp string carried with the list. This class does not read it.
		/// </summary>
		public String	TimeStamp;
		#endregion

		#region member variable declarations
		/// <summary>
		/// Null until first filled. Same null rules as pipItemListData.
		/// </summary>
		private ArrayList _details;
		#endregion

		#region public functions

		/// <summary>
		/// removes all items from _details list if not NULL
		/// </summary>
		public void clearDetails()
		{
			if (_details != null)
			{
				_details.Clear();
			}
			// Cleared and set to null. Details then returns null.
			_details = null;
		}

		/// <summary>
		/// adds an item to the _details list
		/// </summary>
		public int addDetail(pipItemListDetailEx dt)
		{
			if (_details == null)
			{
				_details = new ArrayList();
			}
			return _details.Add(dt);
		}

		#endregion

		#region public properties (documents)

		/// <summary>
		/// gets/sets pipItemListDataEx.Details property
		/// if _details is not null.
		/// </summary>
		public pipItemListDetailEx[] Details
		{
			set
			{
				// Replaces all current details. A null value leaves none stored.
				clearDetails();
				if (value != null)
				{
					_details = new ArrayList();
					foreach (pipItemListDetailEx dt in value)
					{
						_details.Add(dt);
					}
				}
			}
			get
			{
				if (_details != null)
					return (pipItemListDetailEx[])_details.ToArray(typeof(pipItemListDetailEx));

				return null;
			}
		}
		#endregion
	}


	/// <summary>
	/// pipItemListDetailEx
	/// </summary>
	public class pipItemListDetailEx
	{   
		#region class properties declarations

		public PIPTypes.eaCodeType Item;
		public PIPTypes.Bool_ex Active;
		public PIPTypes.String_ex OEMNumber;
		public PIPTypes.eaCodeType Make;
		public PIPTypes.eaCodeType Model;
		public PIPTypes.String_ex Description;
		public PIPTypes.String_ex PrefMfgNumber;
		
	
		#endregion
	}
	#endregion

}
