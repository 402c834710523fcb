/*
 * Saves a make to ICMakes in its own transaction, inserting when MakeID is still IDNull and
 * updating otherwise. The insert's return value is written back to MakeID, which ESN_Model then
 * writes as its MakeID.
 */
using System;
using DG.DB;
using DG.DB.Utils;

namespace SolmeNo {
    public class ESN_Make {
        public ESN_Make() {
            MakeID = DG.DB.Utils.Basic.IDNull;
        }

        /// <summary>
        /// Returns a response instead of throwing. An update writes only UpdatorID and LastUpdate,
        /// so Make and Description are stored only when the row is created.
        /// </summary>
        public AddOrUpdateMakeResponse AddOrUpdateMake(string sCreator) {

            AddOrUpdateMakeResponse response = new AddOrUpdateMakeResponse();
            
            Boolean bLocalTrans = false;

            try {
                // The finally block rolls back whenever bLocalTrans is still true, which covers
                // any exception thrown before CommitTrans.
                Connection.BeginTrans("AddOrUpdateMakeTrans", ref bLocalTrans);
                SQLStatement stmt = new SQLStatement();

                stmt.Reset("ICMakes");
                stmt.addString("UpdatorID", sCreator);
                stmt.addPreparedString("LastUpdate", "GETDATE()");

                if (MakeID == DG.DB.Utils.Basic.IDNull) {
                    stmt.addString("Make", this.Make);
                    stmt.addString("Description", this.Description);
                    stmt.addString("Remarks", string.Empty);
                    stmt.addBool("Active", true);
                    stmt.addInt("NoteFlag", DG.DB.Utils.Basic.IDNull);
                    stmt.addString("CreatorID", sCreator);
                    stmt.addPreparedString("CreateDate", "GETDATE()");
                    this.MakeID = Connection.ExecuteStatement(stmt, SQLStatement.StatementType.Insert);
                } else {
                    stmt.Where.Append("MakeID=[@MakeID]");
                    stmt.Where.addInt("@MakeID", this.MakeID);
                    Connection.ExecuteStatement(stmt, SQLStatement.StatementType.Update);
                }

                Connection.CommitTrans("AddOrUpdateMakeTrans", ref bLocalTrans);

                response.IsSuccess = true;
                response.ResponseMessage = String.Empty;

                
            } catch (Exception e) {
                response.IsSuccess = false;
                response.ResponseMessage = e.Message;
                
            } finally {
                if (bLocalTrans) {
                    Connection.RollbackTrans("AddOrUpdateMakeTrans", true);
                }
            }           

            return response;
        }

        public int MakeID { get; set; }
        public String Make { get; set; }
        public String Description { get; set; }
    }//Make
}
