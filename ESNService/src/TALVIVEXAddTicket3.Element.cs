/*
 * Models a ticket record with a call number, a status and status description, and two lists: files
 * added and note-to-file links added. Each list entry carries database IDs and its own extra
 * key-value parameters. Every property only reads and writes its backing field. Nothing here
 * validates or defaults anything beyond the initial field values.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class talviVexAddTicket3
    {
        /// <summary>
        /// The strings start empty rather than null, so CallNumber, Status and StatusDescription
        /// can be read on a fresh instance without a null check.
        /// </summary>
        private string _callNumber = string.Empty;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Both added-item lists start null, not empty. Code that fills them must assign a list
        /// first, and readers must treat null as no items.
        /// </summary>
        private List<talviVexAddTicket3File> _addedFiles;
        private List<talviVexAddTicket3NoteFile> _addedNoteFiles;
        /// <summary>
        /// Null until assigned. A list of pairs keeps order and allows repeated keys, unlike a
        /// dictionary.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string CallNumber
        {
            get { return _callNumber; }
            set { _callNumber = value; }
        }

        public List<talviVexAddTicket3File> AddedFiles
        {
            get { return _addedFiles; }
            set { _addedFiles = value; }
        }

        public List<talviVexAddTicket3NoteFile> AddedNoteFiles
        {
            get { return _addedNoteFiles; }
            set { _addedNoteFiles = value; }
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

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
    /// <summary>
    /// File attached to the new ticket. The fields match talviVexEditTicket3File, so a change to
    /// one should be made to both.
    /// </summary>
    [Serializable]
    public class talviVexAddTicket3File
    {
        /// <summary>
        /// Unlike the ticket class, no field here has an initializer: the ints start at 0 and the
        /// strings at null.
        /// </summary>
        private int _DBFileHeaderID;
        private int _DBFileLinkID;
        private int _DBFileID;
        private int _DBFileTypeID;
        private int _DBFileLinkTypeID;
        private string _Filename;
        private string _Description;
        private string _UploadComputer;
        private string _UploadPath;
        private string _ContentType;
        /// <summary>
        /// The size is held as text, so no numeric parse or range check happens when it is set.
        /// </summary>
        private string _FileSize;
        private int _DBFileContentID;
        private string _NetworkFilePath;
        private List<KeyValuePair<string, string>> _additionalParameters;

        /// <summary>
        /// Each property below only reads or writes its backing field; none validates or copies.
        /// </summary>
        public int DBFileHeaderID
        {
            get { return _DBFileHeaderID; }
            set { _DBFileHeaderID = value; }
        }

        public int DBFileLinkID
        {
            get { return _DBFileLinkID; }
            set { _DBFileLinkID = value; }
        }

        public int DBFileID
        {
            get { return _DBFileID; }
            set { _DBFileID = value; }
        }

        public int DBFileTypeID
        {
            get { return _DBFileTypeID; }
            set { _DBFileTypeID = value; }
        }

        public string Filename
        {
            get { return _Filename; }
            set { _Filename = value; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public string UploadComputer
        {
            get { return _UploadComputer; }
            set { _UploadComputer = value; }
        }

        public string UploadPath
        {
            get { return _UploadPath; }
            set { _UploadPath = value; }
        }

        public string ContentType
        {
            get { return _ContentType; }
            set { _ContentType = value; }
        }

        public string FileSize
        {
            get { return _FileSize; }
            set { _FileSize = value; }
        }

        public int DBFileContentID
        {
            get { return _DBFileContentID; }
            set { _DBFileContentID = value; }
        }

        public string NetworkFilePath
        {
            get { return _NetworkFilePath; }
            set { _NetworkFilePath = value; }
        }

        /// <summary>
        /// Each file entry has its own parameter list, separate from the ticket's list, and it is
        /// null until assigned.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

    /// <summary>
    /// Note-to-file link for the new ticket. The fields match talviVexEditTicket3NoteFile.
    /// </summary>
    [Serializable]
    public class talviVexAddTicket3NoteFile
    {
        /// <summary>
        /// All three IDs default to 0 on construction, so an unset ID cannot be told apart from an
        /// ID of 0.
        /// </summary>
        private int _DBFileID;
        private int _NoteID;
        private int _NoteDetailID;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public int DBFileID
        {
            get { return _DBFileID; }
            set { _DBFileID = value; }
        }

        public int NoteID
        {
            get { return _NoteID; }
            set { _NoteID = value; }
        }

        public int NoteDetailID
        {
            get { return _NoteDetailID; }
            set { _NoteDetailID = value; }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

}
