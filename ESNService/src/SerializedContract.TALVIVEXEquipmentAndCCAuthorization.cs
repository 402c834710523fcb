/*
 * Implements seven service operations of SerializedContract: reading equipment, a customer
 * dashboard and contracts; finding contracts and equipment; inserting and clearing a call's credit
 * card authorization; and setting a file header's attachment count. Every operation follows the
 * same sequence: resolve the company id (blank falls back to the DefaultDataBaseInstance app
 * setting), build an AuthInfo and call DBUtils.ValidateRights, check required inputs, then build a
 * Command for one stored procedure and run it through the shared Connection. Blank or non-positive
 * optional inputs are left off the command instead of being sent. Result sets are read in a fixed
 * order and copied into response objects wrapped in a collection type. Any exception is logged
 * through _oLog at debug level and becomes a FAILURE item carrying the exception message.
 * DBUtils.CloseConnection runs in a finally block on every path, early returns included.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using DG.DB;
using QuaroVik;
using SolmeNo;
using SolmeNo.Resources;
using log4net;

namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {
        #region 1.Get Equipment

        /// <summary>
        /// Takes in a equipment number and an optional ticket number and returns data on that piece
        /// of equipment; including replaced information if applicable.
        /// </summary>
        /// <param name="pgmid"></param>
        /// <param name="userid"></param>
        /// <param name="password"></param>
        /// <param name="dataBaseInstance"></param>
        /// <param name="equipmentNumber"></param>
        /// <param name="ticketNumber"></param>
        /// <param name="additionalParameters"></param>
        /// <returns></returns>
        public TALVIVEXGetEquipment TALVIVEXGetEquipment(
            string pgmid,
            string userid,
            string password,
            string dataBaseInstance,
            string equipmentNumber,
            string ticketNumber,
            List<KeyValuePair<string, string>> additionalParameters)
        {
            // The dataBaseInstance in the generic code is actually the company id.
            string companyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            // The outer collection is what the caller receives. The single item below is filled in
            // place and added only on validation failure or after the reads succeed; the catch
            // block adds a different, fresh item instead.
            TALVIVEXGetEquipment contracts = new TALVIVEXGetEquipment();
            talviVexGetEquipment contract = new talviVexGetEquipment();

            // Everything from the rights check to closing the results sits inside one try, so a
            // failure at any step reaches the same catch and becomes a FAILURE item carrying the
            // exception message.
            try
            {
                // Credentials and the resolved company id are bundled for the rights check. That
                // check runs before any input validation, so any exception it raises goes to the
                // catch below, even when the equipment number is also blank.
                AuthInfo oAuth = new AuthInfo { User = userid, CompanyID = companyID, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(oAuth, "TALVIVEXGetEquipment", (int)DBUtils.RightsCode.ViewRights, true);

                //                     Description: Equipment Number
                //                      Frequency: R
                //       Min precision / max length: 10
                //                             Note: Required
                // Min value / varying aspect/field: N/A
                // Max value / varying aspect/field: N/A
                if (string.IsNullOrWhiteSpace(equipmentNumber))
                {
                    // A null, empty or whitespace-only equipment number stops here before the
                    // database is touched. The caller gets one FAILURE item with the
                    // required-field message, and the finally block still runs CloseConnection.
                    contract.Status = ResStrings.FAILURE;
                    contract.StatusDescription = ResErrors.EQUIPMENT_NUMBER_IS_REQUIRED;
                    contracts.Add(contract);
                    return contracts;
                }


                // A new Command is built for each call and names a stored procedure. Parameters
                // are added to it one at a time before it is executed.
                Command oCmd = new Command();
                // The result sets of this procedure are read strictly in order below: the
                // equipment row first, then the last call, then the open calls.
                oCmd.SetProcedure("[DHD_GetEquipment]");
                oCmd.AddString("@EquipmentNumber", equipmentNumber);
                // The ticket number parameter is added only when a non-blank value is supplied.
                // Otherwise it is left off the command entirely rather than sent as empty text.
                if (!string.IsNullOrWhiteSpace(ticketNumber))
                {
                    oCmd.AddString("@TicketNumber", ticketNumber);
                }

                // oRes is assigned by the out argument of the call below, and CloseResults
                // receives it after the if, whichever branch was taken.
                Results oRes;
                // The return value tells whether a result reader was produced. When it is false,
                // none of the mapping runs, yet execution still reaches the SUCCESS line below, so
                // the caller gets a SUCCESS item whose fields all keep their defaults.
                if (Connection.ExecuteCommandWithRs(oCmd, out oRes))
                {
                    // The first set supplies the equipment record, and only its current row is
                    // read. If this set is empty, NextResults is never called, so the two later
                    // checks test this same empty set and are skipped too. The result is a SUCCESS
                    // item with default fields.
                    if (oRes.HasMoreRecords())
                    {
                        // Nullable date columns get an explicit null check and are formatted with
                        // a four-digit year and a 24-hour clock. When the column is null, the
                        // property keeps its default value and no text is produced.
                        if (!oRes.FieldValueIsNull("PMDateDue"))
                        {
                            contract.PMDueDate = oRes.FieldValueDateTime("PMDateDue").ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        // Most columns are read through the NZ-prefixed accessors and need no null
                        // check of their own. Only the date columns are guarded explicitly.
                        contract.SerialNumber = oRes.NZFieldValueString("SerialNumber");
                        contract.IsMetered = oRes.NZFieldValueBool("IsMetered");
                        contract.PMUseDate = oRes.NZFieldValueBool("PMUseDate");
                        // ServiceMeter is read as an int and returned as its plain digits, so 1500
                        // becomes "1500". ReadingMeter below is read as a double and converted
                        // with the parameterless ToString, which formats according to the current
                        // culture.
                        contract.ServiceMeter = oRes.NZFieldValueInt("ServiceMeter").ToString();
                        if (!oRes.FieldValueIsNull("LastReading"))
                        {
                            contract.LastReading = oRes.FieldValueDateTime("LastReading").ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        contract.ReadingMeter = oRes.NZFieldValueDouble("ReadingMeter").ToString();
                        // The Description column of this first set fills ItemDescription. The
                        // later call sets also have a Description column, which goes to the call
                        // objects instead.
                        contract.ItemDescription = oRes.NZFieldValueString("Description");
                        contract.Model = oRes.NZFieldValueString("Model");
                        contract.Make = oRes.NZFieldValueString("Make");
                        contract.Address = oRes.NZFieldValueString("Address");
                        contract.City = oRes.NZFieldValueString("City");
                        contract.State = oRes.NZFieldValueString("State");
                        contract.Zip = oRes.NZFieldValueString("Zip");
                        contract.Country = oRes.NZFieldValueString("Country");
                        // The office hours use the same guard-and-format pattern as PMDateDue. A
                        // null OpenOffice or OfficeClose column leaves the property unset.
                        if (!oRes.FieldValueIsNull("OfficeOpen"))
                        {
                            contract.OfficeOpen = oRes.NZFieldValueDateTime("OfficeOpen").ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        if (!oRes.FieldValueIsNull("OfficeClose"))
                        {
                            contract.OfficeClose = oRes.NZFieldValueDateTime("OfficeClose").ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        contract.Contact = oRes.NZFieldValueString("Contact");
                        contract.ContactPhone = oRes.NZFieldValueString("ContactPhone");
                        contract.ContactFax = oRes.NZFieldValueString("ContactFax");
                        contract.Location = oRes.NZFieldValueString("Location");
                        contract.PrimaryNote = oRes.NZFieldValueString("PrimaryNote");

                        // Advancing to the next set happens only inside this block, after the
                        // equipment row has been read successfully.
                        oRes.NextResults();
                    }

                    // The second set supplies the most recent call. Only its current row is read,
                    // wrapped in a one-element collection because LastCall is typed as the
                    // collection.
                    if (oRes.HasMoreRecords())
                    {
                        TALVIVEXGetEquipmentLastCall lastCallArray = new TALVIVEXGetEquipmentLastCall();
                        talviVexGetEquipmentLastCall lastCall = new talviVexGetEquipmentLastCall();

                        // Unlike the equipment row, these reads use the plain FieldValue accessors
                        // with no null guard. The call-type column is looked up as "Calltype",
                        // with that exact spelling.
                        lastCall.CallNumber = oRes.FieldValueString("CallNumber");
                        lastCall.Date = oRes.FieldValueDateTime("Date");
                        lastCall.Status = oRes.FieldValueString("Status");
                        lastCall.CallType = oRes.FieldValueString("Calltype");
                        lastCall.Description = oRes.FieldValueString("Description");
                        lastCallArray.Add(lastCall);
                        contract.LastCall = lastCallArray;

                        // NextResults is called here only when a last-call row existed, so the
                        // open-call check below reads the third set only in that case.
                        oRes.NextResults();
                    }

                    // The third set supplies the open calls. Every row is copied, and the do-while
                    // is entered only after this if has confirmed that a first row exists.
                    if (oRes.HasMoreRecords())
                    {
                        TALVIVEXGetEquipmentOpenCallArray contractDetails = new TALVIVEXGetEquipmentOpenCallArray();
                        do
                        {
                            // A fresh open-call object is created for each row, so the entries in
                            // the collection never share state.
                            talviVexGetEquipmentOpenCall openCall = new talviVexGetEquipmentOpenCall();

                            openCall.CallNumber = oRes.FieldValueString("CallNumber");
                            openCall.Date = oRes.FieldValueDateTime("Date");
                            openCall.Status = oRes.FieldValueString("Status");
                            openCall.CallType = oRes.FieldValueString("Calltype");
                            openCall.Description = oRes.FieldValueString("Description");
                            contractDetails.Add(openCall);

                            // MoveNext advances within the current set. HasMoreRecords in the loop
                            // condition then tells whether another row is available.
                            oRes.MoveNext();

                        } while (oRes.HasMoreRecords());
                        // OpenCalls is assigned only when at least one open-call row existed.
                        // Otherwise it keeps whatever default the contract type gives it.
                        contract.OpenCalls = contractDetails;

                        oRes.NextResults();
                    }

                }
                // CloseResults runs whether or not the execute call produced a reader, and it runs
                // before the status is set.
                Connection.CloseResults(oRes);

                // SUCCESS is set only after the results are closed. An exception from CloseResults
                // would therefore reach the catch, and this contract would never be added.
                contract.Status = ResStrings.SUCCESS;
                contracts.Add(contract);
            }
            catch (System.Exception ex)
            {
                // Only the exception message is logged. The response gets a new item holding
                // FAILURE and the message, so nothing already copied into the partially filled
                // contract is returned.
                _oLog.Debug(ex.Message);
                talviVexGetEquipment tracker = new talviVexGetEquipment();
                tracker.Status = ResStrings.FAILURE;
                tracker.StatusDescription = ex.Message;
                contracts.Add(tracker);
            }
            finally
            {
                // CloseConnection also runs after the validation early return above, because that
                // return happens inside the try.
                DBUtils.CloseConnection();
            }

            // On every path the collection holds exactly one item: the validation failure, the
            // filled contract, or the exception tracker.
            return contracts;
        }

        #endregion

        #region 2 Insert Credit Card Authorization

        /// <summary>
        /// Records a call's credit card authorization to be used by IMPACT for final payment collection.
        /// </summary>
        /// <param name="pgmid"></param>
        /// <param name="userid"></param>
        /// <param name="password"></param>
        /// <param name="dataBaseInstance"></param>
        /// <param name="callNumber"></param>
        /// <param name="chargeAccountID"></param>
        /// <param name="authorizationNumber"></param>
        /// <param name="amount"></param>
        /// <param name="transactionNumber"></param>
        /// <param name="results"></param>
        /// <param name="resultCode"></param>
        /// <param name="userID"></param>
        /// <param name="chargeAccountTypeID"></param>
        /// <param name="name"></param>
        /// <param name="address"></param>
        /// <param name="city"></param>
        /// <param name="state"></param>
        /// <param name="zip"></param>
        /// <param name="phone"></param>
        /// <param name="cardNumber"></param>
        /// <param name="additionalParameters"></param>
        /// <returns></returns>
        public TALVIVEXInsertCCAuthorization TALVIVEXInsertCCAuthorization(
            string pgmid,
            string userid,
            string password,
            string dataBaseInstance,
            string callNumber,
            int chargeAccountID,
            string authorizationNumber,
            decimal amount,
            string transactionNumber,
            string results,
            int resultCode,
            string userID,
            int chargeAccountTypeID,
            string name,
            string address,
            string city,
            string state,
            string zip,
            string phone,
            string cardNumber,
            List<KeyValuePair<string, string>> additionalParameters)
        {
            // The dataBaseInstance in the generic code is actually the company id.
            string companyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            // Unlike the equipment method, no item is created up front here. Each exit path builds
            // and adds its own item.
            TALVIVEXInsertCCAuthorization contracts = new TALVIVEXInsertCCAuthorization();

            try
            {
                // The AuthInfo is built the same way as in the other operations, and the operation
                // name passed to ValidateRights below is this method's own.
                AuthInfo oAuth = new AuthInfo { User = userid, CompanyID = companyID, Password = password, Version = "8.5.0" };
                // Rights are checked before any field is validated, so any exception raised by
                // this call goes to the catch and becomes a FAILURE item.
                DBUtils.ValidateRights(oAuth, "TALVIVEXInsertCCAuthorization", (int)DBUtils.RightsCode.ViewRights, true);

                //                     Description: Call Number
                //                      Frequency: R
                //       Min precision / max length: 9
                //                             Note: Required
                // Min value / varying aspect/field: N/A
                // Max value / varying aspect/field: N/A
                if (string.IsNullOrWhiteSpace(callNumber))
                {
                    // The call number is the only field with its own error message. A blank value
                    // returns here before the combined authorization check below.
                    talviVexInsertCCAuthorization contract = new talviVexInsertCCAuthorization();
                    contract.Status = ResStrings.FAILURE;
                    contract.StatusDescription = ResErrors.CALL_NUMBER_IS_REQUIRED;
                    contracts.Add(contract);
                    return contracts;
                }


                //                     Description: Authorization Number
                //                      Frequency: R
                //       Min precision / max length: 15
                //                             Note: This is for an authorized payment. If this is invalid and you get this to PRIVILIX
                //                                   it is a bug.
                // Min value / varying aspect/field: N/A
                // Max value / varying aspect/field: N/A

                //                     Description: Amount
                //                      Frequency: R
                //       Min precision / max length: 15
                //                             Note: This is for an authorized payment. If this is invalid and you get this to PRIVILIX
                //                                   it is a bug.
                // Min value / varying aspect/field: N/A
                // Max value / varying aspect/field: N/A

                //                     Description: Transaction Number
                //                      Frequency: R
                //       Min precision / max length: 15
                //                             Note: This is for an authorized payment. If this is invalid and you get this to PRIVILIX
                //                                   it is a bug.
                // Min value / varying aspect/field: N/A
                // Max value / varying aspect/field: N/A

                //                     Description: Results
                //                      Frequency: R
                //       Min precision / max length: Varchar(max)
                //                             Note: This is for an authorized payment. If this is invalid and you get this to PRIVILIX
                //                                   it is a bug.
                // Min value / varying aspect/field: N/A
                // Max value / varying aspect/field: N/A

                //                     Description: Result Code
                //                      Frequency: R
                //       Min precision / max length: 9
                //                             Note: This is for an authorized payment. If this is invalid and you get this to PRIVILIX
                //                                   it is a bug.
                // Min value / varying aspect/field: N/A
                // Max value / varying aspect/field: N/A

                //                     Description: User ID
                //                      Frequency: R
                //       Min precision / max length: Varchar(MAX)
                //                             Note: This is for an authorized payment. If this is invalid and you get this to PRIVILIX
                //                                   it is a bug.
                // Min value / varying aspect/field: N/A
                // Max value / varying aspect/field: N/A
                if (string.IsNullOrWhiteSpace(authorizationNumber) ||
                    amount == (decimal)0.0 ||
                    string.IsNullOrWhiteSpace(transactionNumber) ||
                    string.IsNullOrWhiteSpace(results) ||
                    resultCode < 0 ||
                    string.IsNullOrWhiteSpace(userID))
                {
                    // Any of six conditions leads here with one shared message. An amount of
                    // exactly 0 is rejected while a negative amount passes; a resultCode of 0 is
                    // accepted while -1 is rejected. The four text fields fail on null, empty or
                    // whitespace-only values.
                    talviVexInsertCCAuthorization contract = new talviVexInsertCCAuthorization();
                    contract.Status = ResStrings.FAILURE;
                    contract.StatusDescription = ResErrors.CREDIT_CARD_AUTHORIZAITON_INFO_MISSING;
                    contracts.Add(contract);
                    return contracts;
                }


                // The command is built only after both validation steps pass, so no database call
                // is made for rejected input.
                Command oCmd = new Command();
                // The call number goes to this procedure under the @TicketNumber parameter name.
                oCmd.SetProcedure("[DHD_InsertCreditCardAuthorization]");
                oCmd.AddString("@TicketNumber", callNumber);
                // A chargeAccountID of 0 or below is treated as absent and left off the command.
                // Only a positive id, such as 42, is sent.
                if (chargeAccountID > 0)
                {
                    oCmd.AddInt("@ChargeAccountID", chargeAccountID);
                }
                // These five fields were all checked above, so they are always sent: authorization
                // number, amount, transaction number, results text and result code.
                oCmd.AddString("@AuthorizationNumber", authorizationNumber);
                // The amount is passed as a decimal, so the value is sent without first going
                // through a double conversion.
                oCmd.AddDecimal("@Amount", amount);
                oCmd.AddString("@TransactionNumber", transactionNumber);
                oCmd.AddString("@Results", results);
                oCmd.AddInt("@ResultCode", resultCode);
                // The userID here is the payment field validated above. It is separate from the
                // userid used for the rights check.
                oCmd.AddString("@UserID", userID);
                // The comparison is written the other way round from the chargeAccountID check,
                // but the rule is the same: only positive type ids are sent.
                if (0 < chargeAccountTypeID)
                {
                    oCmd.AddInt("@ChargeAccountTypeID", chargeAccountTypeID);
                }
                // Each optional contact field from here down is sent only when it is non-blank. A
                // value such as two spaces counts as absent and produces no parameter.
                if (!string.IsNullOrWhiteSpace(name))
                {
                    oCmd.AddString("@Name", name);
                }
                if (!string.IsNullOrWhiteSpace(address))
                {
                    oCmd.AddString("@Address", address);
                }
                if (!string.IsNullOrWhiteSpace(city))
                {
                    oCmd.AddString("@City", city);
                }
                if (!string.IsNullOrWhiteSpace(state))
                {
                    oCmd.AddString("@State", state);
                }
                if (!string.IsNullOrWhiteSpace(zip))
                {
                    oCmd.AddString("@Zip", zip);
                }
                if (!string.IsNullOrWhiteSpace(phone))
                {
                    oCmd.AddString("@Phone", phone);
                }
                // The card number is optional as well and is not validated or altered here before
                // it is sent.
                if (!string.IsNullOrWhiteSpace(cardNumber))
                {
                    oCmd.AddString("@CardNumber", cardNumber);
                }

                // ExecuteCommand expects no result set, and its return value is not inspected. The
                // operation therefore reports SUCCESS unless this call throws.
                Connection.ExecuteCommand(oCmd);

                // The success item carries only the status, with no description or data.
                talviVexInsertCCAuthorization contract2 = new talviVexInsertCCAuthorization();
                contract2.Status = ResStrings.SUCCESS;
                contracts.Add(contract2);
            }
            catch (System.Exception ex)
            {
                // The exception message is logged at debug level and also returned to the caller
                // in StatusDescription.
                _oLog.Debug(ex.Message);
                talviVexInsertCCAuthorization contract = new talviVexInsertCCAuthorization();
                contract.Status = ResStrings.FAILURE;
                contract.StatusDescription = ex.Message;
                contracts.Add(contract);
            }
            finally
            {
                // The finally block closes the connection after validation returns, after success
                // and after exceptions alike.
                DBUtils.CloseConnection();
            }

            return contracts;
        }


        #endregion

        #region 3 Get Customer Dashboard

        /// <summary>
        /// Returns dashboard level information for a given customer.
        /// </summary>
        /// <param name="pgmid"></param>
        /// <param name="userid"></param>
        /// <param name="password"></param>
        /// <param name="dataBaseInstance"></param>
        /// <param name="customerNumber"></param>
        /// <param name="callNumber"></param>
        /// <param name="today"></param>
        /// <param name="additionalParameters">At this time it is only a possibility for future needs.</param>
        /// <returns></returns>
        public TALVIVEXGetCustomerDashboard TALVIVEXGetCustomerDashboard(
            string pgmid,
            string userid,
            string password,
            string dataBaseInstance,
            string customerNumber,
            string callNumber,
            DateTime today,
            List<KeyValuePair<string, string>> additionalParameters)
        {
            // The dataBaseInstance in the generic code is actually the company id.
            string companyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            // The collection receives either one validation-failure item, one dashboard item, or
            // one exception item. It stays empty when the execute call produces no reader.
            TALVIVEXGetCustomerDashboard contracts = new TALVIVEXGetCustomerDashboard();

            try
            {
                // The credentials and the resolved company id go through the same AuthInfo and
                // ValidateRights sequence as the other operations.
                AuthInfo oAuth = new AuthInfo { User = userid, CompanyID = companyID, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(oAuth, "TALVIVEXGetCustomerDashboard", (int)DBUtils.RightsCode.ViewRights, true);


                //                     Description: Customer Number
                //                      Frequency: R
                //       Min precision / max length: 24
                //                             Note: Required
                // Min value / varying aspect/field: N/A
                // Max value / varying aspect/field: N/A
                if (string.IsNullOrWhiteSpace(customerNumber))
                {
                    // A blank customer number returns one FAILURE item before any command is
                    // built.
                    talviVexGetCustomerDashboard contract = new talviVexGetCustomerDashboard();
                    contract.Status = ResStrings.FAILURE;
                    contract.StatusDescription = ResErrors.CUSTOMER_NUMBER_IS_REQUIRED;
                    contracts.Add(contract);
                    return contracts;
                }




                Command oCmd = new Command();
                // This procedure's three result sets are read in a fixed order: customer credit
                // and call summary, charge accounts, and authorized charges.
                oCmd.SetProcedure("[DHD_GetCustomerDashboard]");
                oCmd.AddString("@CustomerNumber", customerNumber);
                if (!string.IsNullOrWhiteSpace(callNumber))
                {
                    // The call number is optional and is sent only when non-blank.
                    oCmd.AddString("@CallNumber", callNumber);
                }
                // The caller's today value is always sent; this method never reads the server
                // clock for it.
                oCmd.AddDateTime("@Today", today);

                Results oRes;
                // When no reader comes back, no dashboard item is added, so the caller receives an
                // empty collection with no status at all.
                if (Connection.ExecuteCommandWithRs(oCmd, out oRes))
                {
                    // A single dashboard item holds the arrays from all three result sets.
                    talviVexGetCustomerDashboard customerDashboard = new talviVexGetCustomerDashboard();

                    TALVIVEXDashboardCustomerInfoArray dashboardCustomerInfoArray = new TALVIVEXDashboardCustomerInfoArray();
                    // Every row of the first set is read. The try inside the loop means a failed
                    // field read ends this set's loop, keeping the rows already added. It is
                    // neither logged nor reported, and reading moves on to the next set.
                    while (oRes.HasMoreRecords())
                    {
                        try
                        {
                            talviVexDashboardCustomerInfoArray dashboardCustomerInfo = new talviVexDashboardCustomerInfoArray();
                            // The numeric columns are read without null checks. Only CreditStatus,
                            // CallStatus and OnHoldCode are guarded and left unset when null.
                            dashboardCustomerInfo.CreditLimit = oRes.FieldValueDouble("CreditLimit");
                            dashboardCustomerInfo.CreditBalance = oRes.FieldValueDouble("CreditBalance");
                            if (!oRes.FieldValueIsNull("CreditStatus"))
                            {
                                dashboardCustomerInfo.CreditStatus = oRes.FieldValueString("CreditStatus");
                            }
                            dashboardCustomerInfo.Terms = oRes.FieldValueString("Terms");
                            if (!oRes.FieldValueIsNull("CallStatus"))
                            {
                                dashboardCustomerInfo.CallStatus = oRes.FieldValueString("CallStatus");
                            }
                            if (!oRes.FieldValueIsNull("OnHoldCode"))
                            {
                                dashboardCustomerInfo.OnHoldCode = oRes.FieldValueString("OnHoldCode");
                            }
                            dashboardCustomerInfo.TotalOpenCalls = oRes.FieldValueInt("TotalOpenCalls");
                            dashboardCustomerInfo.OpenCallsUnder31 = oRes.FieldValueInt("OpenCallsUnder31");
                            dashboardCustomerInfo.OpenCallsOver30 = oRes.FieldValueInt("OpenCallsOver30");
                            dashboardCustomerInfo.OpenCallsOver60 = oRes.FieldValueInt("OpenCallsOver60");
                            dashboardCustomerInfo.OpenCallsOver90 = oRes.FieldValueInt("OpenCallsOver90");
                            dashboardCustomerInfo.OpenCallsOver120 = oRes.FieldValueInt("OpenCallsOver120");
                            dashboardCustomerInfoArray.Add(dashboardCustomerInfo);
                        }
                        catch 
                        {
                             break;
                        }

                        // MoveNext sits outside the try and is reached only for rows that mapped
                        // without error. A failing row leaves the loop through break instead.
                        oRes.MoveNext();
                    }
                    customerDashboard.CustomerInfoArray = dashboardCustomerInfoArray;

                    // The move to the charge-account set happens unconditionally, even when the
                    // first loop stopped early because of an error.
                    oRes.NextResults();

                    // Charge-account rows are collected in the same way as the customer rows: one
                    // object per row, with a read error ending the loop silently.
                    TALVIVEXDashboardChargeAccountArray dashboardChargeAccountArray = new TALVIVEXDashboardChargeAccountArray();
                    while (oRes.HasMoreRecords())
                    {
                        try
                        {
                            talviVexDashboardChargeAccountArray dashboardChargeAccount = new talviVexDashboardChargeAccountArray();
                            dashboardChargeAccount.ChargeAccountID = oRes.FieldValueInt("ChargeAccountID");
                            dashboardChargeAccount.ChargeAccountType = oRes.FieldValueString("ChargeAccountType");
                            dashboardChargeAccount.ChargeAccountTypeID = oRes.FieldValueInt("ChargeAccountTypeID");
                            dashboardChargeAccount.AccountNumber = oRes.FieldValueString("AccountNumber");
                            dashboardChargeAccount.NameOnAccount = oRes.FieldValueString("NameOnAccount");
                            dashboardChargeAccount.Address = oRes.FieldValueString("Address");
                            dashboardChargeAccount.City = oRes.FieldValueString("City");
                            dashboardChargeAccount.State = oRes.FieldValueString("State");
                            dashboardChargeAccount.Zip = oRes.FieldValueString("Zip");
                            dashboardChargeAccount.Phone = oRes.FieldValueString("Phone");
                            // BnPaymentAccountID is the only column in this set read through an
                            // NZ-prefixed accessor; it returns text through
                            // NZFieldValueBinaryToHexString.
                            dashboardChargeAccount.BnPaymentAccountID = oRes.NZFieldValueBinaryToHexString("BnPaymentAccountID");
                            dashboardChargeAccountArray.Add(dashboardChargeAccount);
                        }
                        catch
                        {
                            // A failed read drops the current row and any later rows of this set,
                            // while the rows collected before it stay in the array.
                            break;
                        }

                        oRes.MoveNext();
                    }
                    customerDashboard.ChargeAccountArray = dashboardChargeAccountArray;

                    // The third set lists the authorized charges and is also reached without
                    // checking how the previous loop ended.
                    oRes.NextResults();

                    TALVIVEXDashboardAuthorizedChargeArray dashboardAuthorizedChargeArray = new TALVIVEXDashboardAuthorizedChargeArray();
                    while (oRes.HasMoreRecords())
                    {
                        try
                        {
                            talviVexDashboardAuthorizedChargeArray dashboardAuthorizedCharge = new talviVexDashboardAuthorizedChargeArray();
                            // AuthorizedPaymentID is the only guarded column in this set. A null
                            // id leaves the property at its default while the rest of the row is
                            // still read.
                            if (!oRes.FieldValueIsNull("AuthorizedPaymentID"))
                            {
                                 dashboardAuthorizedCharge.AuthorizedPaymentID = oRes.FieldValueInt("AuthorizedPaymentID");
                            }
                            dashboardAuthorizedCharge.AuthorizedAmount = oRes.FieldValueDouble("AuthorizedAmount");
                            dashboardAuthorizedCharge.CardType = oRes.FieldValueString("CardType");
                            dashboardAuthorizedCharge.CardNumber = oRes.FieldValueString("CardNumber");
                            dashboardAuthorizedCharge.NameOnAccount = oRes.FieldValueString("NameOnAccount");
                            dashboardAuthorizedChargeArray.Add(dashboardAuthorizedCharge);
                        }
                        catch
                        {
                             break;
                        }

                        oRes.MoveNext();
                    }
                    // No NextResults call follows the third set; CloseResults below is the next
                    // operation on the reader.
                    customerDashboard.AuthorizedChargeArray = dashboardAuthorizedChargeArray;                    

                    // The status is SUCCESS even when one or more of the loops ended early on a
                    // read error, so a short array is not flagged to the caller.
                    customerDashboard.Status = ResStrings.SUCCESS;
                    contracts.Add(customerDashboard);
                }
                // CloseResults runs whether or not a reader was produced.
                Connection.CloseResults(oRes);
            }
            catch (System.Exception ex)
            {
                _oLog.Debug(ex.Message);
                talviVexGetCustomerDashboard contract = new talviVexGetCustomerDashboard();
                contract.Status = ResStrings.FAILURE;
                contract.StatusDescription = ex.Message;
                contracts.Add(contract);
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            return contracts;
        }


        #endregion

        #region 4 Clear Credit Card Authorization

        /// <summary>
        /// Clears a call's credit card authorization and allows for a new authorization.
        /// </summary>
        /// <param name="pgmid"></param>
        /// <param name="userid"></param>
        /// <param name="password"></param>
        /// <param name="dataBaseInstance"></param>
        /// <param name="callNumber"></param>
        /// <param name="additionalParameters">At this time it is only a possibility for future needs.</param>
        /// <returns></returns>
        public TALVIVEXClearCCAuthorization TALVIVEXClearCCAuthorization(
            string pgmid,
            string userid,
            string password,
            string dataBaseInstance,
            string callNumber,            
            List<KeyValuePair<string, string>> additionalParameters)
        {
            // The dataBaseInstance in the generic code is actually the company id.
            string companyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            // Each exit path adds its own item, so the collection ends with exactly one item.
            TALVIVEXClearCCAuthorization contracts = new TALVIVEXClearCCAuthorization();

            try
            {
                AuthInfo oAuth = new AuthInfo { User = userid, CompanyID = companyID, Password = password, Version = "8.5.0" };
                // Rights are validated before the call number is checked, the same as in the other
                // operations.
                DBUtils.ValidateRights(oAuth, "TALVIVEXClearCCAuthorization", (int)DBUtils.RightsCode.ViewRights, true);


                //                     Description: Call Number
                //                      Frequency: R
                //       Min precision / max length: 9
                //                             Note: Required
                // Min value / varying aspect/field: N/A
                // Max value / varying aspect/field: N/A
                if (string.IsNullOrWhiteSpace(callNumber))
                {
                    // A blank call number returns one FAILURE item with the call-number message,
                    // and no command is built.
                    talviVexClearCCAuthorization contract = new talviVexClearCCAuthorization();
                    contract.Status = ResStrings.FAILURE;
                    contract.StatusDescription = ResErrors.CALL_NUMBER_IS_REQUIRED;
                    contracts.Add(contract);
                    return contracts;
                }

                Command oCmd = new Command();
                // The call number is the only input, sent under the @TicketNumber name, the same
                // as in the insert operation.
                oCmd.SetProcedure("[DHD_ClearCreditCardAuthorization]");
                oCmd.AddString("@TicketNumber", callNumber);

                // No result set is read and the return value is not checked. SUCCESS follows
                // unless this call throws.
                Connection.ExecuteCommand(oCmd);

                talviVexClearCCAuthorization contract2 = new talviVexClearCCAuthorization();
                contract2.Status = ResStrings.SUCCESS;
                contracts.Add(contract2);
            }
            catch (System.Exception ex)
            {
                // Exceptions become a FAILURE item carrying the message, after being logged at
                // debug level.
                _oLog.Debug(ex.Message);
                talviVexClearCCAuthorization contract = new talviVexClearCCAuthorization();
                contract.Status = ResStrings.FAILURE;
                contract.StatusDescription = ex.Message;
                contracts.Add(contract);
            }
            finally
            {
                // The connection is closed on every path, including the early return for a blank
                // call number.
                DBUtils.CloseConnection();
            }

            return contracts;
        }


        #endregion

        #region  5 Update a File Header's Attachment Count
        /// <summary>
        /// Sets a file header's attachment count to the supplied value.
        /// </summary>
        /// <param name="pgmid"></param>
        /// <param name="userid"></param>
        /// <param name="password"></param>
        /// <param name="dataBaseInstance"></param>
        /// <param name="DBFileHeaderID"></param>
        /// <param name="numAttachments"></param>
        /// <param name="description"></param>
        /// <param name="additionalParameters"></param>
        /// <returns></returns>
        public TALVIVEXFileHeaderInfoUpdate TALVIVEXFileHeaderInfoUpdate(
            string pgmid,
            string userid,
            string password,
            string dataBaseInstance,
            int DBFileHeaderID,
            int numAttachments,
            string description,
            List<KeyValuePair<string, string>> additionalParameters)
        {
            // The dataBaseInstance in the generic code is actually the company id.
            string companyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            // The checks below run in order and each returns on its own, so only the first failing
            // check's message reaches the caller.
            TALVIVEXFileHeaderInfoUpdate contracts = new TALVIVEXFileHeaderInfoUpdate();

            try
            {
                AuthInfo oAuth = new AuthInfo { User = userid, CompanyID = companyID, Password = password, Version = "8.5.0" };
                // This is the only rights check in the file that passes a plain integer instead of
                // a DBUtils.RightsCode value.
                DBUtils.ValidateRights(oAuth, "TALVIVEXFileHeaderInfoUpdate", 1, true);


                //                     Description: DBFileHeaderID
                //                      Frequency: R
                //       Min precision / max length: Not only are min/or max values exceeded no database entry will exist
                //                             Note: Required
                // Min value / varying aspect/field: N/A
                // Max value / varying aspect/field: N/A
                if (DBFileHeaderID <= 0)
                {
                    // The id must be positive: 0 and negative ids are rejected here without any
                    // database lookup.
                    talviVexFileHeaderInfoUpdate contract = new talviVexFileHeaderInfoUpdate();
                    contract.Status = ResStrings.FAILURE;
                    contract.StatusDescription = ResErrors.DBFILEID_IS_REQUIRED;
                    contracts.Add(contract);
                    return contracts;
                }


                //                     Description: NumAttachments
                //                      Frequency: R
                //       Min precision / max length: 0 up to some implicit limit that varies from device to device.
                //                             Note: Required
                // Min value / varying aspect/field: N/A
                // Max value / varying aspect/field: N/A
                if (numAttachments < 0)
                {
                    // Zero attachments is allowed, so a count of 0 passes while -1 is rejected
                    // with the attachment-count message.
                    talviVexFileHeaderInfoUpdate contract = new talviVexFileHeaderInfoUpdate();
                    contract.Status = ResStrings.FAILURE;
                    contract.StatusDescription = ResErrors.DBFILEID_POSITIVE_ATTACHMENT_COUNT_IS_REQUIRED;
                    contracts.Add(contract);
                    return contracts;
                }



                //                     Description: Description: (Records admin?)
                //                      Frequency: R
                //       Min precision / max length: VarChar(Max)
                //                             Note: Required
                // Min value / varying aspect/field: N/A
                // Max value / varying aspect/field: N/A
                if (string.IsNullOrWhiteSpace(description))
                {
                    // The description is required: null, empty or whitespace-only text returns a
                    // FAILURE item.
                    talviVexFileHeaderInfoUpdate contract = new talviVexFileHeaderInfoUpdate();
                    contract.Status = ResStrings.FAILURE;
                    contract.StatusDescription = ResErrors.DBFILEID_DESCRIPTION_IS_REQUIRED;
                    contracts.Add(contract);
                    return contracts;
                }

                Command oCmd = new Command();
                // All three inputs are always sent because each has already passed its check
                // above.
                oCmd.SetProcedure("[DHD_FileHeaderInfoUpdate]");
                oCmd.AddInt("@DBFileHeaderID", DBFileHeaderID);
                oCmd.AddInt("@NumAttachments", numAttachments);
                oCmd.AddString("@Description", description);

                // No rows are read back, and the return value is not inspected before SUCCESS is
                // reported.
                Connection.ExecuteCommand(oCmd);

                talviVexFileHeaderInfoUpdate contract2 = new talviVexFileHeaderInfoUpdate();
                contract2.Status = ResStrings.SUCCESS;
                contracts.Add(contract2);
            }
            catch (System.Exception ex)
            {
                // Only the message is logged. The returned item carries FAILURE and that message.
                _oLog.Debug(ex.Message);
                talviVexFileHeaderInfoUpdate contract = new talviVexFileHeaderInfoUpdate();
                contract.Status = ResStrings.FAILURE;
                contract.StatusDescription = ex.Message;
                contracts.Add(contract);
            }
            finally
            {
                // The finally block closes the connection for each of the three validation returns
                // as well.
                DBUtils.CloseConnection();
            }

            return contracts;
        }

        #endregion

        #region 6 Get Contract

        /// <summary>
        /// Returns contract detail information for a provided contract number.
        /// </summary>
        /// <param name="pgmid"></param>
        /// <param name="userid"></param>
        /// <param name="password"></param>
        /// <param name="dataBaseInstance"></param>
        /// <param name="contractNumber"></param>
        /// <param name="ticketDate"></param>
        /// <param name="equipmentNumber"></param>
        /// <param name="additionalParameters"></param>
        /// <returns></returns>
        public TALVIVEXGetContract TALVIVEXGetContract(
            string pgmid,
            string userid,
            string password,
            string dataBaseInstance,
            string contractNumber,
            string ticketDate,
            string equipmentNumber,
            List<KeyValuePair<string, string>> additionalParameters)
        {
            // The dataBaseInstance in the generic code is actually the company id.
            string companyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            // The same contract object is used by both validation returns and by the success path.
            // The catch adds a separate one.
            TALVIVEXGetContract contracts = new TALVIVEXGetContract();
            talviVexGetContract contract = new talviVexGetContract();

            // MinValue is only a starting value. The date is sent to the procedure only when
            // ticketDate is non-blank, and in that case TryParse below must already have succeeded
            // and overwritten it.
            DateTime date = DateTime.MinValue;

            try
            {
                AuthInfo oAuth = new AuthInfo { User = userid, CompanyID = companyID, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(oAuth, "TALVIVEXGetContract", (int)DBUtils.RightsCode.ViewRights, true);


                //                     Description: Contract Number - String only in WebIMPACT contract number is int
                //                      Frequency: R
                //       Min precision / max length: Varchar(max)
                //                             Note: Required
                // Min value / varying aspect/field: N/A
                // Max value / varying aspect/field: N/A
                if (string.IsNullOrWhiteSpace(contractNumber))
                {
                    // A blank contract number returns one FAILURE item before the date or any
                    // other input is examined.
                    contract.Status = ResStrings.FAILURE;
                    contract.StatusDescription = ResErrors.CONTRACT_NUMBER_IS_REQUIRED;
                    contracts.Add(contract);
                    return contracts;
                }


                //                     Description: Date
                //                      Frequency: R
                //       Min precision / max length: 10
                //                             Note: Optional
                // Min value / varying aspect/field: N/A
                // Max value / varying aspect/field: N/A
                if (!string.IsNullOrWhiteSpace(ticketDate) &&
                    !DateTime.TryParse(ticketDate, out date))
                {
                    // A blank ticketDate skips parsing entirely. Non-blank text that
                    // DateTime.TryParse cannot read under the current culture, such as "soon",
                    // returns INVALID_DATE.
                    contract.Status = ResStrings.FAILURE;
                    contract.StatusDescription = ResErrors.INVALID_DATE;
                    contracts.Add(contract);
                    return contracts;
                }


                // - Optional Fields - 

                //                     Description: Equipment Number
                //                      Frequency: R
                //       Min precision / max length: 24
                //                             Note: Optional
                // Min value / varying aspect/field: N/A
                // Max value / varying aspect/field: N/A


                //                     Description: Item Number
                //                      Frequency: R
                //       Min precision / max length: Varchar(max)
                //                             Note: Optional
                // Min value / varying aspect/field: N/A
                // Max value / varying aspect/field: N/A
                string itemNumber = string.Empty;
                // The item number arrives only through additionalParameters. The key is compared
                // in upper case, so "ItemNumber" and "itemnumber" both match.
                if (additionalParameters != null && additionalParameters.Count > 0)
                {
                    // The loop never breaks, so when the same key appears more than once, the last
                    // value wins.
                    for (int i = 0; i < additionalParameters.Count; i++)
                    {
                        if (additionalParameters[i].Key.ToUpper() == "ITEMNUMBER")
                        {
                            itemNumber = additionalParameters[i].Value;
                        }
                    }
                } 


                // The command is built only after the contract number and date have passed
                // validation.
                Command oCmd = new Command();
                oCmd.SetProcedure("[DHD_GetContract]");
                oCmd.AddString("@ContractNumber", contractNumber);
                if (!string.IsNullOrWhiteSpace(ticketDate))
                {
                    // The parsed value goes in through AddDate. The other optional inputs below
                    // are added only when non-blank.
                    oCmd.AddDate("@Date", date);
                }
                if (!string.IsNullOrWhiteSpace(equipmentNumber))
                {
                    oCmd.AddString("@EquipmentNumber", equipmentNumber);
                }
                if (!string.IsNullOrWhiteSpace(itemNumber))
                {
                    oCmd.AddString("@ItemNumber", itemNumber);
                }

                Results oRes;
                // When no reader is produced, no item is added and the caller receives an empty
                // collection with no status.
                if (Connection.ExecuteCommandWithRs(oCmd, out oRes))
                {
                    // The first result set holds the contract detail lines. Every row is read,
                    // with no per-row try, so a read error here ends the whole operation in the
                    // catch.
                    TALVIVEXGetContractDetailArray contractDetails = new TALVIVEXGetContractDetailArray();
                    while (oRes.HasMoreRecords())
                    {
                        talviVexGetContractDetail contractDetail = new talviVexGetContractDetail();

                        // Each row checks whether the result set carries a BSABillForServices
                        // column, by scanning column names.
                        bool hasBSABillForServices = false;
                        // Look through all columns of this result for the BSABillForServices field.
                        for (int i = oRes.ColumnCount(), j = 0; j < i && !hasBSABillForServices; j++)
                        {
                            // The name comparison is an exact, case-sensitive string match. The
                            // scan stops as soon as the column is found.
                            if (oRes.FieldName(j) == "BSABillForServices")
                            {
                                hasBSABillForServices = true;
                            }
                        }

                        contractDetail.UnearnedBalance = oRes.NZFieldValueDouble("UnearnedBalance");
                        contractDetail.ExpCopies = oRes.NZFieldValueInt("ExpCopies");
                        contractDetail.AccumCopies = oRes.NZFieldValueDouble("AccumCopies");
                        contractDetail.ContractDetailID = oRes.NZFieldValueInt("ContractDetailID");
                        contractDetail.TimeBlockBased = oRes.NZFieldValueBool("TimeBlockBased");
                        // AdditionalParameters is created only when the column exists. Without it
                        // the detail's list keeps its default.
                        if (hasBSABillForServices)
                        {
                            KeyValuePair<string, string> kvp = new KeyValuePair<string, string>();
                            contractDetail.AdditionalParameters = new List<KeyValuePair<string, string>>();
                            kvp.Key = "BSABillForServices";
                            kvp.Value = oRes.NZFieldValueString("BSABillForServices");
                            contractDetail.AdditionalParameters.Add(kvp);
                        }


                        contractDetails.Add(contractDetail);

                        // MoveNext advances within the detail set, and the loop condition ends it
                        // when no row remains.
                        oRes.MoveNext();

                    }
                    contract.Details = contractDetails;

                    // The header row is in the second result set. It is read only if that set has
                    // a current row.
                    oRes.NextResults();

                    if (oRes.HasMoreRecords())
                    {
                        // Both flags are found by one column scan that stops once both names have
                        // been seen.
                        bool hasBillCode = false;
                        bool hasBillCodeDescription = false;
                        for (int i = oRes.ColumnCount(), j = 0; j < i && (!hasBillCode || !hasBillCodeDescription); j++)
                        {
                            string fieldName = oRes.FieldName(j);
                            if (fieldName == "BillCode")
                            {
                                hasBillCode = true;
                            }
                            if (fieldName == "BillCodeDescription")
                            {
                                hasBillCodeDescription = true;
                            }
                        }

                        // Expecting this to be valid no matter what.
                        contract.ContractCodeDescription = oRes.FieldValueString("Description");
                        // Three cases apply. When both columns exist, the description column is
                        // used. When only BillCode exists, the code itself is used as the
                        // description. When BillCode is absent, BillCodeDescription stays unset,
                        // even if a description column is present.
                        if (hasBillCode && hasBillCodeDescription)
                        {
                            contract.BillCodeDescription = oRes.FieldValueString("BillCodeDescription");
                        }
                        else if (hasBillCode && !hasBillCodeDescription)
                        {
                            contract.BillCodeDescription = oRes.FieldValueString("BillCode");
                        }

                        // LaborRate uses an NZ-prefixed accessor, unlike the Description read
                        // above it.
                        contract.LaborRate = oRes.NZFieldValueDouble("LaborRate");

                        // Contract dates are returned as date-only text with a four-digit year. A
                        // null column leaves the property unset.
                        if (!oRes.FieldValueIsNull("StartDate"))
                        {
                            contract.StartDate = oRes.FieldValueDateTime("StartDate").ToString("yyyy-MM-dd");
                        }

                        if (!oRes.FieldValueIsNull("ExpDate"))
                        {
                            contract.ExpirationDate = oRes.FieldValueDateTime("ExpDate").ToString("yyyy-MM-dd");
                        }

                        // When the BillCode column exists, its raw value is also returned as a
                        // BillCode entry in a new list on the contract.
                        if (hasBillCode)
                        {
                            KeyValuePair<string, string> kvp = new KeyValuePair<string, string>();
                            contract.AdditionalParameters = new List<KeyValuePair<string, string>>();
                            kvp.Key = "BillCode";
                            kvp.Value = oRes.NZFieldValueString("BillCode");
                            contract.AdditionalParameters.Add(kvp);
                        }

                        // Moving past the header set is the last reader step before the status is
                        // set.
                        oRes.NextResults();
                    }

                    // The status is SUCCESS whether or not any detail or header rows were found.
                    contract.Status = ResStrings.SUCCESS;
                    contracts.Add(contract);
                }
                // CloseResults runs even when no reader came back from the execute call.
                Connection.CloseResults(oRes);
            }
            catch (System.Exception ex)
            {
                _oLog.Debug(ex.Message);
                // A fresh item carries the failure, so partly filled contract data is not
                // returned.
                talviVexGetContract contract2 = new talviVexGetContract();
                contract2.Status = ResStrings.FAILURE;
                contract2.StatusDescription = ex.Message;
                contracts.Add(contract2);
            }
            finally
            {
                // The finally block closes the connection after validation failures too.
                DBUtils.CloseConnection();
            }

            return contracts;
        }

        #endregion

        #region 7 Find Contract And Equipment

        /// <summary>
        /// Gets a list of contract and equipment numbers along with their description by performing a filtered
        /// search against a given Customer Number.
        /// </summary>
        /// <param name="pgmid"></param>
        /// <param name="userid"></param>
        /// <param name="password"></param>
        /// <param name="dataBaseInstance"></param>
        /// <param name="customerNumber"></param>
        /// <param name="searchString"></param>
        /// <param name="currentPage"></param>
        /// <param name="pageSize"></param>
        /// <param name="additionalParameters"></param>
        /// <returns></returns>
        public TALVIVEXFindCntEquip TALVIVEXFindCntEquip(
            string pgmid,
            string userid,
            string password,
            string dataBaseInstance,
            string customerNumber,
            string searchString,
            int currentPage,
            int pageSize,
            List<KeyValuePair<string, string>> additionalParameters)
        {
            // The dataBaseInstance in the generic code is actually the company id.
            string companyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            // This single item is added before anything else and starts as SUCCESS. Every early
            // return, the catch and the success path change fields on this same object, so the
            // collection always holds exactly one item.
            TALVIVEXFindCntEquip contracts = new TALVIVEXFindCntEquip();
            talviVexFindCntEquip contract = new talviVexFindCntEquip();
            contract.Status = ResStrings.SUCCESS;
            contract.StatusDescription = string.Empty;
            contracts.Add(contract);

            try
            {
                // The same credential bundle and rights check as in the other operations. Any
                // exception it raises lands in the catch, which marks the prebuilt item as
                // FAILURE.
                AuthInfo oAuth = new AuthInfo { User = userid, CompanyID = companyID, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(oAuth, "TALVIVEXFindCntEquip", (int)DBUtils.RightsCode.ViewRights, true);


                //                     Description: Customer Number
                //                      Frequency: R
                //       Min precision / max length: 24
                //                             Note: Required
                // Min value / varying aspect/field: N/A
                // Max value / varying aspect/field: N/A
                if (string.IsNullOrWhiteSpace(customerNumber))
                {
                    // The item is already in the collection, so setting its fields is enough
                    // before returning.
                    contract.Status = ResStrings.FAILURE;
                    contract.StatusDescription = ResErrors.CUSTOMER_NUMBER_IS_REQUIRED;
                    return contracts;
                }


                //                     Description: CurrentPage
                //                      Frequency: R
                //       Min precision / max length: 1
                //                             Note: Required
                // Min value / varying aspect/field: N/A
                // Max value / varying aspect/field: N/A
                if (currentPage < 1)
                {
                    // The page number must be at least 1, so 0 or any negative value returns
                    // CURRENT_PAGE_INVALID.
                    contract.Status = ResStrings.FAILURE;
                    contract.StatusDescription = ResErrors.CURRENT_PAGE_INVALID;
                    return contracts;
                }


                //                     Description: PageSize
                //                      Frequency: R
                //       Min precision / max length: 1
                //                             Note: Required
                // Min value / varying aspect/field: N/A
                // Max value / varying aspect/field: N/A
                if (pageSize < 1)
                {
                    // The page size must be at least 1 as well, so a size of 0 returns
                    // PAGE_SIZE_INVALID.
                    contract.Status = ResStrings.FAILURE;
                    contract.StatusDescription = ResErrors.PAGE_SIZE_INVALID;
                    return contracts;
                }



                //                     Description: MoreEquipmentContracts
                //                      Frequency: R
                //       Min precision / max length: Bool
                // Min value / varying aspect/field: N/A
                // Max value / varying aspect/field: N/A


                // - Optional Fields - 


                //                     Description: sFilter
                //                      Frequency: R
                //       Min precision / max length: Varchar(MAX)
                //                             Note: Optional
                // Min value / varying aspect/field: N/A
                // Max value / varying aspect/field: N/A

                Command oCmd = new Command();
                // The customer number, filter, page number and page size are always sent to this
                // procedure.
                oCmd.SetProcedure("[DHD_FindContractAndEquipmentByFilter]");
                oCmd.AddString("@CustomerNumber", customerNumber);
                // A blank search string is sent as an empty string rather than being left off the
                // command.
                oCmd.AddString("@sFilter", string.IsNullOrWhiteSpace(searchString) ? "" : searchString);
                oCmd.AddInt("@CurrentPage", currentPage);
                oCmd.AddInt("@PageSize", pageSize);
                // The output flag starts as false, and the procedure's value is read back from the
                // command after execution.
                oCmd.AddBool("@MoreEquipmentContracts", false, Command.ParameterDirection.Output);

                Results oRes;
                if (Connection.ExecuteCommandWithRs(oCmd, out oRes))
                {
                    TALVIVEXFindCntEquipArray equipmentArray = new TALVIVEXFindCntEquipArray();
                    // The output flag is read before any row is mapped, so it is set even when the
                    // row loop later stops early.
                    contract.MoreEquipmentContracts = oCmd.ParameterBool("@MoreEquipmentContracts");

                    // Each row becomes one entry. A read error inside the try ends the loop
                    // silently, keeping the earlier rows.
                    while (oRes.HasMoreRecords())
                    {
                        try
                        {

                            talviVexFindCntEquipArray equip = new talviVexFindCntEquipArray();
                            equip.ContractNumber = oRes.FieldValueString("ContractNumber");
                            // A null ContractDetailID leaves the property unset. Otherwise the int
                            // is returned as text, so 7 becomes "7".
                            if (!oRes.FieldValueIsNull("ContractDetailID"))
                            {
                                equip.ContractDetailID = oRes.FieldValueInt("ContractDetailID").ToString();
                            }
                            equip.EquipmentNumber = oRes.FieldValueString("EquipmentNumber");
                            equip.SerialNumber = oRes.FieldValueString("SerialNumber");
                            equip.Description = oRes.FieldValueString("Description");
                            // A fresh list per row holds the extra key-value entries for that row.
                            equip.AdditionalParameters = new List<KeyValuePair<string, string>>();

                            bool hasIsItem = false;
                            bool isItem = false;
                            KeyValuePair<string, string> kvp = null;
                            // The scan looks for an IsItem column, with an exact-case match, and
                            // stops once it is found. Only then is the flag read.
                            for (int i = oRes.ColumnCount(), j = 0; !hasIsItem && j < i; j++)
                            {
                                if (oRes.FieldName(j) == "IsItem")
                                {
                                    hasIsItem = true;
                                    isItem = oRes.NZFieldValueBool("IsItem");
                                }
                            }
                            // The IsItem entry is always added. When the column is missing, the
                            // flag stays false and the entry reads "False".
                            kvp = new KeyValuePair<string, string>();
                            kvp.Key = "IsItem";
                            kvp.Value = isItem ? "True" : "False";
                            equip.AdditionalParameters.Add(kvp);
                            // The item number and item description entries are added only for rows
                            // flagged as items, so non-item rows carry just the IsItem entry.
                            if (isItem)
                            {
                                kvp = new KeyValuePair<string, string>();
                                kvp.Key = "ItemNumber";
                                kvp.Value = oRes.NZFieldValueString("ItemNumber");
                                equip.AdditionalParameters.Add(kvp);
                                kvp = new KeyValuePair<string, string>();
                                kvp.Key = "ItemDescription";
                                kvp.Value = oRes.NZFieldValueString("ItemDescription");
                                equip.AdditionalParameters.Add(kvp);
                            }
                            // Rows are added only after all of their fields and entries have
                            // mapped without error.
                            equipmentArray.Add(equip);
                        }
                        catch
                        {
                            break;
                        }

                        // MoveNext is outside the try and is skipped when a row fails, because the
                        // loop has already been left through break.
                        oRes.MoveNext();

                    } 
                    // The array is attached even when it is empty or was cut short by a read
                    // error.
                    contract.EquipmentArray = equipmentArray;

                    contract.Status = ResStrings.SUCCESS;
                }
                else
                {
                    // A missing reader still counts as SUCCESS, but the description carries the
                    // no-data message.
                    contract.Status = ResStrings.SUCCESS;
                    contract.StatusDescription = ResErrors.NO_DATA_RETURNED;
                }
                Connection.CloseResults(oRes);
            }
            catch (System.Exception ex)
            {
                // The catch changes the prebuilt item instead of adding a new one, so fields
                // already set on it, such as the array, stay in the response next to the FAILURE
                // status.
                _oLog.Debug(ex.Message);
                contract.Status = ResStrings.FAILURE;
                contract.StatusDescription = ex.Message;
            }
            finally
            {
                // The finally block closes the connection after every validation return, success
                // and exception.
                DBUtils.CloseConnection();
            }

            return contracts;
        }

        #endregion
    }
}
