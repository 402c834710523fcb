/*
 * Serves four read-only service lookups (contract lines, equipment, historical communications and
 * items), each shaped the same way. The database instance is resolved, falling back to the
 * DefaultDataBaseInstance app setting, and DBUtils.ValidateRights checks the caller. Inputs are
 * then validated and a DHD_ stored procedure runs through Command and Connection. Its Results are
 * mapped into a collection-typed response that carries Status and StatusDescription. Procedures
 * that return several result sets are read in a fixed order, one NextResults call per set, so the
 * order of the reading blocks must match what each procedure returns. Every method closes its
 * connection in a finally block and turns any exception into a FAILURE entry whose description is
 * the exception message.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using DG.DB;
using SolmeNo;
using SolmeNo.Resources;
using log4net;
using Microsoft.SqlServer.Server;
using Environment = System.Environment;

namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {
        #region declarations
        #endregion declarations

        #region web service implementations

        #region Create Callback methods
        #endregion Create Callback methods

        #region Sales
        #endregion Sales

        #region Service
        #region Retrieval
        /// <summary>
        /// Returns the lines of one contract. The contract is first confirmed with a COUNT query,
        /// then DHD_GetContractDetails is read row by row into a list attached to a single status
        /// entry. A blank number gives FAILURE with CONTRACT_NUMBER_IS_REQUIRED, and an unknown
        /// contract gives FAILURE with CONTRACT_NOT_FOUND. A procedure call that reports no result
        /// set gives SUCCESS with NO_DATA_RETURNED. On success the ContractDetails list holds every
        /// row read before the first row that failed to map.
        /// </summary>
        public TALVIVEXGetContractDetails2 TALVIVEXGetContractDetails2(string pgmid, string userid, string password, string dataBaseInstance, string ContractNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            string database;
            // The outer collection is what the caller receives; the single inner entry is filled
            // differently on each exit path and added to it before returning.
            TALVIVEXGetContractDetails2 talviVexGetContractDetailsArray = new TALVIVEXGetContractDetails2();
            talviVexGetContractDetails2 talviVexGetContractDetails = new talviVexGetContractDetails2();
            AuthInfo oAuth = new AuthInfo();

            try
            {
                // A null, empty or whitespace-only instance falls back to the configured default.
                // The resolved name is then passed as the company id in the auth info, not used to
                // open anything directly here.
                if (string.IsNullOrWhiteSpace(dataBaseInstance))
                    database = ConfigurationManager.AppSettings["DefaultDataBaseInstance"];
                else
                    database = dataBaseInstance;

                oAuth.User = userid;
                oAuth.CompanyID = database;
                oAuth.Password = password;
                oAuth.Version = "8.5.0";
                // Rights are checked under the function name without the trailing 2, at view
                // level. Any exception raised here skips all lookups and is reported by the catch
                // below as FAILURE with that exception's message.
                DBUtils.ValidateRights(oAuth, "TALVIVEXGetContractDetails", (int)DBUtils.RightsCode.ViewRights, true);

                // Rejecting a blank contract number before touching the database avoids a
                // pointless query. The finally block still runs on this early return, so the
                // connection is closed either way.
                if (string.IsNullOrWhiteSpace(ContractNumber))
                {
                    talviVexGetContractDetails.Status = ResStrings.FAILURE;
                    talviVexGetContractDetails.StatusDescription = ResErrors.CONTRACT_NUMBER_IS_REQUIRED;
                    talviVexGetContractDetailsArray.Add(talviVexGetContractDetails);
                    return talviVexGetContractDetailsArray;
                }

                // The [@ContractNumber] placeholder is bound by addString on the next line, so the
                // number is passed as a parameter rather than spliced into the SQL text.
                SQLString oSql = new SQLString("SELECT COUNT(*) FROM SCContracts WHERE ContractNumber=[@ContractNumber]");
                oSql.addString("@ContractNumber", ContractNumber);

                Results oRs;
                Connection.ExecuteSQLStringWithRs(oSql, out oRs);
                // FieldValueInt(0) reads the first column of the single row COUNT(*) returns. A
                // count of 0 means no matching contract, and the method stops with
                // CONTRACT_NOT_FOUND.
                if (oRs.FieldValueInt(0) < 1)
                {
                    talviVexGetContractDetails.Status = ResStrings.FAILURE;
                    talviVexGetContractDetails.StatusDescription = ResErrors.CONTRACT_NOT_FOUND;
                    talviVexGetContractDetailsArray.Add(talviVexGetContractDetails);
                    return talviVexGetContractDetailsArray;
                }
                // The count result set must be released before the same oRs variable is reused for
                // the procedure's output below.
                Connection.CloseResults(oRs);

                Command oCmd = new Command();
                oCmd.SetProcedure("DHD_GetContractDetails");
                oCmd.AddString("@ContractNumber", ContractNumber);

                // A false return is not treated as an error: the else branch still reports SUCCESS
                // but sets StatusDescription to NO_DATA_RETURNED, so callers can tell "nothing
                // found" apart from a FAILURE.
                if (Connection.ExecuteCommandWithRs(oCmd, out oRs))
                {
                    TALVIVEXGetContractDetails2Array talviVexGetContractDetailsArrayA = new TALVIVEXGetContractDetails2Array();
                    // Standard cursor loop: HasMoreRecords tests the current row and MoveNext at
                    // the bottom advances it, so each procedure row becomes one contract line.
                    while (oRs.HasMoreRecords())
                    {
                        // A row that throws while being mapped ends the loop instead of failing
                        // the call. The rows already added are kept and the status stays SUCCESS.
                        // For example, if the third row's fields cannot be read, two lines are
                        // returned.
                        try
                        {
                            talviVexGetContractDetails2Array talviVexGetContractDetailsA = new talviVexGetContractDetails2Array();

                            // The procedure's Number column is what the response exposes as
                            // EquipmentNumber.
                            talviVexGetContractDetailsA.EquipmentNumber = oRs.FieldValueString("Number");
                            talviVexGetContractDetailsA.Description = oRs.FieldValueString("Description");
                            talviVexGetContractDetailsA.ContractDetailID = oRs.FieldValueInt("ContractDetailID");
                            // Quantity is read as a double and converted explicitly to decimal; a
                            // value such as 2.5 becomes 2.5m. A double outside decimal's range, or
                            // NaN, throws OverflowException, which the row catch turns into the
                            // end of the loop.
                            talviVexGetContractDetailsA.Quantity = (Decimal)oRs.FieldValueDouble("Quantity");
                            talviVexGetContractDetailsA.Category = oRs.FieldValueString("Category");
                            talviVexGetContractDetailsA.ConfigurationDetailCount = oRs.FieldValueInt("ConfigurationDetailCount");

                            talviVexGetContractDetailsArrayA.Add(talviVexGetContractDetailsA);
                        }
                        catch (Exception)
                        {
                            break;
                        }
                        oRs.MoveNext();
                    }
                    // The list is attached even when the procedure returned no rows, so callers
                    // get an empty collection rather than null on the success path.
                    talviVexGetContractDetails.ContractDetails = talviVexGetContractDetailsArrayA;
                    talviVexGetContractDetails.Status = ResStrings.SUCCESS;
                    talviVexGetContractDetails.StatusDescription = string.Empty;
                    talviVexGetContractDetailsArray.Add(talviVexGetContractDetails);

                }
                else
                {
                    talviVexGetContractDetails.Status = ResStrings.SUCCESS;
                    talviVexGetContractDetails.StatusDescription = ResErrors.NO_DATA_RETURNED;
                    talviVexGetContractDetailsArray.Add(talviVexGetContractDetails);

                }
                // Releases the procedure's result set. The finally block handles the connection
                // separately.
                Connection.CloseResults(oRs);

            }
            catch (Exception ex)
            {
                // Only the message is logged, at debug level, and the same text goes back to the
                // caller as StatusDescription.
                _oLog.Debug(ex.Message);

                talviVexGetContractDetails.Status = ResStrings.FAILURE;
                talviVexGetContractDetails.StatusDescription = ex.Message;
                talviVexGetContractDetailsArray.Add(talviVexGetContractDetails);
            }
            finally
            {
                // Runs on every exit, including the early returns for missing or unknown
                // contracts, so each call releases its connection.
                DBUtils.CloseConnection();
            }

            return talviVexGetContractDetailsArray;
        }

        /// <summary>
        /// Returns one equipment record built from up to three result sets of DHD_GetEquipment: the
        /// equipment header, its last call, and its open calls. The equipment number is required,
        /// while the contract and ticket numbers are sent to the procedure only when they are not
        /// blank. Territory and Technician are not fixed properties; when the header result happens
        /// to contain those columns, they are returned as AdditionalParameters entries.
        /// </summary>
        public TALVIVEXGetEquipment2 TALVIVEXGetEquipment2(string pgmid, string userid, string password, string dataBaseInstance, string equipmentNumber, string contractNumber, string ticketNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            string database;
            TALVIVEXGetEquipment2 talviVexGetEquipment2Array = new TALVIVEXGetEquipment2();
            // Declared outside the try but assigned inside it, so the catch cannot use this
            // variable (it is not definitely assigned there) and builds its own failure entry
            // instead. That entry also carries none of the partially filled fields.
            talviVexGetEquipment2 talviVexGetEquipment;
            AuthInfo oAuth = new AuthInfo();

            try
            {
                if (string.IsNullOrWhiteSpace(dataBaseInstance))
                    database = ConfigurationManager.AppSettings["DefaultDataBaseInstance"];
                else
                    database = dataBaseInstance;

                talviVexGetEquipment = new talviVexGetEquipment2();

                oAuth.User = userid;
                oAuth.CompanyID = database;
                oAuth.Password = password;
                oAuth.Version = "8.5.0";
                // Rights are checked under the function name without the trailing 2. A failure
                // here goes to the catch and is reported as FAILURE.
                DBUtils.ValidateRights(oAuth, "TALVIVEXGetEquipment", (int)DBUtils.RightsCode.ViewRights, true);

                // The equipment number is the only required key. A blank value returns FAILURE
                // before any procedure call, and the finally block still closes the connection.
                if (string.IsNullOrWhiteSpace(equipmentNumber))
                {
                    talviVexGetEquipment.Status = ResStrings.FAILURE;
                    talviVexGetEquipment.StatusDescription = ResErrors.EQUIPMENT_NUMBER_IS_REQUIRED;
                    talviVexGetEquipment2Array.Add(talviVexGetEquipment);
                    return talviVexGetEquipment2Array;
                }

                Command oCmd = new Command();
                oCmd.SetProcedure("[DHD_GetEquipment]");
                oCmd.AddString("@EquipmentNumber", equipmentNumber);
                // Optional keys are added only when they have content, so the procedure receives
                // no @ContractNumber or @TicketNumber parameter at all rather than an empty
                // string.
                if (!string.IsNullOrWhiteSpace(contractNumber))
                    oCmd.AddString("@ContractNumber", contractNumber);
                if (!string.IsNullOrWhiteSpace(ticketNumber))
                    oCmd.AddString("@TicketNumber", ticketNumber);

                Results oRs;
                // When the call reports false, all reading is skipped but the code after this
                // block still marks the entry SUCCESS, returning an entry that has no equipment
                // fields.
                if (Connection.ExecuteCommandWithRs(oCmd, out oRs))
                {
                    // These flags record whether the header result set carries the optional
                    // Territory and Technician columns, so those columns are read only when
                    // present.
                    bool hasTerritory = false;
                    bool hasTechnician = false;
                    
                    int iColumnCount = oRs.ColumnCount();
                    int i = 0;

                    if (oRs.HasMoreRecords())
                    {
                        // Scans column names until both optional columns are found or every column
                        // has been checked. For example, with columns SerialNumber, Territory,
                        // Model, Technician, the loop sets both flags and stops after index 3
                        // without visiting later columns. The == comparison is exact and
                        // case-sensitive.
                        while ((!hasTerritory || !hasTechnician) && i < iColumnCount )
                        {
                            if (oRs.FieldName(i) == "Territory") hasTerritory = true;
                            if (oRs.FieldName(i) == "Technician") hasTechnician = true;
                            i++;
                        }

                        // Date columns are tested for null first, so a missing date leaves the
                        // string property unset. Present dates are formatted with a four-digit
                        // year, 24-hour time and seconds.
                        if (!oRs.FieldValueIsNull("PMDateDue"))
                            talviVexGetEquipment.PMDueDate = oRs.FieldValueDateTime("PMDateDue").ToString("yyyy-MM-dd HH:mm:ss");
                        // The header fields come from the current (first) row only; any further
                        // rows in this result set are ignored.
                        talviVexGetEquipment.SerialNumber = oRs.NZFieldValueString("SerialNumber");
                        talviVexGetEquipment.IsMetered = oRs.NZFieldValueBool("IsMetered");
                        talviVexGetEquipment.PMUseDate = oRs.NZFieldValueBool("PMUseDate");
                        // Numeric meters are exposed as strings. ToString() without arguments uses
                        // the current culture, so ReadingMeter 1234.5 may be rendered as "1234,5"
                        // on a server whose culture uses a decimal comma.
                        talviVexGetEquipment.ServiceMeter = oRs.NZFieldValueInt("ServiceMeter").ToString();
                        if (!oRs.FieldValueIsNull("LastReading"))
                            talviVexGetEquipment.LastReading = oRs.FieldValueDateTime("LastReading").ToString("yyyy-MM-dd HH:mm:ss");
                        talviVexGetEquipment.ReadingMeter = oRs.NZFieldValueDouble("ReadingMeter").ToString();

                        talviVexGetEquipment.ItemDescription = oRs.NZFieldValueString("Description");
                        talviVexGetEquipment.Model = oRs.NZFieldValueString("Model");
                        talviVexGetEquipment.Make = oRs.NZFieldValueString("Make");
                        talviVexGetEquipment.Address = oRs.NZFieldValueString("Address");
                        talviVexGetEquipment.City = oRs.NZFieldValueString("City");
                        talviVexGetEquipment.State = oRs.NZFieldValueString("State");
                        talviVexGetEquipment.Zip = oRs.NZFieldValueString("Zip");
                        talviVexGetEquipment.Country = oRs.NZFieldValueString("Country");

                        // OfficeOpen and OfficeClose use the same null guard and format as the
                        // other dates, so both times include a date part.
                        if (!oRs.FieldValueIsNull("OfficeOpen"))
                            talviVexGetEquipment.OfficeOpen = oRs.NZFieldValueDateTime("OfficeOpen").ToString("yyyy-MM-dd HH:mm:ss");
                        if (!oRs.FieldValueIsNull("OfficeClose"))
                            talviVexGetEquipment.OfficeClose = oRs.NZFieldValueDateTime("OfficeClose").ToString("yyyy-MM-dd HH:mm:ss");

                        talviVexGetEquipment.Contact = oRs.NZFieldValueString("Contact");
                        talviVexGetEquipment.ContactPhone = oRs.NZFieldValueString("ContactPhone");
                        talviVexGetEquipment.ContactFax = oRs.NZFieldValueString("ContactFax");
                        talviVexGetEquipment.Location = oRs.NZFieldValueString("Location");
                        talviVexGetEquipment.PrimaryNote = oRs.NZFieldValueString("PrimaryNote");
                        talviVexGetEquipment.BillCode = oRs.NZFieldValueString("BillCode");

                        // The list is created whenever a header row exists and is filled only with
                        // the optional columns detected by the scan above, so it may be empty.
                        talviVexGetEquipment.AdditionalParameters = new List<KeyValuePair<string, string>>();

                        // Reading these columns only behind the detection flags keeps
                        // FieldValueString away from a column name the procedure did not return.
                        if (hasTerritory)
                            talviVexGetEquipment.AdditionalParameters.Add(new KeyValuePair<string, string> { Key = "Territory", Value = oRs.FieldValueString("Territory") });
                        if (hasTechnician)
                            talviVexGetEquipment.AdditionalParameters.Add(new KeyValuePair<string, string> { Key = "Technician", Value = oRs.FieldValueString("Technician") });

                        // Moves to the second result set (the last call). NextResults is called
                        // only inside a populated block, so an empty header set stops the chain:
                        // the later HasMoreRecords checks then test the same empty set and skip
                        // their blocks.
                        oRs.NextResults();
                    }

                    // Only the first row of the second set is read. It is wrapped in a one-element
                    // collection because LastCall is collection-typed.
                    if (oRs.HasMoreRecords())
                    {
                        TALVIVEXGetEquipmentLastCall talviVexGetEquipmentLastCallArray = new TALVIVEXGetEquipmentLastCall();
                        talviVexGetEquipmentLastCall talviVexGetEquipmentLastCall = new talviVexGetEquipmentLastCall();

                        talviVexGetEquipmentLastCall.CallNumber = oRs.FieldValueString("CallNumber");
                        talviVexGetEquipmentLastCall.Date = oRs.FieldValueDateTime("Date");
                        talviVexGetEquipmentLastCall.Status = oRs.FieldValueString("Status");
                        talviVexGetEquipmentLastCall.CallType = oRs.FieldValueString("Calltype");
                        talviVexGetEquipmentLastCall.Description = oRs.FieldValueString("Description");

                        talviVexGetEquipmentLastCallArray.Add(talviVexGetEquipmentLastCall);
                        talviVexGetEquipment.LastCall = talviVexGetEquipmentLastCallArray;
                        // Advances to the third set, the open calls. If the last-call set is empty
                        // this call is skipped, and the open-call block below then sees that same
                        // empty set.
                        oRs.NextResults();
                    }

                    // The outer check decides whether OpenCalls is assigned at all; the inner loop
                    // then reads every row of the set.
                    if (oRs.HasMoreRecords())
                    {
                        TALVIVEXGetEquipmentOpenCallArray talviVexGetEquipmentOpenCallArray = new TALVIVEXGetEquipmentOpenCallArray();

                        while (oRs.HasMoreRecords())
                        {
                            talviVexGetEquipmentOpenCall talviVexGetEquipmentOpenCall = new talviVexGetEquipmentOpenCall();

                            talviVexGetEquipmentOpenCall.CallNumber = oRs.FieldValueString("CallNumber");
                            talviVexGetEquipmentOpenCall.Date = oRs.FieldValueDateTime("Date");
                            talviVexGetEquipmentOpenCall.Status = oRs.FieldValueString("Status");
                            talviVexGetEquipmentOpenCall.CallType = oRs.FieldValueString("Calltype");
                            talviVexGetEquipmentOpenCall.Description = oRs.FieldValueString("Description");

                            talviVexGetEquipmentOpenCallArray.Add(talviVexGetEquipmentOpenCall);
                            oRs.MoveNext();
                        }
                        talviVexGetEquipment.OpenCalls = talviVexGetEquipmentOpenCallArray;
                        oRs.NextResults();
                    }

                }
                // Releases the procedure results. The entry is marked SUCCESS here whether or not
                // any result set was read.
                Connection.CloseResults(oRs);
                talviVexGetEquipment.Status = ResStrings.SUCCESS;
                talviVexGetEquipment2Array.Add(talviVexGetEquipment);
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                // A fresh entry is used for the failure because the main entry is not definitely
                // assigned in the catch. The caller therefore receives FAILURE with only the
                // exception message.
                talviVexGetEquipment2 talviVexGetEquipment4 = new talviVexGetEquipment2();
                talviVexGetEquipment4.Status = ResStrings.FAILURE;
                talviVexGetEquipment4.StatusDescription = ex.Message;
                talviVexGetEquipment2Array.Add(talviVexGetEquipment4);
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            return talviVexGetEquipment2Array;
        }

        /// <summary>
        /// Returns communication history for whichever filters are supplied. Every non-blank filter
        /// is first checked for existence, and the date range is validated. All problems are
        /// collected into one FAILURE description instead of stopping at the first.
        /// DHD_GetHistoricalCommunications is then read through six consecutive result sets:
        /// communications, attachments of those communications, labor, stored files, call notes and
        /// remarks. Each set feeds its own list on the single response entry.
        /// </summary>
        public TALVIVEXGetHistoricalCommunications TALVIVEXGetHistoricalCommunications(string pgmid, string userid, string password, string dataBaseInstance, string TicketNumber, string CustomerNumber, string ContactNumber, string EquipmentNumber, string ContractNumber, string ItemNumber, DateTime StartDateTime, DateTime EndDateTime, List<KeyValuePair<string, string>> additionalParameters)
        {
            string database;
            TALVIVEXGetHistoricalCommunications talviVexGetHistoricalCommunicationsArray = new TALVIVEXGetHistoricalCommunications();
            talviVexGetHistoricalCommunications talviVexGetHistoricalCommunications = new talviVexGetHistoricalCommunications();
            AuthInfo oAuth = new AuthInfo();

            try
            {
                if (string.IsNullOrWhiteSpace(dataBaseInstance))
                    database = ConfigurationManager.AppSettings["DefaultDataBaseInstance"];
                else
                    database = dataBaseInstance;

                oAuth.User = userid;
                oAuth.CompanyID = database;
                oAuth.Password = password;
                oAuth.Version = "8.5.0";
                DBUtils.ValidateRights(oAuth, "TALVIVEXGetHistoricalCommunications", (int)DBUtils.RightsCode.ViewRights, true);

                // Each failed check appends a newline followed by its message, so the description
                // begins with a line break after "Parameter issues: ". For example, an unknown
                // customer plus a bad date range yields "Parameter issues: " + NL +
                // CUSTOMER_NOT_FOUND + NL + START_AND_END_DATE_MUST_BE_VALID.
                StringBuilder strErr = new StringBuilder();
                // A blank filter is treated as "not filtering" and is never checked. Only supplied
                // values must exist, each through its own existence helper.
                if (!string.IsNullOrWhiteSpace(TicketNumber) && !ServiceUtils.CallExists(TicketNumber))
                    strErr.Append(Environment.NewLine + ResErrors.TICKET_NUMBER_NOT_ON_FILE);
                if (!string.IsNullOrWhiteSpace(CustomerNumber) && !CustomerUtils.CustomerExists(CustomerNumber))
                    strErr.Append(Environment.NewLine + ResErrors.CUSTOMER_NOT_FOUND);
                if (!string.IsNullOrWhiteSpace(ContactNumber) && !CustomerUtils.ContactExists(ContactNumber))
                    strErr.Append(Environment.NewLine + ResErrors.CONTACT_NOT_FOUND);
                if (!string.IsNullOrWhiteSpace(EquipmentNumber) && !ServiceUtils.EquipmentNumberExists(EquipmentNumber))
                    strErr.Append(Environment.NewLine + ResErrors.EQUIPMENT_NUMBER_NOT_FOUND);
                if (!string.IsNullOrWhiteSpace(ContractNumber) && !ServiceUtils.ContractExists(ContractNumber))
                    strErr.Append(Environment.NewLine + ResErrors.CONTRACT_NOT_FOUND);
                if (!string.IsNullOrWhiteSpace(ItemNumber) && !ServiceUtils.ItemExists(ItemNumber))
                    strErr.Append(Environment.NewLine + ResErrors.ITEM_NOT_FOUND);
                // Both dates are mandatory, and DateTime.MinValue (the default of an unset
                // DateTime) counts as missing. Only start > end is rejected, so start equal to end
                // passes, for example a single-instant range.
                if (StartDateTime == DateTime.MinValue || EndDateTime == DateTime.MinValue || StartDateTime > EndDateTime)
                    strErr.Append(Environment.NewLine + ResErrors.START_AND_END_DATE_MUST_BE_VALID);

                // Any accumulated text means at least one parameter failed. The method returns
                // before calling the procedure, and the finally block still closes the connection.
                if (strErr.Length > 0)
                {
                    talviVexGetHistoricalCommunications.Status = ResStrings.FAILURE;
                    talviVexGetHistoricalCommunications.StatusDescription = "Parameter issues: " + strErr.ToString();
                    talviVexGetHistoricalCommunicationsArray.Add(talviVexGetHistoricalCommunications);
                    return talviVexGetHistoricalCommunicationsArray;
                }

                Results oRs;
                Command oCmd = new Command();
                oCmd.SetProcedure("[DHD_GetHistoricalCommunications]");
                // The same blank-means-absent rule applies to procedure parameters: only supplied
                // filters are sent, while both dates are always sent.
                if (!string.IsNullOrWhiteSpace(TicketNumber))
                    oCmd.AddString("@TicketNumber", TicketNumber);
                if (!string.IsNullOrWhiteSpace(CustomerNumber))
                    oCmd.AddString("@CustomerNumber", CustomerNumber);
                if (!string.IsNullOrWhiteSpace(ContactNumber))
                    oCmd.AddString("@ContactNumber", ContactNumber);
                if (!string.IsNullOrWhiteSpace(EquipmentNumber))
                    oCmd.AddString("@EquipmentNumber", EquipmentNumber);
                if (!string.IsNullOrWhiteSpace(ContractNumber))
                    oCmd.AddString("@ContractNumber", ContractNumber);
                if (!string.IsNullOrWhiteSpace(ItemNumber))
                    oCmd.AddString("@ItemNumber", ItemNumber);

                oCmd.AddDateTime("@StartDateTime", StartDateTime);
                oCmd.AddDateTime("@EndDateTime", EndDateTime);

                // If this returns false, no set is read and the else branch reports SUCCESS with
                // NO_DATA_RETURNED. The five lists are then left unassigned on the entry.
                if (Connection.ExecuteCommandWithRs(oCmd, out oRs))
                {
                    //Communication matrix
                    HistoricalCommunicationArray privilixHistoricalCommunicationArray = new HistoricalCommunicationArray();
                    //Labor
                    HistoricalLaborArray privilixHistoricalLaborArray = new HistoricalLaborArray();
                    //Attachment
                    HistoricalAttachmentArray privilixHistoricalAttachmentArray = new HistoricalAttachmentArray();
                    //CallNotes
                    HistoricalCallNoteArray privilixHistoricalCallNoteArray = new HistoricalCallNoteArray();
                    //Remarks
                    HistoricalRemarkArray privilixHistoricalRemarkArray = new HistoricalRemarkArray();

                    // First set: one communication per row. NoteID and NoteDetailID together
                    // identify the row, and the attachment set below uses that pair to find it.
                    while (oRs.HasMoreRecords())
                    {
                        // A mapping error ends this set's loop and keeps the rows gathered so far.
                        // Because NextResults follows the loop, the remaining sets are still read.
                        try
                        {
                            //Communication matrix
                            historicalCommunication privilixHistoricalCommunication = new historicalCommunication();
                            privilixHistoricalCommunication.NoteID = oRs.FieldValueInt("NoteID");
                            privilixHistoricalCommunication.NoteDetailID = oRs.FieldValueInt("NoteDetailID");
                            privilixHistoricalCommunication.TicketNumber = oRs.FieldValueString("TicketNumber");
                            privilixHistoricalCommunication.ContactNumber = oRs.NZFieldValueString("ContactNumber");
                            privilixHistoricalCommunication.Contact = oRs.NZFieldValueString("Contact");
                            privilixHistoricalCommunication.Message = oRs.NZFieldValueString("Note");
                            privilixHistoricalCommunication.CreateDate = oRs.NZFieldValueDateTime("DetailCreateDate");
                            privilixHistoricalCommunication.IsRead = oRs.NZFieldValueBool("NoteRead");
	                        
                            privilixHistoricalCommunicationArray.Add(privilixHistoricalCommunication);
                        }
                        catch (Exception)
                        {
                            break;
                        }
                        oRs.MoveNext();
                    }
                    // Each block is followed by an unconditional NextResults, so every block reads
                    // its own set even when the previous one was empty. This keeps the six sets
                    // aligned with the procedure's output order.
                    oRs.NextResults();

                    //Attachments
                    while (oRs.HasMoreRecords())
                    {
                        try
                        {
                            // Attachment rows carry the same NoteID and NoteDetailID pair as the
                            // communications, and both ids must match to attach a file.
                            int iNoteID = oRs.FieldValueInt("NoteID");
                            int iNoteDetailID = oRs.FieldValueInt("NoteDetailID");

                            //Find in Communication matrix
                            historicalCommunication privilixHistoricalCommunication = privilixHistoricalCommunicationArray.Find(x => x.NoteID == iNoteID && x.NoteDetailID == iNoteDetailID);
                            // An attachment whose note pair is not among the communications read
                            // above is skipped without error. This includes notes lost when the
                            // first loop stopped early.
                            if (null != privilixHistoricalCommunication)
                            {
                                historicalCommunicationAttachment privilixHistoricalCommunicationAttachment = new historicalCommunicationAttachment();
                                privilixHistoricalCommunicationAttachment.Filename = oRs.FieldValueString("Filename");
                                privilixHistoricalCommunicationAttachment.DBFileID = oRs.FieldValueInt("DBFileID");
                                
                                // Several attachment rows for the same note all land on that one
                                // communication, and the flag is set once any attachment is found.
                                privilixHistoricalCommunication.Attachments.Add(privilixHistoricalCommunicationAttachment);
                                privilixHistoricalCommunication.HasAttachment = true;
                            }
                        }
                        catch (Exception)
                        {
                            break;
                        }
                        oRs.MoveNext();
                    }
                    oRs.NextResults();

                    //Labors
                    while (oRs.HasMoreRecords())
                    {
                        try
                        {
                            // Third set: labor entries are independent of the communications and
                            // are carried into their own list with the TicketNumber they belong
                            // to.
                            historicalLabor privilixHistoricalLabor = new historicalLabor();

                            privilixHistoricalLabor.LaborDetailID = oRs.FieldValueInt("LaborDetailID");
                            privilixHistoricalLabor.TechnicianNumber = oRs.FieldValueString("TechnicianNumber");
                            privilixHistoricalLabor.Technician = oRs.FieldValueString("Technician");
                            privilixHistoricalLabor.ActivityCode = oRs.FieldValueString("ActivityCode");
                            privilixHistoricalLabor.ActivityCodeDescription = oRs.FieldValueString("ActivityCodeDescription");
                            privilixHistoricalLabor.StartDateTime = oRs.NZFieldValueDateTime("StartDateTime");
                            privilixHistoricalLabor.EndDateTime = oRs.NZFieldValueDateTime("EndDateTime");
                            privilixHistoricalLabor.Remarks = oRs.NZFieldValueString("Remarks");
                            privilixHistoricalLabor.Notes = oRs.NZFieldValueString("Notes");
                            privilixHistoricalLabor.TicketNumber = oRs.FieldValueString("TicketNumber");

                            privilixHistoricalLaborArray.Add(privilixHistoricalLabor);
                        }
                        catch (Exception)
                        {
                            break;
                        }
                        oRs.MoveNext();
                    }
                    oRs.NextResults();

                    //DBFiles
                    while (oRs.HasMoreRecords())
                    {
                        try
                        {
                            // Fourth set: stored files. DBFileID comes from the Number column,
                            // LastModifiedDate from the DateTime column, and LinkID from
                            // DBFileLinkID.
                            historicalAttachment privilixHistoricalAttachment = new historicalAttachment();
                            privilixHistoricalAttachment.CreateDate = oRs.FieldValueDateTime("CreateDate");
                            privilixHistoricalAttachment.TicketNumber = oRs.FieldValueString("TicketNumber");
                            privilixHistoricalAttachment.LastModifiedDate = oRs.FieldValueDateTime("DateTime");
                            privilixHistoricalAttachment.Filename = oRs.FieldValueString("Filename");
                            privilixHistoricalAttachment.DBFileID = oRs.FieldValueInt("Number");
                            privilixHistoricalAttachment.Description = oRs.FieldValueString("Description");
                            privilixHistoricalAttachment.Link = oRs.FieldValueString("Link");
                            privilixHistoricalAttachment.LinkID = oRs.FieldValueInt("DBFileLinkID");
                            privilixHistoricalAttachment.MimeType = oRs.NZFieldValueString("MimeHeader");
                            // PathName joins the base name, the file id, a literal "0" and the
                            // original extension, which includes its dot. For example,
                            // "report.pdf" with id 42 gives "report_42_0.pdf", and "notes" with no
                            // extension gives "notes_42_0".
                            privilixHistoricalAttachment.PathName = string.Format("{0}_{1}_0{2}", System.IO.Path.GetFileNameWithoutExtension(privilixHistoricalAttachment.Filename),
                                                                                               privilixHistoricalAttachment.DBFileID,
                                                                                               System.IO.Path.GetExtension(privilixHistoricalAttachment.Filename));
                            privilixHistoricalAttachmentArray.Add(privilixHistoricalAttachment);
                        }
                        catch (Exception)
                        {
                            break;
                        }
                        oRs.MoveNext();
                    }
                    oRs.NextResults();

                    //CallNotes
                    while (oRs.HasMoreRecords())
                    {
                        try
                        {
                            historicalCallNote privilixHistoricalCallNote = new historicalCallNote();

                            // This block reads NoteDetailID through NZFieldValueID, unlike the
                            // communication block. IsEditable is fixed to false for every
                            // historical call note rather than read from the row.
                            privilixHistoricalCallNote.NoteDetailID = oRs.NZFieldValueID("NoteDetailID");
                            privilixHistoricalCallNote.NoteType = oRs.FieldValueString("NoteType");
                            privilixHistoricalCallNote.NoteTypeDescription = oRs.FieldValueString("NoteTypeDescription");
                            privilixHistoricalCallNote.Message = oRs.FieldValueString("Note");
                            privilixHistoricalCallNote.LastUpdate = oRs.FieldValueDateTime("LastUpdate");
                            privilixHistoricalCallNote.Contact = oRs.FieldValueString("Contact");
                            privilixHistoricalCallNote.IsEditable = false;
                            privilixHistoricalCallNote.TicketNumber = oRs.FieldValueString("TicketNumber");

                            privilixHistoricalCallNoteArray.Add(privilixHistoricalCallNote);
                        }
                        catch (Exception)
                        {
                            break;
                        }
                        oRs.MoveNext();
                    }
                    oRs.NextResults();

                    //Remarks
                    while (oRs.HasMoreRecords())
                    {
                        try
                        {
                            // Last set: remarks. No NextResults follows because nothing is read
                            // after it.
                            historicalRemark privilixHistoricalRemark = new historicalRemark();

                            privilixHistoricalRemark.Remark = oRs.FieldValueString("Remark");
                            privilixHistoricalRemark.RemarkDate = oRs.FieldValueDateTime("RemarkDate");
                            privilixHistoricalRemark.TicketNumber = oRs.FieldValueString("TicketNumber");

                            privilixHistoricalRemarkArray.Add(privilixHistoricalRemark);
                        }
                        catch (Exception)
                        {
                            break;
                        }
                        oRs.MoveNext();
                    }

                    // All five lists are assigned on the success path, including empty ones, so
                    // callers can iterate them without null checks.
                    talviVexGetHistoricalCommunications.HistoricalCommunications = privilixHistoricalCommunicationArray;
                    talviVexGetHistoricalCommunications.HistoricalLabors = privilixHistoricalLaborArray;
                    talviVexGetHistoricalCommunications.HistoricalAttachments = privilixHistoricalAttachmentArray;
                    talviVexGetHistoricalCommunications.HistoricalCallNotes = privilixHistoricalCallNoteArray;
                    talviVexGetHistoricalCommunications.HistoricalRemarks = privilixHistoricalRemarkArray;

                    talviVexGetHistoricalCommunications.Status = ResStrings.SUCCESS;
                    talviVexGetHistoricalCommunications.StatusDescription = string.Empty;
                    talviVexGetHistoricalCommunicationsArray.Add(talviVexGetHistoricalCommunications);

                }
                else
                {
                    // Mirrors the contract lookup: a procedure call that returned nothing counts
                    // as SUCCESS with NO_DATA_RETURNED, not as a failure.
                    talviVexGetHistoricalCommunications.Status = ResStrings.SUCCESS;
                    talviVexGetHistoricalCommunications.StatusDescription = ResErrors.NO_DATA_RETURNED;
                    talviVexGetHistoricalCommunicationsArray.Add(talviVexGetHistoricalCommunications);

                }
                Connection.CloseResults(oRs);

            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);

                talviVexGetHistoricalCommunications.Status = ResStrings.FAILURE;
                talviVexGetHistoricalCommunications.StatusDescription = ex.Message;
                talviVexGetHistoricalCommunicationsArray.Add(talviVexGetHistoricalCommunications);
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            return talviVexGetHistoricalCommunicationsArray;
        }

        /// <summary>
        /// Returns one item's details, its last call and its open calls from DHD_GetItem. Unlike
        /// the other lookups, the single response entry is added to the collection before any work,
        /// already marked SUCCESS. Later paths only change its fields, so the returned collection
        /// always holds exactly that one entry, whatever the outcome.
        /// </summary>
        public TALVIVEXGetItem2 TALVIVEXGetItem2(string pgmid, string userid, string password, string dataBaseInstance, string itemNumber, string customerNumber, string contractNumber, string ticketNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            string database;
            TALVIVEXGetItem2 talviVexGetItem2Array = new TALVIVEXGetItem2();
            talviVexGetItem2 talviVexGetItem;
            AuthInfo oAuth = new AuthInfo();

            // Creating and adding the entry up front lets the early return and the catch simply
            // overwrite Status and StatusDescription instead of each building and adding its own
            // entry.
            talviVexGetItem = new talviVexGetItem2();
            talviVexGetItem.Status = ResStrings.SUCCESS;
            talviVexGetItem.StatusDescription = string.Empty;
            talviVexGetItem2Array.Add(talviVexGetItem);

            try
            {
                if (string.IsNullOrWhiteSpace(dataBaseInstance))
                    database = ConfigurationManager.AppSettings["DefaultDataBaseInstance"];
                else
                    database = dataBaseInstance;

                oAuth.User = userid;
                oAuth.CompanyID = database;
                oAuth.Password = password;
                oAuth.Version = "8.5.0";
                DBUtils.ValidateRights(oAuth, "TALVIVEXGetItem", 3, true);

                // A blank item number stops before the procedure call. The entry is already in the
                // collection, so only its status fields change here.
                if (string.IsNullOrWhiteSpace(itemNumber))
                {
                    talviVexGetItem.Status = ResStrings.FAILURE;
                    talviVexGetItem.StatusDescription = ResErrors.CUSTOMER_NUMBER_IS_REQUIRED;
                    return talviVexGetItem2Array;
                }

                Results oRs;
                Command oCmd = new Command();
                oCmd.SetProcedure("[DHD_GetItem]");
                oCmd.AddString("@ItemNumber", itemNumber);
                if (!string.IsNullOrWhiteSpace(customerNumber))
                    oCmd.AddString("@CustomerNumber", customerNumber);
                if (!string.IsNullOrWhiteSpace(contractNumber))
                    oCmd.AddString("@ContractNumber", contractNumber);
                if (!string.IsNullOrWhiteSpace(ticketNumber))
                    oCmd.AddString("@TicketNumber", ticketNumber);

                // The main fields come from the current row of the first result set. On a false
                // return, the else branch keeps the initial SUCCESS and only sets the
                // NO_DATA_RETURNED description.
                if (Connection.ExecuteCommandWithRs(oCmd, out oRs))
                {
                    //Main item call information
                    talviVexGetItem.Description = oRs.NZFieldValueString("Description");
                    talviVexGetItem.Model = oRs.NZFieldValueString("Model");
                    talviVexGetItem.Make = oRs.NZFieldValueString("Make");
                    talviVexGetItem.Address = oRs.NZFieldValueString("Address");
                    talviVexGetItem.City = oRs.NZFieldValueString("City");
                    talviVexGetItem.State = oRs.NZFieldValueString("State");
                    talviVexGetItem.Zip = oRs.NZFieldValueString("Zip");
                    talviVexGetItem.Country = oRs.NZFieldValueString("Country");
                    talviVexGetItem.LocationRemarks = oRs.NZFieldValueString("LocationRemarks");
                    talviVexGetItem.PrimaryNote = oRs.NZFieldValueString("PrimaryNote");

                    //Last Call
                    talviVexGetItem.LastCall = new talviVexGetItemLastCall();
                    // HasMoreResults is checked before moving, so a procedure that returns only
                    // the main set leaves LastCall empty instead of reading past the end. Only the
                    // first row of the second set is used.
                    if (oRs.HasMoreResults())
                    {
                        oRs.NextResults();
                        if (oRs.HasMoreRecords())
                        {
                            talviVexGetItem.LastCall.CallNumber = oRs.NZFieldValueString("CallNumber");
                            talviVexGetItem.LastCall.Date = oRs.NZFieldValueDateTime("Date"); ;
                            talviVexGetItem.LastCall.Status = oRs.NZFieldValueString("Status");
                            talviVexGetItem.LastCall.CallType = oRs.NZFieldValueString("CallType");
                            talviVexGetItem.LastCall.Description = oRs.NZFieldValueString("Description");
                            talviVexGetItem.LastCall.AddressStreet = oRs.NZFieldValueString("AddressStreet");
                            talviVexGetItem.LastCall.AddressCity = oRs.NZFieldValueString("AddressCity");
                            talviVexGetItem.LastCall.AddressState = oRs.NZFieldValueString("AddressState");
                            talviVexGetItem.LastCall.AddressZip = oRs.NZFieldValueString("AddressZip");
                        }
                    }

                    //Open Calls
                    talviVexGetItem.OpenCallList = new TALVIVEXGetItemOpenCalls();
                    // This is evaluated after the possible move above, so it asks whether a third
                    // set exists. If it does, every row of that set becomes one open call.
                    if (oRs.HasMoreResults())
                    {
                        oRs.NextResults();
                        while (oRs.HasMoreRecords())
                        {
                            talviVexGetItemOpenCall oCall = new talviVexGetItemOpenCall();
                            oCall.CallNumber = oRs.NZFieldValueString("CallNumber");
                            oCall.Date = oRs.NZFieldValueDateTime("Date"); ;
                            oCall.Status = oRs.NZFieldValueString("Status");
                            oCall.CallType = oRs.NZFieldValueString("CallType");
                            oCall.Description = oRs.NZFieldValueString("Description");

                            talviVexGetItem.OpenCallList.Add(oCall);
                            oRs.MoveNext();
                        }
                    }
                }
                else
                {
                    // The status stays at the SUCCESS set during initialization; only the
                    // description changes to signal that nothing came back.
                    talviVexGetItem.StatusDescription = ResErrors.NO_DATA_RETURNED;
                }

                // Releases the procedure's result sets; the finally block closes the connection.
                Connection.CloseResults(oRs);
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                // Overwrites the status on the pre-added entry. Fields filled before the exception
                // stay on it, alongside FAILURE and the exception message.
                talviVexGetItem.Status = ResStrings.FAILURE;
                talviVexGetItem.StatusDescription = ex.Message;
            }
            finally
            {
                // Runs on every exit, including the early return for a blank item number.
                DBUtils.CloseConnection();
            }

            return talviVexGetItem2Array;
        }
        #endregion Retrieval

        #region Create Call
        #endregion Create Call

        #region Update Call
        #endregion Update Call
        #endregion Service

        #region Communications
        #endregion Communications

        #endregion web service implementations
    }
}
