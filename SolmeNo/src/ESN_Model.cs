/*
 * Saves an equipment model to ICModels in its own transaction, inserting when ModelID is still
 * IDNull and updating otherwise. It returns a response with a resource message instead of
 * throwing. The make and category are referenced only by their IDs, and neither is saved here.
 * ESN_Item.AddOrUpdateItem reads UpdateModelIDForEquipment to decide whether to move an item's
 * equipment onto this model.
 */
using System;
using SolmeNo.Resources;
using DG.DB;
using DG.DB.Utils;

namespace SolmeNo {
    public class ESN_Model {
        public int ModelID { get; set; }
        public string Model { get; set; }
        public ESN_Make Make { get; set; }
        public DateTime IntroductionDate { get; set; }
        public Boolean Metered { get; set; }
        public Boolean Active { get; set; }
        public string Description { get; set; }
        public Boolean IsHost { get; set; }
        public ESN_ModelCategory ModelCategory { get; set; }
        public Boolean IsAccessory { get; set; }
        public DateTime MfgDiscontinuedDate { get; set; }
        public DateTime ServiceDiscontinuedDate { get; set; }
        public Boolean UpdateModelIDForEquipment { get; set; }

        /// <summary>
        /// With these defaults a fresh model saves as a new, non-metered, non-host, non-accessory
        /// record. Make and ModelCategory are created so that their IDs can be read without null
        /// checks.
        /// </summary>
        public ESN_Model() {
            ModelID = DG.DB.Utils.Basic.IDNull;
            UpdateModelIDForEquipment = false;
            IsHost = false;
            IsAccessory = false;
            Metered = false;
            Make = new ESN_Make();
            ModelCategory = new ESN_ModelCategory();
        }

        /// <summary>
        /// Columns added before the isNewModel branch are written on both insert and update.
        /// Active, Description, Remarks and the service-call defaults are set only when the row is
        /// created, so an update leaves them as stored.
        /// </summary>
        public AddOrUpdateModelResponse AddOrUpdateModel(string sCreator) {

            AddOrUpdateModelResponse response = new AddOrUpdateModelResponse();

            Boolean isNewModel = (this.ModelID == DG.DB.Utils.Basic.IDNull);

            Boolean bLocalTrans = false;

            try {
                Connection.BeginTrans("AddOrUpdateModelTrans", ref bLocalTrans);
                SQLStatement stmt = new SQLStatement();

                stmt.Reset("ICModels");
                stmt.addString("Model", this.Model);
                // Both IDs are written as they stand, so the make must already have been saved for
                // MakeID to hold a real value.
                stmt.addInt("MakeID", Make.MakeID);
                stmt.addInt("ModelCategoryID", ModelCategory.ModelCategoryID);
                stmt.addBool("IsHost", IsHost);
                stmt.addBool("IsAccessory", IsAccessory);
                stmt.addBool("IsMetered", Metered);
                stmt.addZNDate("IntroductionDate", IntroductionDate);
                stmt.addZNDate("MfgDiscontinuedDate", MfgDiscontinuedDate);
                stmt.addZNDate("ServiceDiscontinuedDate", ServiceDiscontinuedDate);                                          
                stmt.addString("UpdatorID", sCreator);
                stmt.addPreparedString("LastUpdate", "GETDATE()");

                if (isNewModel) {
                    stmt.addBool("Active", true);
                    // An empty or null Description falls back to the model name, e.g. model "X200"
                    // with no description stores "X200" in both columns.
                    stmt.addString("Description", string.IsNullOrEmpty(this.Description) ? this.Model : this.Description);
                    stmt.addBool("RequireMeteronServiceCalls", false);
                    stmt.addString("MeterInstructions", string.Empty);
                    stmt.addZNInt("PriorityID", DG.DB.Utils.Basic.IDNull);
                    stmt.addDouble("PriorityWeight", 0);
                    stmt.addBool("UseSystemCBCAParams", true);
                    stmt.addInt("CANoCalls", 0);
                    stmt.addInt("CANoClicks", 0);
                    stmt.addInt("CANoDays", 0);
                    stmt.addInt("CBNoDays", 0);
                    stmt.addInt("CBNoClicks", 0);
                    stmt.addString("Remarks", string.Empty);
                    stmt.addZNInt("NoteID", DG.DB.Utils.Basic.IDNull);
                    stmt.addInt("NoteFlag", 0);
                    stmt.addString("CreatorID", sCreator);
                    stmt.addPreparedString("CreateDate", "GETDATE()");
                    // The insert's return value becomes ModelID, so after a successful call the
                    // object identifies the saved row.
                    this.ModelID = Connection.ExecuteStatement(stmt, SQLStatement.StatementType.Insert, true);
                } else {
                    stmt.Where.Append("ModelID = [@ModelID]");
                    stmt.Where.addInt("@ModelID", ModelID);
                    Connection.ExecuteStatement(stmt, SQLStatement.StatementType.Update, false);
                }

                Connection.CommitTrans("AddOrUpdateModelTrans", ref bLocalTrans);

                response.IsSuccess = true;
                response.ResponseMessage = isNewModel ? ResStrings.MODEL_CREATED : ResStrings.MODEL_UPDATED;
                return response;
            } catch (Exception e) {
                response.IsSuccess = false;
                response.ResponseMessage = e.Message;
                return response;
            } finally {
                if (bLocalTrans) {
                    Connection.RollbackTrans("AddOrUpdateModelTrans", true);
                }
            }
        }       
    }//Model
}
