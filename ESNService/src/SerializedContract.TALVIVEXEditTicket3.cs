/*
 * Edits an existing service call (ticket). It authenticates the caller and checks its rights, then
 * validates every scalar parameter and each entry of the child arrays before anything is written.
 * Pick-list and note-permission failures end the request at once, while most other problems are
 * gathered into one newline-separated message so the caller sees them together. The writes run as
 * a fixed sequence of stored procedures inside one named transaction: ticket update, added files,
 * deleted files, note attachments, labor, work-order note links, call notes, holds set, holds
 * released, then the status update. Every path reports through the same one-element result, whose
 * Status, StatusDescription and added-file lists describe the outcome, and the connection is
 * closed in the finally block.
 */
using DG.DB;
using SolmeNo;
using SolmeNo.Resources;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Reflection;
using System.Text;

namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {

        /// <summary>
        /// Array entries are numbered from 1 in every message. CloseDate arrives as text and is
        /// parsed only when CancelCode is given. A DateTime.MinValue in CallDate, EstStartDate or a
        /// labor start time is treated as not supplied. The returned collection holds the single
        /// item added below, and callers must read its Status rather than expect exceptions,
        /// because the outer catch turns any exception into a failure entry.
        /// </summary>
        public TALVIVEXEditTicket3 TALVIVEXEditTicket3(string pgmid, string userid, string password,
            string dataBaseInstance, string CallNumber, string ProblemCodes, string ResolutionCodes, string QueueNumber, 
            string TechnicianNumber, string EquipmentNumber, string Item, string CustomerNumber, string BillToNumber, 
            string ContractNumber, string ContactNumber, string Caller, DateTime CallDate, string Description, 
            string CallType, string Priority, string BillCode, string Status, string OnHoldCode, 
            DateTime EstStartDate, bool IsTicket, int DBFileHeaderID, string CancelCode, string CancelDescription, string CloseDate,
            DHD_AddFile2[] addFileArray, DHD_DeleteFile[] deleteFileArray, DHD_NoteAttachment2[] noteAttachmentArray,
            DHD_UpdateLaborDetail[] updateLaborDetailArray,
            DHD_LinkNoteToWorkOrder[] linkNoteToWorkOrderArray, DHD_LinkNoteToTicket[] linkNoteToTicketArray,
            DHD_SetHolds[] setHoldsArray, DHD_RemoveHolds[] removeHoldsArray,
            List<KeyValuePair<string, string>> additionalParameters)
        {
            // A blank database instance falls back to the DefaultDataBaseInstance app setting, so
            // the company used for authentication can come from configuration rather than from the
            // caller.
            string companyID = string.IsNullOrWhiteSpace(dataBaseInstance) ?
                System.Configuration.ConfigurationManager.AppSettings.Get("DefaultDataBaseInstance") : dataBaseInstance;

            TALVIVEXEditTicket3 returnValues = new TALVIVEXEditTicket3();

            // The result item is created and added to returnValues before the try, so every early
            // return and the catch path report through this same object.
            talviVexEditTicket3 retItem = new talviVexEditTicket3();
            // searchDate receives the parsed CloseDate during cancel-code validation and is later
            // sent as @CloseDate. Outside that case it stays at MinValue and is not sent.
            DateTime searchDate = DateTime.MinValue;

            // Both lists start empty, so a call that adds no files still returns non-null lists.
            retItem.AddedFiles = new List<talviVexEditTicket3File>();
            retItem.AddedNoteFiles = new List<talviVexEditTicket3NoteFile>();
            returnValues.Add(retItem);

            try
            {
                // assign values from parameters to AuthInfo struct
                AuthInfo authinfo = new AuthInfo();
                authinfo.User = userid;
                authinfo.CompanyID = companyID;
                authinfo.Password = password;
                authinfo.Version = "8.5.0";

                // check programmer rights
                Int16 actions = 1 + 2;
                // The rights mask starts at 3 and grows with each non-empty link array. With both
                // link arrays non-empty it becomes 1 + 2 + 4 + 8 = 15; with only work-order links
                // it is 7. The same caller is therefore checked against different rights depending
                // on whether it sends notes to link.
                if (linkNoteToWorkOrderArray.Length > 0)
                {
                    actions += 4;
                }
                if (linkNoteToTicketArray.Length > 0)
                {
                    actions += 8;
                }
                DBUtils.ValidateRights(authinfo, "TALVIVEXEditTicket3", actions, true);

                // check for missing parameters
                if (CallDate == DateTime.MinValue || string.IsNullOrWhiteSpace(BillToNumber) || string.IsNullOrWhiteSpace(Caller) 
                    || string.IsNullOrWhiteSpace(ContactNumber) || string.IsNullOrWhiteSpace(CallType) || string.IsNullOrWhiteSpace(Priority) 
                    || string.IsNullOrWhiteSpace(Status) || string.IsNullOrWhiteSpace(CallNumber) || string.IsNullOrWhiteSpace(CustomerNumber))
                {
                    // Nine values are required together, and a MinValue CallDate counts as
                    // missing. The failure returns at once with a generic message that does not
                    // say which value was missing.
                    retItem.Status = ResStrings.FAILURE;
                    retItem.StatusDescription = ResErrors.AT_LEAST_ONE_MISSING_PARAMETER;

                    return returnValues;
                }

                // From here on, sb collects one line per problem. Any text in it, including the
                // status-length message, makes the request fail at the check after the array
                // loops, before the transaction starts.
                StringBuilder sb = new StringBuilder();

                // Check the pick lists first, if a status fail the call and return
                if (!ServiceUtils.CallStatusExists(Status))
                {
                    // An unknown status ends the call at once instead of being collected, so a bad
                    // status hides any other problems in the same request.
                    retItem.Status = ResStrings.FAILURE;
                    retItem.StatusDescription = ResErrors.CALL_STATUS_NOT_FOUND;
                    return returnValues;
                }

                // status greater than 3 characters just output a warning
                if (Status.Length > 3)
                {
                    // This text goes into sb like every other problem. A status of four or more
                    // characters, for example "OPEN", therefore fails the request at the sb check
                    // rather than passing with only a warning.
                    sb.Append(Environment.NewLine + ResErrors.STATUS_WILL_BE_TRUNCATED);
                }

                // check individual parameters and append information to sb if any problems occur
                if (!ServiceUtils.CallExists(CallNumber))
                {
                    // Unlike the status check, a missing call is only collected. The remaining
                    // checks still run, and all their messages are returned together.
                    sb.Append(Environment.NewLine + ResErrors.CALL_NUMBER_NOT_FOUND);
                }

                if (!CustomerUtils.CustomerExists(CustomerNumber))
                {
                    sb.Append(Environment.NewLine + ResErrors.CUSTOMER_NOT_FOUND);
                }

                // The bill-to number uses the same customer lookup as CustomerNumber, so each must
                // name an existing customer; they may be the same customer or different ones.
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

                // Technician, contract, problem codes and resolution codes are optional. A blank
                // value skips its lookup here and is either left off the ticket update or passed
                // as given.
                if (!string.IsNullOrWhiteSpace(TechnicianNumber) && !ServiceUtils.TechnicianExists(TechnicianNumber))
                {
                    sb.Append(Environment.NewLine + ResErrors.TECHNICIAN_NOT_FOUND);
                }

                if (!ServiceUtils.PriorityExists(Priority))
                {
                    sb.Append(Environment.NewLine + ResErrors.PRIORITY_NOT_FOUND);
                }

                // EstStartDate is not among the required values above, but a MinValue here is
                // still collected as an invalid date, so in practice it must be supplied.
                if (EstStartDate == DateTime.MinValue)
                {
                    sb.Append(Environment.NewLine + ResErrors.EST_START_DATE_INVALID);
                }

                if (!string.IsNullOrWhiteSpace(ContractNumber) && !ServiceUtils.ContractExists(ContractNumber))
                {
                    sb.Append(Environment.NewLine + ResErrors.CONTRACT_NOT_FOUND);
                }

                if (!string.IsNullOrWhiteSpace(ProblemCodes) && !ServiceUtils.ProblemCodesExist(ProblemCodes))
                {
                    sb.Append(Environment.NewLine + ResErrors.PROBLEM_CODE_NOT_FOUND);
                }

                if (!string.IsNullOrWhiteSpace(ResolutionCodes) && !ServiceUtils.ResolutionCodesExist(ResolutionCodes))
                {
                    sb.Append(Environment.NewLine + ResErrors.RESOLUTION_CODE_NOT_FOUND);
                }

                if (!string.IsNullOrWhiteSpace(CancelCode))
                {
                    if (!ServiceUtils.CancelCodeExists(CancelCode))
                    {
                        sb.Append(Environment.NewLine + ResErrors.CANCEL_CODE_NOT_FOUND);
                    }
                    // A cancel code makes CloseDate mandatory: the text must parse to a date other
                    // than MinValue. For example, a cancel code with an empty CloseDate adds the
                    // cancel-date message, while a parseable CloseDate is left in searchDate for
                    // the ticket update.
                    if (string.IsNullOrWhiteSpace(CloseDate) || !DateTime.TryParse(CloseDate, out searchDate) || searchDate == DateTime.MinValue)
                    {
                        sb.Append(Environment.NewLine + ResErrors.CALL_CANCEL_DATE_REQUIRED);
                    }
                }

                // do a check on the addFileArray array
                int ix = 1;
                // Each added file must carry positive header, type and link-type IDs, a
                // non-negative content ID, and all five text fields. ix is the 1-based position
                // used in the messages.
                foreach (var aFile in addFileArray)
                {
                    if (aFile.DBFileHeaderID <= 0 || aFile.DBFileTypeID <= 0 || aFile.DBFileLinkTypeID <= 0
                        || aFile.DBFileContentID < 0 || string.IsNullOrWhiteSpace(aFile.Filename) || string.IsNullOrWhiteSpace(aFile.FileSize) 
                        || string.IsNullOrWhiteSpace(aFile.NetworkFilePath) || string.IsNullOrWhiteSpace(aFile.Path) || string.IsNullOrWhiteSpace(aFile.File))
                    {
                        // The entry is reported under its 1-based index; the second entry, for
                        // example, yields "addFileArray[2]: " followed by the missing-parameter
                        // text. The clamping in the else branch is skipped for such entries.
                        sb.Append(Environment.NewLine + "addFileArray[" + ix.ToString() + "]: " + ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);
                    }
                    else
                    {
                        // For a valid entry, negative link and file IDs are set to zero on the
                        // caller's object. Both are later sent as input-output parameters, and the
                        // values the procedure leaves in them are what the result reports.
                        if (aFile.DBFileLinkID < 0)
                        {
                            aFile.DBFileLinkID = 0;
                        }
                        if (aFile.DBFileID < 0)
                        {
                            aFile.DBFileID = 0;
                        }
                    }
                    ix++;
                }

                // do a check on the deleteFileArry structure
                ix = 1;
                foreach (var aFile in deleteFileArray)
                {
                    // A file to delete needs all three IDs positive; no other field of the entry
                    // is checked.
                    if (aFile.DBFileHeaderID <= 0 || aFile.DBFileLinkID <= 0 || aFile.DBFileID <= 0)
                    {
                        sb.Append(Environment.NewLine + "deleteFileArray[" + ix.ToString() + "]: " + ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);
                    }
                    ix++;
                }

                // do a check on the note attachment structure
                ix = 1;
                foreach (var aFile in noteAttachmentArray)
                {
                    // Note attachments need positive header and type IDs, non-negative content,
                    // note, note-detail and attachment-count values, and five non-blank text
                    // fields.
                    if (aFile.DBFileHeaderID <= 0 || aFile.DBFileTypeID <= 0 || aFile.DBFileContentID < 0
                        || aFile.NoteID < 0 || aFile.NoteDetailID < 0 || aFile.NumAttachments < 0
                        || string.IsNullOrWhiteSpace(aFile.Filename) || string.IsNullOrWhiteSpace(aFile.ContentType)
                        || string.IsNullOrWhiteSpace(aFile.NetworkFilePath) || string.IsNullOrWhiteSpace(aFile.Path) || string.IsNullOrWhiteSpace(aFile.File))
                    {
                        sb.Append(Environment.NewLine + "noteAttachmentArray[" + ix.ToString() + "]: " + ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);
                    }
                    else if (aFile.DBFileID < 0)
                    {
                        // As with added files, a negative DBFileID on a valid entry becomes zero
                        // before it is sent as an input-output parameter.
                        aFile.DBFileID = 0;
                    }
                    ix++;
                }

                // do a check on updateLaborArry structure
                ix = 1;
                foreach (var aLabor in updateLaborDetailArray)
                {
                    // A labor entry needs a non-negative LaborDetailID, a technician and an
                    // activity code. The lookups and the start-time test run only when those are
                    // present, so one entry can add up to three messages.
                    if (aLabor.LaborDetailID < 0 || string.IsNullOrWhiteSpace(aLabor.TechnicianNumber) || string.IsNullOrWhiteSpace(aLabor.ActivityCode))
                    {
                        sb.Append(Environment.NewLine + "updateLaborDetail[" + ix.ToString() + "]: " + ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);
                    }
                    else
                    {
                        if (!ServiceUtils.TechnicianExists(aLabor.TechnicianNumber))
                        {
                            sb.Append(Environment.NewLine + "updateLaborDetail[" + ix.ToString() + "]: " + ResErrors.TECHNICIAN_NOT_FOUND);
                        }
                        if (!ServiceUtils.ActivityCodeExists(aLabor.ActivityCode))
                        {
                            sb.Append(Environment.NewLine + "updateLaborDetail[" + ix.ToString() + "]: " + ResErrors.ACTIVITY_CODE_NOT_FOUND);
                        }
                        if (aLabor.StartDateTime == DateTime.MinValue)
                        {
                            sb.Append(Environment.NewLine + "updateLaborDetail[" + ix.ToString() + "]: " + ResErrors.START_DATE_REQUIRED);
                        }
                    }
                    ix++;
                }

                // do a check on linkNoteToWorkOrderArray structure
                var permittedNoteTypes = EncryptionUtils.PermittedNoteTypes(userid);

                // permittedNoteTypes is fetched once for the calling user. It and the per-note
                // dictionary below share the same shape: a key means the user may use that note
                // type, and the value for the note user's type is read below to decide encryption.
                ix = 1;
                foreach (var aLinkNoteToWorkOrder in linkNoteToWorkOrderArray)
                {
                    if (aLinkNoteToWorkOrder.NoteID < 0 || aLinkNoteToWorkOrder.NoteDetailID < 0)
                    {
                        sb.Append(Environment.NewLine + "linkNoteArray[" + ix.ToString() + "]: " + ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);
                    }
                    else
                    {
                        // check if the user has the rights to the note detail that they are trying to link
                        var workOrderNoteEncryptInfo = new NoteEncryptionInfo(aLinkNoteToWorkOrder.NoteDetailID, "SCWorkOrderNoteDetails");

                        // NoteEncryptionInfo reads the detail's current type from the work-order
                        // note table. A TypeID of -1 or below skips the permission test; an
                        // unpermitted type ends the request immediately rather than being
                        // collected.
                        if (workOrderNoteEncryptInfo.TypeID > -1 && !permittedNoteTypes.ContainsKey(workOrderNoteEncryptInfo.TypeID)) 
                        {
                            retItem.Status = ResStrings.FAILURE;
                            retItem.StatusDescription = "linkNoteToWorkOrderArray[" + ix.ToString() + "]: " + ResErrors.USER_NOT_AUTHORIZED_FOR_NOTE_TYPE;
                            return returnValues;
                        }
                    }
                    ix++;
                }

                // do a check on linkNoteToTicketArray structure
                ix = 1;
                // For each ticket note, both the calling user and the user named on the note must
                // be permitted the requested type. When the detail already exists, they must also
                // be permitted its current type. Any of these failures returns at once, whereas
                // missing fields only go into sb.
                foreach (var aLinkNoteToTicket in linkNoteToTicketArray)
                {
                    if (aLinkNoteToTicket.NoteDetailID < 0 || string.IsNullOrWhiteSpace(aLinkNoteToTicket.Note) 
                        || string.IsNullOrWhiteSpace(aLinkNoteToTicket.NoteType))
                    {
                        sb.Append(Environment.NewLine + "linkNoteToTicketArray[" + ix.ToString() + "]: " + ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);
                    }

                    // The note type is looked up even when the entry was just reported for missing
                    // fields.
                    if (!ServiceUtils.NoteTypeExists(aLinkNoteToTicket.NoteType))
                    {
                        retItem.Status = ResStrings.FAILURE;
                        retItem.StatusDescription = "linkNoteToTicketArray[" + ix.ToString() + "]: " + ResErrors.INVALID_NOTE_TYPE;
                        return returnValues;
                    }

                    // UserID is trimmed on the caller's object, so the permission lookup below and
                    // the call-note update in step 7 both use the trimmed value.
                    aLinkNoteToTicket.UserID = aLinkNoteToTicket.UserID.Trim();

                    // both the caller and the note's user must have rights to the note type
                    var noteUserPermittedNoteTypes = EncryptionUtils.PermittedNoteTypes(aLinkNoteToTicket.UserID);
                    var callNoteEncryptInfo = new NoteEncryptionInfo(aLinkNoteToTicket.NoteType, aLinkNoteToTicket.UserID, noteUserPermittedNoteTypes);

                    // Both dictionaries must contain the resolved type. Because a failure returns
                    // here, the indexer used for the encryption decision below can rely on the key
                    // being present.
                    if (!permittedNoteTypes.ContainsKey(callNoteEncryptInfo.TypeID) || !noteUserPermittedNoteTypes.ContainsKey(callNoteEncryptInfo.TypeID))
                    {
                        retItem.Status = ResStrings.FAILURE;
                        retItem.StatusDescription = "linkNoteToTicketArray[" + ix.ToString() + "]: " + ResErrors.USER_NOT_AUTHORIZED_FOR_NOTE_TYPE;
                        return returnValues;
                    }

                    // if the note detail already exists, both must also have rights to its current type
                    var existingNoteEncryptInfo = new NoteEncryptionInfo(aLinkNoteToTicket.NoteDetailID, "SCCallNoteDetails");

                    // For a detail already in the call note table, both users also need rights to
                    // the type it has now. Moving a note out of a type the note user lacks is
                    // refused even if the new type is permitted.
                    if (existingNoteEncryptInfo.TypeID > -1)
                    {
                        if (!permittedNoteTypes.ContainsKey(existingNoteEncryptInfo.TypeID) || !noteUserPermittedNoteTypes.ContainsKey(existingNoteEncryptInfo.TypeID))
                        {
                            retItem.Status = ResStrings.FAILURE;
                            retItem.StatusDescription = "linkNoteToTicketArray[" + ix.ToString() + "]: " + ResErrors.USER_NOT_AUTHORIZED_FOR_NOTE_TYPE;
                            return returnValues;
                        }
                    }

                    // Encrypt the note detail if it is one of the encrypted types
                    if (noteUserPermittedNoteTypes[callNoteEncryptInfo.TypeID])
                    {
                        // When the note user's flag for the type is true, the Note text is
                        // replaced in place with its encrypted form during validation, so step 7
                        // writes the encrypted text. This happens before the sb check, so a
                        // request rejected later still leaves the caller's objects changed.
                        NoteDetailEncryptor noteEncryptor = new NoteDetailEncryptor(callNoteEncryptInfo);
                        aLinkNoteToTicket.Note = noteEncryptor.Encrypt(aLinkNoteToTicket.Note);
                    }

                    ix++;
                }

                // setHoldsArry structure
                ix = 1;
                foreach (var sHold in setHoldsArray)
                {
                    // Both DateTime.MinValue and DateTime.MaxValue are treated as no date for a
                    // hold being set.
                    if (sHold.SetHoldDate == DateTime.MinValue || sHold.SetHoldDate == DateTime.MaxValue)
                    {
                        sb.Append(Environment.NewLine + "setHoldsArry[" + ix.ToString() + "]: " + ResErrors.DATE_TIME_IS_REQUIRED);
                    }

                    if (string.IsNullOrWhiteSpace(sHold.OnHoldCodeNumber))
                    {
                        sb.Append(Environment.NewLine + "setHoldsArry[" + ix.ToString() + "]: " + ResErrors.ONHOLD_CODE_REQUIRED);
                    }
                    else if (!ServiceUtils.OnHoldCodeExists(sHold.OnHoldCodeNumber))
                    {
                        // An unknown on-hold code returns at once, and unlike the blank-code case
                        // above its message carries no array index.
                        retItem.Status = ResStrings.FAILURE;
                        retItem.StatusDescription = ResErrors.ONHOLD_CODE_NOT_FOUND;
                        return returnValues;
                    }

                    ix++;
                }

                // removeHoldsArry structure
                ix = 1;
                foreach (var rHold in removeHoldsArray)
                {
                    // Releasing a hold only requires a non-blank code. The code is not looked up,
                    // and ReleaseHoldDate is not checked; it is passed to the release procedure as
                    // given.
                    if (string.IsNullOrWhiteSpace(rHold.OnHoldCodeNumber))
                    {
                        sb.Append(Environment.NewLine + "removeHoldsArry[" + ix.ToString() + "]: " + ResErrors.ONHOLD_CODE_REQUIRED);
                    }

                    ix++;
                }

                // check the StringBuilder to see if any issues were found
                if (sb.Length > 0)
                {
                    // Every collected message starts with a newline, so the description reads
                    // "Parameter issues: " followed by one problem per line; two problems give two
                    // line breaks.
                    retItem.Status = ResStrings.FAILURE;
                    retItem.StatusDescription = "Parameter issues: " + sb.ToString();
                    return returnValues;
                }

                /***** Begin the data insert *****/
                string where = null;

                // The transaction is named after the current method, and the same name is used for
                // the commit and the rollback below, so the database writes of steps 1 to 10 are
                // committed or rolled back together.
                DG.DB.Connection.BeginTrans(MethodInfo.GetCurrentMethod().Name);

                try
                {
                    /***** 1. Update the ticket *****/
                    Command cmdDHD_EditTicket = new Command();
                    // Step 1 sends the ticket fields. where is still null at this point, so a
                    // failure in this step produces the generic "Edit ticket failed" message.
                    cmdDHD_EditTicket.SetProcedure("[DHD_EditTicket]");

                    cmdDHD_EditTicket.AddString("@CallNumber", CallNumber);
                    cmdDHD_EditTicket.AddString("@UserID", userid);
                    cmdDHD_EditTicket.AddString("@ProblemCodes", ProblemCodes);
                    cmdDHD_EditTicket.AddString("@ResolutionCodes", ResolutionCodes);

                    // Optional values are added only when non-blank, while ProblemCodes,
                    // ResolutionCodes and Description are always sent, blank or not.
                    if (!string.IsNullOrWhiteSpace(QueueNumber))
                        cmdDHD_EditTicket.AddString("@QueueNumber", QueueNumber);

                    if (!string.IsNullOrWhiteSpace(TechnicianNumber))
                        cmdDHD_EditTicket.AddString("@TechnicianNumber", TechnicianNumber);

                    if (!string.IsNullOrWhiteSpace(EquipmentNumber))
                        cmdDHD_EditTicket.AddString("@EquipmentNumber", EquipmentNumber);

                    if (!string.IsNullOrWhiteSpace(Item))
                        cmdDHD_EditTicket.AddString("@Item", Item);

                    cmdDHD_EditTicket.AddString("@CustomerNumber", CustomerNumber);
                    cmdDHD_EditTicket.AddString("@BillToNumber", BillToNumber);

                    if (!string.IsNullOrWhiteSpace(ContractNumber))
                        cmdDHD_EditTicket.AddString("@ContractNumber", ContractNumber);

                    cmdDHD_EditTicket.AddString("@ContactNumber", ContactNumber);
                    cmdDHD_EditTicket.AddString("@Caller", Caller);
                    cmdDHD_EditTicket.AddDateTime("@Date", CallDate);
                    cmdDHD_EditTicket.AddString("@Description", Description);
                    cmdDHD_EditTicket.AddString("@CallType", CallType);
                    cmdDHD_EditTicket.AddString("@Priority", Priority);
                    cmdDHD_EditTicket.AddString("@Status", Status);

                    // do not overwrite if the value is not set in the parameters
                    if (!string.IsNullOrWhiteSpace(BillCode))
                        cmdDHD_EditTicket.AddString("@BillCode", BillCode);
                    // do not overwrite if the value is not set in the parameters
                    if (!string.IsNullOrWhiteSpace(OnHoldCode))
                        cmdDHD_EditTicket.AddString("@OnHoldCode", OnHoldCode);

                    cmdDHD_EditTicket.AddDateTime("@EstStartDate", EstStartDate);
                    cmdDHD_EditTicket.AddBool("@IsTicket", IsTicket);
                    cmdDHD_EditTicket.AddInt("@DBFileHeaderID", DBFileHeaderID);

                    if (!string.IsNullOrWhiteSpace(CancelCode))
                        cmdDHD_EditTicket.AddString("@CancelCode", CancelCode);

                    if (!string.IsNullOrWhiteSpace(CancelDescription))
                        cmdDHD_EditTicket.AddString("@CancelDescription", CancelDescription);

                    // @CloseDate uses searchDate, which validation has already parsed whenever
                    // CancelCode is set.
                    if (!string.IsNullOrWhiteSpace(CancelCode))
                        cmdDHD_EditTicket.AddDateTime("@CloseDate", searchDate);

                    Connection.ExecuteCommand(cmdDHD_EditTicket);

                    /***** 2. Add Files to call *****/
                    where = "addFileArray";
                    // where and ix name the array and the 1-based element being written. A failure
                    // in the third added file, for example, is rethrown as "Edit ticket
                    // addFileArray[3] : " followed by the original message.
                    ix = 1;
                    Results results;

                    foreach (var addFile in addFileArray)
                    {
                        cmdDHD_EditTicket = new Command();
                        cmdDHD_EditTicket.SetProcedure("[DHD_AddFile]");

                        // The header, link and file IDs go in as input-output parameters. After
                        // the call, NZParameterInt reads back what the procedure left in them, and
                        // those values, not the request's, go into the result.
                        cmdDHD_EditTicket.AddInt("@DBFileHeaderID", addFile.DBFileHeaderID, Command.ParameterDirection.InputOutput);
                        cmdDHD_EditTicket.AddInt("@DBFileLinkID", addFile.DBFileLinkID, Command.ParameterDirection.InputOutput);
                        cmdDHD_EditTicket.AddInt("@DBFileID", addFile.DBFileID, Command.ParameterDirection.InputOutput);
                        cmdDHD_EditTicket.AddInt("@DBFileTypeID", addFile.DBFileTypeID);
                        cmdDHD_EditTicket.AddInt("@DBFileLinkTypeID", addFile.DBFileLinkTypeID);
                        cmdDHD_EditTicket.AddString("@CallNumber", CallNumber);
                        cmdDHD_EditTicket.AddString("@Filename", addFile.Filename);
                        cmdDHD_EditTicket.AddString("@Description", addFile.Description);
                        cmdDHD_EditTicket.AddString("@UploadComputer", addFile.UploadComputer);
                        cmdDHD_EditTicket.AddString("@UploadPath", addFile.UploadPath);
                        cmdDHD_EditTicket.AddString("@ContentType", addFile.ContentType);
                        cmdDHD_EditTicket.AddString("@FileSize", addFile.FileSize);
                        cmdDHD_EditTicket.AddInt("@DBFileContentID", addFile.DBFileContentID);
                        cmdDHD_EditTicket.AddString("@NetworkFilePath", addFile.NetworkFilePath);
                        cmdDHD_EditTicket.AddString("@CreatorID", userid);
                        cmdDHD_EditTicket.AddString("@UpdatorID", userid);

                        Connection.ExecuteCommand(cmdDHD_EditTicket);

                        // setup return variables
                        talviVexEditTicket3File retAddedFile = new talviVexEditTicket3File();
                        retAddedFile.DBFileHeaderID = cmdDHD_EditTicket.NZParameterInt("@DBFileHeaderID");
                        retAddedFile.DBFileLinkID = cmdDHD_EditTicket.NZParameterInt("@DBFileLinkID");
                        retAddedFile.DBFileID = cmdDHD_EditTicket.NZParameterInt("@DBFileID");
                        retAddedFile.DBFileTypeID = addFile.DBFileTypeID;
                        retAddedFile.Filename = addFile.Filename;
                        retAddedFile.Description = addFile.Description;
                        retAddedFile.UploadComputer = addFile.UploadComputer;
                        retAddedFile.UploadPath = addFile.UploadPath;
                        retAddedFile.ContentType = addFile.ContentType;
                        retAddedFile.FileSize = addFile.FileSize;
                        retAddedFile.DBFileContentID = addFile.DBFileContentID;
                        retAddedFile.NetworkFilePath = addFile.NetworkFilePath;

                        // The added file is recorded before the move, and the list is not cleared
                        // when a later step rolls back, so a failed request can still return
                        // entries; Status tells callers whether they were kept. The move that
                        // follows uses the file ID returned by the procedure, and an exception
                        // from it also triggers the rollback.
                        retItem.AddedFiles.Add(retAddedFile);


                        /***** Move the Files *****/
                        Utils.MoveFile(addFile.Path, addFile.File, retAddedFile.DBFileID);

                        ix++;
                    }

                    /***** 3. delete files *****/
                    where = "deleteFileArray";
                    ix = 1;

                    if (deleteFileArray != null && deleteFileArray.Length > 0)
                    {
                        foreach (var deleteFile in deleteFileArray)
                        {
                            cmdDHD_EditTicket = new Command();
                            // Deletion calls DBFile_Delete keyed by all three IDs; nothing is
                            // added to the result for deleted files.
                            cmdDHD_EditTicket.SetProcedure("[DBFile_Delete]");

                            cmdDHD_EditTicket.AddInt("@DBFileHeaderID", deleteFile.DBFileHeaderID);
                            cmdDHD_EditTicket.AddInt("@DBFileID", deleteFile.DBFileID);
                            cmdDHD_EditTicket.AddInt("@DBFileLinkID", deleteFile.DBFileLinkID);

                            Connection.ExecuteCommand(cmdDHD_EditTicket);

                            ix++;
                        }
                    }

                    /***** 4. process note file attachments *****/
                    where = "noteAttachmentArry";
                    ix = 1;

                    foreach (var addFile in noteAttachmentArray)
                    {
                        // update the file header info only if the file header id is greater than 1
                        if (addFile.DBFileHeaderID > 1)
                        {
                            // Validation already requires a header ID above zero, so this test
                            // only skips header ID 1. Header 1 goes straight to the call link and
                            // attachment insert, while header 5 first has its attachment count and
                            // description updated.
                            cmdDHD_EditTicket = new Command();
                            cmdDHD_EditTicket.SetProcedure("[DHD_FileHeaderInfoUpdate]");

                            cmdDHD_EditTicket.AddInt("@DBFileHeaderID", addFile.DBFileHeaderID);
                            cmdDHD_EditTicket.AddInt("@NumAttachments", addFile.NumAttachments);
                            cmdDHD_EditTicket.AddString("@Description", addFile.Description);

                            Connection.ExecuteCommand(cmdDHD_EditTicket);
                        }

                        // Each attachment then ties its header to the call and inserts the
                        // attachment for the given note and note detail. DBFileID is input-output,
                        // and its returned value is what the result and the file move use.
                        cmdDHD_EditTicket = new Command();
                        cmdDHD_EditTicket.SetProcedure("[DHD_FileHeaderIDUpdate]");

                        cmdDHD_EditTicket.AddString("@CallNumber", CallNumber);
                        cmdDHD_EditTicket.AddInt("@DBFileHeaderID", addFile.DBFileHeaderID);

                        Connection.ExecuteCommand(cmdDHD_EditTicket);

                        cmdDHD_EditTicket = new Command();
                        cmdDHD_EditTicket.SetProcedure("[DHD_AddNoteAttachment]");

                        cmdDHD_EditTicket.AddInt("@DBFileID", addFile.DBFileID, Command.ParameterDirection.InputOutput);
                        cmdDHD_EditTicket.AddInt("@DBFileTypeID", addFile.DBFileTypeID);
                        cmdDHD_EditTicket.AddString("@Filename", addFile.Filename);
                        cmdDHD_EditTicket.AddString("@ContentType", addFile.ContentType);
                        cmdDHD_EditTicket.AddString("@FileSize", addFile.FileSize);
                        cmdDHD_EditTicket.AddInt("@DBFileContentID", addFile.DBFileContentID);
                        cmdDHD_EditTicket.AddString("@NetworkFilePath", addFile.NetworkFilePath);
                        cmdDHD_EditTicket.AddString("@CreatorID", userid);
                        cmdDHD_EditTicket.AddString("@UpdatorID", userid);
                        cmdDHD_EditTicket.AddInt("@NoteID", addFile.NoteID);
                        cmdDHD_EditTicket.AddInt("@NoteDetailID", addFile.NoteDetailID);

                        Connection.ExecuteCommand(cmdDHD_EditTicket);

                        talviVexEditTicket3NoteFile retAddedNoteFile = new talviVexEditTicket3NoteFile();
                        retAddedNoteFile.DBFileID = cmdDHD_EditTicket.NZParameterInt("@DBFileID");
                        retAddedNoteFile.NoteID = addFile.NoteID;
                        retAddedNoteFile.NoteDetailID = addFile.NoteDetailID;

                        retItem.AddedNoteFiles.Add(retAddedNoteFile);

                        /***** Move the Files *****/
                        Utils.MoveFile(addFile.Path, addFile.File, retAddedNoteFile.DBFileID);

                        ix++;
                    }

                    /***** 5. Update Labor *****/
                    where = "updateLaborArray";
                    ix = 1;

                    if (updateLaborDetailArray != null && updateLaborDetailArray.Length > 0)
                    {
                        foreach (var lab in updateLaborDetailArray)
                        {
                            cmdDHD_EditTicket = new Command();
                            cmdDHD_EditTicket.SetProcedure("[DHD_UpdateLaborDetail]");

                            cmdDHD_EditTicket.AddString("@CallNumber", CallNumber);
                            cmdDHD_EditTicket.AddInt("@LaborDetailID", lab.LaborDetailID);
                            cmdDHD_EditTicket.AddString("@TechnicianNumber", lab.TechnicianNumber);
                            cmdDHD_EditTicket.AddString("@ActivityCode", lab.ActivityCode);
                            cmdDHD_EditTicket.AddDateTime("@StartDateTime", lab.StartDateTime);

                            // A MinValue EndDateTime leaves the @EndDateTime parameter off the
                            // command.
                            if (lab.EndDateTime != DateTime.MinValue)
                                cmdDHD_EditTicket.AddDateTime("@EndDateTime", lab.EndDateTime);

                            cmdDHD_EditTicket.AddString("@Remarks", lab.Remarks);
                            cmdDHD_EditTicket.AddString("@Notes", lab.Notes);
                            cmdDHD_EditTicket.AddString("@UserID", userid);

                            Connection.ExecuteCommand(cmdDHD_EditTicket);

                            // A communication note is added only when the labor entry has
                            // non-empty Remarks and its own additional parameters contain
                            // ADDCOMMUNICATION. The key match ignores case, and the value must be
                            // "true" in any case. If the key repeats, the last occurrence wins;
                            // "true" followed by "no" leaves it off.
                            if (lab.Remarks != null && lab.Remarks.Length > 0)
                            {
                                bool addCommunication = false;
                                if (lab.aAdditionalParameters != null && lab.aAdditionalParameters.Count > 0)
                                {
                                    for (int z = 0; z < lab.aAdditionalParameters.Count; z++)
                                    {
                                        if (lab.aAdditionalParameters[z].Key.ToUpper() == "ADDCOMMUNICATION")
                                        {
                                            addCommunication = lab.aAdditionalParameters[z].Value.ToLower() == "true";
                                        }
                                    }
                                }
                                if (addCommunication)
                                {
                                    cmdDHD_EditTicket = new Command();
                                    cmdDHD_EditTicket.SetProcedure("[DHD_InsertTicketNote]");
                                    cmdDHD_EditTicket.AddString("@UserID", userid);
                                    cmdDHD_EditTicket.AddString("@Note", lab.Remarks);

                                    // The insert returns a result set whose NoteID and
                                    // NoteDetailID are used to link the new note to this call. If
                                    // ExecuteCommandWithRs returns false, no link is made and the
                                    // loop continues.
                                    if (Connection.ExecuteCommandWithRs(cmdDHD_EditTicket, out results))
                                    {
                                        int noteID = results.NZFieldValueInt("NoteID");
                                        int noteDetailID = results.NZFieldValueInt("NoteDetailID");

                                        cmdDHD_EditTicket = new Command();
                                        cmdDHD_EditTicket.SetProcedure("[DHD_LinkNoteToTicket]");
                                        cmdDHD_EditTicket.AddString("@CallNumber", CallNumber);
                                        cmdDHD_EditTicket.AddInt("@NoteDetailID", noteDetailID);
                                        cmdDHD_EditTicket.AddInt("@NoteID", noteID);
                                        Connection.ExecuteCommand(cmdDHD_EditTicket);
                                    }
                                }
                            }

                            ix++;
                        }
                    }

                    /***** 6. Link Notes to Workorder *****/
                    where = "linkNoteArray";
                    ix = 1;

                    if (linkNoteToWorkOrderArray != null && linkNoteToWorkOrderArray.Length > 0)
                    {
                        foreach (var linkNote in linkNoteToWorkOrderArray)
                        {
                            cmdDHD_EditTicket = new Command();
                            // Work-order notes are linked to the call through the same
                            // DHD_LinkNoteToTicket procedure used for communication notes,
                            // identified only by the note and detail IDs.
                            cmdDHD_EditTicket.SetProcedure("[DHD_LinkNoteToTicket]");

                            cmdDHD_EditTicket.AddString("@CallNumber", CallNumber);
                            cmdDHD_EditTicket.AddInt("@NoteDetailID", linkNote.NoteDetailID);
                            cmdDHD_EditTicket.AddInt("@NoteID", linkNote.NoteID);

                            Connection.ExecuteCommand(cmdDHD_EditTicket);

                            ix++;
                        }
                    }

                    /***** 7. Edit/Link Notes to Call *****/
                    where = "linkNoteToTicketArray";
                    ix = 1;

                    if (linkNoteToTicketArray != null && linkNoteToTicketArray.Length > 0)
                    {
                        foreach (var aLinkNote in linkNoteToTicketArray)
                        {
                            cmdDHD_EditTicket = new Command();
                            // Call notes are written with each entry's own trimmed UserID rather
                            // than the caller's, and Note may already hold the encrypted text
                            // produced during validation.
                            cmdDHD_EditTicket.SetProcedure("[DHD_UpdateCallNote]");

                            cmdDHD_EditTicket.AddInt("@NoteDetailID", aLinkNote.NoteDetailID);
                            cmdDHD_EditTicket.AddString("@CallNumber", CallNumber);
                            cmdDHD_EditTicket.AddString("@Note", aLinkNote.Note);
                            cmdDHD_EditTicket.AddString("@NoteType", aLinkNote.NoteType);
                            cmdDHD_EditTicket.AddString("@UserID", aLinkNote.UserID);

                            Connection.ExecuteCommand(cmdDHD_EditTicket);

                            ix++;
                        }
                    }

                    /***** 8. Set Holds *****/
                    where = "setHoldsArray";
                    ix = 1;

                    if (setHoldsArray != null && setHoldsArray.Length > 0)
                    {
                        foreach (var sHold in setHoldsArray)
                        {
                            cmdDHD_EditTicket = new Command();
                            // Each hold is set with the calling user's ID and the SetHoldDate that
                            // validation checked against MinValue and MaxValue.
                            cmdDHD_EditTicket.SetProcedure("[DHD_CallHoldSet]");

                            cmdDHD_EditTicket.AddString("@CallNumber", CallNumber);
                            cmdDHD_EditTicket.AddString("@OnHoldCode", sHold.OnHoldCodeNumber);
                            cmdDHD_EditTicket.AddString("@UserID", userid);
                            cmdDHD_EditTicket.AddDateTime("@SetDate", sHold.SetHoldDate);

                            Connection.ExecuteCommand(cmdDHD_EditTicket);

                            ix++;
                        }
                    }

                    /***** 9. Remove Holds *****/
                    where = "releaseHoldsArray";
                    ix = 1;

                    if (removeHoldsArray != null && removeHoldsArray.Length > 0)
                    {
                        foreach (var rHold in removeHoldsArray)
                        {
                            cmdDHD_EditTicket = new Command();
                            // Releases run after all holds are set, so a request that sets and
                            // releases the same code applies the set first.
                            cmdDHD_EditTicket.SetProcedure("[DHD_CallHoldRelease]");

                            cmdDHD_EditTicket.AddString("@CallNumber", CallNumber);
                            cmdDHD_EditTicket.AddString("@OnHoldCode", rHold.OnHoldCodeNumber);
                            cmdDHD_EditTicket.AddString("@UserID", userid);
                            cmdDHD_EditTicket.AddDateTime("@ReleaseDate", rHold.ReleaseHoldDate);

                            Connection.ExecuteCommand(cmdDHD_EditTicket);

                            ix++;
                        }
                    }

                    /***** 10. update call status and timestamps *****/
                    cmdDHD_EditTicket = new Command();
                    // The status update runs last with IsNewTicket false, after every file, note,
                    // labor and hold change has been written.
                    cmdDHD_EditTicket.SetProcedure("[DHD_UpdateTicketStatus]");

                    cmdDHD_EditTicket.AddString("@CallNumber", CallNumber);
                    cmdDHD_EditTicket.AddString("@Status", Status);
                    cmdDHD_EditTicket.AddString("@UserID", userid);
                    cmdDHD_EditTicket.AddBool("@IsNewTicket", false);

                    Connection.ExecuteCommand(cmdDHD_EditTicket);

                    DG.DB.Connection.CommitTrans(MethodInfo.GetCurrentMethod().Name);
                    // SUCCESS is set only after the commit returns; StatusDescription is left
                    // unset on success.
                    retItem.Status = ResStrings.SUCCESS;
                }
                catch (Exception checkException)
                {
                    // The rollback runs before the rethrow. The outer handler below catches the
                    // rethrown ApplicationException and turns it into a failure result instead of
                    // letting it reach the service caller.
                    DG.DB.Connection.RollbackTrans(MethodInfo.GetCurrentMethod().Name);

                    if (where == null)
                    {
                        throw new ApplicationException("Edit ticket failed: " + checkException.Message);
                    }
                    else
                    {
                        throw new ApplicationException("Edit ticket " + where + "[" + ix.ToString() + "] : " + checkException.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception lands here, whether from the rights check, the validation lookups
                // or the rethrow above. It is logged at debug level, and its message becomes
                // StatusDescription.
                _oLog.Debug(ex.Message);

                retItem.Status = ResStrings.FAILURE;
                retItem.StatusDescription = ex.Message;
            }
            finally
            {
                // The finally block also runs on every early return inside the try, so the
                // connection is closed whether the request failed validation, rolled back or
                // committed.
                DBUtils.CloseConnection();
            }

            // Reached after normal completion or the catch; the early returns inside the try hand
            // back this same object.
            return returnValues;
        }
    }
}
