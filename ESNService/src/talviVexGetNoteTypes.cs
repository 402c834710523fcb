using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
	#region talviVexGetNoteTypes
	/// <summary>
	/// This is the main entity for the talviVexGetNoteTypes
	/// </summary>
	[Serializable]
	public class TALVIVEXGetNoteTypes : List<talviVexGetNoteTypes>
	{
		// Nothing to do here
	}

	/// <summary>
	/// This is the main entity for the talviVexGetNoteTypes
	/// </summary>
	[Serializable]
	public class talviVexGetNoteTypes
	{
		#region NoteTypes
		/// <summary>
		/// This the notetype list
		/// </summary>
		private TALVIVEXGetNoteTypeArray _types = new TALVIVEXGetNoteTypeArray();

		/// <summary>
		/// Unlike the other result lists, this one starts as an empty list, so it is never null
		/// unless a caller assigns null.
		/// </summary>
		public TALVIVEXGetNoteTypeArray NoteTypes
		{
			get { return _types; }
			set { _types = value; }
		}
		#endregion

		#region Status
		/// <summary>
		/// This keeps track of the talviVexGetNoteTypes Method
		/// </summary>
		private String _status = String.Empty;

		public String Status
		{
			// Starts empty until the lookup result is recorded.
			get { return _status; }
			set { _status = value; }
		}
		#endregion

		#region StatusDescription
		/// <summary>
		/// This is for checking abnormal behavior only
		/// </summary>
		private String _statusDescription = String.Empty;

		public String StatusDescription
		{
			// Starts empty and only holds text when set.
			get { return _statusDescription; }
			set { _statusDescription = value; }
		}
		#endregion

		#region AdditionalParameters
		/// <summary>
		/// This is the list of AdditionalParameter
		/// Which can tell if there are other parameters that we added and We are not sure about or is for future use only
		/// </summary>
		private List<KeyValuePair<string, string>> _additionalParameters;

		public List<KeyValuePair<string, string>> AdditionalParameters
		{
			// Stays null unless set.
			get { return _additionalParameters; }
			set { _additionalParameters = value; }
		}
		#endregion
	}

	/// <summary>
	/// This is the main entity for the talviVexGetNoteTypes
	/// </summary>
	[Serializable]
	public class TALVIVEXGetNoteTypeArray : List<talviVexNoteType>
	{
		// Nothing to add here
	}

	/// <summary>
	/// This is the main entity for the talviVexGetNoteTypes
	/// </summary>
	[Serializable]
	public class talviVexNoteType
	{
		#region NoteType
		/// <summary>
		/// This is the id of the note type
		/// </summary>
		private String _noteType = String.Empty;

		public String NoteType
		{
			// Holds the note type's id as a string and starts empty.
			get { return _noteType; }
			set { _noteType = value; }
		}
		#endregion

		#region IsSelectable
		/// <summary>
		/// This flags if the user be allowed to select this value when they are defining their own notes
		/// </summary>
		private Boolean _isSelectable = false;

		public Boolean IsSelectable
		{
			// Defaults to false, so a note type is unselectable unless this is set.
			get { return _isSelectable; }
			set { _isSelectable = value; }
		}
		#endregion

		#region IsEditable
		/// <summary>
		/// This flags if the note type can be edited by the user
		/// </summary>
		private Boolean _isEditable = false;

		public Boolean IsEditable
		{
			// Defaults to false, so a note type is not editable unless this is set.
			get { return _isEditable; }
			set { _isEditable = value; }
		}
		#endregion

		#region Description
		/// <summary>
		/// This is the description of the note type
		/// </summary>
		private String _description = String.Empty;

		public String Description
		{
			get { return _description; }
			set { _description = value; }
		}
		#endregion

		#region AdditionalParameters
		/// <summary>
		/// This is the list of AdditionalParameter
		/// Which can tell if there are other parameters that we added and We are not sure about or is for future use only
		/// </summary>
		private List<KeyValuePair<string, string>> _additionalParameters;

		public List<KeyValuePair<string, string>> AdditionalParameters
		{
			// Stays null unless set.
			get { return _additionalParameters; }
			set { _additionalParameters = value; }
		}
		#endregion
	}
	#endregion
}
