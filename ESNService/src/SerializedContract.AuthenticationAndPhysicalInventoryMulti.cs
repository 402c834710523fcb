/*
 * Looks up equipment asset numbers and contract codes, signs a user in, reports which secured
 * objects each named API needs, and posts batches of physical inventory counts. Each operation
 * takes the database instance from its argument, or from the DefaultDataBaseInstance app setting
 * when the argument is blank. The lookups check rights through DBUtils.ValidateRights and build a
 * parameterised SQLString. They then walk the Results with HasMoreRecords and MoveNext, close the
 * results and the connection, and log and rethrow any exception. Authenticate,
 * InternalEvaluatePermissions and InsertPhysicalInventoryCountMulti instead return errors as
 * Status and StatusDescription inside a one-element wrapper collection. The inventory operation
 * validates each count entry in turn, caches item, warehouse and bin lookups across entries, and
 * records rejected entries through AddEntryError.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SolmeNo;
using SolmeNo.Resources;
using DG.DB;
using log4net;
using System.Linq;
using System.Reflection;
using System.Globalization;
using System.Configuration;
using System.Collections;

using Ionic.Zip;
using System.Data;

namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {
#region AssestIDList
        /// <summary>
        /// Returns the equipment numbers whose equipment number, make, model, serial number or MAC
        /// address contain the given text. Every supplied filter is combined with AND, and an exact
        /// serial-number search serves as a fallback.
        /// </summary>
        public AssetIdList AssetIdList(string pgmid, string userid, string password, string dataBaseInstance, string equipmentID, string make, string modelNumber, string serialNumber, string macAddress)
        {
            string strDBI = String.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            AssetIdList listAssetIds = new AssetIdList();
            // Shared by both queries below, so CloseResults receives whichever result set was
            // assigned last.
            Results result = null;
            try
            {
                // Requires view rights on the AssetIdList API before any query runs. An exception
                // from this check goes through the handlers below, which log it, close the
                // connection and rethrow it.
                DBUtils.ValidateRights(new SolmeNo.AuthInfo()
                {
                    User = userid,
                    CompanyID = strDBI,
                    Password = password,
                    Version = "8.5.0"
                }, "AssetIdList", (int)DBUtils.RightsCode.ViewRights, true);
                // The guard uses IsNullOrEmpty but the filters use IsNullOrWhiteSpace. A value
                // made only of spaces passes this check and is then skipped by every filter, so
                // such a call runs the query with no conditions.
                if (String.IsNullOrEmpty(equipmentID) && String.IsNullOrEmpty(make) && String.IsNullOrEmpty(modelNumber) && String.IsNullOrEmpty(serialNumber) && String.IsNullOrEmpty(macAddress))
                {
                    // Thrown inside the try, so the InvalidOperationException handler logs it,
                    // closes the connection and rethrows it to the caller.
                    throw new InvalidOperationException("API requires at least one of the following parameters: equipmentID, make, modelNumber, serialNumber, macAddress");
                }

                // WHERE 1=1 lets each optional filter below be appended as an AND clause whichever
                // ones are present. The inner joins leave out equipment whose model or make row
                // has no match.
                SQLString sqlString = new SQLString(@"
            SELECT
	            sce.EquipmentNumber
            FROM
	            SCEquipments sce
	            INNER JOIN ICModels model ON model.ModelID = sce.ModelID
	            INNER JOIN ICMakes make ON make.MakeID = model.MakeID
            WHERE 1=1
            ");
                // Add parameters dynamically
                if (!String.IsNullOrWhiteSpace(equipmentID))
                {
                    // Wrapping the value in % gives a contains match, so equipmentID "12" also
                    // matches "A1234". Any % or _ typed by the caller also act as LIKE wildcards.
                    // The value is bound as a parameter and does not become part of the SQL text.
                    string strPartData = "%" + equipmentID + "%";
                    // The bracketed placeholder must use the same name that addString receives on
                    // the next line.
                    sqlString.Append(" AND sce.EquipmentNumber LIKE [@EquipmentNumber] ");
                    sqlString.addString("@EquipmentNumber", strPartData);
                }

                if (!String.IsNullOrWhiteSpace(make))
                {
                    string strPartData = "%" + make + "%";
                    sqlString.Append(" AND make.Make LIKE [@Make] ");
                    sqlString.addString("@Make", strPartData);
                }

                if (!String.IsNullOrWhiteSpace(modelNumber))
                {
                    string strPartData = "%" + modelNumber + "%";
                    sqlString.Append(" AND model.Model LIKE [@Model] ");
                    sqlString.addString("@Model", strPartData);
                }

                if (!String.IsNullOrWhiteSpace(serialNumber))
                {
                    string strPartData = "%" + serialNumber + "%";
                    sqlString.Append(" AND sce.SerialNumber LIKE [@SerialNumber] ");
                    sqlString.addString("@SerialNumber", strPartData);
                }

                // Compared as stored text, so a MAC address written with different separators from
                // the column's values does not match.
                if (!String.IsNullOrWhiteSpace(macAddress))
                {
                    string strPartData = "%" + macAddress + "%";
                    sqlString.Append(" AND sce.MACAddress LIKE [@MACAddress] ");
                    sqlString.addString("@MACAddress", strPartData);
                }

                // Each row adds one assetidlist entry. If the call returns false, the list stays
                // empty and the serial-number fallback below can still run.
                if (Connection.ExecuteSQLStringWithRs(sqlString, out result))
                {
                    while (result.HasMoreRecords())
                    {
                        assetidlist assetIds = new assetidlist();
                        assetIds._AssetID = result.FieldValueString("EquipmentNumber");
                        listAssetIds.Add(assetIds);
                        result.MoveNext();
                    }
                }

                // The first query ANDs every filter, so a serial number that exists can still be
                // hidden by a make or model that doesn't match. For example, serial "ABC" with a
                // wrong make returns nothing above, and this second query then finds the equipment
                // by serial number alone. It ignores all other arguments.
                if (listAssetIds.Count == 0 && !String.IsNullOrWhiteSpace(serialNumber))
                {
                    // Only EquipmentNumber is read from each row, even though EquipmentID and
                    // SerialNumber are also selected.
                    sqlString = new SQLString(@"SELECT DISTINCT eq.EquipmentID, 
                                               eq.EquipmentNumber,                                         
                                               eq.SerialNumber                        
                               FROM   SCEquipments eq
                               WHERE eq.SerialNumber = [@SerialNumber]"
                       );
                    // Add parameters dynamically
                    sqlString.addString("@SerialNumber", serialNumber);


                    if (Connection.ExecuteSQLStringWithRs(sqlString, out result))
                    {
                        while (result.HasMoreRecords())
                        {
                            assetidlist assetIds = new assetidlist();
                            assetIds._AssetID = result.FieldValueString("EquipmentNumber");
                            listAssetIds.Add(assetIds);
                            result.MoveNext();
                        }
                    }
                }


                // On the success path this closes the result set assigned last and then the
                // connection. The catch blocks close only the connection.
                Connection.CloseResults(result);
                DBUtils.CloseConnection();
            }
            catch (InvalidOperationException ioe)
            {
                // The bare throw keeps the original exception and stack trace for the caller.
                _oLog.Debug(ioe.Message);
                DBUtils.CloseConnection();

                throw;
            }
            catch (Exception ex)
            {
                // Any other failure, such as from the rights check or from running a query, takes
                // the same log, close and rethrow path.
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();

                throw;
            }

            // Reached only when no exception occurred. An empty list means neither query matched.
            return listAssetIds;
        }
#endregion
#region Contract Type
        /// <summary>
        /// Returns the code and description of active contract codes, optionally limited to those
        /// updated at or after dateTime.
        /// </summary>
        public ContractTypeList ContractTypeList(string pgmid, string userid, string password, string dataBaseInstance, string dateTime)
        {
            string strDBI = String.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            ContractTypeList listContractTypes = new ContractTypeList();
            Results result = null;

            try
            {
                DBUtils.ValidateRights(new SolmeNo.AuthInfo()
                {
                    User = userid,
                    CompanyID = strDBI,
                    Password = password,
                    Version = "8.5.0"
                }, "ContractTypeList", (int)DBUtils.RightsCode.ViewRights, true);


                // Only codes with Active = 1 are returned. The date filter below is appended to
                // this base text.
                SQLString sqlString = new SQLString("SELECT ContractCode, Description FROM SCContractCodes WHERE (Active = 1) ");
                DateTime ModifiedDateAndTime;
                // Parsed with the invariant culture. AssumeUniversal treats a string with no zone
                // as UTC, and because AdjustToUniversal is not given, the parsed value is
                // converted to local time. A null, empty or unparseable string skips the filter,
                // so every active code is returned.
                if (DateTime.TryParse(dateTime, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out ModifiedDateAndTime))
                {
                    // compare with min date
                    DateTime dtModifiedDate = ModifiedDateAndTime.Date;
                    // Only the date part is compared, so a value on the same day as
                    // DateTime.MinValue also leaves the query unfiltered.
                    if (dtModifiedDate != DateTime.MinValue.Date)
                    {
                        sqlString.Append(" AND (LastUpdate >= [@DateTime]) ");
                        // The full parsed value, time included, is bound here, not the date part
                        // used in the check above.
                        sqlString.addDateTime("@DateTime", ModifiedDateAndTime);
                    }

                }

                if (Connection.ExecuteSQLStringWithRs(sqlString, out result))
                {
                    while (result.HasMoreRecords())
                    {
                        contracttypelist contractTypeList = new contracttypelist();
                        contractTypeList._ContractType = result.FieldValueString("ContractCode");
                        contractTypeList._Description = result.FieldValueString("Description");

                        listContractTypes.Add(contractTypeList);
                        result.MoveNext();
                    }
                }

                Connection.CloseResults(result);
                DBUtils.CloseConnection();

            }
            catch (InvalidOperationException ioe)
            {
                _oLog.Debug(ioe.Message);
                DBUtils.CloseConnection();

                throw;
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();

                throw;
            }

            return listContractTypes;
        }
#endregion
#region Contract Type detail
        /// <summary>
        /// Looks up one active contract code by exact match. An unknown or inactive code gives an
        /// empty collection rather than an error.
        /// </summary>
        public ContractTypeDetail ContractTypeDetail(string pgmid, string userid, string password, string dataBaseInstance, string contractType)
        {
            string strDBI = String.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            ContractTypeDetail contractTypeDetail = new ContractTypeDetail();
            Results result = null;

            try
            {
                DBUtils.ValidateRights(new SolmeNo.AuthInfo()
                {
                    User = userid,
                    CompanyID = strDBI,
                    Password = password,
                    Version = "8.5.0"
                }, "ContractTypeDetail", (int)DBUtils.RightsCode.ViewRights, true);

                SQLString sqlString = new SQLString(
                               @"SELECT ContractCode, Description FROM SCContractCodes cc
                        WHERE (Active = 1) 
                        AND cc.ContractCode = [@ContractCode] ");
                sqlString.addString("@ContractCode", contractType);

                if (Connection.ExecuteSQLStringWithRs(sqlString, out result))
                {
                    // Every returned row adds an entry, so duplicate codes in SCContractCodes
                    // would each appear.
                    while (result.HasMoreRecords())
                    {
                        contracttypedetail contracttypedetail1 = new contracttypedetail();
                        contracttypedetail1._ContractType = result.FieldValueString("ContractCode");
                        contracttypedetail1._Description = result.FieldValueString("Description");

                        contractTypeDetail.Add(contracttypedetail1);
                        result.MoveNext();
                    }
                }

                Connection.CloseResults(result);
                DBUtils.CloseConnection();

            }
            catch (InvalidOperationException ioe)
            {
                _oLog.Debug(ioe.Message);
                DBUtils.CloseConnection();

                throw;
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();

                throw;
            }

            return contractTypeDetail;
        }
#endregion
#region Authenticate
        /// <summary>
        /// Checks the user's credentials against the instance and returns one authenticationInfo
        /// with IsAuthenticated, a Status, a description and an isAdminUserGroup flag. Unlike the
        /// lookups, it reports errors in the result and does not throw them.
        /// </summary>
        public Authenticate Authenticate(string pgmid, string userid, string password, string dataBaseInstance, List<KeyValuePair<string, string>> additionalParameters)
        {
            Authenticate authenticate = new Authenticate();
            authenticationInfo authinfo = new authenticationInfo();

            try
            {
                // The admin user comes from app settings, and its password is decrypted through
                // DBUtils.DecryptPassword.
                string strDBU = System.Configuration.ConfigurationManager.AppSettings["DatabaseUser"];
                string strDBS = System.Configuration.ConfigurationManager.AppSettings["DatabaseServer"];
                // Prefixing "Co" and taking Substring(2) gives back the instance name unchanged:
                // "Main" becomes "CoMain" and then "Main". A missing default setting becomes an
                // empty string instead of null.
                string strDBI = ("Co" + (String.IsNullOrWhiteSpace(dataBaseInstance) ? System.Configuration.ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance)).Substring(2);
                string adminPassword = DBUtils.DecryptPassword(System.Configuration.ConfigurationManager.AppSettings["DatabasePassword"]);
                bool salesRepAuthenticate = false;
                bool serviceLease = false;

                // Only its CompanyID is read below, to open the connection.
                AuthInfo adminAuthInfo = new AuthInfo()
                {
                    User = strDBU,
                    CompanyID = strDBI,
                    Password = adminPassword,
                    Version = "8.5.0"
                };
                // Opened before the parameter loop, so an exception from Convert.ToBoolean below
                // still reaches the outer handler, which closes the connection.
                DBUtils.CreateConnection(adminAuthInfo.CompanyID);
                AuthInfo proposedAuthInfo = new AuthInfo()
                {
                    User = userid,
                    CompanyID = strDBI,
                    Password = password,
                    Version = "8.5.0"
                };
                if (additionalParameters != null && additionalParameters.Count > 0)
                {

                    // Keys are matched in any letter case through ToUpper, and unknown keys are
                    // ignored. A later SALESREPAUTHENTICATE entry overrides an earlier one.
                    for (int i = 0; i < additionalParameters.Count; i++)
                    {
                        switch (additionalParameters[i].Key.ToUpper())
                        {
                            case "SALESREPAUTHENTICATE":
                                // Convert.ToBoolean accepts "true" or "false" in any case and
                                // returns false for null. Any other text throws FormatException,
                                // which the outer catch turns into a FAILURE result.
                                salesRepAuthenticate = Convert.ToBoolean(additionalParameters[i].Value);
                                break;
                            case "SERVICELEASE":
                                // Only the presence of this key matters; its value is not read.
                                serviceLease = true;
                                break;
                            default:
                                break;
                        }
                    }
                }
                try
                {
                    // A failed Authorize is detected only through an exception, which the inner
                    // catch turns into IsAuthenticated being false.
                    DBUtils.Authorize(proposedAuthInfo);
                    authinfo.IsAuthenticated = true;
                    // The service-lease branch wins over the sales-rep branch when both keys are
                    // sent. The user name is trimmed and upper-cased before the ADMIN comparison,
                    // so " admin " also skips both branches and takes the else path.
                    if (serviceLease && proposedAuthInfo.User.Trim().ToUpper() != "ADMIN")
                    {
                        
                        try
                        {
                            // This will throw an exception if the user doesn't have access to the sales rep module
                            DBUtils.CheckRights(Consts.SecuredObject.Agents.DescriptiveText(), DBUtils.CO_RIGHTS_ENUM.rSelect, proposedAuthInfo);
                        }
                        catch (Exception)
                        {
                            // This means that the user doesn't have access to the Sales Rep module, and shouldn't be able to use this front end
                            authinfo.IsAuthenticated = false;
                            authinfo.Status = SolmeNo.Resources.ResStrings.FAILURE;
                            authinfo.StatusDescription = "Please review your e-automate user permissions.";
                            authenticate.Add(authinfo);
                            // Returning here runs the inner finally, so the connection is closed
                            // before the response goes back.
                            return authenticate;
                        }

                        // Group membership is checked only after the Agents rights check passed.
                        // The result is returned as the text "True" or "False".
                        bool isAdminUser = DBUtils.IsAdminGroup(proposedAuthInfo);
                        authinfo.AdditionalParameters = new List<KeyValuePair<string,string>>() { new KeyValuePair<string,string> { Key = "isAdminUserGroup", Value = isAdminUser.ToString() } };
                    }
                    else if (salesRepAuthenticate && proposedAuthInfo.User.Trim().ToUpper() != "ADMIN")
                    {
                        bool isAdminUser = DBUtils.IsAdminGroup(proposedAuthInfo);
                        authinfo.AdditionalParameters = new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string> { Key = "isAdminUserGroup", Value = isAdminUser.ToString() } };
                        // isAdminUserGroup is already set before this check, so a rejected
                        // sales-rep login still carries it. The lookup uses the raw userid
                        // argument, not the trimmed name.
                        if (!CustomerUtils.HasSalesRepPosition(userid))
                        {
                            authinfo.IsAuthenticated = false;
                            authinfo.Status = SolmeNo.Resources.ResStrings.FAILURE;
                            authinfo.StatusDescription = "User is not associated with sales agent";
                            authenticate.Add(authinfo);
                            return authenticate;
                        }
                    }
                    else
                    {
                        // Reached for the ADMIN user, and for any user when neither flag was sent.
                        // isAdminUserGroup is set to "True" here without calling IsAdminGroup.
                        authinfo.AdditionalParameters = new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string> { Key = "isAdminUserGroup", Value = "True" } };
                    }

                }
                catch
                {
                    // This bare catch covers failures from Authorize, IsAdminGroup and
                    // HasSalesRepPosition alike. Status is not set here, so the code after the
                    // outer try still reports SUCCESS with IsAuthenticated false. Callers must
                    // therefore read IsAuthenticated rather than Status.
                    authinfo.IsAuthenticated = false;
                }
                finally
                {
                    // Runs on every exit from the inner try, including the early returns, so those
                    // paths do not call CloseConnection themselves.
                    DBUtils.CloseConnection();
                }
            }
            catch (Exception ex)
            {
                // Only failures outside the inner try reach here: reading settings, decrypting,
                // opening the connection, or parsing SALESREPAUTHENTICATE. IsAuthenticated is not
                // set on this path.
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();

                authinfo.Status = SolmeNo.Resources.ResStrings.FAILURE;
                authinfo.StatusDescription = ex.Message;
                authenticate.Add(authinfo);

                return authenticate;
            }

            // Reached both when authorization succeeded and when the inner catch cleared
            // IsAuthenticated.
            authinfo.Status = SolmeNo.Resources.ResStrings.SUCCESS;
            authinfo.StatusDescription = String.Empty;
            authenticate.Add(authinfo);
            return authenticate;
        }
#endregion
#region Internal Evaluate Permissions
    
        /// <summary>
        /// For each API name, lists every secured object and right it needs, with its description
        /// and whether this user holds it, plus an overall HasAllPermissions flag. The user's
        /// credentials serve only as the subject of the CheckRights calls.
        /// </summary>
        public InternalEvaluatePermissions InternalEvaluatePermissions(string pgmid, string userid, string password, string dataBaseInstance, API_NameData[] APIList, List<KeyValuePair<string, string>> additionalParameters)
        {
            string strDBI = String.IsNullOrWhiteSpace(dataBaseInstance) ? System.Configuration.ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            InternalEvaluatePermissions overallResponse = new InternalEvaluatePermissions();
            internalEvaluatePermissions oQuery = new internalEvaluatePermissions();
            InternalAPIPermissionList apiPermissionsList = new InternalAPIPermissionList();
            // Starts true and is cleared by any failed CheckRights. An empty APIList, or APIs with
            // no permissions defined, leave it true.
            bool bHasAllPermissions = true;
            // Collects one line for each API with no permissions defined. Every line starts with a
            // newline, so a non-empty description begins with one.
            StringBuilder sb = new StringBuilder();

            try
            {
                AuthInfo AuthInfo = new AuthInfo()
                {
                    User = userid,
                    CompanyID = strDBI,
                    Password = password,
                    Version = "8.5.0"
                };

                // One connection serves every lookup and rights check in the loop.
                DBUtils.CreateConnection(AuthInfo.CompanyID);

                // A null APIList throws NullReferenceException here, which the catch turns into a
                // FAILURE status.
                foreach (API_NameData API in APIList)
                {
                    internalAPIEntry apiPermissions = new internalAPIEntry();
                    List<EA_Permission> lstPermissions = EAPermissions.AllPermissionsFor(API.API_Name);

                    apiPermissions.APIName = API.API_Name;

                    // An API name with no entries is noted in the description and still gets an
                    // empty RequiredPermissions, so every requested API appears in the output.
                    if (lstPermissions.Count == 0)
                    {
                        sb.Append(Environment.NewLine + "No permissions defined for [" + API.API_Name + "]!");
                        apiPermissions.RequiredPermissions = new PermissionsForAPI();
                    }
                    else
                    {
                        PermissionsForAPI oCaptured = new PermissionsForAPI();

                        foreach (EA_Permission ea in lstPermissions)
                        {
                            permissionForAPI tested = new permissionForAPI();

                            tested.Permission = ea.SecuredObject.DescriptiveText();
                            tested.Rights = ea.Rights.ToString();

                            // The secured object's DescriptiveText is both the id looked up in
                            // CoSecuredObjects and the name later passed to CheckRights.
                            SQLString sql = new SQLString("SELECT Description FROM CoSecuredObjects WHERE SecuredObjectID=[@ObjectID]");
                            sql.addString("@ObjectID", ea.SecuredObject.DescriptiveText()); 
                            Results rs;
                            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
                            {
                                // Column 0 is Description, the only column selected.
                                tested.Description = rs.NZFieldValueString(0);

                                try
                                {
                                    // CheckRights reports a missing right by throwing. Any
                                    // exception, whatever its cause, is recorded as no permission
                                    // and clears bHasAllPermissions.
                                    DBUtils.CheckRights(tested.Permission, ea.Rights, AuthInfo);
                                    tested.HasPermission = true;
                                }
                                catch
                                {
                                    tested.HasPermission = false;
                                    bHasAllPermissions = false;
                                }
                            }
                            else
                            {
                                // When the description query does not succeed, the right is
                                // recorded as held without calling CheckRights, and
                                // bHasAllPermissions is left unchanged.
                                tested.HasPermission = true;
                            }
                            oCaptured.Add(tested);
                        }
                        apiPermissions.RequiredPermissions = oCaptured;
                    }
                    apiPermissionsList.Add(apiPermissions);
                }

                DBUtils.CloseConnection();
                oQuery.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                oQuery.StatusDescription = sb.ToString();
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();

                oQuery.Status = SolmeNo.Resources.ResStrings.FAILURE;
                oQuery.StatusDescription = ex.Message;
            }
            finally
            {
                // Set in finally, so a failure part-way still returns HasAllPermissions and the
                // entries gathered before the exception, next to the FAILURE status.
                oQuery.HasAllPermissions = bHasAllPermissions;
                oQuery.ListOfAPIs = apiPermissionsList;
            }

            // The response is a collection holding this single entry.
            overallResponse.Add(oQuery);
            return overallResponse;
        }

#endregion
#region Insert Physical Inventory Count Multi
    /// <summary>
    /// Method to create physical inventory count
    /// </summary>
    /// <param name="pgmid"></param>
    /// <param name="userid"></param>
    /// <param name="password"></param>
    /// <param name="dataBaseInstance"></param>
    /// <param name="PhysicalInventoryNumber"></param>
    /// <param name="InventoryCountList"></param>
    /// <returns></returns>
        public InsertPhysicalInventoryCountMulti InsertPhysicalInventoryCountMulti(string pgmid, string userid, string password, string dataBaseInstance, string PhysicalInventoryNumber, ESN_InventoryCount[] InventoryCountList, List<KeyValuePair<string, string>> additionalParameters)
        {
            // Each entry is checked and posted on its own. Outcomes go into oCreated and
            // failedList rather than being thrown, except for the rights check that follows.
            string strDBI = String.IsNullOrWhiteSpace(dataBaseInstance) ? System.Configuration.ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            InsertPhysicalInventoryCountMulti overallResponse = new InsertPhysicalInventoryCountMulti();
            insertPhysicalInventoryCountMulti oCreated = new insertPhysicalInventoryCountMulti();
            // Gathers a record for each rejection. The rights check after this line sits outside
            // any try, so an exception from it reaches the caller instead of becoming a FAILURE
            // status.
            FailedPhysicalInventoryList failedList = new FailedPhysicalInventoryList();


            // Validate the invoker of this API has permissions to use it
            DBUtils.ValidateRights(new SolmeNo.AuthInfo()
            {
                User = userid,
                CompanyID = strDBI,
                Password = password,
                Version = "8.5.0"
            }, "InsertPhysicalInventoryCountMulti", 1, true);
            
            // Validate input
            if (String.IsNullOrWhiteSpace(PhysicalInventoryNumber))
            {
                // Each early return closes the connection itself, because these checks run before
                // the try whose paths also close it.
                oCreated.Status = SolmeNo.Resources.ResStrings.FAILURE;
                oCreated.StatusDescription = ResErrors.PHYSICAL_INVENTORY_NUMBER_IS_REQUIRED;
                DBUtils.CloseConnection();
                overallResponse.Add(oCreated);
                return overallResponse;
            }

            // The physical inventory number must already exist. This method adds counts to it and
            // does not create it.
            if (! ItemUtils.PhysicalInventoryNumberExists(PhysicalInventoryNumber))
            {
                oCreated.Status = SolmeNo.Resources.ResStrings.FAILURE;
                oCreated.StatusDescription = ResErrors.PHYSICAL_INVENTORY_NUMBER_NOT_FOUND;
                DBUtils.CloseConnection();
                overallResponse.Add(oCreated);
                return overallResponse;
            }

            // A null or empty list is reported as a failure rather than as a success with nothing
            // posted.
            if (InventoryCountList == null || InventoryCountList.Length == 0)
            {
                oCreated.Status = SolmeNo.Resources.ResStrings.FAILURE;
                oCreated.StatusDescription = ResErrors.NO_INVENTORY_COUNTS;
                DBUtils.CloseConnection();
                overallResponse.Add(oCreated);
                return overallResponse;
            }


            // OKAY. We can enter the list ...
            try
            {
                // Per-call caches keyed by the caller's text: item number to ESN_Item, warehouse
                // code to id, and "Bin:Warehouse" to bin id, so repeated entries skip repeat
                // lookups. Only successful lookups are stored, so an unknown value is looked up
                // again each time it appears. Keys compare case-sensitively.
                Hashtable htItems = new Hashtable();
                Hashtable htWarehouses = new Hashtable();
                Hashtable htBins = new Hashtable();
                foreach (ESN_InventoryCount onePhysical in InventoryCountList)
                {
                    // Each entry runs a chain of checks gated by bPreCheck. The first failing
                    // check records one error and skips the rest, so the pre-checks add at most
                    // one failure record per entry.
                    int iWarehouseID = 0;
                    int iBinID = 0;
                    ESN_Item theItem = null;
                    bool bPreCheck = true;

                    if (string.IsNullOrWhiteSpace(onePhysical.ItemNumber))
                    {
                        AddEntryError(failedList, onePhysical, ResErrors.ITEM_NUMBER_IS_REQUIRED); 
                        bPreCheck = false;
                    }

                    if (bPreCheck)
                    {
                        if (htItems.ContainsKey(onePhysical.ItemNumber))
                        {
                            theItem = (ESN_Item)htItems[onePhysical.ItemNumber];
                        }
                        else
                        {
                            theItem = ItemUtils.GetItemExtended(onePhysical.ItemNumber);
                            if (theItem == null)
                            {
                                AddEntryError(failedList, onePhysical, ResErrors.ITEM_NUMBER_DOES_NOT_EXIST_IN_ERP); 
                                bPreCheck = false;
                            }
                            else
                            {
                                htItems[onePhysical.ItemNumber] = theItem;
                            }
                        }
                    }

                    // Do we have the Warehouse?
                    if (bPreCheck && string.IsNullOrWhiteSpace(onePhysical.Warehouse))
                    {
                        AddEntryError(failedList, onePhysical, ResErrors.WAREHOUSE_IS_REQUIRED); 
                        bPreCheck = false;
                    }
                    if (bPreCheck)
                    {
                        if (htWarehouses.ContainsKey(onePhysical.Warehouse))
                        {
                            iWarehouseID = (int)htWarehouses[onePhysical.Warehouse];
                        }
                        else
                        {
                            // The resolved warehouse id is also needed for the bin lookup below,
                            // since bins are resolved within a warehouse.
                            iWarehouseID = ItemUtils.GetWarehouseID(onePhysical.Warehouse);
                            // just make sure it's valid
                            if (iWarehouseID <= 0)
                            {
                                AddEntryError(failedList, onePhysical, ResErrors.WAREHOUSE_NOT_FOUND); 
                                bPreCheck = false;
                            }
                            else
                            {
                                htWarehouses[onePhysical.Warehouse] = iWarehouseID;
                            }
                        }
                    }

                   if (bPreCheck && string.IsNullOrWhiteSpace(onePhysical.Bin))
                    {
                        AddEntryError(failedList, onePhysical, ResErrors.BIN_IS_REQUIRED); 
                        bPreCheck = false;
                    }
                    if (bPreCheck)
                    {
                        // GetBinID takes the warehouse id, so the cache key includes the
                        // warehouse. Bin "A1" in warehouse "MAIN" is stored under "A1:MAIN", apart
                        // from "A1" in any other warehouse.
                        string hashKey = onePhysical.Bin + ":" + onePhysical.Warehouse;
                        if (htBins.ContainsKey(hashKey))
                        {
                            iBinID = (int)htBins[hashKey];
                        }
                        else
                        {
                            iBinID = ItemUtils.GetBinID(onePhysical.Bin, iWarehouseID);
                            if (iBinID <= 0)
                            {
                                AddEntryError(failedList, onePhysical, ResErrors.BIN_NOT_FOUND); 
                                bPreCheck = false;
                            }
                            else
                            {
                                htBins[hashKey] = iBinID;
                            }
                        }
                    }


                    // Zero passes; only negative quantities are rejected.
                    if (bPreCheck && onePhysical.QuantityCounted < 0.0M)
                    {
                        AddEntryError(failedList, onePhysical, ResErrors.QUANTITY_COUNTED_INVALID); 
                        bPreCheck = false;
                    }
                    if (bPreCheck && string.IsNullOrWhiteSpace(onePhysical.InventoriedBy))
                    {
                        AddEntryError(failedList, onePhysical, ResErrors.INVENTORIED_BY_IS_REQUIRED); 
                        bPreCheck = false;
                    }
                    if (bPreCheck)
                    {
                        // theItem is non-null here, because a missing item clears bPreCheck
                        // earlier.
                        if (theItem.Serialized)
                        {
                            if (onePhysical.SerialNumbers == null || onePhysical.SerialNumbers.Length == 0)
                            {
                                AddEntryError(failedList, onePhysical, ResErrors.SERIAL_NUMBERS_REQUIRED_FOR_COUNT); 
                                bPreCheck = false;
                            }
                            else if ((Decimal)onePhysical.SerialNumbers.Length != onePhysical.QuantityCounted)
                            {
                                // The serial count must equal QuantityCounted exactly. A count of
                                // 3 with two serials gives a message with [COUNT] replaced by 3
                                // and [SNCOUNT] by 2. A fractional count such as 2.5 can never
                                // match.
                                AddEntryError(failedList, onePhysical,
                                    ResErrors.SERIAL_NUMBER_COUNT_WRONG.Replace("[COUNT]", onePhysical.QuantityCounted.ToString()).Replace("[SNCOUNT]", onePhysical.SerialNumbers.Length.ToString())
                                 );
                                bPreCheck = false;
                            }
                            else
                            {
                                foreach (ESN_SerialNumber oneSN in onePhysical.SerialNumbers)
                                {
                                    // Stops at the first blank serial, so only one error is
                                    // recorded for the entry. Duplicate serials are not checked
                                    // here.
                                    if (string.IsNullOrWhiteSpace(oneSN.SerialNumber))
                                    {
                                        AddEntryError(failedList, onePhysical, ResErrors.SERIAL_NUMBER_MISSING); 
                                        bPreCheck = false;
                                        break; // No more evaluating ...
                                    }
                                }
                            }
                        }
                        else if (onePhysical.SerialNumbers != null)
                        {
                            // For a non-serialized item, a null array, an empty array, or one
                            // entry with a blank serial are all accepted. Two entries, or one
                            // entry with text, are rejected.
                            if (onePhysical.SerialNumbers.Length > 1 || (onePhysical.SerialNumbers.Length == 1 && !string.IsNullOrWhiteSpace(onePhysical.SerialNumbers[0].SerialNumber)))
                            {
                                AddEntryError(failedList, onePhysical, ResErrors.SERIAL_NUMBERS_INAPPROPRIATE); 
                                bPreCheck = false;
                            }
                        }
                    }
                    if (bPreCheck)
                    {
                        // Okay. Now we're ready to commit the transaction to the system!
                        Command com = new Command();

                        // One Command object is reused. The serialized path clears its parameters
                        // before each call, so every execution carries a fresh set.
                        com.SetProcedure("[ESN_InsertPhysicalInventoryCount]");

                        if (theItem.Serialized)
                        {
                            // Makes one stored-procedure call per serial number, each passing the
                            // entry's full QuantityCounted with that serial. A rejected serial
                            // adds its own failure record, so one entry can produce several while
                            // its other serials are still posted.
                            foreach (ESN_SerialNumber oneSN in onePhysical.SerialNumbers)
                            {
                                com.ClearParameters();
                                // Add IN parameters
                                com.AddString("@vs_PhysicalInventoryNo", PhysicalInventoryNumber);
                                com.AddInt("@vi_ItemID ", theItem.ItemID);
                                com.AddInt("@vi_WarehouseID", iWarehouseID);
                                com.AddInt("@vi_BinID", iBinID);
                                com.AddDecimal("@vd_QuantityCounted", onePhysical.QuantityCounted);
                                com.AddString("@vs_InventoriedBy", onePhysical.InventoriedBy);
                                com.AddString("@vs_SerialNumber", oneSN.SerialNumber);
                                // and OUT parameters
                                com.AddBool("@rb_Successful", false, Command.ParameterDirection.OUT);
                                com.AddString("@rs_ErrorMsg", "", 255, Command.ParameterDirection.OUT);
                                Connection.ExecuteCommand(com);
                                // Failure comes back through the OUT flag rather than as an
                                // exception. The procedure's text in @rs_ErrorMsg becomes the
                                // failure record's explanation.
                                if (!com.ParameterBool("@rb_Successful"))
                                {
                                    AddEntryError(failedList, onePhysical, com.ParameterString("@rs_ErrorMsg")); 
                                }
                            }
                        }
                        else
                        {
                            com.AddString("@vs_PhysicalInventoryNo", PhysicalInventoryNumber);
                            com.AddInt("@vi_ItemID ", theItem.ItemID);
                            com.AddInt("@vi_WarehouseID", iWarehouseID);
                            com.AddInt("@vi_BinID", iBinID);
                            com.AddDecimal("@vd_QuantityCounted", onePhysical.QuantityCounted);
                            com.AddString("@vs_InventoriedBy", onePhysical.InventoriedBy);
                            // Non-serialized counts are posted once, with an empty serial number.
                            com.AddString("@vs_SerialNumber", "");
                            // and OUT parameters
                            com.AddBool("@rb_Successful", false, Command.ParameterDirection.OUT);
                            com.AddString("@rs_ErrorMsg", "", 255, Command.ParameterDirection.OUT);
                            Connection.ExecuteCommand(com);
                            if (!com.ParameterBool("@rb_Successful"))
                            {
                                AddEntryError(failedList, onePhysical, com.ParameterString("@rs_ErrorMsg")); 
                            }
                        }
                    }

                }
                // Did we have to fail any? 
                if (failedList.Count == 0)
                {
                    // With no failures, FailedList is left unset.
                    oCreated.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                    oCreated.StatusDescription = "";
                }
                else
                {
                    // The overall status is FAILURE only when the number of failure records equals
                    // the number of entries. With 3 entries and 1 failure the result is SUCCESS
                    // plus FailedList. Serialized entries can add one record per serial, so the
                    // comparison counts records, not entries.
                    oCreated.Status = failedList.Count == InventoryCountList.Length ? SolmeNo.Resources.ResStrings.FAILURE : SolmeNo.Resources.ResStrings.SUCCESS;
                    oCreated.StatusDescription = ResErrors.SEE_INVENTORY_COUNT_FAILURES;
                    oCreated.FailedList = failedList;
                }
                DBUtils.CloseConnection();
            }
            catch (Exception ex)
            {
                // An unexpected exception ends processing. FailedList is not attached to the
                // response on this path, even if some entries were already rejected.
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();

                oCreated.Status = SolmeNo.Resources.ResStrings.FAILURE;
                oCreated.StatusDescription = ex.Message;

            }

            overallResponse.Add(oCreated);
            return overallResponse;
        }
        /// <summary>
        /// Copies the rejected entry's fields and the given explanation into a new failure record
        /// and appends it to oFailed. A single entry may be added more than once.
        /// </summary>
        private void AddEntryError(FailedPhysicalInventoryList oFailed, ESN_InventoryCount entry, string explanation)
        {
            failedPhysicalInventoryCount oEntry = new failedPhysicalInventoryCount();

            oEntry.ItemNumber = entry.ItemNumber;
            oEntry.Warehouse = entry.Warehouse;
            oEntry.Bin = entry.Bin;
            oEntry.QuantityCounted = entry.QuantityCounted;
            oEntry.InventoriedBy = entry.InventoriedBy;
            // Serial numbers are copied only under the same test used for non-serialized items:
            // more than one entry, or a single non-blank one. Otherwise SerialNumbers stays unset.
            // Copied values may include blank serials.
            if (entry.SerialNumbers != null && (entry.SerialNumbers.Length > 1 || (entry.SerialNumbers.Length == 1 && !string.IsNullOrWhiteSpace(entry.SerialNumbers[0].SerialNumber))))
            {
                oEntry.SerialNumbers = new string[entry.SerialNumbers.Length];
                for (int i=0;i<entry.SerialNumbers.Length;i++)
                {
                    oEntry.SerialNumbers[i] = entry.SerialNumbers[i].SerialNumber;
                }
            }
            oEntry.Explanation = explanation;
            oFailed.Add(oEntry);
        }
    }
#endregion
}
