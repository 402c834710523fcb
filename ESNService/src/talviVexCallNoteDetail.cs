/*
 * Holds one call note: its detail ID, text, user, creation and last-update times, type code and
 * type description, an editable flag, and extra key-value parameters.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class talviVexCallNoteDetail
    {
        /// <summary>
        /// Defaults to 0 on construction, so an unset ID reads the same as a real 0.
        /// </summary>
        private int _noteDetailID;
        private string _note = string.Empty;
        private string _user = string.Empty;
        /// <summary>
        /// Both dates start at DateTime.MinValue, so an unset time reads as that value. Nothing
        /// here enforces LastUpdate being on or after CreateDate.
        /// </summary>
        private DateTime _createDate = DateTime.MinValue;
        private DateTime _lastUpdate = DateTime.MinValue;
        /// <summary>
        /// The type code and its description are set independently; nothing here keeps them in
        /// step.
        /// </summary>
        private string _noteType = string.Empty;
        private string _noteTypeDescription = string.Empty;
        /// <summary>
        /// Starts false, so a note built without setting it reads as not editable.
        /// </summary>
        private bool _isEditable = false;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public int NoteDetailID
        {
            get { return _noteDetailID; }
            set { _noteDetailID = value; }
        }

        public string Note
        {
            get { return _note; }
            set { _note = value; }
        }

        public string User
        {
            get { return _user; }
            set { _user = value; }
        }

        public DateTime CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }

        public DateTime LastUpdate
        {
            get { return _lastUpdate; }
            set { _lastUpdate = value; }
        }

        public string NoteType
        {
            get { return _noteType; }
            set { _noteType = value; }
        }

        public string NoteTypeDescription
        {
            get { return _noteTypeDescription; }
            set { _noteTypeDescription = value; }
        }

        public bool IsEditable
        {
            get { return _isEditable; }
            set { _isEditable = value; }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

}
