/*
 * Validates and applies an edit to an existing service call (ticket) in one database transaction,
 * and reports the outcome in a one-element result collection instead of throwing. It first checks
 * the caller's rights and the request fields, collecting most problems into one message. A few
 * problems stop processing at once. If nothing is wrong, it runs the main ticket update and then
 * one stored procedure per entry in each change array, in a fixed order, and finishes with a
 * status update. Any exception is rolled back, labelled with the failing step and item position,
 * and turned into a failure result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using log4net;
using SolmeNo;
using SolmeNo.Resources;
using System.Configuration;


namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {


        /// <summary>
        /// Each array parameter may be empty but must not be null: a null array throws when its
        /// Length is read or when it is enumerated, and the outer catch turns that into a failure
        /// result. CloseDate arrives as a string and is parsed only when CancelCode is given.
        /// </summary>
        public TALVIVEXEditTicket4 TALVIVEXEditTicket4
            (string pgmid, string userid, string password, string dataBaseInstance,
                string CallNumber, string ProblemCodes, string ResolutionCodes, string QueueNumber,
                string TechnicianNumber, string EquipmentNumber, string Item, string CustomerNumber,
                string BillToNumber, string ContractNumber, string ContactNumber, string Caller,
                DateTime CallDate, string Description, string CallType, string Priority, string BillCode,
                string Status, string OnHoldCode, DateTime EstStartDate, bool IsTicket, int DBFileHeaderID,
                string CancelCode, string CancelDescription, string CloseDate,
                DHD_AddFile2[] addFileArray, DHD_DeleteFile[] deleteFileArray,
                DHD_NoteAttachment2[] noteAttachmentArray, DHD_UpdateLaborDetail[] updateLaborDetailArray,
                DHD_DeleteLaborDetail[] deleteLaborDetailArray, DHD_LinkNoteToWorkOrder[] linkNoteToWorkOrderArray,
                DHD_LinkNoteToTicket[] linkNoteToTicketArray, DHD_SetHolds[] setHoldsArray, DHD_RemoveHolds[] removeHoldsArray,
                List<KeyValuePair<string, string>> additionalParameters)
        {
            // A blank or whitespace dataBaseInstance falls back to the DefaultDataBaseInstance app
            // setting, so callers may omit it.
            string sDataBaseInstance = String.IsNullOrWhiteSpace(dataBaseInstance) ?
                                           ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            // The result collection holds exactly this one element, added before any check, so
            // every return path, including the early validation returns and the catch, reports
            // through retElement.
            var ret = new TALVIVEXEditTicket4();
            var retElement = new talviVexEditTicket4();
            // Filled only by the TryParse in the CancelCode check and read only when CancelCode is
            // non-blank, so its MinValue start is never sent to the database.
            DateTime closeDateValue = DateTime.MinValue;
            retElement.AddedFiles = new List<talviVexEditTicket3File>();
            retElement.AddedNoteFiles = new List<talviVexEditTicket3NoteFile>();
            ret.Add(retElement);
            try
            {
                // The rights check uses these credentials with the resolved database instance, not
                // the raw parameter, so a blank instance is checked against the configured
                // default.
                var ai = new SolmeNo.AuthInfo();
                ai.User = userid;
                ai.CompanyID = sDataBaseInstance;
                ai.Password = password;
                ai.Version = "8.5.0";

                // Bit mask built with OR: 3 is always requested, 4 is added when there are
                // work-order note links and 8 when there are ticket note links. With both arrays
                // non-empty the mask is 3 | 4 | 8 = 15; with neither it stays 3.
                var requestedRights = 3;
                if (linkNoteToWorkOrderArray.Length > 0)
                    requestedRights |= 4;
                if (linkNoteToTicketArray.Length > 0)
                    requestedRights |= 8;
                DBUtils.ValidateRights(ai, "TALVIVEXEditTicket3", requestedRights, true);

                // Missing required fields end the call at once with a single fixed message, before
                // any lookup runs. CallDate counts as missing when it is DateTime.MinValue, the
                // default for an unset DateTime.
                if (CallDate == DateTime.MinValue ||
                        string.IsNullOrWhiteSpace(BillToNumber) ||
                        string.IsNullOrWhiteSpace(Caller) ||
                        string.IsNullOrWhiteSpace(ContactNumber) ||
                        string.IsNullOrWhiteSpace(CallType) ||
                        string.IsNullOrWhiteSpace(Priority) ||
                        string.IsNullOrWhiteSpace(Status) ||
                        string.IsNullOrWhiteSpace(CallNumber) ||
                        string.IsNullOrWhiteSpace(CustomerNumber)
                   )
                {
                    retElement.Status = ResStrings.FAILURE;
                    retElement.StatusDescription = ResErrors.AT_LEAST_ONE_MISSING_PARAMETER;
                    return ret;
                }
                // Collects every non-fatal problem found below, each prefixed with a newline, so
                // the caller gets all of them in one failure message instead of one per call.
                var sb = new StringBuilder();

                // An unknown status is fatal straight away, unlike most of the lookups below,
                // which are only collected.
                if (!ServiceUtils.CallStatusExists(Status))
                {
                    retElement.Status = ResStrings.FAILURE;
                    retElement.StatusDescription = ResErrors.CALL_STATUS_NOT_FOUND;
                    return ret;
                }
                if(Status.Length > 3) //varchar(3) in the table - we don't want to error but we need the user to know.
                {
                    sb.Append(Environment.NewLine + ResErrors.STATUS_WILL_BE_TRUNCATED);
                }

                if (!ServiceUtils.CallExists(CallNumber))
                {
                    sb.Append(Environment.NewLine + ResErrors.CALL_NUMBER_NOT_FOUND);
                }
                if (!CustomerUtils.CustomerExists(CustomerNumber))
                {
                    sb.Append(Environment.NewLine + ResErrors.CUSTOMER_NOT_FOUND);
                }


                if (!CustomerUtils.CustomerExists(BillToNumber))
                {
                    sb.Append(Environment.NewLine + ResErrors.BILLTO_NOT_FOUND);
                }
                if (!CustomerUtils.ContactExists(ContactNumber))
                {
                    sb.Append(Environment.NewLine + ResErrors.CONTACT_NOT_FOUND);
                }
                if (!ServiceUtils.CallTypeExists(CallType))
                {
                    sb.Append(Environment.NewLine + ResErrors.CALL_TYPE_NOT_FOUND);
                }
                // Technician, contract, problem codes and resolution codes are optional: blank
                // values skip the lookup and are simply not validated.
                if (!string.IsNullOrWhiteSpace(TechnicianNumber))
                {
                    if (!ServiceUtils.TechnicianExists(TechnicianNumber))
                    {
                        sb.Append(Environment.NewLine + ResErrors.TECHNICIAN_NOT_FOUND);
                    }
                }
                if (!ServiceUtils.PriorityExists(Priority))
                {
                    sb.Append(Environment.NewLine + ResErrors.PRIORITY_NOT_FOUND);
                }
                if (EstStartDate == DateTime.MinValue)
                {
                    sb.Append(Environment.NewLine + ResErrors.EST_START_DATE_INVALID);
                }
                
                if (!string.IsNullOrWhiteSpace(ContractNumber))
                {
                    if (!ServiceUtils.ContractExists(ContractNumber))
                    {
                        sb.Append(Environment.NewLine + ResErrors.CONTRACT_NOT_FOUND);
                    }
                }
                if (!string.IsNullOrWhiteSpace(ProblemCodes))
                {
                    if (!ServiceUtils.ProblemCodesExist(ProblemCodes))
                    {
                        sb.Append(Environment.NewLine + ResErrors.PROBLEM_CODE_NOT_FOUND);
                    }
                }
                if (!string.IsNullOrWhiteSpace(ResolutionCodes))
                {
                    if (!ServiceUtils.ResolutionCodesExist(ResolutionCodes))
                    {
                        sb.Append(Environment.NewLine + ResErrors.RESOLUTION_CODE_NOT_FOUND);
                    }
                }
                // A cancel code makes a close date mandatory: the string must be present, must
                // parse, and must not parse to DateTime.MinValue. For example, "2/30/2020" fails
                // TryParse and adds the cancel-date message.
                if (!string.IsNullOrWhiteSpace(CancelCode))
                {

                    if (!ServiceUtils.CancelCodeExists(CancelCode))
                    {
                        sb.Append(Environment.NewLine + ResErrors.CANCEL_CODE_NOT_FOUND);
                    }
                    if (string.IsNullOrWhiteSpace(CloseDate) || !DateTime.TryParse(CloseDate, out closeDateValue) || closeDateValue == DateTime.MinValue)
                    {
                        sb.Append(Environment.NewLine + ResErrors.CALL_CANCEL_DATE_REQUIRED);
                    }
                }

                //Get the additional parameters
                var doNotesExist = false;
                // doNotesExist separates an absent NOTES key from one given with an empty or null
                // value; only when the key is present is @Notes passed, possibly as an empty
                // string.
                var notes = string.Empty;
                if (additionalParameters != null && additionalParameters.Count > 0)
                {
                    foreach (var parameter in additionalParameters)
                    {
                        // Keys are compared upper-cased, so "notes" and "Notes" both match; if the
                        // key repeats, the last value wins because the loop does not stop.
                        if (parameter.Key.ToString().ToUpper() == "NOTES")
                        {
                            doNotesExist = true;
                            notes = (parameter.Value == null) ? string.Empty : parameter.Value;
                        }
                    }
                }

                // Item positions in messages are 1-based: a bad second entry is reported as
                // "addFileArray[2]: ...".
                var i = 1;
                foreach (var file in addFileArray)
                {
                    if (file.DBFileHeaderID <= 0 ||
                        file.DBFileTypeID <= 0 ||
                        file.DBFileLinkTypeID <= 0 ||
                        file.DBFileContentID < 0 ||
                        string.IsNullOrWhiteSpace(file.Filename) ||
                        string.IsNullOrWhiteSpace(file.FileSize) ||
                        string.IsNullOrWhiteSpace(file.NetworkFilePath) ||
                        string.IsNullOrWhiteSpace(file.Path) ||
                        string.IsNullOrWhiteSpace(file.File)
                       )
                    {
                        sb.Append(Environment.NewLine + "addFileArray[" + i + "]: " + ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);
                    }
                    else
                    {
                        // Minimal supported call for updating Work Order is with no new files. So normalize invalid -1 to 0.
                        if (file.DBFileLinkID < 0) file.DBFileLinkID = 0;
                        // These entries are the objects later passed to DHD_AddFile, so the 0 set
                        // here is what goes into the InputOutput parameters.
                        if (file.DBFileID < 0) file.DBFileID = 0;
                    }
                    i++;
                }

                i = 1;
                foreach (var file in deleteFileArray)
                {
                    // Deleting a file needs all three IDs to be positive; nothing else about the
                    // entry is checked.
                    if (file.DBFileHeaderID <= 0 ||
                        file.DBFileLinkID <= 0 ||
                        file.DBFileID <= 0
                       )
                    {
                        sb.Append(Environment.NewLine + "deleteFileArray[" + i + "]: " + ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);
                    }
                    i++;
                }

                i = 1;
                foreach (var file in noteAttachmentArray)
                {
                    // NoteID, NoteDetailID, NumAttachments and DBFileContentID may be 0, but
                    // header and type IDs must be positive.
                    if (file.DBFileHeaderID <= 0 ||
                        file.DBFileTypeID <= 0 ||
                        file.DBFileContentID < 0 ||
                        file.NoteID < 0 ||
                        file.NoteDetailID < 0 ||
                        file.NumAttachments < 0 ||
                        string.IsNullOrWhiteSpace(file.Filename) ||
                        string.IsNullOrWhiteSpace(file.ContentType) ||
                        string.IsNullOrWhiteSpace(file.NetworkFilePath) ||
                        string.IsNullOrWhiteSpace(file.Path) ||
                        string.IsNullOrWhiteSpace(file.File)
                       )
                    {
                        sb.Append(Environment.NewLine + "noteAttachmentArray[" + i + "]: " + ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);
                    }
                    else
                    {
                        if (file.DBFileID < 0) file.DBFileID = 0;
                    }
                    i++;
                }

                i = 1;
                // Lookups for technician and activity code run only when the basic fields are
                // present, so a single entry yields either the missing-parameter message or up to
                // three lookup messages, never both.
                foreach (var labor in updateLaborDetailArray)
                {
                    if (labor.LaborDetailID < 0 ||
                        string.IsNullOrWhiteSpace(labor.TechnicianNumber) ||
                        string.IsNullOrWhiteSpace(labor.ActivityCode)
                       )
                    {
                        sb.Append(Environment.NewLine + "updateLaborDetail[" + i + "]: " + ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);
                    }
                    else
                    {
                        
                        // A labor entry may name a different technician from the ticket-level
                        // TechnicianNumber; each is looked up separately.
                        if (!ServiceUtils.TechnicianExists(labor.TechnicianNumber))
                        {
                            sb.Append(Environment.NewLine + "updateLaborDetail[" + i + "]: " + ResErrors.TECHNICIAN_NOT_FOUND);
                        }
                        if (!ServiceUtils.ActivityCodeExists(labor.ActivityCode))
                        {
                            sb.Append(Environment.NewLine + "updateLaborDetail[" + i + "]: " + ResErrors.ACTIVITY_CODE_NOT_FOUND);
                        }
                        if (labor.StartDateTime == DateTime.MinValue)
                        {
                            sb.Append(Environment.NewLine + "updateLaborDetail[" + i + "]: " + ResErrors.START_DATE_REQUIRED);
                        }
                    }
                    i++;
                }

                i = 1;
                foreach (var labor in deleteLaborDetailArray)
                {
                    // A zero or negative LaborDetailID is reported as missing; otherwise the
                    // detail must belong to this CallNumber, so labor from another call cannot be
                    // deleted through this ticket.
                    if (labor.LaborDetailID <= 0)
                    {
                        sb.Append(Environment.NewLine + "deleteLaborDetail[" + i + "]: " + ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);
                    }
                    else
                    {
                        if (!ServiceUtils.CallLaborExists(CallNumber, labor.LaborDetailID))
                        {
                            sb.Append(Environment.NewLine + "deleteLaborDetail[" + i + "]: " + ResErrors.LABORDETAILID_NOT_FOUND_FOR_CALLNUMBER);
                        }
                    }
                    i++;
                }

                // Note types the calling user may use, keyed by type ID; the value is read as a
                // flag further down. It is looked up once and shared by both note-link loops.
                var permittedNoteTypes = SolmeNo.EncryptionUtils.PermittedNoteTypes(userid);

                i = 1;
                foreach (var note in linkNoteToWorkOrderArray)
                {
                    // Zero IDs pass this check; only negative ones are rejected.
                    if (note.NoteID < 0 || note.NoteDetailID < 0)
                    {
                        sb.Append(Environment.NewLine + "linkNoteArray[" + i + "]: " + ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);
                    }
                    else
                    {
                        // Don't attach a note the user isn't authorized to see.
                        var noteEncryptioninfo = new SolmeNo.NoteEncryptionInfo(note.NoteDetailID, "SCWorkOrderNoteDetails");
                        // A TypeID of -1 skips the permission check; any other type must be among
                        // the caller's permitted types. This check fails the whole call at once
                        // instead of being collected.
                        if (noteEncryptioninfo.TypeID > -1 && !permittedNoteTypes.ContainsKey(noteEncryptioninfo.TypeID))
                        {
                            retElement.Status = ResStrings.FAILURE;
                            retElement.StatusDescription = "linkNoteToWorkOrderArray[" + i + "]: " + ResErrors.USER_NOT_AUTHORIZED_FOR_NOTE_TYPE;
                            return ret;
                        }
                    }
                    i++;
                }

                i = 1;
                foreach (var note in linkNoteToTicketArray)
                {
                    // A missing field here is collected, but the loop carries on with this entry,
                    // so the note-type lookup and permission checks below still run for it.
                    if (note.NoteDetailID < 0 || string.IsNullOrWhiteSpace(note.Note) ||
                        string.IsNullOrWhiteSpace(note.NoteType))
                    {
                        sb.Append(Environment.NewLine + "linkNoteToTicketArray[" + i + "]: " + ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);
                    }
                    // An unknown note type ends the call immediately, and any messages collected
                    // so far are not reported.
                    if (!ServiceUtils.NoteTypeExists(note.NoteType))
                    {
                        retElement.Status = ResStrings.FAILURE;
                        retElement.StatusDescription = "linkNoteToTicketArray[" + i + "]: " + ResErrors.INVALID_NOTE_TYPE;
                        return ret;
                    }
                    // The trimmed UserID is stored back on the entry, so the permission lookup,
                    // the encryption info and the later DHD_UpdateCallNote call all use the same
                    // value. A null UserID throws here and comes back as a failure result.
                    note.UserID = note.UserID.Trim();
                    // Two permission sets apply to each entry: the caller's (permittedNoteTypes)
                    // and those of the user recorded on the note. The type must appear in both.
                    var permittedUserIDNoteTypes = SolmeNo.EncryptionUtils.PermittedNoteTypes(note.UserID);
                    // Resolves the requested note type name to a TypeID for the note's user; that
                    // TypeID drives both permission checks and the encryption choice.
                    var NoteTypeEncrypt = new SolmeNo.NoteEncryptionInfo(note.NoteType, note.UserID, permittedUserIDNoteTypes);

                    // If the userid we're using to add the note isn't permitted to view the encrypted note then they can't edit it.
                    // Similarly, if the note type isn't even permitted for this user then there's no point in doing any more processing.
                    if (!permittedNoteTypes.ContainsKey(NoteTypeEncrypt.TypeID) || !permittedUserIDNoteTypes.ContainsKey(NoteTypeEncrypt.TypeID))
                    {
                        retElement.Status = ResStrings.FAILURE;
                        retElement.StatusDescription = "linkNoteToTicketArray[" + i + "]: " + ResErrors.USER_NOT_AUTHORIZED_FOR_NOTE_TYPE;
                        return ret;
                    }
                    // co-opt the decryption function to see if this note can be edited.
                    var noteEncryptioninfo = new SolmeNo.NoteEncryptionInfo(note.NoteDetailID, "SCCallNoteDetails");
                    // Only linking to an already existing note.
                    if (noteEncryptioninfo.TypeID > -1)
                    {
                        // When the note detail already exists with a type, its current type must
                        // also be permitted for both users, so a note cannot be moved out of a
                        // type either user is not allowed to see.
                        if (!permittedNoteTypes.ContainsKey(noteEncryptioninfo.TypeID) || !permittedUserIDNoteTypes.ContainsKey(noteEncryptioninfo.TypeID))
                        {
                            retElement.Status = ResStrings.FAILURE;
                            retElement.StatusDescription = "linkNoteToTicketArray[" + i + "]: " + ResErrors.USER_NOT_AUTHORIZED_FOR_NOTE_TYPE;
                            return ret;
                        }
                    }
                    // The flag stored for this type decides whether the text is encrypted. The
                    // encrypted text replaces note.Note on the entry, so DHD_UpdateCallNote later
                    // stores the encrypted form.
                    if (permittedUserIDNoteTypes[NoteTypeEncrypt.TypeID])
                    {
                        var thenote = new NoteDetailEncryptor(NoteTypeEncrypt);
                        note.Note = thenote.Encrypt(note.Note);
                    }
                    i++;
                }

                i = 1;
                foreach (var hold in setHoldsArray)
                {
                    // Both DateTime.MinValue and DateTime.MaxValue count as an unset hold date.
                    if (hold.SetHoldDate == DateTime.MinValue || hold.SetHoldDate == DateTime.MaxValue)
                    {
                        sb.Append(Environment.NewLine + "setHoldsArry[" + i + "]: " + ResErrors.DATE_TIME_IS_REQUIRED);
                    }
                    if (string.IsNullOrWhiteSpace(hold.OnHoldCodeNumber))
                    {
                        sb.Append(Environment.NewLine + "setHoldsArry[" + i + "]: " + ResErrors.ONHOLD_CODE_REQUIRED);
                    }
                    else
                    {
                        
                        // An unknown hold code is fatal at once and the message does not carry the
                        // item position, unlike the collected hold messages.
                        if (!ServiceUtils.OnHoldCodeExists(hold.OnHoldCodeNumber))
                        {
                            retElement.Status = ResStrings.FAILURE;
                            retElement.StatusDescription = ResErrors.ONHOLD_CODE_NOT_FOUND;
                            return ret;
                        }
                    }
                    i++;
                }

                i = 1;
                foreach (var hold in removeHoldsArray)
                {
                    // Only the code is checked for a hold release; ReleaseHoldDate is passed on as
                    // given.
                    if (string.IsNullOrWhiteSpace(hold.OnHoldCodeNumber))
                    {
                        sb.Append(Environment.NewLine + "removeHoldsArry[" + i + "]: " + ResErrors.ONHOLD_CODE_REQUIRED);
                    }
                    i++;
                }


                // Any collected problem fails the call here, before a transaction is opened, so
                // validation failures never write anything.
                if (sb.Length > 0)
                {
                    retElement.Status = ResStrings.FAILURE;
                    retElement.StatusDescription = "Parameter issues: " + sb.ToString();
                    return ret;
                }

                // errStep and i identify the failing item for the rollback message. errStep stays
                // null while only the main DHD_EditTicket call has run.
                string errStep = null;
                // Everything up to CommitTrans, including the per-array procedures, belongs to
                // this one named transaction; the same name is used for commit and rollback.
                DG.DB.Connection.BeginTrans("TALVIVEXEditTicket4");
                try
                {
                    var dbc = new DG.DB.Command();
                    dbc.SetProcedure("[DHD_EditTicket]");
                    dbc.AddString("@CallNumber", CallNumber);
                    dbc.AddString("@UserID", userid);
                    dbc.AddString("@ProblemCodes", ProblemCodes);
                    dbc.AddString("@ResolutionCodes", ResolutionCodes);
                    // Optional values are added only when non-blank, so the procedure gets no
                    // parameter at all for them rather than an empty string.
                    if (!string.IsNullOrWhiteSpace(QueueNumber))
                    {
                        dbc.AddString("@QueueNumber", QueueNumber);
                    }
                    if (!string.IsNullOrWhiteSpace(TechnicianNumber))
                    {
                        dbc.AddString("@TechnicianNumber", TechnicianNumber);
                    }
                    if (!string.IsNullOrWhiteSpace(EquipmentNumber))
                    {
                        dbc.AddString("@EquipmentNumber", EquipmentNumber);
                    }
                    if (!string.IsNullOrWhiteSpace(Item))
                    {
                        dbc.AddString("@Item", Item);
                    }
                    dbc.AddString("@CustomerNumber", CustomerNumber);
                    dbc.AddString("@BillToNumber", BillToNumber);
                    if (!string.IsNullOrWhiteSpace(ContractNumber))
                    {
                        dbc.AddString("@ContractNumber", ContractNumber);
                    }
                    dbc.AddString("@ContactNumber", ContactNumber);
                    dbc.AddString("@Caller", Caller);
                    dbc.AddDateTime("@Date", CallDate);
                    dbc.AddString("@Description", Description);
                    dbc.AddString("@CallType", CallType);
                    dbc.AddString("@Priority", Priority);
                    dbc.AddString("@Status", Status);
                    if (!string.IsNullOrWhiteSpace(BillCode))
                    {
                        dbc.AddString("@BillCode", BillCode);
                    }
                    if (!string.IsNullOrWhiteSpace(OnHoldCode))
                    {
                        dbc.AddString("@OnHoldCode", OnHoldCode);
                    }
                    dbc.AddDateTime("@EstStartDate", EstStartDate);
                    dbc.AddBool("@IsTicket", IsTicket);
                    dbc.AddInt("@DBFileHeaderID", DBFileHeaderID);
                    if (!string.IsNullOrWhiteSpace(CancelCode))
                    {
                        dbc.AddString("@CancelCode", CancelCode);
                    }
                    if (!string.IsNullOrWhiteSpace(CancelDescription))
                    {
                        dbc.AddString("@CancelDescription", CancelDescription);
                    }
                    // Paired with the earlier CancelCode check, which has made sure closeDateValue
                    // parsed to a real date before this point.
                    if (!string.IsNullOrWhiteSpace(CancelCode))
                    {
                        dbc.AddDateTime("@CloseDate", closeDateValue);
                    }

                    //Pass additional parameters
                    if (doNotesExist)
                    {
                        dbc.AddString("@Notes", notes);
                    }

                    // The main ticket row is updated first; the file, labor, note and hold changes
                    // follow in a fixed order, and the status update runs last.
                    DG.DB.Connection.ExecuteCommand(dbc);

                    // errStep is set before each loop and i counts from 1 and goes up at the end
                    // of each item, so a failure on the third file is reported as
                    // "addFileArray[3]".
                    errStep = "addFileArray";
                    i = 1;
                    foreach (var file in addFileArray)
                    {
                        dbc = new DG.DB.Command();
                        dbc.SetProcedure("[DHD_AddFile]");
                        // InputOutput parameters send the incoming IDs (negative ones already set
                        // to 0) and carry back the values the procedure leaves in them, which are
                        // read out after execution.
                        dbc.AddInt("@DBFileHeaderID", file.DBFileHeaderID, DG.DB.Command.ParameterDirection.InputOutput);
                        dbc.AddInt("@DBFileLinkID", file.DBFileLinkID, DG.DB.Command.ParameterDirection.InputOutput);
                        dbc.AddInt("@DBFileID", file.DBFileID, DG.DB.Command.ParameterDirection.InputOutput);
                        dbc.AddInt("@DBFileTypeID", file.DBFileTypeID);
                        dbc.AddInt("@DBFileLinkTypeID", file.DBFileLinkTypeID);
                        dbc.AddString("@CallNumber", CallNumber);
                        dbc.AddString("@Filename", file.Filename);
                        dbc.AddString("@Description", file.Description);
                        dbc.AddString("@UploadComputer", file.UploadComputer);
                        dbc.AddString("@UploadPath", file.UploadPath);
                        dbc.AddString("@ContentType", file.ContentType);
                        dbc.AddString("@FileSize", file.FileSize);
                        dbc.AddInt("@DBFileContentID", file.DBFileContentID);
                        dbc.AddString("@NetworkFilePath", file.NetworkFilePath);
                        dbc.AddString("@CreatorID", userid);
                        dbc.AddString("@UpdatorID", userid);
                        DG.DB.Connection.ExecuteCommand(dbc);
                        var newFile = new talviVexEditTicket3File();
                        // The returned IDs, not the request values, go into AddedFiles, so the
                        // caller learns the IDs the database assigned; the other fields are copied
                        // from the request.
                        newFile.DBFileHeaderID = dbc.NZParameterInt("@DBFileHeaderID");
                        newFile.DBFileLinkID = dbc.NZParameterInt("@DBFileLinkID");
                        newFile.DBFileID = dbc.NZParameterInt("@DBFileID");
                        newFile.DBFileTypeID = file.DBFileTypeID;
                        newFile.Filename = file.Filename;
                        newFile.Description = file.Description;
                        newFile.UploadComputer = file.UploadComputer;
                        newFile.UploadPath = file.UploadPath;
                        newFile.ContentType = file.ContentType;
                        newFile.FileSize = file.FileSize;
                        newFile.DBFileContentID = file.DBFileContentID;
                        newFile.NetworkFilePath = file.NetworkFilePath;
                        retElement.AddedFiles.Add(newFile);
                        // Needs the DBFileID returned by the procedure, so it can only run after
                        // ExecuteCommand and the read-back above.
                        SolmeNo.Utils.MoveFile(file.Path, file.File, newFile.DBFileID);
                        i++;

                    }

                    errStep = "deleteFileArray";
                    i = 1;
                    foreach (var file in deleteFileArray)
                    {
                        dbc = new DG.DB.Command();
                        dbc.SetProcedure("[DBFile_Delete]");
                        dbc.AddInt("@DBFileHeaderID", file.DBFileHeaderID);
                        dbc.AddInt("@DBFileID", file.DBFileID);
                        dbc.AddInt("@DBFileLinkID", file.DBFileLinkID);
                        DG.DB.Connection.ExecuteCommand(dbc);
                        i++;
                    }

                    errStep = "noteAttachmentArry";
                    i = 1;
                    foreach (var file in noteAttachmentArray)
                    {
                        // The header info update runs only for header IDs greater than 1; the
                        // header link and attachment insert below run for every entry.
                        if (file.DBFileHeaderID > 1)
                        {
                            dbc = new DG.DB.Command();
                            dbc.SetProcedure("[DHD_FileHeaderInfoUpdate]");
                            dbc.AddInt("@DBFileHeaderID", file.DBFileHeaderID);
                            dbc.AddInt("@NumAttachments", file.NumAttachments);
                            dbc.AddString("@Description", file.Description);
                            DG.DB.Connection.ExecuteCommand(dbc);
                        }
                        // Ties the file header to this call before the attachment is added under
                        // it.
                        dbc = new DG.DB.Command();
                        dbc.SetProcedure("[DHD_FileHeaderIDUpdate]");
                        dbc.AddString("@CallNumber", CallNumber);
                        dbc.AddInt("@DBFileHeaderID", file.DBFileHeaderID);
                        DG.DB.Connection.ExecuteCommand(dbc);
                        dbc = new DG.DB.Command();
                        dbc.SetProcedure("[DHD_AddNoteAttachment]");
                        // As with added files, the DBFileID read back from this InputOutput
                        // parameter is the one reported in AddedNoteFiles and used to move the
                        // file.
                        dbc.AddInt("@DBFileID", file.DBFileID, DG.DB.Command.ParameterDirection.InputOutput);
                        dbc.AddInt("@DBFileTypeID", file.DBFileTypeID);
                        dbc.AddString("@Filename", file.Filename);
                        dbc.AddString("@ContentType", file.ContentType);
                        dbc.AddString("@FileSize", file.FileSize);
                        dbc.AddInt("@DBFileContentID", file.DBFileContentID);
                        dbc.AddString("@NetworkFilePath", file.NetworkFilePath);
                        dbc.AddString("@CreatorID", userid);
                        dbc.AddString("@UpdatorID", userid);
                        dbc.AddInt("@NoteID", file.NoteID);
                        dbc.AddInt("@NoteDetailID", file.NoteDetailID);
                        DG.DB.Connection.ExecuteCommand(dbc);
                        var newFile = new talviVexEditTicket3NoteFile();
                        newFile.DBFileID = dbc.NZParameterInt("@DBFileID");
                        newFile.NoteID = file.NoteID;
                        newFile.NoteDetailID = file.NoteDetailID;
                        retElement.AddedNoteFiles.Add(newFile);
                        SolmeNo.Utils.MoveFile(file.Path, file.File, newFile.DBFileID);
                        i++;
                    }

                    errStep = "updateLaborArray";
                    i = 1;
                    foreach (var labor in updateLaborDetailArray)
                    {
                        dbc = new DG.DB.Command();
                        dbc.SetProcedure("[DHD_UpdateLaborDetail]");
                        dbc.AddString("@CallNumber", CallNumber);
                        dbc.AddInt("@LaborDetailID", labor.LaborDetailID);
                        dbc.AddString("@TechnicianNumber", labor.TechnicianNumber);
                        dbc.AddString("@ActivityCode", labor.ActivityCode);
                        dbc.AddDateTime("@StartDateTime", labor.StartDateTime);
                        // An EndDateTime of DateTime.MinValue counts as not given, and the
                        // parameter is left off.
                        if (labor.EndDateTime != DateTime.MinValue)
                        {
                            dbc.AddDateTime("@EndDateTime", labor.EndDateTime);
                        }
                        dbc.AddString("@Remarks", labor.Remarks);
                        dbc.AddString("@Notes", labor.Notes);
                        dbc.AddString("@UserID", userid);
                        DG.DB.Connection.ExecuteCommand(dbc);
                        // A ticket note is created from Remarks only when Remarks is non-empty and
                        // the labor entry's own parameters contain ADDCOMMUNICATION set to "true".
                        if (labor.Remarks != null && labor.Remarks.Length > 0)
                        {
                            var doLaborNotesCreate = false;
                            if (labor.aAdditionalParameters != null && labor.aAdditionalParameters.Count > 0)
                            {
                                for (var count = 0; count < labor.aAdditionalParameters.Count; count++)
                                {
                                    if (labor.aAdditionalParameters[count].Key.ToUpper() == "ADDCOMMUNICATION")
                                    {
                                        // Key and value are both compared without regard to case,
                                        // and the last ADDCOMMUNICATION entry decides; a null
                                        // value throws and rolls back the whole edit.
                                        doLaborNotesCreate = labor.aAdditionalParameters[count].Value.ToLower() == "true";
                                    }
                                }
                            }
                            if (doLaborNotesCreate)
                            {
                                dbc = new DG.DB.Command();
                                dbc.SetProcedure("[DHD_InsertTicketNote]");
                                dbc.AddString("@UserID", userid);
                                dbc.AddString("@Note", labor.Remarks);
                                DG.DB.Results results;
                                // The new note's NoteID and NoteDetailID come from the result set
                                // of DHD_InsertTicketNote and are then linked to this call. If no
                                // results come back, the labor update stands but no note is
                                // linked.
                                if (DG.DB.Connection.ExecuteCommandWithRs(dbc, out results))
                                {
                                    var iNoteID = results.NZFieldValueInt("NoteID");
                                    var iNoteDetailID = results.NZFieldValueInt("NoteDetailID");

                                    dbc = new DG.DB.Command();
                                    dbc.SetProcedure("[DHD_LinkNoteToTicket]");
                                    dbc.AddString("@CallNumber", CallNumber);
                                    dbc.AddInt("@NoteDetailID", iNoteDetailID);
                                    dbc.AddInt("@NoteID", iNoteID);
                                    DG.DB.Connection.ExecuteCommand(dbc);
                                }
                            }
                        }
                        i++;
                    }



                    errStep = "deleteLaborArray";
                    i = 1;
                    foreach (var labor in deleteLaborDetailArray)
                    {
                        dbc = new DG.DB.Command();
                        dbc.SetProcedure("[DHD_DeleteLaborDetail]");
                        dbc.AddInt("@LaborDetailID", labor.LaborDetailID);
                        DG.DB.Connection.ExecuteCommand(dbc);
                        i++;
                    }


                    // Work-order notes are linked with the same DHD_LinkNoteToTicket procedure
                    // used for labor communication notes.
                    errStep = "linkNoteArray";
                    i = 1;
                    foreach (var note in linkNoteToWorkOrderArray)
                    {
                        dbc = new DG.DB.Command();
                        dbc.SetProcedure("[DHD_LinkNoteToTicket]");
                        dbc.AddString("@CallNumber", CallNumber);
                        dbc.AddInt("@NoteDetailID", note.NoteDetailID);
                        dbc.AddInt("@NoteID", note.NoteID);
                        DG.DB.Connection.ExecuteCommand(dbc);
                        i++;
                    }
                    errStep = "linkNoteToTicketArray";
                    i = 1;
                    // Sends the note text as prepared during validation, which may already be
                    // encrypted, and records the trimmed note UserID rather than the caller's
                    // userid.
                    foreach (var note in linkNoteToTicketArray)
                    {
                        dbc = new DG.DB.Command();
                        dbc.SetProcedure("[DHD_UpdateCallNote]");
                        dbc.AddInt("@NoteDetailID", note.NoteDetailID);
                        dbc.AddString("@CallNumber", CallNumber);
                        dbc.AddString("@Note", note.Note);
                        dbc.AddString("@NoteType", note.NoteType);
                        dbc.AddString("@UserID", note.UserID);
                        DG.DB.Connection.ExecuteCommand(dbc);
                        i++;
                    }

                    // Holds are set before any are released, so one request can both add and
                    // remove holds on the call.
                    errStep = "setHoldsArray";
                    i = 1;
                    foreach (var hold in setHoldsArray)
                    {
                        dbc = new DG.DB.Command();
                        dbc.SetProcedure("[DHD_CallHoldSet]");
                        dbc.AddString("@CallNumber", CallNumber);
                        dbc.AddString("@OnHoldCode", hold.OnHoldCodeNumber);
                        dbc.AddString("@UserID", userid);
                        dbc.AddDateTime("@SetDate", hold.SetHoldDate);
                        DG.DB.Connection.ExecuteCommand(dbc);
                        i++;
                    }

                    errStep = "releaseHoldsArray";
                    i = 1;
                    foreach (var hold in removeHoldsArray)
                    {
                        dbc = new DG.DB.Command();
                        dbc.SetProcedure("[DHD_CallHoldRelease]");
                        dbc.AddString("@CallNumber", CallNumber);
                        dbc.AddString("@OnHoldCode", hold.OnHoldCodeNumber);
                        dbc.AddString("@UserID", userid);
                        dbc.AddDateTime("@ReleaseDate", hold.ReleaseHoldDate);
                        DG.DB.Connection.ExecuteCommand(dbc);
                        i++;
                    }

                    // Runs after all other changes, with IsNewTicket false because this path edits
                    // an existing ticket.
                    dbc = new DG.DB.Command();
                    dbc.SetProcedure("[DHD_UpdateTicketStatus]");
                    dbc.AddString("@CallNumber", CallNumber);
                    dbc.AddString("@Status", Status);
                    dbc.AddString("@UserID", userid);
                    dbc.AddBool("@IsNewTicket", false);
                    DG.DB.Connection.ExecuteCommand(dbc);



                    // Success is recorded only after the commit; any earlier exception skips both.
                    DG.DB.Connection.CommitTrans("TALVIVEXEditTicket4");
                    retElement.Status = ResStrings.SUCCESS;
                }
                catch (Exception e)
                {
                    // Rolls back before rethrowing, so none of the procedure calls made so far
                    // remain. The new exception goes to the outer catch, which puts its message
                    // into the result.
                    DG.DB.Connection.RollbackTrans("TALVIVEXEditTicket4");
                    if (errStep == null)
                    {
                        throw new ApplicationException("Edit ticket failed: " + e.Message);
                    }
                    // Example: a failure on the second delete entry gives "Edit ticket
                    // deleteFileArray[2] : " followed by the original message.
                    throw new ApplicationException("Edit ticket " + errStep + "[" + i + "] : " + e.Message);
                }


            }
            catch (Exception ex)
            {
                // Every exception, from the rights check, a lookup or the rethrown transaction
                // error, ends here and becomes a failure result instead of reaching the service
                // caller.
                _oLog.Debug(ex.Message);
                retElement.Status = ResStrings.FAILURE;
                retElement.StatusDescription = ex.Message;
            }
            finally
            {
                // Runs on every path, including the early validation returns inside the try, so
                // the connection is closed however the method exits.
                DBUtils.CloseConnection();
            }
            // Reached after success or a caught failure; the early returns inside the try hand
            // back the same collection.
            return ret;
        }


    }
}
