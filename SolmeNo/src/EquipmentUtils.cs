/*
 * Static data-access helpers for equipment records, built on the DG.DB layer. Most methods build a
 * parameterized SQLString or a stored-procedure Command, run it through Connection, walk the
 * Results with HasMoreRecords and MoveNext, copy the columns into ESN_ model objects, and close
 * the results before returning. The methods that write wrap their update in a named transaction,
 * which they roll back before rethrowing on error. GetMachinePerformance is the largest path: it
 * reads one procedure's result sets in a fixed order into pipe-delimited files in a dated folder,
 * then zips the files and sends the archive on with Utils.FtpDataFiles. Lookups signal "not found"
 * in different ways: null, an empty list, an Error property, or an exception.
 */
using DG.DB.Utils;
using SolmeNo.Resources;
using System;
using System.Collections.Generic;
using DG.DB;
using System.Reflection;
using System.IO;
using Ionic.Zip;
using QuaroVik.Models;
using System.Linq;
using System.Web;
using Tamir.SharpSsh;

namespace SolmeNo
{
	/// <summary>
	/// Has only static methods and no fields, so it keeps no state between calls. All connection
	/// and transaction work goes through the shared Connection class.
	/// </summary>
	public class EquipmentUtils
    {


        #region - BuildQueries -

        /// <summary>
        /// Gets the IDs of all equipment at a location
        /// </summary>
        /// <param name="locationNumber"></param>
        /// <returns></returns>
        public static List<int> GetEquipmentByLocation(string locationNumber)
        {
            // Starts empty and is returned empty when the query fails or matches no rows.
            List<int> retList = new List<int>();
            // The location number is first turned into a customer ID with CustomerUtils. Equipment
            // is then matched on LocationID, so the number is treated as the customer at the
            // equipment's location, not the owning customer.
            int locationID = CustomerUtils.GetCustomerId(locationNumber);

            SQLString sql = new SQLString();
            sql.Append("SELECT EquipmentID FROM SCEquipments WHERE LocationID = [@LocationID]");
            sql.addInt("@LocationID", locationID);
            Results rs;
            // Rows are read only when the execute call reports success. Either way, control
            // reaches CloseResults with whatever rs the out parameter received.
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    retList.Add(rs.NZFieldValueInt("EquipmentID"));
                    rs.MoveNext();
                }
            }
            // Called on both the success and the failure path, so the results handle is released
            // before the list is returned.
            Connection.CloseResults(rs);
            return retList;
        }

        #region - BuildAssetList -

        /// <summary>
        /// Builds the asset list.
        /// </summary>
        public static List<ESN_AssetList> BuildAssetList(string EquipmentNumber, string Make, string Model, string SerialNumber, string MACAddress, string CustomerNumber, bool Include)
        {
            // Every filter is passed to the stored procedure unchanged, so the procedure decides
            // how blank or null filters behave.
            List<ESN_AssetList> retList = new List<ESN_AssetList>();

            Command cSQL = new Command();
            cSQL.SetProcedure("_esn.ESN_GetAssetList");
            cSQL.AddString("@vs_EquipmentNumber", EquipmentNumber);
            cSQL.AddString("@vs_Make", Make);
            cSQL.AddString("@vs_Model", Model);
            cSQL.AddString("@vs_SerialNumber", SerialNumber);
            cSQL.AddString("@vs_MacAddress", MACAddress);
            cSQL.AddString("@vs_CustomerNumber", CustomerNumber);
            // The Include flag travels as @vi_IncludeDateInfo. Which date columns the procedure
            // returns when it is false is not decided here.
            cSQL.AddBool("@vi_IncludeDateInfo", Include);
            Results rs;
            if (Connection.ExecuteCommandWithRs(cSQL, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    ESN_AssetList assetDetail = new ESN_AssetList();

                    // AssetID and AuxiliaryID both read the EquipmentNumber column, so the two
                    // always hold the same value.
                    assetDetail.AssetID = rs.NZFieldValueString("EquipmentNumber");
                    assetDetail.AuxiliaryID = rs.NZFieldValueString("EquipmentNumber");
                    assetDetail.Make = rs.NZFieldValueString("Make");
                    assetDetail.Model = rs.NZFieldValueString("Model");
                    assetDetail.SerialNumber = rs.NZFieldValueString("SerialNumber");
                    assetDetail.MACAddress = rs.NZFieldValueString("MACAddress");
                    assetDetail.CustomerNumber = rs.NZFieldValueString("CustomerNumber");
                    assetDetail.CustomerName = rs.NZFieldValueString("CustomerName");
                    assetDetail.Active = rs.NZFieldValueBool("Active");
                    // This date and the four "last" dates below go through
                    // SetDateTimeToNullIfDateTimeMin, so DateTime.MinValue becomes null.
                    // CreateDate and UpdateDate keep the raw value, and UpdateDate is filled from
                    // the LastUpdate column.
                    assetDetail.InstallDate = rs.NZFieldValueDateTime("InstallDate").SetDateTimeToNullIfDateTimeMin();
                    assetDetail.CreateDate = rs.NZFieldValueDateTime("CreateDate");
                    assetDetail.UpdateDate = rs.NZFieldValueDateTime("LastUpdate");
                    assetDetail.LastServiceCallDate = rs.NZFieldValueDateTime("LastServiceCallDate").SetDateTimeToNullIfDateTimeMin();
                    assetDetail.LastContractInvoiceDate = rs.NZFieldValueDateTime("LastContractInvoiceDate").SetDateTimeToNullIfDateTimeMin();
                    assetDetail.LastSupplyInvoiceDate = rs.NZFieldValueDateTime("LastSupplyInvoiceDate").SetDateTimeToNullIfDateTimeMin();
                    assetDetail.LastServiceInvoiceDate = rs.NZFieldValueDateTime("LastServiceInvoiceDate").SetDateTimeToNullIfDateTimeMin(); ;


                    retList.Add(assetDetail);
                    rs.MoveNext();
                }

            }
            Connection.CloseResults(rs);
            return retList;
        }

        #endregion - BuildAssetList -


        /// <summary>
        /// Save a ESN_Equipment IP and/or MAC Address
        /// </summary>
        /// <param name="eq"></param>
        public static void saveEquipmentIPMacAddresses(ESN_Equipment eq)
        {
            try
            {
                // The transaction name "saveEquipment" is also used by
                // UpdateEquipmentLocationRemarks. Begin, commit and rollback must all pass the
                // same name to act on the same transaction.
                Connection.BeginTrans("saveEquipment");

                SQLStatement sql = new SQLStatement("SCEquipments");
                // A column enters the SET list only when its value is non-empty. Passing null or
                // "" leaves the stored value unchanged, so this method cannot clear either
                // address.
                if (!string.IsNullOrEmpty(eq.MacAddress))
                {
                    sql.addString("MACAddress", eq.MacAddress);
                }
                if (!string.IsNullOrEmpty(eq.IPAddress))
                {
                    sql.addString("IPAddress", eq.IPAddress);
                }

                // The WHERE clause limits the update to the one row whose EquipmentID matches the
                // object passed in.
                sql.Where.Append("EquipmentID=[@EquipmentID]");
                sql.Where.addInt("@EquipmentID", eq.EquipmentID);

                Connection.ExecuteStatement(sql, SQLStatement.StatementType.STATE_UPDATE);

                Connection.CommitTrans("saveEquipment");
            }
            catch (System.Exception e)
            {
                // Any failure in the update or commit rolls back the named transaction before the
                // exception goes back to the caller.
                Connection.RollbackTrans("saveEquipment");
                throw e;
            }
        }

        /// <summary>
        /// Save Equipment Custom Properties
        /// </summary>
        /// <param name="equipment"></param>
        /// <param name="userName"></param>
        public static void SaveEquipmentCustomProperties(ESN_Equipment equipment, string userName)
        {
            // A null or empty property list returns before a transaction is opened, so nothing is
            // written.
            if (equipment.CustomProperties == null || equipment.CustomProperties.Count == 0)
                return;

            try
            {
                // One transaction covers every property in the list. A failure on any property
                // also undoes the properties written earlier in the loop.
                Connection.BeginTrans("SaveEquipmentCustomProperties");

                foreach (ESN_CustomProperty customProperty in equipment.CustomProperties)
                {
                    //confirm the attribute exists
                    SQLStatement sql = new SQLStatement("SCEquipmentCustomProperties");
                    // TextVal is the only column set on the update path. Calling Trim on a null
                    // Value throws, and the catch then rolls back the whole set.
                    sql.addString("TextVal", customProperty.Value.Trim());

                    // Stays 0 when the property already has an ID. It is only read on the insert
                    // branch, which that path never reaches.
                    int attributeID = 0;
                    // A property with no ID is matched by attribute name. Its ID is then filled in
                    // from the existing row for this machine, or set to 0 when there is none. An
                    // unknown name rolls back the whole set and returns.
                    if (customProperty.ID <= 0)
                    {
                        attributeID = Utils.getIDFromNumber("SHAttributes", "SHAttributeID", "AttributeName", customProperty.Name);
                        if (attributeID == 0)
                        {
                            Connection.RollbackTrans("SaveEquipmentCustomProperties");
                            return;
                        }

                        // This writes back into the caller's object. After the call, a property
                        // that started with ID 0 may carry the existing row's
                        // EquipmentCustomPropertyID.
                        customProperty.ID = CustomPropertyExistsForEquipment(equipment.EquipmentID, attributeID);
                    }

                    // Example: a property with ID 0 whose name resolves to attribute 12, with no
                    // existing row, comes back as ID 0 and takes the insert branch with
                    // SHAttributeId 12. If a row already exists, its ID is used to update the
                    // value in place.
                    if (customProperty.ID > 0)
                    {
                        sql.Where.Append("EquipmentCustomPropertyId=[@EquipmentCustomPropertyId]");
                        sql.Where.addInt("@EquipmentCustomPropertyId", customProperty.ID);

                        Connection.ExecuteStatement(sql, SQLStatement.StatementType.STATE_UPDATE);
                    }
                    else
                    {
                        // The insert links the value to the attribute and the equipment and
                        // records the user name as CreatorId.
                        sql.addInt("SHAttributeId", attributeID);
                        sql.addInt("EquipmentId", equipment.EquipmentID);
                        sql.addString("CreatorId", userName);

                        Connection.ExecuteStatement(sql, SQLStatement.StatementType.STATE_INSERT);

                    }
                }

                // Committed only after every property in the list has been written.
                Connection.CommitTrans("SaveEquipmentCustomProperties");
            }
            catch (System.Exception e)
            {
                Connection.RollbackTrans("SaveEquipmentCustomProperties");
                throw e;
            }
        }

        /// <summary>
        /// Returns the EquipmentCustomPropertyID for this equipment and attribute pair, or 0 when
        /// the query does not succeed. The local variable holds that property ID despite its name.
        /// </summary>
        public static int CustomPropertyExistsForEquipment(int equipID, int attributeID)
        {
            int customerID = 0;
            SQLString sql = new SQLString();
            sql.Append("SELECT EquipmentCustomPropertyID FROM SCEquipmentCustomProperties WHERE EquipmentID = [@EquipmentID] and SHAttributeId = [@AttributeID]");
            sql.addInt("@EquipmentID", equipID);
            sql.addInt("@AttributeID", attributeID);
            Results rs;
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                // Only the current (first) row is read, so if several rows share the pair, the
                // first one's ID is returned.
                if (rs.FieldValueInt("EquipmentCustomPropertyID") > 0)
                    customerID = rs.FieldValueInt("EquipmentCustomPropertyId");
            }
            Connection.CloseResults(rs);
            return customerID;
        }

        /// <summary>
        /// Get Equipment by EquipmentNumber 
        /// </summary>
        /// <param name="sEquipmentNumber"></param>
        /// <returns></returns>
        public static ESN_Equipment GetEquipment(string sEquipmentNumber)
        {
            // Blank model and serial values send the lookup down the equipment-number branch of
            // the three-argument overload.
            return EquipmentUtils.GetEquipment(sEquipmentNumber, "", "");
        }

        /// <summary>
        /// Get Equipment by Model and Serial
        /// </summary>
        /// <param name="sModel"></param>
        /// <param name="sSerial"></param>
        /// <returns></returns>
        public static ESN_Equipment GetEquipment(string sModel, string sSerial)
        {
            // A blank equipment number forces the serial-and-model branch of the three-argument
            // overload.
            return EquipmentUtils.GetEquipment("", sModel, sSerial);
        }

        /// <summary>
        /// Get Equipment
        /// </summary>
        /// <param name="sEquipmentNumber"></param>
        /// <param name="sModel"></param>
        /// <param name="sSerial"></param>
        /// <returns></returns>
        public static ESN_Equipment GetEquipment(string sEquipmentNumber, string sModel, string sSerial)
        {
            // Every join is an inner join, so equipment with no matching model, make, customer or
            // technician row (for example a null TechnicianID) is never returned. Customer is
            // joined on CustomerID, not LocationID.
            SQLString sql = new SQLString(@"SELECT DISTINCT e.EquipmentID, e.EquipmentNumber, e.IsMetered, e.Active
, mk.Make, m.Model, e.SerialNumber, e.MACAddress, e.IPAddress, cu.CustomerNumber, a.AgentNumber AS TechnicianNumber
FROM   SCEquipments e
JOIN   ICModels     m  ON m.ModelID = e.ModelID 
JOIN   ICMakes      mk ON mk.MakeID = m.MakeID 
JOIN   ARCustomers  cu ON cu.CustomerID = e.CustomerID 
JOIN   SHAgents     a  ON a.AgentID = e.TechnicianID
");
            // The equipment number takes precedence: when it is non-blank, model and serial are
            // ignored. When it is blank, both serial and model are bound as given, even if they
            // are blank too.
            if (!String.IsNullOrWhiteSpace(sEquipmentNumber))
            {
                sql.Append("WHERE e.EquipmentNumber = [@EquipmentNumber]\n");
                sql.addString("@EquipmentNumber", sEquipmentNumber);
            }
            else
            {
                sql.Append("WHERE e.SerialNumber = [@Serial]\nAND m.Model = [@Model]\n");
                sql.addString("@Serial", sSerial);
                sql.addString("@Model", sModel);
            }

            Results rs;
            // A successful execute is taken as "found", and only the current row is copied.
            // EquipmentExists relies on the null returned otherwise.
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                ESN_Equipment equipment = new ESN_Equipment();
                equipment.EquipmentID = rs.NZFieldValueID("EquipmentID");
                equipment.EquipmentNumber = rs.NZFieldValueString("EquipmentNumber");
                equipment.IsMetered = rs.NZFieldValueBool("IsMetered");
                equipment.IsActive = rs.NZFieldValueBool("Active");
                equipment.Make = rs.NZFieldValueString("Make");
                equipment.Model = rs.NZFieldValueString("Model");
                equipment.SerialNumber = rs.NZFieldValueString("SerialNumber");
                equipment.MacAddress = rs.NZFieldValueString("MACAddress");
                equipment.IPAddress = rs.NZFieldValueString("IPAddress");
                equipment.CustomerNumber = rs.NZFieldValueString("CustomerNumber");
                equipment.TechnicianNumber = rs.NZFieldValueString("TechnicianNumber");
                Connection.CloseResults(rs);
                return equipment;
            }

            Connection.CloseResults(rs);
            return null;
        }

        public static ESN_Equipment GetEquipmentAdditionalRecord(int equipmentId)
        {
            // A new object is always returned, never null. When a query yields nothing, its fields
            // stay at their defaults.
            ESN_Equipment esnEquipment = new ESN_Equipment();

            // Item data and condition are fetched by separate queries. Equipment with no
            // ConditionID, or no matching condition row, still gets its install date and item;
            // only EquipmentCondition stays unset.
            var sql = new SQLString(@"SELECT DISTINCT e.InstallDate, i.Item, i.Description
FROM   SCEquipments e
JOIN   ICItems      i ON i.ItemID = e.ItemID 
WHERE e.EquipmentID=[@EquipmentID]");
            sql.addInt("@EquipmentID", equipmentId);

            var conditionSql = new SQLString(@"SELECT c.ConditionName FROM SCEquipments e 
INNER JOIN SCEquipmentConditions c on e.ConditionID = c.SCEquipmentConditionID 
WHERE e.EquipmentID=[@EquipmentID]");
            conditionSql.addInt("@EquipmentID", equipmentId);

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                esnEquipment.Installdate = rs.NZFieldValueDateTime("InstallDate");
                esnEquipment.Item = rs.NZFieldValueString("Item");
                esnEquipment.ItemDescription = rs.NZFieldValueString("Description");
                Connection.CloseResults(rs);
            }

            Results conditionRs;
            if (Connection.ExecuteSQLStringWithRs(conditionSql, out conditionRs))
            {
                esnEquipment.EquipmentCondition = conditionRs.NZFieldValueString("ConditionName");
                Connection.CloseResults(conditionRs);
            }
            Connection.CloseResults(conditionRs);
            Connection.CloseResults(rs);

            return esnEquipment;
        }


        /// <summary>
        /// Searches for Make, Model, Serial number that return Distinct results
        /// </summary>
        /// <param name="make"></param>
        /// <param name="model"></param>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        public static ESN_Equipment FindDistinctEquipment(string make, string model, string serialNumber)
        {
            ESN_Equipment retVal = null;

            Results rs;
            SQLString sql = new SQLString();
            // Holds "WHERE  " until the first filter is added and "AND    " after it, so the
            // filters chain. Example: with make blank, model X and serial 123, the text becomes
            // "WHERE  mo.Model = ..." followed by "AND    eq.SerialNumber = ...".
            string where = "WHERE  ";
            sql.Append("SELECT DISTINCT eq.EquipmentID, eq.EquipmentNumber, eq.IsMetered, eq.Active, mk.Make, mo.Model, eq.SerialNumber, eq.MACAddress, eq.IPAddress, cu.CustomerNumber, a.AgentNumber AS TechnicianNumber\n" +
"FROM   SCEquipments eq\n" +
"JOIN   ICModels     mo ON eq.ModelID = mo.ModelID\n" +
"JOIN   ICMakes      mk ON mo.MakeID = mk.MakeID\n" +
"JOIN   ARCustomers  cu ON cu.CustomerID = eq.CustomerID\n" +
"JOIN   SHAgents     a  ON eq.TechnicianID = a.AgentID\n");

            // Each filter is added only when non-blank. With all three blank, no WHERE clause is
            // added and the query spans every equipment row that passes the joins.
            if (!String.IsNullOrWhiteSpace(make))
            {
                sql.Append(where + "mk.Make=[@Make]\n");
                sql.addString("@Make", make);
                where = "AND    ";
            }
            if (!String.IsNullOrWhiteSpace(model))
            {
                sql.Append(where + "mo.Model = [@Model]\n");
                sql.addString("@Model", model);
                where = "AND    ";
            }
            if (!String.IsNullOrWhiteSpace(serialNumber))
            {
                sql.Append(where + "eq.SerialNumber = [@SerialNumber]\n");
                sql.addString("@SerialNumber", serialNumber);
                where = "AND    ";
            }

            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                // Only exactly one row produces a result. Zero rows and several rows both return
                // null, so the caller cannot tell "ambiguous" from "missing".
                if (rs.RecordCount() == 1)
                {
                    retVal = new ESN_Equipment();
                    retVal.EquipmentID = rs.NZFieldValueID("EquipmentID");
                    retVal.EquipmentNumber = rs.NZFieldValueString("EquipmentNumber");
                    retVal.IsMetered = rs.NZFieldValueBool("IsMetered");
                    retVal.IsActive = rs.NZFieldValueBool("Active");
                    retVal.Make = rs.NZFieldValueString("Make");
                    retVal.Model = rs.NZFieldValueString("Model");
                    retVal.SerialNumber = rs.NZFieldValueString("SerialNumber");
                    retVal.MacAddress = rs.NZFieldValueString("MACAddress");
                    retVal.IPAddress = rs.NZFieldValueString("IPAddress");
                    retVal.CustomerNumber = rs.NZFieldValueString("CustomerNumber");
                    retVal.TechnicianNumber = rs.NZFieldValueString("TechnicianNumber");
                }
                Connection.CloseResults(rs);
            }

            Connection.CloseResults(rs);

            return retVal;
        }

        /// <summary>
        /// Get Equipment Custom Properties
        /// </summary>
        /// <param name="equipmentID"></param>
        /// <returns></returns>
        public static List<ESN_CustomProperty> LoadEquipmentCustomProperties(int equipmentID)
        {
            try
            {
                SQLString sql = new SQLString();
                // Columns are aliased Name and Value so the reader below can use those names.
                sql.Append("SELECT AttributeName [Name], TextVal[Value] ");
                sql.Append(" FROM SCEquipments sce ");
                sql.Append(" INNER JOIN SCEquipmentCustomProperties scc ON scc.EquipmentID = sce.EquipmentID ");
                sql.Append(" INNER JOIN ShAttributes sha ON sha.ShAttributeID = scc.ShAttributeID ");
                sql.Append(" WHERE sce.EquipmentID = [@EquipmentID] ");
                sql.addInt("@EquipmentID", equipmentID);

                Results rsProperties;
                // Empty when the equipment has no custom properties or the query does not succeed.
                List<ESN_CustomProperty> equipmentProperties = new List<ESN_CustomProperty>();
                if (Connection.ExecuteSQLStringWithRs(sql, out rsProperties))
                {
                    while (rsProperties.HasMoreRecords())
                    {
                        ESN_CustomProperty customProperty = new ESN_CustomProperty();
                        customProperty.Name = rsProperties.FieldValueString("Name");
                        customProperty.Value = rsProperties.FieldValue("Value").ToString();
                        equipmentProperties.Add(customProperty);
                        rsProperties.MoveNext();
                    }
                }
                Connection.CloseResults(rsProperties);
                return equipmentProperties;
            }
            catch (System.Exception e)
            {
                // Every failure surfaces as a plain Exception whose message is prefixed with the
                // method name.
                throw new System.Exception("EquipmentUtils.LoadEquipmentCustomProperties, " + e.Message);
            }
        }

        /// <summary>
        /// Get Equipment Custom Property
        /// </summary>
        /// <param name="equipmentId"></param>
        /// <param name="attributeName"></param>
        /// <returns></returns>
        public static ESN_CustomProperty LoadEquipmentCustomProperty(int equipmentId, string attributeName)
        {
            try
            {
                SQLString sql = new SQLString();
                sql.Append("SELECT AttributeName [Name], TextVal[Value] ");
                sql.Append(" FROM SCEquipments sce ");
                sql.Append(" INNER JOIN SCEquipmentCustomProperties scc ON scc.EquipmentID = sce.EquipmentID ");
                sql.Append(" INNER JOIN ShAttributes sha ON sha.ShAttributeID = scc.ShAttributeID ");
                sql.Append(" WHERE sce.EquipmentID = [@EquipmentID] ");
                sql.Append(" AND sha.AttributeName = [@AttributeName] ");
                sql.addInt("@EquipmentID", equipmentId);
                sql.addString("@AttributeName", attributeName);

                Results rsProperties;
                // Created before the query, so a non-null object is returned even when nothing
                // matches. Its Name and Value then stay at their defaults.
                ESN_CustomProperty customProperty = new ESN_CustomProperty();
                if (Connection.ExecuteSQLStringWithRs(sql, out rsProperties))
                {
                    // Only the first row is read, so if several custom property rows share the
                    // attribute name, only the first is returned.
                    rsProperties.MoveFirst();
                    customProperty.Name = rsProperties.FieldValueString("Name");
                    customProperty.Value = rsProperties.FieldValue("Value").ToString();

                }
                Connection.CloseResults(rsProperties);
                return customProperty;
            }
            catch (System.Exception e)
            {
                throw new System.Exception("EquipmentUtils.LoadEquipmentCustomProperty, " + e.Message);
            }
        }

        public static void SaveEquipmentCustomProperty(string equipmentNumber, ESN_CustomProperty customProperty)
        {
            ESN_Equipment equipment = EquipmentUtils.GetEquipment(equipmentNumber);
            equipment.CustomProperties = new List<ESN_CustomProperty>();
            
        }

        public static ESN_AssetCustomer FindBillToAssetCustomer(string equipmentNumber)
        {
            // The bill-to customer is found through the equipment's BillToID. FindAssetCustomer
            // below differs only in joining on LocationID.
            ESN_AssetCustomer retVal = null;
            Results rs;
            String sql = @"SELECT c.CustomerNumber [AssetBillToCustomer]
							FROM ARCustomers c
                            INNER JOIN SCEquipments e ON c.CustomerID = e.BillToID
                            WHERE e.EquipmentNumber = [@EquipmentNumber]";
            SQLString sqlString = new SQLString(sql);
            sqlString.addString("@EquipmentNumber", equipmentNumber);

            if (Connection.ExecuteSQLStringWithRs(sqlString, out rs))
            {
                if (rs.HasMoreRecords())
                {
                    Connection.ExecuteSQLStringWithRs(sqlString, out rs);
                    retVal = new ESN_AssetCustomer();
                    retVal.CustomerNumber = rs.FieldValueString("AssetBillToCustomer");
                }
                else
                {
                    // A query that runs but returns no row throws the same resource message as a
                    // failed query, so callers see one error for both cases.
                    throw new System.Exception(ResErrors.UNABLE_TO_DETERMINE_CUSTOMER_FROM_EQUIPMENT);
                }
                Connection.CloseResults(rs);
            }
            else
            {
                throw new System.Exception(ResErrors.UNABLE_TO_DETERMINE_CUSTOMER_FROM_EQUIPMENT);
            }
            return retVal;
        }

        public static ESN_AssetCustomer FindAssetCustomer(string equipmentNumber)
        {
            // Resolves the customer at the equipment's location by joining on LocationID, and
            // returns its CustomerNumber.
            ESN_AssetCustomer retVal = null;
            Results rs;
            String sql = @"SELECT c.CustomerNumber [AssetCustomerNumber]
							FROM ARCustomers c
                            INNER JOIN SCEquipments e ON c.CustomerID = e.LocationID
                            WHERE e.EquipmentNumber = [@EquipmentNumber]";
            SQLString sqlString = new SQLString(sql);
            sqlString.addString("@EquipmentNumber", equipmentNumber);

            if (Connection.ExecuteSQLStringWithRs(sqlString, out rs))
            {
                if (rs.HasMoreRecords())
                {
                    Connection.ExecuteSQLStringWithRs(sqlString, out rs);
                    retVal = new ESN_AssetCustomer();
                    retVal.CustomerNumber = rs.FieldValueString("AssetCustomerNumber");
                }
                else
                {
                    // Both the empty result and the failed query raise
                    // UNABLE_TO_DETERMINE_CUSTOMER_FROM_EQUIPMENT, so this method never returns
                    // null on these paths.
                    throw new System.Exception(ResErrors.UNABLE_TO_DETERMINE_CUSTOMER_FROM_EQUIPMENT);
                }
                Connection.CloseResults(rs);
            }
            else
            {
                throw new System.Exception(ResErrors.UNABLE_TO_DETERMINE_CUSTOMER_FROM_EQUIPMENT);
            }
            return retVal;
        }

		/// <summary>
		/// Interface into FindEquipmentBySerial
		/// </summary>
		/// <param name="serialNumber"></param>
		/// <exception cref="System.Exception"></exception>
		/// <returns></returns>
		public static ESN_EquipmentBySerial MustFindEquipmentBySerial(string serialNumber)
		{
			// Turns a non-empty Error from FindEquipmentBySerial into an exception carrying that
			// text. The success path returns the same object.
			ESN_EquipmentBySerial retVal = FindEquipmentBySerial(serialNumber);
			if ((!string.IsNullOrEmpty(retVal.Error)))
			{
				throw new System.Exception(retVal.Error);
			}
			return retVal;
		}


		public static ESN_EquipmentBySerial FindEquipmentBySerial(string serialNumber)
		{

			// Always returned, never null. Failures are reported through Error, set to a resource
			// message followed by a space and the serial number.
			ESN_EquipmentBySerial retVal = new ESN_EquipmentBySerial();
			SQLString sql = new SQLString(@"SELECT DISTINCT eq.EquipmentID, 
                                   eq.EquipmentNumber,                                         
                                   eq.SerialNumber                        
                   FROM   SCEquipments eq
                   WHERE eq.SerialNumber = [@SerialNumber]");

			sql.addString("@SerialNumber", serialNumber);

			Results rs;
			if (Connection.ExecuteSQLStringWithRs(sql, out rs))
			{
				// Exactly one equipment row with this serial fills the result directly.
				if (rs.RecordCount() == 1)
				{
					retVal.EquipmentID = rs.FieldValueInt("EquipmentID");
					retVal.EquipmentNumber = rs.FieldValueString("EquipmentNumber");
					retVal.SerialNumber = rs.FieldValueString("SerialNumber");
				}
				else if (rs.RecordCount() > 1)
				{
                    // With several rows for the serial, the search narrows to rows with
                    // attached=0. Example: three rows share a serial and one is unattached, so
                    // that one is returned. If that query runs but does not give exactly one row,
                    // the serial is reported as duplicated.
                    SQLString notAttachedSQL = new SQLString(@"SELECT DISTINCT eq.EquipmentID, 
                                eq.EquipmentNumber,                                         
                                eq.SerialNumber                        
                        FROM   SCEquipments eq
                        WHERE eq.SerialNumber = [@SerialNumber]
                        and eq.attached=0");

                    notAttachedSQL.addString("@SerialNumber", serialNumber);
                    /* Check for equipment not attached */
                    Results rsNotAttached;
                    if (Connection.ExecuteSQLStringWithRs(notAttachedSQL, out rsNotAttached))				
                    {
                        if (rsNotAttached.RecordCount() == 1)
						{
							retVal.EquipmentID = rsNotAttached.FieldValueInt("EquipmentID");
							retVal.EquipmentNumber = rsNotAttached.FieldValueString("EquipmentNumber");
							retVal.SerialNumber = rsNotAttached.FieldValueString("SerialNumber");
						}
						/* else more then one, error */
						else
						{
							retVal.SerialNumber = serialNumber;
							retVal.Error = ResErrors.MULTIPLE_SERIAL_NUMBERS_EXIST + " " + serialNumber;
						}
                        Connection.CloseResults(rsNotAttached);
                    }
                    /* else no record found, error */
                    else
                    {
                        retVal.SerialNumber = serialNumber;
                        retVal.Error = ResErrors.EQUIPMENT_RECORD_DOES_NOT_EXIST + " " + serialNumber;
                    }
				}
				Connection.CloseResults(rs);
			}
			else
			{
                // When the first query does not succeed, the serial is reported as not existing. A
                // successful query with zero rows matches neither count branch, so the object
                // comes back with no ID, number, serial or Error set.
                retVal.SerialNumber = serialNumber;
				retVal.Error = ResErrors.EQUIPMENT_RECORD_DOES_NOT_EXIST + " " + serialNumber;
			}

			Connection.CloseResults(rs);
			return retVal;
		}

        /// <summary>
        /// Will return a bool if equipment exists
        /// </summary>
        /// <param name="equipmentNumber"></param>
        /// <returns></returns>
        public static bool EquipmentExists(string equipmentNumber)
        {
            // True exactly when GetEquipment by number returns non-null, so its inner joins also
            // apply here.
            return GetEquipment(equipmentNumber) != null;
        }

        public static List<ESN_Equipment> GetEquipmentWithMoreDetail(string sEquipmentNumber)
        {
            return GetEquipmentWithMoreDetail(sEquipmentNumber, "", "");
        }

        public static List<ESN_Equipment> GetEquipmentWithMoreDetail(string sModel, string sSerial)
        {
            return GetEquipmentWithMoreDetail("", sModel, sSerial);
        }
            
        /// <summary>
        /// Both public overloads lead here. The first blanks model and serial; the second blanks
        /// the equipment number.
        /// </summary>
        private static List<ESN_Equipment> GetEquipmentWithMoreDetail(string sEquipmentNumber, string sModel, string sSerial)
        {
            List<ESN_Equipment> retVal = new List<ESN_Equipment>();
            SQLString sql = new SQLString(@"SELECT DISTINCT e.EquipmentID, e.EquipmentNumber, e.IsMetered, e.Active");

				sql.Append(", mk.Make, m.Model, e.SerialNumber, e.MACAddress");
				sql.Append(", c.CustomerNumber, e.InstallDate, cc.ContractCode, i.Item, a.AgentNumber, e.Location");

            sql.Append(" FROM SCEquipments e ");
            sql.Append("INNER JOIN ICModels m ON m.ModelID = e.ModelID ");
            sql.Append("INNER JOIN ICMakes mk ON mk.MakeID = m.MakeID ");
            // The customer is joined on ISNULL(LocationID, CustomerID), so the location customer
            // is used when set and the owning customer otherwise.
            sql.Append("INNER JOIN ARCustomers c ON c.CustomerID = ISNULL(e.LocationID,e.CustomerID) ");
				sql.Append("INNER JOIN ICItems i ON i.ItemID = e.ItemID ");
				// Contract data comes through left joins limited to ContractDetailTypeID 1, so
				// ContractCode is empty when there is no such contract. Equipment on several such
				// contracts yields several rows, and DISTINCT only merges identical ones.
				sql.Append("LEFT JOIN SCContractDetails cd ON cd.EquipmentID = e.EquipmentID AND cd.ContractDetailTypeID = 1 ");
				sql.Append("LEFT JOIN SCContracts ct ON ct.ContractID = cd.ContractID ");
				sql.Append("LEFT JOIN SCContractCodes cc ON cc.ContractCodeID = ct.ContractCodeID ");
				// This inner join excludes equipment with no matching technician row.
				sql.Append("INNER JOIN SHAgents a ON a.AgentID = e.TechnicianID ");
            
			// Same precedence as GetEquipment: a non-blank equipment number overrides model and
			// serial.
			if (!String.IsNullOrWhiteSpace(sEquipmentNumber))
            {
                sql.Append("WHERE e.EquipmentNumber = [@EquipmentNumber] ");
                sql.addString("@EquipmentNumber", sEquipmentNumber);
            }
            else
            {
                sql.Append("WHERE e.SerialNumber = [@Serial] ");
                sql.Append("  AND m.Model = [@Model] ");
                sql.addString("@Serial", sSerial);
                sql.addString("@Model", sModel);
            }

            Results rs;
            // A successful query returns a list that may be empty; a failed one returns null.
            // Callers have to handle both.
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    ESN_Equipment equipment = new ESN_Equipment();
                    equipment.EquipmentID = rs.NZFieldValueID("EquipmentID");
                    equipment.EquipmentNumber = rs.NZFieldValueString("EquipmentNumber");
                    equipment.IsMetered = rs.NZFieldValueBool("IsMetered");
                    equipment.IsActive = rs.NZFieldValueBool("Active");
                    equipment.Make = rs.NZFieldValueString("Make");
                    equipment.Model = rs.NZFieldValueString("Model");
                    equipment.SerialNumber = rs.NZFieldValueString("SerialNumber");
                    equipment.MacAddress = rs.NZFieldValueString("MACAddress");
                    equipment.CustomerNumber = rs.NZFieldValueString("CustomerNumber");
						  equipment.Installdate = rs.NZFieldValueDateTime("InstallDate");
						  equipment.ContractCode = rs.NZFieldValueString("ContractCode");
						  equipment.Item = rs.NZFieldValueString("Item");
						  equipment.TechnicianNumber = rs.NZFieldValueString("AgentNumber");
						  equipment.Location = rs.NZFieldValueString("Location");
                    retVal.Add(equipment);

                    rs.MoveNext();
                }

                Connection.CloseResults(rs);
                return retVal;
            }

            Connection.CloseResults(rs);
            return null;
        }

        public static List<ESN_EquipmentContract> GetContracts(int equipmentId)
        {
            List<ESN_EquipmentContract> retValue = new List<ESN_EquipmentContract>();
            SQLString sql = new SQLString();
            // BillCode prefers the contract detail's own bill code and falls back to the
            // contract's. Example: when cd.BillCodeID is null, the left join to bc yields null and
            // ISNULL takes bcc.BillCode.
            sql.Append(@"SELECT sc.ContractNumber, cc.ContractCode, BillCode = ISNULL(bc.BillCode, bcc.BillCode)
FROM SCContractDetails cd
INNER JOIN SCContracts sc ON cd.ContractID=sc.ContractID
INNER JOIN SCContractCodes cc ON sc.ContractCodeID=cc.ContractCodeID
INNER JOIN SCBillCodes bcc ON sc.BillCodeID = bcc.BillCodeID
LEFT JOIN SCBillCodes bc ON cd.BillCodeID = bc.BillCodeID
WHERE cd.EquipmentID=[@EquipmentID]");
            sql.addInt("@EquipmentID", equipmentId);
            Results rs;
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    // The ContractCode column is stored in ContractType.
                    ESN_EquipmentContract equipContract = new ESN_EquipmentContract()
                    {
                        ContractNumber = rs.NZFieldValueString("ContractNumber"),
                        ContractType = rs.NZFieldValueString("ContractCode"),
                        BillCode = rs.NZFieldValueString("BillCode")
                };
                    retValue.Add(equipContract);
                    rs.MoveNext();
                }
                Connection.CloseResults(rs);
            }
            // Empty when the query fails or the equipment has no contract details.
            return retValue;
        }

        public static bool ValidateEquipmentIsOnOpenCall(string sEquipmentNumber, string sCallNumber, ref int iCallID)
        {
            SQLString sql = new SQLString("SELECT c.CallID FROM SCCalls c ");
            sql.Append("INNER JOIN SCEquipments e ON e.EquipmentID = c.EquipmentID ");
            sql.Append("WHERE e.EquipmentNumber = [@EquipmentNumber] AND c.CallNumber = [@CallNumber] ");
            sql.Append("AND c.Status NOT IN ('X','I')");
            sql.addString("@EquipmentNumber", sEquipmentNumber);
            sql.addString("@CallNumber", sCallNumber);

            Results rs;
            // Both a successful execute and at least one row are required. iCallID is assigned
            // only on the true path and keeps the caller's value otherwise.
            if (Connection.ExecuteSQLStringWithRs(sql, out rs) && rs.HasMoreRecords())
            {
                iCallID = rs.FieldValueID("CallID");
                Connection.CloseResults(rs);
                return true;
            }

            Connection.CloseResults(rs);
            return false;
        }

        public static bool ValidateLastFMAuditAttribute()
        {
            // Only checks that an attribute with this fixed name exists, through
            // Utils.AttributeExists.
            return Utils.AttributeExists("Last FMAudit");
        }

        public static List<ESN_EquipmentTrackingConfig> GetEquipmentTrackingConfigList()
        {
            List<ESN_EquipmentTrackingConfig> retValue = new List<ESN_EquipmentTrackingConfig>();
            SQLString sql = new SQLString("SELECT c.ShTrackingConfigID, c.TrackingConfigName, c.Description, c.IsActive ");
            sql.Append("FROM ShTrackingConfigs c ");
            // Only configurations in tracking group 1 are listed.
            sql.Append("WHERE c.ShTrackingGroupID = 1 ");
            Results rs;
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    ESN_EquipmentTrackingConfig config = new ESN_EquipmentTrackingConfig();
                    // ID and name use the plain field readers, while Description and IsActive use
                    // the NZ-prefixed readers.
                    config.ShTrackingConfigID = rs.FieldValueID("ShTrackingConfigID");
                    config.TrackingConfigName = rs.FieldValueString("TrackingConfigName");
                    config.Description = rs.NZFieldValueString("Description");
                    config.Active = rs.NZFieldValueBool("IsActive");
                    retValue.Add(config);
                    rs.MoveNext();
                }
            }
            Connection.CloseResults(rs);
            return retValue;
        }

        public static ESN_EquipmentTrackingConfig GetEquipmentTrackingConfig(string sConfigName)
        {
            SQLString sql = new SQLString("SELECT c.ShTrackingConfigID, c.TrackingConfigName, c.Description, c.IsActive ");
            sql.Append("FROM ShTrackingConfigs c ");
            sql.Append("WHERE c.ShTrackingGroupID = 1 ");
            sql.Append("AND c.TrackingConfigName = [@TrackingConfigName] ");
            sql.addString("@TrackingConfigName", sConfigName);
            Results rs;
            // Needs a successful query with at least one row. Only the first matching config is
            // returned, and null is returned otherwise.
            if (Connection.ExecuteSQLStringWithRs(sql, out rs) && rs.HasMoreRecords())
            {
                ESN_EquipmentTrackingConfig config = new ESN_EquipmentTrackingConfig();
                config.ShTrackingConfigID = rs.FieldValueID("ShTrackingConfigID");
                config.TrackingConfigName = rs.FieldValueString("TrackingConfigName");
                config.Description = rs.NZFieldValueString("Description");
                config.Active = rs.NZFieldValueBool("IsActive");
                Connection.CloseResults(rs);
                return config;
            }
            Connection.CloseResults(rs);
            return null;
        }

        public static ESN_GetMachinePerformanceResponse GetMachinePerformance(DateTime dtFromDate, DateTime dtToDate, int iFileFilter, string sArchiveName, 
            string sFTPSite, string sFTPLogin, string sFTPPass)
        {
            // This response is returned on every path. Errors are reported through IsSuccess and
            // ResponseMessage rather than thrown.
            ESN_GetMachinePerformanceResponse response = new ESN_GetMachinePerformanceResponse();
            // The BEIOutputPath app setting chooses the base folder; when it is missing, a BEI
            // folder beside the executing assembly is used. Both branches add today's date as
            // yyyyMMdd and a trailing backslash, so file names below are simply appended.
            string outputPath = System.Configuration.ConfigurationManager.AppSettings["BEIOutputPath"];
            if (String.IsNullOrEmpty(outputPath))
            {
                outputPath = Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "BEI", DateTime.Today.ToString("yyyyMMdd") + "\\");
            }
            else
            {
                outputPath = Path.Combine(outputPath, DateTime.Today.ToString("yyyyMMdd") + "\\");
            }

            try
            {
                // Runs on the same day share one folder. File.CreateText replaces existing files
                // of the same name there.
                if (!Directory.Exists(outputPath))
                {
                    Directory.CreateDirectory(outputPath);
                }
                //init new command and set procedure that should be executed
                Command cSQL = new Command();
                cSQL.SetProcedure("[ESN_GetMachinePerformance]");
                // The where parameters are sent empty, so no customer, equipment, branch or parts
                // filter is applied from here. The date range and iFileFilter are the only inputs.
                cSQL.AddString("@vs_Customer_Where", String.Empty);
                cSQL.AddString("@vs_Equipment_Where", String.Empty);
                cSQL.AddString("@vs_Branch_Where", String.Empty);
                cSQL.AddDateTime("@vd_FromDate", dtFromDate);
                cSQL.AddDateTime("@vd_ToDate", dtToDate);
                cSQL.AddString("@vs_Parts_Where", String.Empty);
                cSQL.AddInt("@vi_IncludeFixPloc", iFileFilter);


                Results rs;
                // The procedure's result sets are read strictly in sequence, and each file block
                // ends with NextResults. The order of the blocks must match the procedure's
                // output; moving or dropping one would shift every later file onto the wrong set.
                if (Connection.ExecuteCommandWithRs(cSQL, out rs))
                {               
                    StreamWriter writer;
                    // FIXPLOC is written only for ALLFILES or ONLY_FIXPLOC. When it is skipped,
                    // the next block reads the first result set as serial data.
                    if (iFileFilter == Consts.MACHINE_PERFORMANCE_ALLFILES || iFileFilter == Consts.MACHINE_PERFORMANCE_ONLY_FIXPLOC)
                    {//dump FIXPLOC
                        writer = File.CreateText(outputPath + "FIXPLOC");
                        // Holds the ItemID of the previous row, starting at 0, so runs of rows for
                        // one item can be joined onto one line.
                        int item = 0;
                        while (rs.HasMoreRecords())
                        {
                            // A row with the same ItemID as the one before adds only
                            // "|warehouse|qty" to the current line. Example: item 7 in consecutive
                            // rows for warehouses A (5) and B (3) ends its line with
                            // "...|A|5|B|3". This only works if the procedure returns rows grouped
                            // by ItemID.
                            if (rs.FieldValueInt("ItemID") == item)
                            {//Additional warehouse records for item..
                                writer.Write(("|" + rs.NZFieldValueString("Warehouse").Trim().ToString() + "|" + rs.NZFieldValueInt("WarehouseQty").ToString()).Replace("\r", " ").Replace("\n", " "));
                            }
                            else
                            {
                                // ItemNumber is written twice, trimmed and then with pipes
                                // replaced. Replacing CR and LF with spaces keeps each record on
                                // one line, and replacing pipes in text fields keeps the delimiter
                                // count fixed.
                                writer.Write((rs.NZFieldValueString("ItemNumber").Trim() + "|" +
                                rs.NZFieldValueString("ItemNumber").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("DESCRIPTION").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("Category").Trim() + "|" +
                                rs.NZFieldValueDouble("AvgCost").ToString("0.00") + "|" +
                                rs.FieldValueDateTime("RecordCreationDate").ToString("MM/dd/yy").Trim() + "|" +
                                rs.NZFieldValueInt("TotalQty").ToString() + "|" +
                                rs.NZFieldValueInt("WarehouseCount").ToString() + "|" +
                                rs.NZFieldValueString("Warehouse").Trim() + "|" +
                                rs.NZFieldValueInt("WarehouseQty").ToString()).Replace("\r", " ").Replace("\n", " "));
                            }
                            item = rs.FieldValueInt("ItemID");

                            rs.MoveNext();
                            // After moving on, a CRLF ends the item's line when the rows run out
                            // or the next row belongs to another item.
                            if (!rs.HasMoreRecords() || rs.FieldValueInt("ItemID") != item)
                            {
                                writer.Write("\r\n");
                            }
                        }

                        writer.Close();
                        writer.Dispose();
                        rs.NextResults();
                    }
                    // Every other file is written for any filter value except ONLY_FIXPLOC.
                    if (iFileFilter != Consts.MACHINE_PERFORMANCE_ONLY_FIXPLOC)
                    {
                        // FIXSERL: dates print as MM/dd/yy, or empty when Basic.IsDateNull is
                        // true. Position eight is a fixed four-space field.
                        writer = File.CreateText(outputPath + "FIXSERL");
                        while (rs.HasMoreRecords())
                        {
                            writer.Write((rs.NZFieldValueString("SerialNumber").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("MachineDesc").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueInt("InitialMeterReading").ToString() + "|" +
                                (Basic.IsDateNull(rs.NZFieldValueDateTime("DateSold")) ? "" : rs.NZFieldValueDateTime("DateSold").ToString("MM/dd/yy")) + "|" +
                                rs.NZFieldValueString("Model").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("SourceCode").Trim() + "|" +
                                rs.NZFieldValueInt("MtrReadingLastCall").ToString() + "|" +
                                "    |" +
                                (Basic.IsDateNull(rs.NZFieldValueDateTime("PrevCallDate")) ? "" : rs.NZFieldValueDateTime("PrevCallDate").ToString("MM/dd/yy")) + "|" +
                                rs.NZFieldValueString("ShipToNumber").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("ProgramType").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("ProductCode").Trim() + "|" +
                                rs.NZFieldValueString("SalesRepNumber").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("CharacteristicCode").Trim() + "|" +
                                rs.NZFieldValueString("ZipCode").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("SICNumber").Trim() + "|" +
                                rs.NZFieldValueString("EquipmentNumber").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("TechnicianNumber").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("EquipStatus").Replace('|', ' ').Trim() + "|" +
                                (rs.NZFieldValueBool("IsUnderContract") ? "1" : "0") + "|" +
                                rs.NZFieldValueString("BranchNumber").Replace('|',' ') + "|" +
                                rs.NZFieldValueString("BillToNumber").Replace('|',' ')).Replace("\r", " ").Replace("\n", " "));
                            writer.Write("\r\n");
                            rs.MoveNext();
                        }
                        writer.Close();
                        writer.Dispose();
                        rs.NextResults();
                        // FIXSERV starts with a four-space field and has three four-space fields
                        // before Status. ResponseTime is formatted with Utils.ConvertToHHMM.
                        writer = File.CreateText(outputPath + "FIXSERV");
                        while (rs.HasMoreRecords())
                        {
                            writer.Write(("    |" +
                                rs.NZFieldValueString("callidnumber").Trim() + "|" +
                                rs.NZFieldValueString("Model").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("SerialNumber").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("CallDate").Trim() + "|" +
                                rs.NZFieldValueString("CallTime").Trim() + "|" +
                                rs.NZFieldValueString("CustomerTime").Trim() + "|" +
                                rs.NZFieldValueString("ArrivalTime").Trim() + "|" +
                                rs.NZFieldValueString("CompletionTime").Trim() + "|" +
                                rs.NZFieldValueString("CallType").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("ProblemCode").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("LocationCode").Trim() + "|" +
                                rs.NZFieldValueString("ReasonCode").Trim() + "|" +
                                rs.NZFieldValueString("CorrectionCode").Replace('|', ' ').Trim() + "|" +
                                rs.FieldValueString("DispatchDate").Trim() + "|" +
                                rs.NZFieldValueString("DispatchTime").Trim() + "|" +
                                rs.NZFieldValueString("CompletionDate").Trim() + "|" +
                                rs.NZFieldValueInt("MeterReading").ToString() + "|" +
                                rs.NZFieldValueInt("MeterPrevCall").ToString() + "|" +
                                rs.NZFieldValueString("PrevCallDate").Trim() + "|" +
                                "    |    |    |" +
                                rs.NZFieldValueString("Status").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("TechnicianNumber").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("BranchNumber").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueInt("MilesDriven").ToString() + "|" +
                                Utils.ConvertToHHMM(rs.NZFieldValueDouble("ResponseTime"))).Replace("\r", " ").Replace("\n", " "));
                            writer.Write("\r\n");
                            rs.MoveNext();
                        }
                        writer.Close();
                        writer.Dispose();
                        rs.NextResults();
                        // FIXPARLA: QuantityUsed goes through Convert.ToInt32, which rounds halves
                        // to even (2.5 gives 2, 3.5 gives 4). PartsCost keeps two decimals.
                        writer = File.CreateText(outputPath + "FIXPARLA");
                        while (rs.HasMoreRecords())
                        {
                            writer.Write((rs.NZFieldValueString("Item").Replace('|', ' ') + "|" +
                                rs.NZFieldValueString("DESCRIPTION").Replace('|', ' ') + "|" +
                                rs.NZFieldValueString("AddSub").Trim() + "|" +
                                Convert.ToInt32(rs.NZFieldValueDouble("QuantityUsed")).ToString() + "|" +
                                rs.NZFieldValueString("callidnumber").Trim() + "|" +
                                rs.NZFieldValueString("ModelNumber").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("SerialNumber").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("InstallationDate").Trim() + "|" +
                                rs.NZFieldValueInt("MeterReading").ToString() + "|" +
                                rs.NZFieldValueDouble("PartsCost").ToString("0.00") + "|" +
                                rs.NZFieldValueString("ShipToNumber").Replace('|', ' ')).Replace("\r", " ").Replace("\n", " "));
                            writer.Write("\r\n");
                            rs.MoveNext();
                        }
                        writer.Close();
                        writer.Dispose();
                        rs.NextResults();
                        // FIXMDESC holds one line per meter type with its description.
                        writer = File.CreateText(outputPath + "FIXMDESC");
                        while (rs.HasMoreRecords())
                        {
                            writer.Write((rs.NZFieldValueString("MeterType").Trim() + "|" +
                                rs.NZFieldValueString("DESCRIPTION").Trim()).Replace("\r", " ").Replace("\n", " "));
                            writer.Write("\r\n");
                            rs.MoveNext();
                        }
                        writer.Close();
                        writer.Dispose();
                        rs.NextResults();
                        writer = File.CreateText(outputPath + "FIXMETER");
                        while (rs.HasMoreRecords())
                        {
                            writer.Write((rs.NZFieldValueString("callidnumber").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("ModelNumber").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("SerialNumber").Replace('|', ' ').Trim() + "|" +
                                rs.FieldValueDateTime("CompletionDate").ToString("MM/dd/yy") + "|" +
                                rs.NZFieldValueString("MeterType").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("DisplayReading").Trim()).Replace("\r", " ").Replace("\n", " "));
                            writer.Write("\r\n");
                            rs.MoveNext();
                        }
                        writer.Close();
                        writer.Dispose();
                        rs.NextResults();

                        // FIXADDR holds customer number, address, city, state and zip, trimmed but
                        // without pipe replacement.
                        writer = File.CreateText(outputPath + "FIXADDR");
                        while (rs.HasMoreRecords())
                        {
                            writer.Write((rs.NZFieldValueString("CustomerNumber").Trim() + "|" +
                                rs.NZFieldValueString("Address").Trim() + "|" +
                                rs.NZFieldValueString("City").Trim() + "|" +
                                rs.NZFieldValueString("State").Trim() + "|" +
                                rs.NZFieldValueString("Zip").Trim()).Replace("\r", " ").Replace("\n", " "));
                            writer.Write("\r\n");
                            rs.MoveNext();
                        }
                        writer.Close();
                        writer.Dispose();
                        rs.NextResults();

                        writer = File.CreateText(outputPath + "FIXTECH");
                        // FIXTECH takes two result sets. This first one maps ModelID to model
                        // number. Dictionary.Add throws on a repeated ModelID; the outer catch
                        // then ends the run with IsSuccess false.
                        Dictionary<int, string> technicianModels = new Dictionary<int, string>();
                        while (rs.HasMoreRecords())
                        {
                            technicianModels.Add(rs.NZFieldValueInt("ModelID"), rs.NZFieldValueString("ModelNumber"));
                            rs.MoveNext();
                        }
                        rs.NextResults();
                        while (rs.HasMoreRecords())
                        {
                            // A null or true AllModels writes one line per model for the
                            // technician. Example: with three models loaded, technician T1 in
                            // branch B1 gets three lines of the form "T1|B1|model".
                            bool isAllModels = rs.FieldValueIsNull("AllModels") || rs.FieldValueBool("AllModels");
                            string technicianKey = rs.NZFieldValueString("TechnicianNumber").Trim() + "|" + rs.NZFieldValueString("BranchNumber").Trim();
                            if (isAllModels)
                            {
                                foreach (var techModel in technicianModels)
                                {
                                    writer.Write((technicianKey + "|" + techModel.Value.Replace('|', ' ').Trim()).Replace("\r", " ").Replace("\n", " "));
                                    writer.Write("\r\n");
                                }
                            }
                            else
                            {
                                // Otherwise only the row's QualificationModelID is written, and
                                // IDs missing from the model map produce no line.
                                int techModelId = rs.FieldValueInt("QualificationModelID");
                                if (technicianModels.ContainsKey(techModelId))
                                {
                                    writer.Write((technicianKey + "|" + technicianModels[techModelId].Replace('|', ' ').Trim()).Replace("\r", " ").Replace("\n", " "));
                                    writer.Write("\r\n");
                                }
                            }
                            rs.MoveNext();
                        }
                        writer.Close();
                        writer.Dispose();
                        rs.NextResults();
                        // FIXBILLING: the (int) cast truncates MeterReading toward zero (99.9
                        // gives 99), unlike the Convert.ToInt32 rounding used for quantities.
                        writer = File.CreateText(outputPath + "FIXBILLING");
                        while (rs.HasMoreRecords())
                        {
                            writer.Write((rs.NZFieldValueString("Modelnumber").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("SerialNumber").Trim() + "|" +
                                rs.NZFieldValueString("Date").Trim() + "|" +
                                rs.NZFieldValueString("MeterType").Trim() + "|" +
                                ((int)rs.NZFieldValueDouble("MeterReading")).ToString()).Replace("\r", " ").Replace("\n", " "));
                            writer.Write("\r\n");
                            rs.MoveNext();
                        }
                        writer.Close();
                        writer.Dispose();
                        rs.NextResults();
                        // FIXSHIP: the date prints as MM/dd/yy, ShipQuantity is rounded with
                        // Convert.ToInt32, and ShipAmount keeps two decimals.
                        writer = File.CreateText(outputPath + "FIXSHIP");
                        while (rs.HasMoreRecords())
                        {
                            writer.Write((rs.NZFieldValueDateTime("Date").ToString("MM/dd/yy") + "|" +
                                rs.NZFieldValueString("Item").Trim() + "|" +
                                rs.NZFieldValueString("ItemCategory").Trim() + "|" +
                                rs.NZFieldValueString("SCCategory").Trim() + "|" +
                                rs.NZFieldValueString("Description").Trim() + "|" +
                                Convert.ToInt32(rs.NZFieldValueDouble("ShipQuantity")).ToString() + "|" +
                                rs.NZFieldValueDouble("ShipAmount").ToString("0.00") + "|" +
                                rs.NZFieldValueString("ShipToCust").Trim() + "|" +
                                rs.NZFieldValueString("CustomerNumber").Trim() + "|" +
                                rs.NZFieldValueString("Customer").Trim()).Replace("\r", " ").Replace("\n", " "));
                            writer.Write("\r\n");
                            rs.MoveNext();
                        }
                        writer.Close();
                        writer.Dispose();
                        rs.NextResults();
                        // FIXLABOR writes the Assist flag as 1 or 0; every other field is written
                        // as trimmed text.
                        writer = File.CreateText(outputPath + "FIXLABOR");
                        while (rs.HasMoreRecords())
                        {
                            writer.Write((rs.NZFieldValueString("callidnumber").Trim() + "|" +
                                rs.NZFieldValueString("Model").Trim() + "|" +
                                rs.NZFieldValueString("SerialNumber").Trim() + "|" +
                                rs.NZFieldValueString("ActivityCode").Trim() + "|" +
                                (rs.NZFieldValueBool("Assist") ? "1" : "0") + "|" +
                                rs.NZFieldValueString("DispatchDate").Trim() + "|" +
                                rs.NZFieldValueString("TechnicianNumber").Trim() + "|" +
                                rs.NZFieldValueString("DispatchTime").Trim() + "|" +
                                rs.NZFieldValueString("ArrivalTime").Trim() + "|" +
                                rs.NZFieldValueString("DepartureTime").Trim() + "|" +
                                rs.NZFieldValueString("InterruptHours").Trim() + "|" +
                                rs.NZFieldValueString("Mileage").Trim()).Replace("\r", " ").Replace("\n", " "));
                            writer.Write("\r\n");
                            rs.MoveNext();
                        }
                        writer.Close();
                        writer.Dispose();
                        rs.NextResults();
                        // FIXLINK pairs each accessory's model, serial and install data with its
                        // host machine's model and serial.
                        writer = File.CreateText(outputPath + "FIXLINK");
                        while (rs.HasMoreRecords())
                        {
                            writer.Write((rs.NZFieldValueString("AccModelNumber").Trim() + "|" +
                                rs.NZFieldValueString("AccSerialNumber").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("AccInstallDate").Trim() + "|" +
                                rs.NZFieldValueInt("HostInstallMeterRead").ToString() + "|" +
                                rs.NZFieldValueString("AccDesc").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("HostModelNumber").Replace('|', ' ').Trim() + "|" +
                                rs.NZFieldValueString("HostSerialNumber").Replace('|', ' ').Trim()).Replace("\r", " ").Replace("\n", " "));
                            writer.Write("\r\n");
                            rs.MoveNext();
                        }
                        writer.Close();
                        writer.Dispose();
                        rs.NextResults();
                        // FIXCALLT is the last set read, so no NextResults follows it.
                        writer = File.CreateText(outputPath + "FIXCALLT");
                        while (rs.HasMoreRecords())
                        {
                            writer.Write((rs.NZFieldValueString("CallType").Trim() + "|" +
                                rs.NZFieldValueString("Description").Trim()).Replace("\r", " ").Replace("\n", " "));
                            writer.Write("\r\n");
                            rs.MoveNext();
                        }
                        writer.Close();
                        writer.Dispose();
                    }

                    // Zipping and FTP happen only after all files are written, and only when the
                    // procedure ran. The archive is saved in the dated folder and sent with that
                    // folder and sArchiveName.
                    ZipMachinePerformanceFiles(sArchiveName, outputPath, iFileFilter);
                    Utils.FtpDataFiles(outputPath, sArchiveName, sFTPSite, sFTPLogin, sFTPPass);
                    // These are set only after a successful execute and upload. If the procedure
                    // call fails, the response is returned without them being set here.
                    response.IsSuccess = true;
                    response.ResponseMessage = String.Empty;
                    response.OutputPath = outputPath;
                }
                Connection.CloseResults(rs);
                return response;
            }
            catch (Exception ex)
            {
                // Any exception from the database, file writing, zipping or FTP ends here.
                // OutputPath is cleared and the message is passed back to the caller.
                response.IsSuccess = false;
                response.ResponseMessage = ex.Message;
                response.OutputPath = String.Empty;
                return response;
            }
            
        }

        public static List<ESN_Accessory> GetEquipmentAccessories(string sEquipmentNumber)
        {
            List<ESN_Accessory> retVal = new List<ESN_Accessory>();

            // Lists the subcomponents of one parent equipment. When ChildEquipmentID is null, the
            // part is a plain item: its warehouse comes through the item's serial-number bin and
            // its model and serial from the item and subcomponent row. Otherwise all three come
            // from the child equipment record.
            SQLString sql = new SQLString(@"SELECT esc.ChildItemID [ItemID] ");
            sql.Append(", i.Item ");
            sql.Append(", CASE WHEN esc.ChildEquipmentID IS NULL THEN w1.Warehouse ELSE w2.Warehouse END [Location] ");
            sql.Append(", esc.Quantity");
            sql.Append(", e2.EquipmentID");
            sql.Append(", e2.EquipmentNumber ");
            sql.Append(", CASE WHEN esc.ChildEquipmentID IS NULL THEN m1.Model ELSE m2.Model END [Model] ");
					sql.Append(", CASE WHEN esc.ChildEquipmentID IS NULL THEN esc.SerialNumber ELSE e2.SerialNumber END [SerialNumber] ");
					sql.Append(" FROM SCEquipmentSubcomponents esc ");
            // Parent and item are inner joins. The serial, bin, warehouse, child and model joins
            // are left joins, so a missing link only blanks Location, Model or the child fields.
            sql.Append("INNER JOIN SCEquipments e1 ON e1.EquipmentID = esc.ParentEquipmentID ");
            sql.Append("INNER JOIN ICItems i ON i.ItemID = esc.ChildItemID ");
				sql.Append("LEFT JOIN ICSerialNumbers sn1 ON sn1.ItemID = esc.ChildItemID AND sn1.SerialNumber = esc.SerialNumber ");
				sql.Append("LEFT JOIN ICBins b1 ON b1.BinID = sn1.BinID ");
				sql.Append("LEFT JOIN ICWarehouses w1 ON w1.WarehouseID = b1.WarehouseID ");
            sql.Append("LEFT JOIN SCEquipments e2 ON e2.EquipmentID = esc.ChildEquipmentID ");
				sql.Append("LEFT JOIN ICSerialNumbers sn2 ON sn2.ItemID = e2.ItemID AND sn2.SerialNumber = e2.SerialNumber ");
				sql.Append("LEFT JOIN ICBins b2 ON b2.BinID = sn2.BinID ");
				sql.Append("LEFT JOIN ICWarehouses w2 ON w2.WarehouseID = b2.WarehouseID ");
				sql.Append("LEFT JOIN ICModels m1 ON m1.ModelID = i.ModelID ");
            sql.Append("LEFT JOIN ICModels m2 ON m2.ModelID = e2.ModelID ");
            sql.Append("WHERE e1.EquipmentNumber = [@EquipmentNumber] ");
            sql.addString("@EquipmentNumber", sEquipmentNumber);

            Results rs;
            // A successful query returns a list that may be empty; a failed one returns null.
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                while (rs.HasMoreRecords())
                {
					 	ESN_Accessory accessory = new ESN_Accessory();
					   accessory.ItemID = rs.NZFieldValueID("ItemID");
                   accessory.Item = rs.NZFieldValueString("Item");
                   accessory.Location = rs.NZFieldValueString("Location");
                   accessory.Quantity = rs.NZFieldValueDouble("Quantity");
                   // EquipmentID and EquipmentNumber come from the child equipment, so they stay
                   // at defaults for plain-item subcomponents.
                   accessory.EquipmentID = rs.NZFieldValueID("EquipmentID");
                   accessory.EquipmentNumber = rs.NZFieldValueString("EquipmentNumber");
                   accessory.Model = rs.NZFieldValueString("Model");
                   accessory.Serial = rs.NZFieldValueString("SerialNumber");
						 retVal.Add(accessory);
                    rs.MoveNext();
                }

                Connection.CloseResults(rs);
                return retVal;
            }

            Connection.CloseResults(rs);
            return null;
        }

        /// <summary>
        /// Must add exactly the files GetMachinePerformance wrote for the same iFileFilter, because
        /// each named file has to exist in the folder.
        /// </summary>
        private static void ZipMachinePerformanceFiles(string zipFile, string filePath, int iFileFilter)
        {
            //Depending on file filter (input), determine what should be added to zip
            using (ZipFile zip = new ZipFile())
            {
                if (iFileFilter == Consts.MACHINE_PERFORMANCE_ALLFILES || iFileFilter == Consts.MACHINE_PERFORMANCE_ONLY_FIXPLOC)
                {
                       // The empty directory argument puts each file at the archive root, not
                       // under its folder path.
                       zip.AddFile((filePath + "FIXPLOC"), "");
                }
                if (iFileFilter != Consts.MACHINE_PERFORMANCE_ONLY_FIXPLOC)
                {
                    zip.AddFile((filePath + "FIXSERL"), "");
                    zip.AddFile((filePath + "FIXSERV"), "");
                    zip.AddFile((filePath + "FIXPARLA"), "");
                    zip.AddFile((filePath + "FIXMDESC"), "");
                    zip.AddFile((filePath + "FIXMETER"), "");
                    zip.AddFile((filePath + "FIXADDR"), "");
                    zip.AddFile((filePath + "FIXTECH"), "");
                    zip.AddFile((filePath + "FIXBILLING"), "");
                    zip.AddFile((filePath + "FIXSHIP"), "");
                    zip.AddFile((filePath + "FIXLABOR"), "");
                    zip.AddFile((filePath + "FIXLINK"), "");
                    zip.AddFile((filePath + "FIXCALLT"), "");
                }
                // The archive is saved inside the same dated folder that holds the source files.
                zip.Save((filePath + @"\" + zipFile));                 
            }
        }

		  public static List<EquipmentInfo> GetEquipmentInfo(int equipmentId)
		  {
			  // Each row from the procedure becomes its own EquipmentInfo, with location,
			  // customer, billing, contact, item, meter and contract fields filled from that row.
			  // The list is empty when the call fails or returns no rows.
			  List<EquipmentInfo> retList = new List<EquipmentInfo>();
			  Command cSQL = new Command();
			  cSQL.SetProcedure("_esn.ESN_GetEquipmentInfo");
			  // Only the equipment ID is passed. What the procedure returns per row, such as how
			  // meters or contracts repeat, is decided inside it.
			  cSQL.AddInt("@vi_EquipmentID", equipmentId);
			  Results rs;
			  if (Connection.ExecuteCommandWithRs(cSQL, out rs))
			  {
				  while (rs.HasMoreRecords())
				  {
					  EquipmentInfo eInfo = new EquipmentInfo()
					  {
						  EquipmentID = rs.NZFieldValueID("EquipmentID"),
						  EquipmentNumber = rs.NZFieldValueString("EquipmentNumber"),

						  LocationCustomerNumber = rs.NZFieldValueString("LocationCustomerNumber"),
						  LocationCustomerName = rs.NZFieldValueString("LocationCustomerName"),
						  LocationAddress = rs.NZFieldValueString("LocationAddress"),
						  LocationCity = rs.NZFieldValueString("LocationCity"),
						  LocationState = rs.NZFieldValueString("LocationState"),
							LocationZip = rs.NZFieldValueString("LocationZip"),
							 CustomerNumber = rs.NZFieldValueString("CustomerNumber"),
							CustomerName = rs.NZFieldValueString("CustomerName"),
							Address = rs.NZFieldValueString("Address"),
							City = rs.NZFieldValueString("City"),
							State= rs.NZFieldValueString("State"),
							Zip = rs.NZFieldValueString("Zip"),
							BillingCustomerNumber = rs.NZFieldValueString("BillingCustomerNumber"),
							BillingCustomerName = rs.NZFieldValueString("BillingCustomerName"),
							BillingAddress = rs.NZFieldValueString("BillingAddress"),
							BillingCity = rs.NZFieldValueString("BillingCity"),
							BillingState = rs.NZFieldValueString("BillingState"),
							BillingZip = rs.NZFieldValueString("BillingZip"),

							LocationRemarks = rs.NZFieldValueString("LocationRemarks"),
							Contact= rs.NZFieldValueString("Contact"),
							ContactPhone= rs.NZFieldValueString("ContactPhone"),
							EquipmentContact = rs.NZFieldValueString("EquipmentContact"),
							DecisionMakerContact= rs.NZFieldValueString("DecisionMakerContact"),
							MeterContact = rs.NZFieldValueString("MeterContact"),
							ShippingContact = rs.NZFieldValueString("ShippingContact"),
							Territory = rs.NZFieldValueString("Territory"),
							Technician= rs.NZFieldValueString("Technician"),
							IPAddress = rs.NZFieldValueString("IPAddress"),
							MACAddress = rs.NZFieldValueString("MACAddress"),
							Item = rs.NZFieldValueString("Item"),
							ItemDescription = rs.NZFieldValueString("ItemDescription"),
							Make = rs.NZFieldValueString("Make"),
							MakeDescription = rs.NZFieldValueString("MakeDescription"),
							Model = rs.NZFieldValueString("Model"),
							ModelDescription = rs.NZFieldValueString("ModelDescription"),
							SerialNumber = rs.NZFieldValueString("SerialNumber"),

							MeterID = rs.NZFieldValueID("MeterID"),
							MeterType = rs.NZFieldValueString("MeterType"),
							MeterDescription = rs.NZFieldValueString("MeterDescription"),
							IsVirtual = rs.NZFieldValueBool("IsVirtual"),
							IsRequired = rs.NZFieldValueBool("IsRequired"),
							MeterDigits = rs.NZFieldValueInt("MeterDigits"),
							LastMeterDisplay = rs.NZFieldValueLong("LastMeterDisplay"),
							LastMeterActual = rs.NZFieldValueLong("LastMeterActual"),
							LastMeterDate = rs.NZFieldValueDateTime("LastMeterDate"),
							MeterDueDate = rs.NZFieldValueDateTime("MeterDueDate"),
							MeterIsDue = rs.NZFieldValueBool("MeterIsDue"),
							MeterIsOverDue = rs.NZFieldValueBool("MeterIsOverDue"),

							ContractID = rs.NZFieldValueID("ContractID"),
							ContractNumber = rs.NZFieldValueString("ContractNumber"),
							MeterIsOnContract = rs.NZFieldValueBool("MeterIsOnContract"),
							EquipmentIsOnContract = rs.NZFieldValueBool("EquipmentIsOnContract"),
							LastOrderDate = rs.NZFieldValueDateTime("LastOrderDate")
					  };
					  retList.Add(eInfo);
					  rs.MoveNext();
				  }
			  }
			  Connection.CloseResults(rs);

			  return retList;
		  }

		/// <summary>
		/// Update The Location Remarks On The SCEquipment Record
		/// </summary>
		/// <param name="locationRemarks"></param>
		/// <exception cref="System.Exception"></exception>
		public static void UpdateEquipmentLocationRemarks(string equipmentNumber, string locationRemarks)
		{
			// The remarks are written to the Location column, and the row is matched by
			// EquipmentNumber, so every row with that number is updated.
			try
			{
				Connection.BeginTrans("saveEquipment");

				SQLStatement sql = new SQLStatement("SCEquipments");
				sql.addString("Location", locationRemarks);
	
				sql.Where.Append("EquipmentNumber=[@EquipmentNumber]");
				sql.Where.addString("@EquipmentNumber", equipmentNumber);
		
				Connection.ExecuteStatement(sql, SQLStatement.StatementType.STATE_UPDATE);

				Connection.CommitTrans("saveEquipment");
			}
			catch
			{
				// Rolls back the shared "saveEquipment" transaction and rethrows the same
				// exception object.
				Connection.RollbackTrans("saveEquipment");
				throw;
			}
		}

		/// <summary>
		/// Customer number must match exactly. Every other filter is a substring match wrapped in
		/// %, so model "45" becomes "%45%" and matches "C450". A % or _ typed by the caller keeps
		/// its LIKE meaning.
		/// </summary>
		public static List<ESN_EquipmentLookUp> EquipmentLookUp(string customerNumber, string equipmentNumber, string itemDescription, string make, string model, string serialNumber)
		{
			List<ESN_EquipmentLookUp> retVal = new List<ESN_EquipmentLookUp>();

			Results rs;
			SQLString sql = new SQLString();
			string where = "WHERE  ";
			// The customer is joined on CustomerID, the owning customer, unlike
			// GetEquipmentWithMoreDetail's location-first join. Address fields come from the
			// equipment row itself.
			sql.Append(@"SELECT DISTINCT eq.EquipmentID, eq.EquipmentNumber, cu.CustomerNumber, eq.Active, it.Item, it.Description [ItemDescription], mk.Make, mk.Description [MakeDescription], mo.Model, mo.Description [ModelDescription], eq.SerialNumber, eq.Location, eq.Address, eq.City, eq.State, eq.Zip" + "\n" +
				"FROM   SCEquipments eq\n" +
				"JOIN   ICItems      it ON it.ItemID = eq.ItemId\n" +
				"JOIN   ICModels     mo ON eq.ModelID = mo.ModelID\n" +
				"JOIN   ICMakes      mk ON mo.MakeID = mk.MakeID\n" +
				"JOIN   ARCustomers  cu ON cu.CustomerID = eq.CustomerID\n");

			// Each non-blank filter is appended with "WHERE" first and "AND" after. With every
			// filter blank, no WHERE clause is added and all equipment passing the joins is
			// listed.
			if (!String.IsNullOrWhiteSpace(customerNumber))
			{
				sql.Append(where + "cu.CustomerNumber=[@CustomerNumber]\n");
				sql.addString("@CustomerNumber", customerNumber);
				where = "AND    ";
			}
			if (!String.IsNullOrWhiteSpace(equipmentNumber))
			{
				sql.Append(where + "eq.EquipmentNumber LIKE [@EquipmentNumber]\n");
				sql.addString("@EquipmentNumber", string.Format("%{0}%", equipmentNumber));
				where = "AND    ";
			}
			if (!String.IsNullOrWhiteSpace(itemDescription))
			{
				sql.Append(where + "it.Description LIKE [@Description]\n");
				sql.addString("@Description", string.Format("%{0}%", itemDescription));
				where = "AND    ";
			}
			if (!String.IsNullOrWhiteSpace(make))
			{
				sql.Append(where + "mk.Make LIKE [@Make]\n");
				sql.addString("@Make", string.Format("%{0}%", make));
				where = "AND    ";
			}
			if (!String.IsNullOrWhiteSpace(model))
			{
				sql.Append(where + "mo.Model LIKE [@Model]\n");
				sql.addString("@Model", string.Format("%{0}%", model));
				where = "AND    ";
			}
			if (!String.IsNullOrWhiteSpace(serialNumber))
			{
				sql.Append(where + "eq.SerialNumber LIKE [@SerialNumber]\n");
				sql.addString("@SerialNumber", string.Format("%{0}%", serialNumber));
				where = "AND    ";
			}

			// Returns an empty list, not null, when the query fails or finds nothing.
			if (Connection.ExecuteSQLStringWithRs(sql, out rs))
			{
				while (rs.HasMoreRecords())
				{
					ESN_EquipmentLookUp equipment = new ESN_EquipmentLookUp();
					equipment.EquipmentID = rs.NZFieldValueID("EquipmentID");
					equipment.EquipmentNumber = rs.NZFieldValueString("EquipmentNumber");
					equipment.CustomerNumber = rs.NZFieldValueString("CustomerNumber");
					equipment.IsActive = rs.NZFieldValueBool("Active");
					equipment.Item = rs.NZFieldValueString("Item");
					equipment.ItemDescription = rs.NZFieldValueString("ItemDescription");
					equipment.Make = rs.NZFieldValueString("Make");
					equipment.MakeDescription = rs.NZFieldValueString("MakeDescription");
					equipment.Model = rs.NZFieldValueString("Model");
					equipment.ModelDescription = rs.NZFieldValueString("ModelDescription");
					equipment.SerialNumber = rs.NZFieldValueString("SerialNumber");
					equipment.Location = rs.NZFieldValueString("Location");
					equipment.Address = rs.NZFieldValueString("Address");
					equipment.City = rs.NZFieldValueString("City");
					equipment.State = rs.NZFieldValueString("State");
					equipment.Zip = rs.NZFieldValueString("Zip");
					retVal.Add(equipment);

					rs.MoveNext();
				}
			}

			Connection.CloseResults(rs);
			return retVal;
		}


        #endregion - BuildQueries -

    }
}
