/*
 * Reads, lists, creates and updates service equipment rows in SCEquipments through the DG.DB
 * Connection layer, and returns them as pipEquipmentData and list objects. Single-record reads
 * append a WHERE clause to one shared SELECT with its lookup joins. pipFillEquipmentData then maps
 * the row and runs two more queries, one for the equipment's meters and one for its custom
 * properties. Serial-number lookups count matches first and load a record only when exactly one
 * matches. The incremental lists filter on LastUpdate between a caller-supplied stamp and now, and
 * return a new stamp. Saves run inside a named transaction; most read failures are rethrown with a
 * message naming the WS_Equipment operation.
 */
using System;
using System.Collections;
using System.Data.SqlTypes;
using SolmeNo;
using SolmeNo.Resources;
using DG.DB;

namespace SolmeNo
{
	/// <summary>
	/// Has no fields. Its methods share only the Connection layer, the common SELECT text and the
	/// pipUtils helpers that resolve codes to IDs.
	/// </summary>
	public class pipEquipmentUtils
	{
		public pipEquipmentUtils()
		{
		}

		#region Define Common SQL
		/// <summary>
		/// Returns the column list and joins shared by pipGetEquipment and
		/// pipGetEquipmentsByNumber. Callers append their own WHERE clause, so the text must end
		/// after the last join and contain no WHERE of its own. Every lookup is a LEFT JOIN, so an
		/// equipment row is still returned when a customer, model, contact or other reference is
		/// missing, and those joined columns come back null. Aliases such as [BillToNumber] and
		/// [LocationNumber] are the names pipFillEquipmentData reads, so renaming one here needs
		/// the same change there.
		/// </summary>
		static public string pipGetEquipmentSelectStatement()
		{
			// ARCustomers is joined three times, as c, cb and cl, so the owner, bill-to and
			// location numbers come back as separate columns. CMContacts is joined three times in
			// the same way. ICMakes is reached through the model's MakeID, not through a column on
			// the equipment.
			return
					" SELECT e.EquipmentID,"
                    + "	e.EquipmentNumber,"
                    + " e.ItemID,"
                    + "	it.Item,"
                    + " e.SerialNumber,"
                    + "	e.CustomerID,"
                    + "	c.CustomerNumber,"
                    + "	e.BillToID,"
                    + "	cb.CustomerNumber [BillToNumber],"
                    + "	e.BillCodeID,"
                    + "	bc.BillCode,"
                    + " sla.ResponseTime, "
                    + "	e.LocationID,"
                    + "	cl.CustomerNumber [LocationNumber],"
                    + "	e.Address,"
                    + "	e.City,"
                    + "	e.State,"
                    + "	e.Zip, "
                    + "	e.Country,"
                    + "	e.Location,"
                    + "	e.OfficeOpen,"
                    + "	e.OfficeClose,"
                    + "	e.InstallDate,"
                    + "	e.Contact,"
                    + "	e.ContactPhone,"
                    + "	e.ContactFax,"
                    + "	e.DecisionMaker,"
                    + "	e.DecisionMakerPhone,"
                    + "	e.DecisionMakerFax,"
                    + "	e.TerritoryID,"
                    + "	tr.Territory,"
                    + "	e.TechnicianID,"
                    + "	a.AgentNumber,"
                    + "	e.WarrantyDate,"
                    + "	e.WarrantyMeter,"
                    + "	e.PMMeterDue,"
                    + "	e.PMDateDue,"
                    + "	e.PMUseMeter,"
                    + "	e.PMUseDate,"
                    + "	e.Remarks,"
                    + "	e.Active,"
                    + "	e.StatusID,"
                    + "	et.EntryName [StatusCode],"
                    + "	e.ConditionID,"
                    + "	cc.ConditionName,"
                    + "	e.ParentID,"
                    + "	ep.EquipmentNumber [ParentEquipmentNumber],"
                    + " e.Hosting,"
                    + " e.Attached,"
                    + "	e.ModelID,"
                    + " m.Model,"
                    + " m.Description [ModelDescription],"
                    + "	ma.MakeID,"
                    + " ma.Make,"
                    + " ma.Description [MakeDescription],"
                    + " e.IsMetered,"
                    + " e.RequireMeteronServiceCalls,"
                    + " e.PriorityID,"
                    + " p.Priority,"
                    + " e.PriorityWeight,"
                    + " e.EquipmentContactID,"
                    + " cmce.ContactNumber [EquipmentContactNumber],"
                    + " e.DecisionContactID,"
                    + " cmcd.ContactNumber [DecisionContactNumber],"   
                    + " e.EinfoEnabled,  "
                    + " e.AllowAutoMeterRequests,  "
                    + " e.ShipToContactID,  "
                    + " cmcs.ContactNumber [ShipToContactNumber],  "
			        + " e.MACAddress, "
                    + " e.IPAddress "
					+ "		FROM SCEquipments e"
                    + "	LEFT JOIN SHEntryTypes et ON e.StatusID = et.shEntryTypeID AND TypeID = 3"
                    + "	LEFT JOIN ICItems it ON e.ItemID = it.ItemID"
					+ "	LEFT JOIN ARCustomers c ON e.CustomerID = c.CustomerID"
					+ "	LEFT JOIN ARCustomers cb ON e.BillToID = cb.CustomerID"
					+ "	LEFT JOIN ARCustomers cl ON e.LocationID = cl.CustomerID"
					+ "	LEFT JOIN SCBillCodes bc ON e.BillCodeID = bc.BillCodeID"
					+ "	LEFT JOIN SCEquipmentConditions cc ON e.ConditionID = cc.SCEquipmentConditionID"
					+ "	LEFT JOIN SCEquipments ep ON e.ParentID = ep.EquipmentID"
					+ "	LEFT JOIN ICModels m ON e.ModelID = m.ModelID"
					+ "	LEFT JOIN ICMakes ma on m.MakeID = ma.MakeID"
					+ "	LEFT JOIN CMContacts cmce ON e.EquipmentContactID = cmce.ContactID"
					+ "	LEFT JOIN CMContacts cmcd ON e.DecisionContactID = cmcd.ContactID"
					+ "	LEFT JOIN CMContacts cmcs  ON e.ShipToContactID = cmcs.ContactID"    
                    + "	LEFT JOIN SHAgents a ON e.TechnicianID = a.AgentID"
                    + "	LEFT JOIN SCTerritories tr ON e.TerritoryID = tr.TerritoryID"
                    + "	LEFT JOIN SCPriorities p ON e.PriorityID = p.PriorityID "
                    +  " LEFT JOIN SCSLACodes sla ON sla.SLACodeID = e.SLACodeID ";

		}

        /// <summary>
        /// Maps the current row with fastRead off, so custom properties are read with the query
        /// that has no NOLOCK hints.
        /// </summary>
        static public pipEquipmentData pipFillEquipmentData(Results rs)
        {
            return pipFillEquipmentData(rs, false);
        }
        /// <summary>
        /// Builds a pipEquipmentData from the current row of rs. The row must come from
        /// pipGetEquipmentSelectStatement's column list, because every alias is read by name.
        /// Reference columns go through pipUtils.FilleaCode with an ID column and a code column;
        /// plain columns use the typed FieldValue readers. After mapping, it runs two queries keyed
        /// on the equipment ID, meters first and then custom properties, and fastRead selects the
        /// NOLOCK variant of the second. It does not advance rs, so callers that loop over rows
        /// call MoveNext themselves.
        /// </summary>
        static public pipEquipmentData pipFillEquipmentData(Results rs, bool fastRead)
        {
            pipEquipmentData ed = new pipEquipmentData();

            // The equipment ID is needed by pipLoadMeters and _pipLoadCustomProperties at the end,
            // which cast EquipmentNumber.ID to int for their queries.
            pipUtils.FilleaCode(ref ed.EquipmentNumber, rs, "EquipmentID", "EquipmentNumber");
            ed.Active = rs.FieldValueBool("Active");
            ed.Address = rs.FieldValueString("Address");
            ed.AllowAutoMeterRequests = rs.FieldValueBool("AllowAutoMeterRequests");
            ed.Attached = rs.FieldValueBool("Attached");
            pipUtils.FilleaCode(ref ed.BillCode, rs, "BillCodeID", "BillCode");
            pipUtils.FilleaCode(ref ed.BillToNumber, rs, "BillToID", "BillToNumber");
            ed.City = rs.FieldValueString("City");
            // ConditionCode is paired with the ConditionName column, because the condition join is
            // selected only for its name.
            pipUtils.FilleaCode(ref ed.ConditionCode, rs, "ConditionID", "ConditionName");
            ed.Contact = rs.FieldValueString("Contact");
            ed.ContactFax = rs.FieldValueString("ContactFax");
            ed.ContactPhone = rs.FieldValueString("ContactPhone");
            ed.Country = rs.FieldValueString("Country");
            pipUtils.FilleaCode(ref ed.CustomerNumber, rs, "CustomerID", "CustomerNumber");
            pipUtils.FilleaCode(ref ed.DecisionContactNumber, rs, "DecisionContactID", "DecisionContactNumber");
            pipUtils.FilleaCode(ref ed.ShipToContact, rs, "ShipToContactID", "ShipToContactNumber");
            ed.DecisionMaker = rs.FieldValueString("DecisionMaker");
            ed.DecisionMakerFax = rs.FieldValueString("DecisionMakerFax");
            ed.DecisionMakerPhone = rs.FieldValueString("DecisionMakerPhone");
            pipUtils.FilleaCode(ref ed.EquipmentContactNumber, rs, "EquipmentContactID", "EquipmentContactNumber");
            ed.Hosting = rs.FieldValueBool("Hosting");
            ed.InstallDate = rs.NZFieldValueDateTime("InstallDate");
            ed.IsMetered = rs.FieldValueBool("IsMetered");
            pipUtils.FilleaCode(ref ed.ItemNumber, rs, "ItemID", "Item");
            ed.Location = rs.NZFieldValueString("Location");
            pipUtils.FilleaCode(ref ed.LocationNumber, rs, "LocationID", "LocationNumber");
            // The make is read from the model's make through the ICMakes join. Changing the
            // equipment's model therefore changes the make reported here.
            pipUtils.FilleaCode(ref ed.MakeNumber, rs, "MakeID", "Make");
            ed.MakeDescription = rs.FieldValueString("MakeDescription");
            pipUtils.FilleaCode(ref ed.ModelNumber, rs, "ModelID", "Model");
            ed.OfficeClose = rs.NZFieldValueDateTime("OfficeClose");
            ed.OfficeOpen = rs.NZFieldValueDateTime("OfficeOpen");
            pipUtils.FilleaCode(ref ed.ParentNumber, rs, "ParentID", "ParentEquipmentNumber");
            ed.PMDateDue = rs.NZFieldValueDateTime("PMDateDue");
            ed.PMMeterDue = rs.NZFieldValueInt("PMMeterDue");
            ed.PMUseDate = rs.FieldValueBool("PMUseDate");
            ed.PMUseMeter = rs.FieldValueBool("PMUseMeter");
            pipUtils.FilleaCode(ref ed.PriorityCode, rs, "PriorityID", "Priority");
            ed.PriorityWeight = rs.FieldValueDouble("PriorityWeight");
            ed.Remarks = rs.FieldValueString("Remarks");
            ed.RequireMeteronServiceCalls = rs.FieldValueBool("RequireMeteronServiceCalls");
            // ResponseTime comes from the SLA code joined on e.SLACodeID, not from a column of
            // SCEquipments.
            ed.ResponseTime = rs.NZFieldValueInt("ResponseTime");
            ed.SerialNumber = rs.FieldValueString("SerialNumber");
            ed.State = rs.FieldValueString("State");
            pipUtils.FilleaCode(ref ed.StatusCode, rs, "StatusID", "StatusCode");
            // The technician is stored as TechnicianID, but its code column is AgentNumber from
            // SHAgents.
            pipUtils.FilleaCode(ref ed.TechnicianNumber, rs, "TechnicianID", "AgentNumber");
            pipUtils.FilleaCode(ref ed.TerritoryCode, rs, "TerritoryID", "Territory");
            ed.WarrantyDate = rs.NZFieldValueDateTime("WarrantyDate");
            ed.WarrantyMeter = rs.NZFieldValueInt("WarrantyMeter");
            ed.Zip = rs.FieldValueString("Zip");
            ed.EinfoEnabled= rs.FieldValueBool("EinfoEnabled");
            ed.MACAddress = rs.FieldValueString("MACAddress");
            ed.IPAddress = rs.FieldValueString("IPAddress");

            // Load Meters
            pipLoadMeters(ref ed);

            // Load custom properties
            _pipLoadCustomProperties(ed, fastRead);

            return ed;
        }

		#endregion
		
        #region Get the Equipment Data
        /// <summary>
        /// Loads one equipment record with fastRead off.
        /// </summary>
        static public pipEquipmentData pipGetEquipment(PIPTypes.eaCodeType EquipmentNumber)
        {
            return pipGetEquipment(EquipmentNumber, false);
        }
        
        /// <summary>
        /// Looks up one equipment record by ID or by code. ensureEquipmentID fills in the numeric
        /// ID when only the code is set, and the shared SELECT is then filtered on e.EquipmentID.
        /// Any exception is rethrown as a new Exception whose message starts with
        /// WS_Equipment.getEquipment and keeps only the inner message.
        /// </summary>
        static public pipEquipmentData pipGetEquipment(PIPTypes.eaCodeType EquipmentNumber, bool fastRead)
        {
            try
            {
                // make sure if a code value is there that it has the numeric version as well
                pipUtils.ensureEquipmentID(ref EquipmentNumber);

                int EquipmentID = (int)EquipmentNumber.ID;

                SQLString cmd = new SQLString();

                // [@EquipmentID] is a SQLString placeholder. The value is bound by addInt on the
                // next line rather than placed in the SQL text.
                cmd.Append(pipGetEquipmentSelectStatement() + " WHERE e.EquipmentID = [@EquipmentID]");
                cmd.addInt("@EquipmentID", EquipmentID);

                // Starts as a blank record, so when the execute call returns false the method
                // returns an empty object rather than null.
                pipEquipmentData ed = new pipEquipmentData();
                Results rs;
                // Hit the db
                if (Connection.ExecuteSQLStringWithRs(cmd, out rs))
                {
                    ed = pipFillEquipmentData(rs, fastRead);
                }
                // The results are closed whether or not the execute call succeeded. This line is
                // skipped if an exception escapes first.
                Connection.CloseResults(rs);

                return ed;
            }
            catch (Exception ex)
            {
                throw new Exception("WS_Equipment.getEquipment, " + ex.Message);
            }
        }

        #endregion
        
        #region Get Related sales order items

        /// <summary>
        /// Gets items related to the equipment for a sales order. It calls the
        /// Web_SORelatedItemsForItem procedure with the equipment's customer and equipment IDs, so
        /// it first loads the full equipment record. It returns null when the procedure call does
        /// not succeed; otherwise it returns one array entry per row.
        /// </summary>
        static public pipItemDataForSalesOrder[] pipGetRelatedItemsForEquipment(PIPTypes.eaCodeType EquipmentCode)
        {
            String srcName = "";

            try
            {
                pipItemDataForSalesOrder[] dtList = null;
                pipEquipmentData data = null;

                data = pipGetEquipment(EquipmentCode);
                if (data != null)
                {
                    Command cmd = new Command();
                    Results rs = null;

                    cmd.SetProcedure("Web_SORelatedItemsForItem ");

                    // Both IDs are read as .Value straight from the loaded record, so the
                    // equipment's customer and equipment IDs must have been filled by the SELECT.
                    cmd.AddInt("@CustomerID", data.CustomerNumber.ID.Value);
                    cmd.AddInt("@EquipmentID", data.EquipmentNumber.ID.Value);

                    if (Connection.ExecuteCommandWithRs(cmd, out rs))
                    {
                        // The array is sized in advance from RecordCount and filled by position
                        // with rItem, so RecordCount must equal the number of rows the loop
                        // visits.
                        dtList = new pipItemDataForSalesOrder[rs.RecordCount()];

                        int rItem = 0;
                        while (rs.HasMoreRecords())
                        {
                            pipItemDataForSalesOrder dt = new pipItemDataForSalesOrder();

                            pipUtils.FilleaCode(ref dt.Item, rs, "ItemID", "Item");
                            // Because these are direct casts, each column must hold exactly a
                            // string; any other value throws, and the catch below rewraps the
                            // exception.
                            dt.Description = (string)rs.FieldValue("ItemDescription");
                            dt.CategoryDescription = (string)rs.FieldValue("CatDescription");
                            dt.UnitOfMeasure = (string)rs.FieldValue("UOM");
                            // ContractID goes through NZFieldValue before the int cast, unlike the
                            // string columns above.
                            dt.ContractID = (int)rs.NZFieldValue("ContractID");

                            // Price is kept as text. Convert.ToString formats the boxed number
                            // with the current culture and returns an empty string for null.
                            Object val = rs.FieldValue("Price");
                            dt.Price = Convert.ToString(val);

                            dtList[rItem] = dt;
                            
                            rItem++;

                            rs.MoveNext();
                        }
                    }
                    return dtList;
                }
                

                return null;
            }
            catch (Exception ex)
            {
                throw new Exception(srcName + "::WS_Equipment.getRelatedItemsForEquipment, " + ex.Message);
            }
        }
        #endregion
        
        #region Get Equipment From Serial Numbers

        /// <summary>
        /// Binds the parameters for the serial-number SQL. The serial number is always bound; make
        /// and model are bound only when they are non-null, valid and non-empty, and they are
        /// lower-cased to match the lower(...) comparisons. These conditions must match the ones
        /// that append the Make and Model WHERE clauses. Otherwise the SQL would reference a
        /// placeholder with no value, or a value would be bound that the SQL never uses.
        /// </summary>
        static private void pipAddSerialNumberParameters(
				SQLString cmd
				, PIPTypes.String_ex SerialNumber
				, PIPTypes.String_ex Make
				, PIPTypes.String_ex Model)
		{
			cmd.addString("@SerialNumber", SerialNumber.Value);
			if(Make != null && Make.Valid && Make.Value.Length > 0)
			{
				cmd.addString("@Make", Make.Value.ToLower());
			}
			if(Model != null && Model.Valid && Model.Value.Length > 0)
			{
				cmd.addString("@Model", Model.Value.ToLower());
			}
		}

        /// <summary>
        /// Runs a caller-built serial-number query and returns the named int column from the first
        /// row. It returns 0 when execution fails or there are no rows. The same helper serves both
        /// the COUNT query and the single EquipmentID fetch.
        /// </summary>
        static private int pipGetSerialNumberQueryInt(
				string sql
				, string fieldName
				, PIPTypes.String_ex SerialNumber
				, PIPTypes.String_ex Make
				, PIPTypes.String_ex Model)
		{
			int value = 0;
			SQLString cmd = new SQLString();
			cmd.Append(sql);
			pipAddSerialNumberParameters(cmd, SerialNumber, Make, Model);

			Results rs;
			// HasMoreRecords is checked before reading, so an empty result leaves value at 0
			// instead of reading a missing row.
			if(Connection.ExecuteSQLStringWithRs(cmd, out rs) && rs.HasMoreRecords())
			{
				value = rs.FieldValueInt(fieldName);
			}
			Connection.CloseResults(rs);

			return value;
		}

        /// <summary>
        /// Resolves a serial number, optionally narrowed by make and model, to exactly one
        /// equipment record. It runs the same FROM/WHERE text twice: first as a COUNT, then, only
        /// when the count is 1, as a select of EquipmentID, which is passed to pipGetEquipment.
        /// Zero or several matches throw, and the outer catch adds the
        /// WS_Equipment.getEquipmentFromSerialNumber prefix. The inner joins mean equipment whose
        /// item has no model or make is never found.
        /// </summary>
        static public pipEquipmentData pipGetEquipmentFromSerialNumber(
				PIPTypes.String_ex SerialNumber
				, PIPTypes.String_ex Make
				, PIPTypes.String_ex Model)
		{
			try
			{
				PIPTypes.eaCodeType EquipmentNumber;
				EquipmentNumber = new PIPTypes.eaCodeType();
				pipEquipmentData ed;

				string sql = "select Count(EquipmentID) [EquipmentCount] ";
				// The joins run equipment to item to model to make, so make and model are taken
				// from the item. The shared SELECT instead takes the model from e.ModelID.
				string sqlWhere
					= " from SCEquipments "
					+ " inner join ICItems on ICItems.ItemID = SCEquipments.ItemID "
					+ " inner join ICModels on ICItems.ModelID = ICModels.ModelID "
					+ " inner join ICMakes on ICModels.MakeID = ICMakes.MakeID "
					+ " where SCEquipments.SerialNumber = [@SerialNumber] ";
				// Make and model filters compare lower-cased database values with parameters that
				// pipAddSerialNumberParameters also lower-cases, so the match ignores case.
				if(Make != null && Make.Valid && Make.Value.Length > 0)
				{
					sqlWhere += " and lower(ICMakes.Make) = [@Make] ";
				}
				if(Model != null && Model.Valid && Model.Value.Length > 0)
				{
					sqlWhere += " and lower(ICModels.Model) = [@Model] ";
				}

				int cnt = pipGetSerialNumberQueryInt(sql + sqlWhere, "EquipmentCount", SerialNumber, Make, Model);

				// Example: serial A1 with no make or model that matches two equipment rows gives
				// cnt 2 and the "more then one" error. Adding a make that only one of them has
				// brings cnt to 1 and loads that record.
				if(cnt == 1)
				{
					sql = "select EquipmentID ";
					EquipmentNumber.ID = pipGetSerialNumberQueryInt(sql + sqlWhere, "EquipmentID", SerialNumber, Make, Model);
					// The ID is marked Valid after it is assigned, and pipGetEquipment then
					// filters on this numeric ID.
					EquipmentNumber.ID.Valid = true;
					ed = new pipEquipmentData();
					ed = pipGetEquipment(EquipmentNumber);
					return ed;
				}
				else if(cnt == 0)
				{
					throw new Exception("Error in getEquipmentFromSerialNumber(): No equipment record found with Serial Number: " + SerialNumber.Value);
				}
				else
				{
					throw new Exception("Error in getEquipmentFromSerialNumber(): The supplied parameters match more then one Equipment record.");
				}
			}

			catch (Exception ex)
			{
				throw new Exception("WS_Equipment.getEquipmentFromSerialNumber, " + ex.Message);
			}
		}
        
        /// <summary>
        /// Looks up each detail's serial number in order with pipGetEquipmentFromSerialNumber and
        /// adds the record to the result. There is no catch here, so the first serial number with
        /// zero or several matches ends the whole call with that exception, and no partial list is
        /// returned.
        /// </summary>
        static public pipEquipmentListAllData pipGetEquipmentsFromSerialNumbers(
				pipSerialNumberListData SerialNumbers)
		{
			pipEquipmentListAllData returndata = new pipEquipmentListAllData();

			foreach(pipSerialNumberListDetail pnd in SerialNumbers.Details)
			{
				returndata.addDetail(
					pipGetEquipmentFromSerialNumber(pnd.SerialNumber, pnd.optMake, pnd.optModel));
			}

			return returndata;
		}

        /// <summary>
        /// Unlike pipGetEquipmentFromSerialNumber, this accepts any number of matches and loads
        /// each one fully with pipGetEquipment. It returns null when the query fails to execute and
        /// an empty list when the query runs but matches nothing. Each match costs further queries
        /// for the record, its meters and its custom properties.
        /// </summary>
        static public pipEquipmentListAllData pipGetEquipmentsFromSerialNumber(
				PIPTypes.String_ex SerialNumber
				, PIPTypes.String_ex Make
				, PIPTypes.String_ex Model)
		{
			try
			{
				pipEquipmentListAllData returndata = null;
				PIPTypes.eaCodeType EquipmentNumber;
				EquipmentNumber = new PIPTypes.eaCodeType();

				string sql = "select EquipmentID, EquipmentNumber "; ;
				string sqlWhere
					= " from SCEquipments "
					+ " inner join ICItems on ICItems.ItemID = SCEquipments.ItemID "
					+ " inner join ICModels on ICItems.ModelID = ICModels.ModelID "
					+ " inner join ICMakes on ICModels.MakeID = ICMakes.MakeID "
					+ " where SCEquipments.SerialNumber = [@SerialNumber] ";
				if(Make != null && Make.Valid && Make.Value.Length > 0)
				{
					sqlWhere += " and lower(ICMakes.Make) = [@Make] ";
				}
				if(Model != null && Model.Valid && Model.Value.Length > 0)
				{
					sqlWhere += " and lower(ICModels.Model) = [@Model] ";
				}
				SQLString cmd = new SQLString();
				cmd.Append(sql + sqlWhere);
				pipAddSerialNumberParameters(cmd, SerialNumber, Make, Model);

				Results rs;
				if(Connection.ExecuteSQLStringWithRs(cmd, out rs))
				{
					returndata = new pipEquipmentListAllData();

					while(rs.HasMoreRecords())
					{
						// One EquipmentNumber object is reused for every row; FilleaCode refills
						// it from each row before that record is loaded.
						pipUtils.FilleaCode(ref EquipmentNumber, rs, "EquipmentID", "EquipmentNumber");
						
						pipEquipmentData ed = new pipEquipmentData();
						// pipGetEquipment runs its own queries while this result set is still open
						// and being iterated.
						ed = pipGetEquipment(EquipmentNumber);
						returndata.addDetail(ed);

						rs.MoveNext();
					}
				}

				return returndata;
			}

			catch (Exception ex)
			{
				throw new Exception("WS_Equipment.getEquipmentsFromSerialNumber, " + ex.Message);
			}
		}


        #endregion
        
        #region Get Meter Data

		// LoadMeters
		static public void pipLoadMeters(ref pipEquipmentData eq)
		{
			// Declared before the try so the finally block can close it even when building the
			// query or reading rows throws.
			Results rs = null;
			try
			{
				SQLString cmd = new SQLString();

				// Reads each meter on the equipment together with its type and its latest reading,
				// found through MostRecentMeterReadingID. The LEFT JOINs keep meters that have no
				// reading, with Display and ReadingDate null. Virtual is computed in SQL: 1 when
				// MeterFormula is non-empty, 0 when it is null or empty.
				cmd.Append(
					  " SELECT m.MeterID, "
					+ "	m.Description [Meter], "
					+ "	m.MeterTypeID, "
					+ "	mt.MeterType, "
					+ "	m.MeterDigits, "
					+ "	m.Active, "
					+ "	m.AvgMonthlyVolume3Mo, "
					+ "	m.MfgSuggestedMonthlyVolume, "
					+ "	m.TargetMonthlyVolume, "
					+ "	m.IncludeInMeterRequests, "
					+ "	CONVERT(BIT,(CASE WHEN MeterFormula IS NULL OR LEN(MeterFormula) <=0 THEN 0 ELSE 1 END )) [Virtual], "
					+ "	m.RequireReading, "
					+ "	mr.Display, "
					+ "	mg.ReadingDate, "
					+ "	m.InterfaceName "
					

					+ " FROM MTMeters m "
					+ "	INNER JOIN MTMeterTypes mt ON m.MeterTypeID = mt.MeterTypeID "
					+ "	LEFT JOIN MTMeterReadings mr ON m.MostRecentMeterReadingID = mr.MeterReadingID "
					+ "	LEFT JOIN MTMeterReadingGroups mg ON mr.MeterReadingGroupID = mg.MeterReadingGroupID "
					+ "	WHERE m.EquipmentID = [@EquipmentID]");

				// eq.EquipmentNumber.ID must already hold the numeric key; pipFillEquipmentData
				// fills it before calling here.
				cmd.addInt("@EquipmentID", (int)eq.EquipmentNumber.ID);
				if (Connection.ExecuteSQLStringWithRs(cmd, out rs))
				{
					while (rs.HasMoreRecords())
					{
						pipEquipmentMeterDetail md = new pipEquipmentMeterDetail();

						md.MeterID = rs.FieldValueInt("MeterID");
						md.MeterDescription = rs.FieldValueString("Meter");
						pipUtils.FilleaCode(ref md.MeterType, rs, "MeterTypeID", "MeterType");
						md.MeterDigits = rs.FieldValueInt("MeterDigits");
						md.Active = rs.FieldValueBool("Active");
						md.AvgMonthlyVolume3Mo = rs.FieldValueDouble("AvgMonthlyVolume3Mo");
						md.IncludeInMeterRequests = rs.FieldValueBool("IncludeInMeterRequests");
						md.MfgSuggestedMonthlyVolume = rs.FieldValueDouble("MfgSuggestedMonthlyVolume");
						md.TargetMonthlyVolume = rs.FieldValueDouble("TargetMonthlyVolume");

						md.Virtual = rs.FieldValueBool("Virtual");
						md.MostRecentReadingDate = rs.NZFieldValueDateTime("ReadingDate");
						md.MostRecentReading = rs.NZFieldValueDouble("Display");
						md.RequireReading = rs.FieldValueBool("RequireReading");

						// Each meter is added to eq.Meters on the caller's object; the ref
						// parameter itself is never reassigned.
						eq.Meters.addDetail(md);
						rs.MoveNext();
					}
				}
				return;
			}
			catch (Exception x)
			{
				throw new Exception("WS_Equipment.LoadMeters, " + x.Message);
			}
			finally
			{
				// Runs after both the normal return and a rethrow, so the result set is released
				// on both paths.
				Connection.CloseResults(rs);
			}
		}

		#endregion
        
        #region Add the Equipment

		// AddEquipment
        static public PIPTypes.eaCodeType pipAddEquipment(pipEquipmentData eq, AuthInfo auth)
		{
			// Inserts a new SCEquipments row using eq's equipment number, item, serial number,
			// customer, bill-to, model, MAC and IP address. Address, contact and remark columns
			// are written as empty strings, and territory, technician and branch as ID 1, whatever
			// eq holds. No IDs are resolved from codes here, so every .ID.Value read must already
			// be filled. The user in auth is written as both creator and updater.
			SQLStatement stmt = new SQLStatement("SCEquipments");

			stmt.addString("EquipmentNumber",eq.EquipmentNumber.Code.Value, 32);
			stmt.addInt("ItemId",eq.ItemNumber.ID.Value);
			stmt.addString("SerialNumber",eq.SerialNumber.Value, 30);
			stmt.addInt("CustomerId",eq.CustomerNumber.ID.Value);
			stmt.addInt("BillToId",eq.BillToNumber.ID.Value);
			stmt.addInt("ModelId",eq.ModelNumber.ID.Value);
			stmt.addString("Address",string.Empty, 64);
			stmt.addString("City",string.Empty, 32);
			stmt.addString("State",string.Empty, 16);
			stmt.addString("Zip",string.Empty, 16);
			stmt.addString("Country",string.Empty, 16);
			stmt.addString("Contact",string.Empty, 50);
			stmt.addString("ContactPhone",string.Empty, 50);
			stmt.addString("ContactFax",string.Empty, 50);
			stmt.addString("DecisionMaker",string.Empty, 50);
			stmt.addString("DecisionMakerPhone",string.Empty, 50);
			stmt.addString("DecisionMakerFax",string.Empty, 50);
			stmt.addInt("TerritoryId",1);
			stmt.addInt("TechnicianId",1);
			stmt.addString("Remarks",string.Empty, 64);
			stmt.addBool("PMUseMeter",false);
			stmt.addBool("PMUseDate",false);
			stmt.addBool("Locks",false);
			stmt.addString("MACAddress", eq.MACAddress.Value, 32);
			stmt.addString("IPAddress", eq.IPAddress.Value, 32);
			stmt.addInt("BranchID",1);
			stmt.addBool("Active",true);
			stmt.addString("UpdatorID", auth.User, 8);
			stmt.addString("CreatorID", auth.User, 8);

			// The int returned by ExecuteStatement is used as the new EquipmentID in the result.
			int newId = Connection.ExecuteStatement(stmt, SQLStatement.StatementType.stInsert, true);

			// Only the ID part is filled. Code is left as constructed, so a caller that needs the
			// number must keep eq.EquipmentNumber or reload the record.
			PIPTypes.eaCodeType returnEquip = new PIPTypes.eaCodeType();
			returnEquip.ID = new PIPTypes.Int_ex();
			returnEquip.ID.Valid = true;
			returnEquip.ID.Value = newId;
			return returnEquip;
		}

		#endregion

		#region Save the Equipment

		/// <summary>
		/// Saves without custom properties and with an empty user name.
		/// </summary>
		public void pipSaveEquipment(pipEquipmentData eq)
		{
			pipSaveEquipment(eq, false, "");
		}

        // SaveEquipment
		static public void pipSaveEquipment(pipEquipmentData eq, bool saveCustomProperties, string userName)
		{
			// Updates only the fields whose Valid flag is set: equipment number, Active, MAC and
			// IP address. The row is keyed on the numeric EquipmentID that ensureEquipmentID
			// resolves. The update and any custom property writes share the saveEquipment
			// transaction. Other exceptions roll the transaction back and are rethrown as they
			// are, without the wrapping used by the read methods.
			try
			{
				Connection.BeginTrans("saveEquipment");

				pipUtils.ensureEquipmentID(ref eq.EquipmentNumber);

				// The UPDATE is built only when the equipment number or the Active flag is valid.
				// MAC and IP changes are written only inside this branch.
				if (eq.EquipmentNumber.Valid || eq.Active.Valid)
				{
					SQLStatement stmt = new SQLStatement("SCEquipments");

					if (eq.EquipmentNumber.Code.Valid)
						stmt.addString("EquipmentNumber", eq.EquipmentNumber.Code.Value);

					// Active flag
					if (eq.Active.Valid)
						stmt.addBool("Active", eq.Active.Value);

					if (eq.MACAddress.Valid)
						stmt.addString("MACAddress", eq.MACAddress.Value);

					if (eq.IPAddress.Valid)
						stmt.addString("IPAddress", eq.IPAddress.Value);

					// stmt.Where holds its own parameters, so @EquipmentID is bound on Where
					// rather than on the statement.
					stmt.Where.Append("EquipmentID=[@EquipmentID]");
					stmt.Where.addInt("@EquipmentID", (int)eq.EquipmentNumber.ID);
					Connection.ExecuteStatement(stmt, SQLStatement.StatementType.stUpdate);

					// now do the custom properties
					try
					{
						// A custom property failure is caught and dropped here. It neither rolls
						// back the equipment update nor reaches the caller.
						if (saveCustomProperties)
							pipSaveCustomProperties(eq, userName);
					}
					catch (Exception)
					{ }
				}

				// The commit also runs when the guard above skipped the update.
				Connection.CommitTrans("saveEquipment");
			}

			catch (Exception ex)
			{
				Connection.RollbackTrans("saveEquipment");

				throw ex;
			}
		}

		/// <summary>
		/// For each custom property, updates the existing SCEquipmentCustomProperties row or
		/// inserts a new one. When the property's ID is 0 or less, the attribute is resolved from
		/// its name with ensureShAttribute, the row is looked up by equipment and attribute, and
		/// the ID found is written back onto the property. Returns at once when the array is null
		/// or empty.
		/// </summary>
		static public void pipSaveCustomProperties(
				pipEquipmentData equipment
				, string userName)
		{
			if (equipment.CustomProperties == null || equipment.CustomProperties.Length == 0)
				return;

			foreach (pipCustomProperty customProperty in equipment.CustomProperties)
			{
				SQLStatement stmt = new SQLStatement("SCEquipmentCustomProperties");
				// Only TextVal is set for both update and insert; the value is trimmed before it
				// is stored.
				stmt.addString("TextVal", customProperty.Value.Trim());

				PIPTypes.eaCodeType attribute = new PIPTypes.eaCodeType
				{
					Code = new PIPTypes.String_ex
					{
						Valid = true,
						Value = customProperty.Name
					}
				};

				// Example: a new property Floor with ID 0 resolves its attribute. If the equipment
				// already has a row for it with ID 42, the ID becomes 42 and that row is updated;
				// otherwise the ID stays 0 and a row is inserted.
				if (customProperty.ID <= 0)
				{
					pipUtils.ensureShAttribute(ref attribute);
					customProperty.ID = pipCustomPropertyExistsForEquipment(
						(int)equipment.EquipmentNumber.ID, (int)attribute.ID);
				}

				// A positive ID, whether supplied by the caller or found by the lookup, means the
				// row is updated in place and only TextVal changes.
				if (customProperty.ID > 0)
				{
					stmt.Where.Append("EquipmentCustomPropertyId=[@EquipmentCustomPropertyId]");
					stmt.Where.addInt("@EquipmentCustomPropertyId", customProperty.ID);
					Connection.ExecuteStatement(stmt,
						SQLStatement.StatementType.stUpdate);
				}
				else
				{
					// This branch is reached only when the ID was 0 or less, so ensureShAttribute
					// above has already filled attribute.ID. The insert also needs the equipment
					// key and creator, which an update leaves unchanged.
					stmt.addInt("SHAttributeId", (int)attribute.ID);
					stmt.addInt("EquipmentId", (int)equipment.EquipmentNumber.ID);
					stmt.addString("CreatorId", userName);
					Connection.ExecuteStatement(stmt,
						SQLStatement.StatementType.stInsert);
				}
			}
		}
        
        // customPropertyExistsForEquipment
		static public int pipCustomPropertyExistsForEquipment(
			int equipID, int attributeID)
		{
			// Returns the EquipmentCustomPropertyID of the row for this equipment and attribute.
			// It returns 0 when execution fails or the value read is not positive.
			int customPropertyID = 0;
			Results rs;
			SQLString cmd = new SQLString();

			cmd.Append("SELECT EquipmentCustomPropertyID FROM SCEquipmentCustomProperties " +
				"WHERE EquipmentID = [@EquipmentID] and SHAttributeId = [@AttributeID]");
			cmd.addInt("@EquipmentID", equipID);
			cmd.addInt("@AttributeID", attributeID);

			if (Connection.ExecuteSQLStringWithRs(cmd, out rs))
			{
				if (rs.FieldValueInt("EquipmentCustomPropertyID") > 0)
				{
					customPropertyID = rs.FieldValueInt("EquipmentCustomPropertyId");
				}
			}
			Connection.CloseResults(rs);

			return customPropertyID;
		}
		#endregion

		#region List for Customer
		/// <summary>
		/// Copies only the ID, number and Active flag, so the list queries need to select just
		/// those three columns.
		/// </summary>
		static public void pipPopulateListDetail(ref pipEquipmentListDetail dt, Results rs)
		{
			pipUtils.FilleaCode(ref dt.EquipmentNumber, rs, "EquipmentID", "EquipmentNumber");
			dt.Active = rs.FieldValueBool("Active");
		}

        // getListForCustomer
		static public pipEquipmentListData pipGetListForCustomer(PIPTypes.eaCodeType CustomerNumber, string lastTimeStamp)
		{
			// Returns the customer's equipment whose LastUpdate lies between the time encoded in
			// lastTimeStamp and now, plus a new stamp made from that same now. The customer ID is
			// resolved from the code only when the code is valid and the ID is not.
			try
			{
				if (CustomerNumber.Valid && !CustomerNumber.ID.Valid)
				{
					pipUtils.ensureCustomerID(ref CustomerNumber);
				}

				int CustomerID = (int)CustomerNumber.ID;

				pipEquipmentListData data = new pipEquipmentListData();

				// transTime is captured before the query, so the returned stamp equals the query's
				// upper bound. Passing it back as lastTimeStamp on the next call starts exactly
				// where this window ended. BETWEEN includes both ends, so a row stamped exactly at
				// that boundary is returned by both calls.
				DateTime transTime = System.DateTime.Now;
				DateTime startTime = pipUtils.TimeFromStamp(lastTimeStamp);

				SQLString sql = new SQLString();

				sql.Append("SELECT EquipmentID, EquipmentNumber, "
					+ "Active FROM SCEquipments "
					+ " WHERE CustomerID=[@CustomerID]"
					+ " AND LastUpdate BETWEEN [@StartTime] AND [@EndTime] ");

				sql.addInt("@CustomerID", CustomerID);
				sql.addDateTime("@StartTime", startTime);
				sql.addDateTime("@EndTime", transTime);


				Results rs;

				if (Connection.ExecuteSQLStringWithRs(sql, out rs))
				{
					while (rs.HasMoreRecords())
					{
						pipEquipmentListDetail dt = new pipEquipmentListDetail();

						pipPopulateListDetail(ref dt, rs);

						data.addDetail(dt);

						rs.MoveNext();
					}
				}
				Connection.CloseResults(rs);

				// The stamp is built from transTime, not from the time the query finished.
				data.TimeStamp = pipUtils.StampFromTime(transTime);

				return data;
			}
			catch (Exception ex)
			{
				throw new Exception("WS_Equipment.getListForCustomer, " + ex.Message);
			}
		}

		#endregion
		
        #region List
        /// <summary>
        /// Uses the same incremental window as pipGetListForCustomer, but over all equipment. It
        /// has no try/catch, so database exceptions reach the caller unwrapped.
        /// </summary>
        static public pipEquipmentListData pipGetList(string lastTimeStamp)
		{
			pipEquipmentListData data = new pipEquipmentListData();

			DateTime transTime = System.DateTime.Now;
			DateTime startTime = pipUtils.TimeFromStamp(lastTimeStamp);

			SQLString sql = new SQLString();

			sql.Append("SELECT EquipmentID, EquipmentNumber, "
							+ "Active FROM SCEquipments "
							+ " WHERE LastUpdate BETWEEN [@StartTime] AND [@EndTime] ");

			sql.addDateTime("@StartTime", startTime);
			sql.addDateTime("@EndTime", transTime);


			Results rs;
			if(Connection.ExecuteSQLStringWithRs(sql, out rs))
			{
				while(rs.HasMoreRecords())
				{
					pipEquipmentListDetail dt = new pipEquipmentListDetail();

					pipPopulateListDetail(ref dt, rs);

					data.addDetail(dt);

					rs.MoveNext();
				}
			}
			Connection.CloseResults(rs);

			data.TimeStamp = pipUtils.StampFromTime(transTime);

			return data;
		}

        #endregion

        #region Custom Properties

        /// <summary>
        /// Loads custom properties with fastRead off.
        /// </summary>
        static public void _pipLoadCustomProperties(pipEquipmentData data)
        {
            _pipLoadCustomProperties(data, false);
        }

        /// <summary>
        /// Replaces data.CustomProperties with one entry per joined attribute row. fastRead selects
        /// a variant with SQL Server WITH (NOLOCK) hints, which read without shared locks and can
        /// see uncommitted changes; the columns and filter are otherwise the same. When the query
        /// fails to execute, CustomProperties is left as it was. When it runs and finds nothing,
        /// CustomProperties becomes an empty array.
        /// </summary>
        static public void _pipLoadCustomProperties(pipEquipmentData data, bool fastRead)
        {
            try
            {
                Results rs;

                SQLString cmd = new SQLString();

                if (fastRead)
                {
                    cmd.Append(
                        " SELECT AttributeName [Name], TextVal[Value] "
                        + " FROM SCEquipments sce WITH (NOLOCK) "
                        + " INNER JOIN SCEquipmentCustomProperties scc WITH (NOLOCK) ON scc.EquipmentID = sce.EquipmentID "
                        + " INNER JOIN ShAttributes sha WITH (NOLOCK) ON sha.ShAttributeID = scc.ShAttributeID "
                        + " WHERE sce.EquipmentID = [@EquipmentID] ");
                }
                else
                {
                    cmd.Append(
                        " SELECT AttributeName [Name], TextVal[Value] "
                        + " FROM SCEquipments sce "
                        + " INNER JOIN SCEquipmentCustomProperties scc ON scc.EquipmentID = sce.EquipmentID "
                        + " INNER JOIN ShAttributes sha ON sha.ShAttributeID = scc.ShAttributeID "
                        + " WHERE sce.EquipmentID = [@EquipmentID] ");
                }

                cmd.addInt("@EquipmentID", (int)data.EquipmentNumber.ID);
                if (Connection.ExecuteSQLStringWithRs(cmd, out rs))
                {
                    System.Collections.ArrayList properties = new System.Collections.ArrayList();
                    while (rs.HasMoreRecords())
                    {
                        pipCustomProperty customProperty = new pipCustomProperty();
                        customProperty.Name = rs.FieldValueString("Name");
                        // The value is taken as the ToString() of the raw field rather than
                        // through FieldValueString.
                        customProperty.Value = rs.FieldValue("Value").ToString();
                        properties.Add(customProperty);
                        rs.MoveNext();
                    }
                    // ToArray(Type) builds a typed array; the cast holds because only
                    // pipCustomProperty objects are added.
                    data.CustomProperties = (pipCustomProperty[])properties.ToArray(typeof(pipCustomProperty));
                }
                Connection.CloseResults(rs);
            }
            catch (Exception ex)
            {
                throw new Exception("WS_Equipment._LoadCustomProperties, " + ex.Message);
            }
        }
        #endregion

        #region Equipment By Number

        /// <summary>
        /// Searches by partial equipment number. The input is wrapped in % wildcards, and both
        /// sides are lower-cased with spaces removed before LIKE, so any % or _ the caller types
        /// also acts as a wildcard. Example: ab 12 becomes %ab 12%, which is compared as %ab12%, so
        /// a stored XAB 12Y matches. Returns null for null input or a failed execute; otherwise
        /// returns an array, which may be empty, of fully loaded records.
        /// </summary>
        static public pipEquipmentData[] pipGetEquipmentsByNumber(String EquipmentNumber)
        {
            Results rs;
            SQLString sql = new SQLString();

            if (EquipmentNumber != null)
            {
                EquipmentNumber = '%' + EquipmentNumber + '%';
            }
            else
                return null;

            

            sql.Append(pipGetEquipmentSelectStatement() + " WHERE replace(lower(e.EquipmentNumber),' ','') like replace(lower([@sName]),' ','')");
            sql.addString("@sName", EquipmentNumber);

            pipEquipmentData ed = new pipEquipmentData();
            System.Collections.ArrayList list = null;

            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                list = new System.Collections.ArrayList();

                while (rs.HasMoreRecords())
                {
                    list.Add(pipFillEquipmentData(rs));
                    rs.MoveNext();
                }
            }
            Connection.CloseResults(rs);

            if (list == null)
                return null;
            else
                return (pipEquipmentData[])list.ToArray(typeof(pipEquipmentData));
        }

        #endregion

        #region FME Methods

        /// <summary>
        /// Returns the FMA list over all time by passing SqlDateTime.MinValue, the earliest value
        /// SQL Server datetime accepts, as the start of the LastUpdate window.
        /// </summary>
        static public pipFMAEquipmentList pipGetFMAEquipmentList(PIPTypes.eaCodeType CustomerNumber, PIPTypes.Bool_ex OnlyWithMetersDue)
		{
			return pipGetFMAEquipmentUpdateList(CustomerNumber, OnlyWithMetersDue, SqlDateTime.MinValue.Value);
		}

		static public pipFMAEquipmentList pipGetFMAEquipmentUpdateList(PIPTypes.eaCodeType CustomerNumber, PIPTypes.Bool_ex OnlyWithMetersDue, System.DateTime ModifiedDate)
		{
			// Lists equipment changed between ModifiedDate and now for one customer, or for all
			// customers when CustomerNumber is not valid. The INNER JOIN to MTMeters keeps only
			// equipment that has a meter. DISTINCT merges the copies that several meters or
			// contract lines produce when all selected columns match. Status starts as SUCCESS;
			// failures are rethrown rather than reported through Status.
			pipFMAEquipmentList returndata = new pipFMAEquipmentList();
			returndata.StatusDescription = string.Empty;
			returndata.Status = ResStrings.SUCCESS;
			try
			{
			if(CustomerNumber.Valid && !CustomerNumber.ID.Valid)
			{
				pipUtils.ensureCustomerID(ref CustomerNumber);
			}

			int CustomerID = (int)CustomerNumber.ID;

			Results rs;
			SQLString cmd = new SQLString();

			// Customer columns come from the location when one is set, otherwise from the owner,
			// through ISNULL(e.LocationID, e.CustomerID). The bill code is taken from the contract
			// line first, then the contract, then the equipment. MeterDueDate is NextMeterReading
			// unless UseContractOverageCycle is set, in which case it is the contract's
			// OverageNextBillingDate. Contract columns are null unless the contract passes the
			// Active and status filters in its join.
			cmd.Append(" SELECT DISTINCT "
				+ "  e.EquipmentID, "
				+ "  e.EquipmentNumber, "
				+ "  c.CustomerID, "
				+ "  c.CustomerNumber, "
				+ "  scc.ContractCodeID AS ContractTypeID, "
				+ "  scc.ContractCode AS ContractType, "
				+ " COALESCE(cd.EndDate, ct.ExpDate) AS ContractExpiration,"
				+ " ct.Active AS IsContractActive,"
				+ " bc.BillCodeID,"
				+ " bc.BillCode, "
				+ "  bc.Description AS BillCodeDescription, "
				+ "  mk.Description AS MakeDescription, "
				+ "  md.Description AS ModelDescription, "
				+ " CASE WHEN e.UseContractOverageCycle = 0 THEN e.NextMeterReading ELSE ct.OverageNextBillingDate END AS MeterDueDate,"
				+ " e.SerialNumber, "
				+ "  e.MACAddress, "
				+ "  e.IPAddress, "
				+ "  e.InstallDate,"
				+ " e.Location, "
				+ "  cc.PrefFullName AS Contact, "
				+ "  cc.EMail AS ContactEMail, "
				+ "  cc.Phone1 AS ContactPhone, "
				+ "  e.Address,"
				+ " e.City, "
				+ "  e.State, "
				+ "  e.Zip, "
				+ "  e.Active  "
				+ "  FROM SCEquipments e "
				+ "  INNER JOIN MTMeters m ON m.EquipmentID = e.EquipmentID"
				+ " LEFT JOIN ARCustomers c ON c.CustomerID = ISNULL(e.LocationID, e.CustomerID) "
				+ " LEFT JOIN ICModels md ON e.ModelID = md.ModelID "
				+ "  LEFT JOIN ICMakes mk ON md.MakeID = mk.MakeID "
				+ "  LEFT JOIN CMContacts cc ON e.EquipmentContactID = cc.ContactID "
				+ " LEFT JOIN SCContractDetails cd ON e.EquipmentID = cd.EquipmentID"
				+ "  LEFT JOIN SCContracts ct ON cd.ContractID = ct.ContractID AND ct.Active = 1 AND ct.ContractStatusID NOT IN (1,7)"
				+ "  LEFT JOIN SCContractCodes scc ON ct.ContractCodeID = scc.ContractCodeID AND scc.Active = 1"
				+ " LEFT JOIN SCBillCodes bc ON " 
				+ " COALESCE(cd.BillCodeID, ct.BillCodeID, e.BillCodeID) = bc.BillCodeID "
				);

			// startTime is first set a week back and then replaced by ModifiedDate, so only
			// ModifiedDate sets the window's start.
			DateTime transTime = System.DateTime.Now;
			DateTime startTime = transTime.AddDays(-7);
			startTime = ModifiedDate;

			if (CustomerNumber.Valid)
			{
				// The filter matches either the owning customer or the location customer, so
				// equipment at a location is also found by the location's number.
				cmd.Append(" WHERE (e.CustomerID=[@CustomerID] OR e.LocationID=[@CustomerID]) "
					+ " AND (e.LastUpdate BETWEEN [@StartTime] AND [@EndTime] ) ");
				cmd.addInt("@CustomerID", CustomerID);
				cmd.addDateTime("@StartTime", startTime);
				cmd.addDateTime("@EndTime", transTime);
			}
			else
			{
				cmd.Append(" WHERE (e.LastUpdate BETWEEN [@StartTime] AND [@EndTime] ) ");
				cmd.addDateTime("@StartTime", startTime);
				cmd.addDateTime("@EndTime", transTime);
			}

			if(Connection.ExecuteSQLStringWithRs(cmd, out rs))
			{
				while(rs.HasMoreRecords())
				{
					pipFMAEquipmentListData faItem = new pipFMAEquipmentListData();

					// AssetID and EquipmentNumber are filled from the same two columns, so both
					// carry the same ID and number.
					pipUtils.FilleaCode(ref faItem.AssetID, rs, "EquipmentID", "EquipmentNumber");
					pipUtils.FilleaCode(ref faItem.EquipmentNumber, rs, "EquipmentID", "EquipmentNumber");

					pipUtils.FilleaCode(ref faItem.CustomerNumber, rs, "CustomerID", "CustomerNumber");	
					pipUtils.FilleaCode(ref faItem.ContractType, rs, "ContractTypeID", "ContractType");

					pipUtils.FilleaCode(ref faItem.BillCode, rs, "BillCodeID", "BillCode");	
					faItem.BillCodeDescription = rs.NZFieldValueString("BillCodeDescription");
					faItem.IsContractActive = rs.NZFieldValueBool("IsContractActive");
					faItem.ContractExpiration = rs.NZFieldValueDateTime("ContractExpiration");
					// An expiration equal to SqlDateTime.MinValue is replaced by the date part of
					// DateTime.MaxValue, so it compares later than any real expiration.
					if(faItem.ContractExpiration.Value == SqlDateTime.MinValue)
						faItem.ContractExpiration = DateTime.MaxValue.Date;

					faItem.MeterDueDate = rs.NZFieldValueDateTime("MeterDueDate");
                    faItem.MakeDescription = rs.NZFieldValueString("MakeDescription");
					faItem.ModelDescription = rs.NZFieldValueString("ModelDescription");
					faItem.SerialNumber = rs.NZFieldValueString("SerialNumber");
					faItem.MACAddress = rs.NZFieldValueString("MACAddress");
					faItem.IPAddress = rs.NZFieldValueString("IPAddress");
					faItem.InstallDate = rs.NZFieldValueDateTime("InstallDate");
					faItem.Location = rs.NZFieldValueString("Location");
					faItem.Contact = rs.NZFieldValueString("Contact");
					faItem.ContactEMail = rs.NZFieldValueString("ContactEMail");
					faItem.ContactPhone = rs.NZFieldValueString("ContactPhone");
					faItem.Address = rs.NZFieldValueString("Address");
					faItem.City = rs.NZFieldValueString("City");
					faItem.State = rs.NZFieldValueString("State");
					faItem.Zip = rs.NZFieldValueString("Zip");
					faItem.IsActive = rs.NZFieldValueBool("Active");
					
					returndata.EquipmentList.Add(faItem);
					rs.MoveNext();
				}
			}
			Connection.CloseResults(rs);
			
			// When only equipment with meters due is wanted, the due list up to today is fetched
			// from pipMeterUtils, and every row whose equipment number is not in it is removed. If
			// that list or its Details is null, all rows are removed.
			if((bool)OnlyWithMetersDue)
			{
				PIPTypes.DateTime_ex lastDate = new PIPTypes.DateTime_ex();
				lastDate.Value = DateTime.Today;
				lastDate.Valid = true;
				pipMeterDueSummary duelist = pipMeterUtils.pipGetMeterDueList(CustomerNumber, lastDate);
				// The loop runs backwards so that RemoveAt does not shift indexes still to be
				// visited. Example: with three rows where only index 1 is due, it removes index 2,
				// keeps index 1, then removes index 0.
				for(int lp = returndata.EquipmentList.Count - 1; lp >= 0; lp--)
				{
					// Matching uses the equipment number text with exact == comparison, so a
					// difference in case or spacing counts as no match.
					string eq = returndata.EquipmentList[lp].EquipmentNumber.Code.Value;
					bool found = false;
					if(duelist != null && duelist.Details != null)
					{
						foreach(pipMeterDueEquipmentDetail med in duelist.Details)
						{
							if(med.EquipmentNumber.Code.Value == eq)
							{
								//We found a match on Equipment
								found = true;
								break;
							}
						}
						//We didn't find the matching Equipment, remove this master
						if(!found)
						{
							returndata.EquipmentList.RemoveAt(lp);
						}
					}
					else
						returndata.EquipmentList.RemoveAt(lp);
				}
			}

			}
			catch(Exception ex)
			{
				throw new Exception("WS_Equipment.getFMAEquipmentUpdateList, " + ex.Message );
			}

			return returndata;
		}


		#endregion
	}
}
