/*
 * Implements three service operations of the partial SerializedContract class. One creates a
 * service ticket together with its attached files, note attachments, labor entries and note links.
 * The other two return problem-code or resolution-code history for a date range. Each operation
 * resolves the database instance, builds an AuthInfo and checks feature rights before doing
 * anything else. It then gathers every parameter problem into one message, writes or reads through
 * stored procedures via Command and Connection, and ends every path with DBUtils.CloseConnection
 * in a finally block. Exceptions do not escape: they are logged and returned as a FAILURE status
 * carrying the exception message.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Configuration;
using System.ServiceModel;
using log4net;

using SolmeNo;
using SolmeNo.Resources;
using enumServices = SolmeNo.Consts.ESN_MethodName;
using Ionic.Zip;

        using PriviLix.GARBERO.ESNService;

using DG.DB;


    
namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {

		/// <summary>
		/// Validates the request, then inserts the ticket and its child rows in one transaction and
		/// returns the new call number and the file IDs written back by the database. The order is:
		/// rights check, required-field check, lookup checks, per-element array checks, then
		/// DHD_InsertTicket followed by the four array loops. The child loops need the call number
		/// returned by the insert, so they must stay after it. Any failure after BeginTrans rolls
		/// everything back and is reported as FAILURE, naming the section and the element position.
		/// </summary>
		public TALVIVEXAddTicket2 TALVIVEXAddTicket2(string pgmid,string userid, string password, string dataBaseInstance, DateTime CallDate, string BillToNumber, string EquipmentNumber, string EquipDesc, string EquipModel, string EquipSN, string Caller, string ContactNumber, string Description, string EQCustNumber, string CallType, string TechnicianNumber, string AddressStreet, string AddressCity, string AddressState, string AddressZip, string ProblemCodes, string ResolutionCodes, string Priority, string Status, string OnHoldCode, DateTime EstStartDate, bool IsTicket, string CancelCode, string CancelDescription, string CloseDate, DHD_AddFile[] addFileArray, DHD_NoteAttachment[] noteAttachmentArray, DHD_UpdateLaborDetail[] updateLaborDetailArray, DHD_LinkNoteToTicket2[] linkNoteToTicketArray, List<KeyValuePair<string, string>> additionalParameters)
		{
            // A blank or whitespace instance name falls back to the DefaultDataBaseInstance app
            // setting; if that key is absent too, AppSettings returns null and dbInst is null.
            string dbInst = String.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            TALVIVEXAddTicket2 ecDHDDAddTicket2Resp = new TALVIVEXAddTicket2();
            talviVexAddTicket2 talviVexAddTicket2Resp = new talviVexAddTicket2();
			// Stays at MinValue unless a cancel code is given and CloseDate parses. It is sent to
			// the database only under that same cancel-code condition.
			DateTime uiCloseDate = DateTime.MinValue;
			// Both lists start empty, so a successful call with no files or attachments returns
			// empty lists rather than null.
			talviVexAddTicket2Resp.AddedFiles = new List<talviVexAddTicket2File>();
			talviVexAddTicket2Resp.AddedNoteFiles = new List<talviVexAddTicket2NoteFile>();
			// The inner response is attached before any work is done. Every return below,
			// including the early failures and the catch block, therefore hands back a wrapper
			// that already holds it, and later status changes on the inner object show through.
			ecDHDDAddTicket2Resp.Add(talviVexAddTicket2Resp);
			try
			{
                AuthInfo authInfo = new AuthInfo();
                authInfo.User = userid;
                authInfo.CompanyID = dbInst;
                authInfo.Password = password;
                // AuthInfo carries the caller's credentials, with the resolved instance as company
                // ID, into the rights check.
                authInfo.Version = "8.5.0";

				// The required rights are the sum of two feature flags, and linking notes adds a
				// third, so a caller without the CallNote right can still create tickets that link
				// no notes. linkNoteToTicketArray must not be null: a null array throws at the
				// Length check, and the outer catch reports it as FAILURE.
				int requiredRights = Convert.ToInt32(ApiFeatureMask.CallInformation) + Convert.ToInt32(ApiFeatureMask.SaveEditCall);
				// validate for call notes
				if (linkNoteToTicketArray.Length > 0)
			    {
					requiredRights = requiredRights + Convert.ToInt32(ApiFeatureMask.CallNote);
				}
				
				// Runs before any parameter checks, so a caller without rights learns nothing
				// about which parameters are wrong. If it throws, the outer catch turns the
				// exception into a FAILURE response.
				DBUtils.ValidateRights(authInfo, enumServices.TALVIVEXAddTicket2.ToString(), requiredRights, true);
				#region Basic validations

				// CallDate and twelve string fields are mandatory. Missing any one returns the
				// generic missing-parameter failure at once, before any database lookup runs.
				// Equipment fields, Description, problem and resolution codes, OnHoldCode and the
				// cancel fields are optional at this point.
				if (CallDate == DateTime.MinValue || 
						String.IsNullOrWhiteSpace(BillToNumber) ||
						String.IsNullOrWhiteSpace(Caller) ||
						String.IsNullOrWhiteSpace(ContactNumber) ||
						String.IsNullOrWhiteSpace(EQCustNumber) ||
						String.IsNullOrWhiteSpace(CallType) ||
						String.IsNullOrWhiteSpace(TechnicianNumber) ||
						String.IsNullOrWhiteSpace(AddressStreet) ||
						String.IsNullOrWhiteSpace(AddressCity) ||
						String.IsNullOrWhiteSpace(AddressState) ||
						String.IsNullOrWhiteSpace(AddressZip) ||
						String.IsNullOrWhiteSpace(Priority) ||
						String.IsNullOrWhiteSpace(Status))
				{
					talviVexAddTicket2Resp.Status = ResStrings.FAILURE;
					talviVexAddTicket2Resp.StatusDescription = ResErrors.AT_LEAST_ONE_MISSING_PARAMETER;
					return ecDHDDAddTicket2Resp;
				}
				
				// Collects each remaining problem as a newline-prefixed entry, so the caller gets
				// the whole list in one response. Any entry at all makes the request fail at the
				// message.Length check below.
				StringBuilder message = new StringBuilder();

				// Although the text reads as a warning, it goes into message like every error. A
				// Status of four or more characters, for example "OPEN", therefore fails the
				// request rather than being shortened.
				if (Status.Length > 3)
				{
					message.Append(Environment.NewLine + ResErrors.STATUS_WILL_BE_TRUNCATED);
				}

				if (!CustomerUtils.CustomerExists(BillToNumber))
				{
					message.Append(Environment.NewLine + ResErrors.BILLTO_NOT_FOUND);
				}
				
				if (!CustomerUtils.ContactExists(ContactNumber))
				{
					message.Append(Environment.NewLine + ResErrors.CONTACT_NOT_FOUND);
				}
				
				// EQCustNumber goes through the same customer lookup as BillToNumber; the two may
				// name the same customer or different ones.
				if (!CustomerUtils.CustomerExists(EQCustNumber))
				{
					message.Append(Environment.NewLine + ResErrors.EQUIPMENT_CUSTOMER_NOT_FOUND);
				}
				
				if (!ServiceUtils.CallTypeExists(CallType))
				{
					message.Append(Environment.NewLine + ResErrors.CALL_TYPE_NOT_FOUND);
				}
				
				if (!ServiceUtils.TechnicianExists(TechnicianNumber))
				{
					message.Append(Environment.NewLine + ResErrors.TECHNICIAN_NOT_FOUND);
				}
				
				if (!ServiceUtils.PriorityExists(Priority))
				{
					message.Append(Environment.NewLine + ResErrors.PRIORITY_NOT_FOUND);
				}
				
				// EstStartDate is required but is checked here rather than in the first block, so
				// its absence is reported together with the lookup errors.
				if (EstStartDate == DateTime.MinValue)
				{
					message.Append(Environment.NewLine + ResErrors.EST_START_DATE_INVALID);
				}
				
				// Problem and resolution codes are optional. The lookup runs only when text is
				// supplied, and the whole string goes to a single existence check.
				if (!String.IsNullOrWhiteSpace(ProblemCodes) && !ServiceUtils.ProblemCodesExist(ProblemCodes))
				{
					message.Append(Environment.NewLine + ResErrors.PROBLEM_CODE_NOT_FOUND);
				}
				
				if (!String.IsNullOrWhiteSpace(ResolutionCodes) && !ServiceUtils.ResolutionCodesExist(ResolutionCodes))
				{
					message.Append(Environment.NewLine + ResErrors.RESOLUTION_CODE_NOT_FOUND);
				}

                // A cancel code makes CloseDate mandatory: it must parse as a date that is not
                // MinValue, and the parsed value is kept in uiCloseDate for the insert. For
                // example, a cancel code with CloseDate "abc" fails TryParse and adds the
                // cancel-date error. Without a cancel code, CloseDate is ignored.
                if (!String.IsNullOrWhiteSpace(CancelCode))
                {
                    if (!ServiceUtils.CancelCodeExists(CancelCode))
                    {
                        message.Append(Environment.NewLine + ResErrors.CANCEL_CODE_NOT_FOUND);
                    }
                    if (String.IsNullOrWhiteSpace(CloseDate) || !DateTime.TryParse(CloseDate, out uiCloseDate) || uiCloseDate == DateTime.MinValue)
                    {
                        message.Append(Environment.NewLine + ResErrors.CALL_CANCEL_DATE_REQUIRED);
                    }
                }

				// file array validations
				int count = 1;
				// count is the one-based position used in messages, so a bad second element reads
				// "addFileArray[2]: ...". A null array throws when enumerated and ends in the
				// outer catch.
				foreach (DHD_AddFile file in addFileArray)
				{
					// Header, type and link-type IDs must be positive and the content ID may be
					// zero. File name, size and network path must be present.
					if (file.DBFileHeaderID <= 0 || file.DBFileTypeID <= 0 || file.DBFileLinkTypeID <= 0 || file.DBFileContentID < 0 || String.IsNullOrWhiteSpace(file.Filename) || 
						String.IsNullOrWhiteSpace(file.FileSize) || String.IsNullOrWhiteSpace(file.NetworkFilePath))
				    {
						message.Append(Environment.NewLine + "addFileArray[" + count.ToString() + "]: " + ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);					
					}
					else
					{
					    // Negative link and file IDs are reset to 0 on the caller's object. These
					    // adjusted values are what the insert loop later sends as input-output
					    // parameters.
					    if (file.DBFileLinkID < 0)
					    {
                            file.DBFileLinkID = 0;
					    }
						if (file.DBFileID < 0){
							file.DBFileID = 0;
						}
					}
					count = count + 1;
				}
				
				count = 1;
				foreach (DHD_NoteAttachment attachment in noteAttachmentArray)
				{
                    // Requires positive header, type, note and note-detail IDs, a non-negative
                    // content ID and attachment count, and a file name, content type and network
                    // path. A negative DBFileID is reset to 0, as for files.
                    if (attachment.DBFileHeaderID <= 0 || attachment.DBFileTypeID <= 0 || attachment.DBFileContentID < 0 || attachment.NoteID <= 0
                        || attachment.NoteDetailID <= 0 || attachment.NumAttachments < 0 || String.IsNullOrWhiteSpace(attachment.Filename)  
                        || String.IsNullOrWhiteSpace(attachment.ContentType) || String.IsNullOrWhiteSpace(attachment.NetworkFilePath))
				    {
						message.Append(Environment.NewLine + "noteAttachmentArray[" + count.ToString() + "]: " + ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);					
					}
					else
					{
						if (attachment.DBFileID < 0){
							attachment.DBFileID = 0;
						}
					}
					count = count + 1;
				}
				
				count = 1;
				foreach(DHD_UpdateLaborDetail laborDetail in updateLaborDetailArray)
				{
					// An entry with a missing field gets only the missing-parameter message. The
					// technician, activity-code and start-date checks run only for entries that
					// pass it, so one entry can add up to three messages. A LaborDetailID of 0 is
					// accepted.
					if (laborDetail.LaborDetailID < 0 || String.IsNullOrWhiteSpace(laborDetail.TechnicianNumber) || String.IsNullOrWhiteSpace(laborDetail.ActivityCode))
				    {
						message.Append(Environment.NewLine + "updateLaborDetail[" + count.ToString() + "]: " + ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);						
					}
				    else
				    {
				        if (!ServiceUtils.TechnicianExists(laborDetail.TechnicianNumber))
				        {
				            message.Append(Environment.NewLine + "updateLaborDetail[" + count.ToString() + "]: " + ResErrors.TECHNICIAN_NOT_FOUND);
				        }
                        if (!ServiceUtils.ActivityCodeExists(laborDetail.ActivityCode))
                        {
                            message.Append(Environment.NewLine + "updateLaborDetail[" + count.ToString() + "]: " + ResErrors.ACTIVITY_CODE_NOT_FOUND);
                        }
                        if (laborDetail.StartDateTime == DateTime.MinValue)
                        {
                            message.Append(Environment.NewLine + "updateLaborDetail[" + count.ToString() + "]: " + ResErrors.START_DATE_REQUIRED);
                        }
				    }
					count = count + 1;
				}
				
				count = 1;
				foreach(DHD_LinkNoteToTicket2 note in linkNoteToTicketArray)
				{
					// Each note link needs a positive NoteID and NoteDetailID; no lookup checks
					// that the note exists.
					if (note.NoteID <= 0 || note.NoteDetailID <= 0)
				    {
						message.Append(Environment.NewLine + "linkNoteArray[" + count.ToString() + "]: " + ResErrors.AT_LEAST_ONE_MISSING_PARAMETER);								
					}
					count = count + 1;
				}
				
				// This is the single gate for all accumulated problems. Nothing has been written
				// yet, so returning here leaves no partial ticket.
				if (message.Length > 0)
				{
					talviVexAddTicket2Resp.Status = ResStrings.FAILURE;
					talviVexAddTicket2Resp.StatusDescription = "Parameter issues: " + message.ToString();
					return ecDHDDAddTicket2Resp;
				}
				
                #endregion

                // Names the array loop being run so the rollback handler can report where the
                // failure happened. It stays null while the ticket header itself is inserted.
                string currentExecutingSection = null; // keep for error info

				// The same transaction name goes to BeginTrans, CommitTrans and RollbackTrans, so
				// renaming it means changing all three.
				Connection.BeginTrans("TALVIVEXAddTicket2");
				try
				{
					string callNumber = null;

					// insert ticket
					Command command = new Command();
					command.SetProcedure("[DHD_InsertTicket]");
					command.AddDateTime("@CallDate", CallDate);
					// Optional values are added only when supplied, so the procedure receives no
					// parameter at all rather than an empty string. Mandatory values, and the
					// problem and resolution codes, are always passed.
					if (!String.IsNullOrWhiteSpace(EquipmentNumber)){
						command.AddString("@EquipmentNumber", EquipmentNumber);
					}
                    command.AddString("@Caller", Caller);
                    command.AddString("@Description", Description);
                    command.AddString("@BillToNumber", BillToNumber);
                    command.AddString("@EQCustNumber", EQCustNumber);
                    if (!String.IsNullOrWhiteSpace(EquipDesc))
                    {
                        command.AddString("@EquipDesc", EquipDesc);
                    }
                    if (!String.IsNullOrWhiteSpace(EquipModel))
                    {
                        command.AddString("@EquipModel", EquipModel);
                    }
                    if (!String.IsNullOrWhiteSpace(EquipSN))
                    {
                        command.AddString("@EquipSN", EquipSN);
                    }

                    // always create the equipment if it is not found
                    command.AddInt("@EquipCreate", (int)DHD_EquipmentNotFoundCreate.CreateAndLink);


                    command.AddString("@CallType", CallType);
                    command.AddString("@TechnicianNumber", TechnicianNumber);
                    command.AddString("@UserID", userid);
                    command.AddString("@ContactNumber", ContactNumber);
                    command.AddString("@AddressStreet", AddressStreet);
                    command.AddString("@AddressCity", AddressCity);
                    command.AddString("@AddressState", AddressState);
                    command.AddString("@AddressZip", AddressZip);
                    command.AddString("@ProblemCodes", ProblemCodes);
                    command.AddString("@ResolutionCodes", ResolutionCodes);
                    command.AddString("@Priority", Priority);
                    command.AddString("@Status", Status);
                    if (!String.IsNullOrWhiteSpace(OnHoldCode))
                    {
                        command.AddString("@OnHoldCode", OnHoldCode);
                    }
                    command.AddDate("@EstStartDate", EstStartDate);
                    command.AddBool("@IsTicket", IsTicket);
                    if (!String.IsNullOrWhiteSpace(CancelCode))
                    {
                        command.AddString("@CancelCode", CancelCode);
                    }
                    if (!String.IsNullOrWhiteSpace(CancelDescription))
                    {
                        command.AddString("@CancelDescription", CancelDescription);
                    }

                    if (!String.IsNullOrWhiteSpace(CancelCode))
                    {
                        // The cancel-code validation guaranteed that uiCloseDate holds a parsed
                        // date whenever this branch runs.
                        command.AddDateTime("@CloseDate", uiCloseDate);
                    }
					// The procedure fills this output parameter, up to 32 characters, with the new
					// ticket's call number, which is read back right after execution. Every child
					// row below is tied to that value.
					command.AddString("@CallNumber", "", 32, Command.ParameterDirection.Output);
					Connection.ExecuteCommand(command);
					callNumber = command.ParameterString("@CallNumber");
					
					// add files if they exist
					currentExecutingSection = "addFileArray";
					// count restarts at 1 for each loop and advances only after an element
					// succeeds, so on a failure it names the element that threw.
					count = 1;
					foreach (DHD_AddFile file in addFileArray)
					{
						command = new Command();
						command.SetProcedure("[DHD_AddFile]");
						// The header, link and file IDs go in as input-output parameters, so the
						// procedure can replace the values sent, including the zeros set during
						// validation.
						command.AddInt("@DBFileHeaderID", file.DBFileHeaderID, Command.ParameterDirection.InputOutput);
                        command.AddInt("@DBFileLinkID", file.DBFileLinkID, Command.ParameterDirection.InputOutput);
                        command.AddInt("@DBFileID", file.DBFileID, Command.ParameterDirection.InputOutput);
                        command.AddInt("@DBFileTypeID", file.DBFileTypeID);
						command.AddInt("@DBFileLinkTypeID", file.DBFileLinkTypeID);
						command.AddString("@CallNumber", callNumber);
						command.AddString("@Filename", file.Filename);
						command.AddString("@Description", file.Description);
						command.AddString("@UploadComputer", file.UploadComputer);
						command.AddString("@UploadPath", file.UploadPath);
						command.AddString("@ContentType", file.ContentType);
						command.AddString("@FileSize", file.FileSize);
						command.AddInt("@DBFileContentID", file.DBFileContentID);
						command.AddString("@NetworkFilePath", file.NetworkFilePath);
						command.AddString("@CreatorID", userid);
						command.AddString("@UpdatorID", userid);
                        Connection.ExecuteCommand(command);
                        // keep track of ids in response
                        talviVexAddTicket2File addFileResponse = new talviVexAddTicket2File();
                        // The IDs are read back from the procedure's output with NZParameterInt,
                        // while the remaining response fields are echoed from the request.
                        addFileResponse.DBFileHeaderID = command.NZParameterInt("@DBFileHeaderID");
                        addFileResponse.DBFileLinkID = command.NZParameterInt("@DBFileLinkID");
                        addFileResponse.DBFileID = command.NZParameterInt("@DBFileID");
                        addFileResponse.DBFileTypeID = file.DBFileTypeID;
                        addFileResponse.Filename = file.Filename;
                        addFileResponse.Description = file.Description;
                        addFileResponse.UploadComputer = file.UploadComputer;
                        addFileResponse.UploadPath = file.UploadPath;
                        addFileResponse.ContentType = file.ContentType;
                        addFileResponse.FileSize = file.FileSize;
                        addFileResponse.DBFileContentID = file.DBFileContentID;
                        addFileResponse.NetworkFilePath = file.NetworkFilePath;
                        talviVexAddTicket2Resp.AddedFiles.Add(addFileResponse);
						count = count + 1;
					}
					
					// add note files if they exist
					currentExecutingSection = "noteAttachmentArry";
					count = 1;
					foreach (DHD_NoteAttachment noteAttachment in noteAttachmentArray)
					{
                        // if dbfl exists, update dbfh with attach count & desc
                        if (noteAttachment.DBFileHeaderID > 1)
                        {
                            // Runs only for header IDs above 1. An ID of exactly 1 passes
                            // validation but skips this header update and goes straight to the
                            // call-number update below.
                            command = new Command();
                            command.SetProcedure("[DHD_FileHeaderInfoUpdate]");
                            command.AddInt("@DBFileHeaderID", noteAttachment.DBFileHeaderID);
                            command.AddInt("@NumAttachments", noteAttachment.NumAttachments);
                            command.AddString("@Description", noteAttachment.Description);
                            Connection.ExecuteCommand(command);
                        }
                        // update dbfl with newly created callnumber
                        command = new Command();
                        // Runs for every attachment and ties its file header to the call number
                        // just created.
                        command.SetProcedure("[DHD_FileHeaderIDUpdate]");
                        command.AddString("@CallNumber", callNumber);
                        command.AddInt("@DBFileHeaderID", noteAttachment.DBFileHeaderID);
                        Connection.ExecuteCommand(command);

                        command = new Command();
						command.SetProcedure("[DHD_AddNoteAttachment]");
						// DBFileID goes in as input-output: the request value, reset to 0 if it
						// was negative, is sent, and the value written back is returned in
						// AddedNoteFiles along with the note and detail IDs.
						command.AddInt("@DBFileID", noteAttachment.DBFileID, Command.ParameterDirection.InputOutput);
						command.AddInt("@DBFileTypeID", noteAttachment.DBFileTypeID);
						command.AddString("@Filename", noteAttachment.Filename);
						command.AddString("@ContentType", noteAttachment.ContentType);
						command.AddString("@FileSize", noteAttachment.FileSize);
						command.AddInt("@DBFileContentID", noteAttachment.DBFileContentID);
						command.AddString("@NetworkFilePath", noteAttachment.NetworkFilePath);
						command.AddString("@CreatorID", userid);
						command.AddString("@UpdatorID", userid);
						command.AddInt("@NoteID", noteAttachment.NoteID);
						command.AddInt("@NoteDetailID", noteAttachment.NoteDetailID);
                        Connection.ExecuteCommand(command);
                        // keep track of ids in response
                        talviVexAddTicket2NoteFile noteFileResponse = new talviVexAddTicket2NoteFile();
                        noteFileResponse.DBFileID = command.NZParameterInt("@DBFileID");
                        noteFileResponse.NoteID = noteAttachment.NoteID;
                        noteFileResponse.NoteDetailID = noteAttachment.NoteDetailID;
                        talviVexAddTicket2Resp.AddedNoteFiles.Add(noteFileResponse);
						count = count + 1;
					}
					
					// add to labor table if they exist
					currentExecutingSection = "updateLaborArray";
					count = 1;
					foreach (DHD_UpdateLaborDetail laborDetail in updateLaborDetailArray)
					{
						command = new Command();
						command.SetProcedure("[DHD_UpdateLaborDetail]");
						command.AddString("@CallNumber", callNumber);
						command.AddInt("@LaborDetailID", laborDetail.LaborDetailID);
						command.AddString("@TechnicianNumber", laborDetail.TechnicianNumber);
						command.AddString("@ActivityCode", laborDetail.ActivityCode);	
						command.AddDateTime("@StartDateTime", laborDetail.StartDateTime);
						// An EndDateTime left at MinValue means no end time, so the parameter is
						// left out. Remarks and Notes are likewise left out when null, but an
						// empty string is still sent.
						if (laborDetail.EndDateTime != DateTime.MinValue)
						{	
							command.AddDateTime("@EndDateTime", laborDetail.EndDateTime);
						}
						if (laborDetail.Remarks != null)
						{
							command.AddString("@Remarks", laborDetail.Remarks);
						}
						if (laborDetail.Notes != null)
						{
							command.AddString("@Notes", laborDetail.Notes);
						}	
						command.AddString("@UserID", userid);	
                        Connection.ExecuteCommand(command);
						count = count + 1;
					}

					// Note links come last and return nothing to the caller; each needs only the
					// call number and the two IDs.
					currentExecutingSection = "linkNoteArray";
					count = 1;
					foreach(DHD_LinkNoteToTicket2 note in linkNoteToTicketArray)
					{
						command = new Command();
						command.SetProcedure("[DHD_LinkNoteToTicket]");
						command.AddString("@CallNumber", callNumber);
						command.AddInt("@NoteDetailID", note.NoteDetailID);
						command.AddInt("@NoteID", note.NoteID);
                        Connection.ExecuteCommand(command);
						count = count + 1;		
					}
		
					// The commit happens only after every loop finishes, and CallNumber and
					// SUCCESS are set after it, so a failed commit leaves the response without a
					// call number.
					Connection.CommitTrans("TALVIVEXAddTicket2");
    				talviVexAddTicket2Resp.CallNumber = callNumber;
					talviVexAddTicket2Resp.Status = ResStrings.SUCCESS;
				}
				catch(Exception ex)
				{
					// The rollback undoes the ticket insert and any child rows written so far. The
					// rethrown exception adds context: if the third labor entry fails, the message
					// is "Insert ticket updateLaborArray[3] : " plus the original text, and a
					// failure in the ticket insert itself gives "Insert ticket failed: ...".
					Connection.RollbackTrans("TALVIVEXAddTicket2");
                    if (currentExecutingSection == null)
                    {
                        throw new ApplicationException("Insert ticket failed: " + ex.Message);
                    }
                    throw new ApplicationException("Insert ticket " + currentExecutingSection + "[" + count.ToString() + "] : " + ex.Message);
				}
		
			}
			catch (Exception ex)
			{
				// Reached by validation exceptions, rights failures and the rethrown transaction
				// error alike. The message is logged at debug level and returned as the
				// StatusDescription of the inner response, which is already in the wrapper.
				_oLog.Debug(ex.Message);
				talviVexAddTicket2Resp.Status = SolmeNo.Resources.ResStrings.FAILURE;
				talviVexAddTicket2Resp.StatusDescription = ex.Message;
			}
			finally
			{
                // Runs on every path, including the early returns after validation, so the
                // connection is closed even when no command was executed.
                DBUtils.CloseConnection();
			}
			return ecDHDDAddTicket2Resp;
		}

		/// <summary>
		/// Returns problem codes with descriptions for tickets in a required date range, filtered
		/// by optional customer, equipment, technician and call type. It follows the same steps as
		/// the ticket insert but makes a single read without a transaction. Unlike the insert, the
		/// inner response is added to the wrapper separately on each return path.
		/// </summary>
		public TALVIVEXGetProblemCodeHistory TALVIVEXGetProblemCodeHistory(string pgmid, string userid, string password, string dataBaseInstance, string CustomerNumber, string EquipmentNumber, string TechnicianNumber, string CallType, DateTime StartDateTime, DateTime EndDateTime, List<KeyValuePair<string, string>> additionalParameters)
		{
			string dbInst = String.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
			TALVIVEXGetProblemCodeHistory ecDHDDGetPCResp = new TALVIVEXGetProblemCodeHistory();
			talviVexGetProblemCodeHistory talviVexGetPCResp = new talviVexGetProblemCodeHistory();
			
			try
			{
				AuthInfo authInfo = new AuthInfo();
                authInfo.User = userid;
                authInfo.CompanyID = dbInst;
                authInfo.Password = password;
                authInfo.Version = "8.5.0";
                // Only the CallInformation right is required, because this method reads without
                // writing.
                DBUtils.ValidateRights(authInfo, enumServices.TALVIVEXGetProblemCodeHistory.ToString(), Convert.ToInt32(ApiFeatureMask.CallInformation), true);
              
				StringBuilder message = new StringBuilder();
				
				// Each filter is optional. It is looked up only when supplied, and a blank filter
				// is neither checked nor sent to the procedure.
				if (!String.IsNullOrWhiteSpace(CustomerNumber) && !CustomerUtils.CustomerExists(CustomerNumber))
				{
					message.Append(Environment.NewLine + ResErrors.CUSTOMER_NOT_FOUND);
				}
				
				if (!String.IsNullOrWhiteSpace(EquipmentNumber) && !ServiceUtils.EquipmentNumberExists(EquipmentNumber))
				{
					message.Append(Environment.NewLine + ResErrors.EQUIPMENT_NUMBER_NOT_FOUND);
				}
				
				if (!String.IsNullOrWhiteSpace(TechnicianNumber) && !ServiceUtils.TechnicianExists(TechnicianNumber))
				{
					message.Append(Environment.NewLine + ResErrors.TECHNICIAN_NOT_FOUND);
				}
				
				if (!String.IsNullOrWhiteSpace(CallType) && !ServiceUtils.CallTypeExists(CallType))
				{
					message.Append(Environment.NewLine + ResErrors.CALL_TYPE_NOT_FOUND);
				}
				
				// Both dates are required and must be in order: equal start and end dates pass,
				// while a start later than the end fails.
				if (StartDateTime == DateTime.MinValue || EndDateTime == DateTime.MinValue || StartDateTime > EndDateTime)
				{
					message.Append(Environment.NewLine + ResErrors.START_AND_END_DATE_MUST_BE_VALID);
				}
				
				if (message.Length > 0)
				{
					talviVexGetPCResp.Status = ResStrings.FAILURE;
					talviVexGetPCResp.StatusDescription = "Parameter issues: " + message.ToString();
					ecDHDDGetPCResp.Add(talviVexGetPCResp);
					return ecDHDDGetPCResp;
				}
				
				
				Results results;
				Command command = new Command();
				command.SetProcedure("[DHD_GetProblemCodeHistory]");
				if (!String.IsNullOrWhiteSpace(CustomerNumber))
				{
					command.AddString("@CustomerNumber", CustomerNumber);
				}
				if (!String.IsNullOrWhiteSpace(EquipmentNumber))
				{
					command.AddString("@EquipmentNumber", EquipmentNumber);
				}
				if (!String.IsNullOrWhiteSpace(TechnicianNumber))
				{
					command.AddString("@TechnicianNumber", TechnicianNumber);
				}
				if (!String.IsNullOrWhiteSpace(CallType))
				{
					command.AddString("@CallType", CallType);
				}
				command.AddDateTime("@StartDateTime", StartDateTime);
				command.AddDateTime("@EndDateTime", EndDateTime);
                // The return value tells whether a result set came back. A false result still
                // counts as SUCCESS, with NO_DATA_RETURNED as the description.
                if (Connection.ExecuteCommandWithRs(command, out results))
				{
					ProblemCodeHistoryArray array = new ProblemCodeHistoryArray();
					// Rows are read until HasMoreRecords is false. If reading a field throws, the
					// loop stops, and the rows already added are still returned with SUCCESS.
					while (results.HasMoreRecords())
					{
						try
						{
							problemCodeHistory detail = new problemCodeHistory();
							detail.ProblemCode = results.NZFieldValueString("ProblemCode");
							detail.Description = results.NZFieldValueString("Description");
                            array.Add(detail);
						}
						catch{
							break;
						}
						results.MoveNext();
					}
					// The problem-code rows are returned through the response's
					// ResolutionCodeHistory property.
					talviVexGetPCResp.ResolutionCodeHistory = array;
					talviVexGetPCResp.Status = ResStrings.SUCCESS;
					talviVexGetPCResp.StatusDescription = string.Empty;
					ecDHDDGetPCResp.Add(talviVexGetPCResp);
				}
				else
				{
					talviVexGetPCResp.Status = ResStrings.SUCCESS;
					talviVexGetPCResp.StatusDescription = ResErrors.NO_DATA_RETURNED;
					ecDHDDGetPCResp.Add(talviVexGetPCResp);
				}
				// Reached from both branches. If an exception is thrown earlier, this line is
				// skipped and only the finally block's connection close runs.
				Connection.CloseResults(results);
			}
			catch (Exception ex)
			{
				_oLog.Debug(ex.Message);
				talviVexGetPCResp.Status = ResStrings.FAILURE;
				talviVexGetPCResp.StatusDescription = ex.Message;
				ecDHDDGetPCResp.Add(talviVexGetPCResp);
			}
			finally
			{
				DBUtils.CloseConnection();
			}
			return ecDHDDGetPCResp;
		}

		/// <summary>
		/// Returns repair codes with a description and a count for tickets in a required date
		/// range, filtered by optional problem codes, customer, equipment, technician and call
		/// type. The text filters are sent only when supplied, while IncludeTicketWNoProbCode is
		/// always passed. Rights, validation and result handling follow the problem-code history
		/// method.
		/// </summary>
		public TALVIVEXGetResolutionCodeHistory TALVIVEXGetResolutionCodeHistory(string pgmid, string userid, string password, string dataBaseInstance, string ProblemCodes, string CustomerNumber, string EquipmentNumber, string TechnicianNumber, string CallType, DateTime StartDateTime, DateTime EndDateTime, bool IncludeTicketWNoProbCode, List<KeyValuePair<string, string>> additionalParameters)
		{
			string dbInst = String.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
			TALVIVEXGetResolutionCodeHistory ecDHDDGetRCResp = new TALVIVEXGetResolutionCodeHistory();
			talviVexGetResolutionCodeHistory talviVexGetRCResp = new talviVexGetResolutionCodeHistory();
			
			try
			{
				AuthInfo authInfo = new AuthInfo();
                authInfo.User = userid;
                authInfo.CompanyID = dbInst;
                authInfo.Password = password;
                authInfo.Version = "8.5.0";
                DBUtils.ValidateRights(authInfo, enumServices.TALVIVEXGetResolutionCodeHistory.ToString(), Convert.ToInt32(ApiFeatureMask.CallInformation), true);
           			
				StringBuilder message = new StringBuilder();
				
				// ProblemCodes is checked as one string by ProblemCodesExist, the same check the
				// ticket insert uses.
				if (!String.IsNullOrWhiteSpace(ProblemCodes) && !ServiceUtils.ProblemCodesExist(ProblemCodes))
				{
					message.Append(Environment.NewLine + ResErrors.PROBLEM_CODE_NOT_FOUND);
				}
				
				if (!String.IsNullOrWhiteSpace(CustomerNumber) && !CustomerUtils.CustomerExists(CustomerNumber))
				{
					message.Append(Environment.NewLine + ResErrors.CUSTOMER_NOT_FOUND);
				}
				
				if (!String.IsNullOrWhiteSpace(EquipmentNumber) && !ServiceUtils.EquipmentNumberExists(EquipmentNumber))
				{
					message.Append(Environment.NewLine + ResErrors.EQUIPMENT_NUMBER_NOT_FOUND);
				}
				
				if (!String.IsNullOrWhiteSpace(TechnicianNumber) && !ServiceUtils.TechnicianExists(TechnicianNumber))
				{
					message.Append(Environment.NewLine + ResErrors.TECHNICIAN_NOT_FOUND);
				}
				
				if (!String.IsNullOrWhiteSpace(CallType) && !ServiceUtils.CallTypeExists(CallType))
				{
					message.Append(Environment.NewLine + ResErrors.CALL_TYPE_NOT_FOUND);
				}
				
				// Uses the same date rule as the problem-code query: both dates set, and the start
				// not after the end.
				if (StartDateTime == DateTime.MinValue || EndDateTime == DateTime.MinValue || StartDateTime > EndDateTime)
				{
					message.Append(Environment.NewLine + ResErrors.START_AND_END_DATE_MUST_BE_VALID);
				}
				
				if (message.Length > 0)
				{
					talviVexGetRCResp.Status = ResStrings.FAILURE;
					talviVexGetRCResp.StatusDescription = "Parameter issues: " + message.ToString();
					ecDHDDGetRCResp.Add(talviVexGetRCResp);
					return ecDHDDGetRCResp;
				}
				
				
				Results results;
				Command command = new Command();
				command.SetProcedure("[DHD_GetResolutionCodeHistory]");
				if (!String.IsNullOrWhiteSpace(ProblemCodes))
				{
					command.AddString("@ProblemCodes", ProblemCodes);
				}
				if (!String.IsNullOrWhiteSpace(CustomerNumber))
				{
					command.AddString("@CustomerNumber", CustomerNumber);
				}
				if (!String.IsNullOrWhiteSpace(EquipmentNumber))
				{
					command.AddString("@EquipmentNumber", EquipmentNumber);
				}
				if (!String.IsNullOrWhiteSpace(TechnicianNumber))
				{
					command.AddString("@TechnicianNumber", TechnicianNumber);
				}
				if (!String.IsNullOrWhiteSpace(CallType))
				{
					command.AddString("@CallType", CallType);
				}
				command.AddDateTime("@StartDateTime", StartDateTime);
				command.AddDateTime("@EndDateTime", EndDateTime);
				// This flag is always sent, so false is passed explicitly when the caller leaves
				// it unset.
				command.AddBool("@IncludeTicketsWithNoProblemCodes", IncludeTicketWNoProbCode);
                if (Connection.ExecuteCommandWithRs(command, out results))
				{
					ResolutionCodeHistoryArray array = new ResolutionCodeHistoryArray();
					// Each row supplies RepairCode, Description and Count. A read error ends the
					// loop, and the rows gathered so far are still returned with SUCCESS.
					while (results.HasMoreRecords())
					{
						try
						{
							resolutionCodeHistory detail = new resolutionCodeHistory();
							detail.RepairCode = results.NZFieldValueString("RepairCode");
							detail.Description = results.NZFieldValueString("Description");
							detail.Count = results.NZFieldValueInt("Count");
                            array.Add(detail);
						}
						catch{
							break;
						}
						results.MoveNext();
					}
					talviVexGetRCResp.ResolutionCodeHistory = array;
					talviVexGetRCResp.Status = ResStrings.SUCCESS;
					talviVexGetRCResp.StatusDescription = string.Empty;
					ecDHDDGetRCResp.Add(talviVexGetRCResp);
				}
				else
				{
					talviVexGetRCResp.Status = ResStrings.SUCCESS;
					talviVexGetRCResp.StatusDescription = ResErrors.NO_DATA_RETURNED;
					ecDHDDGetRCResp.Add(talviVexGetRCResp);
				}
				// As in the problem-code query, results are closed only on the path without an
				// exception; the finally block still closes the connection.
				Connection.CloseResults(results);
			}
			catch (Exception ex)
			{
				_oLog.Debug(ex.Message);
				talviVexGetRCResp.Status = ResStrings.FAILURE;
				talviVexGetRCResp.StatusDescription = ex.Message;
				ecDHDDGetRCResp.Add(talviVexGetRCResp);
			}
			finally
			{
				DBUtils.CloseConnection();
			}
			return ecDHDDGetRCResp;
		}
    }			
	
}
