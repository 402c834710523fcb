/*
 * Describes add-ins and loads the ones matching a destination type and key for the current
 * application user. CoAddIns.Load runs the CoAddIns_Load stored procedure and appends one CoAddIn
 * per row to a lazily created list. Count, the indexer, GetAddInByID and Add all work on that same
 * list.
 */
using System;
using System.Collections.Generic;

namespace DG.DB.Utils.ControlBL
{
    /// <summary>
    /// Object which represents addins.  
    /// </summary>
    public class CoAddIn 
    {
        public int AddInID = 0;
        public string DestKeyName = string.Empty;
        /// <summary>
        /// Returns DisplayName, so it changes whenever DisplayName is assigned.
        /// </summary>
        public string GetGUILinkName
        {
            get { return this.DisplayName; }
        }

        public string AddInName = string.Empty;
        public string Description = string.Empty;
        public string AddInFileName = string.Empty;
        public string DisplayName = string.Empty;
        public int AddInFlags = 0;
        public enmTypeID AddInFileType = enmTypeID.aiNone;
        public enum enmTypeID : int
        {
            aiNone = 0,
            aiExe = 1,
            aiDLL = 2
        }

        public enum enmDestinationTypeID : int
        {
            aiNone = 0,
            aiDialogType = 1,       //dialog type
            aiLookup = 2,
            aiOther = 3           //other
        }

        public CoAddIn()
        {
        }

    }

    /// <summary>
    /// Collection of Addins.
    /// </summary>
    public class CoAddIns
    {

        const string ME_NAME = "CoAddIns";
        private List<CoAddIn> _m_col = null;
        /// <summary>
        /// The list is created on first use, so Count and the other members work even before any
        /// Load.
        /// </summary>
        private List<CoAddIn> _col
        {
            get {
                if (_m_col == null) {
                    _m_col = new List<CoAddIn>();
                }
                return _m_col; }
            set { _m_col = value; }
        }

        
        /// <summary>
        /// Appends to the list without clearing it first, so calling Load twice leaves both result
        /// sets in the collection.
        /// </summary>
        public void  Load(CoAddIn.enmDestinationTypeID aiDestTypeID, string strDestKeyName)
        {
            CoAddIn aAddIn = null;
            DG.DB.Results results = null;
            DG.DB.SQLString strSQL = new DG.DB.SQLString("EXEC CoAddIns_Load [@DestTypeID], [@DestKeyName], [@AppUserName]");

            strSQL.addInt("@DestTypeID", (int)aiDestTypeID);
            strSQL.addString("@DestKeyName", strDestKeyName);
            strSQL.addString("@AppUserName", DG.Environment.Common.AppUserName);

            // Any exception in the query or while reading rows is caught and ignored. Load then
            // returns normally, keeping whatever items were added before the exception.
            try {
                if (Connection.GetResults(strSQL.getSQLString(), ref results)) {
                    while (results.HasMoreRecords()) {
                        aAddIn = new CoAddIn();
                        aAddIn.AddInID = results.FieldValueInt("AddInID");
                        // Taken from the argument, not from the row, so every item from one call
                        // shares the same key.
                        aAddIn.DestKeyName = strDestKeyName;
                        aAddIn.AddInName = results.FieldValueString("AddInName");
                        aAddIn.AddInFlags = results.NZFieldValueInt("AddInFlags");
                        aAddIn.Description = results.FieldValueString("Description");
                        aAddIn.AddInFileName = results.FieldValueString("AddInFileName");

                        // Only a stored value of 1 maps to aiExe; any other value, including 0,
                        // becomes aiDLL. Load therefore never produces aiNone.
                        if (results.FieldValueInt("AddInFileType") == (int)CoAddIn.enmTypeID.aiExe) {
                            aAddIn.AddInFileType = CoAddIn.enmTypeID.aiExe;
                        } else {
                            aAddIn.AddInFileType = CoAddIn.enmTypeID.aiDLL;
                        }

                        aAddIn.DisplayName = results.FieldValueString("DisplayName");
                        results.MoveNext();
                        _col.Add(aAddIn);
                        aAddIn = null;
                    }
                }
                Connection.CloseResults(results);
            } catch (System.Exception) {
            }
        }

        /// <summary>
        /// Gets the number of items in this collection.
        /// </summary>
        public int Count
        {
            get { return _col.Count; }
        }

        /// <summary>
        /// Gets an add-in, given its index in this collection
        /// </summary>
        public CoAddIn this[int nIndex]
        {
            // An index outside 0 to Count-1 throws ArgumentOutOfRangeException, as List<T> does.
            get { return _col[nIndex]; }
        }

        /// <summary>
        /// Gets an add-in, given its ID
        /// </summary>
        public CoAddIn GetAddInByID(int AddInID)
        {
            // Linear search that returns the first item with a matching ID, or null when none
            // matches.
            int i = 0;
            for (i = 0; i <= _col.Count - 1; i++) {
                if (_col[i].AddInID == AddInID) {
                    return _col[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Used to add an item to the collection
        /// </summary>
        public void Add(CoAddIn obj)
        {
            _col.Add(obj);
        }
       
    }


}
