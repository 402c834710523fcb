/*
 * Declares serializable data holders: named List<T> subclasses that give each collection its own
 * type, and records that keep customer, note and status values in private fields behind plain
 * get/set properties. No property validates or copies, so any value assigned, null included, is
 * stored by reference and returned as is. Sub-lists such as CustomerArray and the two note arrays
 * start as empty lists, so items can be added at once. Every AdditionalParameters starts null and
 * has to be assigned before use.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    #region Nested type: TALVIVEXAddContact
    /// <summary>
    /// SerializableAttribute is not inherited, so each List&lt;T&gt; subclass carries its own. A
    /// formatter also needs the element type to be serializable before it can write a non-empty
    /// list.
    /// </summary>
    [Serializable()]
    public class TALVIVEXAddContact : List<talviVexAddContact> { }
    #endregion
    #region Nested type: TALVIVEXEditContact
    [Serializable()]
    public class TALVIVEXEditContact : List<talviVexEditContact> { }
    #endregion
    #region Nested type: TALVIVEXFindCustomers

    /// <summary>
    /// Each element is a whole talviVexFindCustomers result with its own customer array and status,
    /// so one item already holds many customers.
    /// </summary>
    [Serializable()]
    public class TALVIVEXFindCustomers : List<talviVexFindCustomers> { }
    #endregion
    #region Nested type: talviVexFindCustomers

    [Serializable()]
    public class talviVexFindCustomers
    {
        #region Private members
        /// <summary>
        /// Starts as an empty list, so callers can Add without a null check. The setter can still
        /// replace it with null, after which CustomerArray.Add throws NullReferenceException.
        /// </summary>
        private ECIDHDCFindCustomerArray _customerArray = new ECIDHDCFindCustomerArray();
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        #endregion
        #region Properties
        public ECIDHDCFindCustomerArray CustomerArray
        {
            get
            {
                return _customerArray;
            }
            set
            {
                this._customerArray = value;
            }
        }

        /// <summary>
        /// This record names its status properties _Status and _StatusDescription, while the other
        /// records use Status and StatusDescription. Code that reads them by property name must use
        /// the underscore form here.
        /// </summary>
        public string _Status
        {
            get
            {
                return _status;
            }
            set
            {
                this._status = value;
            }
        }

        public string _StatusDescription
        {
            get
            {
                return _statusDescription;
            }
            set
            {
                this._statusDescription = value;
            }
        }
        #endregion
    }
    #endregion
    #region Nested type: ECIDHDCFindCustomerArray

    /// <summary>
    /// A named list type whose element type, privilixDHDCFindCustomerArray, is declared elsewhere.
    /// </summary>
    [Serializable()]
    public class ECIDHDCFindCustomerArray : List<privilixDHDCFindCustomerArray> { }
    #endregion

    #region Nested type: TALVIVEXGetContacts
    [Serializable()]
    public class TALVIVEXGetContacts : List<talviVexGetContacts> { }
    #endregion
    #region Nested type: TALVIVEXContactArray

    [Serializable()]
    public class TALVIVEXContactArray : List<talviVexContactArray> { }
    #endregion
    #region Nested type: TALVIVEXGetNotificationList
    [Serializable()]
    public class TALVIVEXGetNotificationList : List<talviVexGetNotificationList> { }
    #endregion
    #region Nested type: talviVexGetNotificationList
    [Serializable()]
    public class talviVexGetNotificationList
    {
        #region Private members
        /// <summary>
        /// Left null until assigned, unlike the two note arrays below. A List of KeyValuePair keeps
        /// insertion order and accepts repeated keys, so adding ("a","1") then ("a","2") gives two
        /// entries rather than one replaced value.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        private TALVIVEXNoteDetailsArray _noteDetailsArray = new TALVIVEXNoteDetailsArray();
        private TALVIVEXNoteAttachmentsArray _noteAttachmentsArray = new TALVIVEXNoteAttachmentsArray();
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        #endregion
        #region Properties
        public TALVIVEXNoteDetailsArray NoteDetailsArray
        {
            get
            {
                return _noteDetailsArray;
            }
            set
            {
                this._noteDetailsArray = value;
            }
        }

        public TALVIVEXNoteAttachmentsArray NoteAttachmentsArray
        {
            get
            {
                return _noteAttachmentsArray;
            }
            set
            {
                this._noteAttachmentsArray = value;
            }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        public string Status { get { return _status; } set { _status = value; } }

        public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
        #endregion
    }
    #endregion
    #region Nested type: TALVIVEXNoteDetailsArray

    [Serializable()]
    public class TALVIVEXNoteDetailsArray : List<talviVexNoteDetailsArray> { }
    #endregion
    #region Nested type: talviVexNoteDetailsArray
    /// <summary>
    /// One note row. The integer, DateTime and bool fields have no initializers, so NoteDetailID
    /// and NoteID read 0, DateReceived reads DateTime.MinValue and NoteRead reads false until set.
    /// An unset value can't be told from a real 0 or false.
    /// </summary>
    [Serializable()]
    public class talviVexNoteDetailsArray
    {
        #region Private members
        private int _noteDetailID;
        private int _noteID;
        /// <summary>
        /// This is the one field here without the leading underscore. A field-based formatter
        /// writes private field names, so renaming any field changes what is written, and data
        /// written under the old name would no longer map to it.
        /// </summary>
        private string callNumber = string.Empty;
        private string _customerNumber = string.Empty;
        private string _customerName = string.Empty;
        private string _contact = string.Empty;
        private string _contactNumber = string.Empty;
        private string _contactEmail = string.Empty;
        private DateTime _dateReceived;
        private string _note = string.Empty;
        private bool _noteRead;
        /// <summary>
        /// Null until assigned, like the list in talviVexGetNotificationList. The two are separate
        /// lists, so parameters set on a note row are not seen on the result that holds it.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion
        #region Properties
        public int NoteDetailID
        {
            get
            {
                return _noteDetailID;
            }
            set
            {
                this._noteDetailID = value;
            }
        }

        public int NoteID
        {
            get
            {
                return _noteID;
            }
            set
            {
                this._noteID = value;
            }
        }

        public string CallNumber
        {
            get
            {
                return callNumber;
            }
            set
            {
                this.callNumber = value;
            }
        }

        public string CustomerNumber
        {
            get
            {
                return _customerNumber;
            }
            set
            {
                this._customerNumber = value;
            }
        }

        public string CustomerName
        {
            get
            {
                return _customerName;
            }
            set
            {
                this._customerName = value;
            }
        }

        public string Contact
        {
            get
            {
                return _contact;
            }
            set
            {
                this._contact = value;
            }
        }

        public string ContactNumber
        {
            get
            {
                return _contactNumber;
            }
            set
            {
                this._contactNumber = value;
            }
        }

        public string ContactEmail
        {
            get
            {
                return _contactEmail;
            }
            set
            {
                this._contactEmail = value;
            }
        }

        public DateTime DateReceived
        {
            get
            {
                return _dateReceived;
            }
            set
            {
                this._dateReceived = value;
            }
        }

        public string Note
        {
            get
            {
                return _note;
            }
            set
            {
                this._note = value;
            }
        }

        public bool NoteRead
        {
            get
            {
                return _noteRead;
            }
            set
            {
                this._noteRead = value;
            }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
        #endregion
    }
    #endregion
    #region Nested type: TALVIVEXNoteAttachmentsArray

    /// <summary>
    /// Collection type for NoteAttachmentsArray in talviVexGetNotificationList, which starts it as
    /// an empty instance.
    /// </summary>
    [Serializable()]
    public class TALVIVEXNoteAttachmentsArray : List<talviVexNoteAttachmentsArray> { }
    #endregion
}
