/*
 * Result shape returned when a ticket is added. Each entry carries the new call number, a status
 * and its description, and two lists: the files added to the ticket and the files tied to notes. A
 * file record keeps the database IDs of its header, link, file, type and content rows alongside
 * upload details. A note-file record only joins a file ID to a note and a note detail. Every list
 * field starts null, so readers must treat a null list the same as an empty one.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    #region TALVIVEXAddTicket2
    /// <summary>
    /// Adds no members; it is a List of talviVexAddTicket2 under its own type name.
    /// </summary>
    [Serializable]
    public class TALVIVEXAddTicket2 : List<talviVexAddTicket2>
    {
    }
    [Serializable]
    public class talviVexAddTicket2
    {
        /// <summary>
        /// Starts empty, so an entry whose call number was never set reads as empty text, not null.
        /// </summary>
        private string _callNumber = string.Empty;
        /// <summary>
        /// Null until assigned; a new entry has no file list.
        /// </summary>
        private List<talviVexAddTicket2File> _addedFiles;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Also null until assigned, independently of AddedFiles.
        /// </summary>
        private List<talviVexAddTicket2NoteFile> _addedNoteFiles;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string CallNumber
        {
            get { return _callNumber; }
            set { _callNumber = value; }
        }
        public List<talviVexAddTicket2File> AddedFiles
        {
            get { return _addedFiles; }
            set { _addedFiles = value; }
        }
        public List<talviVexAddTicket2NoteFile> AddedNoteFiles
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
    /// A file attached while adding a ticket. It has the same members as talviVexEditTicket2File,
    /// so changes to one should be mirrored in the other.
    /// </summary>
    [Serializable]
    public class talviVexAddTicket2File
    {
        /// <summary>
        /// The ints here default to 0 and the strings to null, unlike the empty-string defaults in
        /// the parent entry.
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

        /// <summary>
        /// Header, link and file IDs are independent ints; nothing here checks that they refer to
        /// the same stored file.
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
        /// <summary>
        /// Size is held as text, so it must be parsed before comparison or arithmetic.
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
        /// Has no default and stays null until set; check it before building paths from it.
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
    /// Links one stored file to a note and a note detail by ID; all three IDs are 0 until set.
    /// </summary>
    [Serializable]
    public class talviVexAddTicket2NoteFile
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
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
    #endregion
}
