/*
 * Exposes web service operations for notifications, contact methods, card-processing settings,
 * technicians, service calls, a self-update and invoice lists. Each method picks the database
 * instance from the caller or from the DefaultDataBaseInstance app setting. It then checks rights
 * through DBUtils.ValidateRights, runs stored procedures or a built SQL query through Connection,
 * and copies result fields into a serializable return container. Most methods report the outcome
 * as a SUCCESS or FAILURE status with a description inside that container instead of throwing;
 * InvoiceList2 rethrows to the caller. Each method releases the connection through
 * DBUtils.CloseConnection, in a finally block or on each exit path.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Mime;
using System.Reflection;
using log4net;
using DG.DB;
using Ionic.Zip;

namespace PriviLix.GARBERO.ESNService
{
	using SolmeNo;
	using SolmeNo.Resources;

	/// <summary>
	/// Contains functions that rely on serialized data.
	/// Important:  Because ESN caches the WSDL, any changes to the class files will 
	/// result in a configuration error and ESN will not communicate with the Service.
	/// All changes to the serialized structures, including forwardcompatibility, should be 
	/// served through either a new class or method.
	/// </summary>
	public partial class SerializedContract : ISerializedContract
	{
		#region TALVIVEXUpdateNotificationRead
		/// <summary>
		/// Update a dhd notification. typically set notification read to true.
		/// </summary>
		/// <param name="pgmid"></param>
		/// <param name="userid"></param>
		/// <param name="password"></param>
		/// <param name="dataBaseInstance"></param>
		/// <param name="noteID"></param>
		/// <param name="noteDetailID"></param>
		/// <param name="noteRead"></param>
		/// <param name="additionalParameters"></param>
		/// <returns></returns>
		public TALVIVEXUpdateNotificationRead TALVIVEXUpdateNotificationRead(
			string pgmid,
			string userid,
			string password,
			string dataBaseInstance,
			int noteID,
			int noteDetailID,
			bool noteRead,
			List<KeyValuePair<string, string>> additionalParameters)
		{
			// A null, empty or whitespace-only instance falls back to the DefaultDataBaseInstance
			// app setting. The result is used only as the CompanyID given to the rights check.
			string dbInstance = (string.IsNullOrWhiteSpace(dataBaseInstance)) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
			// Define the return object
			talviVexUpdateNotificationRead oRetObj = new talviVexUpdateNotificationRead();
			// The status item is created before the try so that both the success path and the
			// catch can fill in and add the same object.
			TALVIVEXUpdateNotificationRead oReturn = new TALVIVEXUpdateNotificationRead();
			Command oCMD;
			Results oResults;
			try
			{ 
				// Check For Valid Version, Rights, and Connection
				DBUtils.ValidateRights(new AuthInfo()
				{
					User = userid,
					CompanyID = dbInstance,
					Password = password,
					Version = "8.5.0"
				}, "TALVIVEXUpdateNotificationRead", (int)DBUtils.RightsCode.ViewRights, true);
				// The procedure receives both ids and the read flag. The returned record set is
				// never inspected, so any execution that does not throw is reported as SUCCESS.
				oCMD = new Command();
				oCMD.SetProcedure("DHD_UpdateNotificationRead");
				oCMD.AddInt("@NoteID", noteID);
				oCMD.AddInt("@NoteDetailID", noteDetailID);				
				oCMD.AddBool("@NoteRead", noteRead);
				Connection.ExecuteCommandWithRs(oCMD, out oResults);
				oRetObj._Status = ResStrings.SUCCESS;
				oRetObj._StatusDescription = string.Empty;
				oReturn.Add(oRetObj);
				Connection.CloseResults(oResults);
			}
			catch (Exception x)
			{
                // Failures are logged at Debug level. The exception message goes back to the
                // caller as the status description instead of being rethrown.
                _oLog.Debug(x.Message);
				oRetObj._Status = ResStrings.FAILURE;
				oRetObj._StatusDescription = x.Message;
				oReturn.Add(oRetObj);
			}
			finally
			{
				// Runs after the success path and the catch alike, so the connection is released
				// whichever path was taken.
				DBUtils.CloseConnection();
			}
			return oReturn;
		}
		#endregion

		#region TALVIVEXContactMethods
		/// <summary>
		/// Returns an array of contact methods. 
		/// </summary>
		/// <param name="pgmid"></param>
		/// <param name="userid"></param>
		/// <param name="password"></param>
		/// <param name="dataBaseInstance"></param>
		/// <param name="additionalParameters"></param>
		/// <returns></returns>
		public TALVIVEXContactMethods TALVIVEXContactMethods(
			string pgmid,
			string userid,
			string password,
			string dataBaseInstance,
			List<KeyValuePair<string, string>> additionalParameters)
		{
			// The same instance fallback as above; it feeds only the rights check.
			string dbInstance = (string.IsNullOrWhiteSpace(dataBaseInstance)) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

			// Define the return object
			TALVIVEXContactMethods oReturn = new TALVIVEXContactMethods();
			try
			{
				// Check For Valid Version, Rights, and Connection
				DBUtils.ValidateRights(new AuthInfo()
				{
					User = userid,
					CompanyID = dbInstance,
					Password = password,
					Version = "8.5.0"
				}, "TALVIVEXContactMethods", (int)DBUtils.RightsCode.ViewRights, true);
				//get list of contact methods
				Command oCMD = new Command();
				oCMD.SetProcedure("DHD_GetContactMethods");
				Results oResults;
				// When the procedure call reports failure, nothing is added to oReturn, so the
				// caller receives an empty container with no status item.
				if (Connection.ExecuteCommandWithRs(oCMD, out oResults))
				{
					talviVexContactMethods contactMeths = new talviVexContactMethods();
					// Collects one entry per row. After the loop it is attached to the single
					// status item that carries SUCCESS.
					TALVIVEXContactMethodsArray conMeth = new TALVIVEXContactMethodsArray();

					while (oResults.HasMoreRecords())
					{
						
						// A failure while reading a row ends the loop without an error status.
						// Rows read before it are still returned, and the overall status stays
						// SUCCESS.
						try
						{
							talviVexContactMethodsArray OrderAssignment = new talviVexContactMethodsArray();
							OrderAssignment._ContactMethod = oResults.FieldValueString("ContactMethod");
							conMeth.Add(OrderAssignment);
						}
						catch
						{
							break;
						}
						// MoveNext sits outside the inner try, so the break leaves the cursor on
						// the row that failed.
						oResults.MoveNext();
					}
					contactMeths.TALVIVEXContactMethodsArray = conMeth;
					contactMeths._Status = ResStrings.SUCCESS;
					oReturn.Add(contactMeths);
				}
				Connection.CloseResults(oResults);
			}
			catch (Exception x)
			{
				_oLog.Debug(x.Message);
				// A new item is built here because the one inside the try is out of scope. It
				// carries only the failure status and the message, with no contact method list.
				talviVexContactMethods contactMeths = new talviVexContactMethods();
				contactMeths._Status = ResStrings.FAILURE;
				contactMeths._StatusDescription = x.Message;
				oReturn.Add(contactMeths);
			}
			finally
			{
				DBUtils.CloseConnection();
			}
			return oReturn;
		}
		#endregion

		#region TALVIVEXCreditCardEnabled
		/// <summary>
		/// Returns a boolean indicator to whether the DHD handheld mobile
		/// application is able to utilize the client's credit card settings.
		/// </summary>
		/// <param name="pgmid">The program identification string used for the transaction.</param>
		/// <param name="userid">The user identification string used for the transaction.</param>
		/// <param name="password">The password string used for the transaction.</param>
		/// <param name="dataBaseInstance">Database instance.</param>
		/// <param name="additionalParameters">Can be null.</param>
		/// <returns>TALVIVEXCreditCardEnabled object.</returns>
		public TALVIVEXCreditCardEnabled TALVIVEXCreditCardEnabled(
			string pgmid,
			string userid,
			string password,
			string dataBaseInstance,
			List<KeyValuePair<string, string>> additionalParameters)
		{
			string dbInstance = (string.IsNullOrWhiteSpace(dataBaseInstance)) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
			// Define the return object
			creditCardEnabled enabled = new creditCardEnabled();
			TALVIVEXCreditCardEnabled oReturn = new TALVIVEXCreditCardEnabled();
			try
			{ 
				// Check For Valid Version, Rights, and Connection
				DBUtils.ValidateRights(new AuthInfo()
				{
					User = userid,
					CompanyID = dbInstance,
					Password = password,
					Version = "8.5.0"
				}, "TALVIVEXCreditCardEnabled", (int)DBUtils.RightsCode.ViewRights, true);
				// Retrieve whether API is enabled.
				Command oCMD = new Command();
				oCMD.SetProcedure("DHD_IsCreditCardProcessingEnabled");
				Results oResults;
				// If the procedure call reports failure, _IsEnabled keeps its default, and the
				// status below is still set to SUCCESS.
				if (Connection.ExecuteCommandWithRs(oCMD, out oResults))
				{
					// The flag is sent to the client as 1 or 0 rather than as a boolean.
					enabled._IsEnabled = oResults.NZFieldValueBool("IsEnabled") ? 1 : 0;
				}
				Connection.CloseResults(oResults);
				enabled._Status = ResStrings.SUCCESS;
				enabled._StatusDescription = string.Empty;
				oReturn.Add(enabled);
			}
			catch (Exception x)
			{
				_oLog.Debug(x.Message);
				enabled._Status = ResStrings.FAILURE;
				enabled._StatusDescription = x.Message;
				oReturn.Add(enabled);
			}
			finally
			{
				DBUtils.CloseConnection();
			}
			return oReturn;
		}
		#endregion
		
		#region TALVIVEXGetNotificationCount
		/// <summary>
		/// Returns the number of notifications for a given tech agent number.
		/// </summary>
		/// <param name="pgmid"></param>
		/// <param name="userid"></param>
		/// <param name="password"></param>
		/// <param name="dataBaseInstance"></param>
		/// <param name="agentNumber"></param>
		/// <param name="additionalParameters"></param>
		/// <returns></returns>
		public TALVIVEXGetNotificationCount TALVIVEXGetNotificationCount(
			string pgmid,
			string userid,
			string password,
			string dataBaseInstance,
			string agentNumber,
			List<KeyValuePair<string, string>> additionalParameters)
		{
			string dbInstance = (string.IsNullOrWhiteSpace(dataBaseInstance)) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

			// Define the return object
			talviVexGetNotificationCount noteCount = new talviVexGetNotificationCount();
			TALVIVEXGetNotificationCount oReturn = new TALVIVEXGetNotificationCount();
			try
			{ 
				// Check For Valid Version, Rights, and Connection
				DBUtils.ValidateRights(new AuthInfo()
				{
					User = userid,
					CompanyID = dbInstance,
					Password = password,
					Version = "8.5.0"
				}, "TALVIVEXGetNotificationCount", (int)DBUtils.RightsCode.ViewRights, true);

				// validate parameter
				if (string.IsNullOrEmpty(agentNumber))
				{
					// Checked after the rights check, with IsNullOrEmpty, so a whitespace-only
					// agent number is still passed to the procedure. The early return still passes
					// through the finally block, which closes the connection.
					noteCount._Status = ResStrings.FAILURE;
					noteCount._StatusDescription = ResErrors.AGENT_NUMBER_IS_REQUIRED;
					oReturn.Add(noteCount);
					return oReturn;
				}
				// get notification count
				Command oCMD = new Command();
				oCMD.SetProcedure("DHD_GetNotificationCount");
				oCMD.AddString("@AgentNumber", agentNumber);
				Results oResults;
				if (Connection.ExecuteCommandWithRs(oCMD, out oResults))
				{
					// Only the first row's NotificationCount is read. If execution reports
					// failure, the count keeps its default while the status is SUCCESS.
					noteCount._NotificationCount = oResults.FieldValueInt("NotificationCount");
				}
				Connection.CloseResults(oResults);
				noteCount._Status = ResStrings.SUCCESS;
				noteCount._StatusDescription = string.Empty;
				oReturn.Add(noteCount);
			}
			catch (Exception x)
			{
				_oLog.Debug(x.Message);
				noteCount._Status = ResStrings.FAILURE;
				noteCount._StatusDescription = x.Message;
				oReturn.Add(noteCount);
			}
			finally
			{
				DBUtils.CloseConnection();
			}

			return oReturn;
		}
		#endregion

		#region TALVIVEXGetUnassignedTech
		/// <summary>
		/// Returns information of the unassigned tech.
		/// </summary>
		/// <param name="pgmid"></param>
		/// <param name="userid"></param>
		/// <param name="password"></param>
		/// <param name="dataBaseInstance"></param>
		/// <param name="additionalParameters"></param>
		/// <returns></returns>
		public TALVIVEXGetUnassignedTech TALVIVEXGetUnassignedTech(
			string pgmid,
			string userid,
			string password,
			string dataBaseInstance,
			List<KeyValuePair<string, string>> additionalParameters)
		{
			string dbInstance = (string.IsNullOrWhiteSpace(dataBaseInstance)) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;


			// Define the return object
			unassignedTech oTech = new unassignedTech();
			TALVIVEXGetUnassignedTech oReturn = new TALVIVEXGetUnassignedTech();

			try
			{
				// AuthInfo is built separately here so that the rights check can sit in its own
				// try block.
				AuthInfo oAuthInfo = new AuthInfo();
				oAuthInfo.User = userid;
				oAuthInfo.CompanyID = dbInstance;
				oAuthInfo.Password = password;
				oAuthInfo.Version = "8.5.0";

				Results oResults;
				// Check For Valid Version, Rights, and Connection
				try
				{
					DBUtils.ValidateRights(oAuthInfo, "TALVIVEXGetUnassignedTech", (int)DBUtils.RightsCode.ViewRights, true);
				}
				catch (Exception x)
				{
					// A rights failure is reported without the Debug log entry that the outer
					// catch writes. The return still runs the outer finally, so the connection is
					// closed.
					oTech._Status = ResStrings.FAILURE;
					oTech._StatusDescription = x.Message;
					oReturn.Add(oTech);
					return oReturn;
				}

				// get unassignedTech
				Command oCMD = new Command();
				oCMD.SetProcedure("DHD_GetUnassignedTechnician");
				// Only the current row is mapped, with no loop. Missing columns come back through
				// the NZ readers rather than raw field reads.
				if (Connection.ExecuteCommandWithRs(oCMD, out oResults))
				{
					oTech._PrefFullName = oResults.NZFieldValueString("PrefFullName");
					oTech._FirstName = oResults.NZFieldValueString("FirstName");
					oTech._LastName = oResults.NZFieldValueString("LastName");
					oTech._AgentNumber = oResults.NZFieldValueString("AgentNumber");
				}
				Connection.CloseResults(oResults);
				oTech._Status = ResStrings.SUCCESS;
				oTech._StatusDescription = string.Empty;
				oReturn.Add(oTech);
			}
			catch (Exception x)
			{
				_oLog.Debug(x.Message);
				oTech._Status = ResStrings.FAILURE;
				oTech._StatusDescription = x.Message;
				oReturn.Add(oTech);
			}
			finally
			{
				DBUtils.CloseConnection();
			}
			return oReturn;
		}
		#endregion

		#region GetRelatedServiceCalls
		/// <summary>
		/// Returns the service calls of the original call's work order since the call date.
		/// </summary>
		/// <param name="pgmid"></param>
		/// <param name="userid"></param>
		/// <param name="password"></param>
		/// <param name="dataBaseInstance"></param>
		/// <param name="originalServiceCallNumber"></param>
		/// <param name="callDate"></param>
		/// <param name="additionalParameters"></param>
		/// <returns></returns>
		public GetRelatedServiceCalls GetRelatedServiceCalls(
														string pgmid,
														string userid,
														string password,
														string dataBaseInstance,
													    string originalServiceCallNumber,
														DateTime callDate,
														List<KeyValuePair<string, string>> additionalParameters)
		{
			string dbInstance = (string.IsNullOrWhiteSpace(dataBaseInstance)) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;


			// The status item goes into the container up front, so each early return below only
			// has to set its status fields.
			GetRelatedServiceCalls oServiceCall = new GetRelatedServiceCalls();
			getRelatedServiceCalls oCallData = new getRelatedServiceCalls();
			oServiceCall.Add(oCallData);

			try
			{
				// Check For Valid Version, Rights, and Connection
				DBUtils.ValidateRights(new AuthInfo()
				{
					User = userid,
					CompanyID = dbInstance,
					Password = password,
					Version = "8.5.0"
				}, "GetRelatedServiceCalls", (int)DBUtils.RightsCode.ViewRights, true);

				#region origial call id
				// Validation runs in a fixed order: the number, then the date, then the lookup.
				// The first failing check is the one reported.
				if (string.IsNullOrWhiteSpace(originalServiceCallNumber))
				{
					oCallData._Status = ResStrings.FAILURE;
					oCallData._StatusDescription = ResErrors.WORK_ORDER_NUMBER_REQUIRED;
					return oServiceCall;
				}
				#endregion
				
				#region Call Date
				// An unset DateTime equals DateTime.MinValue, so that value is treated as a
				// missing call date.
				if (callDate == DateTime.MinValue)
				{
					oCallData._Status = ResStrings.FAILURE;
					oCallData._StatusDescription = ResErrors.CALL_DATE_REQUIRED;
					return oServiceCall;
				}
				#endregion
				// The supplied number is matched against WorkOrderNumber in SCWorkOrders, so it
				// has to be a work order number. A result of 0 is treated as not found.
				int lWorkOrderID = Utils.getIDFromNumber("SCWorkOrders", "WorkOrderID", "WorkOrderNumber", originalServiceCallNumber);
				if (lWorkOrderID == 0)
				{
					oCallData._Status = ResStrings.FAILURE;
					oCallData._StatusDescription = ResErrors.WORK_ORDER_NOT_FOUND;
					return oServiceCall;
				}

				// The search window runs from the supplied call date up to the server's current
				// local time.
				DateTime endDate = DateTime.Now;
				// search for call.
				Command oCMD = new Command();
				oCMD.SetProcedure("ESN_GetRelatedServiceCalls");
				oCMD.AddInt("@WorkOrderID", lWorkOrderID);
				oCMD.AddDateTime("@StartDate", callDate);
				oCMD.AddDateTime("@EndDate", endDate);

				Results oResults;
				if (Connection.ExecuteCommandWithRs(oCMD, out oResults))
				{
					// Each row becomes one ServiceCall holding the call number, the status code
					// and the LastUpdate time, appended to the item's call list.
					while (oResults.HasMoreRecords())
					{
						ServiceCall tempCalls = new ServiceCall();
						tempCalls._CallNumber = oResults.NZFieldValueString("CallNumber");
						tempCalls._StatusCode = oResults.NZFieldValueString("Status");
						tempCalls._StatusDate = oResults.NZFieldValueDateTime("LastUpdate");
						oCallData._CallList.Add(tempCalls);
						oResults.MoveNext();
					}
				}
				Connection.CloseResults(oResults);
				DBUtils.CloseConnection();
				oCallData._Status = ResStrings.SUCCESS;
				oCallData._StatusDescription = string.Empty;
			}
			catch (Exception x)
			{
				// This catch does not log. The exception message reaches the caller only through
				// the status description.
				DBUtils.CloseConnection();
				oCallData._Status = ResStrings.FAILURE;
				oCallData._StatusDescription = x.Message;
			}
			finally
			{
				DBUtils.CloseConnection();
			}
			return oServiceCall;
		}
		#endregion
		#region GetServiceCall
		/// <summary>
		/// Returns information about a specified call.
		/// </summary>
		/// <param name="pgmid"></param>
		/// <param name="userid"></param>
		/// <param name="password"></param>
		/// <param name="dataBaseInstance"></param>
		/// <param name="callNumber">Service Call Number.</param>
		/// <param name="additionalParameters">Not Currently in use.</param>
		/// <returns>See method GetServiceCall.</returns>
		public GetServiceCall GetServiceCall(
			string pgmid,
			string userid,
			string password,
			string dataBaseInstance,
			string callNumber,
			List<KeyValuePair<string, string>> additionalParameters)
		{
			string dbInstance = (string.IsNullOrWhiteSpace(dataBaseInstance)) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;


			// Unlike GetRelatedServiceCalls, the item is added to the container at each exit
			// rather than up front.
			getServiceCall oServiceCall = new getServiceCall();
			GetServiceCall oCallList = new GetServiceCall();

			try
			{
				// Check For Valid Version, Rights, and Connection
				DBUtils.ValidateRights(new AuthInfo()
				{
					User = userid,
					CompanyID = dbInstance,
					Password = password,
					Version = "8.5.0"
				}, "GetServiceCall", (int)DBUtils.RightsCode.ViewRights, true);

				#region Call# Validation
				if (string.IsNullOrWhiteSpace(callNumber))
				{
					oServiceCall._Status = ResStrings.FAILURE;
					oServiceCall._StatusDescription = ResErrors.CALL_NUMBER_IS_REQUIRED;
					oCallList.Add(oServiceCall);
					return oCallList;
				}
				#endregion

				// Looks up CallNumber in SCCalls; 0 means no call with that number exists.
				int iCallID = Utils.getIDFromNumber("SCCalls", "CallID", "CallNumber", callNumber);
				if (iCallID == 0)
				{
					oServiceCall._Status = ResStrings.FAILURE;
					oServiceCall._StatusDescription = ResErrors.CALL_NUMBER_NOT_FOUND;
					oCallList.Add(oServiceCall);
					return oCallList;
				}

				// fetch call header
				Command oCMD = new Command();
				// The header is loaded first because its StatusCode drives both the labor filter
				// and the repair-code query below. If this call reports failure, those header
				// fields stay unset.
				oCMD.SetProcedure("WS_SCLoadCallHeader");
				oCMD.AddInt("@CallID", iCallID);
				Results oResults;

				if (Connection.ExecuteCommandWithRs(oCMD, out oResults))
				{
					oServiceCall._StatusCode = oResults.NZFieldValueString("StatusCode");
					oServiceCall._CallDate = oResults.NZFieldValueDateTime("Date");
					oServiceCall._AssetID = oResults.NZFieldValueString("EquipmentNumber");
					oServiceCall._WorkOrderNumber = oResults.NZFieldValueString("WorkOrderNumber");
					oServiceCall._HoldCode = oResults.NZFieldValueString("HoldCode");
					oServiceCall._CloseDate = oResults.NZFieldValueDateTime("CloseDate");
					oServiceCall._DueDate = oResults.NZFieldValueDateTime("ReqDate");
					oServiceCall._TechnicianNumber = oResults.NZFieldValueString("TechnicianNumber");

				}
				// Each record set is closed before oResults is reused for the next procedure.
				Connection.CloseResults(oResults);

				// fetch labors
				Command oCMD1 = new Command();
				oCMD1.SetProcedure("WS_LoadCallLabors");
				oCMD1.AddInt("@vi_CallID", iCallID);

				if (Connection.ExecuteCommandWithRs(oCMD1, out oResults))
				{
					while (oResults.HasMoreRecords())
					{
						// For a call whose status is I, only labor rows with LaborType 2 are kept:
						// given rows of types 1, 2 and 3, only the type-2 row is added. For any
						// other status, every row is kept.
						if ("I".Equals(oServiceCall._StatusCode) && Convert.ToInt32(oResults.FieldValue("LaborType")) != 2)//internal and not labor type work
						{
							// The cursor has to be advanced before continue, because the MoveNext
							// at the end of the loop body is skipped.
							oResults.MoveNext();
							continue;
						}
						callLabor labor = new callLabor();
						// Each kept labor row contributes only its arrival and departure times as
						// the start and end dates.
						labor._StartDate = oResults.NZFieldValueDateTime("Arrival");
						labor._EndDate = oResults.NZFieldValueDateTime("Departure");

						oServiceCall.CallLaborArray.Add(labor);
						oResults.MoveNext();
					}
				}

				Connection.CloseResults(oResults);
				// fetch materials
				Command oCMD2 = new Command();
				oCMD2.SetProcedure("WS_LoadCallMaterials");
				oCMD2.AddInt("@vi_CallID", iCallID);

				if (Connection.ExecuteCommandWithRs(oCMD2, out oResults))
				{
					while (oResults.HasMoreRecords())
					{
						materialsUsed tmpMaterial = new materialsUsed();
						tmpMaterial._PartNumber = oResults.NZFieldValueString("Item");
						// Quantity is read as a double, so fractional quantities pass through
						// unchanged.
						tmpMaterial._Quantity = oResults.NZFieldValueDouble("Quantity");

						oServiceCall.MaterialsUsedArray.Add(tmpMaterial);
						oResults.MoveNext();
					}
				}
				Connection.CloseResults(oResults);

				// fetch repair codes for the service call
				Command oCmd = new Command();
				oCmd.SetProcedure("ESN_GetServiceCallRepairs");
				oCmd.AddInt("@CallID", iCallID);
				// The status code read from the header is passed along with the call id.
				oCmd.AddString("@Status", oServiceCall._StatusCode);
				
				if (Connection.ExecuteCommandWithRs(oCmd, out oResults))
				{
					while (oResults.HasMoreRecords())
					{
						repairCodes tmpRepairCode = new repairCodes();
						tmpRepairCode._ResolutionCode = oResults.NZFieldValueString("RepairCode");
						tmpRepairCode._ResolutionDescription = oResults.NZFieldValueString("Description");
						
						oServiceCall.RepairCodesArray.Add(tmpRepairCode);
						oResults.MoveNext();
					}
				}
				Connection.CloseResults(oResults);

				// return result.
				oServiceCall._Status = ResStrings.SUCCESS;
				oServiceCall._StatusDescription = string.Empty;
				// The item is added only after all four result sets have been read. If one of them
				// throws, the catch adds the item with whatever lists were filled so far, marked
				// FAILURE.
				oCallList.Add(oServiceCall);
			}

			catch (Exception x)
			{
                _oLog.Debug(x.Message);
				DBUtils.CloseConnection();
				oServiceCall._Status = ResStrings.FAILURE;
				oServiceCall._StatusDescription = x.Message;
				oCallList.Add(oServiceCall);
			}
			finally
			{
				DBUtils.CloseConnection();
			}
			return oCallList;
		}
		#endregion

		#region GetTechnicianList
		/// <summary>
		/// Returns a list of Technicians.
		/// </summary>
		/// <param name="pgmid"></param>
		/// <param name="userid"></param>
		/// <param name="password"></param>
		/// <param name="dataBaseInstance"></param>
		/// <param name="additionalParameters"></param>
		public GetTechnicianList GetTechnicianList(
			string pgmid,
			string userid,
			string password,
			string dataBaseInstance,
			List<KeyValuePair<string, string>> additionalParameters)
		{
			string dbInstance = (string.IsNullOrWhiteSpace(dataBaseInstance)) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;


			// The status item is added up front; the try and the catch only set its status fields.
			GetTechnicianList oTechList = new GetTechnicianList();
			getTechnicianList oTech = new getTechnicianList();
			oTechList.Add(oTech);

			try
			{
				// Check For Valid Version, Rights, and Connection
				DBUtils.ValidateRights(new AuthInfo()
				{
					User = userid,
					CompanyID = dbInstance,
					Password = password,
					Version = "8.5.0"
				}, "GetTechnicianList", (int)DBUtils.RightsCode.ViewRights, true);

				// Get List Technician

				Command oCMD = new Command();
				oCMD.SetProcedure("ESN_GetTechnicianList");
				Results oResults;


				if (Connection.ExecuteCommandWithRs(oCMD, out oResults))
				{
					while (oResults.HasMoreRecords())
					{
						TechnicianDetail oListItem = new TechnicianDetail();
						// Each row maps to one TechnicianDetail with the active flag, technician
						// code and names.
						oListItem.Active = oResults.NZFieldValueBool("Active");
						oListItem.Technician = oResults.NZFieldValueString("Technician");
						oListItem.FirstName = oResults.NZFieldValueString("FirstName");
						oListItem.LastName = oResults.NZFieldValueString("LastName");
						oTech.TechnicianList.Add(oListItem);
						oResults.MoveNext();
					}
				}
				Connection.CloseResults(oResults);
				// This method has no finally block, so the connection is closed explicitly here
				// and again in the catch.
				DBUtils.CloseConnection();
				oTech.Status = ResStrings.SUCCESS;
				oTech.StatusDescription = string.Empty;
			}
			catch (Exception x)
			{
				// No log entry is written here. The message is returned only as the status
				// description.
				DBUtils.CloseConnection();
				oTech.Status = ResStrings.FAILURE;
				oTech.StatusDescription = x.Message;
			}
			return oTechList;
		}
		#endregion

		#region InternalESNAutoUpdate
		/// <summary>
		/// InternalESNAutoUpdate - inovocation method for updating ESN to a higher 
		/// version of the application.
		/// </summary>
		/// <param name="pgmid"></param>
		/// <param name="userid"></param>
		/// <param name="password"></param>
		/// <param name="dataBaseInstance"></param>
		/// <param name="packageID"></param>
		/// <param name="securityCode"></param>
		/// <param name="esnAdministrationUrl"></param>
		/// <param name="additionalParameters"></param>
		/// <returns></returns>
		public InternalESNAutoUpdate InternalESNAutoUpdate(
			string pgmid,
			string userid,
			string password,
			string dataBaseInstance,
			string packageID,
			string securityCode,
            string esnAdministrationUrl,
			List<KeyValuePair<string, string>> additionalParameters)
		{
			// The status item is added at the end: in the catch on failure, or after the try on
			// success.
			InternalESNAutoUpdate oUpdate = new InternalESNAutoUpdate();
			esnAutoUpdate oTask = new esnAutoUpdate();
			
			try
			{
				// The resolved instance is used only for the rights check. The connection settings
				// below come from app settings alone.
				string dbInstance = (string.IsNullOrWhiteSpace(dataBaseInstance)) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
				// Check For Valid Version, Rights, and Connection
				DBUtils.ValidateRights(new AuthInfo()
				{
					User = userid,
					CompanyID = dbInstance,
					Password = password,
					Version = "8.5.0"
				}, "InternalESNAutoUpdate", (int)DBUtils.RightsCode.ViewRights, true);
				// The DBUtils connection is released right after the rights check; the remaining
				// steps use their own SqlConnection, HTTP request and files.
				DBUtils.CloseConnection();

				string ecosdbUser = ConfigurationManager.AppSettings["DatabaseUser"];
				string ecosdbInstance = ConfigurationManager.AppSettings["DefaultDataBaseInstance"];
				string sqlServer = ConfigurationManager.AppSettings["DatabaseServer"];
				// The catalog name is the default instance prefixed with Co. Only the test
				// connection uses the decrypted password.
				string ecosdbName = "Co" + ConfigurationManager.AppSettings["DefaultDataBaseInstance"];
				string ecosdbPassword = ConfigurationManager.AppSettings["DatabasePassword"];
				string decryptedPassword = DBUtils.DecryptPassword(ecosdbPassword);
				
				// test connection.
			    using (SqlConnection con = new SqlConnection(string.Format("data source={0};Connect Timeout=240;Initial Catalog={1};User ID={2};password={3};", sqlServer, ecosdbName, ecosdbUser, decryptedPassword)))
				{
					// Opening and disposing the connection at once checks the server and
					// credentials. Any failure, including the 240-second connect timeout, throws
					// into the catch and stops the update before anything is downloaded.
					con.Open();
				}

				// The handler path is appended directly to the administration URL, so that URL has
				// to end with a slash. packageID becomes the query string value.
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(esnAdministrationUrl + "Handlers/DownloadAutoUpdateHandler.ashx?PackageID=" + packageID);
				HttpWebResponse response = (HttpWebResponse)request.GetResponse();
				// The package is saved and extracted in the folder of the running assembly.
				String path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
				// The saved file's name comes from the content-disposition response header.
				// Path.GetFileName keeps only the last segment, so a header name of dir/pkg.zip is
				// saved as pkg.zip.
				var cd = new ContentDisposition(response.Headers["content-disposition"]);

				var compatibleZipFilename = Path.GetFileName(cd.FileName);

				var fullZipFilename = Path.Combine(path, compatibleZipFilename);

				using (var responseStream = response.GetResponseStream())
				{
					// File.Create overwrites an existing file with the same name.
					using (var fileStream = File.Create(fullZipFilename))
					{
						responseStream.CopyTo(fileStream);
					}
				}

				var bootstrapperFilename = string.Empty;

				//extract the zip file
				using (ZipFile zip = ZipFile.Read(fullZipFilename))
				{
					// Starts as the archive's own name. It is replaced by every entry name that
					// contains ESN_BOOTSTRAPPER_EXE, so the last matching entry wins.
					bootstrapperFilename = zip.Name;
		
					foreach (ZipEntry ze in zip)
					{
						if (ze.FileName.Contains(ESNService.SerializedContract.ESN_BOOTSTRAPPER_EXE))
						{
							bootstrapperFilename = ze.FileName;
						}

						// An entry whose full path leaves the folder is refused.
						if (!Path.GetFullPath(Path.Combine(path, ze.FileName)).StartsWith(path + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
							throw new IOException(ResErrors.FILE_NOT_CREATED.Replace("[FILESPEC]", ze.FileName).Replace("[EXCEPTION]", string.Empty));
						// Existing files in the assembly folder are overwritten without prompting.
						ze.Extract(path, ExtractExistingFileAction.OverwriteSilently);
					}
				}

				// Takes the entry-name text before the bootstrapper name and removes every forward
				// slash. An entry Setup/ plus the name gives Setup, and an entry at the archive
				// root gives an empty subfolder. If no entry matched and the archive name lacks
				// the bootstrapper name, IndexOf returns -1 and Substring throws, which ends in a
				// FAILURE status.
				string subfolder = bootstrapperFilename.Substring(0, bootstrapperFilename.IndexOf(ESNService.SerializedContract.ESN_BOOTSTRAPPER_EXE))
					.Replace("/", "");
				
				var exePath = Path.Combine(Path.Combine(path, subfolder), ESNService.SerializedContract.ESN_BOOTSTRAPPER_EXE);
				ProcessStartInfo startInfo = new ProcessStartInfo(exePath);
				startInfo.UseShellExecute = true;
				// The arguments are the server, catalog, user, the password as stored in
				// configuration rather than the decrypted one, and the package file name,
				// separated by spaces.
				startInfo.Arguments =
					string.Format("{0} {1} {2} {3} {4}", sqlServer, ecosdbName, ecosdbUser, ecosdbPassword,
								  compatibleZipFilename);
				// Process.Start does not wait for the bootstrapper, so SUCCESS only means that it
				// was launched.
				Process.Start(startInfo); 
			}
			catch (Exception x)
			{
                _oLog.Debug(x.Message);
				DBUtils.CloseConnection();
				oTask._Status = ResStrings.FAILURE;
				oTask._StatusDescription = x.Message;
				oUpdate.Add(oTask);
				return oUpdate;
			}
			
			// Reached only when the try completed, since the catch returns on its own.
			oTask._Status = ResStrings.SUCCESS;
			oTask._StatusDescription = string.Empty;
			oUpdate.Add(oTask);
			return oUpdate;
		}
		#endregion

		#region InvoiceList2
		/// <summary>
		/// Returns a list of customer invoices based on the parameters
		/// </summary>
		/// <param name="pgmid"></param>
		/// <param name="userid"></param>
		/// <param name="password"></param>
		/// <param name="dataBaseInstance"></param>
		/// <param name="dateTime"></param>
		/// <param name="customerNumber"></param>
		/// <param name="invoiceStatus"></param>
		/// <param name="additionalParameters"></param>
		public InvoiceList2 InvoiceList2(
			string pgmid,
			string userid,
			string password,
			string dataBaseInstance,
			string dateTime,
			string customerNumber,
			string invoiceStatus,
			List<KeyValuePair<string, string>> additionalParameters)
		{
			string dbInstance = (string.IsNullOrWhiteSpace(dataBaseInstance)) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
			InvoiceList2 oReturn = new InvoiceList2();
			// Defaults to false. Only the ExcludeNegativeBalances additional parameter can turn it
			// on, and it changes only the OPEN filter.
			bool excludeNegativeBalances = false;
			try
			{
				// Check For Valid Version, Rights, and Connection
				string desiredOperator = " WHERE ";
				DBUtils.ValidateRights(new AuthInfo()
				{
					User = userid,
					CompanyID = dbInstance,
					Password = password,
					Version = "8.5.0"
				}, "InvoiceList2", (int)DBUtils.RightsCode.ViewRights, true);

				#region for specified additional parameters, set known values
				if (additionalParameters != null && additionalParameters.Count > 0)
				{
					for (int i = 0; i < additionalParameters.Count; i++)
					{
						// The key matches case-insensitively. The value turns the flag on only
						// when it reads true in any case; when keys repeat, the last one wins.
						if (additionalParameters[i].Key.ToUpper() == "EXCLUDENEGATIVEBALANCES")
						{
							excludeNegativeBalances = additionalParameters[i].Value.ToLower() == "true";
						}
					}
				}
				#endregion
				
				// The base query returns distinct rows of invoice number, date, bill-to customer
				// number and a derived type. For the first listed transaction types, the type is
				// Equipment when any ledger item has an equipment code, else Supply when an item's
				// service code has category S, else Other. Two further groups map to Service and
				// Contract, and unlisted types map to Other. A null customerNumber makes the
				// StartsWith checks below throw, which the catch logs and rethrows.
				SQLString sql = new SQLString(
@"
			SELECT DISTINCT i.InvoiceNumber, 
                        CASE i.TransactionTypeID 
                            WHEN 1	THEN	COALESCE(eq.InvType,su.InvType,'Other') /*INV*/ 
                            WHEN 2	THEN	COALESCE(eq.InvType,su.InvType,'Other')	/*CM*/ 
                            WHEN 3	THEN	COALESCE(eq.InvType,su.InvType,'Other')	/*DM*/ 
                            WHEN 12	THEN	COALESCE(eq.InvType,su.InvType,'Other')	/*RCPT*/ 
                            WHEN 13  THEN	COALESCE(eq.InvType,su.InvType,'Other')	/*RCPT CM*/ 
                            WHEN 7	THEN	'Service'								/*INV*/ 
                            WHEN 8	THEN	'Service'								/*CM*/ 
                            WHEN 9	THEN	'Contract'								/*INV*/ 
                            WHEN 10	THEN	'Contract'								/*CM*/ 
                            WHEN 11  THEN	'Contract'								/*DM*/ 
                            ELSE 'Other' 
                        END AS InvoiceType,
                        i.Date AS InvoiceDate, 
                        c.CustomerNumber
                    FROM ARInvoices i
                    JOIN ARCustomers c ON i.BillToID = c.CustomerID
                    LEFT JOIN ShTransactionTypes tt ON i.TransactionTypeID = tt.TransactionTypeID
                    LEFT OUTER JOIN (SELECT l.InvoiceID, 'Equipment' AS InvType 
                                FROM ICSalesServiceLedger l 
                                JOIN ICSalesServiceLedgerDetails d ON l.LedgerID = d.LedgerID 
                                JOIN ICItems i ON i.ItemID = d.ItemID 
                                WHERE l.InvoiceTransactionTypeID IN (1,2,3,12,13) 
                                AND i.EquipmentCodeID IS NOT NULL 
                                GROUP BY l.InvoiceID) eq ON eq.InvoiceID = i.InvoiceID 
                    LEFT OUTER JOIN (SELECT l.InvoiceID, 'Supply' AS InvType 
                                FROM ICSalesServiceLedger l 
                                JOIN ICSalesServiceLedgerDetails d ON l.LedgerID = d.LedgerID 
                                JOIN ICItems i ON i.ItemID = d.ItemID 
                                JOIN ICServiceCodes c ON c.ServiceCodeID = i.ServiceCodeID 
                                WHERE l.InvoiceTransactionTypeID IN (1,2,3,12,13) 
                                AND i.EquipmentCodeID IS NULL 
                                AND c.Category = 'S' 
                                GROUP BY l.InvoiceID) su ON su.InvoiceID = i.InvoiceID                                   
                     ");
				// Filter by Customer Number - skip if "$" or "" is supplied
				if (!customerNumber.StartsWith("$") && customerNumber.Length > 0)
				{
					// desiredOperator begins as WHERE and each appended filter switches it to AND,
					// so the filters chain. A customer plus OPEN, for example, gives WHERE
					// c.CustomerNumber = ... AND (i.Due <> 0). The value is added through
					// addString rather than written into the text.
					sql.Append(string.Format("{0}c.CustomerNumber = [@CustomerNumber] ", desiredOperator));
					sql.addString("@CustomerNumber", customerNumber);
					desiredOperator = " AND ";
				}
				// Filter by Billing Group
				if (customerNumber.StartsWith("$"))
				{
					// A leading $ marks a billing group: $ABC filters on BillGroup ABC, and a lone
					// $ filters on an empty group name.
					customerNumber = customerNumber.Substring(1);
					// The joins land before any WHERE text because this branch excludes the
					// customer filter above and runs before the other filters.
					sql.Append(" JOIN SCBillingContracts sbc ON sbc.InvoiceID = i.InvoiceID \n\t\t\t\t\t\t\t\t  JOIN SCContracts sc ON sc.ContractID = sbc.ContractID \n\t\t\t\t\t\t\t\t  LEFT JOIN SCContractBillGroups scbg ON scbg.GroupID = sc.BillGroupID");
					sql.Append(string.Format("{0}scbg.BillGroup = [@CustomerNumber]", desiredOperator));
					sql.addString("@CustomerNumber", customerNumber);
					desiredOperator = " AND ";
				}
				// Filter by Invoice date
				DateTime tryInvoiceDateTime;
				// Parsed with the invariant culture and read as UTC when the text has no zone,
				// then returned as local time. Unparseable text, or a value on the minimum date,
				// adds no filter. The filter compares against LastUpdate, not the invoice date.
				if (DateTime.TryParse(dateTime, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out tryInvoiceDateTime) &&
					tryInvoiceDateTime.Date != DateTime.MinValue.Date)
				{
					sql.Append(string.Format("{0}(i.LastUpdate >= [@DateTime]) ", desiredOperator));
					sql.addDateTime("@DateTime", tryInvoiceDateTime);
					desiredOperator = " AND ";
				}
				// filter for open
				if ("OPEN".Equals(invoiceStatus?.ToUpper()))
				{
					// invoiceStatus matches case-insensitively and may be null. OPEN keeps
					// invoices with any nonzero balance, or only positive balances when negatives
					// are excluded. CLOSED keeps zero balances, and any other value adds no status
					// filter.
					if (excludeNegativeBalances)
					{
						sql.Append(string.Format("{0}(i.Due > 0) ", desiredOperator));
					}
					else
					{
						sql.Append(string.Format("{0}(i.Due <> 0) ", desiredOperator));
					}
					desiredOperator = " AND ";
				}
				else if ("CLOSED".Equals(invoiceStatus?.ToUpper()))
				{
					sql.Append(string.Format("{0}(i.Due = 0) ", desiredOperator));
					desiredOperator = " AND ";
				}

				Results oResults;
				// fetch data
				if (Connection.ExecuteSQLStringWithRs(sql, out oResults))
				{
					while (oResults.HasMoreRecords())
					{
						// Each row becomes one invoiceList2 entry appended directly to oReturn.
						invoiceList2 tempList = new invoiceList2();
						tempList._InternalInvoiceNumber = oResults.FieldValueString("InvoiceNumber");
						tempList._InvoiceType = oResults.FieldValueString("InvoiceType");
						// A missing date maps to an empty string; any other date is formatted as
						// yyyy-MM-dd.
						tempList._InvoiceDate = (oResults.FieldValueDateTime("InvoiceDate") != DateTime.MinValue) ? oResults.NZFieldValueDateTime("InvoiceDate").ToString("yyyy-MM-dd") : "";
						tempList._CustomerNumber = oResults.FieldValueString("CustomerNumber");

						oReturn.Add(tempList);
						oResults.MoveNext();
					}
				}
				Connection.CloseResults(oResults);
				DBUtils.CloseConnection();
			}
			catch (InvalidOperationException z)
			{
                // Unlike the other methods, errors here are logged, the connection closed and the
                // exception rethrown unchanged instead of being returned as a status. Both catch
                // blocks behave the same.
                _oLog.Debug(z.Message);
				DBUtils.CloseConnection();
				throw;
			}
			catch (Exception x)
			{
                _oLog.Debug(x.Message);
				DBUtils.CloseConnection();
				throw;
			}
			// oReturn holds only invoice rows, with no status item, so an empty list means no
			// invoice matched.
			return oReturn;
		}
		#endregion
	}
}
