/*
 * Holds one report definition row from RPReportDefinitions together with its parameter rows, and
 * reads, writes and removes them through the DG.DB connection helpers. LoadPrimaryDefinition looks
 * up an invoice's primary definition ID and passes it to Load. Load fills the scalar fields and
 * then always calls LoadDetails, which rebuilds the Details collection. Save writes the definition
 * and replaces its parameter rows inside one transaction. Delete removes the parameter rows before
 * the definition itself. Details is shared state: LoadDetails fills it and Save reads it, so any
 * edits made to it between the two calls are what gets stored.
 */
using System;
using System.Data;

namespace DG.DB.Utils
{
    public class CoSHReportDefinition
    {
        /// <summary>
        /// Basic.IDNull marks a definition that has not been saved yet. Save and LoadDetails both
        /// branch on it: Save chooses insert versus update, and LoadDetails chooses default
        /// parameters versus stored ones.
        /// </summary>
        private int _iReportDefinitionID = Basic.IDNull;
        private int _iReportDefinitionTypeID = Basic.IDNull;
        private string _sReportDefinition = "";
        private string _sDescription = "";
        private string _sReportFileName = "";
        private bool _blnActive = true;
        private bool _blnUseCustomReportFolder = true;
        /// <summary>
        /// IsSystem is filled by Load but is not among the columns Save writes.
        /// </summary>
        private bool _blnIsSystem = false;
        /// <summary>
        /// Public field rather than a property, so callers may add, remove or replace entries
        /// directly. Save writes whatever the collection holds at that moment.
        /// </summary>
        public DG.Utils.CoCollection<CoSHReportDefinitionParam> Details = new DG.Utils.CoCollection<CoSHReportDefinitionParam>();

        public int ReportDefinitionID
        {
            get { return _iReportDefinitionID; }
            set { _iReportDefinitionID = value; }
        }
        public int ReportDefinitionTypeID
        {
            get { return _iReportDefinitionTypeID; }
            set { _iReportDefinitionTypeID = value; }
        }
        public string ReportDefinition
        {
            get { return _sReportDefinition; }
            set { _sReportDefinition = value; }
        }
        public string Description
        {
            get { return _sDescription; }
            set { _sDescription = value; }
        }
        public string ReportFileName
        {
            get { return _sReportFileName; }
            set { _sReportFileName = value; }
        }
        public bool Active
        {
            get { return _blnActive; }
            set { _blnActive = value; }
        }
        public bool IsSystem
        {
            get { return _blnIsSystem; }
            set { _blnIsSystem = value; }
        }
        public bool UseCustomReportFolder
        {
            get { return _blnUseCustomReportFolder; }
            set { _blnUseCustomReportFolder = value; }
        }

        /// <summary>
        /// Load a Primary Report Definition based upon a given Invoice.
        /// </summary>
        public void LoadPrimaryDefinition(int iInvoiceID)
        {
            DG.DB.SQLString strSQL = new DG.DB.SQLString();

            strSQL.Append("SELECT PrimaryReportDefinitionID FROM ARInvoices WHERE InvoiceID = [@InvoiceID]");
            strSQL.addID("@InvoiceID", iInvoiceID);

            // Stays 0 when the invoice query returns no row, so Load(0) is then called and looks
            // for a definition with ID 0.
            int iReportDefinitionID = 0;

            DG.DB.Results results;
            if (DG.DB.Connection.ExecuteSQLStringWithRs(strSQL, out results))
            {
                iReportDefinitionID = results.FieldValueInt("PrimaryReportDefinitionID");
            }
            // Results are closed whether or not the query succeeded, before Load opens its own
            // query.
            DG.DB.Connection.CloseResults(results);

            Load(iReportDefinitionID);
        }

        public void Load(int iReportDefinitionID)
        {
            DG.DB.SQLString strSQL = new DG.DB.SQLString();

            strSQL.Append("SELECT * FROM RPReportDefinitions WHERE ReportDefinitionID = [@ReportDefinitionID]");
            strSQL.addID("@ReportDefinitionID", iReportDefinitionID);

            DG.DB.Results results;
            // When no row matches, none of the fields are touched, so the object keeps its earlier
            // values, including its earlier ID.
            if (DG.DB.Connection.ExecuteSQLStringWithRs(strSQL, out results))
            {
                _iReportDefinitionID = iReportDefinitionID;
                _iReportDefinitionTypeID = results.FieldValueInt("ReportDefinitionTypeID");
                _sReportDefinition = results.FieldValueString("ReportDefinition");
                _sDescription = results.FieldValueString("Description");
                _sReportFileName = results.FieldValueString("ReportFileName");
                _blnUseCustomReportFolder = results.FieldValueBool("UseCustomReportFolder");
                _blnActive = results.FieldValueBool("Active");
                _blnIsSystem = results.FieldValueBool("IsSystem");
            }
            DG.DB.Connection.CloseResults(results);
            // Called outside the if, so Details is rebuilt even when no definition row was found,
            // using whatever _iReportDefinitionID holds at that point.
            LoadDetails();
        }

        public void LoadDetails()
        {
            DG.DB.SQLString strSQL = new DG.DB.SQLString();
            DG.DB.Results results;
            // Cleared first, so a reload replaces the collection rather than appending to it.
            Details.Clear();
            // An unsaved definition gets one entry per row of RPReportDefinitionParamDefaults,
            // each carrying that default's type value, so a new definition starts with the full
            // parameter list.
            if (_iReportDefinitionID == Basic.IDNull)
            {
                strSQL.Reset();
                strSQL.Append("SELECT ReportDefinitionParamDefaultID, ReportDefinitionParamDefault, ParamName, ParamTypeID, ParamTypeValue FROM RPReportDefinitionParamDefaults ");
                if (DG.DB.Connection.ExecuteSQLStringWithRs(strSQL, out results))
                {
                    int iCount = 1;
                    while (results.HasMoreRecords())
                    {
                        CoSHReportDefinitionParam param = new CoSHReportDefinitionParam();
                        param.ReportDefinitionParamDefaultID = iCount++;
                        // This is IDNull here, since this branch only runs for an unsaved
                        // definition.
                        param.ReportDefintionID = _iReportDefinitionID;
                        param.ReportDefinitionParamDefaultID = results.FieldValueInt("ReportDefinitionParamDefaultID");
                        param.ReportDefinitionParamDefault = results.FieldValueString("ReportDefinitionParamDefault");
                        param.ParamName = results.FieldValueString("ParamName");
                        param.ParamTypeID = results.FieldValueInt("ParamTypeID");
                        param.ParamTypeValue = results.FieldValueString("ParamTypeValue");
                        Details.Add(param);
                        results.MoveNext();
                    }
                }
                DG.DB.Connection.CloseResults(results);
                // Returning here skips the stored-parameter query below, which filters on a saved
                // definition ID.
                return;
            }

            strSQL.Reset();
            // The inner join takes the name and type from the default row and the value from the
            // definition's own row. A parameter row whose default row is missing is therefore left
            // out.
            strSQL.Append("SELECT params.ReportDefinitionParamID, params.ReportDefinitionID, params.ReportDefinitionParamDefaultID, def.ReportDefinitionParamDefault, def.ParamName, def.ParamTypeID, params.ParamTypeValue FROM RPReportDefinitionParams params INNER JOIN RPReportDefinitionParamDefaults def ON params.ReportDefinitionParamDefaultID = def.ReportDefinitionParamDefaultID WHERE params.ReportDefinitionID = [@ReportDefinitionID]");
            strSQL.addID("@ReportDefinitionID", _iReportDefinitionID);

            if (DG.DB.Connection.ExecuteSQLStringWithRs(strSQL, out results))
            {
                while (results.HasMoreRecords())
                {
                    CoSHReportDefinitionParam param = new CoSHReportDefinitionParam();
                    param.ReportDefinitionParamDefaultID = results.FieldValueInt("ReportDefinitionParamID");
                    param.ReportDefintionID = results.FieldValueInt("ReportDefinitionID");
                    param.ReportDefinitionParamDefaultID = results.FieldValueInt("ReportDefinitionParamDefaultID");
                    param.ReportDefinitionParamDefault = results.FieldValueString("ReportDefinitionParamDefault");
                    param.ParamName = results.FieldValueString("ParamName");
                    param.ParamTypeID = results.FieldValueInt("ParamTypeID");
                    param.ParamTypeValue = results.FieldValueString("ParamTypeValue");
                    Details.Add(param);
                    results.MoveNext();
                }
            }
            DG.DB.Connection.CloseResults(results);
        }

        /// <summary>
        /// Returns the definition ID. On insert this is the new ID, which is also stored in
        /// _iReportDefinitionID, so a second Save updates the row instead of inserting it again.
        /// </summary>
        public int Save()
        {
            try
            {
                // The rights check runs before any statement is built; a refused check raises an
                // exception that reaches the catch below.
                if (_iReportDefinitionID == Basic.IDNull)
                {
                    Core.CheckRights("SHReportDefinitions", Core.CO_RIGHTS_ENUM.rInsert);
                }
                else
                {
                    Core.CheckRights("SHReportDefinitions", Core.CO_RIGHTS_ENUM.rUpdate);
                }

                DG.DB.SQLStatement stmtSQL = new DG.DB.SQLStatement("RPReportDefinitions");

                stmtSQL.addInt("ReportDefinitionTypeID", _iReportDefinitionTypeID);
                stmtSQL.addString("ReportDefinition", _sReportDefinition);
                stmtSQL.addString("Description", _sDescription);
                stmtSQL.addString("ReportFileName", _sReportFileName);
                stmtSQL.addBool("UseCustomReportFolder", _blnUseCustomReportFolder);
                stmtSQL.addBool("Active", _blnActive);
                stmtSQL.addString("UpdatorID", DG.Environment.Common.AppUserName);

                // Everything from here to CommitTrans runs inside the transaction named
                // RPReportDefinitions, and the catch rolls it back on any exception.
                DG.DB.Connection.BeginTrans("RPReportDefinitions");

                //now insert into or update database
                if (_iReportDefinitionID == Basic.IDNull)
                {
                    stmtSQL.addString("CreatorID", DG.Environment.Common.AppUserName);
                    stmtSQL.addPreparedString("CreateDate", "GETDATE()");
                    // The returned value becomes the definition's ID and is written as
                    // ReportDefinitionID on every parameter row inserted below.
                    _iReportDefinitionID = DG.DB.Connection.ExecuteStatement(stmtSQL, SQLStatement.StatementType.stINSERT, true);
                }
                else
                {
                    stmtSQL.Where.Append("ReportDefinitionID = [@ReportDefinitionID]");
                    stmtSQL.Where.addID("@ReportDefinitionID", _iReportDefinitionID);

                    DG.DB.Connection.ExecuteStatement(stmtSQL, SQLStatement.StatementType.stUPDATE);

                    // The same statement object is reused: Reset switches it to the parameter
                    // table. All existing parameter rows for this definition are deleted so the
                    // loop below can insert the current Details afresh.
                    stmtSQL.Reset("RPReportDefinitionParams");
                    stmtSQL.Where.Append("ReportDefinitionID = [@ReportDefinitionID]");
                    stmtSQL.Where.addInt("@ReportDefinitionID", _iReportDefinitionID);
                    DG.DB.Connection.ExecuteStatement(stmtSQL, SQLStatement.StatementType.stDELETE);

                }

                #region Detail Parameters
                // Each entry in Details becomes one new row, and an empty Details leaves the
                // definition with no parameter rows. Only the default ID and the type value are
                // taken from each entry.
                for (int i = 0; i < Details.Count; i++)
                {
                    stmtSQL.Reset("RPReportDefinitionParams");
                    stmtSQL.addInt("ReportDefinitionID", _iReportDefinitionID);
                    stmtSQL.addInt("ReportDefinitionParamDefaultID", Details[i].ReportDefinitionParamDefaultID);
                    stmtSQL.addString("ParamTypeValue", Details[i].ParamTypeValue);
                    stmtSQL.addString("CreatorID", DG.Environment.Common.AppUserName);
                    stmtSQL.addString("UpdatorID", DG.Environment.Common.AppUserName);
                    stmtSQL.addPreparedString("CreateDate", "GETDATE()");
                    stmtSQL.addPreparedString("LastUpdate", "GETDATE()");
                    DG.DB.Connection.ExecuteStatement(stmtSQL, SQLStatement.StatementType.stINSERT, false);
                }
                #endregion

                DG.DB.Connection.CommitTrans("RPReportDefinitions");

                return _iReportDefinitionID;
            }
            catch (Exception e)
            {
                // Rolls back, then rethrows through ReissuedException, so callers still see the
                // failure.
                DG.DB.Connection.RollbackTrans("RPReportDefinitions");
                throw DG.Exceptions.Utils.ReissuedException(e);
            }
        }

        public void Delete(int iReportDefinitionID)
        {
            bool blnOwnTrans = false;
        try
        {
            // IDs of zero or below return at once, without opening a transaction.
            if (iReportDefinitionID <= 0) { return; }

            DG.DB.SQLStatement stmtSQL = new DG.DB.SQLStatement();

            // blnOwnTrans is passed to BeginTrans by reference, and the same flag is then handed
            // to CommitTrans and RollbackTrans.
            DG.DB.Connection.BeginTrans("DeleteRPReportDefinitions", ref blnOwnTrans);

            //Reports
            stmtSQL.Reset("RPReportDefinitionParams");
            // Parameter rows are deleted first, then the definition row, so no parameter row is
            // left referring to a removed definition.
            stmtSQL.Where.Append("ReportDefinitionID = [@ReportDefinitionID]");
            stmtSQL.Where.addInt("@ReportDefinitionID", iReportDefinitionID);
            DG.DB.Connection.ExecuteStatement(stmtSQL, SQLStatement.StatementType.stDELETE);
            stmtSQL.Reset("RPReportDefinitions");
            stmtSQL.Where.Append("ReportDefinitionID = [@ReportDefinitionID]");
            stmtSQL.Where.addInt("@ReportDefinitionID", iReportDefinitionID);
            DG.DB.Connection.ExecuteStatement(stmtSQL, SQLStatement.StatementType.stDELETE, false);

            DG.DB.Connection.CommitTrans("DeleteRPReportDefinitions", ref blnOwnTrans);

        }
        catch (Exception e)
        {
            DG.DB.Connection.RollbackTrans("DeleteRPReportDefinitions", blnOwnTrans);
            throw DG.Exceptions.Utils.ReissuedException(e);
        }
    }
}
}
