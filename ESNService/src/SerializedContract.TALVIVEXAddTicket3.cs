/*
 * Adds the ticket-creation service operation to the partial SerializedContract class. The method
 * resolves the database instance, asks for rights based on which link arrays are non-empty, and
 * then validates every scalar parameter and every item of the seven attachment arrays. Most
 * validation problems are collected into one message, but some are returned at once. Only when
 * nothing was collected does it open a named database transaction. Inside that transaction it
 * inserts the ticket, uses the generated call number for each file, note, labor, hold and status
 * procedure, and then commits. On any exception it rolls back, and the failure is reported in the
 * returned result rather than thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using System.Text;
using log4net;

namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {

        #region TALVIVEXAddTicket3

        /// <summary>
        /// Queues a transaction in PRIVILIX History.  Will not return until the transaction is processed.
        /// </summary> 
        /// <param name="pgmid">Id of program making call</param>
        /// <param name="userid">Login credentials for PRIVILIX History, valid PRIVILIX History user id</param>
        /// <param name="password">Login credentials for PRIVILIX History, password for the valid user id</param>
        /// <param name="dataBaseInstance">  PRIVILIX History client database code.  Optional parameter*. (If you
        /// leave it blank, we will use the one entered in ESNService.WCFGateway.exe.config.)</param>
        /// <param name="CallDate">Ticket Date</param>
        /// <param name="BillToNumber">Bill To Customer Number</param>
        /// <param name="EquipmentNumber">Equipment ID</param>
        /// <param name="Item">Item Number</param>
        /// <param name="ContractNumber">the given contract number</param>
        /// <param name="Caller">Caller name</param>
        /// <param name="ContactNumber">Caller Contact ID</param>
        /// <param name="Description">Ticket Description</param>
        /// <param name="EQCustNumber">Equipment Customer Number</param>
        /// <param name="EquipDesc">Equipment name</param>
        /// <param name="EquipModel">Equipment Model ID</param>
        /// <param name="EquipSN">Equipment Serial Number</param>
        /// <param name="CallType">Call Type Code</param>
        /// <param name="QueueNumber">Queue Number</param>
        /// <param name="TechnicianNumber">Primary Technician Number</param>
        /// <param name="ProblemCodes">Comma Delimited Problem Codes</param>
        /// <param name="ResolutionCodes">Comma Delimited Resolution Codes</param>
        /// <param name="Priority">Ticket Priority Code</param>
        /// <param name="BillCode">Ticket Bill Code</param>
        /// <param name="Status">Ticket Status Code</param>
        /// <param name="OnHoldCode">Onhold Code</param>
        /// <param name="EstStartDate">Estimated Start Date</param>
        /// <param name="IsTicket"> identifies if the work order call is a ticket (true) or just an order (false)</param>
        /// <param name="CancelCode">Cancelled Code</param>
        /// <param name="CancelDescription">Cancelled Code reason</param>
        /// <param name="CloseDate">Closed Date, required if CancelCode exists</param>
        /// <param name="addFileArray">Attach array of addFile</param>
        /// <param name="noteAttachmentArray">Attach array of noteAttachment 2</param>
        /// <param name="updateLaborDetailArray">Attach array of updateLaborDetail</param>
        /// <param name="linkNoteToWOArray">Attach array of linkNoteToWO</param>
        /// <param name="linkNoteToTicketArray">Attach array of linkNoteToTicket</param>
        /// <param name="setHoldsArray">Attach array of setHolds</param>
        /// <param name="removeHoldsArray">Attach array of removeHolds</param>
        /// <param name="additionalParameters">(Pass Null if no extra parameters)
        ///             Key: Notes ,  Value: string (user name + comma + current time + in xml format of note)
        ///                           (to escape any apostrophe in note, replace ' with '' -> 2 apostrophes)</param>
        public TALVIVEXAddTicket3 TALVIVEXAddTicket3(
            string pgmid, string userid, string password, string dataBaseInstance, DateTime CallDate,
            string BillToNumber, string EquipmentNumber, string EquipDesc, string EquipModel, string EquipSN,
            string Item, string ContractNumber, string Caller, string ContactNumber, string Description, string EQCustNumber,
            string CallType, string QueueNumber, string TechnicianNumber, string ProblemCodes, string ResolutionCodes, string Priority,
            string BillCode, string Status, string OnHoldCode, DateTime EstStartDate,
            bool IsTicket, string CancelCode, string CancelDescription, string CloseDate,
            DHD_AddFile2[] addFileArray,
            DHD_NoteAttachment2[] noteAttachmentArray,
            DHD_UpdateLaborDetail[] updateLaborDetailArray,
            DHD_LinkNoteToWorkOrder[] linkNoteToWOArray,
            DHD_LinkNoteToTicket[] linkNoteToTicketArray,
            DHD_SetHolds[] setHoldsArray,
            DHD_RemoveHolds[] removeHoldsArray,
            List<KeyValuePair<string, string>> additionalParameters)
        {
            // pgmid is not currently used

            string sDBI = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            // The response wraps a single result object, which is added before any work is done.
            // Every later return hands back this same response, and Status, StatusDescription and
            // CallNumber are set on result along the way.
            TALVIVEXAddTicket3 response = new TALVIVEXAddTicket3();
            talviVexAddTicket3 result = new talviVexAddTicket3();
            // Stays DateTime.MinValue unless a CancelCode is supplied and CloseDate parses. It is
            // later sent as @CloseDate only in that cancel case, so the MinValue default never
            // reaches the database.
            DateTime canceldate = DateTime.MinValue;

            // Both lists start empty, so a response that fails early carries empty file lists
            // rather than null ones. The insert loops below append one entry per file actually
            // written.
            result.AddedFiles = new List<talviVexAddTicket3File>();
            result.AddedNoteFiles = new List<talviVexAddTicket3NoteFile>();
            response.Add(result);

            // Everything, including the early validation returns, sits inside this try. Its
            // finally block closes the connection on every exit path, and its catch turns any
            // exception into a FAILURE result.
            try
            {
                // Authenticate/Authorize
                SolmeNo.AuthInfo authInfo = new SolmeNo.AuthInfo();
                // The resolved sDBI, not the raw dataBaseInstance argument, becomes the CompanyID.
                // A blank or whitespace-only instance therefore authenticates against the
                // configured default database.
                authInfo.User = userid;
                authInfo.CompanyID = sDBI;
                authInfo.Password = password;
                authInfo.Version = "8.5.0";

                // The rights mask is built by OR-ing flags onto the base value 3. For example, a
                // request with note-to-work-order links but no note-to-ticket links asks for 3|4 =
                // 7, and one with both kinds asks for 3|4|8 = 15.
                int requestedRights = 3;            // version 3
                // Reading Length on a null array throws here, and the outer catch reports that
                // exception's message as a FAILURE. Callers must pass empty arrays rather than
                // null ones.
                if (linkNoteToWOArray.Length != 0)  // link note to wo
                    requestedRights |= 4;
                if (linkNoteToTicketArray.Length != 0)  // link note to ticket
                    requestedRights |= 8;

                // Rights are validated before any parameter checks. A request with bad data is
                // therefore still checked against the rights computed from its link arrays.
                SolmeNo.DBUtils.ValidateRights(authInfo, "TALVIVEXAddTicket3", requestedRights, true);

                /********  Check the parameters ********/
                // check for required data
                if (CallDate == DateTime.MinValue || string.IsNullOrWhiteSpace(BillToNumber) ||
                    string.IsNullOrWhiteSpace(Caller) || string.IsNullOrWhiteSpace(ContactNumber) ||
                    string.IsNullOrWhiteSpace(EQCustNumber) || string.IsNullOrWhiteSpace(CallType) ||
                    string.IsNullOrWhiteSpace(Priority) || string.IsNullOrWhiteSpace(Status))
                {
                    // Missing required fields end the call at once, before any lookups and before
                    // the transaction starts. A CallDate left at default(DateTime) counts as
                    // missing, the same as a blank string.
                    result.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    result.StatusDescription = SolmeNo.Resources.ResErrors.AT_LEAST_ONE_MISSING_PARAMETER;

                    return response;
                }
                // Check to ensure the parameters are valid
                StringBuilder compositeStatusDesc = new StringBuilder();
                //  Status code, priority code, callertype, contact, technician exists in PRIVILIX History or not,
                //               Contract Number?
                // if not -> set status and status description
                if (!SolmeNo.ServiceUtils.CallStatusExists(Status))
                {
                    // An unknown status is fatal on its own and returns immediately. The remaining
                    // lookups below only append to compositeStatusDesc, so several problems can be
                    // reported together.
                    result.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    result.StatusDescription = SolmeNo.Resources.ResErrors.CALL_STATUS_NOT_FOUND;

                    return response;
                }
                // The truncation notice goes into the same builder as real errors. Any text there
                // fails the request at the final check, so a status such as "OPEN1" (five
                // characters) makes the call return "Parameter issues" with this notice.
                if (Status.Length > 3)  // first 3 characters of the status will be used
                    compositeStatusDesc.Append(Environment.NewLine + SolmeNo.Resources.ResErrors.STATUS_WILL_BE_TRUNCATED);
                // The bill-to customer and the equipment customer are both checked with
                // CustomerExists, but each gets its own message so the caller can tell which
                // number was not found.
                if (!SolmeNo.CustomerUtils.CustomerExists(BillToNumber))
                    compositeStatusDesc.Append(Environment.NewLine + SolmeNo.Resources.ResErrors.BILLTO_NOT_FOUND);
                if (!SolmeNo.CustomerUtils.ContactExists(ContactNumber))
                    compositeStatusDesc.Append(Environment.NewLine + SolmeNo.Resources.ResErrors.CONTACT_NOT_FOUND);
                if (!SolmeNo.CustomerUtils.CustomerExists(EQCustNumber))
                    compositeStatusDesc.Append(Environment.NewLine + SolmeNo.Resources.ResErrors.EQUIPMENT_CUSTOMER_NOT_FOUND);
                if (!SolmeNo.ServiceUtils.CallTypeExists(CallType))
                    compositeStatusDesc.Append(Environment.NewLine + SolmeNo.Resources.ResErrors.CALL_TYPE_NOT_FOUND);
                // The technician is optional: it is looked up only when supplied. A blank value is
                // also left out of @TechnicianNumber when the ticket is inserted.
                if (!string.IsNullOrWhiteSpace(TechnicianNumber))
                {
                    if (!SolmeNo.ServiceUtils.TechnicianExists(TechnicianNumber))
                        compositeStatusDesc.Append(Environment.NewLine + SolmeNo.Resources.ResErrors.TECHNICIAN_NOT_FOUND);
                }
                if (!SolmeNo.ServiceUtils.PriorityExists(Priority))
                    compositeStatusDesc.Append(Environment.NewLine + SolmeNo.Resources.ResErrors.PRIORITY_NOT_FOUND);
                // EstStartDate is not in the required group above, yet a default MinValue is still
                // rejected here through the accumulated messages.
                if (EstStartDate == DateTime.MinValue)
                    compositeStatusDesc.Append(Environment.NewLine + SolmeNo.Resources.ResErrors.EST_START_DATE_INVALID);
                // Contract, problem codes and resolution codes are each validated only when
                // non-blank. The comma-delimited code strings are passed whole to their existence
                // checks.
                if (!string.IsNullOrWhiteSpace(ContractNumber))
                {
                    if (!SolmeNo.ServiceUtils.ContractExists(ContractNumber))
                        compositeStatusDesc.Append(Environment.NewLine + SolmeNo.Resources.ResErrors.CONTRACT_NOT_FOUND);
                }
                if (!string.IsNullOrWhiteSpace(ProblemCodes))
                {
                    if (!SolmeNo.ServiceUtils.ProblemCodesExist(ProblemCodes))
                        compositeStatusDesc.Append(Environment.NewLine + SolmeNo.Resources.ResErrors.PROBLEM_CODE_NOT_FOUND);
                }
                if (!string.IsNullOrWhiteSpace(ResolutionCodes))
                {
                    if (!SolmeNo.ServiceUtils.ResolutionCodesExist(ResolutionCodes))
                        compositeStatusDesc.Append(Environment.NewLine + SolmeNo.Resources.ResErrors.RESOLUTION_CODE_NOT_FOUND);
                }
                // cancel code - new in v2
                if (!string.IsNullOrWhiteSpace(CancelCode))
                {
                    // With a CancelCode, two things are required: the code must exist, and
                    // CloseDate must parse to a date other than MinValue. TryParse writes the
                    // parsed value into canceldate, which becomes @CloseDate later. For example,
                    // CancelCode set with an empty CloseDate adds the date-required message.
                    if (!SolmeNo.ServiceUtils.CancelCodeExists(CancelCode))
                        compositeStatusDesc.Append(Environment.NewLine + SolmeNo.Resources.ResErrors.CANCEL_CODE_NOT_FOUND);
                    // cancel code must be attached to a date
                    if (string.IsNullOrWhiteSpace(CloseDate) || !DateTime.TryParse(CloseDate, out canceldate) || canceldate == DateTime.MinValue)
                        compositeStatusDesc.Append(Environment.NewLine + SolmeNo.Resources.ResErrors.CALL_CANCEL_DATE_REQUIRED);
                }

                // These two locals carry the optional NOTES parameter from the
                // additionalParameters scan into the ticket insert. @Notes is sent only when the
                // flag was set.
                bool preProcessTransactionCallNotes = false;
                string userSpotLightPersonalNoteStr = string.Empty;
                if (additionalParameters != null && additionalParameters.Count > 0)
                {
                    // Keys are upper-cased before comparing, so "notes" and "Notes" both match. If
                    // NOTES appears more than once, the last value wins. Other keys are ignored.
                    foreach (KeyValuePair<string, string> kvp in additionalParameters)
                    {
                        // Supported Additional Parameters
                        if (kvp.Key.ToString().ToUpper() == "NOTES")
                        {
                            // this note is to be stored in notes table before the SP call
                            preProcessTransactionCallNotes = true;
                            // A NOTES entry whose value is null still sets the flag and sends an
                            // empty string as @Notes.
                            userSpotLightPersonalNoteStr = kvp.Value == null ? string.Empty : kvp.Value;
                        }
                    }
                }

                // check links (files and notes)
                int i = 1;  // information and error messages are one-based
                // Each file needs positive header, type and link-type IDs, a content ID of at
                // least zero, and non-blank name, size, network path, path and file. Items that
                // fail are reported by their one-based position, and the loop goes on to check the
                // rest.
                foreach (DHD_AddFile2 item in addFileArray)
                {
                    if (item.DBFileHeaderID <= 0 || item.DBFileTypeID <= 0 || item.DBFileLinkTypeID <= 0 || item.DBFileContentID < 0
                        || string.IsNullOrWhiteSpace(item.Filename) || string.IsNullOrWhiteSpace(item.FileSize)
                        || string.IsNullOrWhiteSpace(item.NetworkFilePath) || string.IsNullOrWhiteSpace(item.Path)
                        || string.IsNullOrWhiteSpace(item.File))
                    {                        // error
                        // Messages are prefixed with the one-based position. For example, the
                        // second element fails as "addFileArray[2]: " followed by the
                        // missing-parameter text.
                        compositeStatusDesc.Append(Environment.NewLine + "addFileArray[" + i.ToString() + "]: " + SolmeNo.Resources.ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);
                    }
                    else
                    {
                        // Link Type Indicate which ID get to pass to DHDAddFile SP 
                        //     DBLinkOne      DBLinkTwo
                        // 1.  CallNumber ->  NULL             (Ticket file)
                        // 2.  APIObjectID ->  DBLinkOne       (historyObjects file)
                        // 3.  GARBEROCutomFileUDLinkID ->  NULL   (GARBERO Custom File - Data & View)
                        // 4.  GARBEROCutomFileVWCallNumber ->  NULL   (GARBEROCutomFileVWCallNumber)
                        if (item.DBFileLinkID < 0)
                        {
                            // The item is changed in place: negative link and file IDs become 0.
                            // These values are later sent as InputOutput parameters to
                            // DHD_AddFile, whose outputs supply the IDs reported back.
                            item.DBFileLinkID = 0;
                        }
                        if (item.DBFileID < 0)
                            item.DBFileID = 0;  // it's an integer, so it can't be null
                    }
                    i++;
                }

                i = 1;
                // Note attachments follow the same rules as files, except NoteID, NoteDetailID and
                // NumAttachments may be zero but not negative. ContentType is required here, while
                // FileSize is not checked.
                foreach (DHD_NoteAttachment2 item in noteAttachmentArray)
                {
                    if (item.DBFileHeaderID <= 0 || item.DBFileTypeID <= 0 || item.DBFileContentID < 0 || item.NoteID < 0
                        || item.NoteDetailID < 0 || item.NumAttachments < 0 || string.IsNullOrWhiteSpace(item.Filename)
                        || string.IsNullOrWhiteSpace(item.ContentType) || string.IsNullOrWhiteSpace(item.NetworkFilePath)
                        || string.IsNullOrWhiteSpace(item.Path) || string.IsNullOrWhiteSpace(item.File))
                    {                        // error
                        compositeStatusDesc.Append(Environment.NewLine + "noteAttachmentArray[" + i.ToString() + "]: " + SolmeNo.Resources.ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);
                    }
                    else
                    {
                        // As with files, a negative DBFileID is replaced with 0 on the item itself
                        // before it is passed as an InputOutput parameter to
                        // DHD_AddNoteAttachment.
                        if (item.DBFileID < 0)
                            item.DBFileID = 0;  // it's an integer, so it can't be null
                    }
                    i++;
                }

                i = 1;
                // Lookups for technician and activity code run only after the required fields are
                // present. This avoids a lookup on a blank value.
                foreach (DHD_UpdateLaborDetail item1 in updateLaborDetailArray)
                {
                    // date values won't be checked; if not sent in, db treats them as
                    // null values, which is acceptable
                    if (item1.LaborDetailID < 0 || string.IsNullOrWhiteSpace(item1.TechnicianNumber) ||
                        string.IsNullOrWhiteSpace(item1.ActivityCode))
                    {                        // error
                        compositeStatusDesc.Append(Environment.NewLine + "updateLaborDetail[" + i.ToString() + "]: " + SolmeNo.Resources.ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);
                    }
                    else
                    {// ensure the data is valid
                        if (!SolmeNo.ServiceUtils.TechnicianExists(item1.TechnicianNumber))
                            compositeStatusDesc.Append(Environment.NewLine + "updateLaborDetail[" + i.ToString() + "]: " + SolmeNo.Resources.ResErrors.TECHNICIAN_NOT_FOUND);
                        if (!SolmeNo.ServiceUtils.ActivityCodeExists(item1.ActivityCode))
                            compositeStatusDesc.Append(Environment.NewLine + "updateLaborDetail[" + i.ToString() + "]: " + SolmeNo.Resources.ResErrors.ACTIVITY_CODE_NOT_FOUND);
                        // StartDateTime is required, while EndDateTime is optional: a MinValue end
                        // date is simply not sent to DHD_UpdateLaborDetail later.
                        if (item1.StartDateTime == DateTime.MinValue)
                            compositeStatusDesc.Append(Environment.NewLine + "updateLaborDetail[" + i.ToString() + "]: " + SolmeNo.Resources.ResErrors.START_DATE_REQUIRED);
                    }
                    i++;
                }

                // Get user's access rights to the note type
                Dictionary<int, bool> aAllowedNoteTypes = SolmeNo.EncryptionUtils.PermittedNoteTypes(userid);
                // The caller's permitted note types are read once and reused for both link arrays.
                // The dictionary is keyed by note type ID; its bool value is what decides, further
                // down, whether a note's text gets encrypted.
                i = 1;
                // Work-order note links need non-negative NoteID and NoteDetailID. An
                // authorization failure on any element returns immediately, even if earlier
                // elements only collected messages.
                foreach (DHD_LinkNoteToWorkOrder item2 in linkNoteToWOArray)
                {
                    // check for required data
                    if (item2.NoteID < 0 || item2.NoteDetailID < 0)
                    {                        // error
                        compositeStatusDesc.Append(Environment.NewLine + "linkNoteToWOArray[" + i.ToString() + "]: " + SolmeNo.Resources.ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);
                    }
                    else
                    {
                        //  check if user can access this workorder note detail type
                        SolmeNo.NoteEncryptionInfo aNoteEncryptionInfo = new SolmeNo.NoteEncryptionInfo(item2.NoteDetailID, "SCWorkOrderNoteDetails");
                        // A TypeID of -1 skips the permission test. Otherwise the caller must hold
                        // that note type, or the whole request fails naming the offending element.
                        if (aNoteEncryptionInfo.TypeID > -1 && ! aAllowedNoteTypes.ContainsKey(aNoteEncryptionInfo.TypeID))
                        {
                            result.Status = SolmeNo.Resources.ResStrings.FAILURE;
                            result.StatusDescription = "linkNoteToWOArray[" + i.ToString() + "]: " + SolmeNo.Resources.ResErrors.USER_NOT_AUTHORIZED_FOR_NOTE_TYPE;
                            return response;
                        }
                    }
                    i++;
                }

                i = 1;
                // A ticket note must have a non-negative NoteDetailID, a non-blank note and a note
                // type. A missing-data message is collected, but the loop still goes on to the
                // note-type check for the same element.
                foreach (DHD_LinkNoteToTicket item3 in linkNoteToTicketArray)
                {
                    // check for required data
                    if (item3.NoteDetailID < 0 || string.IsNullOrWhiteSpace(item3.Note) || string.IsNullOrWhiteSpace(item3.NoteType))
                    {                        // error
                        compositeStatusDesc.Append(Environment.NewLine + "linkNoteToTicketArray[" + i.ToString() + "]: " + SolmeNo.Resources.ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);
                    }

                    // check for note type exist in the DB
                    if (!SolmeNo.ServiceUtils.NoteTypeExists(item3.NoteType))
                    {
                        // An unknown note type is fatal and returns at once. This happens before
                        // any rights lookup for the note's own user.
                        result.Status = SolmeNo.Resources.ResStrings.FAILURE;
                        result.StatusDescription = "linkNoteToTicketArray[" + i.ToString() + "]: " + SolmeNo.Resources.ResErrors.INVALID_NOTE_TYPE;
                        return response;
                    }

                    // Fix potential passed userid padding (GARBERO-7276)
                    item3.UserID = item3.UserID.Trim();
                    // Need userid's rights to Encrypt
                    Dictionary<int, bool> aUserPermittedNoteTypes = SolmeNo.EncryptionUtils.PermittedNoteTypes(item3.UserID);
                    // The encryption info is built for the note's own user, with that user's
                    // permitted types. The checks below require both the calling user and the
                    // note's user to hold this type.
                    SolmeNo.NoteEncryptionInfo noteEncryInfoUseData = new SolmeNo.NoteEncryptionInfo(item3.NoteType, item3.UserID, aUserPermittedNoteTypes);
                    if (!aAllowedNoteTypes.ContainsKey(noteEncryInfoUseData.TypeID) || !aUserPermittedNoteTypes.ContainsKey(noteEncryInfoUseData.TypeID))
                    {
                        result.Status = SolmeNo.Resources.ResStrings.FAILURE;
                        result.StatusDescription = "linkNoteToTicketArray[" + i.ToString() + "]: " + SolmeNo.Resources.ResErrors.USER_NOT_AUTHORIZED_FOR_NOTE_TYPE;
                        return response;
                    }

                    // We need to know whether the previous note used non-PRIVILIXHistory encryption
                    // so that we can match the encryption style of notes on the same ticket.
                    // Encryption style cannot be changed on a ticket.
                    SolmeNo.NoteEncryptionInfo noteEncryInfoCallData = new SolmeNo.NoteEncryptionInfo(item3.NoteDetailID, "SCCallNoteDetails");
                    // A TypeID above -1 means the detail ID already has a call-note type. Both
                    // users must also be allowed that existing type, because the encryption style
                    // of notes on a ticket cannot be changed.
                    if (noteEncryInfoCallData.TypeID > -1)
                    {
                        // Existing Detail so use passed encryption
                        if (!aAllowedNoteTypes.ContainsKey(noteEncryInfoCallData.TypeID) || !aUserPermittedNoteTypes.ContainsKey(noteEncryInfoCallData.TypeID))
                        {
                            result.Status = SolmeNo.Resources.ResStrings.FAILURE;
                            result.StatusDescription = "linkNoteToTicketArray[" + i.ToString() + "]: " + SolmeNo.Resources.ResErrors.USER_NOT_AUTHORIZED_FOR_NOTE_TYPE;
                            return response;
                        }
                    }

                    // Does the note type dictate encrypting this note?
                    if (aUserPermittedNoteTypes[noteEncryInfoUseData.TypeID])
                    {
                        // Encrypt and insert the note text into the database
                        SolmeNo.NoteDetailEncryptor noteEncryptor = new SolmeNo.NoteDetailEncryptor(noteEncryInfoUseData);
                        // The earlier ContainsKey check makes the indexer lookup above safe. When
                        // the type's flag is true, the note text is replaced in place with its
                        // encrypted form, and that replaced text is what DHD_UpdateCallNote
                        // receives later.
                        item3.Note = noteEncryptor.Encrypt(item3.Note);
                    }

                    i++;
                }

                i = 1;
                // Each hold needs a real date: both MinValue and MaxValue are rejected. It also
                // needs a code; a missing code is collected as a message, while an unknown code
                // ends the request immediately.
                foreach (DHD_SetHolds item4 in setHoldsArray)
                {
                    if (item4.SetHoldDate == DateTime.MinValue || item4.SetHoldDate == DateTime.MaxValue)
                    {
                        compositeStatusDesc.Append(Environment.NewLine + "setHoldsArry[" + i.ToString() + "]: " + SolmeNo.Resources.ResErrors.DATE_TIME_IS_REQUIRED);
                    }
                    if (string.IsNullOrWhiteSpace(item4.OnHoldCodeNumber))
                    {
                        compositeStatusDesc.Append(Environment.NewLine + "setHoldsArry[" + i.ToString() + "]: " + SolmeNo.Resources.ResErrors.ONHOLD_CODE_REQUIRED);
                    }
                    else if ( ! SolmeNo.ServiceUtils.OnHoldCodeExists(item4.OnHoldCodeNumber))
                    {
                        // This early failure message has no array index, unlike the collected hold
                        // messages.
                        result.Status = SolmeNo.Resources.ResStrings.FAILURE;
                        result.StatusDescription = SolmeNo.Resources.ResErrors.ONHOLD_CODE_NOT_FOUND;
                        return response;
                    }
                    i++;
                }

                i = 1;
                // Hold releases check only the date and the presence of a code. The code's
                // existence is not looked up here, unlike set-hold codes.
                foreach (DHD_RemoveHolds item5 in removeHoldsArray)
                {
                    if (item5.ReleaseHoldDate == DateTime.MinValue || item5.ReleaseHoldDate == DateTime.MaxValue)
                    {
                        compositeStatusDesc.Append(Environment.NewLine + "releaseHoldsArry[" + i.ToString() + "]: " + SolmeNo.Resources.ResErrors.DATE_TIME_IS_REQUIRED);
                    }
                    if (string.IsNullOrWhiteSpace(item5.OnHoldCodeNumber))
                    {
                        compositeStatusDesc.Append(Environment.NewLine + "removeHoldsArry[" + i.ToString() + "]: " + SolmeNo.Resources.ResErrors.ONHOLD_CODE_REQUIRED);
                    }
                    i++;
                }

                // if any check failed, return error with status description
                if (compositeStatusDesc.Length > 0)
                {
                    // Every collected message began with Environment.NewLine. The description
                    // therefore reads "Parameter issues: " followed by one problem per line, and
                    // nothing has been written to the database at this point.
                    result.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    result.StatusDescription = "Parameter issues: " + compositeStatusDesc.ToString();
                    return response;
                }

                /********   Insert Ticket ********/
                string sLastProcedure = null;
               // The same transaction name is used for commit and rollback below. Every database
               // call from the ticket insert through the status update belongs to this one
               // transaction.
               DG.DB.Connection.BeginTrans("TALVIVEXAddTicket3");

                // Exceptions inside this block roll the transaction back. They are then rethrown
                // as ApplicationException with a note of where the failure happened, for the outer
                // catch to report.
                try
                {
                    //call history transaction, either the call complete the atomic transaction, or not at all
                    string sCallNumber = null;  // final type determined generating call number

                    // to insert tix, we have to store all info in tix
                    DG.DB.Command dbCommand = new DG.DB.Command();
                    // The ticket insert must run first, because its output call number is the key
                    // for every later procedure in the transaction.
                    dbCommand.SetProcedure("[DHD_InsertTicket]");

                    dbCommand.AddDateTime("@CallDate", CallDate);
                    // Optional blank values are not added as parameters at all, so the procedure
                    // receives no value for them rather than an empty string.
                    if (!string.IsNullOrWhiteSpace(EquipmentNumber))
                        dbCommand.AddString("@EquipmentNumber", EquipmentNumber);
                    if (!string.IsNullOrWhiteSpace(Item))
                        dbCommand.AddString("@Item", Item);
                    if (!string.IsNullOrWhiteSpace(ContractNumber))
                        dbCommand.AddString("@ContractNumber", ContractNumber);
                    dbCommand.AddString("@Caller", Caller);
                    dbCommand.AddString("@Description", Description);
                    dbCommand.AddString("@BillToNumber", BillToNumber);
                    dbCommand.AddString("@EQCustNumber", EQCustNumber);
                    if (!string.IsNullOrWhiteSpace(EquipDesc))
                        dbCommand.AddString("@EquipDesc", EquipDesc);
                    if (!string.IsNullOrWhiteSpace(EquipModel))
                        dbCommand.AddString("@EquipModel", EquipModel);
                    if (!string.IsNullOrWhiteSpace(EquipSN))
                        dbCommand.AddString("@EquipSN", EquipSN);
                    // Equipment creation is fixed to CreateAndLink and does not depend on any
                    // caller input.
                    dbCommand.AddInt("@EquipCreate", (int)DHD_EquipmentNotFoundCreate.CreateAndLink);    // not an input parameter
                    dbCommand.AddString("@CallType", CallType);
                    if (!string.IsNullOrWhiteSpace(QueueNumber))
                        dbCommand.AddString("@QueueNumber", QueueNumber);
                    if (!string.IsNullOrWhiteSpace(TechnicianNumber))
                        dbCommand.AddString("@TechnicianNumber", TechnicianNumber);
                    dbCommand.AddString("@UserID", userid);
                    dbCommand.AddString("@ContactNumber", ContactNumber);
                    // Problem and resolution codes are always sent, even when blank, unlike the
                    // other optional fields, which are left out when empty.
                    dbCommand.AddString("@ProblemCodes", ProblemCodes);
                    dbCommand.AddString("@ResolutionCodes", ResolutionCodes);
                    dbCommand.AddString("@Priority", Priority);
                    dbCommand.AddString("@Status", Status);
                    if (!string.IsNullOrWhiteSpace(BillCode))
                        dbCommand.AddString("@BillCode", BillCode);
                    if (!string.IsNullOrWhiteSpace(OnHoldCode))
                        dbCommand.AddString("@OnHoldCode", OnHoldCode);
                    dbCommand.AddDateTime("@EstStartDate", EstStartDate);
                    dbCommand.AddBool("@IsTicket", IsTicket);
                    if ( ! string.IsNullOrWhiteSpace(CancelCode))
                        dbCommand.AddString("@CancelCode", CancelCode);
                    if ( ! string.IsNullOrWhiteSpace(CancelDescription))
                        dbCommand.AddString("@CancelDescription", CancelDescription);
                    // @CloseDate is tied to CancelCode, not to CloseDate. It carries the
                    // canceldate parsed during validation, so a CloseDate without a CancelCode is
                    // never sent.
                    if ( ! string.IsNullOrWhiteSpace(CancelCode))
                        dbCommand.AddDateTime("@CloseDate", canceldate);
                    if( preProcessTransactionCallNotes)
                        dbCommand.AddString("@Notes", userSpotLightPersonalNoteStr);

                    // The generated call number comes back through this 32-character output
                    // parameter and is read right after the command runs.
                    dbCommand.AddString("@CallNumber", "", 32, DG.DB.Command.ParameterDirection.Output);   // generated call number

                    DG.DB.Connection.ExecuteCommand(dbCommand);
                    // sCallNumber links every later row to the new ticket. Moving any step above
                    // this line would leave it null.
                    sCallNumber = dbCommand.ParameterString("@CallNumber");

                    //Add File
                    sLastProcedure = "addFileArray";
                    // sLastProcedure and the one-based i name the failing step in the rollback
                    // message. Each loop resets i so the index refers to its own array.
                    i = 1;
                    foreach (DHD_AddFile2 item6 in addFileArray)
                    {
                        dbCommand = new DG.DB.Command();
                        dbCommand.SetProcedure("[DHD_AddFile]");
                        // Header, link and file IDs go in as the values fixed during validation
                        // and come back as the database's values, which are then read with
                        // NZParameterInt.
                        dbCommand.AddInt("@DBFileHeaderID", item6.DBFileHeaderID, DG.DB.Command.ParameterDirection.InputOutput);
                        dbCommand.AddInt("@DBFileLinkID", item6.DBFileLinkID, DG.DB.Command.ParameterDirection.InputOutput);
                        dbCommand.AddInt("@DBFileID", item6.DBFileID, DG.DB.Command.ParameterDirection.InputOutput);
                        dbCommand.AddInt("@DBFileTypeID", item6.DBFileTypeID);
                        dbCommand.AddInt("@DBFileLinkTypeID", item6.DBFileLinkTypeID);
                        dbCommand.AddString("@CallNumber", sCallNumber);
                        dbCommand.AddString("@Filename", item6.Filename);
                        dbCommand.AddString("@Description", item6.Description);
                        dbCommand.AddString("@UploadComputer", item6.UploadComputer);
                        dbCommand.AddString("@UploadPath", item6.UploadPath);
                        dbCommand.AddString("@ContentType", item6.ContentType);
                        dbCommand.AddString("@FileSize", item6.FileSize);
                        dbCommand.AddInt("@DBFileContentID", item6.DBFileContentID);
                        dbCommand.AddString("@NetworkFilePath", item6.NetworkFilePath);
                        dbCommand.AddString("@CreatorID", userid);
                        dbCommand.AddString("@UpdatorID", userid);

                        DG.DB.Connection.ExecuteCommand(dbCommand);
                        talviVexAddTicket3File aIt57 = new talviVexAddTicket3File();
                        // The reported IDs are the database outputs, while the other fields are
                        // copied from the request item.
                        aIt57.DBFileHeaderID = dbCommand.NZParameterInt("@DBFileHeaderID");
                        aIt57.DBFileLinkID = dbCommand.NZParameterInt("@DBFileLinkID");
                        aIt57.DBFileID = dbCommand.NZParameterInt("@DBFileID");
                        aIt57.DBFileTypeID = item6.DBFileTypeID;
                        aIt57.Filename = item6.Filename;
                        aIt57.Description = item6.Description;
                        aIt57.UploadComputer = item6.UploadComputer;
                        aIt57.UploadPath = item6.UploadPath;
                        aIt57.ContentType = item6.ContentType;
                        aIt57.FileSize = item6.FileSize;
                        aIt57.DBFileContentID = item6.DBFileContentID;
                        aIt57.NetworkFilePath = item6.NetworkFilePath;
                        // The file move uses the DBFileID returned by the database, not the one
                        // the caller sent.
                        result.AddedFiles.Add(aIt57);

                        // This will in-effect move the file from the ESN Service directory to the path and file name passed in.
                        SolmeNo.Utils.MoveFile(item6.Path, item6.File, aIt57.DBFileID);
                        i++;
                    }

                    //Add Note Attachment
                    sLastProcedure = "noteAttachmentArry";
                    i = 1;
                    foreach (DHD_NoteAttachment2 item8 in noteAttachmentArray)
                    {
                        // The header's attachment count and description are updated only for
                        // header IDs greater than 1. The header-ID update and the attachment
                        // insert below run for every item.
                        if (item8.DBFileHeaderID > 1)
                        {   // set NumAttachments and Description
                            dbCommand = new DG.DB.Command();
                            dbCommand.SetProcedure("[DHD_FileHeaderInfoUpdate]");
                            dbCommand.AddInt("@DBFileHeaderID", item8.DBFileHeaderID);
                            dbCommand.AddInt("@NumAttachments", item8.NumAttachments);
                            dbCommand.AddString("@Description", item8.Description);

                            DG.DB.Connection.ExecuteCommand(dbCommand);
                        }
                        // set DBFileHeaderID field in SCCallNotes
                        dbCommand = new DG.DB.Command();
                        // This sets the file header ID on the call notes of the new ticket, keyed
                        // by the generated call number.
                        dbCommand.SetProcedure("[DHD_FileHeaderIDUpdate]");
                        dbCommand.AddString("@CallNumber", sCallNumber);
                        dbCommand.AddInt("@DBFileHeaderID", item8.DBFileHeaderID);

                        DG.DB.Connection.ExecuteCommand(dbCommand);

                        //the forth sp
                        dbCommand = new DG.DB.Command();
                        // DBFileID is passed both ways. The returned value is both reported in
                        // AddedNoteFiles and used to move the attachment file.
                        dbCommand.SetProcedure("[DHD_AddNoteAttachment]");
                        dbCommand.AddInt("@DBFileID", item8.DBFileID, DG.DB.Command.ParameterDirection.InputOutput);
                        dbCommand.AddInt("@DBFileTypeID", item8.DBFileTypeID);
                        dbCommand.AddString("@Filename", item8.Filename);
                        dbCommand.AddString("@ContentType", item8.ContentType);
                        dbCommand.AddString("@FileSize", item8.FileSize);
                        dbCommand.AddInt("@DBFileContentID", item8.DBFileContentID);
                        dbCommand.AddString("@NetworkFilePath", item8.NetworkFilePath);
                        dbCommand.AddString("@CreatorID", userid);
                        dbCommand.AddString("@UpdatorID", userid);  // current user login
                        dbCommand.AddInt("@NoteID", item8.NoteID);
                        dbCommand.AddInt("@NoteDetailID", item8.NoteDetailID);

                        DG.DB.Connection.ExecuteCommand(dbCommand);

                        talviVexAddTicket3NoteFile ait57NoteFile = new talviVexAddTicket3NoteFile();
                        ait57NoteFile.DBFileID = dbCommand.NZParameterInt("@DBFileID");
                        ait57NoteFile.NoteID = item8.NoteID;
                        ait57NoteFile.NoteDetailID = item8.NoteDetailID;
                        result.AddedNoteFiles.Add(ait57NoteFile);

                        // This will in-effect move the file from the ESN Service directory to the path and file name passed in.
                        SolmeNo.Utils.MoveFile(item8.Path, item8.File, ait57NoteFile.DBFileID);

                        i++;
                    }

                    //Update Labor Detail
                    sLastProcedure = "updateLaborArray";
                    i = 1;
                    foreach (var item9 in updateLaborDetailArray)
                    {
                        dbCommand = new DG.DB.Command();
                        // Each labor detail is written against the new call number. The caller's
                        // user ID is recorded as the updater.
                        dbCommand.SetProcedure("[DHD_UpdateLaborDetail]");
                        dbCommand.AddString("@CallNumber", sCallNumber);
                        dbCommand.AddInt("@LaborDetailID", item9.LaborDetailID);
                        dbCommand.AddString("@TechnicianNumber", item9.TechnicianNumber);
                        dbCommand.AddString("@ActivityCode", item9.ActivityCode);
                        dbCommand.AddDateTime("@StartDateTime", item9.StartDateTime);
                        // End date, remarks and notes are sent only when present. A MinValue end
                        // date or null text leaves the procedure without that parameter.
                        if (item9.EndDateTime != DateTime.MinValue)
                            dbCommand.AddDateTime("@EndDateTime", item9.EndDateTime);
                        if (item9.Remarks != null)
                            dbCommand.AddString("@Remarks", item9.Remarks);
                        if (item9.Notes != null)
                            dbCommand.AddString("@Notes", item9.Notes);
                        dbCommand.AddString("@UserID", userid);

                        DG.DB.Connection.ExecuteCommand(dbCommand);

                        // A communication-history note is added only when remarks are non-empty
                        // and the item's own additional parameters ask for it.
                        if ((item9.Remarks != null) && (item9.Remarks.Length > 0))
                        {
                            // for how to set the flags Add Comm and update Current Technician to Y, see ticket 4897
                            bool bAddCommunicationHistory = false;
                            if (item9.aAdditionalParameters != null && item9.aAdditionalParameters.Count > 0)
                            {
                                for (int kk = 0; kk < item9.aAdditionalParameters.Count; kk++)
                                {
                                    // The key match ignores case, and the value must equal "true"
                                    // in any case, so "TRUE" also enables it. When the key
                                    // repeats, the last entry decides.
                                    if (item9.aAdditionalParameters[kk].Key.ToUpper() == "ADDCOMMUNICATION")
                                    {
                                        bAddCommunicationHistory = (item9.aAdditionalParameters[kk].Value.ToLower() == "true");
                                    }
                                }
                            }
                            if (bAddCommunicationHistory)
                            {
                                dbCommand = new DG.DB.Command();
                                dbCommand.SetProcedure("[DHD_InsertTicketNote]");
                                dbCommand.AddString("@UserID", userid);
                                dbCommand.AddString("@Note", item9.Remarks);
                                DG.DB.Results thisRS;
                                // When the note insert returns no result set, the link step is
                                // skipped and no error is raised. The labor update itself still
                                // stands.
                                if (DG.DB.Connection.ExecuteCommandWithRs(dbCommand, out thisRS))
                                {
                                    // The new note's IDs come from the result set and are then
                                    // linked to the ticket through the same procedure used for
                                    // work-order notes.
                                    int thisNoteID = thisRS.NZFieldValueInt("NoteID");
                                    int thisNoteDetailID = thisRS.NZFieldValueInt("NoteDetailID");

                                    dbCommand = new DG.DB.Command();
                                    dbCommand.SetProcedure("[DHD_LinkNoteToTicket]");
                                    dbCommand.AddString("@CallNumber", sCallNumber);
                                    dbCommand.AddInt("@NoteDetailID", thisNoteDetailID);
                                    dbCommand.AddInt("@NoteID", thisNoteID);

                                    DG.DB.Connection.ExecuteCommand(dbCommand);
                                }
                            }
                        }
                        i++;
                    }

                    //LinkNoteTWO
                    sLastProcedure = "linkNoteToWOArray";
                    i = 1;
                    foreach (DHD_LinkNoteToWorkOrder item11 in linkNoteToWOArray)
                    {
                        dbCommand = new DG.DB.Command();
                        // Work-order note links are written with the ticket link procedure,
                        // attaching each existing note detail to the new call number.
                        dbCommand.SetProcedure("[DHD_LinkNoteToTicket]");
                        dbCommand.AddString("@CallNumber", sCallNumber);
                        dbCommand.AddInt("@NoteDetailID", item11.NoteDetailID);
                        dbCommand.AddInt("@NoteID", item11.NoteID);

                        DG.DB.Connection.ExecuteCommand(dbCommand);
                        i++;
                    }

                    sLastProcedure = "linkNoteToTicketArray";
                    i = 1;
                    foreach (DHD_LinkNoteToTicket item12 in linkNoteToTicketArray)
                    {
                        dbCommand = new DG.DB.Command();
                        // The note sent here is the possibly encrypted text set during validation.
                        // The user ID is the trimmed value from the item, not the calling user.
                        dbCommand.SetProcedure("[DHD_UpdateCallNote]");
                        dbCommand.AddInt("@NoteDetailID", item12.NoteDetailID);
                        dbCommand.AddString("@CallNumber", sCallNumber);
                        dbCommand.AddString("@Note", item12.Note);
                        dbCommand.AddString("@NoteType", item12.NoteType);
                        dbCommand.AddString("@UserID", item12.UserID);

                        DG.DB.Connection.ExecuteCommand(dbCommand);

                        i++;
                    }

                    // set hold
                    sLastProcedure = "setHoldsArray";
                    i = 1;
                    foreach (DHD_SetHolds setHold in setHoldsArray)
                    {
                        dbCommand = new DG.DB.Command();
                        // Holds are set after all notes and labor are written, each with the date
                        // checked during validation.
                        dbCommand.SetProcedure("[DHD_CallHoldSet]");
                        dbCommand.AddString("@CallNumber", sCallNumber);
                        dbCommand.AddString("@OnHoldCode", setHold.OnHoldCodeNumber);
                        dbCommand.AddString("@UserID", userid);
                        dbCommand.AddDateTime("@SetDate", setHold.SetHoldDate);

                        DG.DB.Connection.ExecuteCommand(dbCommand);
                        i++;
                    }

                    // release hold
                    sLastProcedure = "releaseHoldsArray";
                    i = 1;
                    foreach (DHD_RemoveHolds removeHold in removeHoldsArray)
                    {
                        dbCommand = new DG.DB.Command();
                        // Releases run after all holds are set, so a hold set and released in the
                        // same request is applied in that order.
                        dbCommand.SetProcedure("[DHD_CallHoldRelease]");
                        dbCommand.AddString("@CallNumber", sCallNumber);
                        dbCommand.AddString("@OnHoldCode", removeHold.OnHoldCodeNumber);
                        dbCommand.AddString("@UserID", userid);
                        dbCommand.AddDateTime("@ReleaseDate", removeHold.ReleaseHoldDate);

                        DG.DB.Connection.ExecuteCommand(dbCommand);
                        i++;
                    }

                    dbCommand = new DG.DB.Command();
                    // The status update is the final write, flagged as a new ticket. It runs after
                    // holds, so the status is applied once hold changes are in place.
                    dbCommand.SetProcedure("[DHD_UpdateTicketStatus]");
                    dbCommand.AddString("@CallNumber", sCallNumber);
                    dbCommand.AddString("@Status", Status);
                    dbCommand.AddString("@UserID", userid);
                    dbCommand.AddBool("@IsNewTicket", true);

                    DG.DB.Connection.ExecuteCommand(dbCommand);

                    // Commit happens only after every procedure has succeeded. Any exception
                    // before this point undoes the ticket insert and all linked rows together.
                    DG.DB.Connection.CommitTrans("TALVIVEXAddTicket3");

                    // CallNumber is filled only after a successful commit, so a failed response
                    // never carries a call number.
                    result.CallNumber = sCallNumber;
                    result.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                }
                // encapsulate exceptions allowing them to roll back the transaction.
                catch (Exception e)
                {
                   // After rollback, the message names where the failure happened. For example, a
                   // failure on the second file reads "Insert ticket addFileArray[2] : " plus the
                   // database message; a failure in the ticket insert itself gives the plain form.
                   DG.DB.Connection.RollbackTrans("TALVIVEXAddTicket3");
                    if (sLastProcedure == null)
                        throw new ApplicationException("Insert ticket failed: " + e.Message);
                    else
                        throw new ApplicationException("Insert ticket " + sLastProcedure + "[" + i.ToString() + "] : " + e.Message);
                }

            }
            catch (Exception ex)
            {
                // Exceptions are not passed to the caller: the message is logged at debug level
                // and returned as a FAILURE status description.
                _oLog.Debug(ex.Message);
                result.Status = SolmeNo.Resources.ResStrings.FAILURE;
                result.StatusDescription = ex.Message;
            }
            finally
            {       // close the connection to PRIVILIX History.
                    // The finally block runs for every return above as well as after exceptions,
                    // so the connection is closed even when validation fails before the
                    // transaction starts.
                    SolmeNo.DBUtils.CloseConnection();
            }
            // Reached after a successful commit or after the outer catch has recorded the failure.
            return response;
        }
        #endregion TALVIVEXAddTicket3

    }  // End of Class
}  // End of namespace
