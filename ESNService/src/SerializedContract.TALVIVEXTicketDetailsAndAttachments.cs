/*
 * Reads help-desk data through stored procedures and returns it to service callers, each result
 * wrapped in a list object that carries a status and description. Each public method takes the
 * database instance, falling back to the DefaultDataBaseInstance app setting, and checks rights
 * through DBUtils.ValidateRights with an AuthInfo. It then runs a DG.DB.Command, walks the
 * DG.DB.Results rows and result sets, and copies columns into result objects. Most failures come
 * back as a FAILURE entry holding the message; TALVIVEXAttachmentList instead logs and rethrows
 * errors raised during its query. Each method calls DBUtils.CloseConnection on its exit paths,
 * either in a finally block or just before an early return that sits outside one.
 */
using SolmeNo;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Configuration;
using SolmeNo.Resources;

namespace PriviLix.GARBERO.ESNService {
    public partial class SerializedContract : ISerializedContract {

        #region Desk Helpdesk Methods

        /// <summary>
        /// Runs DHD_GetTicketNotes and returns one entry. The first result set becomes CallNotes
        /// and the optional second result set becomes WONotes, whose DBFileID values are the ids
        /// that TALVIVEXAttachmentDetail accepts.
        /// </summary>
        public TALVIVEXNotesList TALVIVEXNotesList(string pgmid, string userid, string password, string dataBaseInstance, string ticketNumber, List<KeyValuePair<String, String>> additionalParameters) {
            // A null, empty or whitespace-only instance name falls back to the configured default.
            // For example, "  " uses the DefaultDataBaseInstance app setting, and "Sales" is used
            // as given. The result becomes the AuthInfo CompanyID.
            string dbName = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            var tNotesList = new TALVIVEXNotesList();
            try {

                // If this call throws, the catch below logs the message and returns a single
                // FAILURE entry holding it.
                DBUtils.ValidateRights(new AuthInfo {
                    User = userid,
                    CompanyID = dbName,
                    Password = password,
                    Version = "8.5.0"
                }, "TALVIVEXNotesList", (int)DBUtils.RightsCode.ViewRights, true);

                // Unlike TALVIVEXTicketDetails, a whitespace-only ticket number passes this check
                // and reaches the procedure.
                if (string.IsNullOrEmpty(ticketNumber)) {
                    // This early return is inside the try, so the finally block still closes the
                    // connection.
                    var privilixList = new talviVexNotesList();
                    privilixList.Status = ResStrings.FAILURE;
                    privilixList.StatusDescription = ResErrors.TICKET_NUMBER_IS_REQUIRED;
                    tNotesList.Add(privilixList);
                    return tNotesList;
                }

                // The procedure is expected to return call notes first and work-order note files
                // second. Both lists are filled from the same oResults by switching result sets.
                DG.DB.Results oResults;
                DG.DB.Command oCm = new DG.DB.Command();
                oCm.SetProcedure("[DHD_GetTicketNotes]");
                oCm.AddString("@TicketNumber", ticketNumber);
                DG.DB.Connection.ExecuteCommandWithRs(oCm, out oResults);
                var talviVexNotesList = new talviVexNotesList();
                var callNotesList = new TALVIVEXNotesListCallNotes();
                var woNotesList = new TALVIVEXNotesListCWONotes();
                // Reads the current row and then calls MoveNext. Without that call HasMoreRecords
                // would stay true on the same row and the loop would never end.
                while (oResults.HasMoreRecords()) {
                    var tmp = new talviVexNotesListCallNotes();

                    // NoteID, NoteDetailID and NoteRead are read without a null check. The guarded
                    // columns below leave their properties at the default when the column is null.
                    tmp.NoteID = oResults.FieldValueInt("NoteID");
                    tmp.NoteDetailID = oResults.FieldValueInt("NoteDetailID");
                    if (!oResults.FieldValueIsNull("CallNumber")) tmp.CallNumber = oResults.FieldValueString("CallNumber");
                    if (!oResults.FieldValueIsNull("Note")) tmp.Note = oResults.FieldValueString("Note");
                    if (!oResults.FieldValueIsNull("DetailCreateDate")) tmp.DetailCreationDate = oResults.FieldValueDateTime("DetailCreateDate");
                    if (!oResults.FieldValueIsNull("ContactNumber")) tmp.ContactNumber = oResults.FieldValueString("ContactNumber");
                    if (!oResults.FieldValueIsNull("Contact")) tmp.Contact = oResults.FieldValueString("Contact");
                    tmp.NoteRead = oResults.FieldValueBool("NoteRead");

                    callNotesList.Add(tmp);
                    oResults.MoveNext();
                }

                // Assigned even when no rows were read, so CallNotes is the empty list created
                // above rather than left unset.
                talviVexNotesList.CallNotes = callNotesList;
                // The second result set is optional. NextResults is called only when
                // HasMoreResults reports one, and otherwise WONotes stays empty.
                if (oResults.HasMoreResults()) {
                    oResults.NextResults();
                    if (oResults.HasMoreRecords()) {
                        while (oResults.HasMoreRecords()) {
                            var tmp1 = new talviVexNotesListWONotes();
                            tmp1.NoteID = oResults.FieldValueInt("NoteID");
                            tmp1.NoteDetailID = oResults.FieldValueInt("NoteDetailID");
                            // The second result set supplies file references. These four columns
                            // are read without null checks, unlike the call-note columns above.
                            tmp1.DBFileID = oResults.FieldValueInt("DBFileID");
                            tmp1.Filename = oResults.FieldValueString("Filename");
                            woNotesList.Add(tmp1);
                            oResults.MoveNext();
                        }
                    }
                }

                talviVexNotesList.WONotes = woNotesList;
                // Releases the results before the success entry is built. CloseConnection in
                // finally still runs after it.
                DG.DB.Connection.CloseResults(oResults);

                // On success only Status is set. StatusDescription keeps whatever the new object
                // holds.
                talviVexNotesList.Status = ResStrings.SUCCESS;
                tNotesList.Add(talviVexNotesList);

            } catch (Exception ex) {
                // The Add at 81 is the last statement that can run in the try, so a failure never
                // leaves a partly built success entry in the list. The list gets exactly one
                // entry.
                _oLog.Debug(ex.Message);
                var privilixList = new talviVexNotesList();
                privilixList.Status = ResStrings.FAILURE;
                privilixList.StatusDescription = ex.Message;
                tNotesList.Add(privilixList);
            } finally {
                DBUtils.CloseConnection();
            }
            return tNotesList;
        }

        /// <summary>
        /// Turns requested type names into per-type flags and a rights bit mask, checks that mask,
        /// and then lists matching codes from ServiceUtils.GetServiceTypes starting at
        /// startDateTime.
        /// </summary>
        public GetServiceTypesList GetServiceTypesList(string pgmid, string userid, string password, string dataBaseInstance, DateTime startDateTime, List<string> serviceTypes, List<KeyValuePair<string,string>> additionalParameters) {
            string dbName = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            // The single entry is added before any work, so every return path, including the
            // catch, returns the same object with its status filled in.
            var tServiceTypesList = new GetServiceTypesList();
            var empties2 = new getServiceTypesList();
            tServiceTypesList.Add(empties2);
            try {
                var auth = new AuthInfo {
                    User = userid,
                    CompanyID = dbName,
                    Password = password,
                    Version = "8.5.0"
                };


                bool wantCall = false, wantProblem = false, wantSolution = false, wantStatus = false, wantPriority = false, wantActivity = false, wantJobTitle = false, wantOnHold = false, wantCancel = false, wantBill = false;

                // Each recognised name, compared case-insensitively, sets its flag and ORs in a
                // bit. An empty list selects every type. For example, ["call","Bill"] gives
                // wantCall and wantBill with security 2|512 = 514. An empty list gives 1022. A
                // null list throws here and is reported by the catch as FAILURE.
                int security = 0;
                if (serviceTypes.FindIndex(x => x.Equals("Call", StringComparison.OrdinalIgnoreCase)) != -1 || serviceTypes.Count == 0) {
                    wantCall = true;
                    security |= 2;
                }
                if (serviceTypes.FindIndex(x => x.Equals("Problem", StringComparison.OrdinalIgnoreCase)) != -1 || serviceTypes.Count == 0) {
                    wantProblem = true;
                    security |= 4;
                }
                if (serviceTypes.FindIndex(x => x.Equals("Solution", StringComparison.OrdinalIgnoreCase)) != -1 || serviceTypes.Count == 0) {
                    wantSolution = true;
                    security |= 8;
                }
                // Status sets its flag but adds no bit, so ["Status"] alone leaves security at 0.
                if (serviceTypes.FindIndex(x => x.Equals("Status", StringComparison.OrdinalIgnoreCase)) != -1 || serviceTypes.Count == 0) {
                    wantStatus = true;
                }
                if (serviceTypes.FindIndex(x => x.Equals("Priority", StringComparison.OrdinalIgnoreCase)) != -1 || serviceTypes.Count == 0) {
                    wantPriority = true;
                    security |= 16;
                }
                if (serviceTypes.FindIndex(x => x.Equals("Activity", StringComparison.OrdinalIgnoreCase)) != -1 || serviceTypes.Count == 0) {
                    wantActivity = true;
                    security |= 32;
                }
                if (serviceTypes.FindIndex(x => x.Equals("JobTitle", StringComparison.OrdinalIgnoreCase)) != -1 || serviceTypes.Count == 0) {
                    wantJobTitle = true;
                    security |= 64;
                }
                if (serviceTypes.FindIndex(x => x.Equals("OnHold", StringComparison.OrdinalIgnoreCase)) != -1 || serviceTypes.Count == 0) {
                    wantOnHold = true;
                    security |= 128;
                }
                if (serviceTypes.FindIndex(x => x.Equals("Cancel", StringComparison.OrdinalIgnoreCase)) != -1 || serviceTypes.Count == 0) {
                    wantCancel = true;
                    security |= 256;
                }
                if (serviceTypes.FindIndex(x => x.Equals("Bill", StringComparison.OrdinalIgnoreCase)) != -1 || serviceTypes.Count == 0) {
                    wantBill = true;
                    security |= 512;
                }

                // Unknown names are simply ignored when at least one name is recognised. A list
                // such as ["Foo"] returns this failure with an empty code list, before
                // ValidateRights is ever called.
                if (serviceTypes.Count > 0 && !(wantCall || wantProblem || wantSolution || wantStatus || wantPriority || wantActivity || wantJobTitle || wantOnHold || wantCancel || wantBill)) {
                    empties2._Status = ResStrings.FAILURE;
                    empties2._StatusDescription = ResErrors.SERVICE_TYPES_LIST_NOT_EMPTY_CONTAINTS_ONLY_INVALID_TYPES;
                    empties2._ServiceTypeCodes = new List<getServiceTypeCode>();
                    return tServiceTypesList;
                }

                // This case is reached only when Status is the sole recognised type. Bit 1 is then
                // used so that a non-zero code is still passed to ValidateRights.
                if (security == 0) {
                    security = 1;
                }
                DBUtils.ValidateRights(auth, "GetServiceTypesList", security, true);

                // ToLocalTime converts a UTC value and treats an Unspecified value as UTC. A value
                // whose Kind is Local passes through unchanged.
                foreach (ESN_ServiceType serviceTypeCode in ServiceUtils.GetServiceTypes(startDateTime.ToLocalTime(), wantCall, wantProblem, wantSolution, wantStatus, wantPriority, wantActivity, wantJobTitle, wantOnHold, wantCancel, wantBill)) {
                    var mstc = new getServiceTypeCode();
                    // Every code gets its own fresh parameter list. Only an exact, case-sensitive
                    // ServiceType of "Call" gets the DefaultActivityCode and Category pairs, in
                    // that order.
                    mstc.AdditionalParameters = new List<KeyValuePair<string, string>>();
                    mstc._ServiceType = serviceTypeCode.ServiceType;
                    mstc._ServiceTypeCode = serviceTypeCode.ServiceTypeCode;
                    mstc._ServiceTypeDescription = serviceTypeCode.ServiceTypeDescription;
                    mstc._AssociatedCode = serviceTypeCode.AssociatedCode;
                    if (serviceTypeCode.ServiceType == "Call") {
                        var def = ServiceUtils.GetDefaultActivityCode(serviceTypeCode.ServiceTypeCode);
                        var calltypeCategory = ServiceUtils.GetCallTypeCategory(serviceTypeCode.ServiceTypeCode);

                        // This unqualified KeyValuePair takes Key and Value in an object
                        // initializer, so it resolves to a type other than
                        // System.Collections.Generic.KeyValuePair, whose members are read-only.
                        mstc.AdditionalParameters.Add(new KeyValuePair<string, string> { Key = "DefaultActivityCode", Value = def });
                        mstc.AdditionalParameters.Add(new KeyValuePair<string, string> { Key = "Category", Value = calltypeCategory });
                    }
                    empties2._ServiceTypeCodes.Add(mstc);
                }

                empties2._Status = ResStrings.SUCCESS;
                empties2._StatusDescription = string.Empty;

                DBUtils.CloseConnection();
            } catch (Exception ex) {
                DBUtils.CloseConnection();
                // A failure partway through the loop replaces the code list, so callers never see
                // a partial list next to a FAILURE status.
                empties2._Status = ResStrings.FAILURE;
                empties2._StatusDescription = ex.Message;
                empties2._ServiceTypeCodes = new List<getServiceTypeCode>();
            } finally {
                DBUtils.CloseConnection();
            }
            return tServiceTypesList;
        }

        public TALVIVEXTicketDetails TALVIVEXTicketDetails(string pgmid, string userid, string password, string dataBaseInstance, string ticketNumber, List<KeyValuePair<String, String>> additionalParameters) {
            string dbName = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            var tCallDetails = new TALVIVEXTicketDetails();
            try {

                var auth = new AuthInfo {
                    User = userid,
                    CompanyID = dbName,
                    Password = password,
                    Version = "8.5.0"
                };

                DBUtils.ValidateRights(auth, "TALVIVEXTicketDetails", (int)DBUtils.RightsCode.ViewRights, true);

                // A whitespace-only ticket number is rejected here, unlike in TALVIVEXNotesList.
                if (string.IsNullOrWhiteSpace(ticketNumber)) {
                    var i = new talviVexTicketDetails();

                    i.Status = ResStrings.FAILURE;
                    i.StatusDescription = ResErrors.TICKET_NUMBER_IS_REQUIRED;
                    tCallDetails.Add(i);
                    return tCallDetails;
                }

                DG.DB.Command oCm = new DG.DB.Command();
                oCm.SetProcedure("[DHD_GetTicket]");
                oCm.AddString("@CallNumber", ticketNumber);
                DG.DB.Results oResults;

                var ticketDetails = new talviVexTicketDetails();
                // A false return yields TICKET_NUMBER_NOT_ON_FILE. A true return with no header
                // row still yields SUCCESS with the header fields left unset, as long as no
                // exception occurs.
                if (DG.DB.Connection.ExecuteCommandWithRs(oCm, out oResults)) {
                    if (oResults.HasMoreRecords()) {
                        bool foundBillCode = false;
                        bool foundQueue = false;
                        bool foundEquipDescr = false;
                        bool foundItemNbr = false;
                        bool foundItemDescr = false;
                        // Scans column names for five optional columns so that reading them is
                        // skipped when they are absent. The scan stops early once all five are
                        // found, or after the last column. For example, a result with only
                        // BillCode and QueueNumber sets those two flags and checks every column.
                        int cnt = oResults.ColumnCount();
                        int fld = 0;
                        while (!(foundBillCode && foundQueue && foundEquipDescr && foundItemNbr && foundItemDescr) && fld < cnt) {
                            if (oResults.FieldName(fld) == "BillCode") foundBillCode = true;
                            if (oResults.FieldName(fld) == "QueueNumber") foundQueue = true;
                            if (oResults.FieldName(fld) == "EquipDescription") foundEquipDescr = true;
                            if (oResults.FieldName(fld) == "ItemNumber") foundItemNbr = true;
                            if (oResults.FieldName(fld) == "ItemDescription") foundItemDescr = true;
                            ++fld;
                        }
                        // Every header field comes from the current row only. MoveNext is never
                        // called on this result set, so any rows after the first are ignored.
                        ticketDetails.Problems = oResults.NZFieldValueString("Problems");
                        ticketDetails.Repairs = oResults.NZFieldValueString("Repairs");
                        ticketDetails.TicketDescription = oResults.NZFieldValueString("TicketDescription");
                        ticketDetails.CustomerNumber = oResults.NZFieldValueString("CustomerNumber");
                        ticketDetails.CustomerName = oResults.NZFieldValueString("CustomerName");
                        ticketDetails.CustomerAddress = oResults.NZFieldValueString("CustomerAddress");
                        ticketDetails.CustomerCity = oResults.NZFieldValueString("CustomerCity");
                        ticketDetails.CustomerState = oResults.NZFieldValueString("CustomerState");
                        ticketDetails.CustomerZip = oResults.NZFieldValueString("CustomerZip");
                        ticketDetails.BillToCustomerNumber = oResults.NZFieldValueString("BillToCustomerNumber");
                        ticketDetails.BillToName = oResults.NZFieldValueString("BillToName");
                        ticketDetails.BillToAddress = oResults.NZFieldValueString("BillToAddress");
                        ticketDetails.BillToCity = oResults.NZFieldValueString("BillToCity");
                        ticketDetails.BillToState = oResults.NZFieldValueString("BillToState");
                        ticketDetails.BillToZip = oResults.NZFieldValueString("BillToZip");
                        ticketDetails.ContactNumber = oResults.NZFieldValueString("ContactNumber");
                        ticketDetails.ContactEmail = oResults.NZFieldValueString("ContactEmail");
                        ticketDetails.ContactAddress = oResults.NZFieldValueString("ContactAddress");
                        ticketDetails.ContactCity = oResults.NZFieldValueString("ContactCity");
                        ticketDetails.ContactState = oResults.NZFieldValueString("ContactState");
                        ticketDetails.ContactZip = oResults.NZFieldValueString("ContactZip");
                        ticketDetails.ContactMethod = oResults.NZFieldValueString("ContactMethod");
                        ticketDetails.ContactPhone1 = oResults.NZFieldValueString("ContactPhone1");
                        ticketDetails.ContactPhone2 = oResults.NZFieldValueString("ContactPhone2");
                        ticketDetails.ContactFirstName = oResults.NZFieldValueString("ContactFirstName");
                        ticketDetails.ContactLastName = oResults.NZFieldValueString("ContactLastName");
                        ticketDetails.ContactPrefFullName = oResults.NZFieldValueString("ContactPrefFullName");
                        ticketDetails.ContactFax = oResults.NZFieldValueString("ContactFax");
                        ticketDetails.ContactEmailType = oResults.NZFieldValueBool("ContactEmailType");
                        ticketDetails.EquipmentNumber = oResults.NZFieldValueString("EquipmentNumber");
                        ticketDetails.ContractNumber = oResults.NZFieldValueString("ContractNumber");
                        // ContractDetailID and DBFileHeaderID are read as integers and returned as
                        // their decimal strings.
                        ticketDetails.ContractDetailID = oResults.NZFieldValueInt("ContractDetailID").ToString();
                        ticketDetails.TechnicianNumber = oResults.NZFieldValueString("TechnicianNumber");
                        ticketDetails.CallType = oResults.NZFieldValueString("CallType");
                        ticketDetails.CallTypeDescription = oResults.NZFieldValueString("CallTypeDescription");
                        ticketDetails.Priority = oResults.NZFieldValueString("Priority");
                        ticketDetails.CallStatus = oResults.NZFieldValueString("Status");
                        // Null dates leave the property unset. Other dates are written as
                        // year-month-day then 24-hour time. The ':' in a custom format takes the
                        // current culture's time separator.
                        if (!oResults.FieldValueIsNull("Date")) ticketDetails.Date = oResults.FieldValueDateTime("Date").ToString("yyyy-MM-dd HH:mm:ss");
                        ticketDetails.OnHoldDescription = oResults.NZFieldValueString("OnHoldDescription");
                        ticketDetails.OnHoldCode = oResults.NZFieldValueString("OnHoldCode");
                        if (!oResults.FieldValueIsNull("EstStartDate")) ticketDetails.EstStartDate = oResults.FieldValueDateTime("EstStartDate").ToString("yyyy-MM-dd HH:mm:ss");
                        ticketDetails.AddressStreet = oResults.NZFieldValueString("AddressStreet");
                        ticketDetails.AddressCity = oResults.NZFieldValueString("AddressCity");
                        ticketDetails.AddressState = oResults.NZFieldValueString("AddressState");
                        ticketDetails.AddressZip = oResults.NZFieldValueString("AddressZip");
                        ticketDetails.DBFileHeaderID = oResults.NZFieldValueInt("DBFileHeaderID").ToString();
                        ticketDetails.WorkOrderNumber = oResults.NZFieldValueString("WorkOrderNumber");
                        if (!oResults.FieldValueIsNull("ReqDate")) ticketDetails.ReqDate = oResults.FieldValueDateTime("ReqDate").ToString("yyyy-MM-dd HH:mm:ss");
                        ticketDetails.EquipAddress = oResults.NZFieldValueString("EquipAddress");
                        ticketDetails.EquipCity = oResults.NZFieldValueString("EquipCity");
                        ticketDetails.EquipState = oResults.NZFieldValueString("EquipState");
                        ticketDetails.EquipZip = oResults.NZFieldValueString("EquipZip");
                        ticketDetails.EquipCountry = oResults.NZFieldValueString("EquipCountry");
                        if (!oResults.FieldValueIsNull("EquipOfficeOpen")) ticketDetails.EquipOfficeOpen = oResults.FieldValueDateTime("EquipOfficeOpen").ToString("yyyy-MM-dd HH:mm:ss");
                        if (!oResults.FieldValueIsNull("EquipOfficeClose")) ticketDetails.EquipOfficeClose = oResults.FieldValueDateTime("EquipOfficeClose").ToString("yyyy-MM-dd HH:mm:ss");
                        ticketDetails.EquipContact = oResults.NZFieldValueString("EquipContact");
                        ticketDetails.EquipContactPhone = oResults.NZFieldValueString("EquipContactPhone");
                        ticketDetails.EquipContactFax = oResults.NZFieldValueString("EquipContactFax");
                        ticketDetails.EquipLocation = oResults.NZFieldValueString("EquipLocation");
                        ticketDetails.EquipPrimaryNote = oResults.NZFieldValueString("EquipPrimaryNote");
                        ticketDetails.IsTicket = oResults.NZFieldValueBool("IsTicket");
                        ticketDetails.CancelCode = oResults.NZFieldValueString("CancelCode");
                        ticketDetails.CancelCodeDescription = oResults.NZFieldValueString("CancelCodeDescription");
                        ticketDetails.CancelDescription = oResults.NZFieldValueString("CancelDescription");
                        if (!oResults.FieldValueIsNull("CloseDate")) ticketDetails.CloseDate = oResults.FieldValueDateTime("CloseDate").ToString("yyyy-MM-dd HH:mm:ss");
                        // tKVP is a scratch value of the settable KeyValuePair type. Each entry is
                        // copied into a System.Collections.Generic.KeyValuePair because the list
                        // holds that type. AdditionalParameters is created only when a header row
                        // exists.
                        KeyValuePair<String, String> tKVP = new KeyValuePair<String, String>();
                        ticketDetails.AdditionalParameters = new List<System.Collections.Generic.KeyValuePair<String, String>>();
                        // BillCode is added only when its column exists. The other four keys are
                        // always added, with "" when their column is absent. The list therefore
                        // holds four or five entries in a fixed order.
                        if (foundBillCode) {
                            tKVP.Key = "BillCode";
                            tKVP.Value = oResults.NZFieldValueString("BillCode");
                            ticketDetails.AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<String, String>(tKVP.Key, tKVP.Value));
                        }
                        tKVP = new KeyValuePair<String, String>();
                        tKVP.Key = "QueueNumber";
                        tKVP.Value = (foundQueue ? oResults.NZFieldValueString("QueueNumber") : "");
                        ticketDetails.AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<String, String>(tKVP.Key, tKVP.Value));
                        tKVP = new KeyValuePair<String, String>();
                        tKVP.Key = "EquipDescription";
                        tKVP.Value = (foundEquipDescr ? oResults.NZFieldValueString("EquipDescription") : "");
                        ticketDetails.AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<String, String>(tKVP.Key, tKVP.Value));
                        tKVP = new KeyValuePair<String, String>();
                        tKVP.Key = "ItemNumber";
                        tKVP.Value = (foundItemNbr ? oResults.NZFieldValueString("ItemNumber") : "");
                        ticketDetails.AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<String, String>(tKVP.Key, tKVP.Value));
                        tKVP = new KeyValuePair<String, String>();
                        tKVP.Key = "ItemDescription";
                        tKVP.Value = (foundItemDescr ? oResults.NZFieldValueString("ItemDescription") : "");
                        ticketDetails.AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<String, String>(tKVP.Key, tKVP.Value));
                    }
                    // Moves on to the labor result set. LaborArray is assigned only when that set
                    // has rows, and otherwise keeps the value the new object gave it.
                    oResults.NextResults();
                    if (oResults.HasMoreRecords()) {
                        var tLabors = new TALVIVEXTicketDetailsLabor();
                        // Advances with MoveNext after each labor row. LaborDetailID is read
                        // without a null check, while the other columns are guarded.
                        while (oResults.HasMoreRecords()) {
                            var item2 = new talviVexTicketDetailsLabor();
                            item2.LaborDetailID = oResults.FieldValueInt("LaborDetailID");
                            if (!oResults.FieldValueIsNull("TechnicianNumber")) item2.TechnicianNumber = oResults.FieldValueString("TechnicianNumber");
                            if (!oResults.FieldValueIsNull("Technician")) item2.Technician = oResults.FieldValueString("Technician");
                            if (!oResults.FieldValueIsNull("ActivityCode")) item2.ActivityCode = oResults.FieldValueString("ActivityCode");
                            if (!oResults.FieldValueIsNull("ActivityCodeDescription")) item2.ActivityCodeDescription = oResults.FieldValueString("ActivityCodeDescription");
                            if (!oResults.FieldValueIsNull("StartDatetime")) item2.StartDatetime = oResults.FieldValueDateTime("StartDatetime");
                            if (!oResults.FieldValueIsNull("EndDatetime")) item2.EndDatetime = oResults.FieldValueDateTime("EndDatetime");
                            if (!oResults.FieldValueIsNull("Remarks")) item2.Remarks = oResults.FieldValueString("Remarks");
                            if (!oResults.FieldValueIsNull("Notes")) item2.Notes = oResults.FieldValueString("Notes");
                            tLabors.Add(item2);
                            oResults.MoveNext();
                        }
                        ticketDetails.LaborArray = tLabors;
                    }
                    ticketDetails.Status = ResStrings.SUCCESS;
                    ticketDetails.StatusDescription = string.Empty;
                    tCallDetails.Add(ticketDetails);
                } else {
                    var item3 = new talviVexTicketDetails();
                    item3.Status = ResStrings.FAILURE;
                    item3.StatusDescription = ResErrors.TICKET_NUMBER_NOT_ON_FILE;
                    tCallDetails.Add(item3);
                }
            } catch (Exception ex) {
                // Any partly filled ticket from the try is discarded. The caller gets a fresh
                // FAILURE entry holding the exception message.
                var ticketDetails = new talviVexTicketDetails();
                ticketDetails.Status = ResStrings.FAILURE;
                ticketDetails.StatusDescription = ex.Message;
                tCallDetails.Add(ticketDetails);
            }finally {
                DBUtils.CloseConnection();
            }
            return tCallDetails;
        }

        /// <summary>
        /// Looks up the stored path and file name for DBFileID, builds the on-disk name from them,
        /// reads that file and returns its bytes as Base64 in the single entry.
        /// </summary>
        public TALVIVEXAttachmentDetail TALVIVEXAttachmentDetail(string pgmid, string userid, string password, string dataBaseInstance, int DBFileID) {
            string dbName = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            var tAttachment = new TALVIVEXAttachmentDetail();
            // The entry is added first, so each return below hands back the same object with its
            // status filled in.
            var attachmentDetails = new talviVexAttachmentDetail();
            tAttachment.Add(attachmentDetails);
            try {
                // Rights are checked in their own try, so a rights failure returns before DBFileID
                // is examined. This try has no finally, so the catch closes the connection itself.
                DBUtils.ValidateRights(new AuthInfo {
                    User = userid,
                    CompanyID = dbName,
                    Password = password,
                    Version = "8.5.0"
                }, "TALVIVEXAttachmentDetail", (int)DBUtils.RightsCode.ViewRights, true);
            } catch (Exception ex) {
                attachmentDetails.Status = ResStrings.FAILURE;
                attachmentDetails.StatusDescription = ex.Message;
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                return tAttachment;
            }

            try {
                // Zero or negative ids are rejected. This return is inside the try whose finally
                // closes the connection.
                if (DBFileID <= 0) {
                    attachmentDetails.Status = ResStrings.FAILURE;
                    attachmentDetails.StatusDescription = ResErrors.DBFILEID_IS_REQUIRED;
                    return tAttachment;
                }

                // This outer try has no catch, so exceptions from building or running the command
                // reach the caller after finally closes the connection.
                DG.DB.Command oCm = new DG.DB.Command();
                oCm.SetProcedure("[DHD_GetAttachment]");

                oCm.AddInt("@DBFileID", DBFileID);
                DG.DB.Results oResults;
                if (DG.DB.Connection.ExecuteCommandWithRs(oCm, out oResults)) {
                    // Path and FileName are read from the current row when one exists. A missing
                    // row or an empty value for either gives ATTACHMENT_INFO_MISSING.
                    bool hasRow = oResults.HasMoreRecords();
                    string path = hasRow ? oResults.NZFieldValueString("Path") : string.Empty;
                    string filename = hasRow ? oResults.NZFieldValueString("FileName") : string.Empty;
                    if (path.Length == 0 || filename.Length == 0) {
                        attachmentDetails.Status = ResStrings.FAILURE;
                        attachmentDetails.StatusDescription = ResErrors.ATTACHMENT_INFO_MISSING;
                        return tAttachment;
                    }
                    // The on-disk name is the stored name with "_", the id and "_0" placed before
                    // the extension. For example, Path "D:\Files", FileName "report.pdf" and
                    // DBFileID 42 give "D:\Files\report_42_0.pdf". A name without an extension
                    // simply ends in "_0".
                    string filespec = string.Format("{0}\\{1}_{2}_0{3}", path, Path.GetFileNameWithoutExtension(filename), DBFileID, Path.GetExtension(filename));
                    // Set before the read, so the caller gets the file name even when loading
                    // fails.
                    attachmentDetails.FileName = filename;
                    try {
                        try {
                            // The whole file is loaded into memory and encoded. Base64 grows the
                            // size by about a third, so 3000 bytes become 4000 characters.
                            byte[] attachmentFile = File.ReadAllBytes(filespec);
                            attachmentDetails.AttachmentDocument = Convert.ToBase64String(attachmentFile);
                            attachmentDetails.Status = ResStrings.SUCCESS;
                            attachmentDetails.StatusDescription = string.Empty;
                        } catch (FileNotFoundException fnfex) {
                            attachmentDetails.Status = ResStrings.FAILURE;
                            attachmentDetails.StatusDescription = ResErrors.FILE_NOT_FOUND.Replace("[FILESPEC]", filespec);
                            _oLog.Debug(ResStrings.FILE_NOT_FOUND + ": " + filespec + " - " + fnfex.Message);
                        } catch (Exception dlex) {
                            attachmentDetails.Status = ResStrings.FAILURE;
                            // The [FILESPEC] and [EXCEPTION] tokens in the resource text are
                            // replaced with the built path and the exception message.
                            attachmentDetails.StatusDescription = ResErrors.FILE_LOAD_FAILED.Replace("[FILESPEC]", filespec).Replace("[EXCEPTION]", dlex.Message);
                            _oLog.Debug(ResStrings.FILE_LOAD_FAILURE + ": " + filespec + " - " + dlex.Message);
                        }
                    } catch (Exception ex) {
                        // Catches anything thrown while the inner handlers build their failure
                        // text or log, so such errors still become a FAILURE entry.
                        attachmentDetails.Status = ResStrings.FAILURE;
                        attachmentDetails.StatusDescription = ResErrors.FILE_LOAD_FAILED.Replace("[FILESPEC]", filespec).Replace("[EXCEPTION]", ex.Message);
                        _oLog.Debug(ex.Message);
                    }
                }
            } finally {
                DBUtils.CloseConnection();
            }
            return tAttachment;
        }

        /// <summary>
        /// Runs DHD_GetTicketAttachments and returns one entry. It lists the files linked to the
        /// ticket, along with the ticket number taken from the first row.
        /// </summary>
        public TALVIVEXAttachmentList TALVIVEXAttachmentList(string pgmid, string userid, string password, string dataBaseInstance, string ticketNumber, List<KeyValuePair<String, String>> additionalParameters) {
            string dbName = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            var tAttachmentList = new TALVIVEXAttachmentList();
            // The entry is added to tAttachmentList only at the returns and after the query, not
            // up front, so each exit path adds it explicitly.
            var tList = new talviVexAttachmentList();
            try {
                DBUtils.ValidateRights(new AuthInfo {
                    User = userid,
                    CompanyID = dbName,
                    Password = password,
                    Version = "8.5.0"
                }, "TALVIVEXAttachmentList", (int)DBUtils.RightsCode.ViewRights, true);
            } catch (Exception ex) {
                tList.Status = ResStrings.FAILURE;
                tList.StatusDescription = ex.Message;
                tAttachmentList.Add(tList);
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                return tAttachmentList;
            }

            // Only null or empty is rejected, so a whitespace-only ticket number reaches the
            // procedure. This check sits outside any try/finally, so it closes the connection
            // itself.
            if (string.IsNullOrEmpty(ticketNumber)) {
                tList.Status = ResStrings.FAILURE;
                tList.StatusDescription = ResStrings.FILE_LINK_REQUIRED;
                tAttachmentList.Add(tList);
                DBUtils.CloseConnection();
                return tAttachmentList;
            }

            try {
                DG.DB.Command oCm = new DG.DB.Command();
                oCm.SetProcedure("[DHD_GetTicketAttachments]");
                oCm.AddString("@TicketNumber", ticketNumber);

                DG.DB.Results oResults;
                if (DG.DB.Connection.ExecuteCommandWithRs(oCm, out oResults)) {
                    // The ticket number comes from the first row before the loop. With no rows it
                    // stays unset, yet the status is still SUCCESS with an empty attachment list.
                    if (oResults.HasMoreRecords()) tList.TicketNumber = oResults.FieldValueString("TicketNumber");
                    tList.Status = ResStrings.SUCCESS;
                    tList.StatusDescription = string.Empty;

                    while (oResults.HasMoreRecords()) {
                        // Rows with a null Number are skipped but still advanced past. MoveNext
                        // sits outside the if, so removing it or moving it inside would loop
                        // forever on such a row.
                        if (!oResults.FieldValueIsNull("Number")) {
                            var tmp = new attachmentArray();
                            if (!oResults.FieldValueIsNull("DateTime")) {
                                tmp.LastModificationDate = oResults.FieldValueDateTime("DateTime").ToString("yyyy-MM-dd HH:mm:ss");
                            }
                            // Apart from the two guarded dates and MimeHeader, these columns are
                            // read without null checks.
                            tmp.Number = oResults.FieldValueInt("Number");
                            tmp.Filename = oResults.FieldValueString("FileName");
                            tmp.Description = oResults.FieldValueString("Description");
                            tmp.DBFileLinkID = oResults.FieldValueInt("DBFileLinkID");
                            tmp.Link = oResults.FieldValueString("Link");
                            if (!oResults.FieldValueIsNull("CreateDate")) {
                                tmp.CreateDate = oResults.FieldValueDateTime("CreateDate").ToString("yyyy-MM-dd HH:mm:ss");
                            }
                            tmp.MimeHeader = oResults.NZFieldValueString("MimeHeader");
                            tList.AttachmentArray.Add(tmp);
                        }

                        oResults.MoveNext();
                    }
                } else {
                    // A false command result leaves the attachment list empty and reports
                    // TICKET_NOT_FOUND. CloseResults below runs on this branch as well.
                    tList.Status = ResStrings.FAILURE;
                    tList.StatusDescription = ResStrings.TICKET_NOT_FOUND;
                }

                DG.DB.Connection.CloseResults(oResults);
                tAttachmentList.Add(tList);

            } catch (InvalidOperationException ex) {
                _oLog.Debug(ex.Message);
                throw;
            } catch (Exception ex) {
                _oLog.Debug(ex.Message);
                throw;
            }
            finally {
                DBUtils.CloseConnection();
            }
            return tAttachmentList;
        }
        #endregion
    }
}
