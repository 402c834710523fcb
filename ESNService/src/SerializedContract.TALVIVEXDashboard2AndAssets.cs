/*
 * Serves five read-only service operations: a customer dashboard, a technician's ticket queue, one
 * asset's detail, a filtered asset search, and a list of customers with meters due. Each operation
 * uses the supplied database instance or, if it is blank, the DefaultDataBaseInstance app setting,
 * and builds an AuthInfo from it. It then calls DBUtils.ValidateRights for its own operation name
 * before checking input. Data comes either from stored procedures run through Command and
 * Connection or from the EquipmentUtils, CustomerUtils and ESN_Customer helpers, and is copied
 * field by field into a collection holding a response record with Status and StatusDescription.
 * GetAssetDetail logs and rethrows exceptions; the other four log them and turn them into a
 * FAILURE record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using log4net;
using SolmeNo;
using SolmeNo.Resources;
using DG.DB;
using System.ServiceModel;
using System.Data;
using System.Configuration;

namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {

        /// <summary>
        /// Runs DHD_GetCustomerDashboard and reads its three result sets in a fixed order: customer
        /// info, then charge accounts, then authorized charges. All three go into one response
        /// record. A blank customer number, or any exception, yields a single FAILURE record. If
        /// ExecuteCommandWithRs returns false, no record is added and the caller gets an empty
        /// collection with no status at all.
        /// </summary>
        public TALVIVEXGetCustomerDashboard2 TALVIVEXGetCustomerDashboard2(string pgmid, string userid, string password, string dataBaseInstance, string customerNumber, string callNumber, DateTime today, List<KeyValuePair<string, string>> additionalParameters)
        {
            // Whitespace counts as blank here, so "  " also falls back to the configured default
            // instance.
            string dbInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            // This collection is the return value; the branches below add to it, and no record is
            // created before they run.
            TALVIVEXGetCustomerDashboard2 TALVIVEXGetCustomerDashboard2 = new TALVIVEXGetCustomerDashboard2();

            try
            {
                // The Version string is fixed for every operation in this file; only the user,
                // password and resolved instance vary per call.
                AuthInfo oAuthInfo = new AuthInfo { User = userid, CompanyID = dbInstance, Password = password, Version = "8.5.0" };
                // Rights are checked against the operation name before any input validation. An
                // exception thrown here lands in the outer catch and becomes a FAILURE record.
                DBUtils.ValidateRights(oAuthInfo, "TALVIVEXGetCustomerDashboard2", (int)DBUtils.RightsCode.ViewRights, true);

                // The early return still runs the finally block, so the connection is closed even
                // though no query was made.
                if (string.IsNullOrWhiteSpace(customerNumber))
                {
                    talviVexGetCustomerDashboard2 talviVexGetCustomerDashboard2resp = new talviVexGetCustomerDashboard2();
                    talviVexGetCustomerDashboard2resp.Status = ResStrings.FAILURE;
                    talviVexGetCustomerDashboard2resp.StatusDescription = ResErrors.CUSTOMER_NUMBER_IS_REQUIRED;
                    TALVIVEXGetCustomerDashboard2.Add(talviVexGetCustomerDashboard2resp);
                    return TALVIVEXGetCustomerDashboard2;
                }

                // The procedure name is bracketed; the parameters below are added by name, so
                // their order does not matter to the call.
                Command sqlCommand = new Command();
                Results resultsQuery;
                sqlCommand.SetProcedure("[DHD_GetCustomerDashboard]");
                sqlCommand.AddString("@CustomerNumber", customerNumber);

                // @CallNumber is added only when it is non-blank; otherwise the procedure gets no
                // value for it.
                if (!string.IsNullOrWhiteSpace(callNumber)) sqlCommand.AddString("@CallNumber", callNumber);

                // today is passed through unchecked, so a default DateTime reaches the procedure
                // as is.
                sqlCommand.AddDateTime("@Today", today);

                // A true result means a result set is open in resultsQuery. Everything up to
                // CloseResults reads that one reader.
                if (Connection.ExecuteCommandWithRs(sqlCommand, out resultsQuery))
                {
                    bool hasTerritoryIdField = false;
                    bool hasTechnicianField = false;
                    // evaluate the returned fields to see if we need to return territory and/or technician data
                    int fieldCount = resultsQuery.ColumnCount();
                    // The loop stops as soon as both columns have been seen. Example: with columns
                    // CreditLimit, Technician, Territory, Terms it ends after index 2 and never
                    // looks at Terms. The name match is exact and case-sensitive.
                    for (int c = 0; (!hasTerritoryIdField || !hasTechnicianField) && c < fieldCount; c++)
                    {
                        if (resultsQuery.FieldName(c) == "Territory") hasTerritoryIdField = true;
                        if (resultsQuery.FieldName(c) == "Technician") hasTechnicianField = true;
                    }

                    /* Dashboard Cust Info */
                    talviVexGetCustomerDashboard2 talviVexGetCustomerDashboard2resp = new talviVexGetCustomerDashboard2();
                    // The three lists are created before any row is read, so each property is set
                    // to a list even when its result set has no rows.
                    TALVIVEXDashboardCustomerInfoArray2 TALVIVEXDashboardCustomerInfoArray2 = new TALVIVEXDashboardCustomerInfoArray2();
                    TALVIVEXDashboardChargeAccountArray2 TALVIVEXDashboardChargeAccountArray2 = new TALVIVEXDashboardChargeAccountArray2();
                    TALVIVEXDashboardAuthorizedChargeArray2 TALVIVEXDashboardAuthorizedChargeArray2 = new TALVIVEXDashboardAuthorizedChargeArray2();

                    while (resultsQuery.HasMoreRecords())
                    {
                        try
                        {
                            // CreditLimit and CreditBalance are read without a null check, unlike
                            // CreditStatus, CallStatus and OnHoldCode below.
                            talviVexDashboardCustomerInfoArray2 custinfo = new talviVexDashboardCustomerInfoArray2
                               {
                                   CreditLimit = resultsQuery.FieldValueDouble("CreditLimit"),
                                   CreditBalance = resultsQuery.FieldValueDouble("CreditBalance")
                               };

                            // Nullable text columns are assigned only when present, so a NULL
                            // leaves the property at its default instead of going through
                            // FieldValueString.
                            if (!resultsQuery.FieldValueIsNull("CreditStatus")) custinfo.CreditStatus = resultsQuery.FieldValueString("CreditStatus");

                            custinfo.Terms = resultsQuery.FieldValueString("Terms");

                            if (!resultsQuery.FieldValueIsNull("CallStatus")) custinfo.CallStatus = resultsQuery.FieldValueString("CallStatus");
                            if (!resultsQuery.FieldValueIsNull("OnHoldCode")) custinfo.OnHoldCode = resultsQuery.FieldValueString("OnHoldCode");

                            // The open-call counters are read unconditionally, so the result set
                            // must supply all ten columns or the row fails and the loop stops.
                            custinfo.TotalOpenCalls = resultsQuery.FieldValueInt("TotalOpenCalls");
                            custinfo.OpenCallsUnder31 = resultsQuery.FieldValueInt("OpenCallsUnder31");
                            custinfo.OpenCallsOver30 = resultsQuery.FieldValueInt("OpenCallsOver30");
                            custinfo.OpenCallsOver60 = resultsQuery.FieldValueInt("OpenCallsOver60");
                            custinfo.OpenCallsOver90 = resultsQuery.FieldValueInt("OpenCallsOver90");
                            custinfo.OpenCallsOver120 = resultsQuery.FieldValueInt("OpenCallsOver120");
                            custinfo.OpenCallsUnder1Hour = resultsQuery.FieldValueInt("OpenCallsUnder1Hour");
                            custinfo.OpenCallsUnder2Hours = resultsQuery.FieldValueInt("OpenCallsUnder2Hours");
                            custinfo.OpenCallsUnder3Hours = resultsQuery.FieldValueInt("OpenCallsUnder3Hours");
                            custinfo.OpenCallsUnder4Hours = resultsQuery.FieldValueInt("OpenCallsUnder4Hours");
                            custinfo.OpenCallsOver4Hours = resultsQuery.FieldValueInt("OpenCallsOver4Hours");
                            // The list is always created, so clients get an empty
                            // AdditionalParameters rather than null when the result set has
                            // neither optional column.
                            custinfo.AdditionalParameters = new List<KeyValuePair<string, string>>();

                            // The column flags come from the scan above, so a key is added only
                            // when the procedure actually returned that column.
                            if (hasTerritoryIdField) custinfo.AdditionalParameters.Add(new KeyValuePair<string, string> { Key = "Territory", Value = resultsQuery.FieldValueString("Territory") });
                            if (hasTechnicianField) custinfo.AdditionalParameters.Add(new KeyValuePair<string, string> { Key = "Technician", Value = resultsQuery.FieldValueString("Technician") });

                            TALVIVEXDashboardCustomerInfoArray2.Add(custinfo);
                        }
                        catch
                        {
                            // A row that fails to read ends this result set: rows already added
                            // stay, and the remaining rows are not read. MoveNext is skipped, and
                            // processing moves on to the next set.
                            break;
                        }
                        // Advancing only after a successful row keeps the break above from
                        // stepping past the failing record.
                        resultsQuery.MoveNext();
                    }
                    talviVexGetCustomerDashboard2resp.CustomerInfoArray = TALVIVEXDashboardCustomerInfoArray2;
                    // This moves to the charge-account set. It is called even after a break, so
                    // the order of the three sets holds either way.
                    resultsQuery.NextResults();

                    /*Dashboard ChargeAccount Info */
                    while (resultsQuery.HasMoreRecords())
                    {
                        try
                        {
                            // A new object per row keeps the list entries independent of one
                            // another.
                            talviVexDashboardChargeAccountArray2 chargeaccountinfo = new talviVexDashboardChargeAccountArray2();
                            chargeaccountinfo.ChargeAccountID = resultsQuery.FieldValueInt("ChargeAccountID");
                            chargeaccountinfo.ChargeAccountType = resultsQuery.FieldValueString("ChargeAccountType");
                            chargeaccountinfo.ChargeAccountTypeID = resultsQuery.FieldValueInt("ChargeAccountTypeID");
                            chargeaccountinfo.AccountNumber = resultsQuery.FieldValueString("AccountNumber");
                            chargeaccountinfo.NameOnAccount = resultsQuery.FieldValueString("NameOnAccount");
                            chargeaccountinfo.Address = resultsQuery.FieldValueString("Address");
                            chargeaccountinfo.City = resultsQuery.FieldValueString("City");
                            chargeaccountinfo.State = resultsQuery.FieldValueString("State");
                            chargeaccountinfo.Zip = resultsQuery.FieldValueString("Zip");
                            chargeaccountinfo.Phone = resultsQuery.FieldValueString("Phone");
                            // The NZ-prefixed reader is used for this binary column rather than
                            // the plain FieldValue readers used for the other columns.
                            chargeaccountinfo.BnPaymentAccountID = resultsQuery.NZFieldValueBinaryToHexString("BnPaymentAccountID"); //Converted to hex string

                            TALVIVEXDashboardChargeAccountArray2.Add(chargeaccountinfo);
                        }
                        catch
                        {
                            // As with customer info, one unreadable charge-account row ends this
                            // set and keeps the rows read before it.
                            break;
                        }
                        resultsQuery.MoveNext();
                    }
                    talviVexGetCustomerDashboard2resp.ChargeAccountArray = TALVIVEXDashboardChargeAccountArray2;
                    // This moves to the authorized-charge set, the last one this method reads.
                    resultsQuery.NextResults();

                    /*Dashboard Authorized Charge Info */
                    while (resultsQuery.HasMoreRecords())
                    {
                        try
                        {
                            talviVexDashboardAuthorizedChargeArray2 authorizedChargeRec = new talviVexDashboardAuthorizedChargeArray2();

                            // AuthorizedPaymentID is set only when it is non-NULL;
                            // AuthorizedAmount and the text columns are read without that check.
                            if (!resultsQuery.FieldValueIsNull("AuthorizedPaymentID")) authorizedChargeRec.AuthorizedPaymentID = resultsQuery.FieldValueInt("AuthorizedPaymentID");

                            authorizedChargeRec.AuthorizedAmount = resultsQuery.FieldValueDouble("AuthorizedAmount");
                            authorizedChargeRec.CardType = resultsQuery.FieldValueString("CardType");
                            authorizedChargeRec.CardNumber = resultsQuery.FieldValueString("CardNumber");
                            authorizedChargeRec.NameOnAccount = resultsQuery.FieldValueString("NameOnAccount");

                            TALVIVEXDashboardAuthorizedChargeArray2.Add(authorizedChargeRec);
                        }
                        catch
                        {
                            // A failing authorized-charge row stops this set too. Status is still
                            // set to SUCCESS afterward, so partial lists are reported as success.
                            break;
                        }
                        resultsQuery.MoveNext();
                    }
                    talviVexGetCustomerDashboard2resp.AuthorizedChargeArray = TALVIVEXDashboardAuthorizedChargeArray2;
                    // SUCCESS is set only after all three sets have been walked; StatusDescription
                    // stays unset on this path.
                    talviVexGetCustomerDashboard2resp.Status = ResStrings.SUCCESS;
                    TALVIVEXGetCustomerDashboard2.Add(talviVexGetCustomerDashboard2resp);
                }
                // This runs whether or not ExecuteCommandWithRs succeeded. An exception earlier in
                // the try skips it, leaving only the finally to close the connection.
                Connection.CloseResults(resultsQuery);
            }
            catch (Exception objEx)
            {
                // Only the message is logged, at Debug level, and the same text is sent back to
                // the client as StatusDescription.
                _oLog.Debug(objEx.Message);
                talviVexGetCustomerDashboard2 resp = new talviVexGetCustomerDashboard2();
                resp.Status = ResStrings.FAILURE;
                resp.StatusDescription = objEx.Message;
                TALVIVEXGetCustomerDashboard2.Add(resp);
            }
            finally
            {
                // This runs on every exit from the try, including the early return for a missing
                // customer number.
                DBUtils.CloseConnection();
            }

            return TALVIVEXGetCustomerDashboard2;
        }

        /// <summary>
        /// Reads a technician's ticket queue through DHD_GetTicketQueue. The response record is
        /// created and added first, so every path returns exactly one record; later steps only
        /// change its fields.
        /// </summary>
        public TALVIVEXTicketList2 TALVIVEXTicketList2(string pgmid, string userid, string password, string dataBaseInstance, string technicianNumber, string queueNames, DateTime updatesSince, List<KeyValuePair<string, string>> additionalParameters)
        {
            string dbInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            TALVIVEXTicketList2 res = new TALVIVEXTicketList2();
            talviVexTicketList2 ticketListResponse = new talviVexTicketList2();
            // This holds DateTime.MinValue so that an unset updatesSince can be detected below.
            DateTime noMinTime = DateTime.MinValue;

            // The record starts as SUCCESS and is switched to FAILURE only by a validation failure
            // or the outer catch.
            ticketListResponse.Status = ResStrings.SUCCESS;
            ticketListResponse.StatusDescription = string.Empty;
            res.Add(ticketListResponse);

            try
            {
                AuthInfo oAuthInfo = new AuthInfo { User = userid, CompanyID = dbInstance, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(oAuthInfo, "TALVIVEXTicketList2", (int)DBUtils.RightsCode.ViewRights, true);

                if (string.IsNullOrWhiteSpace(technicianNumber))
                {
                    ticketListResponse.Status = ResStrings.FAILURE;
                    ticketListResponse.StatusDescription = ResErrors.TECHNICIAN_NUMBER_IS_REQUIRED;
                    // The record was added to res before the try, so this return delivers the
                    // FAILURE status without building a new object.
                    return res;
                }

                // The procedure names the parameter @AgentNumber, and the technician number goes
                // into it.
                Command sqlCommand = new Command();
                Results rs;
                sqlCommand.SetProcedure("[DHD_GetTicketQueue]");
                sqlCommand.AddString("@AgentNumber", technicianNumber);

                // @QueueNames is passed through as one string when given; how it is split up is
                // left to the procedure.
                if (!string.IsNullOrWhiteSpace(queueNames)) sqlCommand.AddString("@QueueNames", queueNames);
                // Only the date parts are compared, so any updatesSince on the minimum date, at
                // any time of day, counts as not given. Example: default(DateTime) sends no
                // @UpdatesSince.
                if (updatesSince.Date != noMinTime.Date) sqlCommand.AddDateTime("@UpdatesSince", updatesSince);

                // When this returns false, the else branch records NO_DATA_RETURNED and both
                // ticket lists stay unassigned.
                if (Connection.ExecuteCommandWithRs(sqlCommand, out rs))
                {
                    TALVIVEXTicketList2Array TALVIVEXTicketList2Array = new TALVIVEXTicketList2Array();
                    TALVIVEXTicketList2NumberArray TALVIVEXTicketList2NumberArray = new TALVIVEXTicketList2NumberArray();

                    // Each row gets its own try. One bad row is logged and skipped instead of
                    // ending the whole queue, unlike the dashboard loops, which break.
                    while (rs.HasMoreRecords())
                    {
                        talviVexTicketList2Array ticketListArray = new talviVexTicketList2Array();
                        talviVexTicketList2NumberInfo ticketNumberInfo = new talviVexTicketList2NumberInfo();
                        try
                        {
                            // PriorityRank is read as a raw object and converted, so any numeric
                            // column type works; a DBNull makes Convert.ToInt32 throw, and the
                            // catch below then skips that row.
                            object oPriorityRank = rs.FieldValue("PriorityRank");
                            // Unlike BillCode and HCDescription, these columns use the plain
                            // readers, so a NULL in one of them can make the row fail and be
                            // skipped.
                            ticketListArray.Priority = rs.FieldValueString("Priority");
                            ticketListArray.PriorityRank = Convert.ToInt32(oPriorityRank);
                            ticketListArray.DateEntered = rs.FieldValueDateTime("DateEntered");
                            ticketListArray.TicketDescription = rs.FieldValueString("TicketDescription");
                            ticketListArray.CustomerName = rs.FieldValueString("CustomerName");
                            ticketListArray.CustomerNumber = rs.FieldValueString("CustomerNumber");
                            ticketListArray.CallerName = rs.FieldValueString("CallerName");
                            ticketListArray.Location = rs.FieldValueString("Location");
                            ticketListArray.TicketNumber = rs.FieldValueString("TicketNumber");
                            ticketListArray.TicketStatus = rs.FieldValueString("TicketStatus");
                            ticketListArray.StatusType = rs.FieldValueString("StatusType");
                            ticketListArray.CallType = rs.FieldValueString("CallType");
                            ticketListArray.BillCode = rs.NZFieldValueString("BillCode");
                            ticketListArray.AssignedTo = rs.FieldValueString("AssignedTo");
                            ticketListArray.RequiredDate = rs.FieldValueDateTime("RequiredDate");
                            ticketListArray.WorkOrderNumber = rs.FieldValueString("WorkOrderNumber");
                            ticketListArray.HCDescription = rs.NZFieldValueString("HCDescription");
                            ticketListArray.QueueName = rs.FieldValueString("QueueName");
                            ticketListArray.CallerPhone = rs.FieldValueString("CallerPhone");
                            ticketListArray.HasUnreadMessages = rs.FieldValueBool("HasUnreadMessages");
                            ticketListArray.DateTime = rs.FieldValueDateTime("Datetime");

                            TALVIVEXTicketList2Array.Add(ticketListArray);
                            // MoveNext sits inside the try; a failing row is logged and skipped by
                            // the catch, which moves on to the next row.
                            rs.MoveNext();
                        }
                        catch (Exception rowEx)
                        {
                            _oLog.Debug(rowEx.Message);
                            // This advance is what stops a failing row from being retried forever.
                            // If MoveNext itself throws here, the exception reaches the outer
                            // catch and the whole call becomes FAILURE.
                            rs.MoveNext();
                        }
                    }

                    // The second result set is optional and is read only when the reader reports
                    // it. It supplies nothing but TicketNumber values.
                    if (rs.HasMoreResults())
                    {
                        rs.NextResults();

                        while (rs.HasMoreRecords())
                        {
                            // These rows have no per-row try, so a failure here fails the whole
                            // call through the outer catch.
                            talviVexTicketList2NumberInfo numberArray = new talviVexTicketList2NumberInfo();
                            numberArray.TicketNumber = rs.FieldValueString("TicketNumber");
                            TALVIVEXTicketList2NumberArray.Add(numberArray);
                            rs.MoveNext();
                        }
                    }

                    // Both lists are assigned even when empty, so a successful call never leaves
                    // TicketList or TicketNumberList null.
                    ticketListResponse.TicketList = TALVIVEXTicketList2Array;
                    ticketListResponse.TicketNumberList = TALVIVEXTicketList2NumberArray;
                }
                else
                {
                    // A false return from ExecuteCommandWithRs is not treated as an error: Status
                    // stays SUCCESS and only the description changes.
                    ticketListResponse.StatusDescription = ResErrors.NO_DATA_RETURNED;
                }

                // Status is forced to SUCCESS after either branch, overriding nothing but keeping
                // the non-exception outcome uniform.
                ticketListResponse.Status = ResStrings.SUCCESS;
            }
            catch (Exception objEx)
            {
                // An exception anywhere in the try, including from ValidateRights, turns the
                // record into FAILURE and carries the exception message.
                ticketListResponse.Status = ResStrings.FAILURE;
                ticketListResponse.StatusDescription = objEx.Message;
                _oLog.Debug(objEx.Message);
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            return res;
        }

        /// <summary>
        /// Finds one piece of equipment and fills an asset record from it, then adds contracts if
        /// requested and meter readings if the equipment is active and metered. Identifiers are
        /// tried in a fixed priority order, and a failed lookup at one level returns FAILURE
        /// without trying the next. Exceptions are logged and rethrown rather than turned into a
        /// FAILURE record.
        /// </summary>
        public GetAssetDetail GetAssetDetail(string pgmid, string userid, string password, string dataBaseInstance, string AuxiliaryID, string AssetID, string Make, string Model, string SerialNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            string dbInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            // The response record is added before validation, so every early return hands back
            // this same record with its status changed.
            GetAssetDetail res = new GetAssetDetail();
            getAssetDetail assetResponse = new getAssetDetail();
            bool includeContractList = false;

            assetResponse.Status = ResStrings.SUCCESS;
            assetResponse.StatusDescription = string.Empty;

            res.Add(assetResponse);

            try
            {
                AuthInfo oAuthInfo = new AuthInfo { User = userid, CompanyID = dbInstance, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(oAuthInfo, "GetAssetDetail", (int)DBUtils.RightsCode.ViewRights, true);

                // All five identifiers must be checked blank before failing. Any single non-blank
                // one, even Make alone, lets the lookup continue.
                if (string.IsNullOrWhiteSpace(AuxiliaryID) && string.IsNullOrWhiteSpace(AssetID) && string.IsNullOrWhiteSpace(Make) && string.IsNullOrWhiteSpace(Model) && string.IsNullOrWhiteSpace(SerialNumber))
                {
                    assetResponse.Status = ResStrings.FAILURE;
                    assetResponse.StatusDescription = ResErrors.AT_LEAST_ONE_ASSET_FIELD_REQUIRED;
                    return res;
                }

                // equip stays null until one of the lookup stages below finds a record. Each later
                // stage runs only while it is still null.
                ESN_Equipment equip = null;
                ESN_Equipment equipAdditional = null;

                if (!string.IsNullOrWhiteSpace(AuxiliaryID))
                {
                    // AuxiliaryID goes to the same GetEquipment lookup as AssetID. If it is given
                    // but not found, the call fails here without trying AssetID; an unknown
                    // AuxiliaryID with a valid AssetID still returns
                    // ASSET_NOT_FOUND_BY_AUXILIARY_ID.
                    equip = EquipmentUtils.GetEquipment(AuxiliaryID);

                    if (equip == null)
                    {
                        assetResponse.Status = ResStrings.FAILURE;
                        assetResponse.StatusDescription = ResErrors.ASSET_NOT_FOUND_BY_AUXILIARY_ID;
                        return res;
                    }
                }

                // This branch is reached only when AuxiliaryID was blank, because a found equip
                // skips it and a missing one has already returned.
                if (equip == null && !string.IsNullOrWhiteSpace(AssetID))
                {
                    equip = EquipmentUtils.GetEquipment(AssetID);

                    if (equip == null)
                    {
                        assetResponse.Status = ResStrings.FAILURE;
                        assetResponse.StatusDescription = ResErrors.ASSET_NOT_FOUND_BY_ASSET_ID;
                        return res;
                    }
                }

                if (equip == null && (!string.IsNullOrWhiteSpace(Make) || !string.IsNullOrWhiteSpace(Model) || !string.IsNullOrWhiteSpace(SerialNumber)))
                {
                    // Blank qualifiers are passed as they are, so the distinct search gets
                    // whatever mix of Make, Model and SerialNumber the caller supplied.
                    equip = EquipmentUtils.FindDistinctEquipment(Make, Model, SerialNumber);

                    if (equip == null)
                    {
                        // The serial-number fallback is tried only when SerialNumber was given; a
                        // miss on Make or Model alone ends in ASSET_NOT_FOUND_BY_QUALIFIERS.
                        if (!string.IsNullOrWhiteSpace(SerialNumber))
                        {
                            // perform a 'fuzzy' search on SerialNumber
                            ESN_EquipmentBySerial fuzzyEquip = new ESN_EquipmentBySerial();

                            // The result has three outcomes: null means no match, a non-empty
                            // Error is returned to the client as is, and otherwise EquipmentNumber
                            // is used for a second lookup.
                            fuzzyEquip = EquipmentUtils.FindEquipmentBySerial(SerialNumber);

                            if (fuzzyEquip == null)
                            {
                                assetResponse.StatusDescription = ResErrors.EQUIPMENT_RECORD_DOES_NOT_EXIST;
                                assetResponse.Status = ResStrings.FAILURE;
                                return res;
                            }
                            else if (!string.IsNullOrEmpty(fuzzyEquip.Error))
                            {
                                assetResponse.StatusDescription = fuzzyEquip.Error;
                                assetResponse.Status = ResStrings.FAILURE;
                                return res;
                            }

                            // The full equipment record is loaded again by the number the serial
                            // search returned, so the fields below come from the same source as
                            // the direct lookups.
                            equip = EquipmentUtils.GetEquipment(fuzzyEquip.EquipmentNumber);
                        }
                        else
                        {
                            assetResponse.Status = ResStrings.FAILURE;
                            assetResponse.StatusDescription = ResErrors.ASSET_NOT_FOUND_BY_QUALIFIERS;
                            return res;
                        }
                    }
                }

                // *** optional parameters ***
                if (additionalParameters != null && additionalParameters.Count > 0)
                {
                    for (int c = 0; c < additionalParameters.Count; c++)
                    {
                        // Keys are matched case-insensitively through ToUpper. Every matching
                        // entry is applied, so the last one wins. Example:
                        // ("IncludeContractList","TRUE") then ("includecontractlist","0") leaves
                        // includeContractList false.
                        if (additionalParameters[c].Key.ToUpper() == "INCLUDECONTRACTLIST")
                        {
                            // Only "1" or "true" in any case enable the list. A null Value throws
                            // from ToLower, and the outer catch logs and rethrows it.
                            includeContractList = additionalParameters[c].Value == "1" || additionalParameters[c].Value.ToLower() == "true";
                        }
                    }
                }

                // *** assign values to response ***
                assetResponse.AuxiliaryID = equip.EquipmentNumber;
                assetResponse.AssetID = equip.EquipmentNumber; // not sure how to distinquish between AuxiliaryID and AssetID here, so just making them the same
                assetResponse.Make = equip.Make;
                assetResponse.Model = equip.Model;
                assetResponse.SerialNumber = equip.SerialNumber;
                assetResponse.MACAddress = equip.MacAddress;
                assetResponse.CustomerNumber = equip.CustomerNumber;
                assetResponse.TechnicianNumber = equip.TechnicianNumber;

                // The additional record is fetched by the internal EquipmentID, not by the
                // EquipmentNumber returned to the client.
                equipAdditional = EquipmentUtils.GetEquipmentAdditionalRecord(equip.EquipmentID);

                // Every value is flattened to a string under a fixed key, so these five entries
                // are always present, possibly with empty or null values.
                assetResponse.AdditionalParameters = new List<KeyValuePair<string, string>>();

                assetResponse.AdditionalParameters.Add(new KeyValuePair<string, string>() { Key = "IPAddress", Value = equip.IPAddress });
                // A minimum install date becomes an empty string; any other date is written in the
                // fixed yyyy-MM-dd format.
                assetResponse.AdditionalParameters.Add(new KeyValuePair<string, string>() { Key = "InstallDate", Value = equipAdditional.Installdate != DateTime.MinValue ? equipAdditional.Installdate.ToString("yyyy-MM-dd") : string.Empty });
                assetResponse.AdditionalParameters.Add(new KeyValuePair<string, string>() { Key = "ItemNumber", Value = equipAdditional.Item });
                assetResponse.AdditionalParameters.Add(new KeyValuePair<string, string>() { Key = "ItemDescription", Value = equipAdditional.ItemDescription });
                assetResponse.AdditionalParameters.Add(new KeyValuePair<string, string>() { Key = "EquipmentCondition", Value = equipAdditional.EquipmentCondition });

                // contract list
                if (includeContractList)
                {
                    // Contracts are loaded only on request. A null result leaves ContractList
                    // unset, while an empty list produces an empty ContractList.
                    List<ESN_EquipmentContract> equipmentContractList = EquipmentUtils.GetContracts(equip.EquipmentID);

                    if (equipmentContractList != null)
                    {
                        GAD_ContractList ContractList = new GAD_ContractList();

                        foreach (ESN_EquipmentContract dbContractListItem in equipmentContractList)
                        {
                            GAD_ContractInfo contInfo = new GAD_ContractInfo();
                            contInfo.ContractNumber = dbContractListItem.ContractNumber;
                            contInfo.ContractType = dbContractListItem.ContractType;
                            ContractList.Add(contInfo);
                        }

                        assetResponse.ContractList = ContractList;
                    }
                }

                // Meter readings are only looked up for active, metered equipment. Otherwise
                // StatusDescription explains why, but Status stays SUCCESS and the asset fields
                // already filled are still returned.
                if (equip.IsActive)
                {
                    if (equip.IsMetered)
                    {
                        Command sqlCommand = new Command();

                        // ESN_GetAssetMeters is keyed by the internal EquipmentID, like the
                        // additional-record and contract lookups above.
                        sqlCommand.SetProcedure("ESN_GetAssetMeters");
                        sqlCommand.AddInt("@EquipmentID", equip.EquipmentID);

                        Results resultsQuery;

                        if (Connection.ExecuteCommandWithRs(sqlCommand, out resultsQuery))
                        {
                            //Meter Reading Information
                            GAD_MeterList ECIGADMeterList = new GAD_MeterList();

                            while (resultsQuery.HasMoreRecords())
                            {
                                GAD_MeterInfo ECIGADMeterArray = new GAD_MeterInfo();
                                // MeterCode comes from the MeterType column and MeterRead from
                                // CurrentMeterReadingDisplay, so the client sees the display value
                                // rather than a raw reading.
                                ECIGADMeterArray.MeterCode = resultsQuery.NZFieldValueString("MeterType");
                                ECIGADMeterArray.MeterDescription = resultsQuery.NZFieldValueString("MeterDescription");
                                ECIGADMeterArray.MeterRead = resultsQuery.NZFieldValueDouble("CurrentMeterReadingDisplay");
                                ECIGADMeterArray.MeterDate = resultsQuery.NZFieldValueDateTime("CurrentMeterReadingDate");

                                ECIGADMeterList.Add(ECIGADMeterArray);
                                resultsQuery.MoveNext();
                            }

                            // MeterList is set only when the procedure call succeeds; a false
                            // return leaves it unset and adds no message.
                            assetResponse.MeterList = ECIGADMeterList;
                        }
                    }
                    else
                    {
                        assetResponse.StatusDescription = ResErrors.EQUIPMENT_IS_NOT_METERED;
                    }
                }
                else
                {
                    assetResponse.StatusDescription = ResErrors.EQUIPMENT_IS_NOT_ACTIVE;
                };

                // The finally block below calls CloseConnection again, so on this path and in the
                // catch the connection is closed twice.
                DBUtils.CloseConnection();
            }
            catch (Exception objEx)
            {
                _oLog.Debug(objEx.Message);
                DBUtils.CloseConnection();
                // A bare throw keeps the original stack trace. Callers of this operation get a
                // service fault instead of a FAILURE record, unlike the other operations here.
                throw;
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            return res;
        }

        /// <summary>
        /// Searches equipment by any mix of filters. BeginDate and EndDate are accepted but never
        /// passed to BuildAssetList. The connection is closed in a finally on every path.
        /// </summary>
        public GetAssetList GetAssetList(string pgmid, string userid, string password, string dataBaseInstance, string AuxiliaryID, string Make, string Model, string SerialNumber, string MACAddress, string CustomerNumber, DateTime BeginDate, DateTime EndDate, List<KeyValuePair<string, string>> additionalParameters)
        {
            string dbInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            // The response record is added up front, so validation failures, exceptions and
            // successful searches all return this one record.
            GetAssetList res = new GetAssetList();
            getAssetList getAssetListResponse = new getAssetList();

            getAssetListResponse.Status = ResStrings.SUCCESS;
            getAssetListResponse.StatusDescription = string.Empty;
            res.Add(getAssetListResponse);

            try
            {
                // Errors are collected rather than returned at once, so a missing filter and an
                // unknown customer can both be reported in one description, each starting on a new
                // line.
                StringBuilder errorStringBuilder = new StringBuilder();
                AuthInfo oAuthInfo = new AuthInfo { User = userid, CompanyID = dbInstance, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(oAuthInfo, "GetAssetList", (int)DBUtils.RightsCode.ViewRights, true);

                if (string.IsNullOrWhiteSpace(AuxiliaryID) && string.IsNullOrWhiteSpace(Make) && string.IsNullOrWhiteSpace(Model) && string.IsNullOrWhiteSpace(SerialNumber) && string.IsNullOrWhiteSpace(MACAddress) && string.IsNullOrWhiteSpace(CustomerNumber))
                {
                    // This check fails only when all six filters are blank; BeginDate and EndDate
                    // do not count toward it.
                    errorStringBuilder.Append(Environment.NewLine + ResErrors.AT_LEAST_ONE_ASSET_FIELD_REQUIRED);
                }

                // The customer's existence is checked only when a customer number was given.
                // Example: an unknown "C1" gives AT_LEAST_ONE_MISSING_PARAMETER followed by a new
                // line and CUSTOMER_NOT_FOUND.
                if (!string.IsNullOrWhiteSpace(CustomerNumber) && !CustomerUtils.CustomerExists(CustomerNumber))
                {
                    errorStringBuilder.Append(Environment.NewLine + ResErrors.CUSTOMER_NOT_FOUND);
                }

                if (errorStringBuilder.Length > 0 && errorStringBuilder.Length > 0)
                {
                    getAssetListResponse.Status = ResStrings.FAILURE;
                    // The accumulated text already starts with a newline, so each message appears
                    // on its own line after the prefix.
                    getAssetListResponse.StatusDescription = ResErrors.AT_LEAST_ONE_MISSING_PARAMETER + errorStringBuilder.ToString();
                    return res;
                }

                bool includeDateDetails = false;
                // The key must match IncludeDateDetails exactly, with case, unlike
                // GetAssetDetail's case-insensitive keys. A null additionalParameters makes Where
                // throw ArgumentNullException, which the catch turns into FAILURE.
                if (additionalParameters.Where(a => a.Key.Equals("IncludeDateDetails")).Count() > 0)
                {
                    // Only the first matching entry is used. Boolean.TryParse accepts "true" or
                    // "false" in any case; "1" or anything else fails to parse and leaves the flag
                    // false.
                    Boolean.TryParse(additionalParameters.Where(a => a.Key.Equals("IncludeDateDetails")).First().Value, out includeDateDetails);
                }

                AssetList assetResponse = new AssetList();
                List<ESN_AssetList> assetList = new List<ESN_AssetList>();

                // The include flag is passed down, so BuildAssetList decides how much date data to
                // load, not only whether it is copied below.
                assetList = EquipmentUtils.BuildAssetList(AuxiliaryID, Make, Model, SerialNumber, MACAddress, CustomerNumber, includeDateDetails);

                if (assetList == null || assetList.Count == 0)
                {
                    // An empty or null result is still SUCCESS; only the description signals that
                    // nothing matched.
                    getAssetListResponse.StatusDescription = ResErrors.NO_DATA_RETURNED;
                }
                else
                {
                    foreach (ESN_AssetList ecicc in assetList)
                    {
                        assetInfo equipinfo = new assetInfo();
                        equipinfo.AssetID = ecicc.AssetID;
                        equipinfo.AuxiliaryID = ecicc.AuxiliaryID;
                        equipinfo.CustomerNumber = ecicc.CustomerNumber;
                        equipinfo.MACAddress = ecicc.MACAddress;
                        equipinfo.Make = ecicc.Make;
                        equipinfo.Model = ecicc.Model;
                        equipinfo.SerialNumber = ecicc.SerialNumber;

                        // The detail values are converted with ToString, so they follow each
                        // type's default formatting instead of the fixed yyyy-MM-dd used in
                        // GetAssetDetail.
                        if (includeDateDetails)
                        {
                            equipinfo.AdditionalParameters = new List<KeyValuePair<String, String>>();
                            equipinfo.AdditionalParameters.Add(new KeyValuePair<String, String>() { Key = "CustomerName", Value = ecicc.CustomerName });
                            equipinfo.AdditionalParameters.Add(new KeyValuePair<String, String>() { Key = "EquipmentActiveStatus", Value = ecicc.Active.ToString() });
                            equipinfo.AdditionalParameters.Add(new KeyValuePair<String, String>() { Key = "EquipmentInstallDate", Value = ecicc.InstallDate.ToString() });
                            equipinfo.AdditionalParameters.Add(new KeyValuePair<String, String>() { Key = "EquipmentCreateDate", Value = ecicc.CreateDate.ToString() });
                            equipinfo.AdditionalParameters.Add(new KeyValuePair<String, String>() { Key = "EquipmentLastUpdateDate", Value = ecicc.UpdateDate.ToString() });
                            equipinfo.AdditionalParameters.Add(new KeyValuePair<String, String>() { Key = "EquipmentLastContractInvoiceDate", Value = ecicc.LastContractInvoiceDate.ToString() });
                            equipinfo.AdditionalParameters.Add(new KeyValuePair<String, String>() { Key = "EquipmentLastServiceInvoiceDate", Value = ecicc.LastServiceInvoiceDate.ToString() });
                            equipinfo.AdditionalParameters.Add(new KeyValuePair<String, String>() { Key = "EquipmentLastSupplyInvoiceDate", Value = ecicc.LastSupplyInvoiceDate.ToString() });
                            equipinfo.AdditionalParameters.Add(new KeyValuePair<String, String>() { Key = "EquipmentServiceCallDate", Value = ecicc.LastServiceCallDate.ToString() });
                        }

                        assetResponse.Add(equipinfo);
                    }
                }
                // Assets is assigned even when no rows matched, so clients receive an empty
                // AssetList rather than null.
                getAssetListResponse.Assets = assetResponse;

            }
            catch (Exception objEx)
            {
                _oLog.Debug(objEx.Message);
                DBUtils.CloseConnection();

                getAssetListResponse.Status = ResStrings.FAILURE;
                // The exception text replaces any description set earlier. Because the record is
                // already in res, returning it reports the failure.
                getAssetListResponse.StatusDescription = objEx.Message;
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            return res;
        }

        /// <summary>
        /// Validates a date range, fetches meter-due customers through ESN_Customer, and returns
        /// only the active ones. This method has no finally, so CloseConnection runs at the end of
        /// the try or in the catch; the early return for bad dates leaves without calling it.
        /// </summary>
        public GetMeterDueCustomerList2 GetMeterDueCustomerList2(string pgmid, string userid, string password, string dataBaseInstance, DateTime begDate, DateTime endDate, List<KeyValuePair<string, string>> additionalParameters)
        {
            string dbInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            GetMeterDueCustomerList2 res = new GetMeterDueCustomerList2();
            // As in the other list operations, this one record is added before the try and later
            // mutated, never replaced.
            getMeterDueCustomerList2 response = new getMeterDueCustomerList2();

            response.Status = ResStrings.SUCCESS;
            response.StatusDescription = string.Empty;
            res.Add(response);

            try
            {
                StringBuilder errorStringBuilder = new StringBuilder();
                AuthInfo oAuthInfo = new AuthInfo { User = userid, CompanyID = dbInstance, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(oAuthInfo, "GetMeterDueCustomerList2", (int)DBUtils.RightsCode.ViewRights, true);

                // DateTime.MinValue and MaxValue both count as not supplied. The two dates are
                // checked separately, so both messages can appear; a reversed range is not checked
                // and goes through as given.
                if (begDate == DateTime.MinValue || begDate == DateTime.MaxValue)
                {
                    errorStringBuilder.Append(Environment.NewLine + ResErrors.METER_DUE_BEGIN_DATE_REQUIRED);
                }
                if (endDate == DateTime.MinValue || endDate == DateTime.MaxValue)
                {
                    errorStringBuilder.Append(Environment.NewLine + ResErrors.METER_DUE_END_DATE_REQUIRED);
                }
                if (errorStringBuilder.Length > 0)
                {
                    response.Status = ResStrings.FAILURE;
                    // Example: a default begDate with a valid endDate gives
                    // AT_LEAST_ONE_MISSING_PARAMETER, a new line, then
                    // METER_DUE_BEGIN_DATE_REQUIRED.
                    response.StatusDescription = ResErrors.AT_LEAST_ONE_MISSING_PARAMETER + errorStringBuilder.ToString();
                    return res;
                }

                if (additionalParameters != null && additionalParameters.Count > 0)
                {
                    for (int addi = 0; addi < additionalParameters.Count; addi++)
                    {
                        switch (additionalParameters[addi].Key.ToUpper())
                        {
                            case "ISREQUIRED":
                                _ = additionalParameters[addi].Value == "1"; // true or false
                                break;
                            case "ISESTIMATED":
                                _ = additionalParameters[addi].Value == "1"; // true or false
                                break;
                            case "ISSERVICE":
                                _ = additionalParameters[addi].Value == "1"; // true or false
                                break;
                        }
                    }
                }

                // The customer list is read through ESN_Customer rather than a Command built here.
                ESN_Customer esnCust = new ESN_Customer();
                CustomerListData customerListData;

                // Only the two dates reach the data layer; no other parameter shapes the query.
                customerListData = esnCust.GetMeterDueCustomerList(begDate, endDate);

                // Null or empty Details is reported as SUCCESS with NO_DATA_RETURNED, and
                // CustomerList stays unset on this path.
                if (customerListData.Details == null || customerListData.Details.Length == 0)
                {
                    response.Status = ResStrings.SUCCESS;
                    response.StatusDescription = ResErrors.NO_DATA_RETURNED;
                }
                else
                {
                    MDCL2_CustomerList CustomerList = new MDCL2_CustomerList();

                    foreach (CustomerListDetail cust in customerListData.Details)
                    {
                        MDCL2_Customer customerInfo = new MDCL2_Customer();

                        // Inactive customers are dropped, so the returned list can be shorter than
                        // Details, or empty with SUCCESS if none are active.
                        if (cust.Active)
                        {
                            customerInfo.CustomerName = cust.CustomerName;
                            customerInfo.CustomerNumber = cust.CustomerNumber;
                            CustomerList.Add(customerInfo);
                        }
                    }
                    // This is assigned even when every customer was inactive, giving an empty list
                    // and an empty description.
                    response.CustomerList = CustomerList;
                }

                DBUtils.CloseConnection();
            }
            catch (Exception objEx)
            {
                _oLog.Debug(objEx.Message);
                DBUtils.CloseConnection();

                response.Status = ResStrings.FAILURE;
                // On failure the exception message replaces the description, and the same single
                // record is returned below.
                response.StatusDescription = objEx.Message;
            }

            return res;
        }

    }
}
