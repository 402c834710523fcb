/*
 * Implements the service-call operations of the SerializedContract service: adding used materials
 * to a call, inserting a call note, reading every call of a work order, reading one call in
 * detail, and listing updated tickets. Each working method resolves the database instance, falling
 * back to the DefaultDataBaseInstance app setting when the argument is blank. It then validates
 * the caller's rights, checks the required inputs, runs stored procedures through Command and
 * Connection or through ServiceUtils helpers, and copies the result rows into response objects.
 * Errors are returned in the response as a FAILURE status with text rather than thrown, and each
 * try block closes the shared connection in its finally. TVStockPosition returns null without
 * doing any work.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ServiceModel;
using DG.DB;

using SolmeNo;
using PIPTypes = SolmeNo.PIPTypes;

using log4net;
using Ionic.Zip;
using Microsoft.Win32;



namespace PriviLix.GARBERO.ESNService
{
	public partial class SerializedContract : ISerializedContract
	{
        /// <summary>
        /// Takes a call number and a list of used materials, resolves the call, checks the ticket
        /// status, finds the assigned technician, and hands the materials and the technician's item
        /// list to SaveMaterials. Each SaveMaterials result becomes one MaterialItemsArray entry,
        /// so per-item outcomes are reported separately from the overall Status. Every exit path
        /// adds exactly one response object to oReturn. pgmid and additionalParameters are not
        /// read.
        /// </summary>
        public AddMaterialsToServiceCall AddMaterialsToServiceCall(string pgmid, string userid, string password, string dataBaseInstance, string callNumber, List<MaterialUsed> MaterialsUsed, List<KeyValuePair<string, string>> additionalParameters)
        {
            // A null, empty or whitespace-only instance name falls back to the config value. For
            // example, "  " resolves to DefaultDataBaseInstance. The result is used only as the
            // CompanyID for the rights check.
            string m_company = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            AddMaterialsToServiceCall oReturn = new AddMaterialsToServiceCall();
            addMaterialsToServiceCall addMaterialsToServiceCallReturn = new addMaterialsToServiceCall();
            // The status starts as SUCCESS. If the call ID is not valid, or no valid technician is
            // assigned, the method returns FAILURE, with an empty MaterialItemsArray and error
            // text.
            addMaterialsToServiceCallReturn.Status = SolmeNo.Resources.ResStrings.SUCCESS;
            addMaterialsToServiceCallReturn.StatusDescription = string.Empty;
            addMaterialsToServiceCallReturn.CallNumber = callNumber;

            try
            {
                // validate rights.
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo { User = userid, CompanyID = m_company, Password = password, Version = "8.5.0" }, "AddMaterialsToServiceCall", 1, true);

                // Anything thrown by the rights check above lands in the catch below as FAILURE
                // with its message. This test uses IsNullOrEmpty, so a whitespace-only call number
                // passes and goes on to the lookup. The early return still runs the finally, so
                // the connection is closed.
                if (string.IsNullOrEmpty(callNumber))
                {
                    addMaterialsToServiceCallReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    addMaterialsToServiceCallReturn.StatusDescription = SolmeNo.Resources.ResErrors.CALL_NUMBER_REQUIRED;
                    oReturn.Add(addMaterialsToServiceCallReturn);
                    return oReturn;
                }

                // The call number is wrapped in an eaCodeType and passed by ref to ensureCallID,
                // and the code then reads Valid and ID from that object. The ID is read only when
                // Valid is true.
                PIPTypes.eaCodeType callBE;
                callBE = new PIPTypes.eaCodeType();
                callBE.Code = new PIPTypes.String_ex();
                callBE.Code.setValue(callNumber);
                SolmeNo.pipUtils.ensureCallID(ref callBE);
                
                // The ticket status is checked with the raw call number before Valid is tested.
                // When it returns false, the response reports the invoiced-or-cancelled error and
                // returns early.
                if (!SolmeNo.ServiceUtils.CheckTicketStatus(callNumber))
                {
                    addMaterialsToServiceCallReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    addMaterialsToServiceCallReturn.StatusDescription = SolmeNo.Resources.ResErrors.TICKET_INVOICED_OR_CANCELLED;
                    oReturn.Add(addMaterialsToServiceCallReturn);
                    return oReturn;
                }
                if (callBE.Valid)
                {
                    // ID is cast to int for both ServiceUtils helpers. The technician is looked up
                    // by call ID, and isValid decides between saving and the no-technician
                    // failure.
                    SolmeNo.SCItems technician = SolmeNo.ServiceUtils.GetTechnicianAssignedToServiceCall((int)callBE.ID);
                    if (technician.isValid)
                    {
                        // The technician's item list is fetched once and passed unchanged to
                        // SaveMaterials together with the converted materials.
                        List<SolmeNo.SCItems> items = SolmeNo.ServiceUtils.GetItemsListForTechnician(technician.TechnicianID);

                        List<SolmeNo.SCMaterialUsed> materials = new List<SolmeNo.SCMaterialUsed>();
                        // Each incoming MaterialUsed is copied field for field (Item to
                        // ItemNumber, Quantity, SerialNumber), in the same order. An empty input
                        // list yields an empty materials list, which is still passed to
                        // SaveMaterials.
                        foreach (var item in MaterialsUsed)
                        {
                            SolmeNo.SCMaterialUsed material = new SolmeNo.SCMaterialUsed();
                            material.ItemNumber = item.Item;
                            material.Quantity = item.Quantity;
                            material.SerialNumber = item.SerialNumber;
                            materials.Add(material);
                        }
                        // The freshly built list is replaced by the SaveMaterials return value.
                        // For example, if it returns two results and one has IsValid false, the
                        // response keeps Status SUCCESS and carries two entries, one of them
                        // invalid with its StatusMessage.
                        List<SolmeNo.SCResults> results = new List<SolmeNo.SCResults>();
                        results = SolmeNo.ServiceUtils.SaveMaterials((int)callBE.ID, materials, items, userid);
                        foreach (var res in results)
                        {
                            privilixAddMaterialItemsArray item = new privilixAddMaterialItemsArray();
                            item.ItemNumber = res.ItemNumber;
                            item.IsValid = res.IsValid;
                            item.StatusMessage = res.StatusMessage;

                            addMaterialsToServiceCallReturn.MaterialItemsArray.Add(item);
                        }
                    }
                    else
                    {
                        addMaterialsToServiceCallReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                        addMaterialsToServiceCallReturn.StatusDescription = "No valid technician is assigned to the call.";
                    }
                }
                else
                {
                    addMaterialsToServiceCallReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    addMaterialsToServiceCallReturn.StatusDescription = SolmeNo.Resources.ResErrors.CALL_NUMBER_NOT_FOUND;
                }

            }
            catch (Exception e)
            {
                // An exception from any step (rights, call lookup, ticket check, technician, save)
                // becomes FAILURE with the exception text. The response is not added here, because
                // the Add after the finally adds it for this path and for the normal path.
                addMaterialsToServiceCallReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                addMaterialsToServiceCallReturn.StatusDescription = e.Message;
            }
            finally
            {
                // Runs on every exit, including the early returns inside the try.
                SolmeNo.DBUtils.CloseConnection();
            }
            oReturn.Add(addMaterialsToServiceCallReturn);
            return oReturn;

        }
        /// <summary>
        /// Checks rights, requires both a call number and a note, and then runs
        /// ESN_InsertServiceCallNote with the call number, the calling user's id and the note text.
        /// Status is set explicitly on every path, and each path adds one response object. pgmid is
        /// not read.
        /// </summary>
        public InsertServiceCallNote InsertServiceCallNote(string pgmid, string userid, string password, string dataBaseInstance, string callNumber, string note)
        {
            string m_company = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            InsertServiceCallNote oReturn = new InsertServiceCallNote();
            insertServiceCallNote insertServiceCallNote = new insertServiceCallNote();
            try
            {
                // validate rights.
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo { User = userid, CompanyID = m_company, Password = password, Version = "8.5.0" }, "InsertServiceCallNote", 1, true);

                // The call number is checked before the note, so when both are missing only the
                // call-number error is reported.
                if (string.IsNullOrEmpty(callNumber))
                {
                    insertServiceCallNote.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    insertServiceCallNote.StatusDescription = SolmeNo.Resources.ResErrors.CALL_NUMBER_IS_REQUIRED;
                    oReturn.Add(insertServiceCallNote);
                    return oReturn;
                }
                if (string.IsNullOrEmpty(note))
                {
                    insertServiceCallNote.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    insertServiceCallNote.StatusDescription = SolmeNo.Resources.ResErrors.NOTE_IS_MISSING;
                    oReturn.Add(insertServiceCallNote);
                    return oReturn;
                }
                // The call number is passed to the procedure as a string, with no ID lookup or
                // ticket-status check in this method. The userid argument is also stored as
                // @UserID.
                Command oCmd = new Command();
                oCmd.SetProcedure("[ESN_InsertServiceCallNote]");
                oCmd.AddString("@CallNumber", callNumber);
                oCmd.AddString("@UserID", userid);
                oCmd.AddString("@Note", note);

                // The return value of ExecuteCommand is not inspected; SUCCESS is set once the
                // call returns without throwing.
                Connection.ExecuteCommand(oCmd);

                insertServiceCallNote.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                insertServiceCallNote.StatusDescription = string.Empty;
                oReturn.Add(insertServiceCallNote);

            }
            catch (Exception e)
            {
                // Only the message is logged, at Debug level, before the same text is returned as
                // StatusDescription.
                _oLog.Debug(e.Message);
                insertServiceCallNote.Status = SolmeNo.Resources.ResStrings.FAILURE;
                insertServiceCallNote.StatusDescription = e.Message;
                oReturn.Add(insertServiceCallNote);
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }
            return oReturn;
        }

        /// <summary>
        /// Returns every call on a work order, optionally narrowed to one piece of equipment. Six
        /// procedures run in a fixed order, and all of them take the same work order and optional
        /// equipment parameter: headers, labors, materials, repairs, problems and hold codes. All
        /// rows land in a single serviceCallsByWorkOrderArray group, so labors, materials and codes
        /// are flat lists beside the call details. The rights check uses the GetServiceCall name
        /// with view rights.
        /// </summary>
        public GetServiceCallsByWorkOrder GetServiceCallsByWorkOrder(string pgmid, string userid, string password, string dataBaseInstance, string workOrderNumber, string equipmentNumber)
        {
            string m_company = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            GetServiceCallsByWorkOrder oReturn = new GetServiceCallsByWorkOrder();

            try
            {
                // validate rights.
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo { User = userid, CompanyID = m_company, Password = password, Version = "8.5.0" }, "GetServiceCall", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                // Declared inside the try, so the catch builds its own response object for the
                // failure case.
                getServiceCallsByWorkOrder serviceCallsByWorkOrderReturn = new getServiceCallsByWorkOrder();

                // Whitespace-only work order numbers are rejected here, unlike the IsNullOrEmpty
                // checks in the methods above.
                if (string.IsNullOrWhiteSpace(workOrderNumber))
                {
                    serviceCallsByWorkOrderReturn._Status = SolmeNo.Resources.ResStrings.FAILURE;
                    serviceCallsByWorkOrderReturn._StatusDescription = SolmeNo.Resources.ResErrors.WORK_ORDER_NUMBER_REQUIRED;
                    oReturn.Add(serviceCallsByWorkOrderReturn);
                    return oReturn;
                }

                Command oCmd = new Command();
                oCmd.SetProcedure("ESN_WOLoadCallHeaders");
                oCmd.AddString("@workOrder", workOrderNumber);
                // The equipment parameter is added only when it has text, so a blank value leaves
                // it off the command entirely. The same rule repeats for each of the five
                // follow-up commands.
                if (!string.IsNullOrWhiteSpace(equipmentNumber))
                {
                    oCmd.AddString("@equipmentNumber", equipmentNumber);
                }
                Results res;

                // If the header command returns false, nothing is added to oReturn, and the caller
                // gets an empty collection with no status.
                if (Connection.ExecuteCommandWithRs(oCmd, out res))
                {
                    ServiceCallsByWorkOrderArray serviceCallsByWorkOrderArrayArray = new ServiceCallsByWorkOrderArray();
                    // With no header rows, this loop body never runs and the returned collection
                    // stays empty.
                    while (res.HasMoreRecords())
                    {
                        serviceCallsByWorkOrderArray serviceCallsByWorkOrder = new serviceCallsByWorkOrderArray();

                        // Reads every header row into a woCallDetail inside the same group,
                        // advancing with MoveNext so the loop ends.
                        while (res.HasMoreRecords())
                        {
                            woCallDetail callDetail = new woCallDetail();

                            // Several column names differ from the target fields: CallStatusCode
                            // goes to _StatusCode, CallerPhone to _CallerContactPhone,
                            // Address/City/State/Zip to the Equipment fields, EquipmentPhone to
                            // _EquipmentContactPhone, and ReqDate to _DueDate. Keep these in step
                            // with the procedure's columns.
                            callDetail._WorkOrderStatusCode = res.NZFieldValueString("WorkOrderStatusCode");
                            callDetail._WorkOrderStatusCodeDesc = res.NZFieldValueString("WorkOrderStatusCodeDesc");
                            callDetail._StatusCode = res.NZFieldValueString("CallStatusCode");
                            callDetail._StatusCodeDescription = res.NZFieldValueString("CallStatusCodeDescription");
                            callDetail._CallDate = res.NZFieldValueDateTime("CallDate");
                            callDetail._Caller = res.NZFieldValueString("Caller");
                            callDetail._CallerContact = res.NZFieldValueString("CallerContact");
                            callDetail._CallerContactName = res.NZFieldValueString("CallerContactName");
                            callDetail._CallerContactPhone = res.NZFieldValueString("CallerPhone");
                            callDetail._CallerContactEmail = res.NZFieldValueString("CallerEmail");
                            callDetail._Description = res.NZFieldValueString("Description");
                            callDetail._CancelCode = res.NZFieldValueString("CancelCode");
                            callDetail._CancelDescription = res.NZFieldValueString("CancelDescription");
                            callDetail._CallType = res.NZFieldValueString("Calltype");
                            callDetail._CallTypeDescription = res.NZFieldValueString("CallTypeDescription");
                            callDetail._CustomerNumber = res.NZFieldValueString("CustomerNumber");
                            callDetail._CustomerName = res.NZFieldValueString("CustomerName");
                            callDetail._CustomerAddress = res.NZFieldValueString("CustomerAddress");
                            callDetail._CustomerCity = res.NZFieldValueString("CustomerCity");
                            callDetail._CustomerState = res.NZFieldValueString("CustomerState");
                            callDetail._CustomerZip = res.NZFieldValueString("CustomerZip");
                            callDetail._Phone = res.NZFieldValueString("Phone");
                            callDetail._Email = res.NZFieldValueString("Email");
                            callDetail._Model = res.NZFieldValueString("Model");
                            callDetail._SerialNumber = res.NZFieldValueString("SerialNumber");
                            callDetail._EquipmentNumber = res.NZFieldValueString("EquipmentNumber");
                            callDetail._EquipmentAddress = res.NZFieldValueString("Address");
                            callDetail._EquipmentCity = res.NZFieldValueString("City");
                            callDetail._EquipmentState = res.NZFieldValueString("State");
                            callDetail._EquipmentZip = res.NZFieldValueString("Zip");
                            callDetail._EquipmentContact = res.NZFieldValueString("EquipmentContact");
                            callDetail._EquipmentContactPhone = res.NZFieldValueString("EquipmentPhone");
                            callDetail._DueDate = res.NZFieldValueDateTime("ReqDate");
                            callDetail._TechnicianNumber = res.NZFieldValueString("TechnicianNumber");
                            callDetail._TechnicianName = res.NZFieldValueString("TechnicianName");

                            serviceCallsByWorkOrder.CallDetailArray.Add(callDetail);
                            res.MoveNext();
                        }

                        // The header results are closed before res is reused. Each block below
                        // follows the same pattern: new Command, run it, read its rows, and then
                        // close its results.
                        Connection.CloseResults(res);

                        oCmd = new Command();
                        oCmd.SetProcedure("ESN_WOLoadCallLabors");
                        oCmd.AddString("@workOrder", workOrderNumber);
                        if (!string.IsNullOrWhiteSpace(equipmentNumber))
                        {
                            oCmd.AddString("@equipmentNumber", equipmentNumber);
                        }
                        // When a follow-up command returns false, its list stays empty and the
                        // method carries on to the next procedure.
                        if (Connection.ExecuteCommandWithRs(oCmd, out res))
                        {
                            while (res.HasMoreRecords())
                            {
                                woCallLabor callLabor = new woCallLabor();

                                // Only the three timestamps are read for each labor row; no call
                                // number column is read, so labors are not tied to a specific call
                                // in this response.
                                callLabor._ArrivalDate = res.NZFieldValueDateTime("Arrival");
                                callLabor._DispatchDate = res.NZFieldValueDateTime("Dispatch");
                                callLabor._DepartureDate = res.NZFieldValueDateTime("Departure");

                                serviceCallsByWorkOrder.CallLaborArray.Add(callLabor);
                                res.MoveNext();
                            }
                        }
                        Connection.CloseResults(res);

                        oCmd = new Command();
                        oCmd.SetProcedure("ESN_WOLoadCallMaterials");
                        oCmd.AddString("@workOrder", workOrderNumber);
                        if (!string.IsNullOrWhiteSpace(equipmentNumber))
                        {
                            oCmd.AddString("@equipmentNumber", equipmentNumber);
                        }
                        if (Connection.ExecuteCommandWithRs(oCmd, out res))
                        {
                            while (res.HasMoreRecords())
                            {
                                woMaterialsUsed materialsUsed = new woMaterialsUsed();
                                materialsUsed._Item = res.NZFieldValueString("Item");
                                // Quantity is read as a double, so fractional quantities are
                                // carried through.
                                materialsUsed._Quantity = res.NZFieldValueDouble("Quantity");
                                materialsUsed._Description = res.NZFieldValueString("Description");

                                serviceCallsByWorkOrder.MaterialsUsedArray.Add(materialsUsed);
                                res.MoveNext();
                            }
                        }
                        Connection.CloseResults(res);

                        oCmd = new Command();
                        oCmd.SetProcedure("ESN_WOGetServiceCallRepairs");
                        oCmd.AddString("@workOrder", workOrderNumber);
                        if (!string.IsNullOrWhiteSpace(equipmentNumber))
                        {
                            oCmd.AddString("@equipmentNumber", equipmentNumber);
                        }
                        if (Connection.ExecuteCommandWithRs(oCmd, out res))
                        {
                            while (res.HasMoreRecords())
                            {
                                woRepairCodes repairCodes = new woRepairCodes();

                                // The RepairCode column maps to _ResolutionCode.
                                repairCodes._ResolutionCode = res.NZFieldValueString("RepairCode");
                                repairCodes._Description = res.NZFieldValueString("Description");

                                serviceCallsByWorkOrder.RepairCodesArray.Add(repairCodes);
                                res.MoveNext();
                            }
                        }
                        Connection.CloseResults(res);

                        oCmd = new Command();
                        oCmd.SetProcedure("ESN_WOGetServiceCallProblems");
                        oCmd.AddString("@workOrder", workOrderNumber);
                        if (!string.IsNullOrWhiteSpace(equipmentNumber))
                        {
                            oCmd.AddString("@equipmentNumber", equipmentNumber);
                        }
                        if (Connection.ExecuteCommandWithRs(oCmd, out res))
                        {
                            while (res.HasMoreRecords())
                            {
                                woProblemCodes problemCodes = new woProblemCodes();
                                problemCodes._ProblemCode = res.NZFieldValueString("Code");
                                problemCodes._Description = res.NZFieldValueString("Description");

                                serviceCallsByWorkOrder.ProblemCodesArray.Add(problemCodes);
                                res.MoveNext();
                            }
                        }
                        Connection.CloseResults(res);

                        oCmd = new Command();
                        oCmd.SetProcedure("ESN_WOGetServiceCallHoldCodes");
                        oCmd.AddString("@workOrder", workOrderNumber);
                        if (!string.IsNullOrWhiteSpace(equipmentNumber))
                        {
                            oCmd.AddString("@equipmentNumber", equipmentNumber);
                        }
                        if (Connection.ExecuteCommandWithRs(oCmd, out res))
                        {
                            while (res.HasMoreRecords())
                            {
                                woHoldCodes holdCodes = new woHoldCodes();

                                // Hold rows carry the code, its description, and the set and
                                // release times from OnHoldCode, OnHoldCodeDescription, SetTime
                                // and ReleaseTime.
                                holdCodes._HoldCode = res.NZFieldValueString("OnHoldCode");
                                holdCodes._Description = res.NZFieldValueString("OnHoldCodeDescription");
                                holdCodes._SetTime = res.NZFieldValueDateTime("SetTime");
                                holdCodes._ReleaseTime = res.NZFieldValueDateTime("ReleaseTime");

                                serviceCallsByWorkOrder.HoldCodesArray.Add(holdCodes);
                                res.MoveNext();
                            }
                        }
                        Connection.CloseResults(res);
                        
                        // The group is stored and SUCCESS is set only after all six procedures
                        // have been read.
                        serviceCallsByWorkOrderArrayArray.Add(serviceCallsByWorkOrder);
                        serviceCallsByWorkOrderReturn._ServiceCallsArray = serviceCallsByWorkOrderArrayArray;
                        serviceCallsByWorkOrderReturn._Status = SolmeNo.Resources.ResStrings.SUCCESS;
                        serviceCallsByWorkOrderReturn._StatusDescription = string.Empty;
                        oReturn.Add(serviceCallsByWorkOrderReturn);
                    }
                }
            }
            catch (Exception e)
            {
                // Logs the message, closes the connection here and again in finally, and adds a
                // new FAILURE response because the try's response object is out of scope.
                _oLog.Debug(e.Message);
                SolmeNo.DBUtils.CloseConnection();
                getServiceCallsByWorkOrder serviceCallsByWorkOrderReturn = new getServiceCallsByWorkOrder();
                serviceCallsByWorkOrderReturn._Status = SolmeNo.Resources.ResStrings.FAILURE;
                serviceCallsByWorkOrderReturn._StatusDescription = e.Message;
                oReturn.Add(serviceCallsByWorkOrderReturn);
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }
            return oReturn;
        }

        /// <summary>
        /// Returns one call in detail. The call number is resolved to a CallID, and the header is
        /// loaded first, because its status code filters the labor rows and is passed to the repair
        /// procedure. Labors, materials, repairs, problems and hold codes then fill the lists of
        /// the same response object. pgmid is not read.
        /// </summary>
        public GetServiceCall2 GetServiceCall2(string pgmid, string userid, string password, string dataBaseInstance, string callNumber)
        {
            string m_company = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            getServiceCall2 serviceCallReturn = new getServiceCall2();
            GetServiceCall2 oReturn = new GetServiceCall2();

            try
            {
                // validate rights.
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo { User = userid, CompanyID = m_company, Password = password, Version = "8.5.0" }, "GetServiceCall", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                if (string.IsNullOrWhiteSpace(callNumber))
                {
                    serviceCallReturn._Status = SolmeNo.Resources.ResStrings.FAILURE;
                    serviceCallReturn._StatusDescription = SolmeNo.Resources.ResErrors.CALL_NUMBER_IS_REQUIRED;
                    oReturn.Add(serviceCallReturn);
                    return oReturn;
                }

                // The ID is looked up in table SCCalls by matching CallNumber and reading CallID.
                // A result of 0 is treated as not found.
                int callID = SolmeNo.Utils.getIDFromNumber("SCCalls", "CallID", "CallNumber", callNumber);

                //check if CallID was aquired
                if (callID == 0)
                {
                    serviceCallReturn._Status = SolmeNo.Resources.ResStrings.FAILURE;
                    serviceCallReturn._StatusDescription = SolmeNo.Resources.ResErrors.CALL_NUMBER_NOT_FOUND;
                    oReturn.Add(serviceCallReturn);
                    return oReturn;
                }

                // Call ESN_SCLoadCallHeader for call header info...
                Command oCmd = new Command();
                // The header is read from the current row without a HasMoreRecords loop, so only
                // one row is used. If the command returns false, the header fields stay unset and
                // the method still goes on to the child lists.
                oCmd.SetProcedure("ESN_SCLoadCallHeader");
                oCmd.AddInt("@CallID", callID);

                Results res;
                if (Connection.ExecuteCommandWithRs(oCmd, out res))
                {
                    // _StatusCode is read here and tested later against "I" for the labor filter,
                    // so this header read must come before the labor block.
                    serviceCallReturn._StatusCode = res.NZFieldValueString("StatusCode");
                    serviceCallReturn._StatusCodeDescription = res.NZFieldValueString("StatusDescription");
                    serviceCallReturn._CallDate = res.NZFieldValueDateTime("Date");
                    serviceCallReturn._WorkOrderNumber = res.NZFieldValueString("WorkOrderNumber");
                    serviceCallReturn._HoldCode = res.NZFieldValueString("HoldCode");
                    serviceCallReturn._HoldDescription = res.NZFieldValueString("HoldDescription");
                    serviceCallReturn._CloseDate = res.NZFieldValueDateTime("CloseDate");
                    serviceCallReturn._DueDate = res.NZFieldValueDateTime("ReqDate");
                    serviceCallReturn._TechnicianNumber = res.NZFieldValueString("TechnicianNumber");
                    serviceCallReturn._TechnicianName = res.NZFieldValueString("TechnicianName");
                    serviceCallReturn._EquipmentAddress = res.NZFieldValueString("Address");
                    serviceCallReturn._EquipmentCity = res.NZFieldValueString("City");
                    serviceCallReturn._EquipmentState = res.NZFieldValueString("State");
                    serviceCallReturn._EquipmentZip = res.NZFieldValueString("Zip");
                    serviceCallReturn._Caller = res.NZFieldValueString("Caller");
                    serviceCallReturn._Description = res.NZFieldValueString("Description");
                    serviceCallReturn._CancelCode = res.NZFieldValueString("CancelCode");
                    serviceCallReturn._CancelDescription = res.NZFieldValueString("CancelDescription");
                    serviceCallReturn._CallType = res.NZFieldValueString("Calltype");
                    serviceCallReturn._CallTypeDescription = res.NZFieldValueString("CallTypeDescription");
                    serviceCallReturn._IncompleteCode = res.NZFieldValueString("IncompleteCode");
                    serviceCallReturn._IncompleteDescription = res.NZFieldValueString("IncompleteDescription");
                    serviceCallReturn._CallerContact = res.NZFieldValueString("CallerContact");
                    serviceCallReturn._CallerContactName = res.NZFieldValueString("CallerContactName");
                    serviceCallReturn._CallerContactPhone = res.NZFieldValueString("CallerPhone");
                    serviceCallReturn._CallerContactEmail = res.NZFieldValueString("CallerEmail");
                    serviceCallReturn._EquipmentNumber = res.NZFieldValueString("EquipmentNumber");
                    serviceCallReturn._Model = res.NZFieldValueString("Model");
                    serviceCallReturn._SerialNumber = res.NZFieldValueString("SerialNumber");
                    serviceCallReturn._EquipmentContact = res.NZFieldValueString("EquipmentContact");
                    serviceCallReturn._EquipmentContactPhone = res.NZFieldValueString("EquipmentPhone");
                    serviceCallReturn._CustomerNumber = res.NZFieldValueString("CustomerNumber");
                    serviceCallReturn._CustomerName = res.NZFieldValueString("CustomerName");
                    serviceCallReturn._CustomerAddress = res.NZFieldValueString("CustomerAddress");
                    serviceCallReturn._CustomerCity = res.NZFieldValueString("CustomerCity");
                    serviceCallReturn._CustomerState = res.NZFieldValueString("CustomerState");
                    serviceCallReturn._CustomerZip = res.NZFieldValueString("CustomerZip");
                    // The Phone1 column maps to _Phone.
                    serviceCallReturn._Phone = res.NZFieldValueString("Phone1");
                    serviceCallReturn._Email = res.NZFieldValueString("Email");
                }
                Connection.CloseResults(res);

                //get labors
                oCmd = new Command();
                // This procedure and the materials procedure take the ID as @vi_CallID, while the
                // ESN procedures below take @CallID or @CallNumber.
                oCmd.SetProcedure("WS_LoadCallLabors");
                oCmd.AddInt("@vi_CallID", callID);
                if (Connection.ExecuteCommandWithRs(oCmd, out res))
                {
                    while (res.HasMoreRecords())
                    {
                        // For a call whose status code is "I", only labor rows with LaborType 2
                        // are kept. For example, rows typed 1, 2, 2 give two entries for status
                        // "I" and three for any other status. MoveNext must come before continue,
                        // or the loop would read the same row forever. LaborType is converted only
                        // when the status is "I", because && short-circuits.
                        if ("I".Equals(serviceCallReturn._StatusCode) && Convert.ToInt32(res.FieldValue("LaborType")) != 2)
                        {
                            res.MoveNext();
                            continue;
                        }
                        callLabor2 callLabor = new callLabor2();

                        callLabor._ArrivalDate = res.NZFieldValueDateTime("Arrival");
                        callLabor._DispatchDate = res.NZFieldValueDateTime("Dispatch");
                        callLabor._DepartureDate = res.NZFieldValueDateTime("Departure");

                        serviceCallReturn.CallLaborArray.Add(callLabor);
                        res.MoveNext();
                    }
                }
                Connection.CloseResults(res);

                //get material items
                oCmd = new Command();
                // Material rows map Item, Quantity (as a double) and Description into
                // materialsUsed2 entries.
                oCmd.SetProcedure("WS_LoadCallMaterials");
                oCmd.AddInt("@vi_CallID", callID);
                if (Connection.ExecuteCommandWithRs(oCmd, out res))
                {
                    while (res.HasMoreRecords())
                    {
                        materialsUsed2 materialsUsed = new materialsUsed2();
                        materialsUsed._Item = res.NZFieldValueString("Item");
                        materialsUsed._Quantity = res.NZFieldValueDouble("Quantity");
                        materialsUsed._Description = res.NZFieldValueString("Description");

                        serviceCallReturn.MaterialsUsedArray.Add(materialsUsed);
                        res.MoveNext();
                    }
                }
                Connection.CloseResults(res);

                //get repair codes
                oCmd = new Command();
                oCmd.SetProcedure("ESN_GetServiceCallRepairs");
                oCmd.AddInt("@CallID", callID);
                // The status code read from the header is also passed to the repair procedure,
                // together with the call ID.
                oCmd.AddString("@Status", serviceCallReturn._StatusCode);
                if (Connection.ExecuteCommandWithRs(oCmd, out res))
                {
                    while (res.HasMoreRecords())
                    {
                        repairCodes2 repairCodes = new repairCodes2();
                        repairCodes._ResolutionCode = res.NZFieldValueString("RepairCode");
                        repairCodes._Description = res.NZFieldValueString("Description");

                        serviceCallReturn.RepairCodesArray.Add(repairCodes);
                        res.MoveNext();
                    }
                }
                Connection.CloseResults(res);

                //get problem codes
                oCmd = new Command();
                // Problem codes are looked up by the original call number string rather than by
                // the resolved ID.
                oCmd.SetProcedure("ESN_GetServiceCallProblems");
                oCmd.AddString("@CallNumber", callNumber);
                if (Connection.ExecuteCommandWithRs(oCmd, out res))
                {
                    while (res.HasMoreRecords())
                    {
                        problemCodes2 problemCodes = new problemCodes2();
                        problemCodes._ProblemCode = res.NZFieldValueString("Code");
                        problemCodes._Description = res.NZFieldValueString("Description");

                        serviceCallReturn.ProblemCodesArray.Add(problemCodes);
                        res.MoveNext();
                    }
                }
                Connection.CloseResults(res);

                //get hold codes
                oCmd = new Command();
                // Hold codes are fetched by call ID, with the same four columns as in the
                // work-order method.
                oCmd.SetProcedure("ESN_GetServiceCallHoldCodes");
                oCmd.AddInt("@CallID", callID);
                if (Connection.ExecuteCommandWithRs(oCmd, out res))
                {
                    while (res.HasMoreRecords())
                    {
                        holdCodes2 holdCodes = new holdCodes2();

                        holdCodes._HoldCode = res.NZFieldValueString("OnHoldCode");
                        holdCodes._Description = res.NZFieldValueString("OnHoldCodeDescription");
                        holdCodes._SetTime = res.NZFieldValueDateTime("SetTime");
                        holdCodes._ReleaseTime = res.NZFieldValueDateTime("ReleaseTime");

                        serviceCallReturn.HoldCodesArray.Add(holdCodes);
                        res.MoveNext();
                    }
                }
                Connection.CloseResults(res);

                // SUCCESS is set only after all six reads finish without an exception.
                serviceCallReturn._Status = SolmeNo.Resources.ResStrings.SUCCESS;
                serviceCallReturn._StatusDescription = string.Empty;
                oReturn.Add(serviceCallReturn);

            }
            catch (Exception e)
            {
                // The same response object is reused here, so header fields and list entries
                // filled before the exception stay in it next to the FAILURE status.
                _oLog.Debug(e.Message);
                SolmeNo.DBUtils.CloseConnection();
                //return string error message.
                serviceCallReturn._Status = SolmeNo.Resources.ResStrings.FAILURE;
                serviceCallReturn._StatusDescription = e.Message;
                oReturn.Add(serviceCallReturn);
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }
            return oReturn;
        }

        /// <summary>
        /// Lists service tickets with optional filters for a since-date and a customers string, and
        /// reports FAILURE either for the whole call or at the first row that cannot be read. The
        /// response object is created and added before the try and then changed in place, so every
        /// later status change shows in the returned collection. pgmid is not read.
        /// </summary>
        public GetServiceTicketUpdateList GetServiceTicketUpdateList(string pgmid, string userid, string password, string dataBaseInstance, DateTime updateSince, string customers)
        {
            string m_company = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            GetServiceTicketUpdateList oReturn = new GetServiceTicketUpdateList();
            getServiceTicketUpdateList ticketList = new getServiceTicketUpdateList();
            ticketList.Status = SolmeNo.Resources.ResStrings.SUCCESS;
            ticketList.StatusDescription = string.Empty;
            // Adding the object before filling it relies on getServiceTicketUpdateList being a
            // reference type; each later change to ticketList must reach the instance already held
            // by oReturn.
            oReturn.Add(ticketList);
            try
            {
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo { User = userid, CompanyID = m_company, Password = password, Version = "8.5.0" }, "GetServiceTicketUpdateList", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                Command oCmd = new Command();
                oCmd.SetProcedure("[ESN_GetServiceTicketUpdateList]");

                // A default DateTime means no date filter. For example, 0001-01-01 12:00 has the
                // same Date as MinValue, so @UpdateSince is omitted, while any real date is passed
                // with its time part.
                if (updateSince.Date != DateTime.MinValue.Date)
                    oCmd.AddDateTime("@UpdateSince", updateSince);

                // The customers text is passed as one string parameter and left unparsed in this
                // method.
                if (!string.IsNullOrWhiteSpace(customers))
                    oCmd.AddString("@Customers", customers);

                Results res;
                if (Connection.ExecuteCommandWithRs(oCmd, out res))
                {
                    GetServiceTicketUpdateListArray getServiceTicketUpdateListArrayArray = new GetServiceTicketUpdateListArray();
                    while (res.HasMoreRecords())
                    {
                        getServiceTicketUpdateListArray item = new getServiceTicketUpdateListArray();
                        // Each row is read in its own try. If a read throws on the third row, the
                        // first two items stay in the list, Status becomes FAILURE with that
                        // message, and the loop stops. MoveNext is inside the try, so a failing
                        // row is never skipped past.
                        try
                        {
                            item.CallNumber = res.FieldValueString("CallNumber");
                            item.WorkOrderNumber = res.FieldValueString("WorkOrderNumber");
                            item.CallType = res.FieldValueString("CallType");
                            item.Status = res.FieldValueString("Status");
                            item.Priority = res.FieldValueString("Priority");
                            item.CancelCode = res.NZFieldValueString("CancelCode");
                            item.CancelDescription = res.FieldValueString("CancelDescription");
                            // Dispatched is read as an int and any nonzero value becomes true.
                            item.Dispatched = res.FieldValueInt("Dispatched") != 0;
                            item.DispatchDate = res.NZFieldValueDateTime("DispatchDate");
                            item.Description = res.FieldValueString("Description");
                            item.OnHoldCode = res.NZFieldValueString("OnHoldCode");
                            item.RescheduledCall = res.NZFieldValueString("RescheduledCall");
                            item.CloseDate = res.NZFieldValueDateTime("CloseDate");
                            item.CallbackCall = res.NZFieldValueString("CallbackCall");
                            item.EquipSerialNumber = res.NZFieldValueString("EquipSerialNumber");
                            item.MasterCall = res.NZFieldValueString("MasterCall");
                            item.Date = res.FieldValueDateTime("Date");
                            item.ReqDate = res.FieldValueDateTime("ReqDate");
                            item.EstStartDate = res.NZFieldValueDateTime("EstStartDate");
                            item.Technician = res.FieldValueString("Technician");
                            item.EquipmentNumber = res.NZFieldValueString("EquipmentNumber");
                            item.LastUpdate = res.FieldValueDateTime("LastUpdate");
                            getServiceTicketUpdateListArrayArray.Add(item);
                            res.MoveNext();
                        }
                        catch (Exception e)
                        {
                            ticketList.Status = SolmeNo.Resources.ResStrings.FAILURE;
                            ticketList.StatusDescription = e.Message;
                            _oLog.Debug(e.Message);
                            break;
                        }

                    }
                    // The list is assigned after the loop, whether the loop finished or broke
                    // early.
                    ticketList.TicketList = getServiceTicketUpdateListArrayArray;
                }
                else
                {
                    // When the command returns false, Status stays SUCCESS, only the description
                    // is set to NO_DATA_RETURNED, and TicketList is not assigned.
                    ticketList.StatusDescription = SolmeNo.Resources.ResErrors.NO_DATA_RETURNED;
                }
            }
            catch (Exception e)
            {
                // Failures outside the row loop, such as the rights check or running the command,
                // land here with their message.
                ticketList.Status = SolmeNo.Resources.ResStrings.FAILURE;
                ticketList.StatusDescription = e.Message;
                _oLog.Debug(e.Message);
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }
            return oReturn;
        }

        /// <summary>
        /// Returns null without checking rights or touching the connection, so callers must handle
        /// a null response. All of its arguments are ignored.
        /// </summary>
        public TVStockPosition TVStockPosition(string pgmid, string userid, string password, string dataBaseInstance, string SKU, string UPC, string MFGPartNumber, string MFGVendorCode, string TVMemberID, List<KeyValuePair<string, string>> additionalParameters)
        {
            // not applicable currently
            return null;
        }
    }
}
