/*
 * Implements three service operations that share one pattern: a blank database instance falls back
 * to the "DefaultDataBaseInstance" app setting, an AuthInfo is built and checked with
 * DBUtils.ValidateRights, and the outcome is reported through Status and StatusDescription fields
 * on the returned wrapper rather than through exceptions. The ticket edit first validates every
 * scalar and array argument, collecting all problems before giving up. If validation passes, it
 * runs the main edit procedure and then one procedure per element of each array inside a single
 * named transaction, and it returns the database-assigned file IDs. The other two operations are
 * read-only lookups: one resolves an alternate number to an item, and the other lists every
 * vendor.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Configuration;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;

using log4net;
using log4net.Config;

using DG.DB;

using SolmeNo;
using SolmeNo.Resources;

namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {
        /// <summary>
        /// This function will modify a ticket. If a file is added, the file needs to be copied to the network share
        /// BEFORE this function is called. The function will return the FileID (this is the file id in the database that
        /// the file was assigned). These fields need to be saved and the file needs to be cross loaded to the archive
        /// no later the the next day to ensure the integrity of the system.
        /// </summary>
        public TALVIVEXEditTicket2 TALVIVEXEditTicket2(string pgmid, string userid, string password, string dataBaseInstance,
                                                  string CallNumber, string ProblemCodes, string ResolutionCodes, string TechnicianNumber,
                                                  string EquipmentNumber, string CustomerNumber, string BillToNumber, string ContractNumber, string ContactNumber,
                                                  string Caller, DateTime CallDate, string Description, string CallType, string Priority, string Status, string OnHoldCode,
                                                  DateTime EstStartDate, bool IsTicket, int DBFileHeaderID, string CancelCode, string CancelDescription, string CloseDate, DHD_AddFile[] addFileArray, DHD_DeleteFile[] deleteFileArray,
                                                  DHD_NoteAttachment[] noteAttachmentArray, DHD_UpdateLaborDetail[] updateLaborDetailArray, DHD_LinkNoteToTicket2[] linkNoteToTicketArray,
                                                  List<KeyValuePair<string, string>> additionalParameters)
        {
            // A null, empty or whitespace-only instance name means "use the configured default",
            // so callers can leave it blank.
            string sDataBaseInstance = (string.IsNullOrWhiteSpace(dataBaseInstance)) ?
                                ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            // The wrapper and its single result entry are built before the try block so that every
            // exit path (early validation return, caught exception or success) returns the same
            // object.
            TALVIVEXEditTicket2 oTALVIVEXEditTicket2 = new TALVIVEXEditTicket2();
            talviVexEditTicket2 oeciDHDEditTicket2 = new talviVexEditTicket2();
            // Holds the parsed close date. It stays DateTime.MinValue unless a cancel code is
            // supplied and CloseDate parses, and it is only sent to the database in that case.
            DateTime CloseDateSaved = DateTime.MinValue;
            // Both lists start empty, so a caller gets empty lists rather than null when the edit
            // fails or adds nothing.
            oeciDHDEditTicket2.AddedFiles = new List<talviVexEditTicket2File>();
            oeciDHDEditTicket2.AddedNoteFiles = new List<talviVexEditTicket2NoteFile>();
            oTALVIVEXEditTicket2.Add(oeciDHDEditTicket2);

            try
            {
                AuthInfo oAuthInfo = new AuthInfo();
                oAuthInfo.User = userid;
                oAuthInfo.CompanyID = sDataBaseInstance;
                oAuthInfo.Password = password;
                oAuthInfo.Version = "8.5.0";

                // The required rights are combined as a bit mask: select and update always, plus
                // insert only when note links are to be created. Reading Length on a null
                // linkNoteToTicketArray throws, which ends in the outer catch as a failure status.
                int iActions = (int)DG.DB.Connection.DatabaseActions.eSelect | (int)DG.DB.Connection.DatabaseActions.eUpdate;
                if (linkNoteToTicketArray.Length > 0)
                {
                    iActions = iActions | (int)DG.DB.Connection.DatabaseActions.eInsert;
                }
                // Rights are checked under the operation name "TALVIVEXEditTicket2". Any exception
                // raised here skips all validation and is turned into a failure status by the
                // outer catch.
                DBUtils.ValidateRights(oAuthInfo, "TALVIVEXEditTicket2", iActions, true);

                // These ten values are mandatory. If any one is missing, the method returns a
                // generic missing-parameter failure at once, without any database lookups.
                // EquipmentNumber, Description, OnHoldCode, ContractNumber and the code lists stay
                // optional.
                if (CallDate == DateTime.MinValue ||
                    string.IsNullOrWhiteSpace(BillToNumber) ||
                    string.IsNullOrWhiteSpace(Caller) ||
                    string.IsNullOrWhiteSpace(ContactNumber) ||
                    string.IsNullOrWhiteSpace(CallType) ||
                    string.IsNullOrWhiteSpace(TechnicianNumber) ||
                    string.IsNullOrWhiteSpace(Priority) ||
                    string.IsNullOrWhiteSpace(Status) ||
                    string.IsNullOrWhiteSpace(CallNumber) ||
                    string.IsNullOrWhiteSpace(CustomerNumber))
                {
                    oeciDHDEditTicket2.Status = ResStrings.FAILURE;
                    oeciDHDEditTicket2.StatusDescription = ResErrors.AT_LEAST_ONE_MISSING_PARAMETER;
                    return oTALVIVEXEditTicket2;
                }

                // Validate incoming data
                StringBuilder sDataIssues = new StringBuilder();
                // Every problem found below is appended to the same builder, so the caller sees
                // all issues in one response. Any appended text blocks the edit, even this
                // truncation notice: a four-character status such as "OPEN" makes the call fail.
                if (Status.Length > 3)
                {
                    sDataIssues.Append(Environment.NewLine + ResErrors.STATUS_WILL_BE_TRUNCATED);
                }
                // Each existence check below is a separate lookup. The bill-to number is checked
                // as a customer, just as the customer number is.
                if (ServiceUtils.CallExists(CallNumber) == false)
                {
                    sDataIssues.Append(Environment.NewLine + ResErrors.CALL_NUMBER_NOT_FOUND);
                }
                if (CustomerUtils.CustomerExists(CustomerNumber) == false)
                {
                    sDataIssues.Append(Environment.NewLine + ResErrors.CUSTOMER_NOT_FOUND);
                }
                if (CustomerUtils.CustomerExists(BillToNumber) == false)
                {
                    sDataIssues.Append(Environment.NewLine + ResErrors.BILLTO_NOT_FOUND);
                }
                if (CustomerUtils.ContactExists(ContactNumber) == false)
                {
                    sDataIssues.Append(Environment.NewLine + ResErrors.CONTACT_NOT_FOUND);
                }
                if (ServiceUtils.CallTypeExists(CallType) == false)
                {
                    sDataIssues.Append(Environment.NewLine + ResErrors.CALL_TYPE_NOT_FOUND);
                }
                if (ServiceUtils.TechnicianExists(TechnicianNumber) == false)
                {
                    sDataIssues.Append(Environment.NewLine + ResErrors.TECHNICIAN_NOT_FOUND);
                }
                if (ServiceUtils.PriorityExists(Priority) == false)
                {
                    sDataIssues.Append(Environment.NewLine + ResErrors.PRIORITY_NOT_FOUND);
                }
                // The estimated start date is required in practice: an unset (MinValue) date is
                // rejected, even though the missing-parameter check does not include it.
                if(EstStartDate == DateTime.MinValue)
                {
                    sDataIssues.Append(Environment.NewLine + ResErrors.EST_START_DATE_INVALID);
                }
                // Contract, problem and resolution codes are only checked for existence when
                // supplied; a blank value passes and is later left out of the procedure call.
                if (string.IsNullOrWhiteSpace(ContractNumber) == false && ServiceUtils.ContractExists(ContractNumber) == false)
                {
                    sDataIssues.Append(Environment.NewLine + ResErrors.CONTRACT_NOT_FOUND);
                }
                if (string.IsNullOrWhiteSpace(ProblemCodes) == false && ServiceUtils.ProblemCodesExist(ProblemCodes) == false)
                {
                    sDataIssues.Append(Environment.NewLine + ResErrors.PROBLEM_CODE_NOT_FOUND);
                }
                if (string.IsNullOrWhiteSpace(ResolutionCodes) == false && ServiceUtils.ResolutionCodesExist(ResolutionCodes) == false)
                {
                    sDataIssues.Append(Environment.NewLine + ResErrors.RESOLUTION_CODE_NOT_FOUND);
                }
                // A cancel code must exist and must come with a usable close date.
                if (string.IsNullOrWhiteSpace(CancelCode) == false)
                {
                    if (ServiceUtils.CancelCodeExists(CancelCode) == false)
                    {
                        sDataIssues.Append(Environment.NewLine + ResErrors.CANCEL_CODE_NOT_FOUND);
                    }
                    // TryParse sets CloseDateSaved to MinValue when it fails. The extra MinValue
                    // test also rejects a string that parses to the minimum date, so only a real
                    // date gets through to the @CloseDate parameter.
                    if (string.IsNullOrWhiteSpace(CloseDate) || !DateTime.TryParse(CloseDate, out CloseDateSaved) || CloseDateSaved == DateTime.MinValue)
                    {
                        sDataIssues.Append(Environment.NewLine + ResErrors.CALL_CANCEL_DATE_REQUIRED);
                    }                        
                }

                // Validate added files
                int iCount = 1;
                foreach (DHD_AddFile oDHDAddFile in addFileArray)
                {
                    // Header, type and link-type IDs must be positive, but a content ID of 0 is
                    // accepted. Filename, size and network path are required because the file is
                    // expected to already be on the network share.
                    if (oDHDAddFile.DBFileHeaderID <= 0 ||
                        oDHDAddFile.DBFileTypeID <= 0 ||
                        oDHDAddFile.DBFileLinkTypeID <= 0 ||
                        oDHDAddFile.DBFileContentID < 0 ||
                        string.IsNullOrWhiteSpace(oDHDAddFile.Filename) ||
                        string.IsNullOrWhiteSpace(oDHDAddFile.FileSize) ||
                        string.IsNullOrWhiteSpace(oDHDAddFile.NetworkFilePath))
                    {
                        sDataIssues.Append(Environment.NewLine + "addFileArray[" + iCount.ToString() + "]: " + ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);
                    }
                    else
                    {
                        // Negative link and file IDs are normalised to 0 on the caller's object.
                        // These values are later sent as the starting values of output parameters,
                        // so the database supplies the real IDs.
                        if (oDHDAddFile.DBFileLinkID < 0)
                        {
                            oDHDAddFile.DBFileLinkID = 0;
                        }
                        if (oDHDAddFile.DBFileID < 0)
                        {
                            oDHDAddFile.DBFileID = 0;
                        }
                    }
                    iCount++;
                }

                // Validate file fields
                iCount = 1;
                foreach (DHD_DeleteFile oDHDDeleteFile in deleteFileArray)
                {
                    // A delete needs all three identifying IDs to be positive; there is no partial
                    // match.
                    if (oDHDDeleteFile.DBFileHeaderID <= 0 ||
                        oDHDDeleteFile.DBFileLinkID <= 0 ||
                        oDHDDeleteFile.DBFileID <= 0)
                    {
                        sDataIssues.Append(Environment.NewLine + "deleteFileArray[" + iCount.ToString() + "]: " + ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);
                    }
                    iCount++;
                }

                // Validate file fields
                iCount = 1;
                foreach (DHD_NoteAttachment oDHDNoteAttachment in noteAttachmentArray)
                {
                    // For note attachments, NumAttachments may be 0 and DBFileContentID may be 0;
                    // every other numeric ID must be positive.
                    if (oDHDNoteAttachment.DBFileHeaderID <= 0 ||
                        oDHDNoteAttachment.DBFileTypeID <= 0 ||
                        oDHDNoteAttachment.DBFileContentID < 0 ||
                        oDHDNoteAttachment.NoteID <= 0 ||
                        oDHDNoteAttachment.NoteDetailID <= 0 ||
                        oDHDNoteAttachment.NumAttachments < 0 ||
                        string.IsNullOrWhiteSpace(oDHDNoteAttachment.Filename) ||
                        string.IsNullOrWhiteSpace(oDHDNoteAttachment.ContentType) ||
                        string.IsNullOrWhiteSpace(oDHDNoteAttachment.NetworkFilePath))
                    {
                        sDataIssues.Append(Environment.NewLine + "noteAttachmentArray[" + iCount.ToString() + "]: " + ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);
                    }
                    else if(oDHDNoteAttachment.DBFileID < 0)
                    {
                        oDHDNoteAttachment.DBFileID = 0;
                    }
                    iCount++;
                }

                // Validate labor details
                iCount = 1;
                foreach (DHD_UpdateLaborDetail oDHDUpdateLaborDetail in updateLaborDetailArray)
                {
                    // A LaborDetailID of 0 is allowed. The technician and activity code are looked
                    // up only when both are present, so one element can report several issues.
                    if (oDHDUpdateLaborDetail.LaborDetailID < 0 ||
                        string.IsNullOrWhiteSpace(oDHDUpdateLaborDetail.TechnicianNumber) ||
                        string.IsNullOrWhiteSpace(oDHDUpdateLaborDetail.ActivityCode))
                    {
                        sDataIssues.Append(Environment.NewLine + "updateLaborDetail[" + iCount.ToString() + "]: " + ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);
                    }
                    else
                    {
                        if (ServiceUtils.TechnicianExists(oDHDUpdateLaborDetail.TechnicianNumber) == false)
                        {
                            sDataIssues.Append(Environment.NewLine + "updateLaborDetail[" + iCount.ToString() + "]: " + ResErrors.TECHNICIAN_NOT_FOUND);
                        }
                        if (ServiceUtils.ActivityCodeExists(oDHDUpdateLaborDetail.ActivityCode) == false)
                        {
                            sDataIssues.Append(Environment.NewLine + "updateLaborDetail[" + iCount.ToString() + "]: " + ResErrors.ACTIVITY_CODE_NOT_FOUND);
                        }
                        // A start time is required for each labor entry, while EndDateTime is
                        // optional and is not validated.
                        if (oDHDUpdateLaborDetail.StartDateTime == DateTime.MinValue)
                        {
                            sDataIssues.Append(Environment.NewLine + "updateLaborDetail[" + iCount.ToString() + "]: " + ResErrors.START_DATE_REQUIRED);
                        }
                    }
                    iCount++;
                }

                // Validate note links

                iCount = 1;
                foreach (DHD_LinkNoteToTicket2 oDHDLinkNoteToTicket2 in linkNoteToTicketArray)
                {
                    // Linking needs both the note ID and the note detail ID to be positive.
                    if (oDHDLinkNoteToTicket2.NoteID <= 0 ||
                        oDHDLinkNoteToTicket2.NoteDetailID <= 0)
                    {
                        sDataIssues.Append(Environment.NewLine + "linkNoteArray[" + iCount.ToString() + "]: " + ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);
                    }
                    iCount++;
                }

                // Validation failure returns before the transaction starts. Each issue begins with
                // a newline, so the description reads "Parameter issues: " followed by one issue
                // per line.
                if (sDataIssues.Length > 0)
                {
                    oeciDHDEditTicket2.Status = ResStrings.FAILURE;
                    oeciDHDEditTicket2.StatusDescription = "Parameter issues: " + sDataIssues.ToString();
                    return oTALVIVEXEditTicket2;
                }

                // Validation passed to start the database manipulation
                string SectionReference = null;
                // Every command from here to the commit runs in this named transaction. The same
                // name is passed to CommitTrans and RollbackTrans, so the ticket edit and all
                // file, note and labor changes are kept or discarded together.
                DG.DB.Connection.BeginTrans("TALVIVEXEditTicket2");
                try
                {
                    DG.DB.Command oSQLEditTick = new DG.DB.Command();
                    // Optional values (equipment, contract, on-hold code, cancel fields) are left
                    // out of the parameter list when blank instead of being sent as empty strings.
                    oSQLEditTick.SetProcedure("[DHD_EditTicket]");
                    oSQLEditTick.AddString("@CallNumber", CallNumber);
                    oSQLEditTick.AddString("@UserID", userid);
                    oSQLEditTick.AddString("@ProblemCodes", ProblemCodes);
                    oSQLEditTick.AddString("@ResolutionCodes", ResolutionCodes);
                    oSQLEditTick.AddString("@TechnicianNumber", TechnicianNumber);
                    if (string.IsNullOrWhiteSpace(EquipmentNumber) == false)
                    {
                        oSQLEditTick.AddString("@EquipmentNumber", EquipmentNumber);
                    }
                    oSQLEditTick.AddString("@CustomerNumber", CustomerNumber);
                    oSQLEditTick.AddString("@BillToNumber", BillToNumber);
                    if (string.IsNullOrWhiteSpace(ContractNumber) == false)
                    {
                        oSQLEditTick.AddString("@ContractNumber", ContractNumber);
                    }
                    oSQLEditTick.AddString("@ContactNumber", ContactNumber);
                    oSQLEditTick.AddString("@Caller", Caller);
                    oSQLEditTick.AddDateTime("@Date", CallDate);
                    oSQLEditTick.AddString("@Description", Description);
                    oSQLEditTick.AddString("@CallType", CallType);
                    oSQLEditTick.AddString("@Priority", Priority);
                    oSQLEditTick.AddString("@Status", Status);
                    if (string.IsNullOrWhiteSpace(OnHoldCode) == false)
                    {
                        oSQLEditTick.AddString("@OnHoldCode", OnHoldCode);
                    }
                    // The estimated start date goes through AddDate, while the call date and close
                    // date use AddDateTime.
                    oSQLEditTick.AddDate("@EstStartDate", EstStartDate);
                    oSQLEditTick.AddBool("@IsTicket", IsTicket);
                    // The header ID is passed through exactly as received; it is not validated
                    // above.
                    oSQLEditTick.AddInt("@DBFileHeaderID", DBFileHeaderID);
                    if (string.IsNullOrWhiteSpace(CancelCode) == false)
                    {
                        oSQLEditTick.AddString("@CancelCode", CancelCode);
                    }
                    if (string.IsNullOrWhiteSpace(CancelDescription) == false)
                    {
                        oSQLEditTick.AddString("@CancelDescription", CancelDescription);
                    }
                    // @CloseDate is only sent with a cancel code, which guarantees that
                    // CloseDateSaved holds the date validated earlier.
                    if (string.IsNullOrWhiteSpace(CancelCode) == false)
                    {
                        oSQLEditTick.AddDateTime("@CloseDate", CloseDateSaved);
                    }
                    DG.DB.Connection.ExecuteCommand(oSQLEditTick);

                    // Add Files
                    SectionReference = "addFileArray";
                    iCount = 1;
                    foreach (DHD_AddFile oDHDAddFile in addFileArray)
                    {
                        oSQLEditTick = new DG.DB.Command();
                        oSQLEditTick.SetProcedure("[DHD_AddFile]");
                        // The header, link and file IDs are output parameters seeded with the
                        // caller's values (0 after normalisation). The procedure's values are read
                        // back after execution.
                        oSQLEditTick.AddInt("@DBFileHeaderID", oDHDAddFile.DBFileHeaderID, DG.DB.Command.ParameterDirection.Output);
                        oSQLEditTick.AddInt("@DBFileLinkID", oDHDAddFile.DBFileLinkID, DG.DB.Command.ParameterDirection.Output);
                        oSQLEditTick.AddInt("@DBFileID", oDHDAddFile.DBFileID, DG.DB.Command.ParameterDirection.Output);
                        oSQLEditTick.AddInt("@DBFileTypeID", oDHDAddFile.DBFileTypeID);
                        oSQLEditTick.AddInt("@DBFileLinkTypeID", oDHDAddFile.DBFileLinkTypeID);
                        oSQLEditTick.AddString("@CallNumber", CallNumber);
                        oSQLEditTick.AddString("@Filename", oDHDAddFile.Filename);
                        oSQLEditTick.AddString("@Description", oDHDAddFile.Description);
                        oSQLEditTick.AddString("@UploadComputer", oDHDAddFile.UploadComputer);
                        oSQLEditTick.AddString("@UploadPath", oDHDAddFile.UploadComputer); // Left in for old functionality
                        oSQLEditTick.AddString("@ContentType", oDHDAddFile.ContentType);
                        oSQLEditTick.AddString("@FileSize", oDHDAddFile.FileSize);
                        oSQLEditTick.AddInt("@DBFileContentID", oDHDAddFile.DBFileContentID);
                        oSQLEditTick.AddString("@NetworkFilePath", oDHDAddFile.NetworkFilePath);
                        oSQLEditTick.AddString("@CreatorID", userid);
                        oSQLEditTick.AddString("@UpdatorID", userid);
                        DG.DB.Connection.ExecuteCommand(oSQLEditTick);

                        // Each response entry combines the IDs assigned by the database with the
                        // caller's descriptive fields. These IDs are the FileID values the summary
                        // says must be saved.
                        talviVexEditTicket2File oeciDHDEditTicket2File = new talviVexEditTicket2File();
                        oeciDHDEditTicket2File.DBFileHeaderID = oSQLEditTick.NZParameterInt("@DBFileHeaderID");
                        oeciDHDEditTicket2File.DBFileLinkID = oSQLEditTick.NZParameterInt("@DBFileLinkID");
                        oeciDHDEditTicket2File.DBFileID = oSQLEditTick.NZParameterInt("@DBFileID");
                        oeciDHDEditTicket2File.DBFileTypeID = oDHDAddFile.DBFileTypeID;
                        oeciDHDEditTicket2File.Filename = oDHDAddFile.Filename;
                        oeciDHDEditTicket2File.Description = oDHDAddFile.Description;
                        oeciDHDEditTicket2File.UploadComputer = oDHDAddFile.UploadComputer;
                        oeciDHDEditTicket2File.UploadPath = oDHDAddFile.UploadPath;
                        oeciDHDEditTicket2File.ContentType = oDHDAddFile.ContentType;
                        oeciDHDEditTicket2File.FileSize = oDHDAddFile.FileSize;
                        oeciDHDEditTicket2File.DBFileContentID = oDHDAddFile.DBFileContentID;
                        oeciDHDEditTicket2File.NetworkFilePath = oDHDAddFile.NetworkFilePath;
                        oeciDHDEditTicket2.AddedFiles.Add(oeciDHDEditTicket2File);

                        iCount++;
                    }

                    // Delete Files
                    SectionReference = "deleteFileArray";
                    iCount = 1;
                    // Deletes run after all adds, each identified by its header, file and link
                    // IDs.
                    foreach (DHD_DeleteFile oDHDDeleteFile in deleteFileArray)
                    {
                        oSQLEditTick = new DG.DB.Command();
                        oSQLEditTick.SetProcedure("[DBFile_Delete]");
                        oSQLEditTick.AddInt("@DBFileHeaderID", oDHDDeleteFile.DBFileHeaderID);
                        oSQLEditTick.AddInt("@DBFileID", oDHDDeleteFile.DBFileID);
                        oSQLEditTick.AddInt("@DBFileLinkID", oDHDDeleteFile.DBFileLinkID);
                        DG.DB.Connection.ExecuteCommand(oSQLEditTick);

                        iCount++;
                    }

                    // Attach Notes
                    SectionReference = "noteAttachmentArry";
                    iCount = 1;
                    foreach (DHD_NoteAttachment oDHDNoteAttachment in noteAttachmentArray)
                    {
                        // Header info is only updated when the header ID is greater than 1. An
                        // entry with header ID 1 passes validation but skips this step, while the
                        // two procedures below still run for it.
                        if (oDHDNoteAttachment.DBFileHeaderID > 1)
                        {
                            oSQLEditTick = new DG.DB.Command();
                            oSQLEditTick.SetProcedure("[DHD_FileHeaderInfoUpdate]");
                            oSQLEditTick.AddInt("@DBFileHeaderID", oDHDNoteAttachment.DBFileHeaderID);
                            oSQLEditTick.AddInt("@NumAttachments", oDHDNoteAttachment.NumAttachments);
                            oSQLEditTick.AddString("@Description", oDHDNoteAttachment.Description);
                            DG.DB.Connection.ExecuteCommand(oSQLEditTick);
                        }

                        // The call is pointed at the attachment's file header before the
                        // attachment row is added, and this happens once per attachment.
                        oSQLEditTick = new DG.DB.Command();
                        oSQLEditTick.SetProcedure("[DHD_FileHeaderIDUpdate]");
                        oSQLEditTick.AddString("@CallNumber", CallNumber);
                        oSQLEditTick.AddInt("@DBFileHeaderID", oDHDNoteAttachment.DBFileHeaderID);
                        DG.DB.Connection.ExecuteCommand(oSQLEditTick);

                        oSQLEditTick = new DG.DB.Command();
                        oSQLEditTick.SetProcedure("[DHD_AddNoteAttachment]");
                        // DBFileID is an output parameter. Its returned value, together with the
                        // note IDs, is reported in AddedNoteFiles.
                        oSQLEditTick.AddInt("@DBFileID", oDHDNoteAttachment.DBFileID, DG.DB.Command.ParameterDirection.Output);
                        oSQLEditTick.AddInt("@DBFileTypeID", oDHDNoteAttachment.DBFileTypeID);
                        oSQLEditTick.AddString("@Filename", oDHDNoteAttachment.Filename);
                        oSQLEditTick.AddString("@ContentType", oDHDNoteAttachment.ContentType);
                        oSQLEditTick.AddString("@FileSize", oDHDNoteAttachment.FileSize);
                        oSQLEditTick.AddInt("@DBFileContentID", oDHDNoteAttachment.DBFileContentID);
                        oSQLEditTick.AddString("@NetworkFilePath", oDHDNoteAttachment.NetworkFilePath);
                        oSQLEditTick.AddString("@CreatorID", userid);
                        oSQLEditTick.AddString("@UpdatorID", userid);
                        oSQLEditTick.AddInt("@NoteID", oDHDNoteAttachment.NoteID);
                        oSQLEditTick.AddInt("@NoteDetailID", oDHDNoteAttachment.NoteDetailID);
                        DG.DB.Connection.ExecuteCommand(oSQLEditTick);

                        talviVexEditTicket2NoteFile oeciDHDEditTicket2NoteFile = new talviVexEditTicket2NoteFile();
                        oeciDHDEditTicket2NoteFile.DBFileID = oSQLEditTick.NZParameterInt("@DBFileID");
                        oeciDHDEditTicket2NoteFile.NoteID = oDHDNoteAttachment.NoteID;
                        oeciDHDEditTicket2NoteFile.NoteDetailID = oDHDNoteAttachment.NoteDetailID;
                        oeciDHDEditTicket2.AddedNoteFiles.Add(oeciDHDEditTicket2NoteFile);

                        iCount++;
                    }

                    // Labor updates reuse the ticket's call number and record the requesting user
                    // as the updater.
                    SectionReference = "updateLaborArray";
                    iCount = 1;
                    foreach (DHD_UpdateLaborDetail oDHDUpdateLaborDetail in updateLaborDetailArray)
                    {
                        oSQLEditTick = new DG.DB.Command();
                        oSQLEditTick.SetProcedure("[DHD_UpdateLaborDetail]");
                        oSQLEditTick.AddString("@CallNumber", CallNumber);
                        oSQLEditTick.AddInt("@LaborDetailID", oDHDUpdateLaborDetail.LaborDetailID);
                        oSQLEditTick.AddString("@TechnicianNumber", oDHDUpdateLaborDetail.TechnicianNumber);
                        oSQLEditTick.AddString("@ActivityCode", oDHDUpdateLaborDetail.ActivityCode);
                        oSQLEditTick.AddDateTime("@StartDateTime", oDHDUpdateLaborDetail.StartDateTime);
                        // An unset end time (MinValue) is not sent at all.
                        if (oDHDUpdateLaborDetail.EndDateTime != DateTime.MinValue)
                        {
                            oSQLEditTick.AddDateTime("@EndDateTime", oDHDUpdateLaborDetail.EndDateTime);
                        }
                        oSQLEditTick.AddString("@Remarks", oDHDUpdateLaborDetail.Remarks);
                        oSQLEditTick.AddString("@Notes", oDHDUpdateLaborDetail.Notes);
                        oSQLEditTick.AddString("@UserID", userid);
                        DG.DB.Connection.ExecuteCommand(oSQLEditTick);

                        iCount++;
                    }

                    // Link notes
                    SectionReference = "linkNoteArray";
                    iCount = 1;
                    // Note links run last; their presence is the only reason the insert right was
                    // requested.
                    foreach (DHD_LinkNoteToTicket2 oDHDLinkNoteToTicket2 in linkNoteToTicketArray)
                    {
                        oSQLEditTick = new DG.DB.Command();
                        oSQLEditTick.SetProcedure("[DHD_LinkNoteToTicket]");
                        oSQLEditTick.AddString("@CallNumber", CallNumber);
                        oSQLEditTick.AddInt("@NoteDetailID", oDHDLinkNoteToTicket2.NoteDetailID);
                        oSQLEditTick.AddInt("@NoteID", oDHDLinkNoteToTicket2.NoteID);
                        DG.DB.Connection.ExecuteCommand(oSQLEditTick);

                        iCount++;
                    }

                    // The commit happens only after every array has been processed, and success is
                    // set only after the commit. On success StatusDescription is not set.
                    DG.DB.Connection.CommitTrans("TALVIVEXEditTicket2");
                    oeciDHDEditTicket2.Status = ResStrings.SUCCESS;
                }
                catch (Exception ex)
                {
                    // The rollback discards the ticket edit and any file, note or labor changes
                    // already made. The rethrown ApplicationException carries the section and
                    // one-based element number, for example "Edit ticket linkNoteArray[3] : "
                    // followed by the cause, and the outer catch turns it into the status.
                    DG.DB.Connection.RollbackTrans("TALVIVEXEditTicket2");
                    if (SectionReference == null)
                    {
                        throw new ApplicationException("Edit ticket failed: " + ex.Message);
                    }
                    throw new ApplicationException("Edit ticket " + SectionReference + "[" + iCount.ToString() + "] : " + ex.Message);
                }
            }
            catch(Exception ex)
            {
                // No exception leaves the method. Validation-stage errors and wrapped transaction
                // errors both become a failure status with the exception message as the
                // description.
                _oLog.Debug(ex.Message);
                oeciDHDEditTicket2.Status = ResStrings.FAILURE;
                oeciDHDEditTicket2.StatusDescription = ex.Message;
            }
            finally
            {
                // This runs on every path, including the two early validation returns, so the
                // connection is closed whether the call succeeds or fails.
                DBUtils.CloseConnection();
            }

            return oTALVIVEXEditTicket2;
        }

        /// <summary>
        /// CiItem Catalog. This function will search and return results based on the alternate number provided.
        /// </summary>
        public GetItemByAlternateNumber GetItemByAlternateNumber(string pgmid, string userid, string password, string dataBaseInstance,
                                                                 string alternateNumber,
                                                                 List<KeyValuePair<string, string>> additionalParameters)
        {
            // A blank instance falls back to the configured default, as in the other operations.
            string sDataBaseInstance = (string.IsNullOrWhiteSpace(dataBaseInstance)) ?
                                ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            // The single result entry is added to the outbound wrapper on every path, so callers
            // always receive exactly one entry.
            getItemByAlternateNumber oGetItemByAlternateNumber = new getItemByAlternateNumber();
            GetItemByAlternateNumber oOutboundGetItemByAlternateNumber = new GetItemByAlternateNumber();

            try
            {
                AuthInfo oAuthInfo = new AuthInfo();
                oAuthInfo.User = userid;
                oAuthInfo.CompanyID = sDataBaseInstance;
                oAuthInfo.Password = password;
                oAuthInfo.Version = "8.5.0";

                // Rights are checked under "GetItemByAlternateNumber" with the select and update
                // mask; an exception here goes to the catch block.
                DBUtils.ValidateRights(oAuthInfo, "GetItemByAlternateNumber", (int)Connection.DatabaseActions.eSelect | (int)Connection.DatabaseActions.eUpdate, true);

                // A blank alternate number returns a failure before any query runs.
                if (string.IsNullOrWhiteSpace(alternateNumber))
                {
                    oGetItemByAlternateNumber._Status = ResStrings.FAILURE;
                    oGetItemByAlternateNumber._StatusDescription = ResErrors.ALTERNATE_NUMBER_REQUIRED;
                    oOutboundGetItemByAlternateNumber.Add(oGetItemByAlternateNumber);
                    return oOutboundGetItemByAlternateNumber;
                }

                // Query for the item
                SQLString SQL = new SQLString(@"SELECT DISTINCT TOP 1
                           i.Item,
                           i.Description ItemDescription,
                           c.CustomerNumber,
                           c.CustomerName,
                           CASE WHEN v.mfgNumber = [@AltNumber] THEN 1 ELSE 0 END AS MfgMatch,
                           CASE WHEN i.OEMNumber = [@AltNumber] THEN 1 ELSE 0 END AS OEMMatch,
                           CASE WHEN i.BarCode   = [@AltNumber] THEN 1 ELSE 0 END AS BarMatch,
                           CASE WHEN sn.SerialNumber = [@AltNumber] THEN 1 ELSE 0 END AS SrlMatch
                    FROM ICItems i
                    LEFT JOIN ICItemVendorMfgNumbers v ON v.ItemID = i.ItemID
                    LEFT JOIN ICSerialNumbers sn ON sn.ItemID = i.ItemID
                    LEFT JOIN ARCustomers c ON c.CustomerID = sn.CustomerID
                    WHERE v.MfgNumber = [@AltNumber]
                       OR i.OEMNumber = [@AltNumber]
                       OR i.BarCode = [@AltNumber]
                       OR sn.SerialNumber = [@AltNumber]
                    ORDER BY MfgMatch DESC, OEMMatch DESC, BarMatch DESC, SrlMatch DESC ");
                // Fills the bracketed @AltNumber markers in the query with the caller's value.
                SQL.addString("@AltNumber", alternateNumber);
                Results oRS;
                // Fields are filled only when a row comes back. With no match, the entry keeps its
                // default values but is still marked SUCCESS, so callers must check ItemNumber to
                // tell whether anything was found.
                if (DG.DB.Connection.ExecuteSQLStringWithRs(SQL, out oRS))
                {
                    oGetItemByAlternateNumber.ItemNumber = oRS.NZFieldValueString("Item");
                    oGetItemByAlternateNumber.ItemDescription = oRS.NZFieldValueString("ItemDescription");
                    oGetItemByAlternateNumber.CustomerNumber = oRS.NZFieldValueString("CustomerNumber");
                    oGetItemByAlternateNumber.CustomerName = oRS.NZFieldValueString("CustomerName");
                    oGetItemByAlternateNumber.IsMfgNumberMatch = oRS.FieldValueBool("MfgMatch");
                    oGetItemByAlternateNumber.IsOEMNumberMatch = oRS.FieldValueBool("OEMMatch");
                    oGetItemByAlternateNumber.IsBarCodeMatch = oRS.FieldValueBool("BarMatch");
                    oGetItemByAlternateNumber.IsSerialNumberMatch = oRS.FieldValueBool("SrlMatch");
                }
                DG.DB.Connection.CloseResults(oRS);

                DBUtils.CloseConnection();

                oGetItemByAlternateNumber._Status = ResStrings.SUCCESS;
                oGetItemByAlternateNumber._StatusDescription = string.Empty;
                oOutboundGetItemByAlternateNumber.Add(oGetItemByAlternateNumber);
            }
            catch (Exception ex)
            {
                // Any failure is logged at debug level, the connection is closed and the exception
                // message is returned as the status description.
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();

                oGetItemByAlternateNumber._Status = ResStrings.FAILURE;
                oGetItemByAlternateNumber._StatusDescription = ex.Message;
                oOutboundGetItemByAlternateNumber.Add(oGetItemByAlternateNumber);
            }

            return oOutboundGetItemByAlternateNumber;
        }

        /// <summary>
        /// This function will allow the requester to get a list of vendors.
        /// </summary>
        public GetVendorList2 GetVendorList2(string pgmid, string userid, string password, string dataBaseInstance,
                                             List<KeyValuePair<string, string>> additionalParameters)
        {
            // A blank instance falls back to the configured default, as in the other operations.
            string sDataBaseInstance = (string.IsNullOrWhiteSpace(dataBaseInstance)) ? 
                                ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            // The wrapper holds a single result entry that carries both the vendor list and the
            // status.
            GetVendorList2 oOutboundGetVendorList2 = new GetVendorList2();
            getVendorList2 oGetVendorList2 = new getVendorList2();
            oOutboundGetVendorList2.Add(oGetVendorList2);

            try
            {
                AuthInfo oAuthInfo = new AuthInfo();
                oAuthInfo.User = userid;
                oAuthInfo.CompanyID = sDataBaseInstance;
                oAuthInfo.Password = password;
                oAuthInfo.Version = "8.5.0";

                // Only select rights are needed, because this operation just reads the vendor
                // table.
                DBUtils.ValidateRights(oAuthInfo, "GetVendorList2", (int)DG.DB.Connection.DatabaseActions.eSelect, true);

                DG.DB.Results oRS;
                // Returns every vendor, inactive ones included, with the Active flag. The query
                // has no ORDER BY, so the row order is whatever the database returns.
                if(DG.DB.Connection.ExecuteSQLStringWithRs(new SQLString("SELECT VendorNumber, VendorName, Active FROM APVendors"), out oRS))
                {
                    // Rows are collected into one list, which is attached to the result only after
                    // the loop ends.
                    GetVendorList2Entry oGetVendorList2Entry = new GetVendorList2Entry();

                    // Each pass reads the current row and then calls MoveNext, and the loop ends
                    // once HasMoreRecords reports false.
                    while (oRS.HasMoreRecords())
                    {
                        getVendorList2Entry oeciGetVendorList2Entry = new getVendorList2Entry();
                        oeciGetVendorList2Entry.VendorNumber = oRS.FieldValueString("VendorNumber");
                        oeciGetVendorList2Entry.VendorName = oRS.FieldValueString("VendorName");
                        oeciGetVendorList2Entry.Active = oRS.FieldValueBool("Active");
                        oGetVendorList2Entry.Add(oeciGetVendorList2Entry);

                        oRS.MoveNext();
                    }
                    // The list and the SUCCESS status are set only when the query reports success.
                    // Otherwise both are left unset and no exception is raised.
                    oGetVendorList2.VendorList = oGetVendorList2Entry;
                    oGetVendorList2.Status = ResStrings.SUCCESS;
                }
                DG.DB.Connection.CloseResults(oRS);
                DBUtils.CloseConnection();

            }
            catch (InvalidOperationException ex)
            {
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                oGetVendorList2.Status = ResStrings.FAILURE;
                oGetVendorList2.StatusDescription = ex.Message;
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                oGetVendorList2.Status = ResStrings.FAILURE;
                oGetVendorList2.StatusDescription = ex.Message;
            }
            return oOutboundGetVendorList2;
        }
    }
}
