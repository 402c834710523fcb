using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// This class is a list wrapper for the grid settings save replies.
    /// </summary>
    [Serializable]
    public class TALVIVEXSaveUserGridSettings : List<talviVexSaveUserGridSettings>
    {

    }

    /// <summary>
    /// This class is a list wrapper for the column settings save replies.
    /// </summary>
    [Serializable]
    public class TALVIVEXSaveUserGridColumnSettings : List<talviVexSaveUserGridColumnSettings>
    {

    }

    /// <summary>
    /// This class is a list wrapper for the grid settings lookup replies.
    /// </summary>
    [Serializable]
    public class TALVIVEXGetUserGridSettings : List<talviVexGetUserGridSettings>
    {

    }

    /// <summary>
    /// This shape holds one user's saved grid layout, serialized by its private field names.
    /// </summary>
    [Serializable]
    public class talviVexGetUserGridSettings
    {
        #region Local Variables
        /// <summary>
        /// This flag defaults to false, so a user with no saved settings sees every ticket, not
        /// just their own.
        /// </summary>
        private bool _showMyTicketsOnly = false;
        /// <summary>
        /// The queue names, sort fields, sort directions and groups are each stored as a single
        /// string. This shape does not split them, so any pairing between SortFields and
        /// SortDirections is left to the code that reads them.
        /// </summary>
        private string _filteredQueueNames = string.Empty;
        private string _sortFields = string.Empty;
        private string _sortDirections = string.Empty;
        private string _groups = string.Empty;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;
        /// <summary>
        /// The column list has no initializer and is null until assigned, unlike the empty string
        /// fields above it.
        /// </summary>
        private TALVIVEXGetUserGridSettingsColumns _columnSettings;
        #endregion

        /// <summary>
        /// Gets or sets the ShowMyTicketsOnly
        /// </summary>
        public bool ShowMyTicketsOnly
        {
            get { return _showMyTicketsOnly; }
            set
            {
                _showMyTicketsOnly = value;
            }
        }

        /// <summary>
        /// Gets or sets the FilteredQueueNames
        /// </summary>
        public string FilteredQueueNames
        {
            get { return _filteredQueueNames; }
            set
            {
                _filteredQueueNames = value;
            }
        }

        /// <summary>
        /// Gets or sets the SortFields
        /// </summary>
        public string SortFields
        {
            get { return _sortFields; }
            set
            {
                _sortFields = value;
            }
        }

        /// <summary>
        /// Gets or sets the SortDirections
        /// </summary>
        public string SortDirections
        {
            get { return _sortDirections; }
            set
            {
                _sortDirections = value;
            }
        }

        /// <summary>
        /// Gets or sets the Groups
        /// </summary>
        public string Groups
        {
            get { return _groups; }
            set
            {
                _groups = value;
            }
        }

        /// <summary>
        /// Gets or sets the AdditionalParameters
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set
            {
                _additionalParameters = value;
            }
        }

        /// <summary>
        /// Gets or sets the ColumnSettings result array
        /// </summary> 
        public TALVIVEXGetUserGridSettingsColumns ColumnSettings
        {
            get { return _columnSettings; }
            set
            {
                _columnSettings = value;
            }
        }

        /// <summary>
        /// Gets or sets the Status AKA ReturnCode
        /// </summary>
        public string Status
        {
            get { return _status; }
            set
            {
                _status = value;
            }
        }

        /// <summary>
        /// Gets or sets the StatusDescription AKA ReturnMessage
        /// </summary>
        public string StatusDescription
        {
            get { return _statusDescription; }
            set
            {
                _statusDescription = value;
            }
        }

    }

    [Serializable]
    public class TALVIVEXGetUserGridSettingsColumns : List<talviVexGetUserGridSettingsColumns>
    {

    }

    /// <summary>
    /// This class holds the saved state of one grid column.
    /// </summary>
    [Serializable]
    public class talviVexGetUserGridSettingsColumns
    {
        #region Local Variables
        /// <summary>
        /// SortOrder and Width are strings, so this shape does not check them as numbers.
        /// </summary>
        private string _sortOrder = string.Empty;
        private string _resourceID = string.Empty;
        private bool _pinned = false;
        /// <summary>
        /// The field name is spelled differently from the Visible property, and the field name is
        /// what is serialized. Correcting the spelling would change the wire name.
        /// </summary>
        private bool _visibile = false;
        private string _width = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion

        /// <summary>
        /// Gets or sets the SortOrder
        /// </summary>
        public string SortOrder
        {
            get { return _sortOrder; }
            set
            {
                _sortOrder = value;
            }
        }

        /// <summary>
        /// Gets or sets the ResourceID
        /// </summary>
        public string ResourceID
        {
            get { return _resourceID; }
            set
            {
                _resourceID = value;
            }
        }

        /// <summary>
        /// Gets or sets the Pinned
        /// </summary>
        public bool Pinned
        {
            get { return _pinned; }
            set
            {
                _pinned = value;
            }
        }

        /// <summary>
        /// Gets or sets the Visible
        /// </summary>
        public bool Visible
        {
            get { return _visibile; }
            set
            {
                _visibile = value;
            }
        }

        /// <summary>
        /// Gets or sets the Width
        /// </summary>
        public string Width
        {
            get { return _width; }
            set
            {
                _width = value;
            }
        }


        /// <summary>
        /// Gets or sets the AdditionalParameters
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set
            {
                _additionalParameters = value;
            }
        }
        
    }
}
