/*
 * Records and reports equipment meter readings through stored procedures and direct SQL.
 * pipAddReadings first resolves the equipment, either from the given number or from serial number,
 * make/model and MAC ID lookups. It then checks that each required non-virtual meter has a reading
 * and validates every reading with pipVerifyReading. Only after that does it insert the group, its
 * readings and the virtual meter calculation in one transaction, while holding the shared
 * lockObject. pipDRABENEXAddReadings loads one asset's meter history with a single query,
 * classifies each submitted reading locally using the estimate, display and actual helpers at the
 * end of the class, and inserts on its own SqlConnection transaction only when no reading fails
 * verification. The other methods are query helpers for due counts, due lists and last-reading
 * lookups.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DG.Common.Utils.Encryption;
using DG.DB;
using DG.DB.Utils;
using SolmeNo.PIPTypes;

namespace SolmeNo
{
	/// <summary>
	/// All members are static; the constructor sets up nothing, and the only shared state is
	/// lockObject.
	/// </summary>
	public class pipMeterUtils
	{
		public pipMeterUtils()
		{
		}

		/// <summary>
		/// Returns the number of meters due for a customer as of the cutoff date. It calls
		/// WS_GetMeterInfo with info type 1 and reads MetersDue from the current row of the result.
		/// If the command reports failure, the result is 0. Any exception is replaced by a new
		/// Exception carrying a method tag plus the original message only; the original is not
		/// attached as an inner exception.
		/// </summary>
		public static Int_ex pipGetMeterDueCount(eaCodeType CustomerNumber, DateTime_ex dtBillingCutoffDate)
		{
			try
			{
				// CustomerNumber is passed by ref so the ensure call can fill in its ID, which the
				// command below casts to int; the date check runs before any database work.
				pipUtils.ensureCustomerID(ref CustomerNumber);
				pipUtils.ensureDateTime("billing cutoff date", dtBillingCutoffDate);
				
				DG.DB.Command cmd = new DG.DB.Command();
				cmd.SetProcedure("WS_GetMeterInfo");
				cmd.AddInt("@vi_CustomerID", (int)CustomerNumber.ID);
				// Info type 1 asks the procedure for the count form; pipGetMeterDueList sends 2
				// for the row-per-meter list from the same procedure.
				cmd.AddInt("@vi_InfoType", 1);
				cmd.AddDateTime("@vd_BillingDate", (System.DateTime)dtBillingCutoffDate);
				Results rs;
				int ret = 0;

				if(Connection.ExecuteCommandWithRs(cmd,out rs))
				{
					ret=rs.NZFieldValueInt("MetersDue");
				}
				// Runs whether or not the command succeeded; the out parameter guarantees rs has
				// been assigned on both paths.
				Connection.CloseResults(rs);
				return (Int_ex)ret;
			}
			catch (System.Exception e)
			{
				throw new System.Exception("WS_Meter.getMeterDueCount, " + e.Message);
			}
		}

		/// <summary>
		/// Builds a two-level summary, with equipment details that each hold meter details, from
		/// WS_GetMeterInfo info type 2. A row with Change set starts a new equipment detail, and
		/// each non-virtual row adds a meter detail to the most recently started equipment. For
		/// example, rows (Change, meter A), (no Change, meter B), (Change, meter C) give two
		/// equipment entries, the first holding A and B and the second holding C.
		/// </summary>
		public static pipMeterDueSummary pipGetMeterDueList(eaCodeType CustomerNumber, DateTime_ex dtBillingCutoffDate)
		{
			try
			{
				pipUtils.ensureCustomerID(ref CustomerNumber);
				// Both the ID and the number are ensured: the ID feeds the procedure, and the
				// number travels back to the caller on the summary.
				pipUtils.ensureCustomerNumber(ref CustomerNumber);
				pipUtils.ensureDateTime("billing cutoff date", dtBillingCutoffDate);
			
				pipMeterDueSummary ms = new pipMeterDueSummary();
				ms.CustomerNumber = CustomerNumber;
				
				DG.DB.Command cmd = new DG.DB.Command();
				cmd.SetProcedure("WS_GetMeterInfo");
				cmd.AddInt("@vi_CustomerID", (int)CustomerNumber.ID);
				cmd.AddInt("@vi_InfoType", 2);
				cmd.AddDateTime("@vd_BillingDate", (System.DateTime)dtBillingCutoffDate);
				Results rs;

				if(Connection.ExecuteCommandWithRs(cmd,out rs))
				{
					pipMeterDueDetail md;
					// Declared outside the loop so it carries over between rows; it is the
					// "current equipment" that meter rows without Change attach to.
					pipMeterDueEquipmentDetail ed = null;
					
					while(rs.HasMoreRecords())
					{
						// Change marks the first row of a new piece of equipment; that row can
						// also carry a meter, handled by the check below.
						if(rs.NZFieldValueBool("Change"))
						{
							ed = new pipMeterDueEquipmentDetail();

							pipUtils.FilleaCode(ref ed.EquipmentNumber, rs,"EquipmentID","EquipmentNumber");
							ed.Address = (String_ex)rs.NZFieldValueString("Address");
							ed.City = (String_ex)rs.NZFieldValueString("City");
							ed.Contact = (String_ex)rs.NZFieldValueString("Contact");
							ed.ContactPhone = (String_ex)rs.NZFieldValueString("ContactPhone");
							ed.Item = (String_ex)rs.NZFieldValueString("Item");
							ed.ItemDescription = (String_ex)rs.NZFieldValueString("Description");
							ed.Make = (String_ex)rs.NZFieldValueString("Make");
							ed.Model = (String_ex)rs.NZFieldValueString("Model");
							ed.SerialNumber = (String_ex)rs.NZFieldValueString("SerialNumber");
							ed.State = (String_ex)rs.NZFieldValueString("State");
							ed.Zip = (String_ex)rs.NZFieldValueString("Zip");

							ms.addDetail(ed);
						}

						// Virtual meters get no detail entry, but a virtual row with Change set
						// still starts its equipment entry above.
						if(!rs.NZFieldValueBool("IsVirtual"))
						{
							md= new pipMeterDueDetail();

							pipUtils.FilleaCode(ref md.ContractNumber, rs, "ContractID", "ContractNumber");
							md.EquipmentOnContract=(Bool_ex)rs.NZFieldValueBool("EquipmentIsOnContract");
							// Any conversion failure is swallowed, so LastMeterDate keeps its
							// default value instead of aborting the whole list.
							try{md.LastMeterDate =(DateTime_ex)Convert.ToDateTime(rs.NZFieldValue("LastMeterDate"));}catch{}
							md.LastMeterDisplay = (Int_ex)rs.NZFieldValueInt("LastMeterDisplay");
							md.MeterDescription = (String_ex)rs.NZFieldValueString("MeterDescription");
							md.MeterDigits = (Int_ex)rs.NZFieldValueInt("MeterDigits");
							md.MeterDue = (Bool_ex)rs.NZFieldValueBool("MeterIsDue");
							// Same pattern as the last meter date: an unconvertible due date
							// leaves the field at its default.
							try{md.MeterDueDate =(DateTime_ex)Convert.ToDateTime(rs.NZFieldValue("MeterDueDate"));}catch{}
							md.MeterID = (Int_ex)rs.NZFieldValueInt("MeterID");
							md.MeterOnContract = (Bool_ex)rs.NZFieldValueBool("MeterIsOnContract");
							md.MeterOverDue = (Bool_ex)rs.NZFieldValueBool("MeterIsOverDue");
							md.MeterType = (String_ex)rs.NZFieldValueString("MeterType");
							md.Required = (Bool_ex)rs.NZFieldValueBool("IsRequired");

							// The meter detail goes under whichever equipment detail was started
							// most recently, which relies on the procedure returning rows grouped
							// by equipment.
							ed.addDetail(md);
						
						}

						// Runs on every row, whichever branches were taken, so the loop always
						// advances.
						rs.MoveNext();
					}
				}
				Connection.CloseResults(rs);
				return ms;
			}
			catch (System.Exception e)
			{
				throw new System.Exception("WS_Meter.getMeterDueList, " + e.Message);
			}

		}

		/// <summary>
		/// Runs a select that must return an EquipmentID column and yields that ID only when
		/// exactly one row comes back. Zero rows, several rows or a failed execution all give 0,
		/// which callers treat as "no unique match".
		/// </summary>
		public static int pipGetEquipmentIDFromSQLSel(ref DG.DB.SQLString sq)
		{
			DG.DB.Results rs;
			if(DG.DB.Connection.ExecuteSQLStringWithRs(sq, out rs))
			{
				if(rs.RecordCount() == 1)
				{
					return rs.FieldValueInt("EquipmentID");
				}
			}
			return 0;
		}

		/// <summary>
		/// Posts a group of readings for one piece of equipment. The whole body runs inside
		/// lock(lockObject), so calls in this process are serialized. Steps in order: resolve
		/// equipment, default and ensure the meter source, check required meters, verify every
		/// reading, then insert in a transaction. optIgnoreCheck is forwarded to pipVerifyReading,
		/// where it waives only the "unreasonably high" sanity failure.
		/// </summary>
		public static void pipAddReadings(pipMeterReadingGroup Readings, Bool_ex optIgnoreCheck)
		{
			lock(lockObject)
			{
				try
				{
					string assetLogMessage = $"EquipmentNumber = {Readings.EquipmentNumber.Code.Value};"
					+ $" MeterSource = {Readings.MeterSource.Code.Value}; Make/Model = {Readings.optMake.Value}/{Readings.optModel.Value};"
					+ $" ReadingDate = {Readings.ReadingDate.ValueAsString.Value}";			
					// Assumptions: (made as of 6/21/19)
					// If the user enters one Serial #, presuming they made a typo on the MACID, or Make/Model, either of which would prevent them from getting an Asset match
					//	Find the first asset with that S/N, because passing checks MACID/Make/Model without an EquipmentNumber would be wrong and cause some edge issues when the web tells nsi to create a new asset
					bool foundByIndirectIdentifiers = false;
					// Lookup stages run only while nothing has matched: serial number alone, then
					// serial narrowed by make/model, then serial narrowed by MAC ID, then MAC ID
					// alone. For example, if a serial number matches three assets and make/model
					// narrows that to one, that asset's ID is used and both MAC stages are
					// skipped.
					if (!Readings.EquipmentNumber.Valid)
					{
						SQLString sq = new SQLString();
						Results rs;

						if (Readings.optSerialNumber.Valid)
						{
							// The serial number is bound as a parameter but compared with LIKE, so
							// any pattern characters in the submitted value act as wildcards.
							sq.Append("SELECT e.EquipmentID FROM SCEquipments e WHERE e.SerialNumber LIKE [@SerialNumber]");
							sq.addString("@SerialNumber", Readings.optSerialNumber.Value);
							if (Connection.ExecuteSQLStringWithRs(sq, out rs))
							{								
								// A count of 0 skips both narrowing stages and leaves only the
								// MAC-only search below; a count of exactly 1 is taken directly.
								int cnt = rs.RecordCount();
								if(cnt == 1)
								{
									Readings.EquipmentNumber.ID = rs.FieldValueInt("EquipmentID");
									foundByIndirectIdentifiers = true;
								}
								// Make/model narrowing needs both values present; with only one of
								// them this stage is skipped.
								if(!foundByIndirectIdentifiers && cnt > 1 && Readings.optMake.Valid && Readings.optModel.Valid)
								{
									// Reset comes before each new Append, so the narrower query
									// starts from an empty builder instead of extending the
									// serial-only select.
									sq.Reset(); //Filter the results from the serial number search by Make/Model, and try again
									sq.Append(" SELECT e.EquipmentID FROM SCEquipments e " +
										" INNER JOIN ICModels md ON md.ModelID = e.ModelID " +
										" INNER JOIN ICMakes mk ON mk.MakeID = md.MakeID " +
										" WHERE e.SerialNumber LIKE [@SerialNumber] AND mk.Make = [@Make] AND md.Model = [@Model] ");
									sq.addString("@SerialNumber", Readings.optSerialNumber.Value);
									sq.addString("@Model", Readings.optModel.Value);
									sq.addString("@Make", Readings.optMake.Value);
									// The helper returns 0 unless exactly one asset matches, so an
									// ambiguous make/model result leaves the equipment unresolved
									// for the MAC stage.
									int foundEqID = pipGetEquipmentIDFromSQLSel(ref sq);
									if (foundEqID > 0)
									{
										Readings.EquipmentNumber.ID = foundEqID;
										foundByIndirectIdentifiers = true;
									}
								}								
								// Runs only when make/model did not settle the match, including
								// when make or model was missing.
								if(!foundByIndirectIdentifiers && cnt > 1 && Readings.optMacID.Valid)
								{
									sq.Reset(); //Filter the results from the serial number search by MacID, and try again
									sq.Append(" SELECT e.EquipmentID FROM SCEquipments e " +
										" INNER JOIN SCEquipmentCustomProperties p ON p.EquipmentID = e.EquipmentID " +
										" INNER JOIN SHAttributes a ON a.SHAttributeID = p.SHAttributeID AND a.AttributeName='MacID' " +
										" WHERE e.SerialNumber LIKE [@SerialNumber] AND p.TextVal LIKE [@MacID] ");
									sq.addString("@SerialNumber", Readings.optSerialNumber.Value);
									sq.addString("@MacID", Readings.optMacID.Value);
									int foundEqID = pipGetEquipmentIDFromSQLSel(ref sq);
									if (foundEqID > 0)
									{
										Readings.EquipmentNumber.ID = foundEqID;
										foundByIndirectIdentifiers = true;
									}
								}
							}
						}
						// Also reached when no serial number was given or the serial search ran
						// with no result; the MAC value alone must then match exactly one asset.
						if(!foundByIndirectIdentifiers && Readings.optMacID.Valid) //This one is pretty risky because someone could type the wrong mac
						{
							sq.Reset();
							sq.Append(" SELECT e.EquipmentID FROM SCEquipments e " +
								" INNER JOIN SCEquipmentCustomProperties p ON p.EquipmentID = e.EquipmentID " +
								" INNER JOIN SHAttributes a ON a.SHAttributeID = p.SHAttributeID AND a.AttributeName='MacID' " +
								" WHERE p.TextVal LIKE [@MacID] ");
							sq.addString("@MacID", Readings.optMacID.Value);
							int foundEqID = pipGetEquipmentIDFromSQLSel(ref sq);
							if (foundEqID > 0)
							{
								Readings.EquipmentNumber.ID = foundEqID;
								foundByIndirectIdentifiers = true;
							}
						}
					}

					// Runs whether or not a lookup set the ID, so a directly supplied equipment
					// number and a looked-up ID both go through the same check before the
					// equipment is loaded.
					pipUtils.ensureEquipmentID(ref Readings.EquipmentNumber);
				
					// A missing meter source defaults to ID 3 and is marked valid, so the ensure
					// call below always receives a source to check.
					if (!Readings.MeterSource.Valid)
					{
						Readings.MeterSource.ID.Value = 3;		//WEB = 3
						Readings.MeterSource.ID.Valid = true;
					}

					pipUtils.ensureMeterSourceID(ref Readings.MeterSource);

					//load equipment with meters
					pipEquipmentData ed = pipEquipmentUtils.pipGetEquipment(Readings.EquipmentNumber);

					//make sure all meters with require reading are included in reading group.
					foundByIndirectIdentifiers = false;
					// For each non-virtual meter on the equipment, the inner loop searches the
					// submitted readings for the same MeterID. Readings without a MeterID but with
					// a meter type get their ID looked up first. The flag is reused here to mean
					// "this meter has a reading". Example: meters 10 (required) and 11 (not
					// required), with one reading typed to resolve to 10. Meter 10 matches and 11
					// is not required, so the check passes.
					for(int i=0; i<ed.Meters.Details.Length; i++)
					{
						if(!(bool)ed.Meters.Details[i].Virtual)
						{	
							foundByIndirectIdentifiers = false;

							for(int j=0; j<Readings.Readings.Length; j++)
							{
								//Fill Meter ID if not given AND meter type given
								if(!Readings.Readings[j].MeterID.Valid && Readings.Readings[j].optMeterType.Valid)
								{
									SQLString sq = new SQLString();
									sq.Reset();
									sq.Append(" SELECT m.MeterID "
										+ " FROM SCEquipments e " 
										+ " INNER JOIN MTMeters m " 
										+ " ON m.EquipmentID = e.EquipmentID " 
										+ " INNER JOIN MTMeterTypes mt ON mt.MeterTypeID = m.MeterTypeID " 
										+ " WHERE e.EquipmentID = [@EquipmentID] AND mt.MeterType LIKE [@MeterType]");
									sq.addInt("@EquipmentID", Readings.EquipmentNumber.ID.Value);
									sq.addString("@MeterType", Readings.Readings[j].optMeterType.Value);
									// The resolved ID is stored on the reading itself, so
									// verification and posting below use it. Readings naming
									// meters not on this equipment are not rejected by this loop.
									Readings.Readings[j].MeterID = Connection.GetSingleDBValueInt(sq.getSQLString());
								}

								if(Readings.Readings[j].MeterID.Value == ed.Meters.Details[i].MeterID.Value)
								{
									foundByIndirectIdentifiers = true;
									break;
								}
							}

							//This will do a loose check for the equipments meter types and actual readings by meter type submitted
							if((bool)ed.Meters.Details[i].RequireReading && !foundByIndirectIdentifiers)
							{
								// Thrown before any insert or transaction, so a missing required
								// reading writes nothing.
								throw new System.Exception("Not all readings were submitted.  You must submit all required readings in the group.");
							}
						}
					}

					// Four arrays run parallel to Readings.Readings by index: the actual value and
					// rollover flag from verification, the returned severity, and the ID of the
					// reading to override.
					decimal[] actualReading = new decimal[Readings.Readings.Length];   
					bool[] isRollover = new bool[Readings.Readings.Length];

					int[] valRet = new int[Readings.Readings.Length];
					int[] overRiddenIDReading = new int[Readings.Readings.Length];

					int curRdx = 0;
					foreach(pipMeterReading r in Readings.Readings)
					{
						decimal tmpActualReading = 0;
						bool tmpIsRollover = false;
						// Every reading is verified before anything is written, and the first
						// failing reading throws out of the method. The reading value is converted
						// to double through its string form. The returned severity later decides
						// whether an override ID is looked up.
						valRet[curRdx] = pipVerifyReading(r.MeterID.Value, Double.Parse(r.Reading.Value.ToString()), Readings.ReadingDate.Value, r.optMeterType.Value, out tmpActualReading, out tmpIsRollover, optIgnoreCheck, r.OverridePreviousMeter);

						try
						{
							actualReading[curRdx] = tmpActualReading;
							isRollover[curRdx] = tmpIsRollover;
						}
						catch (IndexOutOfRangeException)
						{
							//On the first iteration the arrays are recreated and the values stored again
							if(curRdx == 0)
							{
								actualReading = new decimal[Readings.Readings.Length];   
								isRollover = new bool[Readings.Readings.Length];

								actualReading[curRdx] = tmpActualReading;
								isRollover[curRdx] = tmpIsRollover;
							}
						}
						curRdx = curRdx +1;
					}

					//Commit Reading Group
					try
					{
						// The group is inserted first so its new ID can be given to each reading,
						// and virtual meters are calculated only after all readings are in. Any
						// exception rolls back the group and every reading together.
						Connection.BeginTrans("WS_Meter.addReadings");
						int GroupID = pipPostGroup(Readings);

						for(int i=0; i<Readings.Readings.Length; i++)
						{
							// A positive value can only come back for the severity types
							// pipVerifyReading let through, such as a reading below the last one
							// with an override requested.
							if (valRet[i] > 0)
							{
								// Read before this reading is inserted, so it names the reading
								// that was most recent before this post.
								overRiddenIDReading[i] = pipGetLastMeterReadingID((int)Readings.Readings[i].MeterID);
							}
							pipPostReading(GroupID, actualReading[i], isRollover[i], Readings.Readings[i], overRiddenIDReading[i] );
						}
						
						// Uses the same group ID so the virtual calculation sees every reading
						// just posted.
						pipCalculateVirtuals(GroupID);
						Connection.CommitTrans("WS_Meter.addReadings");
					}
					catch(System.Exception e)
					{
						Connection.RollbackTrans("WS_Meter.addReadings");
						throw e;
					}
				}
				catch(System.Exception e)
				{
					throw e;
				}
			}
		}

		/// <summary>
		/// Returns the meter's MostRecentMeterReadingID column, fetched through a parameterized
		/// select.
		/// </summary>
		public static int pipGetLastMeterReadingID(int MeterID)
		{
			SQLString sq = new SQLString();
			sq.Reset();
			sq.Append(" SELECT m.MostRecentMeterReadingID FROM MTMeters m WHERE m.MeterID = [@MeterID]");
			sq.addInt("@MeterID", MeterID);
			return Connection.GetSingleDBValueInt(sq.getSQLString());
		}

		/// <summary>
		/// Returns the WasUsedForBilling flag of one reading; pipVerifyReading uses it to refuse
		/// overriding a billed reading.
		/// </summary>
		public static bool pipMeterReadingWasUsedForBilling(int MeterReadingID)
		{
			SQLString sq = new SQLString();
			sq.Reset();
			sq.Append(" SELECT mr.WasUsedForBilling FROM MTMeterReadings mr WHERE mr.MeterReadingID = [@MeterReadingID]");
			sq.addInt("@MeterReadingID", MeterReadingID);
			return Connection.GetSingleDBValueBool(sq.getSQLString());
		}

		/// <summary>
		/// Runs MT_CalculateVirtuals for a group. The severity and validity parameters are sent as
		/// fixed zero and false inputs, and nothing is read back from them.
		/// </summary>
		public static void pipCalculateVirtuals(int GroupID)
		{
			DG.DB.Command cmd = new DG.DB.Command();
			cmd.SetProcedure("MT_CalculateVirtuals");
			cmd.AddInt("@vi_MeterReadingGroupID", GroupID);
			cmd.AddInt("@ri_VirtualSeverity", 0);
			cmd.AddBool("@rb_VirtualIsValid", false);
			cmd.AddBool("@rb_VirtualWithinSanityCheck", false);
			cmd.AddInt("@ri_VirtualSeverityType", 0);
			Connection.ExecuteCommand(cmd);
		}

		/// <summary>
		/// Inserts a group header and returns the new group ID from the output parameter. The
		/// transaction type 52, the "admin" updator, the empty references and the null override
		/// billing date are fixed for every group posted here.
		/// </summary>
		public static int pipPostGroup(pipMeterReadingGroup group)
		{
			DG.DB.Command cmd = new DG.DB.Command();
			cmd.SetProcedure("MT_MeterReadingGroups_Insert");
			cmd.AddInt("@vi_MeterReadingGroupID",0, DG.DB.Command.ParameterDirection.Output);
			cmd.AddInt("@vi_EquipmentID",(int)group.EquipmentNumber.ID);
			cmd.AddInt("@vi_MeterSourceID",(int)group.MeterSource.ID);
			cmd.AddDateTime("@vd_ReadingDate", (System.DateTime)group.ReadingDate);
			cmd.AddZNInt("@vi_ReferenceID", DG.DB.Utils.Basic.IDNull);
			cmd.AddString("@vs_Reference", "");
			cmd.AddString("@vs_SubReference", "");
			cmd.AddInt("@vi_TransactionTypeID", 52);
			cmd.AddBool("@vb_IsValid", true);
			cmd.AddString("@vs_UpdatorID", "admin");
			cmd.AddBool("@vb_UsedByWarranty", false);
			cmd.AddZNDateTime("@vd_OverrideBillingDate", DG.DB.Utils.Basic.DateNull);
			Connection.ExecuteCommand(cmd);
			return cmd.ParameterInt("@vi_MeterReadingGroupID");
		}

		/// <summary>
		/// Inserts one reading. Display is the submitted value; Actual is the value worked out by
		/// verification, which can differ after a rollover. The overridden ID is added only when
		/// nonzero, so otherwise the procedure's own default applies.
		/// </summary>
		public static void pipPostReading(int GroupID, decimal Actual, bool isRollover, pipMeterReading reading, int OverriddenID)
		{
			DG.DB.Command cmd = new DG.DB.Command();
			cmd.SetProcedure("MT_MeterReadings_Insert");
			cmd.AddInt("@vi_MeterReadingID", 0, DG.DB.Command.ParameterDirection.Output);
			cmd.AddInt("@vi_MeterReadingGroupID", GroupID);
			cmd.AddInt("@vi_MeterID",(int)reading.MeterID);
			cmd.AddDouble("@vd_Display", (double)reading.Reading);
			cmd.AddDecimal("@vd_Actual", Actual);
			cmd.AddDouble("@vd_Credits", 0);
			cmd.AddString("@vs_Remarks", "");
			cmd.AddBool("@vb_IsValidForBilling", true);
			cmd.AddBool("@vb_IsEstimate", false);
			cmd.AddBool("@vb_IsOverEstimate", false);
			if (OverriddenID != 0)
			{
				cmd.AddInt("@vi_OverriddenID", OverriddenID);
			}
			cmd.AddBool("@vb_WasReset", false);
			cmd.AddDouble("@vb_ResetValue", 0);
			cmd.AddBool("@vb_IsRollOver", isRollover);
			cmd.AddBool("@vb_IsValid", true);
			cmd.AddString("@vs_UpdatorID", "admin");
			cmd.AddBool("@vb_PostGeneral", true);
			cmd.AddBool("@vb_PostToMTMeters", true);
			cmd.AddBool("@vb_PostToSCContractDetailMeters", true);
			Connection.ExecuteCommand(cmd);
		}

		/// <summary>
		/// Asks MT_MeterReadings_Validate_Ex to check a display value. The procedure returns the
		/// actual value, the rollover flag, validity, a sanity flag and a severity type; the method
		/// then either throws a user-facing message or returns the severity type (0 when clean). A
		/// nonzero severity type is handled first, sanity only when it is 0, and validity only when
		/// sanity passed.
		/// </summary>
		public static int pipVerifyReading(int meterID, Double reading, System.DateTime readingDate, string meterType, out decimal Actual, out bool isRollover, Bool_ex optIgnoreCheck, Bool_ex overridePreviousMeter)
		{
			int severity = 0;
			string logMessage = $"MeterID = {meterID}; "
				+ $"Reading = {reading.ToString()}; "
				+ $"ReadingDate = {readingDate.ToString()}";

			DG.DB.Command cmd = new DG.DB.Command();
			cmd.SetProcedure("MT_MeterReadings_Validate_Ex");
			cmd.AddInt("@vi_MeterID", meterID);
			cmd.AddInt("@vi_MeterReadingID", 0);
			cmd.AddDouble("@vd_Display", reading);
			cmd.AddBool("@vb_CalcRollover", true);
			cmd.AddDateTime("@vd_Date", readingDate);
			cmd.AddBool("@vb_IsEstimate", false);
			// Output parameters carry placeholder starting values; the procedure sets the real
			// ones.
			cmd.AddDecimal("@rd_Actual", 1, DG.DB.Command.ParameterDirection.Output);
			cmd.AddBool("@rb_IsValid", false, DG.DB.Command.ParameterDirection.Output);
			cmd.AddInt("@ri_Severity", 1, DG.DB.Command.ParameterDirection.Output);
			cmd.AddBool("@rb_WithinSanityCheck", false, DG.DB.Command.ParameterDirection.Output);
			cmd.AddBool("@rb_IsRollOver", false, DG.DB.Command.ParameterDirection.Output);
			cmd.AddInt("@ri_SeverityType", 1, DG.DB.Command.ParameterDirection.Output);		

			Connection.ExecuteCommand(cmd);

			bool isSanityChecked = cmd.ParameterBool("@rb_WithinSanityCheck");
			bool valid = cmd.ParameterBool("@rb_IsValid");
			isRollover = cmd.ParameterBool("@rb_IsRollOver");
			int severityType = cmd.ParameterInt("@ri_Severity");
			// Only @ri_SeverityType decides the outcome below; the value read from @ri_Severity is
			// replaced.
			severityType = cmd.ParameterInt("@ri_SeverityType");
			Actual = cmd.ParameterDecimal("@rd_Actual");

			isSanityChecked = cmd.ParameterBool("@rb_WithinSanityCheck");
			isRollover = cmd.ParameterBool("@rb_IsRollOver");
			severityType = cmd.ParameterInt("@ri_Severity");
			severityType = cmd.ParameterInt("@ri_SeverityType");
			Actual = cmd.ParameterDecimal("@rd_Actual");

			string st = meterType;
			string reading_string = reading.ToString();

			severity = severityType;
			// Because of this order, a reading that is both too high and invalid gets the
			// "unreasonably high" message, and optIgnoreCheck cannot waive the invalid case.
			if (severityType > 0)
			{
				switch (severityType)
				{
					// These two types are accepted silently and returned as a positive severity,
					// which makes pipAddReadings record an override ID.
					case (int)pipMeterReferenceMessages.SeverityType.ReadingLessThanPreviousPeriod:
					case (int)pipMeterReferenceMessages.SeverityType.ReadingLessThanPreviousPeriodMarkedEstimated:
						break;
					case (int)pipMeterReferenceMessages.SeverityType.ReadingLessThanLastReading:
						// A reading below the last one passes only when the caller set
						// overridePreviousMeter; it then returns positive and the previous reading
						// is marked as overridden.
						if (!((bool)overridePreviousMeter))
							throw new Exception($"The meter reading {st}: {reading_string} is less than the previous meter.");
						break;
					case (int)pipMeterReferenceMessages.SeverityType.ReadingGreaterThanFuturePeriod:
						if (!((bool)overridePreviousMeter))
							throw new Exception($"The meter reading {st}: {reading_string} is greater than one already in the system for a future date.");
						break;
					// Future-dated readings are refused even with the override flag set.
					case (int)pipMeterReferenceMessages.SeverityType.ReadingInTheFuture:
						throw new Exception($"The meter reading date provided for {st} (ID:{meterID}) is in the future and can't be accepted.");
					default:
						throw new Exception($"There is a problem with the {st} (ID:{meterID}) meter reading you entered.  Contact your delear for more information.");
				}
			}
			else if (!isSanityChecked)
			{
				// The check is waived only when optIgnoreCheck is both valid and true; an unset
				// flag counts as "don't ignore".
				if (!optIgnoreCheck.Valid || !optIgnoreCheck.Value)
				{
					throw new Exception($"The meter reading {st}: {reading_string} is unreasonably high.");
				}
			}
			else if (!valid)
			{
				throw new Exception($"The meter reading {st}: {reading_string} is not valid.");
			}

			// Applies to every reading with the override flag set, including clean ones:
			// overriding is refused when the meter's current latest reading was already used for
			// billing.
			if ((bool)overridePreviousMeter	&& pipMeterReadingWasUsedForBilling(pipGetLastMeterReadingID(meterID)))
			{
				throw new Exception($"The previous reading for meter {st} was used for billing and cannot be overriden through this interface.");
			}

			return severity;
		}

		/// <summary>
		/// Handles an external audit submission for one asset, identified by the AssetID code. It
		/// picks the reading date, optionally updates the device record, and loads meter history
		/// for that date. Each submitted reading is classified against earlier and later readings,
		/// usage estimates and billing tolerances. Status messages are written onto the submitted
		/// meter objects. Rows are inserted only when no record is invalid and not all are
		/// duplicates; otherwise Status and StatusDescription report the outcome.
		/// </summary>
		public static pipFMAMeterResults pipDRABENEXAddReadings(pipFMAAssetMeterReadings AssetMeterReadings, string apiUser, string sourceApplication, bool updateDevice)
		{
			pipFMAMeterResults rp;
			rp = new pipFMAMeterResults();

			string cs, key, scs;

			// The encrypted connection string is fetched and decrypted with the same fixed key;
			// the plain string opens the direct SqlConnection used for the history query and the
			// inserts.
			key = "<CONNECTION_STRING_KEY>";
			cs = Connection.GetEncryptedConnectionString(key);
			RijndaelHelper rijndaelHelper = new RijndaelHelper(key);
			scs = rijndaelHelper.Decrypt(cs);

			try
			{
				//This method is used exclusively by FMAudit.  Can't be used by regular meters interface used by Dealers.
				eaCodeType EquipmentNumber;
			
				EquipmentNumber = new eaCodeType();
				EquipmentNumber.Code = new String_ex();
				// Only the submitted AssetID is used to find the equipment; ensureEquipmentID
				// turns the code into the ID used below.
				EquipmentNumber.Code.setValue(AssetMeterReadings.AssetID.Value);
				pipUtils.ensureEquipmentID(ref EquipmentNumber);

				// Date choice: LastAuditDate when valid and set; otherwise the latest valid
				// MeterDate among the submitted meters; otherwise today, applied further down. For
				// example, with no audit date and meter dates on day 3 and day 5, day 5 is used.
				DateTime lastAuditedDate = DateTime.MinValue;
				if (AssetMeterReadings.LastAuditDate.Valid)
				{
					lastAuditedDate = AssetMeterReadings.LastAuditDate.Value;
				}

				//Determine the last reading date provided by FMAudit that will be used to calculate the best estimate for the meter readings.
				DateTime latestReadingDate;
				if (!AssetMeterReadings.LastAuditDate.Valid || lastAuditedDate == DateTime.MinValue)
				{
					// LastAuditDate was not set, go find the latest meter date.
					latestReadingDate = DateTime.MinValue;
					foreach (pipFMAMeterReading md in AssetMeterReadings.Meters)
					{
						if (md.MeterDate.Valid && md.MeterDate.Value > latestReadingDate)
							latestReadingDate = md.MeterDate.Value;
					}
					if (latestReadingDate > DateTime.MinValue)
						lastAuditedDate = latestReadingDate;
				}

				// An empty or null source name falls back to "Web" before it is resolved to a
				// meter source ID.
				string sourceName = sourceApplication;
				if (string.IsNullOrEmpty(sourceName))
				{
					sourceName = "Web";
				}

				// Two sources are resolved up front: the caller's source for ordinary groups and
				// "Ext Interface" for groups where a formula meter was seen.
				eaCodeType meterSource = new eaCodeType();
				meterSource.Code.setValue(sourceName);
				try
				{
					pipUtils.ensureMeterSourceID(ref meterSource);
				}
				catch (System.Exception ex)
				{
					throw ex;
				}

				eaCodeType extInterfaceSource = new eaCodeType();
				extInterfaceSource.Code.setValue("Ext Interface");
				try
				{
					pipUtils.ensureMeterSourceID(ref extInterfaceSource);
				}
				catch (System.Exception ex)
				{
					throw ex;
				}

				int equipmentID = EquipmentNumber.ID.Value;
				// The three settings are read once per call. The validation buffer is the extra
				// fraction allowed above expected usage. The two billing tolerances are day counts
				// allowed before and after a meter's due date.
				double meterValidationBuffer = Convert.ToDouble(DG.DB.Utils.Core.GetRegValue(0, "Config\\S/C", "MeterValidationBuffer"));
				double billingMeterToleranceBefore = Convert.ToDouble(DG.DB.Utils.Core.GetRegValue(0, "Config\\S/C", "BillingMeterToleranceBefore"));
				double billingMeterToleranceAfter = Convert.ToDouble(DG.DB.Utils.Core.GetRegValue(0, "Config\\S/C", "BillingMeterToleranceAfter"));

				// When updateDevice is set, non-blank MAC and IP values replace the loaded ones.
				// The record is saved only inside the audit-source branch below, so the MAC and IP
				// changes are stored only in that case.
				if (updateDevice)
				{
					pipEquipmentData ed = pipEquipmentUtils.pipGetEquipment(EquipmentNumber, true);
					if (!string.IsNullOrWhiteSpace((string)AssetMeterReadings.MACAddress))
					{
						ed.MACAddress = AssetMeterReadings.MACAddress;
					}
					if (!string.IsNullOrWhiteSpace((string)AssetMeterReadings.IPAddress))
					{
						ed.IPAddress = AssetMeterReadings.IPAddress;
					}
					if (ed.CustomProperties == null)
					{
						ed.CustomProperties = new pipCustomProperty[0];
					}

					bool isFMAuditAudit = false;
					// The source name is upper-cased before comparing, so the match ignores case.
					if (sourceName.ToUpper() == "FMAUDIT")
					{
						isFMAuditAudit = true;
					}

					bool foundLastFMACustomProperty = false;
					// Uses the date before the "today" fallback, so when no audit or meter date
					// was supplied the custom property is not touched.
					if (isFMAuditAudit && lastAuditedDate > DateTime.MinValue)
					{
						foreach (pipCustomProperty cp in ed.CustomProperties)
						{
							if (cp.Name == "Last FMAudit")
							{
								foundLastFMACustomProperty = true;
								cp.Value = lastAuditedDate.ToShortDateString();
								break;
							}
						}
						if (!foundLastFMACustomProperty)
						{
							pipCustomProperty cp = new pipCustomProperty();
							cp.Name = "Last FMAudit";
							cp.Value = lastAuditedDate.ToShortDateString();
							int curLen = ed.CustomProperties.Length;
							// The array grows by one and the new property fills the last slot; an
							// existing property of that name is updated in place instead.
							Array.Resize<pipCustomProperty>(ref ed.CustomProperties, curLen + 1);
							ed.CustomProperties[curLen] = cp;
						}
						pipEquipmentUtils.pipSaveEquipment(ed, true, meterSource.Code.Value);
					}
				}

				// Applied after the device update so only real submitted dates reach the custom
				// property, while the history query and the group insert always get a date.
				if (lastAuditedDate == DateTime.MinValue)
				{
					lastAuditedDate = DateTime.Today;
				}
																	
				// Immediately return back if there is nothing to process
				if (AssetMeterReadings.Meters == null || AssetMeterReadings.Meters.Count == 0)
				{
					rp.Status = SolmeNo.Resources.ResStrings.SUCCESS;
					rp.StatusDescription = "Equipment record updated with no meters processed.";
					return rp;
				}

				using (SqlConnection _conn = new SqlConnection(scs))
				{						
					string commandString;
					// Returns one row per active meter per qualifying contract. Each row holds the
					// previous and next readings around @ReadingDate, the previous and next
					// non-estimated readings, and the latest billed actual. "Previous" means dated
					// on or before the date, "next" strictly after, with ties broken by Actual and
					// then ID. Invalid, over-estimated and overridden readings are excluded.
					// Because the WHERE clause filters on contract columns, meters on equipment
					// without a covering active contract return no rows.
					commandString = @"
						SELECT DISTINCT 
							eq.EquipmentID,
							eq.EquipmentNumber,
							mt.MeterTypeID,
							mt.MeterType,
							m.MeterID,
							m.MeterDigits,
							m.RequireReading,
							m.IncludeInMeterRequests,
							m.SequentialMeter,
							m.MeterFormula,
							CASE WHEN eq.UseContractOverageCycle = 0 THEN eq.NextMeterReading ELSE ct.OverageNextBillingDate END AS MeterDueDate,
							m.IsDefault,
							m.AvgMonthlyVolume3Mo,
							m.AvgMonthlyVolume6Mo,
							m.AvgMonthlyVolume12Mo,
							m.AvgMonthlyVolumeInstall,
							m.MfgSuggestedMonthlyVolume,
							mm.MfgSuggestedMonthlyVolume AS MfgSuggestedMonthlyVolumeModel,
							m.TargetMonthlyVolume,
							pm.MeterReadingID	AS PrevReadingID,
							pg.ReadingDate		AS PrevReadingDate,
							pm.Actual			AS PrevReadingActual,
							pm.Display			AS PrevReadingDisplay,
							pm.WasReset			AS PrevReadingWasReset,
							pm.ResetValue		AS PrevReadingResetValue,
							pm.IsEstimate		AS PrevReadingIsEstimate,
							pm.WasUsedForBilling AS PrevReadingUsedForBilling,
							pe.MeterReadingID	AS PrevRealReadingID,
							pge.ReadingDate		AS PrevRealReadingDate,
							pe.Actual			AS PrevRealReadingActual,
							pe.Display			AS PrevRealReadingDisplay,
							pe.WasReset			AS PrevRealReadingWasReset,
							pe.ResetValue		AS PrevRealReadingResetValue,
							pe.IsEstimate		AS PrevRealReadingIsEstimate,
							pe.WasUsedForBilling AS PrevRealReadingUsedForBilling,
							nm.MeterReadingID	AS NextReadingID,
							ng.ReadingDate		AS NextReadingDate,
							nm.Actual			AS NextReadingActual,
							nm.Display			AS NextReadingDisplay,
							nm.WasReset			AS NextReadingWasReset,
							nm.ResetValue		AS NextReadingResetValue,
							nm.IsEstimate		AS NextReadingIsEstimate,
							nm.WasUsedForBilling AS NextReadingUsedForBilling,
							ne.MeterReadingID	AS NextRealReadingID,
							nge.ReadingDate		AS NextRealReadingDate,
							ne.Actual			AS NextRealReadingActual,
							ne.Display			AS NextRealReadingDisplay,
							ne.WasReset			AS NextRealReadingWasReset,
							ne.ResetValue		AS NextRealReadingResetValue,
							ne.IsEstimate		AS NextRealReadingIsEstimate,
							ne.WasUsedForBilling AS NextRealReadingUsedForBilling,
							pb.Actual			AS LastActualUsedForBilling
						FROM MTMeters m
							INNER JOIN SCEquipments eq ON eq.EquipmentID = m.EquipmentID AND eq.EquipmentID = @EquipmentID
							INNER JOIN MTMeterTypes mt ON mt.MeterTypeID = m.MeterTypeID
							LEFT JOIN MTModelMeters mm ON eq.ModelID = mm.ModelID AND m.MeterTypeID = mm.MeterTypeID
							LEFT JOIN MTMeterReadings pm ON pm.MeterReadingID = (SELECT TOP 1 R1.MeterReadingID FROM MTMeterReadings R1 INNER JOIN MTMeterReadingGroups G1 ON G1.MeterReadingGroupID = R1.MeterReadingGroupID AND G1.EquipmentID = @EquipmentID AND G1.ReadingDate <= @ReadingDate WHERE R1.MeterID = m.MeterID AND R1.IsValid = 1 AND R1.IsOverEstimate = 0 AND R1.OverriddenByID IS NULL ORDER BY G1.ReadingDate DESC, R1.Actual DESC, R1.MeterReadingID DESC)
							LEFT JOIN MTMeterReadingGroups pg ON pg.MeterReadingGroupID = pm.MeterReadingGroupID
							LEFT JOIN MTMeterReadings pe ON pe.MeterReadingID = (SELECT TOP 1 R1.MeterReadingID FROM MTMeterReadings R1 INNER JOIN MTMeterReadingGroups G1 ON G1.MeterReadingGroupID = R1.MeterReadingGroupID AND G1.EquipmentID = @EquipmentID AND G1.ReadingDate <= @ReadingDate WHERE R1.MeterID = m.MeterID AND R1.IsEstimate = 0 AND R1.IsValid = 1 AND R1.IsOverEstimate = 0 AND R1.OverriddenByID IS NULL ORDER BY G1.ReadingDate DESC, R1.Actual DESC, R1.MeterReadingID DESC)
							LEFT JOIN MTMeterReadingGroups pge ON pge.MeterReadingGroupID = pe.MeterReadingGroupID
							LEFT JOIN MTMeterReadings nm ON nm.MeterReadingID = (SELECT TOP 1 R1.MeterReadingID FROM MTMeterReadings R1 INNER JOIN MTMeterReadingGroups G1 ON G1.MeterReadingGroupID = R1.MeterReadingGroupID AND G1.EquipmentID = @EquipmentID AND G1.ReadingDate >  @ReadingDate WHERE R1.MeterID = m.MeterID AND R1.IsValid = 1 AND R1.IsOverEstimate = 0 AND R1.OverriddenByID IS NULL ORDER BY G1.ReadingDate ASC, R1.Actual ASC, R1.MeterReadingID ASC)
							LEFT JOIN MTMeterReadingGroups ng ON ng.MeterReadingGroupID = nm.MeterReadingGroupID
							LEFT JOIN MTMeterReadings ne ON ne.MeterReadingID = (SELECT TOP 1 R1.MeterReadingID FROM MTMeterReadings R1 INNER JOIN MTMeterReadingGroups G1 ON G1.MeterReadingGroupID = R1.MeterReadingGroupID AND G1.EquipmentID = @EquipmentID AND G1.ReadingDate >  @ReadingDate WHERE R1.MeterID = m.MeterID AND R1.IsEstimate = 0 AND R1.IsValid = 1 AND R1.IsOverEstimate = 0 AND R1.OverriddenByID IS NULL ORDER BY G1.ReadingDate ASC, R1.Actual ASC, R1.MeterReadingID ASC)
							LEFT JOIN MTMeterReadingGroups nge ON nge.MeterReadingGroupID = ne.MeterReadingGroupID
							LEFT JOIN MTMeterReadings pb ON pb.MeterReadingID = (SELECT TOP 1 R1.MeterReadingID FROM MTMeterReadings R1 INNER JOIN MTMeterReadingGroups G1 ON G1.MeterReadingGroupID = R1.MeterReadingGroupID AND G1.EquipmentID = @EquipmentID AND G1.ReadingDate <= @ReadingDate WHERE R1.MeterID = m.MeterID AND R1.IsEstimate = 0 AND R1.IsValid = 1 AND R1.IsOverEstimate = 0 AND R1.OverriddenByID IS NULL AND R1.WasUsedForBilling = 1 ORDER BY G1.ReadingDate DESC, R1.Actual DESC, R1.MeterReadingID DESC)
							LEFT JOIN SCContractDetails cd ON eq.EquipmentID = cd.EquipmentID
							LEFT JOIN SCContracts ct ON cd.ContractID = ct.ContractID 
					
						WHERE m.Active = 1
							AND ct.Active = 1 AND (ct.StartDate < @ReadingDate AND (ct.ExpDate > @ReadingDate OR ct.ExpDate IS NULL)) AND ct.ContractStatusID NOT IN (1,7) 
                                AND (cd.EndDate IS NULL OR cd.EndDate >= @ReadingDate)";

					List<pipFMAMeterValidation> pipXML;
					pipXML = new List<pipFMAMeterValidation>();

					// The connection stays open for the whole method body inside the using block,
					// so the later transaction runs on it.
					_conn.Open();
					using (SqlCommand command = new SqlCommand(commandString, _conn))
					{
						command.Parameters.Add("@EquipmentID", System.Data.SqlDbType.Int).Value = equipmentID;
						command.Parameters.Add("@ReadingDate", System.Data.SqlDbType.DateTime).Value = lastAuditedDate;

						using (SqlDataReader reader = command.ExecuteReader())
						{
							while (reader.Read())
							{
								pipFMAMeterValidation v = new pipFMAMeterValidation();
								// Non-nullable columns are read directly; each nullable column
								// below is checked with IsDBNull first, so a null leaves the
								// record's default in place.
								v.EquipmentID = reader.GetInt32(reader.GetOrdinal("EquipmentID"));
								v.EquipmentNumber = reader.GetString(reader.GetOrdinal("EquipmentNumber"));
								v.MeterTypeID = reader.GetInt32(reader.GetOrdinal("MeterTypeID"));
								v.MeterType = reader.GetString(reader.GetOrdinal("MeterType"));
								v.MeterID = reader.GetInt32(reader.GetOrdinal("MeterID"));
								v.MeterDigits = reader.GetInt32(reader.GetOrdinal("MeterDigits"));
								if (!reader.IsDBNull(reader.GetOrdinal("MeterDueDate")))
								{
									v.MeterDueDate = reader.GetDateTime(reader.GetOrdinal("MeterDueDate"));
								}
								v.RequireReading = reader.GetBoolean(reader.GetOrdinal("RequireReading"));
								v.IncludeInMeterRequests = reader.GetBoolean(reader.GetOrdinal("IncludeInMeterRequests"));
								v.SequentialMeter = reader.GetBoolean(reader.GetOrdinal("SequentialMeter"));
								v.MeterFormula = reader.GetString(reader.GetOrdinal("MeterFormula"));
								v.IsDefault = reader.GetBoolean(reader.GetOrdinal("IsDefault"));
								if(!reader.IsDBNull(reader.GetOrdinal("AvgMonthlyVolume3Mo")))
								{
									// The decimal is converted to double through its string form;
									// the same culture formats and parses, so the round trip keeps
									// the value.
									v.Average3Mo = Double.Parse(reader.GetDecimal(reader.GetOrdinal("AvgMonthlyVolume3Mo")).ToString());
								}
								if (!reader.IsDBNull(reader.GetOrdinal("AvgMonthlyVolume6Mo")))
								{
									v.Average6Mo = Double.Parse(reader.GetDecimal(reader.GetOrdinal("AvgMonthlyVolume6Mo")).ToString());
								}
								if (!reader.IsDBNull(reader.GetOrdinal("AvgMonthlyVolume12Mo")))
								{
									v.Average12Mo = Double.Parse(reader.GetDecimal(reader.GetOrdinal("AvgMonthlyVolume12Mo")).ToString());
								}
								if (!reader.IsDBNull(reader.GetOrdinal("AvgMonthlyVolumeInstall")))
								{
									v.AverageInstall = Double.Parse(reader.GetDecimal(reader.GetOrdinal("AvgMonthlyVolumeInstall")).ToString());
								}
								if (!reader.IsDBNull(reader.GetOrdinal("MfgSuggestedMonthlyVolume")))
								{
									v.AverageMfg = Double.Parse(reader.GetDecimal(reader.GetOrdinal("MfgSuggestedMonthlyVolume")).ToString());
								}
								if (!reader.IsDBNull(reader.GetOrdinal("MfgSuggestedMonthlyVolumeModel")))
								{
									v.AverageMfgModel = Double.Parse(reader.GetDecimal(reader.GetOrdinal("MfgSuggestedMonthlyVolumeModel")).ToString());
								}
								if (!reader.IsDBNull(reader.GetOrdinal("TargetMonthlyVolume")))
								{
									v.AverageTarget = Double.Parse(reader.GetDecimal(reader.GetOrdinal("TargetMonthlyVolume")).ToString());
								}
								if (!reader.IsDBNull(reader.GetOrdinal("PrevReadingID")))
								{
									v.PrevReadingID = reader.GetInt32(reader.GetOrdinal("PrevReadingID"));
								}
								if (!reader.IsDBNull(reader.GetOrdinal("PrevReadingDate")))
								{
									v.PrevReadingDate = reader.GetDateTime(reader.GetOrdinal("PrevReadingDate"));
								}
								if (!reader.IsDBNull(reader.GetOrdinal("PrevReadingActual")))
								{
									v.PrevReadingActual = Double.Parse(reader.GetDecimal(reader.GetOrdinal("PrevReadingActual")).ToString());
								}
								if (!reader.IsDBNull(reader.GetOrdinal("PrevReadingDisplay")))
								{
									v.PrevReadingDisplay = Double.Parse(reader.GetDecimal(reader.GetOrdinal("PrevReadingDisplay")).ToString());
								}
								if (!reader.IsDBNull(reader.GetOrdinal("PrevReadingWasReset")))
								{
									v.PrevReadingWasReset = reader.GetBoolean(reader.GetOrdinal("PrevReadingWasReset"));
								}
								if (!reader.IsDBNull(reader.GetOrdinal("PrevReadingResetValue")))
								{
									v.PrevReadingResetValue = Double.Parse(reader.GetDecimal(reader.GetOrdinal("PrevReadingResetValue")).ToString());
								}
								if (!reader.IsDBNull(reader.GetOrdinal("PrevReadingIsEstimate")))
								{
									v.PrevReadingIsEstimate = reader.GetBoolean(reader.GetOrdinal("PrevReadingIsEstimate"));
								}
								if (!reader.IsDBNull(reader.GetOrdinal("PrevReadingUsedForBilling")))
								{
									v.PrevReadingUsedForBilling = reader.GetBoolean(reader.GetOrdinal("PrevReadingUsedForBilling"));
								}
								if (!reader.IsDBNull(reader.GetOrdinal("PrevRealReadingID")))
								{
									v.PrevRealReadingID = reader.GetInt32(reader.GetOrdinal("PrevRealReadingID"));
								}
								if (!reader.IsDBNull(reader.GetOrdinal("PrevRealReadingDate")))
								{
									v.PrevRealReadingDate = reader.GetDateTime(reader.GetOrdinal("PrevRealReadingDate"));
								}
								if (!reader.IsDBNull(reader.GetOrdinal("PrevRealReadingActual")))
								{
									v.PrevRealReadingActual = Double.Parse(reader.GetDecimal(reader.GetOrdinal("PrevRealReadingActual")).ToString());
								}
								if (!reader.IsDBNull(reader.GetOrdinal("PrevRealReadingDisplay")))
								{
									v.PrevRealReadingDisplay = Double.Parse(reader.GetDecimal(reader.GetOrdinal("PrevRealReadingDisplay")).ToString());
								}
								if (!reader.IsDBNull(reader.GetOrdinal("PrevRealReadingWasReset")))
								{
									v.PrevRealReadingWasReset = reader.GetBoolean(reader.GetOrdinal("PrevRealReadingWasReset"));
								}
								if (!reader.IsDBNull(reader.GetOrdinal("PrevRealReadingResetValue")))
								{
									v.PrevRealReadingResetValue = Double.Parse(reader.GetDecimal(reader.GetOrdinal("PrevRealReadingResetValue")).ToString());
								}
								if (!reader.IsDBNull(reader.GetOrdinal("PrevRealReadingIsEstimate")))
								{
									v.PrevRealReadingIsEstimate = reader.GetBoolean(reader.GetOrdinal("PrevRealReadingIsEstimate"));
								}
								if (!reader.IsDBNull(reader.GetOrdinal("PrevRealReadingUsedForBilling")))
								{
									v.PrevRealReadingUsedForBilling = reader.GetBoolean(reader.GetOrdinal("PrevRealReadingUsedForBilling"));
								}
								if (!reader.IsDBNull(reader.GetOrdinal("NextReadingID")))
								{
									v.NextReadingID = reader.GetInt32(reader.GetOrdinal("NextReadingID"));
								}
								if (!reader.IsDBNull(reader.GetOrdinal("NextReadingDate")))
								{
									v.NextReadingDate = reader.GetDateTime(reader.GetOrdinal("NextReadingDate"));
								}
								if (!reader.IsDBNull(reader.GetOrdinal("NextReadingActual")))
								{
									v.NextReadingActual = Double.Parse(reader.GetDecimal(reader.GetOrdinal("NextReadingActual")).ToString());
								}
								if (!reader.IsDBNull(reader.GetOrdinal("NextReadingDisplay")))
								{
									v.NextReadingDisplay = Double.Parse(reader.GetDecimal(reader.GetOrdinal("NextReadingDisplay")).ToString());
								}
								if (!reader.IsDBNull(reader.GetOrdinal("NextReadingWasReset")))
								{
									v.NextReadingWasReset = reader.GetBoolean(reader.GetOrdinal("NextReadingWasReset"));
								}
								if (!reader.IsDBNull(reader.GetOrdinal("NextReadingResetValue")))
								{
									v.NextReadingResetValue = Double.Parse(reader.GetDecimal(reader.GetOrdinal("NextReadingResetValue")).ToString());
								}
								if (!reader.IsDBNull(reader.GetOrdinal("NextReadingIsEstimate")))
								{
									v.NextReadingIsEstimate = reader.GetBoolean(reader.GetOrdinal("NextReadingIsEstimate"));
								}
								if (!reader.IsDBNull(reader.GetOrdinal("NextReadingUsedForBilling")))
								{
									v.NextReadingUsedForBilling = reader.GetBoolean(reader.GetOrdinal("NextReadingUsedForBilling"));
								}
								if (!reader.IsDBNull(reader.GetOrdinal("NextRealReadingID")))
								{
									v.NextRealReadingID = reader.GetInt32(reader.GetOrdinal("NextRealReadingID"));
								}
								if (!reader.IsDBNull(reader.GetOrdinal("NextRealReadingDate")))
								{
									v.NextRealReadingDate = reader.GetDateTime(reader.GetOrdinal("NextRealReadingDate"));
								}
								if (!reader.IsDBNull(reader.GetOrdinal("NextRealReadingActual")))
								{
									v.NextRealReadingActual = Double.Parse(reader.GetDecimal(reader.GetOrdinal("NextRealReadingActual")).ToString());
								}
								if (!reader.IsDBNull(reader.GetOrdinal("NextRealReadingDisplay")))
								{
									v.NextRealReadingDisplay = Double.Parse(reader.GetDecimal(reader.GetOrdinal("NextRealReadingDisplay")).ToString());
								}
								if (!reader.IsDBNull(reader.GetOrdinal("NextRealReadingWasReset")))
								{
									v.NextRealReadingWasReset = reader.GetBoolean(reader.GetOrdinal("NextRealReadingWasReset"));
								}
								if (!reader.IsDBNull(reader.GetOrdinal("NextRealReadingResetValue")))
								{
									v.NextRealReadingResetValue = Double.Parse(reader.GetDecimal(reader.GetOrdinal("NextRealReadingResetValue")).ToString());
								}
								if (!reader.IsDBNull(reader.GetOrdinal("NextRealReadingIsEstimate")))
								{
									v.NextRealReadingIsEstimate = reader.GetBoolean(reader.GetOrdinal("NextRealReadingIsEstimate"));
								}
								if (!reader.IsDBNull(reader.GetOrdinal("NextRealReadingUsedForBilling")))
								{
									v.NextRealReadingUsedForBilling = reader.GetBoolean(reader.GetOrdinal("NextRealReadingUsedForBilling"));
								}
								if (!reader.IsDBNull(reader.GetOrdinal("LastActualUsedForBilling")))
								{
									// The extra flag lets a last billed actual of 0 be told apart
									// from there being no billed reading at all.
									v.LastActualUsedForBilling = Double.Parse(reader.GetDecimal(reader.GetOrdinal("LastActualUsedForBilling")).ToString());
									v.LastActualUsedForBillingExists = true;
								}
								// Every record starts at severity 0; classification below sets the
								// final values.
								v.Severity = 0;
								v.SeverityType = 0;
								pipXML.Add(v);
							}
						}
					}

					// Set when a required meter had no submitted reading; it blocks the insert
					// even though that record's other flags may look fine.
					bool foundReadingError = false;
	
					//manipulate the received data to include only the latest entry
					List<pipFMAMeterValidation> rv = new List<pipFMAMeterValidation>();
					// Collapses the query's one-row-per-contract output to one record per MeterID
					// and drops formula meters entirely. The first row kept for a meter takes the
					// latest due date seen. For example, meter 10 returned for two contracts due
					// on day 5 and day 20 becomes one record due on day 20.
					foreach(pipFMAMeterValidation e in pipXML)
					{
						if(string.IsNullOrEmpty(e.MeterFormula))
						{
							bool metadded = false;
							foreach(pipFMAMeterValidation f in rv)
							{
								if(f.MeterID==e.MeterID)
								{
									metadded = true;
									if(e.MeterDueDate>f.MeterDueDate)
									{
										f.MeterDueDate = e.MeterDueDate;
									}
									break;
								}
							}
							if(!metadded)
							{
								rv.Add(e);
							}
						}
					}
				
					// Every kept record starts valid and billable; the checks below only ever
					// lower these flags or set a severity.
					foreach (pipFMAMeterValidation r in rv)
					{
						//Initalize all values for report
						r.IsValid = true;
						r.IsValidForBilling = true;

						if (string.IsNullOrEmpty(r.MeterFormula))
						{
							//Create a FMAudit meter reading class for the current reading being processed so it can be referenced in the corresponding result array
							pipFMAMeterReading foundReading = new pipFMAMeterReading();
							// Stays true when no submitted meter's code equals the record's meter
							// type exactly; foundReading is then a fresh object that is not in the
							// submitted list.
							bool fromFMADefaultMeter = true;
							foreach (pipFMAMeterReading mreading in AssetMeterReadings.Meters)
							{
								if ((string)mreading.MeterCode == r.MeterType)
								{
									foundReading = mreading;
									fromFMADefaultMeter = false; //FMAudit provided the meter for us
									break;
								}
							}
							//Meters that FMAudit did not provide are only processed when they are required
							if (!fromFMADefaultMeter || r.RequireReading)
							{
								// A required meter with no submission marks the record invalid and
								// sets a failure status. The message is written to the fresh
								// placeholder, so it does not appear in the returned results.
								if (fromFMADefaultMeter && r.RequireReading)
								{
									foundReading.StatusMessage.setValue("Required meter reading not provided for " + r.MeterType + " meter.");
									r.IsValid = false;
									foundReadingError = true;
									rp.Status = SolmeNo.Resources.ResStrings.FAILURE;
									rp.StatusDescription = "Not all readings were submitted.  You must submit all required readings in the group.";
								}
								else if(!r.SequentialMeter)
								{
									//Non-sequential readings are only accepted
									r.Actual = (double)foundReading.MeterReading;
									r.Display = (double)foundReading.MeterReading;
									r.ReadingDate = (DateTime)foundReading.MeterDate;
									r.IsRollover = false;
									r.SanityChecked = true;
									r.IsValid = true;
									r.IsValidForBilling = true;
									r.Severity = 0;
									r.SeverityType = (int)pipMeterReferenceMessages.SeverityType.NoError;
									foundReading.StatusMessage = "Non-sequential meter reading accepted.";
									rp.MeterResults.Add(foundReading);
								}
								else
								{
									r.Display = (double)foundReading.MeterReading;
									r.Actual = (double)foundReading.MeterReading;
									r.ReadingDate = (DateTime)foundReading.MeterDate;
								
									//Validation phase 1: check easily attainable values
									double dailyVolume = 0;
									// The variable holds a monthly volume, which the estimator
									// divides by 30.25 to get a per-day rate. It takes the first
									// positive usage average in the order 3, 6 and 12 months, then
									// since install. The manufacturer figure is the meter-level
									// value or else the model-level one, and the larger of the two
									// wins. For example, 3-month 0, 6-month 1200 and manufacturer
									// 2000 give 2000.
									if (r.Average3Mo > 0) //use whatever first is valid
									{
										dailyVolume = r.Average3Mo;
									}
									else if (r.Average6Mo > 0)
									{
										dailyVolume = r.Average6Mo;
									}
									else if (r.Average12Mo > 0)
									{
										dailyVolume = r.Average12Mo;
									} else if (r.AverageInstall > 0)
									{
										dailyVolume = r.AverageInstall;
									}
									double mfgBaseVolume = 0;
									if (r.AverageMfg > 0)
									{
										mfgBaseVolume = r.AverageMfg;
									} else if (r.AverageMfgModel > 0)
									{
										mfgBaseVolume = r.AverageMfgModel;
									}
									//use whichever of the calculated daily volume and mfg daily volume is larger
									if (dailyVolume < mfgBaseVolume)
									{
										dailyVolume = mfgBaseVolume;
									}

									bool validPrev = false;
									bool validPrevEstimate = false;
									bool validNext = false;
									bool validNextEstimate = false;

									//Determine estimated readings
									double estimatedActual = 0;
									double estimatedDisplay = 0;
									bool estimatedRollover = false;
									double saneMaxActual = 0;
									double saneMaxDisplay = 0;
									bool saneRollover = false;
									bool isFinalRollCalcNeeded = false;
									// The estimate runs only when both the buffer and the volume
									// are positive; otherwise saneMaxActual stays 0 and the sanity
									// check below is skipped.
									if (meterValidationBuffer > 0 && dailyVolume > 0)
									{
										pipDRABENEXCalculateEstimatedReading(lastAuditedDate, dailyVolume, r.PrevRealReadingDate, r.PrevRealReadingActual,
											r.PrevRealReadingDisplay, r.PrevRealReadingWasReset, r.PrevRealReadingResetValue, r.MeterDigits, meterValidationBuffer,
											ref estimatedActual, ref estimatedDisplay, ref estimatedRollover, ref saneMaxActual, ref saneMaxDisplay, ref saneRollover);
										//A display below the previous one while the estimate rolled over past the current display means the meter rolled over
										if (r.Display < r.PrevRealReadingDisplay && estimatedRollover && estimatedDisplay > r.Display) 
										{
											isFinalRollCalcNeeded = true;
											r.IsRollover = isFinalRollCalcNeeded;
										}                                  
									}

									//Store final actual
									pipDRABENEXCalculateActualBase(lastAuditedDate, r.Display, r.IsRollover, r.PrevReadingDisplay, r.PrevReadingActual, r.PrevReadingWasReset, r.PrevReadingResetValue, r.MeterDigits, ref r.Actual);

									// Previous check: with no previous reading, or an actual at
									// least the previous one, the reading passes. If the previous
									// reading was an estimate, the actual is recomputed from the
									// last real reading and compared to it; with no real reading
									// the estimate fallback passes. The recomputed actual replaces
									// r.Actual for every later check and for the insert.
									if (r.PrevReadingID > 0)
									{
										if (r.Actual >= r.PrevReadingActual)
										{
											validPrev = true;
										}
										else if (r.PrevReadingIsEstimate)
										{
											if (r.PrevRealReadingID > 0)
											{
												pipDRABENEXCalculateActualBase(lastAuditedDate, r.Display, r.IsRollover, r.PrevRealReadingDisplay, r.PrevRealReadingActual, r.PrevRealReadingWasReset, r.PrevRealReadingResetValue, r.MeterDigits, ref r.Actual);
												if (r.Actual >= r.PrevRealReadingActual)
												{
													validPrevEstimate = true;
												}
											}
											else
											{
												validPrevEstimate = true;
											}
										}
									}
									else
									{
										validPrev = true;
									}
									// Next check, the mirror of the previous one: the actual must
									// not exceed the next reading. When the next reading is an
									// estimate, it is compared against the next real reading
									// instead, with no recomputation.
									if (r.NextReadingID > 0)
									{
										if (r.Actual <= r.NextReadingActual)
										{
											validNext = true;
										}
										else if (r.NextReadingIsEstimate)
										{
											if (r.NextRealReadingID > 0)
											{
												if (r.Actual <= r.NextRealReadingActual)
												{
													validNextEstimate = true;
												}
											}
											else
											{
												validNextEstimate = true;
											}
										}
									}
									else
									{
										validNext = true;
									}

									// The display capacity, 10 to the power of the digit count;
									// for example, 5 digits gives 100,000.
									var meterMax = Math.Pow(10, r.MeterDigits);

									if (!r.IsValid)
									{
										r.IsValidForBilling = false;
										r.Severity = 2;
										r.SeverityType = (int)pipMeterReferenceMessages.SeverityType.MissingPreviousReading;
									}
									// First match wins: a future date, then a display beyond
									// capacity, then a non-rollover actual below the last billed
									// actual, then the combinations of the previous and next
									// results.
									if(r.ReadingDate.Date>DateTime.Today && !r.IsEstimate)
									{
										r.IsValid = false;
										r.IsValidForBilling = false;
										r.Severity = 2;
										r.SeverityType = (int)pipMeterReferenceMessages.SeverityType.ReadingInTheFuture;
									}
									else if (r.MeterDigits > 0 && r.Display > meterMax && meterMax > 0)
									//ignore this sanity check if the meterMax is invalid
									{
										r.IsValid = false;
										r.IsValidForBilling = false;
										r.Severity = 2;
										r.SeverityType = (int)pipMeterReferenceMessages.SeverityType.ReadsGreaterThanAllowed;
									}
									// Previous reading used for billing has a greater actual (corrupted data)
									else if (r.LastActualUsedForBillingExists && r.Actual < r.LastActualUsedForBilling && !r.IsRollover)
									{
										r.IsValid = true;
										r.IsValidForBilling = false;
										r.Severity = 2;
										r.SeverityType = (int)pipMeterReferenceMessages.SeverityType.PreviousReadingUsedForBilling;
									}
									// reading is dated between two other readings
									else if (validPrev && validNext)
									{
										r.IsValid = true;
										r.IsValidForBilling = true;
										r.Severity = 0;
										r.SeverityType = (int)pipMeterReferenceMessages.SeverityType.NoError;
									}
									// reading is likely the end of a roll
									else if (validPrev && !validNext && validNextEstimate)
									{
										r.IsValid = true;
										r.IsValidForBilling = true;
										r.Severity = 1;
										r.SeverityType = (int)pipMeterReferenceMessages.SeverityType.ReadingLessThanPreviousPeriod;
									}
									// reading is likely the end of a roll 
									else if (!validPrev && validNext && validPrevEstimate)
									{
										r.IsValid = true;
										r.IsValidForBilling = true;
										r.Severity = 1;
										r.SeverityType = (int)pipMeterReferenceMessages.SeverityType.ReadingLessThanPreviousPeriodMarkedEstimated;
									}
									// reading is less than previous
									else if (!validPrev && validNext && !validPrevEstimate)
									{
										r.IsValid = false;
										r.IsValidForBilling = false;
										r.Severity = 2;
										r.SeverityType = (int)pipMeterReferenceMessages.SeverityType.ReadingLessThanLastReading;
									}
									// reading is greater than estimate and existing reading
									else if (validPrev && !validNext && !validNextEstimate)
									{
										r.IsValid = false;
										r.IsValidForBilling = false;
										r.Severity = 2;
										r.SeverityType = (int)pipMeterReferenceMessages.SeverityType.ReadingGreaterThanFuturePeriod;
									}
									// reading can not be verified 
									else
									{
										r.IsValid = true;
										r.IsValidForBilling = true;
										r.Severity = 0;
										r.SeverityType = (int)pipMeterReferenceMessages.SeverityType.NoError;
									}
									// reading is higher than the sane maximum estimated from the usage
									if (saneMaxActual > 0 && r.IsValid && r.Actual > saneMaxActual)	
									{
										r.SanityChecked = false;
										r.IsValid = true;
										r.IsValidForBilling = false;
										r.Severity = 1;
										r.SeverityType = (int)pipMeterReferenceMessages.SeverityType.PeriodTooHighForLastMonth;
									}
									else
									{
										r.SanityChecked = true;														                             
									}
									// Example: a meter due on day 20 with a before tolerance of 5
									// days, read on day 10. The difference of 10 days exceeds 5,
									// so the reading is valid but not billable with
									// ReadingBeforeTolerance. A reading more than the after
									// tolerance past the due date gets ReadingAfterTolerance.
									if (r.IsValid && r.MeterDueDate > DateTime.MinValue)
									{
										if((r.MeterDueDate - r.ReadingDate).TotalDays>billingMeterToleranceBefore)
										{
											r.IsValid = true;
											r.IsValidForBilling = false;
											r.Severity = 1;
											r.SeverityType = (int)pipMeterReferenceMessages.SeverityType.ReadingBeforeTolerance;
										}
										if ((r.ReadingDate-r.MeterDueDate).TotalDays> billingMeterToleranceAfter)
										{
											r.IsValid = true;
											r.IsValidForBilling = false;
											r.Severity = 1;
											r.SeverityType = (int)pipMeterReferenceMessages.SeverityType.ReadingAfterTolerance;
										}
									}
									// if the reading has the same actual and same last reading date it is a duplicate reading we should bypass 
									if(r.Actual==r.PrevReadingActual && r.ReadingDate.Date==r.PrevReadingDate.Date)
									{
										r.Severity = -1;
										r.IsValid = false;
										r.IsValidForBilling = false;
										r.SeverityType = (int)pipMeterReferenceMessages.SeverityType.DuplicateReading;
									}

									// Turns the final severity type into the status message
									// written onto the submitted meter object. The default branch
									// covers NoError and any type without a case of its own.
									switch (r.SeverityType)
									{
										case (int)pipMeterReferenceMessages.SeverityType.ReadingLessThanPreviousPeriod:
											foundReading.StatusMessage = string.Format("This meter reading for {0} is greater than the next meter of {1} entered on {2}.", r.MeterType, r.NextReadingActual, r.NextReadingDate.ToShortDateString());
											break;
										case (int)pipMeterReferenceMessages.SeverityType.ReadingLessThanPreviousPeriodMarkedEstimated:
											foundReading.StatusMessage = string.Format("This meter reading for {0} is less than the previous meter of {1} entered on {2}.", r.MeterType, r.PrevReadingActual, r.PrevReadingDate.ToShortDateString());
											break;
										case (int)pipMeterReferenceMessages.SeverityType.ReadingLessThanLastReading:
											foundReading.StatusMessage = string.Format("The meter reading {0}: {1} is less than the previous meter of {2} entered on {3}.", r.MeterType, r.Actual, r.PrevReadingActual, r.PrevReadingDate.ToShortDateString());
											break;
										case (int)pipMeterReferenceMessages.SeverityType.ReadingGreaterThanFuturePeriod:
											foundReading.StatusMessage = string.Format("The meter reading {0}: {1} is greater than the existing meter of {2} entered on {3}.", r.MeterType, r.Actual, r.NextReadingActual, r.NextReadingDate.ToShortDateString());
											break;
										case (int)pipMeterReferenceMessages.SeverityType.ReadingInTheFuture:
											foundReading.StatusMessage = string.Format("The meter reading of {1} provided for {0} is in the future ({2}) and can't be accepted.", r.MeterType, r.Actual, r.ReadingDate.ToShortDateString());
											break;
										case (int)pipMeterReferenceMessages.SeverityType.ReadsGreaterThanAllowed:
											foundReading.StatusMessage = string.Format("There is a problem with the {0} meter reading you entered.  Contact your dealer for more information.", r.MeterType);
											break;
										case (int)pipMeterReferenceMessages.SeverityType.MissingPreviousReading:
											foundReading.StatusMessage = string.Format("The required meter reading for {0} was not provided.", r.MeterType);
											break;
										case (int)pipMeterReferenceMessages.SeverityType.PeriodTooHighForLastMonth:
											foundReading.StatusMessage = string.Format("The meter reading {0}: {1} is unreasonably high.", r.MeterType, r.Actual);
											break;
										case (int)pipMeterReferenceMessages.SeverityType.ReadingBeforeTolerance:
											foundReading.StatusMessage = string.Format("The meter reading {0}: {1} on {2} is prior to the allowable billing tolerance window.", r.MeterType, r.Actual, r.ReadingDate.ToShortDateString());
											break;
										case (int)pipMeterReferenceMessages.SeverityType.ReadingAfterTolerance:
											foundReading.StatusMessage = string.Format("The meter reading {0}: {1} on {2} is later than the allowable billing tolerance window.", r.MeterType, r.Actual, r.ReadingDate.ToShortDateString());
											break;
										case (int)pipMeterReferenceMessages.SeverityType.DuplicateReading:
											foundReading.StatusMessage = string.Format("The meter reading {0}: {1} is appears to be a duplicate reading for the date {2}.", r.MeterType, r.Actual, r.ReadingDate.ToShortDateString());
											break;
										case (int)pipMeterReferenceMessages.SeverityType.PreviousReadingUsedForBilling:
											foundReading.StatusMessage = string.Format("The meter reading {0}: {1} is less than the last billed meter reading {2}.", r.MeterType, r.Actual, r.LastActualUsedForBilling);
											break;
										default:
											if (r.SanityChecked)
											{
												foundReading.StatusMessage = string.Format("The {0} meter reading  of {1} was accepted.", r.MeterType, r.Actual);
											}
											else if (!r.IsValid)
											{
												foundReading.StatusMessage = string.Format("The meter reading {0}: {1} is not valid.", r.MeterType, r.Actual);
												r.IsValidForBilling = false;
											}
											else
											{
												foundReading.StatusMessage = string.Format("The meter reading {0}: {1} is unreasonably high.", r.MeterType, r.Actual);
												r.IsValid = false;
												r.IsValidForBilling = false;
												r.Severity = 2;
											}
											break;
									}
									
									// The reading date is prefixed to every message, and the same
									// text, tagged with the source name, becomes the reading's
									// stored remarks.
									foundReading.StatusMessage = "Last reading date " + r.ReadingDate.ToShortDateString() + "; " + (string)foundReading.StatusMessage;
									r.Remarks = sourceName + " Status: " + (string)foundReading.StatusMessage;     
								}
							}
						}
					}

					try
					{
						// Aggregates over all kept records: any non-billable record makes every
						// inserted reading non-billable, any invalid record blocks the insert
						// entirely, and only an all-duplicate set counts as "all duplicates".
						bool isOKVerification = true;
						bool allDuplicates = true;
						bool isOKForBilling = true;
						bool foundVirtual = false;
						
						//Validate all results from above and determine if we will continue with the group insert
						foreach (pipFMAMeterValidation r in rv)
						{
							if (!r.IsValidForBilling)
							{
								isOKForBilling = false;
							}
							if(r.Severity!=-1)
							{
								allDuplicates = false;
							}
							if (!r.IsValid)
							{
								isOKVerification = false;
							}
							if (!string.IsNullOrEmpty(r.MeterFormula))
							{
								foundVirtual = true;
							}
						}

						if (foundReadingError)
						{
							isOKVerification = false;
						}
						//Simple insert into the MTMeterReadings GROUPS and READINGS
						if(!allDuplicates && isOKVerification)
						{
							int GroupID = 0;
							// The group, its readings and the virtual calculations share one
							// SqlTransaction. An exception before Commit leaves the using block
							// without committing, so disposing the transaction rolls everything
							// back.
							using (SqlTransaction tx = _conn.BeginTransaction())
							{
								using (SqlCommand cmd = new SqlCommand("MT_MeterReadingGroups_Insert", _conn, tx))
								{
									cmd.CommandType = System.Data.CommandType.StoredProcedure;

									cmd.Parameters.Add("@vi_MeterReadingGroupID", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Output;
									cmd.Parameters.Add("@vi_EquipmentID", System.Data.SqlDbType.Int).Value = EquipmentNumber.ID.Value;
									// The "Ext Interface" source is used only when a formula meter
									// was found among the kept records; otherwise the caller's
									// source is used.
									if (foundVirtual)
									{
										cmd.Parameters.Add("@vi_MeterSourceID", System.Data.SqlDbType.Int).Value = extInterfaceSource.ID.Value;
									}
									else
									{
										cmd.Parameters.Add("@vi_MeterSourceID", System.Data.SqlDbType.Int).Value = meterSource.ID.Value;
									}
									cmd.Parameters.Add("@vd_ReadingDate", System.Data.SqlDbType.DateTime).Value = lastAuditedDate;
									cmd.Parameters.Add("@vi_ReferenceID", System.Data.SqlDbType.Int).Value = 0;
									cmd.Parameters.Add("@vs_Reference", System.Data.SqlDbType.VarChar).Value = "";
									cmd.Parameters.Add("@vs_SubReference", System.Data.SqlDbType.VarChar).Value = "";
									cmd.Parameters.Add("@vi_TransactionTypeID", System.Data.SqlDbType.Int).Value = 52;
									// isOKVerification is always true inside this branch, because
									// the branch requires it.
									cmd.Parameters.Add("@vb_IsValid", System.Data.SqlDbType.Bit).Value = isOKVerification;
									cmd.Parameters.Add("@vs_UpdatorID", System.Data.SqlDbType.VarChar).Value = apiUser;
									cmd.Parameters.Add("@vb_UsedByWarranty", System.Data.SqlDbType.Bit).Value = false;
									cmd.Parameters.Add("@vd_OverrideBillingDate", System.Data.SqlDbType.DateTime).Value = System.Data.SqlTypes.SqlDateTime.Null;
									// ExecuteScalar only runs the procedure; the new group ID
									// comes from the output parameter read right after.
									cmd.ExecuteScalar();
									GroupID = int.Parse(cmd.Parameters["@vi_MeterReadingGroupID"].Value.ToString());
								}
								
								foreach (pipFMAMeterValidation r in rv)
								{
									// Duplicates (severity -1) are skipped, while every other kept
									// record is inserted.
									if(r.Severity!=-1)
									{
										using (SqlCommand cmd = new SqlCommand("MT_MeterReadings_Insert", _conn, tx))
										{
											cmd.CommandType = System.Data.CommandType.StoredProcedure;

											cmd.Parameters.Add("@vi_MeterReadingID", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Output;
											cmd.Parameters.Add("@vi_MeterReadingGroupID", System.Data.SqlDbType.Int).Value = GroupID;
											cmd.Parameters.Add("@vi_MeterID", System.Data.SqlDbType.Int).Value = r.MeterID;
											cmd.Parameters.Add("@vd_Display", System.Data.SqlDbType.Float).Value = r.Display;
											cmd.Parameters.Add("@vd_Actual", System.Data.SqlDbType.Float).Value = r.Actual;
											cmd.Parameters.Add("@vd_Credits", System.Data.SqlDbType.Float).Value = 0;
											cmd.Parameters.Add("@vs_Remarks", System.Data.SqlDbType.VarChar).Value = r.Remarks ?? "";
											// The billing flag is the group-wide value, not the
											// record's own, so one non-billable record makes every
											// reading in the group non-billable.
											cmd.Parameters.Add("@vb_IsValidForBilling", System.Data.SqlDbType.Bit).Value = isOKForBilling;
											cmd.Parameters.Add("@vb_IsEstimate", System.Data.SqlDbType.Bit).Value = r.IsEstimate;
											cmd.Parameters.Add("@vb_IsOverEstimate", System.Data.SqlDbType.Bit).Value = false;
											cmd.Parameters.Add("@vb_WasReset", System.Data.SqlDbType.Bit).Value = false;
											cmd.Parameters.Add("@vb_ResetValue", System.Data.SqlDbType.Float).Value = 0;
											cmd.Parameters.Add("@vb_IsRollOver", System.Data.SqlDbType.Bit).Value = r.IsRollover;
											cmd.Parameters.Add("@vb_IsValid", System.Data.SqlDbType.Bit).Value = r.IsValid;
											cmd.Parameters.Add("@vs_UpdatorID", System.Data.SqlDbType.VarChar).Value = apiUser;
											cmd.Parameters.Add("@vb_PostGeneral", System.Data.SqlDbType.Bit).Value = r.IsValid;
											cmd.Parameters.Add("@vb_PostToMTMeters", System.Data.SqlDbType.Bit).Value = r.IsValid;
											cmd.Parameters.Add("@vb_PostToSCContractDetailMeters", System.Data.SqlDbType.Bit).Value = r.IsValid;
											cmd.ExecuteScalar();
										}
										// The virtual calculation runs once after each inserted
										// reading, always for the same group ID, inside the same
										// transaction.
										using (SqlCommand cmd = new SqlCommand("MT_CalculateVirtuals", _conn, tx))
										{
											cmd.CommandType = System.Data.CommandType.StoredProcedure;

											cmd.Parameters.Add("@vi_MeterReadingGroupID", System.Data.SqlDbType.Int).Value = GroupID;
											cmd.Parameters.Add("@ri_VirtualSeverity", System.Data.SqlDbType.Int).Value = 0;
											cmd.Parameters.Add("@rb_VirtualIsValid", System.Data.SqlDbType.Bit).Value = false;
											cmd.Parameters.Add("@rb_VirtualWithinSanityCheck", System.Data.SqlDbType.Bit).Value = false;
											cmd.Parameters.Add("@ri_VirtualSeverityType", System.Data.SqlDbType.Int).Value = 0;
											cmd.ExecuteScalar();
										}
									}
								}
								tx.Commit();
							}
						}
						else if (!allDuplicates && string.IsNullOrEmpty((string)rp.Status))
						{
							rp.Status = SolmeNo.Resources.ResStrings.FAILURE;
							rp.StatusDescription = "One or more meter readings failed verification.";
						}
					}
					catch(System.Exception ex)
					{
						throw ex;
					}
				}
									
				//Finish up the reporting structure submitted to FMAudit at the endpoint
				if (string.IsNullOrEmpty((string)rp.Status))
				{
					rp.Status = SolmeNo.Resources.ResStrings.SUCCESS;
					rp.StatusDescription = "";
				}
			}
			catch (System.Exception e)
			{
				throw e;
			}
			// The returned list is the submitted meters list itself, carrying the status messages
			// written onto matched entries; it replaces whatever was added to MeterResults during
			// classification.
			rp.MeterResults = AssetMeterReadings.Meters;
			return rp;
		}

		/// <summary>
		/// Expected usage is averageVolume spread over a 30.25-day month. The estimate is
		/// baseActual plus days times that daily rate. The sane maximum uses the same span scaled
		/// by (1 + variance) plus, when under 31 days, the share of a month's volume still to come.
		/// Example: volume 3025, 10 days, variance 0.5 gives a rate of 100, an estimate of base +
		/// 1000, and a maximum of base + 1500 + 2025 = base + 3525.
		/// </summary>
		public static void pipDRABENEXCalculateEstimatedReading(DateTime readingDate, double averageVolume, DateTime baseReadingDate, double baseActual,
			double baseDisplay, bool baseReset, double baseResetValue, int baseMeterDigits, double variance,
			ref double estimatedActual, ref double estimatedDisplay, ref bool estimatedRollover, ref double saneMaxActual, ref double saneMaxDisplay, ref bool saneRollover)
		{
			double daysDiff = (readingDate - baseReadingDate).TotalDays;
			// Same-day or earlier base dates are treated as one day, so the estimate always adds
			// at least one day of usage.
			if (daysDiff < 1) daysDiff = 1;
			double dailyDataPoints = averageVolume / 30.25;

			estimatedActual = baseActual + (daysDiff * dailyDataPoints);

			if (variance > 0)
			{
				// Computed only for a positive variance; otherwise saneMaxActual and
				// saneMaxDisplay keep the caller's values.
				double highVariance = daysDiff * dailyDataPoints * (1.0 + variance);
				if (daysDiff < 31)
				{
					highVariance += averageVolume * (30.25 - daysDiff) / 30.25;
				}

				saneMaxActual = baseActual + highVariance;

				pipDRABENEXCalculateDisplayBase(baseDisplay, baseActual, baseReset, baseResetValue, baseMeterDigits, saneMaxActual, ref saneMaxDisplay, ref saneRollover);
			}
			
			pipDRABENEXCalculateDisplayBase(baseDisplay, baseActual, baseReset, baseResetValue, baseMeterDigits, estimatedActual, ref estimatedDisplay, ref estimatedRollover);
		}

		/// <summary>
		/// Maps an actual value back to what the meter would show. It starts from the base display,
		/// or from the reset value when the base reading was a reset, and adds the usage since the
		/// base. If the result reaches 10^digits, one wrap is subtracted and wasRollover is set.
		/// The flag is never cleared here, so the caller's starting value stands when there is no
		/// wrap.
		/// </summary>
		public static void pipDRABENEXCalculateDisplayBase(double baseDisplay, double baseActual, bool baseReset, double baseResetValue, int baseMeterDigits, double actualReading, ref double displayReading, ref bool wasRollover)
		{
			if (baseReset)
				baseDisplay = baseResetValue;

			displayReading = actualReading - baseActual + baseDisplay;

			if (baseMeterDigits > 0)
			{
				double rollAt = Math.Pow(10, baseMeterDigits);
				// The check is reaches-or-exceeds, so a display of exactly 10^digits becomes 0
				// with rollover; only one wrap is removed.
				if (rollAt <= displayReading)
				{
					displayReading = displayReading - rollAt;
					wasRollover = true;
				}
			}
		}

		/// <summary>
		/// Inverse of the display calculation. The actual value is the display minus the base
		/// display, or minus the reset value after a reset, plus the base actual, with one full
		/// wrap of 10^digits added when the reading rolled over. Example: display 1,500, rolled
		/// over, 5 digits, base display 99,000, base actual 1,099,000 gives 1,101,500.
		/// </summary>
		public static void pipDRABENEXCalculateActualBase(DateTime readingDate, double displayReading, bool isRollover, double baseDisplay, double baseActual, bool baseReset, double baseResetValue, double baseMeterDigits, ref double actualReading)
		{
			if (!isRollover)
			{
				if (!baseReset)
				{
					actualReading = displayReading - baseDisplay + baseActual;
					return;
				}
				else
				{
					actualReading = displayReading - baseResetValue + baseActual;
					return;
				}
			}
			else
			{
				double rollAt = Math.Pow(10, baseMeterDigits);
				if (!baseReset)
				{
					actualReading = displayReading + rollAt - baseDisplay + baseActual;
					return;
				}
				else
				{
					actualReading = displayReading + rollAt - baseResetValue + baseActual;
					return;
				}
			}
		}

		/// <summary>
		/// The static lock that pipAddReadings holds for its whole run, so only one such post
		/// proceeds at a time per process.
		/// </summary>
		public static object lockObject = new object();
	}
}
