/*
 * Serves a set of service operations that each authenticate a caller against a company database
 * and then do one job: list meters that are due for a customer, cancel a service call, report
 * whether a contact is enabled, start a full item list transfer to an FTP site, write a
 * base64-encoded file to a path, delete a file, or apply a batch of contract detail note adds,
 * edits and deletes. Every operation follows the same flow: resolve the database name, create a
 * response list holding one status item, build an AuthInfo, check rights, validate inputs with
 * early returns, then call SolmeNo helpers or the database. Exceptions are caught and turned into
 * a FAILURE status whose description is the exception message. Most operations close the shared
 * database connection in a finally block, while GetMeterDueList2 closes it at the end of its try
 * block and in its catch.
 */
namespace PriviLix.GARBERO.ESNService
{
    #region Namespace used

    using DG.DB;
    using SolmeNo;
    using SolmeNo.Resources;
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.IO;
    using System.Reflection;
    using System.ServiceModel;
    using System.Text;

    #endregion Namespace used

    /// <summary>
    /// This represents the Serialized  Service Contract for the ESN Service.
    /// </summary>
    public partial class SerializedContract : ISerializedContract
    {

        #region Methods

        /// <summary>
        /// Method to GetMeterDueList2
        /// </summary>
        public GetMeterDueList2 GetMeterDueList2(string pgmid, string userid, string password, string dataBaseInstance, string custid, DateTime begDate, DateTime endDate, List<KeyValuePair<string, string>> additionalParameters)
        {
            // A null, empty or whitespace dataBaseInstance falls back to the
            // DefaultDataBaseInstance app setting. The chosen name becomes the CompanyID of the
            // AuthInfo below, so it selects the database the rights check and the queries use.
            string database = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            // The response is a list wrapper that holds a single item. The item is added before it
            // is filled in, so every later assignment to getMeterDueList2Item shows up in the
            // returned list.
            GetMeterDueList2 getMeterDueList2List = new GetMeterDueList2();
            getMeterDueList2 getMeterDueList2Item = new getMeterDueList2();
            // The item starts as SUCCESS with an empty description. Any path that does not
            // overwrite these two fields therefore reports success.
            getMeterDueList2Item.Status = ResStrings.SUCCESS;
            getMeterDueList2Item.StatusDescription = string.Empty;
            getMeterDueList2List.Add(getMeterDueList2Item);
            try
            {
                //Begin: Build AuthObject
                SolmeNo.AuthInfo authObject = new SolmeNo.AuthInfo();
                // The AuthInfo carries the caller's own credentials and the resolved database.
                // Version is the fixed string "8.5.0" in every operation in this class.
                authObject.User = userid;
                authObject.CompanyID = database;
                authObject.Password = password;
                authObject.Version = "8.5.0";
                //End: Build AuthObject

                StringBuilder stringBuilderParameterErrors = new StringBuilder();

                //Begin: Validate rights for user name in company database
                SolmeNo.DBUtils.ValidateRights(authObject, MethodBase.GetCurrentMethod().Name, (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);
                //End: Validate rights for user name in company database

                //Begin: Validate customer number
                if (string.IsNullOrWhiteSpace(custid))
                {
                    // Errors are collected rather than returned one at a time, so the caller sees
                    // every bad parameter in one response. Each message is prefixed with a newline
                    // so that the messages stack on separate lines.
                    stringBuilderParameterErrors.Append(Environment.NewLine + ResErrors.CUSTOMER_NUMBER_IS_REQUIRED);
                }
                else if (!CustomerUtils.ValidateCustomerNumber(custid))
                {
                    // The customer lookup runs only when custid is not blank, so a blank number
                    // yields only the "required" message and never "not found".
                    stringBuilderParameterErrors.Append(Environment.NewLine + ResErrors.CUSTOMER_NOT_FOUND);
                }
                //End: Validate customer number

                //Begin: Validate Begin Date and End Date
                if (begDate == DateTime.MinValue || begDate == DateTime.MaxValue)
                {
                    // DateTime is a value type and cannot be null, so DateTime.MinValue and
                    // DateTime.MaxValue stand for a date that was not supplied. Each bound is
                    // checked on its own.
                    stringBuilderParameterErrors.Append(Environment.NewLine + ResErrors.METER_DUE_BEGIN_DATE_REQUIRED);
                }

                if (endDate == DateTime.MinValue || endDate == DateTime.MaxValue)
                {
                    stringBuilderParameterErrors.Append(Environment.NewLine + ResErrors.METER_DUE_END_DATE_REQUIRED);
                }
                //End:   Validate Begin Date and End Date

                //Begin: Return Errors
                if (stringBuilderParameterErrors.Length > 0)
                {
                    // For example, a blank custid together with a MinValue begDate gives
                    // AT_LEAST_ONE_MISSING_PARAMETER, then a newline and
                    // CUSTOMER_NUMBER_IS_REQUIRED, then a newline and
                    // METER_DUE_BEGIN_DATE_REQUIRED.
                    getMeterDueList2Item.Status = ResStrings.FAILURE;
                    getMeterDueList2Item.StatusDescription = ResErrors.AT_LEAST_ONE_MISSING_PARAMETER + stringBuilderParameterErrors.ToString();
                    return getMeterDueList2List;
                }
                //End:   Return Errors

                //Begin: Validate Additional Parameters
                bool IsRequired = false, IsEstimated = false, IsService = false;
                // A null or empty list leaves all three flags false.
                if (additionalParameters != null && additionalParameters.Count > 0)
                {
                    for (int i = 0; i < additionalParameters.Count; i++)
                    {
                        // Keys are matched without regard to case through ToUpper. Only the exact
                        // value "1" sets a flag to true, so values such as "true" or "yes" give
                        // false. When a key appears more than once, the last entry wins. A null
                        // Key throws, and the catch below turns that into a FAILURE.
                        switch (additionalParameters[i].Key.ToUpper())
                        {
                            case "ISREQUIRED":
                                IsRequired = additionalParameters[i].Value == "1";
                                break;
                            case "ISESTIMATED":
                                IsEstimated = additionalParameters[i].Value == "1";
                                break;
                            case "ISSERVICE":
                                IsService = additionalParameters[i].Value == "1";
                                break;
                        }
                    }
                }
                //End: Validate Additional Parameters

                SolmeNo.MeterDueSummary oMeterDueSummary = (new SolmeNo.ESN_Meter()).GetMeterDueList(custid, begDate, endDate);

                // An empty result is not an error: Status stays SUCCESS and the description
                // carries NO_DATA_RETURNED, with no CustomerList assigned.
                if (oMeterDueSummary.Details == null || oMeterDueSummary.Details.Length == 0)
                {
                    getMeterDueList2Item.Status = ResStrings.SUCCESS;
                    getMeterDueList2Item.StatusDescription = ResErrors.NO_DATA_RETURNED;
                }
                else {
                    // Converts the three-level summary into the response shape: customers contain
                    // equipment, and equipment contains meters. Each level is built only when its
                    // child array is non-empty.
                    MDL2_CustomerList createCustomerList = new MDL2_CustomerList();
                    foreach (MeterDueCustomerDetail customerDetail in oMeterDueSummary.Details)
                    {
                        MDL2_Customer newCustomer = new MDL2_Customer();
                        newCustomer.Number = customerDetail.CustomerNumber;
                        newCustomer.Name = customerDetail.CustomerName;
                        createCustomerList.Add(newCustomer);
                        // A customer whose Details array is null or empty is still added to the
                        // list, but its EquipmentList is never assigned.
                        if (customerDetail.Details != null && customerDetail.Details.Length > 0)
                        {
                            MDL2_EquipmentList creatEquipmentList = new MDL2_EquipmentList();
                            foreach (MeterDueEquipmentDetail equipmentDetail in customerDetail.Details)
                            {
                                MDL2_Equipment newEquipment = new MDL2_Equipment();
                                newEquipment.AssetID = equipmentDetail.EquipmentNumber;
                                // AssetID and AuxiliaryID are both filled from EquipmentNumber.
                                newEquipment.AuxiliaryID = equipmentDetail.EquipmentNumber;
                                newEquipment.Model = equipmentDetail.Model;
                                newEquipment.SerialNumber = equipmentDetail.SerialNumber;
                                // Equipment with no meter details is still added to the list, but
                                // its MeterList is never assigned.
                                if (equipmentDetail.Details != null && equipmentDetail.Details.Length > 0)
                                {
                                    MDL2_MeterList createMeterList = new MDL2_MeterList();
                                    foreach (MeterDueDetail meterDetail in equipmentDetail.Details)
                                    {
                                        MDL2_Meter newMeter = new MDL2_Meter();
                                        newMeter.MeterCode = meterDetail.MeterType;
                                        newMeter.MeterDescription = meterDetail.MeterDescription;
                                        // The response's PreviousMeterRead comes from
                                        // LastMeterDisplay, and PreviousMeterDate comes from
                                        // LastMeterDate.
                                        newMeter.PreviousMeterRead = meterDetail.LastMeterDisplay;
                                        newMeter.PreviousMeterDate = meterDetail.LastMeterDate;
                                        newMeter.MeterDueDate = meterDetail.MeterDueDate;
                                        createMeterList.Add(newMeter);
                                    }
                                    newEquipment.MeterList = createMeterList;
                                }
                                creatEquipmentList.Add(newEquipment);
                            }
                            newCustomer.EquipmentList = creatEquipmentList;
                        }
                    }
                    getMeterDueList2Item.CustomerList = createCustomerList;
                }
                // On the normal path the connection is closed here. On the exception path the
                // catch closes it.
                SolmeNo.DBUtils.CloseConnection();
            }
            catch (Exception ex)
            {
                // The exception message is written to the debug log and also returned to the
                // caller as StatusDescription.
                _oLog.Debug(ex.Message);
                SolmeNo.DBUtils.CloseConnection();
                getMeterDueList2Item.Status = ResStrings.FAILURE;
                getMeterDueList2Item.StatusDescription = ex.Message;
            }
            return getMeterDueList2List;
        }
        
        /// <summary>
        /// Method to ZENDAVIACancelServiceCall
        /// </summary>
        public ZENDAVIACancelServiceCall ZENDAVIACancelServiceCall(string pgmid, string userid, string password, string dataBaseInstance, string callNumber, string cancelCode, string cancelDescription, DateTime? closeDate, List<KeyValuePair<string, string>> additionalParameters)
        {
            // Uses the same fallback to the DefaultDataBaseInstance app setting as the other
            // operations.
            string database = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            ZENDAVIACancelServiceCall zendaViaCancelServiceCallList = new ZENDAVIACancelServiceCall();
            // This operation's single status item is a CancelCallResponse, added to the list
            // before it is filled in.
            CancelCallResponse oCancelCallResponse = new CancelCallResponse();
            zendaViaCancelServiceCallList.Add(oCancelCallResponse);
            try
            {
                //Begin: Build AuthObject
                SolmeNo.AuthInfo authObject = new SolmeNo.AuthInfo();
                authObject.User = userid;
                authObject.CompanyID = database;
                authObject.Password = password;
                authObject.Version = "8.5.0";
                //End: Build AuthObject

                //Begin: Validate rights for user name in company database
                SolmeNo.DBUtils.ValidateRights(authObject, MethodBase.GetCurrentMethod().Name, 1, true);
                //End: Validate rights for user name in company database

                //Begin: Validate input parameters
                if (string.IsNullOrWhiteSpace(callNumber))
                {
                    // The checks run in a fixed order and each one returns at once, so the caller
                    // learns only about the first problem. Validation continues in this order:
                    // call exists, current status, close date, cancel code, description.
                    oCancelCallResponse.Status = ResStrings.FAILURE;
                    oCancelCallResponse.StatusDescription = ResErrors.CALL_NUMBER_IS_REQUIRED;
                    return zendaViaCancelServiceCallList;
                }

                // These sentinels survive when the query returns nothing. The -1 in intCallID is
                // what the "not found" test below detects.
                int intCallID = -1;
                DateTime dtCreateDate = DateTime.MinValue;
                string strStatus = string.Empty;

                SQLString sqlStringCall = new SQLString();

                // The call number is bound as a parameter through addString, not concatenated into
                // the SQL text.
                sqlStringCall.Append("SELECT CallID, CreateDate, Status FROM SCCalls WHERE CallNumber = [@CallNumber]");
                sqlStringCall.addString("@CallNumber", callNumber);

                Results oResults = null;
                // The fields are read only when the call reports a result set. NZFieldValue
                // readers are used, and Status is trimmed so it can be compared with the
                // one-letter codes below.
                if (Connection.ExecuteSQLStringWithRs(sqlStringCall, out oResults))
                {
                    intCallID = oResults.NZFieldValueInt("CallID");
                    dtCreateDate = oResults.NZFieldValueDateTime("CreateDate");
                    strStatus = oResults.NZFieldValueString("Status").Trim();
                }

                // Any ID below 1 counts as not found. This covers the -1 sentinel left when no row
                // was returned.
                if (intCallID < 1)
                {
                    oCancelCallResponse.Status = ResStrings.FAILURE;
                    oCancelCallResponse.StatusDescription = ResErrors.CALL_NUMBER_NOT_FOUND;
                    return zendaViaCancelServiceCallList;
                }

                // A call whose status is already "X" is reported as SUCCESS with
                // CALL_ALREADY_CANCELED. Repeating a cancel therefore does not fail, and this
                // check comes before the close date checks, so it needs no close date.
                if ("X".Equals(strStatus))
                {
                    oCancelCallResponse.Status = ResStrings.SUCCESS;
                    oCancelCallResponse.StatusDescription = ResErrors.CALL_ALREADY_CANCELED;
                    return zendaViaCancelServiceCallList;
                }

                // Apart from the "X" case above, only calls with status "P", "D", "S" or "H" may
                // be cancelled. Any other status, including an empty one, is rejected.
                if (!"P".Equals(strStatus) && !"D".Equals(strStatus) && !"S".Equals(strStatus) && !"H".Equals(strStatus))
                {
                    oCancelCallResponse.Status = ResStrings.FAILURE;
                    oCancelCallResponse.StatusDescription = ResErrors.CALL_STATUS_INVALID_FOR_CANCEL;
                    return zendaViaCancelServiceCallList;
                }

                // A missing close date and DateTime.MinValue are both treated as not supplied.
                if (!closeDate.HasValue || closeDate.Value == DateTime.MinValue)
                {
                    oCancelCallResponse.Status = ResStrings.FAILURE;
                    oCancelCallResponse.StatusDescription = ResErrors.CLOSE_DATE_REQUIRED;
                    return zendaViaCancelServiceCallList;
                }

                // The close date may not be earlier than the call's create date
                DateTime closeDt = closeDate.Value.Date;
                // Only the date parts are compared, so the time of day is ignored. A close date on
                // the same day as the create date passes even when its time is earlier.
                DateTime compareDate = dtCreateDate.Date;

                if (closeDt.CompareTo(compareDate) < 0)
                {
                    oCancelCallResponse.Status = ResStrings.FAILURE;
                    oCancelCallResponse.StatusDescription = ResErrors.CLOSE_DATE_BEFORE_CREATE_DATE;
                    return zendaViaCancelServiceCallList;
                }

                int intCancelCodeID = 0;
                // This uses IsNullOrEmpty, so a whitespace-only code passes this test and is then
                // rejected by the lookup below if no such code exists.
                if (string.IsNullOrEmpty(cancelCode))
                {
                    oCancelCallResponse.Status = ResStrings.FAILURE;
                    oCancelCallResponse.StatusDescription = ResErrors.CANCEL_CODE_REQUIRED;
                    return zendaViaCancelServiceCallList;
                }

                // Looks up CancelCodeID in SCCancelCodes by its CancelCode. Any result below 1 is
                // reported as CANCEL_CODE_NOT_FOUND.
                intCancelCodeID = SolmeNo.Utils.getIDFromNumber("SCCancelCodes", "CancelCodeID", "CancelCode", cancelCode);
                if (intCancelCodeID < 1)
                {
                    oCancelCallResponse.Status = ResStrings.FAILURE;
                    oCancelCallResponse.StatusDescription = ResErrors.CANCEL_CODE_NOT_FOUND;
                    return zendaViaCancelServiceCallList;
                }

                // The description is checked last, after both database lookups have succeeded.
                if (string.IsNullOrWhiteSpace(cancelDescription))
                {
                    oCancelCallResponse.Status = ResStrings.FAILURE;
                    oCancelCallResponse.StatusDescription = ResErrors.CANCEL_DESCRIPTION_REQUIRED;
                    return zendaViaCancelServiceCallList;
                }
                //End: Validate input parameters

                SolmeNo.ServiceUtils.Cancel(userid, intCallID, intCancelCodeID, closeDate.Value, cancelDescription);

                // Reaching this line means ServiceUtils.Cancel returned without throwing. It was
                // given the full closeDate value, time included, not the truncated closeDt used
                // only for the comparison.
                oCancelCallResponse.Status = ResStrings.SUCCESS;
                oCancelCallResponse.StatusDescription = string.Empty;

            }
            catch (Exception ex)
            {
                SolmeNo.DBUtils.CloseConnection();
                oCancelCallResponse.Status = ResStrings.FAILURE;
                oCancelCallResponse.StatusDescription = ex.Message;
                _oLog.Debug(ex.Message);
            }
            finally
            {
                // The finally block runs on every path, including each early return above, so the
                // connection is closed whenever the method leaves.
                SolmeNo.DBUtils.CloseConnection();
            }
            return zendaViaCancelServiceCallList;
        }
        
        /// <summary>
        /// Method to TALVIVEXGetContactEnableForEInfo
        /// </summary>
        public TALVIVEXGetContactEnableForEInfo TALVIVEXGetContactEnableForEInfo(string pgmid, string userid, string password, string dataBaseInstance, string contactNumber, string customerNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            // Uses the same fallback to the DefaultDataBaseInstance app setting as the other
            // operations.
            string database = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            TALVIVEXGetContactEnableForEInfo talviVexGetContactEnableForEInfoList = new TALVIVEXGetContactEnableForEInfo();
            talviVexGetContactEnableForEInfo talviVexGetContactEnableForEInfoItem = new talviVexGetContactEnableForEInfo();
            talviVexGetContactEnableForEInfoList.Add(talviVexGetContactEnableForEInfoItem);
            try
            {
                //Begin: Build AuthObject
                SolmeNo.AuthInfo authObject = new SolmeNo.AuthInfo();
                authObject.User = userid;
                authObject.CompanyID = database;
                authObject.Password = password;
                authObject.Version = "8.5.0";
                //End: Build AuthObject

                //Begin: Validate rights for user name in company database
                SolmeNo.DBUtils.ValidateRights(authObject, MethodBase.GetCurrentMethod().Name, (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);
                //End: Validate rights for user name in company database

                //Begin: Validate Customer Number
                if (string.IsNullOrWhiteSpace(contactNumber) || string.IsNullOrWhiteSpace(customerNumber))
                {
                    // Both numbers are required, and either one missing gives the same generic
                    // message without naming which one.
                    talviVexGetContactEnableForEInfoItem.Status = ResStrings.FAILURE;
                    talviVexGetContactEnableForEInfoItem.StatusDescription = ResErrors.AT_LEAST_ONE_MISSING_PARAMETER;
                    return talviVexGetContactEnableForEInfoList;
                }
                // The contact is checked before the customer, so if both are unknown only
                // CONTACT_NOT_FOUND is returned.
                if (!CustomerUtils.ContactExists(contactNumber))
                {
                    talviVexGetContactEnableForEInfoItem.Status = ResStrings.FAILURE;
                    talviVexGetContactEnableForEInfoItem.StatusDescription = ResErrors.CONTACT_NOT_FOUND;
                    return talviVexGetContactEnableForEInfoList;
                }
                if (!CustomerUtils.CustomerExists(customerNumber))
                {
                    talviVexGetContactEnableForEInfoItem.Status = ResStrings.FAILURE;
                    talviVexGetContactEnableForEInfoItem.StatusDescription = ResErrors.CUSTOMER_NOT_FOUND;
                    return talviVexGetContactEnableForEInfoList;
                }
                //End: Validate Customer Number  

                //Begin: Execute Stored Procedure DHD_GetContactEnableForEInfo
                Command commandDHD_GetContactEnableForEInfo = new Command();
                // The stored procedure receives the contact and customer numbers as string
                // parameters and is expected to return an IsEnabled column.
                commandDHD_GetContactEnableForEInfo.SetProcedure("[DHD_GetContactEnableForEInfo]");
                commandDHD_GetContactEnableForEInfo.AddString("@ContactNumber", contactNumber);
                commandDHD_GetContactEnableForEInfo.AddString("@CustomerNumber", customerNumber);

                Results rs;
                // When the call yields a result set, IsEnabled is read as a bool and the status
                // becomes SUCCESS. Otherwise the item reports FAILURE with NO_DATA_RETURNED, and
                // that text is logged.
                if (Connection.ExecuteCommandWithRs(commandDHD_GetContactEnableForEInfo, out rs))
                {                    
                    talviVexGetContactEnableForEInfoItem.IsEnabled = rs.FieldValueBool("IsEnabled");
                    talviVexGetContactEnableForEInfoItem.Status = ResStrings.SUCCESS;
                    talviVexGetContactEnableForEInfoItem.StatusDescription = string.Empty;
                }
                else
                {
                    talviVexGetContactEnableForEInfoItem.Status = ResStrings.FAILURE;
                    talviVexGetContactEnableForEInfoItem.StatusDescription = ResErrors.NO_DATA_RETURNED;
                    _oLog.Debug(talviVexGetContactEnableForEInfoItem.StatusDescription);
                }
                //End: Execute Stored Procedure DHD_GetContactEnableForEInfo
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                talviVexGetContactEnableForEInfoItem.Status = ResStrings.FAILURE;
                talviVexGetContactEnableForEInfoItem.StatusDescription = ex.Message;
            }
            finally
            {
                // Closes the connection on every exit path, including the validation returns.
                SolmeNo.DBUtils.CloseConnection();
            }
            return talviVexGetContactEnableForEInfoList;
        }
        
        /// <summary>
        /// Method to ZENDAVIAGetFullItemList
        /// </summary>
        public ZENDAVIAGetFullItemList ZENDAVIAGetFullItemList(string pgmid, string userid, string password, string dataBaseInstance, string ftpSite, string filename, string ftpFilePath, string ftpLogin, string ftpPassword, List<KeyValuePair<string, string>> additionalParameters)
        {
            // Uses the same fallback to the DefaultDataBaseInstance app setting as the other
            // operations.
            string database = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            ZENDAVIAGetFullItemList zendaViaGetFullItemListList = new ZENDAVIAGetFullItemList();
            zendaViaGetFullItemList zendaViaGetFullItemListItem = new zendaViaGetFullItemList();
            zendaViaGetFullItemListList.Add(zendaViaGetFullItemListItem);
            try
            {
                //Begin: Build AuthObject
                SolmeNo.AuthInfo authObject = new SolmeNo.AuthInfo();
                authObject.User = userid;
                authObject.CompanyID = database;
                authObject.Password = password;
                authObject.Version = "8.5.0";
                //End: Build AuthObject

                //Begin: Validate rights for user name in company database
                SolmeNo.DBUtils.ValidateRights(authObject, MethodBase.GetCurrentMethod().Name, (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);
                //End: Validate rights for user name in company database

                //Begin: Validate Parameters
                if (string.IsNullOrWhiteSpace(ftpSite))
                {
                    // All five FTP inputs are required and are checked in order: site, filename,
                    // path, login, password. Each failure returns at once and also clears
                    // _Filename, so no filename is reported back on a validation error.
                    zendaViaGetFullItemListItem._Status = ResStrings.FAILURE;
                    zendaViaGetFullItemListItem._StatusDescription = ResErrors.FTP_SITE_IS_REQUIRED;
                    zendaViaGetFullItemListItem._Filename = string.Empty;
                    return zendaViaGetFullItemListList;
                }

                if (string.IsNullOrWhiteSpace(filename))
                {
                    zendaViaGetFullItemListItem._Status = ResStrings.FAILURE;
                    zendaViaGetFullItemListItem._StatusDescription = ResErrors.FILENAME_REQUIRED;
                    zendaViaGetFullItemListItem._Filename = string.Empty;
                    return zendaViaGetFullItemListList;
                }

                if (string.IsNullOrWhiteSpace(ftpFilePath))
                {
                    zendaViaGetFullItemListItem._Status = ResStrings.FAILURE;
                    zendaViaGetFullItemListItem._StatusDescription = ResErrors.FTP_FILE_PATH_REQUIRED;
                    zendaViaGetFullItemListItem._Filename = string.Empty;
                    return zendaViaGetFullItemListList;
                }

                if (string.IsNullOrWhiteSpace(ftpLogin))
                {
                    zendaViaGetFullItemListItem._Status = ResStrings.FAILURE;
                    zendaViaGetFullItemListItem._StatusDescription = ResErrors.FTP_LOGIN_IS_REQUIRED;
                    zendaViaGetFullItemListItem._Filename = string.Empty;
                    return zendaViaGetFullItemListList;
                }

                if (string.IsNullOrWhiteSpace(ftpPassword))
                {
                    zendaViaGetFullItemListItem._Status = ResStrings.FAILURE;
                    zendaViaGetFullItemListItem._StatusDescription = ResErrors.FTP_PASS_IS_REQUIRED;
                    zendaViaGetFullItemListItem._Filename = string.Empty;
                    return zendaViaGetFullItemListList;
                }
                //End: Validate Parameters

                ZENDAVIAGetFullItemListStatusResponse zendaViaGetFullItemListStatus = SolmeNo.ItemUtils.ZENDAVIAGetFullItemList(ftpSite, filename, ftpFilePath, ftpLogin, ftpPassword);
                // The transfer itself is done by ItemUtils. Its IsSuccess flag becomes SUCCESS or
                // FAILURE, and its message and filename are passed through unchanged.
                zendaViaGetFullItemListItem._Status = zendaViaGetFullItemListStatus.IsSuccess ? ResStrings.SUCCESS : ResStrings.FAILURE;
                zendaViaGetFullItemListItem._StatusDescription = zendaViaGetFullItemListStatus.ResponseMessage;
                zendaViaGetFullItemListItem._Filename = zendaViaGetFullItemListStatus.Filename;
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                zendaViaGetFullItemListItem._Status = ResStrings.FAILURE;
                zendaViaGetFullItemListItem._StatusDescription = ex.Message;
            }
            finally
            {
                // Closes the connection on every exit path, including the validation returns.
                SolmeNo.DBUtils.CloseConnection();
            }
            return zendaViaGetFullItemListList;
        }
                
        /// <summary>
        /// Method to TALVIVEXMoveFile
        /// </summary>
        public TALVIVEXMoveFile TALVIVEXMoveFile(string pgmid, string userid, string password, string dataBaseInstance, string Path, string File, List<KeyValuePair<string, string>> additionalParameters)
        {
            // Uses the same fallback to the DefaultDataBaseInstance app setting as the other
            // operations.
            string database = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            TALVIVEXMoveFile talviVexMoveFileList = new TALVIVEXMoveFile();
            talviVexMoveFile talviVexMoveFileItem = new talviVexMoveFile();
            talviVexMoveFileList.Add(talviVexMoveFileItem);
            try
            {
                //Begin: Build AuthObject
                SolmeNo.AuthInfo authObject = new SolmeNo.AuthInfo();
                authObject.User = userid;
                authObject.CompanyID = database;
                authObject.Password = password;
                authObject.Version = "8.5.0";
                //End: Build AuthObject

                //Begin: Validate rights for user name in company database
                SolmeNo.DBUtils.ValidateRights(authObject, MethodBase.GetCurrentMethod().Name, 1, true);
                //End: Validate rights for user name in company database

                //Begin: Validate Parameters
                if (string.IsNullOrWhiteSpace(Path) || string.IsNullOrWhiteSpace(File))
                {
                    // There is no return here. Control falls through to the finally and then to
                    // the final return, with this failure status.
                    talviVexMoveFileItem.Status = ResStrings.FAILURE;
                    talviVexMoveFileItem.StatusDescription = ResErrors.AT_LEAST_ONE_MISSING_PARAMETER;
                }
                else
                {
                    byte[] fileContents = null;
                    try
                    {
                        // The File parameter holds the base64-encoded file contents, not a file
                        // name. Input that is not valid base64 throws, and the catch below reports
                        // it as FILE_CONTENTS_NOT_DECODED.
                        fileContents = System.Convert.FromBase64String(File);
                    }
                    catch (Exception e)
                    {
                        talviVexMoveFileItem.Status = ResStrings.FAILURE;
                        // The resource text carries an [EXCEPTION] placeholder, which is replaced
                        // with the decoder's message.
                        talviVexMoveFileItem.StatusDescription = ResErrors.FILE_CONTENTS_NOT_DECODED.Replace("[EXCEPTION]", e.Message);
                        return talviVexMoveFileList;
                    }
                    //End: Validate Parameters  

                    try
                    {
                        // The type is fully qualified because the parameter named File hides
                        // System.IO.File inside this method. WriteAllBytes creates the file at
                        // Path, or overwrites it if it exists.
                        System.IO.File.WriteAllBytes(Path, fileContents);
                        talviVexMoveFileItem.Status = ResStrings.SUCCESS;
                        talviVexMoveFileItem.StatusDescription = string.Empty;
                    }
                    catch (Exception ex)
                    {
                        talviVexMoveFileItem.Status = ResStrings.FAILURE;
                        // FILE_NOT_CREATED has two placeholders: [FILESPEC] becomes the target
                        // path and [EXCEPTION] becomes the error text.
                        talviVexMoveFileItem.StatusDescription = ResErrors.FILE_NOT_CREATED.Replace("[FILESPEC]", Path).Replace("[EXCEPTION]", ex.Message);
                        _oLog.Debug(talviVexMoveFileItem.StatusDescription);
                        // Returning from inside the try still runs the outer finally, so the
                        // connection is closed here too.
                        return talviVexMoveFileList;
                    }

                }
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                talviVexMoveFileItem.Status = ResStrings.FAILURE;
                talviVexMoveFileItem.StatusDescription = ex.Message;
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }
            return talviVexMoveFileList;
        }
        
        /// <summary>
        /// Method to TALVIVEXDeleteFile
        /// </summary>
        public TALVIVEXDeleteFile TALVIVEXDeleteFile(string pgmid, string userid, string password, string dataBaseInstance, string Path, List<KeyValuePair<string, string>> additionalParameters)
        {
            // Uses the same fallback to the DefaultDataBaseInstance app setting as the other
            // operations.
            string database = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            TALVIVEXDeleteFile talviVexDeleteFileList = new TALVIVEXDeleteFile();
            talviVexDeleteFile talviVexDeleteFileItem = new talviVexDeleteFile();
            talviVexDeleteFileList.Add(talviVexDeleteFileItem);
            try
            {
                //Begin: Build AuthObject
                SolmeNo.AuthInfo authObject = new SolmeNo.AuthInfo();
                authObject.User = userid;
                authObject.CompanyID = database;
                authObject.Password = password;
                authObject.Version = "8.5.0";
                //End: Build AuthObject

                //Begin: Validate rights for user name in company database
                SolmeNo.DBUtils.ValidateRights(authObject, MethodBase.GetCurrentMethod().Name, 1, true);
                //End: Validate rights for user name in company database

                //Begin: Validate Parameters
                if (string.IsNullOrWhiteSpace(Path))
                {
                    // A blank path is reported with the generic missing-parameter message.
                    talviVexDeleteFileItem.Status = ResStrings.FAILURE;
                    talviVexDeleteFileItem.StatusDescription = ResErrors.AT_LEAST_ONE_MISSING_PARAMETER;
                }
                else if (!File.Exists(Path))
                {
                    // File.Exists also returns false when the path is invalid or cannot be
                    // accessed, so those cases are reported as FILE_NOT_FOUND as well.
                    talviVexDeleteFileItem.Status = ResStrings.FAILURE;
                    talviVexDeleteFileItem.StatusDescription = ResErrors.FILE_NOT_FOUND.Replace("[FILESPEC]", Path);
                }
                else
                {
                    try
                    {
                        // No parameter hides the File type in this method, so File here is
                        // System.IO.File.
                        File.Delete(Path);
                        talviVexDeleteFileItem.Status = ResStrings.SUCCESS;
                        talviVexDeleteFileItem.StatusDescription = string.Empty;
                    }
                    catch (Exception ex)
                    {
                        talviVexDeleteFileItem.Status = ResStrings.FAILURE;
                        // A failed delete is reported with the path and the exception text
                        // substituted into FILE_NOT_DELETED, and it is logged. The outer catch
                        // does not see it.
                        talviVexDeleteFileItem.StatusDescription = ResErrors.FILE_NOT_DELETED.Replace("[FILESPEC]", Path).Replace("[EXCEPTION]", ex.Message);
                        _oLog.Debug(ex.Message);
                    }
                }
                //End: Validate Parameters                          
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                talviVexDeleteFileItem.Status = ResStrings.FAILURE;
                talviVexDeleteFileItem.StatusDescription = ex.Message;
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }
            return talviVexDeleteFileList;
        }
        
        /// <summary>
        /// Method to TALVIVEXContractDetailsNoteDetails
        /// </summary>
        public TALVIVEXContractDetailsNoteDetails TALVIVEXContractDetailsNoteDetails(string pgmid, string userid, string password, string dataBaseInstance, DHD_AddContractDetailNoteDetails[] addNotesArray, DHD_EditContractDetailNoteDetails[] editNotesArrys, DHD_DeleteContractDetailNoteDetails[] deleteNotesArray, List<KeyValuePair<string, string>> additionalParameters)
        {
            // Uses the same fallback to the DefaultDataBaseInstance app setting as the other
            // operations.
            string database = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            TALVIVEXContractDetailsNoteDetails talviVexContractDetailsNoteDetailsList = new TALVIVEXContractDetailsNoteDetails();
            talviVexContractDetailsNoteDetails talviVexContractDetailsNoteDetailsItem = new talviVexContractDetailsNoteDetails();
            talviVexContractDetailsNoteDetailsList.Add(talviVexContractDetailsNoteDetailsItem);
            try
            {
                //Begin: Build AuthObject
                SolmeNo.AuthInfo authObject = new SolmeNo.AuthInfo();
                authObject.User = userid;
                authObject.CompanyID = database;
                authObject.Password = password;
                authObject.Version = "8.5.0";
                //End: Build AuthObject

                //Begin: Validate rights for user name in company database
                int intRequiredRights =(addNotesArray.Length == 0) ? 1 : 2; 
                // The rights level depends on the batch: 1 when there are no adds and 2 when at
                // least one note is added. An edit-only or delete-only batch therefore needs level
                // 1. A null array throws on Length, and the outer catch reports that as a FAILURE.
                SolmeNo.DBUtils.ValidateRights(authObject, MethodBase.GetCurrentMethod().Name, intRequiredRights, true);
                //End: Validate rights for user name in company database

                //Begin: Validate Parameter
                if (addNotesArray.Length == 0 && editNotesArrys.Length == 0 && deleteNotesArray.Length == 0)
                {
                    // When all three arrays are empty, the result is SUCCESS with
                    // NO_ACTIONS_TO_PERFORM and nothing is written.
                    talviVexContractDetailsNoteDetailsItem.Status = ResStrings.SUCCESS;
                    talviVexContractDetailsNoteDetailsItem.StatusDescription = ResErrors.NO_ACTIONS_TO_PERFORM;
                }
                else
                {
                    // Validation runs over every add, edit and delete before any database write.
                    // Problems are collected so the caller gets one list of all failing items.
                    StringBuilder parameterErrors = new StringBuilder();

                    string errorArrayPrefix = null;
                    int intItemCount = 1;

                    // Maps a note type ID to a flag. Whether a key is present decides if the user
                    // may use that type at all; the flag's value decides whether the note text is
                    // encrypted.
                    Dictionary<int, bool> permittedNoteTypeDictionary = EncryptionUtils.PermittedNoteTypes(userid);

                    //Begin: Validate Add Notes
                    errorArrayPrefix = "Add notes [###]: ";
                    // Item numbers are 1-based within each array. The second failing add, for
                    // example, is reported as "Add notes [2]: " followed by the message.
                    intItemCount = 1;
                    foreach (DHD_AddContractDetailNoteDetails oAddNote in addNotesArray)
                    {
                        // A note type that does not exist gives INVALID_NOTE_TYPE, and no
                        // permission check is made for that item.
                        if (!ServiceUtils.NoteTypeExists(oAddNote.NoteType))
                        {
                            parameterErrors.Append(Environment.NewLine + errorArrayPrefix.Replace("###", intItemCount.ToString()) + ResErrors.INVALID_NOTE_TYPE);
                        }
                        else
                        {
                            NoteEncryptionInfo oNoteEncryptionInfo = new NoteEncryptionInfo(oAddNote.NoteType, userid, permittedNoteTypeDictionary);
                            // determine if user is authorized to create/edit this note type
                            if (permittedNoteTypeDictionary.ContainsKey(oNoteEncryptionInfo.TypeID))
                            {
                                // If the key is present but its flag is false, the note passes
                                // validation unencrypted and no error is recorded.
                                if (permittedNoteTypeDictionary[oNoteEncryptionInfo.TypeID])
                                {
                                    NoteDetailEncryptor noteDetailEncryptorAdd = new NoteDetailEncryptor(oNoteEncryptionInfo);
                                    // The note is encrypted in place on the request object. The
                                    // insert loop below reads oAddNote.Note, so the encrypted text
                                    // is what gets stored.
                                    oAddNote.Note = noteDetailEncryptorAdd.Encrypt(oAddNote.Note);
                                }
                            }
                            else
                            {
                                // A type ID missing from the dictionary means the user may not
                                // create notes of this type.
                                parameterErrors.Append(Environment.NewLine + errorArrayPrefix.Replace("###", intItemCount.ToString()) + ResErrors.USER_NOT_AUTHORIZED_FOR_NOTE_TYPE);
                            }
                        }
                        intItemCount++;
                    }
                    //End: Validate Add Notes

                    //Begin: Validate Edit Notes
                    errorArrayPrefix = "Edit notes [###]: ";
                    intItemCount = 1;
                    // Edits follow the same numbering scheme as adds, with the prefix "Edit notes
                    // [###]: ".
                    foreach (DHD_EditContractDetailNoteDetails oWorkOrderEditNoteDetail in editNotesArrys)
                    {
                        if (!ServiceUtils.NoteTypeExists(oWorkOrderEditNoteDetail.NoteType))
                        {
                            parameterErrors.Append(Environment.NewLine + errorArrayPrefix.Replace("###", intItemCount.ToString()) + ResErrors.INVALID_NOTE_TYPE);
                        }
                        else
                        {
                            // validate access to edit previous note
                            NoteEncryptionInfo oNoteEncryptionInfoPrevious = new NoteEncryptionInfo(oWorkOrderEditNoteDetail.NoteDetailID);
                            // validate access to edit to new note type
                            NoteEncryptionInfo oNoteEncryptionInfoNew = new NoteEncryptionInfo(oWorkOrderEditNoteDetail.NoteType, userid, permittedNoteTypeDictionary);
                            // determine if user is authorized to create/edit both old note type and new one
                            if (permittedNoteTypeDictionary.ContainsKey(oNoteEncryptionInfoPrevious.TypeID) && permittedNoteTypeDictionary.ContainsKey(oNoteEncryptionInfoNew.TypeID))
                            {
                                // The type of the existing note, looked up by NoteDetailID, and
                                // the requested new type must both be in the dictionary.
                                // Encryption then depends only on the new type's flag.
                                if (permittedNoteTypeDictionary[oNoteEncryptionInfoNew.TypeID])
                                {
                                    NoteDetailEncryptor noteDetailEncryptorEdit = new NoteDetailEncryptor(oNoteEncryptionInfoNew);
                                    oWorkOrderEditNoteDetail.Note = noteDetailEncryptorEdit.Encrypt(oWorkOrderEditNoteDetail.Note);
                                }
                            }
                            else
                            {
                                parameterErrors.Append(Environment.NewLine + errorArrayPrefix.Replace("###", intItemCount.ToString()) + ResErrors.USER_NOT_AUTHORIZED_FOR_NOTE_TYPE);
                            }
                        }
                        intItemCount++;
                    }
                    //End: Validate Edit Notes

                    //Begin: Validate Delete Notes
                    errorArrayPrefix = "Delete notes [###]: ";
                    intItemCount = 1;
                    foreach (DHD_DeleteContractDetailNoteDetails oWorkOrderDeleteNoteDetail in deleteNotesArray)
                    {
                        const int NO_NOTE_TYPE_ID = -1;
                        // For deletes, the type is taken from the stored note through its
                        // NoteDetailID, because the delete request carries no type.
                        NoteEncryptionInfo oNoteEncryptionInfo = new NoteEncryptionInfo(oWorkOrderDeleteNoteDetail.NoteDetailID);
                        // validate access to delete note; user is not authorized if TypeID is not in permitted types and permitted type is required (type is [NoteType] has an Enc Type, not -1)
                        if (!permittedNoteTypeDictionary.ContainsKey(oNoteEncryptionInfo.TypeID) && oNoteEncryptionInfo.TypeID > NO_NOTE_TYPE_ID)
                        {
                            // A TypeID of -1 is allowed through even when it is not in the
                            // dictionary. A TypeID of 5 that is missing from the dictionary is
                            // rejected.
                            parameterErrors.Append(Environment.NewLine + errorArrayPrefix.Replace("###", intItemCount.ToString()) + ResErrors.USER_NOT_AUTHORIZED_FOR_NOTE_TYPE);
                        }
                        intItemCount++;
                    }
                    //End: Validate Delete Notes

                    if (parameterErrors.Length > 0)
                    {
                        // Any collected problem stops the whole batch before anything is written,
                        // and the lines are returned after "Parameter issues: ".
                        talviVexContractDetailsNoteDetailsItem.Status = ResStrings.FAILURE;
                        talviVexContractDetailsNoteDetailsItem.StatusDescription = "Parameter issues: " + parameterErrors.ToString();
                    }
                    else
                    {
                        // All adds, edits and deletes run inside one named transaction and are
                        // committed together at the end.
                        Connection.BeginTrans("TALVIVEXContractDetailsNoteDetails");
                        try
                        {
                            // In this phase the prefix has no placeholder. It and intItemCount
                            // only track which item is running, so a failure message can name it.
                            errorArrayPrefix = "Add notes";
                            intItemCount = 1;
                            foreach (DHD_AddContractDetailNoteDetails oAddNote in addNotesArray)
                            {
                                Command commandAdd = new Command();
                                commandAdd.SetProcedure("[DHD_AddContractDetailNoteDetail]");
                                commandAdd.AddInt("@ContractDetailID", oAddNote.ContractDetailID);
                                commandAdd.AddString("@Note", oAddNote.Note);
                                commandAdd.AddString("@NoteType", oAddNote.NoteType);
                                commandAdd.AddString("@CreatorID", userid);
                                commandAdd.AddString("@UpdatorID", userid);
                                // Stores the note text that was possibly encrypted during
                                // validation, with userid recorded as both creator and updator.
                                Connection.ExecuteCommand(commandAdd);
                                intItemCount++;
                            }

                            errorArrayPrefix = "Edit notes";
                            intItemCount = 1;
                            foreach (DHD_EditContractDetailNoteDetails oEditNote in editNotesArrys)
                            {
                                Command commandEdit = new Command();
                                commandEdit.SetProcedure("[DHD_EditContractDetailNoteDetail]");
                                // Updates the note by its ID, recording userid only as the
                                // updator.
                                commandEdit.AddInt("@NoteDetailID", oEditNote.NoteDetailID);
                                commandEdit.AddString("@Note", oEditNote.Note);
                                commandEdit.AddString("@NoteType", oEditNote.NoteType);
                                commandEdit.AddString("@UpdatorID", userid);
                                Connection.ExecuteCommand(commandEdit);
                                intItemCount++;
                            }

                            errorArrayPrefix = "Delete notes";
                            intItemCount = 1;
                            foreach (DHD_DeleteContractDetailNoteDetails oDeleteNote in deleteNotesArray)
                            {
                                Command commandDelete = new Command();
                                commandDelete.SetProcedure("[DHD_DeleteContractDetailNoteDetail]");
                                // Removes the note by its ID.
                                commandDelete.AddInt("@NoteDetailID", oDeleteNote.NoteDetailID);
                                Connection.ExecuteCommand(commandDelete);
                                intItemCount++;
                            }
                            // The commit is reached only after every command has run without
                            // throwing.
                            Connection.CommitTrans("TALVIVEXContractDetailsNoteDetails");
                            talviVexContractDetailsNoteDetailsItem.Status = ResStrings.SUCCESS;
                        }
                        catch (Exception ex)
                        {
                            Connection.RollbackTrans("TALVIVEXContractDetailsNoteDetails");
                            // After the rollback, the error is rethrown with its position. A
                            // failure on the third edit, for example, gives "Edit notes[3] : "
                            // followed by the message. The outer catch turns this into the FAILURE
                            // description.
                            throw new ApplicationException(errorArrayPrefix + "[" + intItemCount + "] : " + ex.Message);
                        }
                    }
                }                
            }
            catch (Exception ex)
            {
                // Any exception, whether from the rights check, the note helpers or the rethrown
                // transaction error, is logged and returned as the status description.
                _oLog.Debug(ex.Message);
                talviVexContractDetailsNoteDetailsItem.Status = ResStrings.FAILURE;
                talviVexContractDetailsNoteDetailsItem.StatusDescription = ex.Message;
            }
            finally
            {
                // Closes the connection on every exit path, whether the batch was committed,
                // rolled back or stopped during validation.
                SolmeNo.DBUtils.CloseConnection();
            }
            return talviVexContractDetailsNoteDetailsList;
        }
        #endregion Methods
    }
}
