/*
 * Exposes service operations that read customers, equipment and service-call notes and write audit
 * dates, device details and meter readings against the database instance chosen for each call.
 * Every operation follows the same shape: pick the company ID, build one result object whose
 * status starts as SUCCESS, check the caller's rights, do the work, and overwrite the status with
 * FAILURE and the exception message if anything throws. The finally block closes the shared
 * SolmeNo database connection on every path. The single result object is then added to an outer
 * collection-typed response, and that collection is what the caller receives.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// serialized Contract class for processing
    /// </summary>
    public partial class SerializedContract : ISerializedContract
    {
        #region "Implemented Interface Methods"

        /// <summary>
        /// Retrieves the data for GetCustomerWithKey
        /// </summary>
        /// <param name="pgmid"></param>
        /// <param name="userid"></param>
        /// <param name="password"></param>
        /// <param name="dataBaseInstance"></param>
        /// <param name="siteKey"></param>
        /// <returns></returns>
        public GetCustomerWithKey GetCustomerWithKey(string pgmid, string userid, string password, string dataBaseInstance,
                                                     List<KeyValuePair<string, string>> siteKey)
        {
            //Needs to be checked at the client. If the dB instance is null, then read from the config.
            string company_ID = string.IsNullOrWhiteSpace(dataBaseInstance)
                                    ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                                    : dataBaseInstance;

            // Outer response returned to the caller; it receives exactly one entry, the
            // status-bearing object below, which is added after the finally block so that both
            // success and failure outcomes are returned.
            GetCustomerWithKey _getCustomerWithKey = new GetCustomerWithKey();
            // Single result entry that carries Status, StatusDescription and the customer rows;
            // every branch below writes only to this object.
            getCustomerWithKey getCustomerWithKeyInterface = new getCustomerWithKey();

            //set success
            getCustomerWithKeyInterface.Status = SolmeNo.Resources.ResStrings.SUCCESS;
            // Status starts as SUCCESS, so a call that does no work reports success with an empty
            // customer array, for example a null or empty siteKey list.
            getCustomerWithKeyInterface.StatusDescription = string.Empty;

            //process
            try
            {
                // Credentials are packed into an AuthInfo for ValidateRights; because this happens
                // inside the try, any exception ValidateRights raises becomes a FAILURE result
                // carrying its message rather than a fault to the caller.
                SolmeNo.AuthInfo authInfo = new SolmeNo.AuthInfo();
                authInfo.User = userid;
                authInfo.CompanyID = company_ID;
                authInfo.Password = password;
                // The same version literal is sent by every operation in this class.
                authInfo.Version = "8.5.0";
                // See if user is valid
                SolmeNo.DBUtils.ValidateRights(authInfo, "GetCustomerWithKey" /*method*/, (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                // Get Customers
                if (siteKey != null && siteKey.Count > 0)
                {
                    // Only the first key/value pair of siteKey is used; any further pairs in the
                    // list are ignored. A null Key or Value throws here and is reported through
                    // the catch block as FAILURE.
                    string key = siteKey[0].Key.ToString();
                    // The value is the property value to match; an empty or whitespace value is
                    // simply not passed to the stored procedure, as the check below shows.
                    string value = siteKey[0].Value.ToString();

                    //Validate whether setup code custom properties passed is set up properly
                    if (!SolmeNo.CustomerUtils.ValidateCustomerCustomProperties(key))
                    {
                        // An unrecognized property code stops the call before any query runs, and
                        // the response carries FAILURE with the offending code quoted in the
                        // description.
                        getCustomerWithKeyInterface.Status = SolmeNo.Resources.ResStrings.FAILURE;
                        // The key is embedded verbatim between single quotes, for example key ABC
                        // gives Invalid Customer Custom Properties 'ABC'.
                        getCustomerWithKeyInterface.StatusDescription = @"Invalid Customer Custom Properties '" + key + @"'";
                    }
                    else
                    {
                        // The lookup runs through a stored procedure; each parameter is added only
                        // when it has a non-blank value, so the procedure must cope with either
                        // parameter being absent.
                        DG.DB.Command sqlcommand = new DG.DB.Command();
                        // Procedure name is bracketed as a SQL identifier.
                        sqlcommand.SetProcedure("[ESN_GetCustomerWithKey]");

                        //Customer Custom Property Code
                        if (!string.IsNullOrWhiteSpace(key))
                            sqlcommand.AddString("@Key", key);

                        //Customer Custom Property Value
                        if (!string.IsNullOrWhiteSpace(value))
                            sqlcommand.AddString("@Value", value);

                        // Filled by the out parameter of ExecuteCommandWithRs below and read
                        // record by record with HasMoreRecords and MoveNext.
                        DG.DB.Results customerWithKeyResults;

                        // When the execute call returns false the initial SUCCESS status stays in
                        // place and no customer rows are added.
                        if (DG.DB.Connection.ExecuteCommandWithRs(sqlcommand, out customerWithKeyResults))
                        {
                            /*CALL NOTES ARRAY*/
                            CallNotesArray callNotesArray = new CallNotesArray();

                            //process results
                            while (customerWithKeyResults.HasMoreRecords())
                            {
                                // One row object per record; only CustomerNumber and CustomerName
                                // columns are read from the result set.
                                customerWithKeyList customerWithKeyData = new customerWithKeyList();

                                // NZFieldValueString reads the named column as a string; the
                                // column names must match what ESN_GetCustomerWithKey returns.
                                customerWithKeyData.CustomerNumber = customerWithKeyResults.NZFieldValueString("CustomerNumber");
                                customerWithKeyData.CustomerName = customerWithKeyResults.NZFieldValueString("CustomerName");

                                // Rows are appended in the order the procedure returns them.
                                getCustomerWithKeyInterface.CustomerWithKeyArray.Add(customerWithKeyData);
                                // MoveNext must run each pass, otherwise HasMoreRecords would keep
                                // seeing the same record and the loop would not end.
                                customerWithKeyResults.MoveNext();
                            }//end while

                            // Set Success
                            getCustomerWithKeyInterface.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                            // Success is reasserted after reading all rows, clearing any
                            // description left from earlier.
                            getCustomerWithKeyInterface.StatusDescription = string.Empty;
                        } //end if connection
                    }//end else - customer custom properties validation check
                }//end if
            }//end try
            catch (Exception ex)
            {
                // The connection is closed here as well as in finally, so the exception path
                // closes it twice before returning.
                SolmeNo.DBUtils.CloseConnection();

                // Any exception, from rights validation, property validation or the query, ends
                // the call with FAILURE and the exception text.
                getCustomerWithKeyInterface.Status = SolmeNo.Resources.ResStrings.FAILURE;
                getCustomerWithKeyInterface.StatusDescription = ex.Message;
            }//end catch
            finally
            {
                // Runs on every path, success or failure, so the SolmeNo connection is released
                // before the response is built.
                SolmeNo.DBUtils.CloseConnection();
            }//end finally

            // The inner result is wrapped only after finally has run, so the response is returned
            // even when the try block failed.
            _getCustomerWithKey.Add(getCustomerWithKeyInterface);

            return _getCustomerWithKey;
        }//end GetCustomerWithKey

        /// <summary>
        /// Retrieves the data for PRIVILIXUpdateAccounts
        /// </summary>
        /// <param name="pgmid"></param>
        /// <param name="userid"></param>
        /// <param name="password"></param>
        /// <param name="dataBaseInstance"></param>
        /// <param name="sourceApplication"></param>
        /// <param name="Accounts"></param>
        /// <returns></returns>
        public PRIVILIXUpdateAccounts PRIVILIXUpdateAccounts(string pgmid, string userid, string password, string dataBaseInstance,
                                                   string sourceApplication, Account[] Accounts)
        {
            //Needs to be checked at the client. If the dB instance is null, then read from the config.
            string company_ID = string.IsNullOrWhiteSpace(dataBaseInstance)
                                    ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                                    : dataBaseInstance;

            // Outer response collection; it is given one entry after the finally block.
            PRIVILIXUpdateAccounts _privilixUpdateAccounts = new PRIVILIXUpdateAccounts();
            // Holds the status and the count summary built after all accounts are processed.
            privilixUpdateAccounts _privilixUpdateAccountsInterface = new privilixUpdateAccounts();

            //set success
            _privilixUpdateAccountsInterface.Status = SolmeNo.Resources.ResStrings.SUCCESS;
            // Starts as SUCCESS; the summary line below replaces the empty description once the
            // loop finishes.
            _privilixUpdateAccountsInterface.StatusDescription = string.Empty;

            //process
            try
            {
                // Rights are checked under the name PRIVILIXUpdateAccounts with view rights; any
                // exception it throws aborts the whole batch before any account is touched.
                SolmeNo.AuthInfo authInfo = new SolmeNo.AuthInfo();
                authInfo.User = userid;
                authInfo.CompanyID = company_ID;
                authInfo.Password = password;
                authInfo.Version = "8.5.0";
                // See if user is valid
                SolmeNo.DBUtils.ValidateRights(authInfo, "PRIVILIXUpdateAccounts" /*method*/, (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                // The total counts every account passed in, including those later skipped, so the
                // summary compares processed accounts against everything sent. A null Accounts
                // array throws here and is reported as FAILURE.
                int iAccountCount = Accounts.Count();
                int iAccountsProcessed = 0;
                // Comparison is against the upper-case FMAUDIT, so any casing of the source name
                // matches; a null sourceApplication throws on ToUpper and fails the whole call.
                // For any other source the loop resolves each account but updates nothing.
                bool bIsFMAudit = String.Equals(sourceApplication.ToUpper(), "FMAUDIT") ? true : false;

                // Update Customer Last FMAudit Date CP
                foreach (Account r in Accounts)
                {
                    // The account ID is wrapped in an eaCodeType with only the Code set;
                    // ensureCustomerID is then expected to fill in the ID from that code.
                    SolmeNo.PIPTypes.eaCodeType customerNumber = new SolmeNo.PIPTypes.eaCodeType();
                    customerNumber.Code = new SolmeNo.PIPTypes.String_ex();
                    customerNumber.Code.setValue(r.AccountID);
                    // Passed by reference so the resolved ID is written back into customerNumber.
                    SolmeNo.pipUtils.ensureCustomerID(ref customerNumber);

                    // Accounts whose ID could not be resolved are skipped silently; they still
                    // count toward the total but not toward processed.
                    if (customerNumber.ID.Value == null)
                        continue;

                    // Only FMAudit callers get the Last FMAudit property written.
                    if (bIsFMAudit)
                    {
                        // An unset DateTime equals DateTime.MinValue, so accounts sent without an
                        // audit date are skipped and not counted as processed.
                        if (r.LastAuditDate > DateTime.MinValue)
                        {
                            // A fresh customer data object carries only the customer number; the
                            // load call below fills its CustomProperties from the database.
                            SolmeNo.pipCustomerData pipCustomerData = new SolmeNo.pipCustomerData();
                            pipCustomerData.CustomerNumber = customerNumber;

                            // Load the Customer Custom Properties from DB
                            SolmeNo.pipCustomerUtils._pipLoadCustomProperties(pipCustomerData);

                            // Tracks whether an existing Last FMAudit entry was updated, which
                            // decides whether a new entry must be appended.
                            bool customPropertyFound = false;
                            // Check for updating existing
                            if (pipCustomerData.CustomProperties != null)
                            {
                                // Update existing custom properties if found
                                foreach (SolmeNo.pipCustomProperty customProperty in pipCustomerData.CustomProperties)
                                {
                                    // The match is exact and case-sensitive on the property name,
                                    // so a property named differently in case is not found and a
                                    // second entry is appended instead.
                                    if (customProperty.Name == "Last FMAudit")
                                    {
                                        customPropertyFound = true;
                                        // The date is stored as a short date string in the current
                                        // thread culture, so the stored text depends on the
                                        // service's culture settings.
                                        customProperty.Value = r.LastAuditDate.ToShortDateString();
                                        break;
                                    }
                                }//end foreach

                                // Insert a new custom property if not found
                                if (!customPropertyFound)
                                {
                                    // When the customer has properties but none named Last
                                    // FMAudit, a new one is created with the same name and date
                                    // text.
                                    SolmeNo.pipCustomProperty customProperty = new SolmeNo.pipCustomProperty();
                                    customProperty.Name = "Last FMAudit";
                                    customProperty.Value = r.LastAuditDate.ToShortDateString();
                                    // Array.Resize grows the array by one and the new slot is the
                                    // old length; for example four properties become five and the
                                    // new one goes to index 4.
                                    int iCustomPropertyCount = pipCustomerData.CustomProperties.Length;
                                    // Resize replaces the array, which is why the field is passed
                                    // by ref; the new reference must land back in pipCustomerData
                                    // before saving.
                                    Array.Resize(ref pipCustomerData.CustomProperties, iCustomPropertyCount + 1);
                                    pipCustomerData.CustomProperties[iCustomPropertyCount] = customProperty;
                                }//end if customPropertyFound

                                // All custom properties for the customer are saved together under
                                // the calling user's ID, including any unchanged ones loaded
                                // above.
                                SolmeNo.pipCustomerUtils.pipSaveCustomProperties(userid, pipCustomerData);

                                // Counted only inside the CustomProperties non-null branch, so a
                                // customer whose properties loaded as null is neither updated nor
                                // counted.
                                iAccountsProcessed++;
                            }//end if custom properties
                        }//end if last fm audit date
                    }//end if fm audit
                }//end foreach account

                // Set Success
                _privilixUpdateAccountsInterface.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                // Summary text uses processed against sent; for example three accounts where one
                // is unresolved and one has no date gives 1 of 3 accounts updated.
                _privilixUpdateAccountsInterface.StatusDescription = iAccountsProcessed.ToString() + " of " + iAccountCount.ToString() + " accounts updated.";
            }//end try
            catch (Exception ex)
            {
                // An exception mid-loop keeps any saves already made for earlier accounts; the
                // response then shows only FAILURE and the message, not the partial count.
                _privilixUpdateAccountsInterface.Status = SolmeNo.Resources.ResStrings.FAILURE;
                _privilixUpdateAccountsInterface.StatusDescription = ex.Message;
            }//end catch
            finally
            {
                // Closes the SolmeNo connection on every path before the response is built.
                SolmeNo.DBUtils.CloseConnection();
            }//end finally

            _privilixUpdateAccounts.Add(_privilixUpdateAccountsInterface);

            return _privilixUpdateAccounts;
        }

        /// <summary>
        /// Retrieves the data for PRIVILIXUpdateAccountAuditDate
        /// </summary>
        /// <param name="pgmid"></param>
        /// <param name="userid"></param>
        /// <param name="password"></param>
        /// <param name="dataBaseInstance"></param>
        /// <param name="sourceApplication"></param>
        /// <param name="Accounts"></param>
        /// <returns></returns>
        public PRIVILIXUpdateAccountAuditDate PRIVILIXUpdateAccountAuditDate(string pgmid, string userid, string password, string dataBaseInstance,
                                                                   string sourceApplication, AccountAuditDate[] Accounts)
        {
            //Needs to be checked at the client. If the dB instance is null, then read from the config.
            string company_ID = string.IsNullOrWhiteSpace(dataBaseInstance)
                                    ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                                    : dataBaseInstance;

            // Same update as PRIVILIXUpdateAccounts, but rights are checked under the name
            // "PRIVILIXUpdateAccountAuditList".
            PRIVILIXUpdateAccountAuditDate _privilixUpdateAccountAuditDate = new PRIVILIXUpdateAccountAuditDate();
            // Result entry for this operation; its status and summary are set exactly as in
            // PRIVILIXUpdateAccounts.
            privilixUpdateAccountAuditDate _privilixUpdateAccountAuditDateInterface = new privilixUpdateAccountAuditDate();

            //set success
            _privilixUpdateAccountAuditDateInterface.Status = SolmeNo.Resources.ResStrings.SUCCESS;
            _privilixUpdateAccountAuditDateInterface.StatusDescription = string.Empty;

            //process
            try
            {
                SolmeNo.AuthInfo authInfo = new SolmeNo.AuthInfo();
                authInfo.User = userid;
                authInfo.CompanyID = company_ID;
                authInfo.Password = password;
                authInfo.Version = "8.5.0";
                // See if user is valid
                SolmeNo.DBUtils.ValidateRights(authInfo, "PRIVILIXUpdateAccountAuditList" /*method*/, (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                SolmeNo.pipFMACustomerList customerDateut = new SolmeNo.pipFMACustomerList();

                // Counter and total follow the same rule as PRIVILIXUpdateAccounts: unresolved,
                // undated and null-property accounts count in the total only.
                int iAccountsProcessed = 0;
                int iAccountCount = Accounts.Count();

                // Case-insensitive match by upper-casing; a null sourceApplication throws and the
                // whole call reports FAILURE.
                bool bIsFMAudit = String.Equals(sourceApplication.ToUpper(), "FMAUDIT") ? true : false;

                // Update Customer Last FMAudit Date CP
                foreach (AccountAuditDate r in Accounts)
                {
                    // Each AccountAuditDate is resolved by its AccountID in the same way as the
                    // Account entries in PRIVILIXUpdateAccounts.
                    SolmeNo.PIPTypes.eaCodeType customerNumber = new SolmeNo.PIPTypes.eaCodeType();
                    customerNumber.Code = new SolmeNo.PIPTypes.String_ex();
                    customerNumber.Code.setValue(r.AccountID);
                    SolmeNo.pipUtils.ensureCustomerID(ref customerNumber);

                    // Unresolved accounts are skipped without any message in the response.
                    if (customerNumber.ID.Value == null)
                        continue;

                    if (bIsFMAudit)
                    {
                        if (r.LastAuditDate > DateTime.MinValue)
                        {
                            SolmeNo.pipCustomerData pipCustomerData = new SolmeNo.pipCustomerData();
                            pipCustomerData.CustomerNumber = customerNumber;

                            // Load the Customer Custom Properties from DB
                            SolmeNo.pipCustomerUtils._pipLoadCustomProperties(pipCustomerData);

                            // Decides between updating the existing Last FMAudit entry and
                            // appending a new one.
                            bool customPropertyFound = false;
                            // Check for updating existing
                            if (pipCustomerData.CustomProperties != null)
                            {
                                // Update existing custom properties if found
                                foreach (SolmeNo.pipCustomProperty customProperty in pipCustomerData.CustomProperties)
                                {
                                    if (customProperty.Name == "Last FMAudit")
                                    {
                                        customPropertyFound = true;
                                        customProperty.Value = r.LastAuditDate.ToShortDateString();
                                        break;
                                    }
                                }//end foreach

                                // Insert a new custom property if not found
                                if (!customPropertyFound)
                                {
                                    SolmeNo.pipCustomProperty customProperty = new SolmeNo.pipCustomProperty();
                                    customProperty.Name = "Last FMAudit";
                                    customProperty.Value = r.LastAuditDate.ToShortDateString();
                                    int iCustomPropertyCount = pipCustomerData.CustomProperties.Length;
                                    Array.Resize(ref pipCustomerData.CustomProperties, iCustomPropertyCount + 1);
                                    pipCustomerData.CustomProperties[iCustomPropertyCount] = customProperty;
                                }//end if customPropertyFound

                                SolmeNo.pipCustomerUtils.pipSaveCustomProperties(userid, pipCustomerData);

                                // Incremented only after the save for this account returns without
                                // throwing.
                                iAccountsProcessed++;
                            }//end if custom properties
                        }//end if last fm audit date
                    }//end if fm audit
                }//end foreach account

                // Set Success
                _privilixUpdateAccountAuditDateInterface.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                // Same summary format, for example 2 of 2 accounts updated.
                _privilixUpdateAccountAuditDateInterface.StatusDescription = iAccountsProcessed.ToString() + " of " + iAccountCount.ToString() + " accounts updated.";

            }//end try
            catch (Exception ex)
            {
                // Failure replaces the summary; saves done before the exception remain in place.
                _privilixUpdateAccountAuditDateInterface.Status = SolmeNo.Resources.ResStrings.FAILURE;
                _privilixUpdateAccountAuditDateInterface.StatusDescription = ex.Message;
            }//end catch
            finally
            {
                // Connection is released on every path before wrapping the result.
                SolmeNo.DBUtils.CloseConnection();
            }//end finally

            _privilixUpdateAccountAuditDate.Add(_privilixUpdateAccountAuditDateInterface);

            return _privilixUpdateAccountAuditDate;
        }//end PRIVILIXUpdateAccountAudit

        /// <summary>
        /// Retrieves the data for PRIVILIXUpdateDevice
        /// </summary>
        /// <param name="pgmid"></param>
        /// <param name="userid"></param>
        /// <param name="password"></param>
        /// <param name="dataBaseInstance"></param>
        /// <param name="sourceApplication"></param>
        /// <param name="AssetMeterData"></param>
        /// <returns></returns>
        public PRIVILIXUpdateDevice PRIVILIXUpdateDevice(string pgmid, string userid, string password, string dataBaseInstance, string sourceApplication,
                                              UpdateAssetData[] AssetMeterData)
        {
            //Needs to be checked at the client. If the dB instance is null, then read from the config.
            string company_ID = string.IsNullOrWhiteSpace(dataBaseInstance)
                                    ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                                    : dataBaseInstance;

            // Outer response holding the single status-bearing entry built during the loop.
            PRIVILIXUpdateDevice _privilixUpdateDevice = new PRIVILIXUpdateDevice();
            privilixUpdateDevice _privilixUpdateDeviceInterface = new privilixUpdateDevice();

            // Starts as SUCCESS with an empty description; each processed asset then overwrites
            // both, so the final status reflects the last asset handled, not a combination of all
            // of them.
            _privilixUpdateDeviceInterface.Status = SolmeNo.Resources.ResStrings.SUCCESS;
            _privilixUpdateDeviceInterface.StatusDescription = string.Empty;

            //process
            try
            {
                // Credentials for the rights check; this operation passes the literal 1 where
                // other operations pass the view-rights code.
                SolmeNo.AuthInfo authInfo = new SolmeNo.AuthInfo();
                authInfo.User = userid;
                authInfo.CompanyID = company_ID;
                authInfo.Password = password;
                authInfo.Version = "8.5.0";
                // See if user is valid
                SolmeNo.DBUtils.ValidateRights(authInfo, "PRIVILIXUpdateDevice" /*method*/, 1 /*days*/, true);


                // Process Each Equipment Record
                foreach (UpdateAssetData equipment in AssetMeterData)
                {
                    //initialize eqipmentNumber
                    SolmeNo.PIPTypes.eaCodeType equipmentNumber = new SolmeNo.PIPTypes.eaCodeType();
                    // The asset ID is wrapped as a code so ensureEquipmentID can look up and fill
                    // the equipment ID.
                    equipmentNumber.Code = new SolmeNo.PIPTypes.String_ex();
                    equipmentNumber.Code.setValue(equipment.AssetID);

                    // Make sure ID is populated
                    SolmeNo.pipUtils.ensureEquipmentID(ref equipmentNumber);
                    // Return the equipment record
                    if (equipmentNumber.ID.Value == null) continue;
                    // Only resolved assets reach this load; unresolved ones are skipped without a
                    // message and without any meter processing.
                    SolmeNo.pipEquipmentData equipmentData = SolmeNo.pipEquipmentUtils.pipGetEquipment(equipmentNumber);

                    // Update the MACAddress, IPAddress and Last FMAudit Date
                    if (!string.IsNullOrWhiteSpace(equipment.MACAddress))
                    {
                        // MAC and IP addresses are overwritten only when a non-blank value is
                        // sent, so blank fields leave the stored values unchanged.
                        equipmentData.MACAddress = equipment.MACAddress;
                    }
                    if (!string.IsNullOrWhiteSpace(equipment.IPAddress))
                    {
                        equipmentData.IPAddress = equipment.IPAddress;
                    }

                    // A null property array is replaced with an empty one so the search loop and
                    // Array.Resize below can run without a null check.
                    if (equipmentData.CustomProperties == null)
                    {
                        equipmentData.CustomProperties = new SolmeNo.pipCustomProperty[0];
                    }

                    // Recomputed for every asset from the same sourceApplication; a null value
                    // throws on ToUpper and the remaining assets are not processed.
                    bool bIsFMAudit = String.Equals(sourceApplication.ToUpper(), "FMAUDIT") ? true : false;

                    //need to update Last Audit Date
                    bool customPropertyFound = false;
                    // Passed to pipSaveEquipment; it becomes true only for an FMAudit call that
                    // carries a real audit date, and stays false otherwise.
                    bool bFulfillCall = false;

                    // Only record last audit if FMAudit call
                    if (bIsFMAudit)
                    {
                        // Save if valid date   
                        if (equipment.LastAuditDate > DateTime.MinValue)
                        {
                            // Set before any property work, so a dated FMAudit update asks for
                            // call fulfilment even when the asset has no meter readings.
                            bFulfillCall = true;  // always fulfill the call, even if blank readings sent. 

                            // Finds an existing Last FMAudit property by exact, case-sensitive
                            // name and updates its value in place.
                            foreach (SolmeNo.pipCustomProperty customProperty in equipmentData.CustomProperties)
                            {
                                if (customProperty.Name == "Last FMAudit")
                                {
                                    customPropertyFound = true;
                                    customProperty.Value = equipment.LastAuditDate.ToShortDateString();
                                    break;
                                }
                            }
                            // Insert a new custom property if not found
                            if (!customPropertyFound)
                            {
                                // Appended only when no existing entry matched, so at most one
                                // Last FMAudit entry is added per call.
                                SolmeNo.pipCustomProperty customProperty = new SolmeNo.pipCustomProperty();
                                customProperty.Name = "Last FMAudit";
                                customProperty.Value = equipment.LastAuditDate.ToShortDateString();
                                // Grow-by-one append: a property array of length two becomes three
                                // and the new entry goes to index 2.
                                int iCustomPropertyCount = equipmentData.CustomProperties.Length;
                                Array.Resize(ref equipmentData.CustomProperties, iCustomPropertyCount + 1);
                                equipmentData.CustomProperties[iCustomPropertyCount] = customProperty;

                            }//end if customPropertyFound

                        }//end if equipment.LastAuditDate
                    }//end if equipment is fm audit

                    // Save all changes
                    SolmeNo.pipEquipmentUtils.pipSaveEquipment(equipmentData, bFulfillCall, sourceApplication);

                    // Process meters if included
                    if (equipment.Meters == null || equipment.Meters.Count() == 0)
                    {
                        // An asset with no meters reports this fixed message; if it is the last
                        // asset in the batch, this message is what the caller sees.
                        _privilixUpdateDeviceInterface.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                        _privilixUpdateDeviceInterface.StatusDescription = "Equipment record updated with no meters processed.";
                    }
                    else
                    {
                        // And save the meter readings
                        SolmeNo.pipFMAMeterResults rList = new SolmeNo.pipFMAMeterResults();
                        // Builds the reading batch for this asset from the request values as sent,
                        // including blank MAC or IP values that were not written to the equipment
                        // record.
                        SolmeNo.pipFMAAssetMeterReadings pipFMAAssetMeterReadings = new SolmeNo.pipFMAAssetMeterReadings();
                        pipFMAAssetMeterReadings.AssetID = equipment.AssetID;
                        pipFMAAssetMeterReadings.MACAddress = equipment.MACAddress;
                        pipFMAAssetMeterReadings.IPAddress = equipment.IPAddress;
                        pipFMAAssetMeterReadings.LastAuditDate = equipment.LastAuditDate;
                        // A new list is needed before adding readings; each request meter maps
                        // one-to-one to a reading with the same four fields.
                        pipFMAAssetMeterReadings.Meters = new List<SolmeNo.pipFMAMeterReading>();
                        foreach (UpdMeters meter in equipment.Meters)
                        {
                            // The request's StatusMessage is copied in along with code, date and
                            // reading.
                            SolmeNo.pipFMAMeterReading mfa = new SolmeNo.pipFMAMeterReading();
                            mfa.MeterCode = meter.MeterCode;
                            mfa.MeterDate = meter.MeterDate;
                            mfa.MeterReading = meter.MeterReading;
                            mfa.StatusMessage = meter.StatusMessage;
                            pipFMAAssetMeterReadings.Meters.Add(mfa);
                        } // end adding meter list

                        // The last argument is false here and true in PRIVILIXInsertMeterReadings;
                        // it is the only difference in how the two operations hand readings to
                        // pipDRABENEXAddReadings.
                        rList = SolmeNo.pipMeterUtils.pipDRABENEXAddReadings(pipFMAAssetMeterReadings, userid, sourceApplication, false);

                        // Process the results returned from save
                        foreach (SolmeNo.pipFMAMeterReading meter in rList.MeterResults)
                        {
                            // One response row per reading returned by the save call, so the
                            // response lists what the save reported, which may differ from what
                            // was sent.
                            privilixUpdateDeviceArray _privilixUpdateDeviceArray = new privilixUpdateDeviceArray();

                            _privilixUpdateDeviceArray.MeterCode = meter.MeterCode;
                            _privilixUpdateDeviceArray.MeterDate = meter.MeterDate;
                            _privilixUpdateDeviceArray.MeterReading = meter.MeterReading;
                            _privilixUpdateDeviceArray.StatusMessage = meter.StatusMessage;

                            _privilixUpdateDeviceInterface.UpdateDeviceArray.Add(_privilixUpdateDeviceArray);
                        }//end foreach meter result

                        // The save call's status replaces the current one, so the status of the
                        // last asset with meters wins unless a later asset has none.
                        _privilixUpdateDeviceInterface.Status = rList.Status;
                        _privilixUpdateDeviceInterface.StatusDescription = rList.StatusDescription;

                    }//end if equipment.Meters
                }//end foreach equipment
            }//end try
            catch (Exception ex)
            {
                // An exception stops processing of the remaining assets; equipment saved for
                // earlier assets stays saved.
                _privilixUpdateDeviceInterface.Status = SolmeNo.Resources.ResStrings.FAILURE;
                _privilixUpdateDeviceInterface.StatusDescription = ex.Message;
            }//end catch
            finally
            {
                // Releases the SolmeNo connection on every path.
                SolmeNo.DBUtils.CloseConnection();

            }//end finally

            _privilixUpdateDevice.Add(_privilixUpdateDeviceInterface);

            return _privilixUpdateDevice;
        }//end PRIVILIXUpdateDevice

        /// <summary>
        /// Retrieves the data for PRIVILIXInsertMeterReading
        /// </summary>
        /// <param name="pgmid"></param>
        /// <param name="userid"></param>
        /// <param name="password"></param>
        /// <param name="dataBaseInstance"></param>
        /// <param name="sourceApplication"></param>
        /// <param name="AssetMeterData"></param>
        /// <returns></returns>
        public PRIVILIXInsertMeterReadings PRIVILIXInsertMeterReadings(string pgmid, string userid, string password, string dataBaseInstance, string sourceApplication,
                                              InsertAssetData[] AssetMeterData)
        {
            //Needs to be checked at the client. If the dB instance is null, then read from the config.
            string company_ID = string.IsNullOrWhiteSpace(dataBaseInstance)
                                    ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                                    : dataBaseInstance;

            // Unlike PRIVILIXUpdateDevice, this operation neither resolves nor updates the equipment
            // record; it only passes readings through, keyed by the asset ID as sent.
            PRIVILIXInsertMeterReadings _privilixInsertMeterReadings = new PRIVILIXInsertMeterReadings();
            // Single result entry whose status is overwritten after each asset, so the last
            // asset's save status is what the caller sees.
            privilixInsertMeterReadings _privilixInsertMeterReadingsInterface = new privilixInsertMeterReadings();

            // Stays SUCCESS with an empty description when AssetMeterData is empty; a null array
            // throws in the foreach and becomes FAILURE.
            _privilixInsertMeterReadingsInterface.Status = SolmeNo.Resources.ResStrings.SUCCESS;
            _privilixInsertMeterReadingsInterface.StatusDescription = string.Empty;

            //process
            try
            {
                SolmeNo.AuthInfo authInfo = new SolmeNo.AuthInfo();
                authInfo.User = userid;
                authInfo.CompanyID = company_ID;
                authInfo.Password = password;
                authInfo.Version = "8.5.0";
                // See if user is valid
                SolmeNo.DBUtils.ValidateRights(authInfo, "PRIVILIXInsertMeterReadings" /*method*/, 1 /*days*/, true);

                // Process Each Equipment
                foreach (InsertAssetData equipment in AssetMeterData)
                {
                    // Save the meter readings
                    SolmeNo.pipFMAMeterResults rList = new SolmeNo.pipFMAMeterResults();
                    // Each asset's MAC, IP and audit date are forwarded with its readings exactly
                    // as received.
                    SolmeNo.pipFMAAssetMeterReadings pipFMAAssetMeterReadings = new SolmeNo.pipFMAAssetMeterReadings();
                    pipFMAAssetMeterReadings.AssetID = equipment.AssetID;
                    pipFMAAssetMeterReadings.MACAddress = equipment.MACAddress;
                    pipFMAAssetMeterReadings.IPAddress = equipment.IPAddress;
                    pipFMAAssetMeterReadings.LastAuditDate = equipment.LastAuditDate;
                    pipFMAAssetMeterReadings.Meters = new List<SolmeNo.pipFMAMeterReading>();

                    // A null Meters list on any asset throws here, unlike PRIVILIXUpdateDevice,
                    // which checks for a null or empty list first.
                    foreach (InsMeters meter in equipment.Meters)
                    {
                        SolmeNo.pipFMAMeterReading mfa = new SolmeNo.pipFMAMeterReading();
                        mfa.MeterCode = meter.MeterCode;
                        mfa.MeterDate = meter.MeterDate;
                        mfa.MeterReading = meter.MeterReading;
                        mfa.StatusMessage = meter.StatusMessage;
                        pipFMAAssetMeterReadings.Meters.Add(mfa);
                    } // end adding meter list

                    // Passes true as the final argument; all readings for one asset go in one
                    // call, and its results feed the loop below.
                    rList = SolmeNo.pipMeterUtils.pipDRABENEXAddReadings(pipFMAAssetMeterReadings, userid, sourceApplication, true);

                    // Process the results returned from save
                    foreach (SolmeNo.pipFMAMeterReading meter in rList.MeterResults)
                    {
                        // One response row per reading result, accumulated across all assets in
                        // one shared array.
                        privilixInsertMeterReadingsArray _privilixInsertMeterReadingsArray = new privilixInsertMeterReadingsArray();

                        _privilixInsertMeterReadingsArray.MeterCode = meter.MeterCode;
                        _privilixInsertMeterReadingsArray.MeterDate = meter.MeterDate;
                        _privilixInsertMeterReadingsArray.MeterReading = meter.MeterReading;
                        _privilixInsertMeterReadingsArray.StatusMessage = meter.StatusMessage;

                        _privilixInsertMeterReadingsInterface.InsertMeterReadingArray.Add(_privilixInsertMeterReadingsArray);
                    }//end foreach meter result

                    // Overwritten per asset, so a failure reported for an early asset is hidden if
                    // a later asset succeeds.
                    _privilixInsertMeterReadingsInterface.Status = rList.Status;
                    _privilixInsertMeterReadingsInterface.StatusDescription = rList.StatusDescription;

                }//end foreach equipment
            }//end try
            catch (Exception ex)
            {
                // Any exception ends the batch with FAILURE and the message; readings already
                // saved for earlier assets are kept.
                _privilixInsertMeterReadingsInterface.Status = SolmeNo.Resources.ResStrings.FAILURE;
                _privilixInsertMeterReadingsInterface.StatusDescription = ex.Message;
            }//end catch
            finally
            {
                SolmeNo.DBUtils.CloseConnection();

            }//end finally

            _privilixInsertMeterReadings.Add(_privilixInsertMeterReadingsInterface);

            return _privilixInsertMeterReadings;
        }//end PRIVILIXInsertMeterReading

        /// <summary>
        /// Retrieves the data for PRIVILIXEquipCustUpdateList
        /// </summary>
        /// <param name="pgmid"></param>
        /// <param name="userid"></param>
        /// <param name="password"></param>
        /// <param name="dataBaseInstance"></param>
        /// <param name="modifiedDate"></param>
        /// <returns></returns>
        public PRIVILIXEquipCustUpdateList PRIVILIXEquipCustUpdateList(string pgmid, string userid, string password, string dataBaseInstance, DateTime modifiedDate)
        {
            //Needs to be checked at the client. If the dB instance is null, then read from the config.
            string company_ID = string.IsNullOrWhiteSpace(dataBaseInstance)
                                    ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                                    : dataBaseInstance;

            PRIVILIXEquipCustUpdateList _privilixEquipCustUpdateList = new PRIVILIXEquipCustUpdateList();
            // Result entry that collects one row per changed equipment record plus the list call's
            // own status.
            privilixEquipCustUpdateList _privilixEquipCustUpdateListInterface = new privilixEquipCustUpdateList();

            //set success
            _privilixEquipCustUpdateListInterface.Status = SolmeNo.Resources.ResStrings.SUCCESS;
            _privilixEquipCustUpdateListInterface.StatusDescription = string.Empty;

            //process
            try
            {
                SolmeNo.AuthInfo authInfo = new SolmeNo.AuthInfo();
                authInfo.User = userid;
                authInfo.CompanyID = company_ID;
                authInfo.Password = password;
                authInfo.Version = "8.5.0";
                // See if user is valid
                SolmeNo.DBUtils.ValidateRights(authInfo, "PRIVILIXEquipCustUpdateList" /*method*/, (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);


                // Get Equipment with Due Meters
                // get all
                SolmeNo.PIPTypes.eaCodeType customerCode = new SolmeNo.PIPTypes.eaCodeType();

                // The backlog flag is marked valid with a false value, so the list call receives
                // an explicit false rather than an unset flag.
                SolmeNo.PIPTypes.Bool_ex backLogOnly = new SolmeNo.PIPTypes.Bool_ex();
                backLogOnly.Value = false;
                backLogOnly.Valid = true;
                // Load EquipmentList by last updated

                SolmeNo.pipFMAEquipmentList equipmentList = new SolmeNo.pipFMAEquipmentList();
                // Returns equipment changed relative to modifiedDate, with the empty customer code
                // passed as built above.
                equipmentList = SolmeNo.pipEquipmentUtils.pipGetFMAEquipmentUpdateList(customerCode, backLogOnly, modifiedDate);

                // Build the xml output
                foreach (SolmeNo.pipFMAEquipmentListData equipment in equipmentList.EquipmentList)
                {
                    // Each list entry maps field by field into a response row in list order.
                    privilixEquipCustUpdateArray _privilixEquipCustUpdateArray = new privilixEquipCustUpdateArray();

                    // The code-typed fields are dereferenced through Code.Value; a null code
                    // object on any entry throws and the whole call reports FAILURE with no
                    // partial list status.
                    _privilixEquipCustUpdateArray.AssetID = equipment.AssetID.Code.Value;
                    _privilixEquipCustUpdateArray.EquipmentNumber = equipment.EquipmentNumber.Code.Value;
                    _privilixEquipCustUpdateArray.CustomerNumber = equipment.CustomerNumber.Code.Value;
                    _privilixEquipCustUpdateArray.MakeDescription = equipment.MakeDescription;
                    _privilixEquipCustUpdateArray.ModelDescription = equipment.ModelDescription;
                    _privilixEquipCustUpdateArray.SerialNumber = equipment.SerialNumber;
                    _privilixEquipCustUpdateArray.MACAddress = equipment.MACAddress;
                    _privilixEquipCustUpdateArray.IPAddress = equipment.IPAddress;
                    _privilixEquipCustUpdateArray.MeterDueDate = equipment.MeterDueDate;
                    _privilixEquipCustUpdateArray.InstallDate = equipment.InstallDate;
                    _privilixEquipCustUpdateArray.ContractType = equipment.ContractType.Code.Value;
                    _privilixEquipCustUpdateArray.IsContractActive = equipment.IsContractActive;
                    _privilixEquipCustUpdateArray.ContractExpiration = equipment.ContractExpiration;
                    _privilixEquipCustUpdateArray.BillCode = equipment.BillCode.Code.Value;
                    _privilixEquipCustUpdateArray.BillCodeDescription = equipment.BillCodeDescription;
                    _privilixEquipCustUpdateArray.Location = equipment.Location;
                    _privilixEquipCustUpdateArray.Contact = equipment.Contact;
                    _privilixEquipCustUpdateArray.ContactPhone = equipment.ContactPhone;
                    _privilixEquipCustUpdateArray.ContactEmail = equipment.ContactEMail;
                    _privilixEquipCustUpdateArray.Address = equipment.Address;
                    _privilixEquipCustUpdateArray.City = equipment.City;
                    _privilixEquipCustUpdateArray.State = equipment.State;
                    _privilixEquipCustUpdateArray.Zip = equipment.Zip;
                    _privilixEquipCustUpdateArray.IsActive = equipment.IsActive;

                    _privilixEquipCustUpdateListInterface.EquipCustUpdateArray.Add(_privilixEquipCustUpdateArray);

                }

                // The status and description come from the list call, replacing the initial
                // SUCCESS.
                _privilixEquipCustUpdateListInterface.Status = equipmentList.Status;
                _privilixEquipCustUpdateListInterface.StatusDescription = equipmentList.StatusDescription;
            }//end try
            catch (Exception ex)
            {
                // Any exception, including from rights validation, replaces the status with
                // FAILURE; rows already added stay in the array.
                _privilixEquipCustUpdateListInterface.Status = SolmeNo.Resources.ResStrings.FAILURE;
                _privilixEquipCustUpdateListInterface.StatusDescription = ex.Message;
            }//end catch
            finally
            {
                SolmeNo.DBUtils.CloseConnection();

            }//end finally

            _privilixEquipCustUpdateList.Add(_privilixEquipCustUpdateListInterface);

            return _privilixEquipCustUpdateList;
        }//end PRIVILIXEquipCustUpdateList

        /// <summary>
        /// Retrieves the data for PRIVILIXEquipmentList
        /// </summary>
        /// <param name="pgmid"></param>
        /// <param name="userid"></param>
        /// <param name="password"></param>
        /// <param name="dataBaseInstance"></param>
        /// <param name="customerNumber"></param>
        /// <param name="onlyWithMetersDue"></param>
        /// <returns></returns>
        public PRIVILIXEquipmentList PRIVILIXEquipmentList(string pgmid, string userid, string password, string dataBaseInstance, string customerNumber, bool onlyWithMetersDue)
        {
            //Needs to be checked at the client. If the dB instance is null, then read from the config.
            string company_ID = string.IsNullOrWhiteSpace(dataBaseInstance)
                                    ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                                    : dataBaseInstance;

            // Outer response holding the single result entry.
            PRIVILIXEquipmentList _privilixEquipmentList = new PRIVILIXEquipmentList();
            privilixEquipmentList _privilixEquipmentListInterface = new privilixEquipmentList();
            // The equipment array is created up front so the Add calls in the loop have a target
            // even if the list is empty.
            _privilixEquipmentListInterface.EquipmentArray = new PRIVILIXEquipmentArray();

            //set success
            _privilixEquipmentListInterface.Status = SolmeNo.Resources.ResStrings.SUCCESS;
            _privilixEquipmentListInterface.StatusDescription = string.Empty;

            //process
            try
            {
                SolmeNo.AuthInfo authInfo = new SolmeNo.AuthInfo();
                authInfo.User = userid;
                authInfo.CompanyID = company_ID;
                authInfo.Password = password;
                authInfo.Version = "8.5.0";
                // See if user is valid
                SolmeNo.DBUtils.ValidateRights(authInfo, "PRIVILIXEquipmentList" /*method*/, (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                // Validate Customer
                SolmeNo.PIPTypes.eaCodeType customerCodeType = new SolmeNo.PIPTypes.eaCodeType();
                customerCodeType.Code = new SolmeNo.PIPTypes.String_ex();
                customerCodeType.Code.setValue(customerNumber);
                // The customer is resolved here; an unknown customer number throws and fails the
                // call.
                SolmeNo.pipUtils.ensureCustomerID(ref customerCodeType);

                // Both objects created here are replaced before use: equipmentList by the list
                // call and customerCode by the resolved customer.
                SolmeNo.pipFMAEquipmentList equipmentList = new SolmeNo.pipFMAEquipmentList();
                SolmeNo.PIPTypes.eaCodeType customerCode = new SolmeNo.PIPTypes.eaCodeType();
                // The list is queried with the customer resolved above.
                customerCode = customerCodeType;
                // onlyWithMetersDue is passed straight through to limit the list to equipment with
                // meters due.
                equipmentList = SolmeNo.pipEquipmentUtils.pipGetFMAEquipmentList(customerCode, onlyWithMetersDue);

                // Build the xml output
                foreach (SolmeNo.pipFMAEquipmentListData equipment in equipmentList.EquipmentList)
                {
                    // Same field mapping as PRIVILIXEquipCustUpdateList; the code-typed fields are
                    // read through Code.Value.
                    privilixEquipmentArray _privilixEquipmentArray = new privilixEquipmentArray();

                    _privilixEquipmentArray.AssetID = equipment.AssetID.Code.Value;
                    _privilixEquipmentArray.EquipmentNumber = equipment.EquipmentNumber.Code.Value;
                    _privilixEquipmentArray.CustomerNumber = equipment.CustomerNumber.Code.Value;
                    _privilixEquipmentArray.MakeDescription = equipment.MakeDescription;
                    _privilixEquipmentArray.ModelDescription = equipment.ModelDescription;
                    _privilixEquipmentArray.SerialNumber = equipment.SerialNumber;
                    _privilixEquipmentArray.MACAddress = equipment.MACAddress;
                    _privilixEquipmentArray.IPAddress = equipment.IPAddress;
                    _privilixEquipmentArray.MeterDueDate = equipment.MeterDueDate;
                    _privilixEquipmentArray.InstallDate = equipment.InstallDate;
                    _privilixEquipmentArray.ContractType = equipment.ContractType.Code.Value;
                    _privilixEquipmentArray.IsContractActive = equipment.IsContractActive;
                    _privilixEquipmentArray.ContractExpiration = equipment.ContractExpiration;
                    _privilixEquipmentArray.BillCode = equipment.BillCode.Code.Value;
                    _privilixEquipmentArray.BillCodeDescription = equipment.BillCodeDescription;
                    _privilixEquipmentArray.Location = equipment.Location;
                    _privilixEquipmentArray.Contact = equipment.Contact;
                    _privilixEquipmentArray.ContactPhone = equipment.ContactPhone;
                    _privilixEquipmentArray.ContactEmail = equipment.ContactEMail;
                    _privilixEquipmentArray.Address = equipment.Address;
                    _privilixEquipmentArray.City = equipment.City;
                    _privilixEquipmentArray.State = equipment.State;
                    _privilixEquipmentArray.Zip = equipment.Zip;
                    _privilixEquipmentArray.IsActive = equipment.IsActive;

                    _privilixEquipmentListInterface.EquipmentArray.Add(_privilixEquipmentArray);
                }

                // The list call's status and description become the response status.
                _privilixEquipmentListInterface.Status = equipmentList.Status;
                _privilixEquipmentListInterface.StatusDescription = equipmentList.StatusDescription;
            }//end try
            catch (Exception ex)
            {
                _privilixEquipmentListInterface.Status = SolmeNo.Resources.ResStrings.FAILURE;
                _privilixEquipmentListInterface.StatusDescription = ex.Message;
            }//end catch
            finally
            {
                SolmeNo.DBUtils.CloseConnection();

            }//end finally

            _privilixEquipmentList.Add(_privilixEquipmentListInterface);

            return _privilixEquipmentList;
        }//end PRIVILIXEquipmentList

        /// <summary>
        /// Retrieves the data for PRIVILIXCustomerList
        /// </summary>
        /// <param name="pgmid"></param>
        /// <param name="userid"></param>
        /// <param name="password"></param>
        /// <param name="dataBaseInstance"></param>
        /// <param name="onlyWithMetersDue"></param>
        /// <param name="includeNewEquipment"></param>
        /// <returns></returns>
        public PRIVILIXCustomerList PRIVILIXCustomerList(string pgmid, string userid, string password, string dataBaseInstance, bool onlyWithMetersDue, bool includeNewEquipment)
        {
            //Needs to be checked at the client. If the dB instance is null, then read from the config.
            string company_ID = string.IsNullOrWhiteSpace(dataBaseInstance)
                                    ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                                    : dataBaseInstance;

            PRIVILIXCustomerList _privilixCustomerList = new PRIVILIXCustomerList();
            // Result entry for the customer rows and status.
            privilixCustomerList _privilixCustomerListInterface = new privilixCustomerList();

            _privilixCustomerListInterface.Status = SolmeNo.Resources.ResStrings.SUCCESS;
            _privilixCustomerListInterface.StatusDescription = string.Empty;

            //process
            try
            {
                SolmeNo.AuthInfo authInfo = new SolmeNo.AuthInfo();
                authInfo.User = userid;
                authInfo.CompanyID = company_ID;
                authInfo.Password = password;
                authInfo.Version = "8.5.0";
                // See if user is valid
                SolmeNo.DBUtils.ValidateRights(authInfo, "PRIVILIXCustomerList" /*method*/, (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                SolmeNo.pipFMACustomerList customerList = new SolmeNo.pipFMACustomerList();
                // Both flags are forwarded unchanged; the customer list object built on the
                // previous line is replaced by this result.
                customerList = SolmeNo.pipCustomerUtils.pipGetFMACustomerList(onlyWithMetersDue, includeNewEquipment);

                // Process results
                foreach (SolmeNo.pipCustomerListDetail customer in customerList.Customers.Details)
                {
                    // One row per customer detail, holding name, number and active flag.
                    privilixCustomerArray _privilixCustomerArray = new privilixCustomerArray();

                    _privilixCustomerArray.CustomerName = customer.CustomerName;
                    // The customer number is taken from the code value of the detail's code-typed
                    // field.
                    _privilixCustomerArray.CustomerNumber = customer.CustomerNumber.Code.Value;
                    _privilixCustomerArray.IsActive = customer.Active;

                    _privilixCustomerListInterface.CustomerArray.Add(_privilixCustomerArray);
                }

                // The list call's status replaces the initial SUCCESS.
                _privilixCustomerListInterface.Status = customerList.Status;
                _privilixCustomerListInterface.StatusDescription = customerList.StatusDescription;
            }//end try
            catch (Exception ex)
            {
                _privilixCustomerListInterface.Status = SolmeNo.Resources.ResStrings.FAILURE;
                _privilixCustomerListInterface.StatusDescription = ex.Message;
            }//end catch
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }//end finally

            _privilixCustomerList.Add(_privilixCustomerListInterface);

            return _privilixCustomerList;
        }//end PRIVILIXCustomerList

        /// <summary>
        /// Retrieves the data for GetServiceCallNoteUpdateList
        /// </summary>
        /// <param name="pgmid"></param>
        /// <param name="userid"></param>
        /// <param name="password"></param>
        /// <param name="dataBaseInstance"></param>
        /// <param name="updateSince"></param>
        /// <param name="customers"></param>
        /// <returns></returns>
        public GetServiceCallNoteUpdateList GetServiceCallNoteUpdateList(string pgmid, string userid, string password, string dataBaseInstance, DateTime updateSince, string customers)
        {
            //Needs to be checked at the client. If the dB instance is null, then read from the config.
            string company_ID = string.IsNullOrWhiteSpace(dataBaseInstance)
                                    ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                                    : dataBaseInstance;

            // Outer response; unlike the other operations, the result entry is added to it before
            // any work is done.
            GetServiceCallNoteUpdateList _getServiceCallNoteUpdateList = new GetServiceCallNoteUpdateList();
            getServiceCallNoteUpdateList _getServiceCallNoteUpdateListInterface = new getServiceCallNoteUpdateList();

            //set success
            _getServiceCallNoteUpdateListInterface.Status = SolmeNo.Resources.ResStrings.SUCCESS;
            _getServiceCallNoteUpdateListInterface.StatusDescription = string.Empty;

            // Added before the try, so later changes to the same entry object, including the
            // FAILURE set in the catch, show up in the returned collection.
            _getServiceCallNoteUpdateList.Add(_getServiceCallNoteUpdateListInterface);

            //process
            try
            {
                SolmeNo.AuthInfo authInfo = new SolmeNo.AuthInfo();
                authInfo.User = userid;
                authInfo.CompanyID = company_ID;
                authInfo.Password = password;
                authInfo.Version = "8.5.0";
                // See if user is valid
                SolmeNo.DBUtils.ValidateRights(authInfo, "GetServiceCallNoteUpdateList" /*method*/, (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                // Note changes are read through a stored procedure, and each filter below is added
                // only when supplied.
                DG.DB.Command sqlcommand = new DG.DB.Command();
                sqlcommand.SetProcedure("[ESN_GetServiceCallNoteUpdateList]");

                // Only the date part is compared, so any updateSince on the first day of
                // DateTime.MinValue counts as not supplied and the @UpdateSince parameter is
                // omitted.
                if (updateSince.Date != DateTime.MinValue.Date)
                    sqlcommand.AddDateTime("@UpdateSince", updateSince);

                // The customers string is passed as one parameter, as given; any splitting of it
                // is left to the procedure.
                if (!string.IsNullOrWhiteSpace(customers))
                    sqlcommand.AddString("@Customers", customers);

                DG.DB.Results FMCallNoteResults;

                // When the execute call returns false, TicketList is not assigned and the initial
                // SUCCESS status stands.
                if (DG.DB.Connection.ExecuteCommandWithRs(sqlcommand, out FMCallNoteResults))
                {
                    /*CALL NOTES ARRAY*/
                    CallNotesArray _callNotesArray = new CallNotesArray();

                    //process results
                    while (FMCallNoteResults.HasMoreRecords())
                    {
                        // One note row per record; the fields come from the procedure's named
                        // columns.
                        callNotesArray CNArray = new callNotesArray();

                        CNArray.CallNumber = FMCallNoteResults.NZFieldValueString("CallNumber");
                        CNArray.EquipmentNumber = FMCallNoteResults.NZFieldValueString("EquipmentNumber");
                        CNArray.SerialNumber = FMCallNoteResults.NZFieldValueString("SerialNumber");
                        CNArray.WorkOrderNumber = FMCallNoteResults.NZFieldValueString("WorkOrderNumber");
                        CNArray.CustomerNumber = FMCallNoteResults.NZFieldValueString("CustomerNumber");
                        CNArray.Note = FMCallNoteResults.NZFieldValueString("Note");
                        CNArray.NoteDetailD = FMCallNoteResults.NZFieldValueInt("NoteDetailID");
                        CNArray.NoteID = FMCallNoteResults.NZFieldValueInt("NoteID");
                        CNArray.NoteTypeDesc = FMCallNoteResults.NZFieldValueString("NoteTypeDescription");
                        CNArray.NoteType = FMCallNoteResults.NZFieldValueString("NoteType");
                        CNArray.UserID = FMCallNoteResults.NZFieldValueString("UserID");
                        // LastUpdate is read with FieldValueDateTime, while the other columns use
                        // the NZ accessors.
                        CNArray.LastUpdate = FMCallNoteResults.FieldValueDateTime("LastUpdate");

                        // Rows collect in a local array that is assigned to TicketList only after
                        // every record has been read.
                        _callNotesArray.Add(CNArray);
                        FMCallNoteResults.MoveNext();
                    }//end while

                    // set to array
                    _getServiceCallNoteUpdateListInterface.TicketList = _callNotesArray;

                    // Set Success
                    _getServiceCallNoteUpdateListInterface.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                    // Success is set again after the list is assigned.
                    _getServiceCallNoteUpdateListInterface.StatusDescription = string.Empty;
                } //end if connection
            }//end try
            catch (Exception ex)
            {
                // Exceptions become FAILURE with the message, as in the other operations.
                _getServiceCallNoteUpdateListInterface.Status = SolmeNo.Resources.ResStrings.FAILURE;
                _getServiceCallNoteUpdateListInterface.StatusDescription = ex.Message;

                // Only this operation also writes the exception message to the debug log.
                _oLog.Debug(ex.Message);
            }//end catch
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }//end finally

            // Returns the collection that already holds the result entry added before the try.
            return _getServiceCallNoteUpdateList;
        }//end GetServiceCallNoteUpdateList

        #endregion // Interface Imp Region
   }//end Contract class
}//end namespace PriviLix.GARBERO.ESNService
