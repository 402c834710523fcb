using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Class: TALVIVEXGetHistoricalCommunications
    /// Description: This serializable list class will contain the list of historical communications for the DHDGetHistoricalCommunications web method.
    /// </summary>
    [Serializable]
    public class TALVIVEXGetHistoricalCommunications : List<talviVexGetHistoricalCommunications>
    {
    }

    /// <summary>
    /// Class: talviVexGetHistoricalCommunications
    /// Description: Contains sub-arrays that contain data related to historical communications for a ticket. Included in this array is the HistoricalCommunications, HistoricalLabors, HistoricalAttachments, HistoricalCallNotes and HistoricalRemarks code areas all raw data that composes a list of activities related to the work to be done.
    /// </summary>
    [Serializable]
    public class talviVexGetHistoricalCommunications
    {
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// None of the five history lists is initialized here, so any section left unassigned is
        /// serialized as null rather than as an empty list, and readers must check each one.
        /// </summary>
        private HistoricalCommunicationArray _historicalCommunications;
        private HistoricalLaborArray _historicalLabors;
        private HistoricalAttachmentArray _historicalAttachments;
        private HistoricalCallNoteArray _historicalCallNotes;
        private HistoricalRemarkArray _historicalRemarks;
        /// <summary>
        /// These reserved parameters are also left null until a value is assigned.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        #region Properties

        /// <summary>
        /// Property: HistoricalCommunications
        /// Description: Gets/sets historical communications for a ticket.
        /// </summary>
        public HistoricalCommunicationArray HistoricalCommunications
        {
            // Each getter hands back the stored list itself, so changes made through it alter this
            // result.
            get { return _historicalCommunications; }
            set { _historicalCommunications = value; }
        }

        /// <summary>
        /// Property: HistoricalLabors
        /// Description: Gets/sets labor records on a ticket.
        /// </summary>
        public HistoricalLaborArray HistoricalLabors
        {
            get { return _historicalLabors; }
            set { _historicalLabors = value; }
        }

        /// <summary>
        /// Property: HistoricalAttachments
        /// Description: Gets/sets attachments for the ticket and all of its parts.
        /// </summary>
        public HistoricalAttachmentArray HistoricalAttachments
        {
            get { return _historicalAttachments; }
            set { _historicalAttachments = value; }
        }

        /// <summary>
        /// Property: HistoricalCallNotes
        /// Description: Gets/sets call notes for the ticket.
        /// </summary>
        public HistoricalCallNoteArray HistoricalCallNotes
        {
            get { return _historicalCallNotes; }
            set { _historicalCallNotes = value; }
        }

        /// <summary>
        /// Property: HistoricalRemarks
        /// Description: Gets/sets general remarks for the ticket.
        /// </summary>
        public HistoricalRemarkArray HistoricalRemarks
        {
            get { return _historicalRemarks; }
            set { _historicalRemarks = value; }
        }

        /// <summary>
        /// Property: Status
        /// Description: Gets/sets operation status return value.
        /// </summary>
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Property: StatusDescription
        /// Description: Gets/sets operation status description return value.
        /// </summary>
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }

        /// <summary>
        /// Property: AdditionalParameters
        /// Description:  Gets/sets parameters that are reserved for special functionality , contact GARBERO for more information.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        } 

        #endregion
    }

    /// <summary>
    /// Class: HistoricalCommunicationArray
    /// Description: This serializable list class will contain the list of historic communications.
    /// </summary>
    [Serializable]
    public class HistoricalCommunicationArray : List<historicalCommunication>
    {
    }

    /// <summary>
    /// Class: historicalCommunication
    /// Description: Array class that holds the list of historical communications for the DHDGetHistoricalCommunications web method.
    /// </summary>
    [Serializable]
    public class historicalCommunication
    {
        #region Variables

        /// <summary>
        /// NoteID and NoteDetailID both default to zero, so zero also marks a record whose keys
        /// were never set.
        /// </summary>
        private int _noteID = 0;
        private int _noteDetailID = 0;
        private string _ticketNumber = string.Empty;
        private string _contactNumber = string.Empty;
        private string _contact = string.Empty;
        private string _message = string.Empty;
        /// <summary>
        /// DateTime.MinValue is the unset marker for CreateDate, so a zero date here means no date
        /// was supplied, not a real timestamp.
        /// </summary>
        private DateTime _createDate = DateTime.MinValue;
        private bool _isRead = false;
        /// <summary>
        /// HasAttachment is a separate flag, and nothing in this class keeps it consistent with the
        /// contents of Attachments.
        /// </summary>
        private bool _hasAttachment = false;
        /// <summary>
        /// The attachment list is created up front, so a communication without files yields an
        /// empty list instead of null, unless null is assigned through the setter.
        /// </summary>
        private HistoricalCommunicationAttachmentArray _attachments = new HistoricalCommunicationAttachmentArray();
        /// <summary>
        /// This is the only collection on the record left null by default.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        #endregion

        #region Properties

        /// <summary>
        /// Property: NoteID
        /// Description: Gets/sets Internal numeric primary key for this record.
        /// </summary>
        public int NoteID
        {
            get { return _noteID; }
            set { _noteID = value; }
        }

        /// <summary>
        /// Property: NoteDetailID
        /// Description: Gets/sets Internal numeric primary key for this record.
        /// </summary>
        public int NoteDetailID
        {
            get { return _noteDetailID; }
            set { _noteDetailID = value; }
        }

        /// <summary>
        /// Property: TicketNumber
        /// Description: Gets/sets ticket reference.
        /// </summary>
        public string TicketNumber
        {
            get { return _ticketNumber; }
            set { _ticketNumber = value; }
        }

        /// <summary>
        /// Property: ContactNumber
        /// Description: Gets/sets contact number of the end user in reference to the contact on the mail box for which the email is addressed.
        /// </summary>
        public string ContactNumber
        {
            get { return _contactNumber; }
            set { _contactNumber = value; }
        }

        /// <summary>
        /// Property: Contact
        /// Description: Gets/sets description of the contact in reference to contact on the mail box for which the email is addressed.
        /// </summary>
        public string Contact
        {
            get { return _contact; }
            set { _contact = value; }
        }

        /// <summary>
        /// Property: Message
        /// Description: Gets/sets email message body.
        /// </summary>
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// Property: CreateDate
        /// Description: Gets/sets date the communication was created.
        /// </summary>
        public DateTime CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }

        /// <summary>
        /// Property: IsRead
        /// Description: Gets/sets value specifying if the email was read.
        /// </summary>
        public bool IsRead
        {
            get { return _isRead; }
            set { _isRead = value; }
        }

        /// <summary>
        /// Property: HasAttachment
        /// Description: Gets/sets value specifying whether the email has an attached file.
        /// </summary>
        public bool HasAttachment
        {
            get { return _hasAttachment; }
            set { _hasAttachment = value; }
        }

        /// <summary>
        /// Property: Attachments
        /// Description: Gets/sets attachments for this email record.
        /// </summary>
        public HistoricalCommunicationAttachmentArray Attachments
        {
            // The getter returns the live attachment list, so adding files through it changes this
            // record.
            get { return _attachments; }
            set { _attachments = value; }
        }

        /// <summary>
        /// Property: AdditionalParameters
        /// Description:  Gets/sets parameters that are reserved for special functionality , contact GARBERO for more information.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        } 

        #endregion
    }

    /// <summary>
    /// Class: HistoricalCommunicationAttachmentArray
    /// Description: This serializable list class will contain the list of attachments for a historical communication record.
    /// </summary>
    [Serializable]
    public class HistoricalCommunicationAttachmentArray : List<historicalCommunicationAttachment>
    {
    }

    /// <summary>
    /// Class: historicalCommunicationAttachment
    /// Description: This serializable class will contain file attachments for a historical communication record.
    /// </summary>
    [Serializable]
    public class historicalCommunicationAttachment
    {
        /// <summary>
        /// Zero is the default file identifier, so it also stands for a file whose identifier was
        /// not filled in.
        /// </summary>
        private int _dbFileID = 0;
        private string _filename = string.Empty;
        /// <summary>
        /// These reserved parameters stay null until assigned, unlike the filename, which starts
        /// empty.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        #region Properties

        /// <summary>
        /// Property: DBFileID
        /// Description: Gets/sets internal cosh_dbFile identifier.
        /// </summary>
        public int DBFileID
        {
            get { return _dbFileID; }
            set { _dbFileID = value; }
        }

        /// <summary>
        /// Property: Filename
        /// Description: Gets/sets file name of the attachment.
        /// </summary>
        public string Filename
        {
            get { return _filename; }
            set { _filename = value; }
        }

        /// <summary>
        /// Property: AdditionalParameters
        /// Description:  Gets/sets parameters that are reserved for special functionality , contact GARBERO for more information.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        } 

        #endregion 
    }

    /// <summary>
    /// Class: HistoricalLaborArray
    /// Description: This serializable list class will contain the list of historic labors.
    /// </summary>
    [Serializable]
    public class HistoricalLaborArray : List<historicalLabor>
    {
    }

    /// <summary>
    /// Class: historicalLabor
    /// Description: Array class that holds the list of historic labor records.
    /// </summary>
    [Serializable]
    public class historicalLabor
    {
        #region Variables

        /// <summary>
        /// The labor record has no AdditionalParameters member, unlike the communication and
        /// attachment records.
        /// </summary>
        private int _laborDetailID = 0;
        private string _technicianNumber = string.Empty;
        private string _technician = string.Empty;
        private string _activityCode = string.Empty;
        private string _activityCodeDescription = string.Empty;
        /// <summary>
        /// Both times default to DateTime.MinValue, and nothing here checks that the end comes
        /// after the start, so a duration worked out from them can be negative or span the whole
        /// calendar when either time is unset.
        /// </summary>
        private DateTime _startDateTime = DateTime.MinValue;
        private DateTime _endDateTime = DateTime.MinValue;
        private string _remarks = string.Empty;
        private string _notes = string.Empty;
        /// <summary>
        /// The ticket number is repeated on each labor entry, so entries stay identifiable even
        /// when removed from their parent result.
        /// </summary>
        private string _ticketNumber = string.Empty; 

        #endregion

        #region Properties

        /// <summary>
        /// Property: LaborDetailID
        /// Description: Gets/sets internal labor identifier.
        /// </summary>
        public int LaborDetailID
        {
            get { return _laborDetailID; }
            set { _laborDetailID = value; }
        }

        /// <summary>
        /// Property: TechnicianNumber
        /// Description: Gets/sets internal identifier of the technician for this labor.
        /// </summary>
        public string TechnicianNumber
        {
            get { return _technicianNumber; }
            set { _technicianNumber = value; }
        }

        /// <summary>
        /// Property: Technician
        /// Description: Gets/sets description of this technician that performed this labor. 
        /// </summary>
        public string Technician
        {
            get { return _technician; }
            set { _technician = value; }
        }

        /// <summary>
        /// Property: ActivityCode
        /// Description: Gets/sets activity code of the labor entry.
        /// </summary>
        public string ActivityCode
        {
            get { return _activityCode; }
            set { _activityCode = value; }
        }

        /// <summary>
        /// Property: ActivityCodeDescription
        /// Description: Gets/sets activity code description.
        /// </summary>
        public string ActivityCodeDescription
        {
            get { return _activityCodeDescription; }
            set { _activityCodeDescription = value; }
        }

        /// <summary>
        /// Property: StartDateTime
        /// Description: Gets/sets what the start date of this labor entry was. 
        /// </summary>
        public DateTime StartDateTime
        {
            get { return _startDateTime; }
            set { _startDateTime = value; }
        }

        /// <summary>
        /// Property: EndDateTime
        /// Description: Gets/sets what the end date of this labor entry was. 
        /// </summary>
        public DateTime EndDateTime
        {
            get { return _endDateTime; }
            set { _endDateTime = value; }
        }

        /// <summary>
        /// Property: Remarks
        /// Description: Gets/sets any tech set remarks for this labor entry. 
        /// </summary>
        public string Remarks
        {
            get { return _remarks; }
            set { _remarks = value; }
        }

        /// <summary>
        /// Property: Notes
        /// Description: Gets/sets any further notes for this labor entry.
        /// </summary>
        public string Notes
        {
            get { return _notes; }
            set { _notes = value; }
        }

        /// <summary>
        /// Property: TicketNumber
        /// Description: Gets/sets ticket reference.
        /// </summary>
        public string TicketNumber
        {
            get { return _ticketNumber; }
            set { _ticketNumber = value; }
        } 

        #endregion
    }

    /// <summary>
    /// Class: HistoricalAttachmentArray
    /// Description: This serializable list class will contain the list of attachments for a historical communication record.
    /// </summary>
    [Serializable]
    public class HistoricalAttachmentArray : List<historicalAttachment>
    {
    }

    /// <summary>
    /// Class: historicalAttachment
    /// Description: Array class that holds the list of attachments for a historical communication record.
    /// </summary>
    [Serializable]
    public class historicalAttachment
    {
        #region Variables

        private string _filename = string.Empty;
        private int _dbFileID = 0;
        /// <summary>
        /// Both dates use DateTime.MinValue as the unset value, so callers comparing or sorting by
        /// date will find unset entries first.
        /// </summary>
        private DateTime _createDate = DateTime.MinValue;
        private string _ticketNumber = string.Empty;
        private DateTime _lastModifiedDate = DateTime.MinValue;
        private string _description = string.Empty;
        /// <summary>
        /// Link holds a table name as text and LinkID an integer key in that table, so the pair
        /// only means something when read together.
        /// </summary>
        private string _link = string.Empty;
        /// <summary>
        /// Zero is the default key, so a LinkID of zero also marks an attachment whose link was
        /// never set.
        /// </summary>
        private int _linkID = 0; 
        private string _mimeType = string.Empty;
        private string _pathName = string.Empty;

        #endregion

        #region Properties

        /// <summary>
        /// Property: Filename
        /// Description: Gets/sets file name.
        /// </summary>
        public string Filename
        {
            get { return _filename; }
            set { _filename = value; }
        }

        /// <summary>
        /// Property: DBFileID
        /// Description: Gets/sets internal cosh_dbFile identifier.
        /// </summary>
        public int DBFileID
        {
            get { return _dbFileID; }
            set { _dbFileID = value; }
        }

        /// <summary>
        /// Property: CreateDate
        /// Description: Gets/sets file create date.
        /// </summary>
        public DateTime CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }

        /// <summary>
        /// Property: TicketNumber
        /// Description: Gets/sets ticket reference.
        /// </summary>
        public string TicketNumber
        {
            get { return _ticketNumber; }
            set { _ticketNumber = value; }
        }

        /// <summary>
        /// Property: LastModifiedDate
        /// Description: Gets/sets file last modified date.
        /// </summary>
        public DateTime LastModifiedDate
        {
            get { return _lastModifiedDate; }
            set { _lastModifiedDate = value; }
        }

        /// <summary>
        /// Property: Description
        /// Description: Gets/sets file description.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Property: Link
        /// Description: Gets/sets the table name for what the file is linked to.
        /// </summary>
        public string Link
        {
            get { return _link; }
            set { _link = value; }
        }

        /// <summary>
        /// Property: LinkID
        /// Description: Gets/sets the primary key of the table defined in Link. For example ticket number.
        /// </summary>
        public int LinkID
        {
            get { return _linkID; }
            set { _linkID = value; }
        }

        /// <summary>
        /// Property: MimeType
        /// Description: Gets/sets the file mime type. 
        /// </summary>
        public string MimeType
        {
            get { return _mimeType; }
            set { _mimeType = value; }
        }

        /// <summary>
        /// Property: PathName
        /// Description: Gets/sets file path location.
        /// </summary>
        public string PathName
        {
            get { return _pathName; }
            set { _pathName = value; }
        } 

        #endregion 
    }

        /// <summary>
    /// Class: HistoricalCallNoteArray
    /// Description: This serializable list class will contain the list of historic call notes.
    /// </summary>
    [Serializable]
    public class HistoricalCallNoteArray : List<historicalCallNote>
    {
    }

    /// <summary>
    /// Class: historicalCallNote
    /// Description: Array class that holds the list of historical call notes for the DHDGetHistoricalCommunications web method.
    /// </summary>
    [Serializable]
    public class historicalCallNote
    {
        #region Variables

        private int _noteDetailID = 0;
        private string _noteType = string.Empty;
        private string _noteTypeDescription = string.Empty;
        private string _message = string.Empty;
        /// <summary>
        /// DateTime.MinValue stands for a note that never recorded an update time.
        /// </summary>
        private DateTime _lastUpdate = DateTime.MinValue;
        private string _contact = string.Empty;
        /// <summary>
        /// IsEditable defaults to false, so a note whose editability is never set reads as locked.
        /// </summary>
        private bool _isEditable = false;
        private string _ticketNumber = string.Empty;
        
        #endregion

        #region Properties

        /// <summary>
        /// Property: NoteDetailID
        /// Description: Gets/sets internal note detail identifier.
        /// </summary>
        public int NoteDetailID
        {
            get { return _noteDetailID; }
            set { _noteDetailID = value; }
        }

        /// <summary>
        /// Property: NoteType
        /// Description: Gets/sets note type.
        /// </summary>
        public string NoteType
        {
            get { return _noteType; }
            set { _noteType = value; }
        }

        /// <summary>
        /// Property: NoteTypeDescription
        /// Description: Gets/sets note type description.
        /// </summary>
        public string NoteTypeDescription
        {
            get { return _noteTypeDescription; }
            set { _noteTypeDescription = value; }
        }

        /// <summary>
        /// Property: Message
        /// Description: Gets/sets note message.
        /// </summary>
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// Property: LastUpdate
        /// Description: Gets/sets last update date.
        /// </summary>
        public DateTime LastUpdate
        {
            get { return _lastUpdate; }
            set { _lastUpdate = value; }
        }

        /// <summary>
        /// Property: Contact
        /// Description: Gets/sets modifying contact.
        /// </summary>
        public string Contact
        {
            get { return _contact; }
            set { _contact = value; }
        }

        /// <summary>
        /// Property: IsEditable
        /// Description: Gets/sets value specifying whether this call note is editable. Editability can be controlled based on its status.
        /// </summary>
        public bool IsEditable
        {
            get { return _isEditable; }
            set { _isEditable = value; }
        }

        /// <summary>
        /// Property: TicketNumber
        /// Description: Gets/sets ticket reference.
        /// </summary>
        public string TicketNumber
        {
            get { return _ticketNumber; }
            set { _ticketNumber = value; }
        } 
        #endregion
    }

    /// <summary>
    /// Class: HistoricalRemarkArray
    /// Description: This serializable list class will contain the list of historic remarks.
    /// </summary>
    [Serializable]
    public class HistoricalRemarkArray : List<historicalRemark>
    {
    }

    /// <summary>
    /// Class: historicalRemark
    /// Description: Array class that holds the list of historic remarks.
    /// </summary>
    [Serializable]
    public class historicalRemark
    {
        #region Variables

        private string _remark = string.Empty;
        /// <summary>
        /// The remark date starts at DateTime.MinValue, which also means no date was recorded.
        /// </summary>
        private DateTime _remarkDate = DateTime.MinValue;
        private string _ticketNumber = string.Empty; 

        #endregion

        #region Properties

        /// <summary>
        /// Property: Remark
        /// Description: Gets/sets remark.
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        /// <summary>
        /// Property: RemarkDate
        /// Description: Gets/sets remark date.
        /// </summary>
        public DateTime RemarkDate
        {
            get { return _remarkDate; }
            set { _remarkDate = value; }
        }

        /// <summary>
        /// Property: TicketNumber
        /// Description: Gets/sets ticket reference.
        /// </summary>
        public string TicketNumber
        {
            get { return _ticketNumber; }
            set { _ticketNumber = value; }
        } 
        #endregion
    }
}
