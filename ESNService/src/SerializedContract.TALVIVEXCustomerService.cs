/*
 * Exposes read-only service lookups: ticket history, the default call type, an eInfo setting,
 * permitted note types, customer service summaries, open calls by period, customer detail and
 * contract lines. Each method follows the same sequence: resolve the company from dataBaseInstance
 * or the DefaultDataBaseInstance app setting, check view rights for the caller, validate inputs,
 * run a stored procedure or SQL query, and map the rows into response objects. The result is a
 * single status item (oDReturn) added to a return collection (oReturn). Any exception is logged
 * through _oLog and reported as FAILURE with its message. The finally block closes the shared
 * connection through SolmeNo.DBUtils.CloseConnection on every exit path, including early
 * validation returns.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Collections;
using log4net;
using DG.DB;
namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {
        /// <summary>
        /// Returns one page of ticket history for a search key. The first result set gives the
        /// total row count and the second set gives the rows for the page. SearchBy, Number,
        /// PageSize and CurrentPage are passed straight to DHD_GetHistoryTickets, and the two
        /// filters are passed only when they are non-blank.
        /// </summary>
        public TALVIVEXGetHistoryTickets TALVIVEXGetHistoryTickets(String pgmid, string userid, string password, string dataBaseInstance, int SearchBy, String Number, int PageSize, int CurrentPage, String FilterText, String FilterByAgentNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            // A null, empty or whitespace dataBaseInstance falls back to the configured default.
            // For example, passing "  " uses the DefaultDataBaseInstance setting, while passing
            // "ACME01" uses "ACME01" as the company ID for the rights check.
            string companyId = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            // oReturn is the collection handed back to the caller. oDReturn is the one status item
            // that every branch below fills and adds to it, and oDHistoryTicketList collects the
            // mapped rows.
            TALVIVEXGetHistoryTickets oReturn = new TALVIVEXGetHistoryTickets();
            talviVexGetHistoryTickets oDReturn = new talviVexGetHistoryTickets();
            TALVIVEXHistoryTicketList oDHistoryTicketList = new TALVIVEXHistoryTicketList();

            try
            {
                // Validate the rights
                SolmeNo.AuthInfo authInfo = new SolmeNo.AuthInfo();
                authInfo.User = userid;
                authInfo.CompanyID = companyId;
                authInfo.Password = password;
                authInfo.Version = "8.5.0";
                // The method name is passed as the rights key together with the view-rights code.
                // Any exception raised here is caught below and becomes a FAILURE item carrying
                // the exception message.
                SolmeNo.DBUtils.ValidateRights(authInfo, "TALVIVEXGetHistoryTickets", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                // The input checks run in a fixed order and the first failure wins. For example,
                // SearchBy 0 with a blank Number reports SEARCH_BY_INVALID, not
                // SEARCH_NUMBER_INVALID. Each check returns before any command is built, and the
                // finally block still closes the connection.
                if (SearchBy < 1)
                {
                    oDReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDReturn.StatusDescription = SolmeNo.Resources.ResErrors.SEARCH_BY_INVALID;
                    oReturn.Add(oDReturn);
                    return oReturn;
                }
                if (String.IsNullOrWhiteSpace(Number))
                {
                    oDReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDReturn.StatusDescription = SolmeNo.Resources.ResErrors.SEARCH_NUMBER_INVALID;
                    oReturn.Add(oDReturn);
                    return oReturn;
                }
                // PageSize must be at least 1, so a value of 0 or below is rejected here rather
                // than being sent to the procedure.
                if (PageSize < 1)
                {
                    oDReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDReturn.StatusDescription = SolmeNo.Resources.ResErrors.PAGE_SIZE_INVALID;
                    oReturn.Add(oDReturn);
                    return oReturn;
                }
                // CurrentPage allows 0 and only negative values fail. For example, 0 and 3 pass
                // and -1 reports CURRENT_PAGE_INVALID. How page numbers map to rows is decided by
                // the procedure.
                if (CurrentPage < 0)
                {
                    oDReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDReturn.StatusDescription = SolmeNo.Resources.ResErrors.CURRENT_PAGE_INVALID;
                    oReturn.Add(oDReturn);
                    return oReturn;
                }

                // The procedure name is bracketed and the four required parameters are always
                // added in this order before the optional filters.
                Command oCmd = new Command();
                oCmd.SetProcedure(@"[DHD_GetHistoryTickets]");

                oCmd.AddInt("@SearchBy", SearchBy);
                oCmd.AddString("@Number", Number);
                oCmd.AddInt("@PageSize", PageSize);
                oCmd.AddInt("@CurrentPage", CurrentPage);
                // A blank filter is not sent as an empty string. The parameter is left out of the
                // command entirely, so the procedure receives no value for it.
                if (!string.IsNullOrWhiteSpace(FilterText))
                {
                    oCmd.AddString("@FilterText", FilterText);
                }
                if (!string.IsNullOrWhiteSpace(FilterByAgentNumber))
                {
                    oCmd.AddString("@FilterByAgentNumber", FilterByAgentNumber);
                }
                Results oResults;
                // The boolean return of ExecuteCommandWithRs is not checked here. Success or
                // failure is decided below by whether the first result set has a row.
                DG.DB.Connection.ExecuteCommandWithRs(oCmd, out oResults);

                // The first result set is expected to hold one row whose TotalItems column gives
                // the total number of matching tickets across all pages.
                if (oResults.HasMoreRecords())
                {
                    oDReturn.TotalItems = oResults.FieldValueInt("TotalItems");
                    // Ticket rows are read only when TotalItems is positive and a second result
                    // set exists. With TotalItems 0 the method still reports SUCCESS, with an
                    // empty TitcketList and TotalItems 0.
                    if (oDReturn.TotalItems>0 && oResults.HasMoreResults())
                    {
                        oResults.NextResults();
                        while (oResults.HasMoreRecords())
                        {
                            // RowNum, TicketNumber and Title use the plain accessors, while the
                            // other string columns use the NZ variants. DateEntered is read as a
                            // DateTime.
                            talviVexHistoryTicket oDHistoryTicket = new talviVexHistoryTicket()
                            {
                                RowNum = oResults.FieldValueInt("RowNum")
                                , TicketNumber = oResults.FieldValueString("TicketNumber")
                                , Title = oResults.FieldValueString("Title") 
                                , ContractNumber = oResults.NZFieldValueString("ContractNumber")
                                , EquipmentNumber = oResults.NZFieldValueString("EquipmentNumber")
                                , CustomerName = oResults.NZFieldValueString("CustomerName")
                                , CustomerNumber = oResults.NZFieldValueString("CustomerNumber")
                                , Status = oResults.NZFieldValueString("Status")
                                , CallerName = oResults.NZFieldValueString("CallerName")
                                , AssignedTo = oResults.NZFieldValueString("AssignedTo")
                                , BillCode = oResults.NZFieldValueString("BillCode")
                                , Type = oResults.NZFieldValueString("Type")
                                , Location = oResults.NZFieldValueString("Location")
                                , Queue = oResults.NZFieldValueString("Queue")
                                , WorkOrderNumber = oResults.NZFieldValueString("WorkOrderNumber")
                                , DateEntered = oResults.FieldValueDateTime("DateEntered").ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss")
                            };
                            // DateCompleted is optional. When the column is null the property is
                            // left unassigned instead of being formatted, which avoids reading a
                            // DateTime from a null field.
                            if (!oResults.FieldValueIsNull("DateCompleted"))
                            {
                                // This uses the same UTC conversion and "yyyy-MM-dd HH:mm:ss"
                                // format as DateEntered, so both timestamps in one ticket share a
                                // time basis.
                                oDHistoryTicket.DateCompleted = oResults.FieldValueDateTime("DateCompleted").ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");
                            }

                            oDHistoryTicketList.Add(oDHistoryTicket);

                            // Advancing the cursor is what ends the loop. Without MoveNext,
                            // HasMoreRecords would keep seeing the same row.
                            oResults.MoveNext();
                        }
                    }

                    // The list is attached even when no rows were read, so a successful response
                    // carries an empty list rather than none.
                    oDReturn.TitcketList = oDHistoryTicketList;
                    oDReturn.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                    oReturn.Add(oDReturn);
                }
                else
                {
                    // An empty first result set means no TotalItems row came back. This is
                    // reported as FAILURE with NO_DATA_RETURNED.
                    oDReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDReturn.StatusDescription = SolmeNo.Resources.ResErrors.NO_DATA_RETURNED;
                    oReturn.Add(oDReturn);
                }
                // The result set is closed only on paths that reach this line. The validation
                // branches return before any results exist.
                DG.DB.Connection.CloseResults(oResults);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, at Debug level. The same message becomes
                // the StatusDescription the caller receives.
                _oLog.Debug(ex.Message);
                oDReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                oDReturn.StatusDescription = ex.Message;
                oReturn.Add(oDReturn);
            }
            finally
            {
                // This runs after every return in the try block, including the early validation
                // returns, so the shared connection is released on each call.
                SolmeNo.DBUtils.CloseConnection();
            }
            return oReturn;
        }

        /// <summary>
        /// Reads the single DefaultCallType value from DHD_GetDefaultCallType and returns it with a
        /// status. The procedure takes no parameters, so the value depends only on the company
        /// database selected by the rights check.
        /// </summary>
        public TALVIVEXGetDefaultCallType TALVIVEXGetDefaultCallType(String pgmid, string userid, string password, string dataBaseInstance, List<KeyValuePair<string, string>> additionalParameters)
        {
            string companyId = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            TALVIVEXGetDefaultCallType oReturn = new TALVIVEXGetDefaultCallType();
            talviVexGetDefaultCallType oDReturn = new talviVexGetDefaultCallType();

            try
            {
                // Validate the rights
                SolmeNo.AuthInfo authInfo = new SolmeNo.AuthInfo();
                authInfo.User = userid;
                authInfo.CompanyID = companyId;
                authInfo.Password = password;
                authInfo.Version = "8.5.0";
                SolmeNo.DBUtils.ValidateRights(authInfo, "TALVIVEXGetDefaultCallType", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                Command oRepairCmd = new Command();
                oRepairCmd.SetProcedure(@"[DHD_GetDefaultCallType]");
                Results oResults;
                // The boolean returned by ExecuteCommandWithRs chooses between reading a value and
                // the no-data branch.
                if (DG.DB.Connection.ExecuteCommandWithRs(oRepairCmd, out oResults))
                {
                    // This inner try turns a failure to read the DefaultCallType column into a
                    // FAILURE item without reaching the outer catch, so nothing is logged for that
                    // case.
                    try
                    {
                        // The first row is read directly with no HasMoreRecords check. The NZ
                        // accessor is used for the value.
                        oDReturn.CallType = oResults.NZFieldValueString("DefaultCallType");
                        oDReturn.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                        oDReturn.StatusDescription = string.Empty;
                        oReturn.Add(oDReturn);
                    }
                    catch (Exception e)
                    {
                        oDReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                        oDReturn.StatusDescription = e.Message;
                        oReturn.Add(oDReturn);
                    }
                }
                else
                {
                    // When the command reports no result, Status is still SUCCESS and only
                    // StatusDescription carries NO_DATA_RETURNED. A caller must check the
                    // description to tell this apart from a real value.
                    oDReturn.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                    oDReturn.StatusDescription = SolmeNo.Resources.ResErrors.NO_DATA_RETURNED;
                    oReturn.Add(oDReturn);
                }
                // Both branches above fall through to this close before the connection is released
                // in finally.
                DG.DB.Connection.CloseResults(oResults);
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                oDReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                oDReturn.StatusDescription = ex.Message;
                oReturn.Add(oDReturn);
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }
            return oReturn;
        }
        /// <summary>
        /// Reads one configuration value from DHD_GetEInfoSetting and returns it as EinfoURL. It
        /// follows the same pattern as TALVIVEXGetDefaultCallType: rights check, a parameterless
        /// procedure, a single-row read and a status item.
        /// </summary>
        public TALVIVEXGetEinfoSetting TALVIVEXGetEinfoSetting(String pgmid, string userid, string password, string dataBaseInstance, List<KeyValuePair<string, string>> additionalParameters)
        {
            string companyId = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            TALVIVEXGetEinfoSetting oReturn = new TALVIVEXGetEinfoSetting();
            talviVexGetEinfoSetting oDReturn = new talviVexGetEinfoSetting();

            try
            {
                // Validate the rights
                SolmeNo.AuthInfo authInfo = new SolmeNo.AuthInfo();
                authInfo.User = userid;
                authInfo.CompanyID = companyId;
                authInfo.Password = password;
                authInfo.Version = "8.5.0";
                SolmeNo.DBUtils.ValidateRights(authInfo, "TALVIVEXGetEinfoSetting", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                Command oRepairCmd = new Command();
                oRepairCmd.SetProcedure(@"[DHD_GetEInfoSetting]");
                Results oResults;
                // As in the default call type lookup, a false return from the execute call leads
                // to SUCCESS with a NO_DATA_RETURNED description rather than FAILURE.
                if (DG.DB.Connection.ExecuteCommandWithRs(oRepairCmd, out oResults))
                {
                    try
                    {
                        // The procedure's Value column is mapped to EinfoURL, and no format check
                        // is done on it here.
                        oDReturn.EinfoURL = oResults.NZFieldValueString("Value");
                        oDReturn.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                        oDReturn.StatusDescription = string.Empty;
                        oReturn.Add(oDReturn);
                    }
                    catch (Exception e)
                    {
                        oDReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                        oDReturn.StatusDescription = e.Message;
                        oReturn.Add(oDReturn);
                    }
                }
                else
                {
                    // The no-data case is marked SUCCESS, so callers should check
                    // StatusDescription before using EinfoURL.
                    oDReturn.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                    oDReturn.StatusDescription = SolmeNo.Resources.ResErrors.NO_DATA_RETURNED;
                    oReturn.Add(oDReturn);
                }
                DG.DB.Connection.CloseResults(oResults);
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                oDReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                oDReturn.StatusDescription = ex.Message;
                oReturn.Add(oDReturn);
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }
            return oReturn;
        }

        /// <summary>
        /// Lists the note types from DHD_GetNoteTypes, filtered down to those the calling user is
        /// permitted to use. The permission map is loaded once for the user before the query runs.
        /// </summary>
        public TALVIVEXGetNoteTypes TALVIVEXGetNoteTypes(String pgmid, string userid, string password, string dataBaseInstance, List<KeyValuePair<string, string>> additionalParameters)
        {
            string companyId = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            TALVIVEXGetNoteTypes oReturn = new TALVIVEXGetNoteTypes();
            talviVexGetNoteTypes oDReturn = new talviVexGetNoteTypes();

            try
            {
                // Validate the rights
                SolmeNo.AuthInfo authInfo = new SolmeNo.AuthInfo();
                authInfo.User = userid;
                authInfo.CompanyID = companyId;
                authInfo.Password = password;
                authInfo.Version = "8.5.0";
                SolmeNo.DBUtils.ValidateRights(authInfo, "TALVIVEXGetNoteTypes", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                // The dictionary is built once per call and reused for every row. Only key
                // membership is checked below, and the boolean values are not read by this method.
                Dictionary<int, bool> permittedNoteTypes = SolmeNo.EncryptionUtils.PermittedNoteTypes(userid);
                Command oCmd = new Command();
                oCmd.SetProcedure("DHD_GetNoteTypes");
                Results oResults;
                if (DG.DB.Connection.ExecuteCommandWithRs(oCmd, out oResults))
                {
                    TALVIVEXGetNoteTypeArray oDNoteTypes = new TALVIVEXGetNoteTypeArray();

                    // Each row is mapped first and added only if its type passes the permission
                    // check. Rows that fail the check are skipped silently.
                    while (oResults.HasMoreRecords())
                    {
                        try
                        {
                            talviVexNoteType oDNoteType = new talviVexNoteType();
                            oDNoteType.NoteType = oResults.FieldValueString("NoteType");
                            oDNoteType.Description = oResults.FieldValueString("Description");
                            oDNoteType.IsSelectable = oResults.FieldValueBool("IsSelectable");
                            oDNoteType.IsEditable = oResults.FieldValueBool("IsEditable");

                            // The note type code and user are turned into a NoteEncryptionInfo,
                            // whose TypeID is the key looked up in the permission dictionary. For
                            // example, a row whose TypeID is missing from the dictionary never
                            // reaches the output list.
                            SolmeNo.NoteEncryptionInfo noteEncryptionInfo = new SolmeNo.NoteEncryptionInfo(oDNoteType.NoteType, userid, permittedNoteTypes);
                            if (permittedNoteTypes.ContainsKey(noteEncryptionInfo.TypeID))
                            {
                                oDNoteTypes.Add(oDNoteType);
                            }
                        }
                        catch (Exception e)
                        {
                            // A row that throws while being read ends the loop. Rows already added
                            // are kept and the method still reports SUCCESS with them.
                            break;
                        }
                        // MoveNext sits outside the inner try, so it runs only after a row has
                        // been read successfully. A caught error leaves the loop through the break
                        // instead.
                        oResults.MoveNext();
                    }

                    oDReturn.NoteTypes = oDNoteTypes;
                    oDReturn.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                    // Status is SUCCESS either way. The description is empty when at least one
                    // permitted type remains and NO_DATA_RETURNED when the list is empty. This
                    // happens, for example, when every row returned was filtered out by the
                    // permission check.
                    oDReturn.StatusDescription = oDNoteTypes.Count > 0 ? string.Empty : SolmeNo.Resources.ResErrors.NO_DATA_RETURNED;
                    oReturn.Add(oDReturn);
                }
                else
                {
                    // A false execute result gives the same SUCCESS and NO_DATA_RETURNED pair, but
                    // NoteTypes is left unset instead of empty.
                    oDReturn.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                    oDReturn.StatusDescription = SolmeNo.Resources.ResErrors.NO_DATA_RETURNED;
                    oReturn.Add(oDReturn);
                }
                DG.DB.Connection.CloseResults(oResults);
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                oDReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                oDReturn.StatusDescription = ex.Message;
                oReturn.Add(oDReturn);
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }
            return oReturn;
        }

        /// <summary>
        /// Builds a service summary for one customer. It requires a non-blank customer number and
        /// checks that the customer exists with a COUNT query, then calls
        /// DHD_GetCustomerServiceSummary with the caller-supplied Today date. The procedure returns
        /// counts in its first result set and call rows in its second.
        /// </summary>
        public TALVIVEXGetCustomerServiceSummary TALVIVEXGetCustomerServiceSummary(String pgmid, string userid, string password, string dataBaseInstance, String CustomerNumber, DateTime Today, List<KeyValuePair<string, string>> additionalParameters)
        {
            string companyId = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            TALVIVEXGetCustomerServiceSummary oReturn = new TALVIVEXGetCustomerServiceSummary();
            talviVexGetCustomerServiceSummary oDReturn = new talviVexGetCustomerServiceSummary();

            try
            {
                // Validate the rights
                SolmeNo.AuthInfo authInfo = new SolmeNo.AuthInfo();
                authInfo.User = userid;
                authInfo.CompanyID = companyId;
                authInfo.Password = password;
                authInfo.Version = "8.5.0";
                SolmeNo.DBUtils.ValidateRights(authInfo, "TALVIVEXGetCustomerServiceSummary", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                
                // A blank customer number is rejected before any database access.
                if (String.IsNullOrWhiteSpace(CustomerNumber))
                {
                    oDReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDReturn.StatusDescription = SolmeNo.Resources.ResErrors.CUSTOMER_NUMBER_IS_REQUIRED;
                    oReturn.Add(oDReturn);
                    return oReturn;
                }

                // The customer number is bound as a parameter through addString rather than being
                // concatenated into the SQL text.
                SQLString oSQL = new SQLString(@"SELECT COUNT(*) FROM ARCustomers WHERE CustomerNumber=[@CustomerNumber]");
                oSQL.addString("@CustomerNumber", CustomerNumber);

                Results oResults;
                DG.DB.Connection.ExecuteSQLStringWithRs(oSQL, out oResults);

                // FieldValueInt(0) reads the first column of the COUNT(*) row. A count of 0 means
                // the customer does not exist and ends the call with CUSTOMER_NOT_FOUND.
                if (oResults.FieldValueInt(0) < 1)
                {
                    oDReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDReturn.StatusDescription = SolmeNo.Resources.ResErrors.CUSTOMER_NOT_FOUND;
                    oReturn.Add(oDReturn);
                    return oReturn;
                }
                // The count result must be closed here because the oResults variable is reused for
                // the procedure's results below.
                DG.DB.Connection.CloseResults(oResults);

                Command oCmd = new Command();
                oCmd.SetProcedure("DHD_GetCustomerServiceSummary");
                oCmd.AddString("@CustomerNumber", CustomerNumber);
                // The reference date comes from the caller rather than being taken here, so the
                // counts read below are relative to the Today value that was passed in.
                oCmd.AddDateTime("@Today", Today);

                if (DG.DB.Connection.ExecuteCommandWithRs(oCmd, out oResults))

                {
                    // The call list is created before reading, so it is attached even when the
                    // second result set is absent.
                    TALVIVEXGetCustomerServiceSummaryCalls oDOpenCalls = new TALVIVEXGetCustomerServiceSummaryCalls();
                    // These counts come from the first result set and are read without a
                    // HasMoreRecords check. The six integers fill the matching TotalOpenCalls and
                    // OpenCalls properties.
                    oDReturn.TotalOpenCalls = oResults.FieldValueInt("TotalOpenCalls");
                    oDReturn.OpenCallsUnder31 = oResults.FieldValueInt("OpenCallsUnder31");
                    oDReturn.OpenCallsOver30 = oResults.FieldValueInt("OpenCallsOver30");
                    oDReturn.OpenCallsOver60 = oResults.FieldValueInt("OpenCallsOver60");
                    oDReturn.OpenCallsOver90 = oResults.FieldValueInt("OpenCallsOver90");
                    oDReturn.OpenCallsOver120 = oResults.FieldValueInt("OpenCallsOver120");

                    // Call rows exist only if the procedure returned a second result set. Without
                    // one, ServiceCalls is an empty list and the counts are still returned.
                    if (oResults.HasMoreResults())
                    {
                        oResults.NextResults();
                        while (oResults.HasMoreRecords())
                        {
                            try
                            {
                                talviVexGetCustomerServiceSummaryCall oDevisitcall = new talviVexGetCustomerServiceSummaryCall();
                                oDevisitcall.CallNumber = oResults.FieldValueString("Number");
                                oDevisitcall.Title = oResults.FieldValueString("Title");
                                oDevisitcall.Status = oResults.FieldValueString("Status");
                                oDevisitcall.StatusDescription = oResults.FieldValueString("StatusDesc");
                                oDevisitcall.OnHoldDescription = oResults.FieldValueString("OnHoldDesc");
                                oDevisitcall.Type = oResults.FieldValueString("Type");
                                // StartDate is formatted as stored, with no ToUniversalTime
                                // conversion. This differs from the ticket history dates, which
                                // are converted to UTC before formatting.
                                oDevisitcall.StartDate = oResults.FieldValueDateTime("StartDate").ToString("yyyy-MM-dd HH:mm:ss");
                                // A null ExpirationDate becomes an empty string. A non-null value
                                // uses the same "yyyy-MM-dd HH:mm:ss" pattern as StartDate.
                                oDevisitcall.ExpirationDate = oResults.FieldValueIsNull("ExpirationDate") ? "" : oResults.FieldValueDateTime("ExpirationDate").ToString("yyyy-MM-dd HH:mm:ss");
                                oDevisitcall.Priority = oResults.FieldValueString("Priority");
                                oDevisitcall.AssignedTo = oResults.FieldValueString("AssignedTo");
                                oDevisitcall.CallerName = oResults.FieldValueString("CallerName");
                                
                                oDOpenCalls.Add(oDevisitcall);
                            }
                            catch (Exception e)
                            {
                                // A row that fails to read stops the loop. Calls already added
                                // stay in the list and the response is still SUCCESS.
                                break;
                            }
                            oResults.MoveNext();
                        }
                    }

                    oDReturn.ServiceCalls = oDOpenCalls;
                    oDReturn.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                    oDReturn.StatusDescription = string.Empty;
                    oReturn.Add(oDReturn);
                }
                else
                {
                    // A false return from the procedure call gives SUCCESS with NO_DATA_RETURNED,
                    // and neither counts nor calls are set.
                    oDReturn.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                    oDReturn.StatusDescription = SolmeNo.Resources.ResErrors.NO_DATA_RETURNED;
                    oReturn.Add(oDReturn);
                }
                DG.DB.Connection.CloseResults(oResults);
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                oDReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                oDReturn.StatusDescription = ex.Message;
                oReturn.Add(oDReturn);
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }
            return oReturn;
        }

        /// <summary>
        /// Lists a customer's open service calls for a given Period relative to the caller's Today.
        /// It uses the same customer checks as the summary method, followed by a period check. Only
        /// one result set is read.
        /// </summary>
        public TALVIVEXGetCustomerOpenServiceByPeriod TALVIVEXGetCustomerOpenServiceByPeriod(String pgmid, string userid, string password, string dataBaseInstance, String CustomerNumber, Int32 Period, DateTime Today, List<KeyValuePair<string, string>> additionalParameters)
        {
            string companyId = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            TALVIVEXGetCustomerOpenServiceByPeriod oReturn = new TALVIVEXGetCustomerOpenServiceByPeriod();
            talviVexGetCustomerOpenServiceByPeriod oDReturn = new talviVexGetCustomerOpenServiceByPeriod();
            // The open-call list is created outside the try, so it is attached even when the
            // procedure returns no rows.
            TALVIVEXGetCustomerOpenServiceCalls oDOpenCalls = new TALVIVEXGetCustomerOpenServiceCalls();

            try
            {
                // Validate the rights
                SolmeNo.AuthInfo authInfo = new SolmeNo.AuthInfo();
                authInfo.User = userid;
                authInfo.CompanyID = companyId;
                authInfo.Password = password;
                authInfo.Version = "8.5.0";
                SolmeNo.DBUtils.ValidateRights(authInfo, "TALVIVEXGetCustomerOpenServiceByPeriod", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                
                if (String.IsNullOrWhiteSpace(CustomerNumber))
                {
                    oDReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDReturn.StatusDescription = SolmeNo.Resources.ResErrors.CUSTOMER_NUMBER_IS_REQUIRED;
                    oReturn.Add(oDReturn);
                    return oReturn;
                }

                // The existence query is the same parameterized COUNT(*) on ARCustomers used by
                // the summary method.
                SQLString oSQL = new SQLString(@"SELECT COUNT(*) FROM ARCustomers WHERE CustomerNumber=[@CustomerNumber]");
                oSQL.addString("@CustomerNumber", CustomerNumber);

                Results oResults;
                DG.DB.Connection.ExecuteSQLStringWithRs(oSQL, out oResults);

                if (oResults.FieldValueInt(0) < 1)
                {
                    oDReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDReturn.StatusDescription = SolmeNo.Resources.ResErrors.CUSTOMER_NOT_FOUND;
                    oReturn.Add(oDReturn);
                    return oReturn;
                }
                DG.DB.Connection.CloseResults(oResults);

                // Period is checked only after the customer lookup. For example, an unknown
                // customer with Period 0 reports CUSTOMER_NOT_FOUND, while a known customer with
                // Period 0 reports INVALID_PERIOD_NUMBER. Period 1 or above is passed on.
                if (Period <= 0)
                {
                    oDReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDReturn.StatusDescription = SolmeNo.Resources.ResErrors.INVALID_PERIOD_NUMBER;
                    oReturn.Add(oDReturn);
                    return oReturn;
                }

                Command oCmd = new Command();
                oCmd.SetProcedure("DHD_GetCustomerOpenServiceByPeriod");
                oCmd.AddString("@CustomerNumber", CustomerNumber);
                oCmd.AddInt("@Period", Period);
                oCmd.AddDateTime("@Today", Today);

                // This if has no else branch. When the execute call returns false, the code below
                // still reports SUCCESS with an empty OpenServiceCalls list.
                if (DG.DB.Connection.ExecuteCommandWithRs(oCmd, out oResults))
                {
                    while (oResults.HasMoreRecords())
                    {
                        try
                        {
                            talviVexGetCustomerOpenServiceCall oDOpenServiceCall = new talviVexGetCustomerOpenServiceCall();
                            oDOpenServiceCall.CallNumber = oResults.FieldValueString("Number");
                            oDOpenServiceCall.Title = oResults.FieldValueString("Title");
                            oDOpenServiceCall.Status = oResults.FieldValueString("Status");
                            oDOpenServiceCall.StatusDescription = oResults.FieldValueString("StatusDesc");
                            oDOpenServiceCall.OnHoldDescription = oResults.FieldValueString("OnHoldDesc");
                            oDOpenServiceCall.Type = oResults.FieldValueString("Type");
                            oDOpenServiceCall.StartDate = oResults.FieldValueDateTime("StartDate").ToString("yyyy-MM-dd HH:mm:ss");
                            // As in the summary method, a null ExpirationDate becomes an empty
                            // string.
                            oDOpenServiceCall.ExpirationDate = oResults.FieldValueIsNull("ExpirationDate") ? "" : oResults.FieldValueDateTime("ExpirationDate").ToString("yyyy-MM-dd HH:mm:ss");
                            oDOpenServiceCall.Priority = oResults.FieldValueString("Priority");
                            oDOpenServiceCall.AssignedTo = oResults.FieldValueString("AssignedTo");
                            oDOpenServiceCall.CallerName = oResults.FieldValueString("CallerName");
                            oDOpenCalls.Add(oDOpenServiceCall);
                        }
                        catch (Exception e)
                        {
                            // Stops reading at the first row that throws and keeps the calls
                            // gathered so far.
                            break;
                        }
                        oResults.MoveNext();
                    }
                }

                // Status and list are set outside the execute branch, so a successful call and a
                // call with no result both produce SUCCESS with an empty description.
                oDReturn.OpenServiceCalls = oDOpenCalls;
                oDReturn.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                oDReturn.StatusDescription = string.Empty;
                oReturn.Add(oDReturn);

                DG.DB.Connection.CloseResults(oResults);
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                oDReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                oDReturn.StatusDescription = ex.Message;
                oReturn.Add(oDReturn);
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }
            return oReturn;
        }

        /// <summary>
        /// Returns one customer with its contacts, locations and contracts. DHD_GetCustomerDetail
        /// is expected to return four result sets in that order: customer, contacts, locations,
        /// contracts. Existence is checked through CustomerUtils.CustomerExists before the
        /// procedure runs.
        /// </summary>
        public TALVIVEXGetCustomerDetail TALVIVEXGetCustomerDetail(String pgmid, string userid, string password, string dataBaseInstance, String CustomerNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            string companyId = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            TALVIVEXGetCustomerDetail oReturn = new TALVIVEXGetCustomerDetail();
            talviVexGetCustomerDetail oDReturn = new talviVexGetCustomerDetail();
       
            try
            {
                // Validate the rights
                SolmeNo.AuthInfo authInfo = new SolmeNo.AuthInfo();
                authInfo.User = userid;
                authInfo.CompanyID = companyId;
                authInfo.Password = password;
                authInfo.Version = "8.5.0";
                SolmeNo.DBUtils.ValidateRights(authInfo, "TALVIVEXGetCustomerDetail", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);


                if (string.IsNullOrWhiteSpace(CustomerNumber))
                {
                    oDReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDReturn.StatusDescription = SolmeNo.Resources.ResErrors.CUSTOMER_NUMBER_IS_REQUIRED;
                    oReturn.Add(oDReturn);
                    return oReturn;
                }

                // Unlike the summary methods, existence is checked with a helper rather than an
                // inline COUNT query. A false result ends the call with CUSTOMER_NOT_FOUND.
                if (!SolmeNo.CustomerUtils.CustomerExists(CustomerNumber))
                {
                    oDReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDReturn.StatusDescription = SolmeNo.Resources.ResErrors.CUSTOMER_NOT_FOUND;
                    oReturn.Add(oDReturn);
                    return oReturn;
                }

                Command oCmd = new Command();
                oCmd.SetProcedure("DHD_GetCustomerDetail");
                oCmd.AddString("@CustomerNumber", CustomerNumber);
                Results oResults;
                // The execute return value is ignored here. The null and HasMoreRecords check
                // below decides whether any data came back.
                DG.DB.Connection.ExecuteCommandWithRs(oCmd, out oResults);

                // The three lists are created up front so that each is attached as an empty list
                // when its result set is missing or has no rows.
                TALVIVEXGetCustomerDetailContacts oDOpenContacts = new TALVIVEXGetCustomerDetailContacts();
                TALVIVEXGetCustomerDetailLocations oDLocations = new TALVIVEXGetCustomerDetailLocations();
                TALVIVEXGetCustomerDetailContracts oDContracts = new TALVIVEXGetCustomerDetailContracts();
                
                //populate customer from resultset 1
                if (oResults != null && oResults.HasMoreRecords())
                {
                    oDReturn.CustomerNumber = oResults.FieldValueString("CustomerNumber");
                    oDReturn.CustomerName = oResults.FieldValueString("CustomerName");
                    oDReturn.Address = oResults.NZFieldValueString("Address");
                    oDReturn.City = oResults.NZFieldValueString("City");
                    oDReturn.State = oResults.NZFieldValueString("State");
                    oDReturn.Zip = oResults.NZFieldValueString("Zip");
                    oDReturn.Phone1 = oResults.NZFieldValueString("Phone1");
                    oDReturn.Website = oResults.NZFieldValueString("Website");
                    oDReturn.BillToName = oResults.NZFieldValueString("BillToName");
                    oDReturn.BillToAddress = oResults.NZFieldValueString("BillToAddress");
                    oDReturn.BillToCity = oResults.NZFieldValueString("BillToCity");
                    oDReturn.BillToState = oResults.NZFieldValueString("BillToState");
                    oDReturn.BillToZip = oResults.NZFieldValueString("BillToZip");
                    // The credit limit and balance are read as doubles, while the other customer
                    // and bill-to text fields use the NZ string accessor.
                    oDReturn.BillToCreditLimit = oResults.FieldValueDouble("BillToCreditLimit");
                    oDReturn.BillToCreditBalance = oResults.FieldValueDouble("BillToCreditBalance");
                    oDReturn.BillToCreditStatus = oResults.NZFieldValueString("BillToCreditStatus");
                    oDReturn.BillToTerms = oResults.NZFieldValueString("BillToTerms");
                    oDReturn.BillToChargeMethod = oResults.NZFieldValueString("BillToChargeMethod");
                }
                else
                {
                    // With no customer row the method returns SUCCESS with NO_DATA_RETURNED before
                    // any list is attached, so Contacts, Locations and Contracts stay unset.
                    oDReturn.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                    oDReturn.StatusDescription = SolmeNo.Resources.ResErrors.NO_DATA_RETURNED;
                    oReturn.Add(oDReturn);
                    return oReturn;
                }

                //populate contacts from resultset 2
                if (oResults.HasMoreResults())
                {
                    oResults.NextResults();
                    while (oResults.HasMoreRecords())
                    {
                        talviVexGetCustomerDetailContact oDOpenContact = new talviVexGetCustomerDetailContact();
                        oDOpenContact.ContactName = oResults.NZFieldValueString("ContactName");
                        oDOpenContact.ContactPhone = oResults.NZFieldValueString("ContactPhone");
                        oDOpenContact.ContactEmail = oResults.NZFieldValueString("ContactEmail");
                        oDOpenContact.ContactJobTitle = oResults.NZFieldValueString("ContactJobTitle");
                        oDOpenContacts.Add(oDOpenContact);
                        oResults.MoveNext();
                    }
                }
                oDReturn.Contacts = oDOpenContacts;

                //populate locations from resultset 3
                if (oResults.HasMoreResults())
                {
                    oResults.NextResults();
                    // Each location row carries its own customer number and name, mapped
                    // separately from the parent customer fields set above.
                    while (oResults.HasMoreRecords())
                    {
                        talviVexGetCustomerDetailLocation oDLocation = new talviVexGetCustomerDetailLocation();
                        oDLocation.CustomerNumber = oResults.NZFieldValueString("CustomerNumber");
                        oDLocation.CustomerName = oResults.NZFieldValueString("CustomerName");
                        oDLocation.Address = oResults.NZFieldValueString("Address");
                        oDLocation.City = oResults.NZFieldValueString("City");
                        oDLocation.State = oResults.NZFieldValueString("State");
                        oDLocation.Zip = oResults.NZFieldValueString("Zip");
                        oDLocation.Phone1 = oResults.NZFieldValueString("Phone1");
                        oDLocations.Add(oDLocation);
                        oResults.MoveNext();
                    }
                }
                oDReturn.Locations = oDLocations;

                //populate contracts from resultset 4
                if (oResults.HasMoreResults())
                {
                    oResults.NextResults();
                    while (oResults.HasMoreRecords())
                    {
                        talviVexGetCustomerDetailContract oDContract = new talviVexGetCustomerDetailContract();
                        oDContract.ContractNumber = oResults.NZFieldValueString("ContractNumber");
                        oDContract.ContractCode = oResults.NZFieldValueString("ContractCode");
                        // StartDate is formatted without UTC conversion. A null ExpDate becomes an
                        // empty string, while StartDate is read with no null check.
                        oDContract.StartDate = oResults.FieldValueDateTime("StartDate").ToString("yyyy-MM-dd HH:mm:ss");
                        oDContract.ExpDate = oResults.FieldValueIsNull("ExpDate") ? "" : oResults.FieldValueDateTime("ExpDate").ToString("yyyy-MM-dd HH:mm:ss");
                        oDContract.BillCodeDescription = oResults.NZFieldValueString("BillCodeDesc");
                        oDContract.PONumber = oResults.NZFieldValueString("PONumber");
                        oDContract.ContractStatus = oResults.NZFieldValueString("ContractStatus");
                        // Expired is taken as a boolean straight from the procedure and is not
                        // computed here from ExpDate.
                        oDContract.Expired = oResults.FieldValueBool("Expired");
                        oDContract.ContractCodeDescription = oResults.NZFieldValueString("ContractCodeDesc");
                        oDContracts.Add(oDContract);
                        oResults.MoveNext(); 
                    }
                }
                oDReturn.Contracts = oDContracts;

                // The results are closed before the status is set. If closing throws, the catch
                // reports FAILURE even though every set was read.
                DG.DB.Connection.CloseResults(oResults);
                
                // Status is set to SUCCESS only once all four sets have been processed. An
                // exception during any mapping step goes to the catch instead.
                oDReturn.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                oDReturn.StatusDescription = string.Empty;
                oReturn.Add(oDReturn);
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                oDReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                oDReturn.StatusDescription = ex.Message;
                oReturn.Add(oDReturn);
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }
            return oReturn;
        }

        /// <summary>
        /// Returns the equipment lines of one contract. It requires a non-blank contract number and
        /// checks that the contract exists with a COUNT query on SCContracts, then reads the rows
        /// returned by DHD_GetContractDetails.
        /// </summary>
        public TALVIVEXGetContractDetails TALVIVEXGetContractDetails(String pgmid, string userid, string password, string dataBaseInstance, String ContractNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            string companyId = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            TALVIVEXGetContractDetails oReturn = new TALVIVEXGetContractDetails();
            talviVexGetContractDetails oDReturn = new talviVexGetContractDetails();

            try
            {
                // Validate the rights
                SolmeNo.AuthInfo authInfo = new SolmeNo.AuthInfo();
                authInfo.User = userid;
                authInfo.CompanyID = companyId;
                authInfo.Password = password;
                authInfo.Version = "8.5.0";
                SolmeNo.DBUtils.ValidateRights(authInfo, "TALVIVEXGetContractDetails", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                if (String.IsNullOrWhiteSpace(ContractNumber))
                {
                    oDReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDReturn.StatusDescription = SolmeNo.Resources.ResErrors.CONTRACT_NUMBER_IS_REQUIRED;
                    oReturn.Add(oDReturn);
                    return oReturn;
                }

                SQLString oSQL = new SQLString(@"SELECT COUNT(*) FROM SCContracts WHERE ContractNumber=[@ContractNumber]");
                oSQL.addString("@ContractNumber", ContractNumber);

                Results oResults;
                DG.DB.Connection.ExecuteSQLStringWithRs(oSQL, out oResults);

                // A count below 1 means the contract number does not match any contract, and the
                // call returns CONTRACT_NOT_FOUND before the procedure runs.
                if (oResults.FieldValueInt(0) < 1) {
                    oDReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDReturn.StatusDescription = SolmeNo.Resources.ResErrors.CONTRACT_NOT_FOUND;
                    oReturn.Add(oDReturn);
                    return oReturn;
                 }
                // The count result is closed before oResults is reused for the procedure call.
                DG.DB.Connection.CloseResults(oResults);


                Command oCmd = new Command();
                oCmd.SetProcedure("DHD_GetContractDetails");
                oCmd.AddString("@ContractNumber", ContractNumber);

                if (DG.DB.Connection.ExecuteCommandWithRs(oCmd, out oResults))
                {
                    TALVIVEXGetContractDetailsArray oDContractLines = new TALVIVEXGetContractDetailsArray();
                    while (oResults.HasMoreRecords())
                    {
                        try
                        {
                            talviVexGetContractDetailsArray oDContractDetail = new talviVexGetContractDetailsArray();
                            // EquipmentNumber comes from the procedure's Number column, and the
                            // numeric fields are read as integers.
                            oDContractDetail.EquipmentNumber = oResults.FieldValueString("Number");
                            oDContractDetail.Description = oResults.FieldValueString("Description");
                            oDContractDetail.ContractDetailID = oResults.FieldValueInt("ContractDetailID");
                            oDContractDetail.Quantity = oResults.FieldValueInt("Quantity");
                            oDContractDetail.Category = oResults.FieldValueString("Category");
                            // ConfigurationDetailCount is passed through as returned by the
                            // procedure, with no counting done here.
                            oDContractDetail.ConfigurationDetailCount = oResults.FieldValueInt("ConfigurationDetailCount");
                            oDContractLines.Add(oDContractDetail);
                        }
                        catch (Exception e)
                        {
                            // The first row that fails to read ends the loop. Lines read so far
                            // are returned with SUCCESS and an empty description.
                            break;
                        }
                        oResults.MoveNext();
                    }

                    oDReturn.ContractDetails = oDContractLines;
                    oDReturn.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                    oDReturn.StatusDescription = string.Empty;
                    oReturn.Add(oDReturn);
                }
                else
                {
                    // A false execute result gives SUCCESS with NO_DATA_RETURNED and leaves
                    // ContractDetails unset.
                    oDReturn.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                    oDReturn.StatusDescription = SolmeNo.Resources.ResErrors.NO_DATA_RETURNED;
                    oReturn.Add(oDReturn);
                }
                DG.DB.Connection.CloseResults(oResults);
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                oDReturn.Status = SolmeNo.Resources.ResStrings.FAILURE;
                oDReturn.StatusDescription = ex.Message;
                oReturn.Add(oDReturn);
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }
            return oReturn;
        }
    }
}
