/*
 * Result shape returned when a ticket is edited. Each entry reports a status and description
 * together with the files added to the ticket and the files tied to notes during the edit. It
 * matches the add-ticket result member for member, except that it has no call number. Its file and
 * note-file records hold the same IDs and upload details as their add-ticket counterparts, and
 * every list field starts null.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    #region TALVIVEXEditTicket2
    /// <summary>
    /// A plain List subclass with no members of its own.
    /// </summary>
    [Serializable]
    public class TALVIVEXEditTicket2 : List<talviVexEditTicket2>
    {
    }
    [Serializable]
    public class talviVexEditTicket2
    {
        /// <summary>
        /// Null on a new entry; assign a list before adding files.
        /// </summary>
        private List<talviVexEditTicket2File> _addedFiles;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Separate from AddedFiles and also null until assigned. Nothing here stops the same file
        /// ID from appearing in both lists.
        /// </summary>
        private List<talviVexEditTicket2NoteFile> _addedNoteFiles;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public List<talviVexEditTicket2File> AddedFiles
        {
            get { return _addedFiles; }
            set { _addedFiles = value; }
        }
        public List<talviVexEditTicket2NoteFile> AddedNoteFiles
        {
            get { return _addedNoteFiles; }
            set { _addedNoteFiles = value; }
        }
        /// <summary>
        /// Starts as an empty string, not null, on a new entry.
        /// </summary>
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
    /// One file added during the edit; its ints default to 0 and its strings to null.
    /// </summary>
    [Serializable]
    public class talviVexEditTicket2File
    {
        /// <summary>
        /// Header, link, file and content IDs are separate ints with no check between them.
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
        private string _FileSize;
        private int _DBFileContentID;
        private string _NetworkFilePath;
        private List<KeyValuePair<string, string>> _additionalParameters;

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
        /// <summary>
        /// File size is stored as text, so parse it before any numeric use.
        /// </summary>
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
        /// <summary>
        /// Stays null until set, so check it before building paths from it.
        /// </summary>
        public string NetworkFilePath
        {
            get { return _NetworkFilePath; }
            set { _NetworkFilePath = value; }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
    /// <summary>
    /// Joins one file ID to a note ID and a note-detail ID; all three are 0 until set.
    /// </summary>
    [Serializable]
    public class talviVexEditTicket2NoteFile
    {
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
        /// <summary>
        /// Null until assigned, like every other AdditionalParameters in this file.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
    #endregion
}
