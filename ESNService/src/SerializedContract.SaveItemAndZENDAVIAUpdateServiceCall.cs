/*
 * Serves web-service operations against an ERP database: it lists active warehouse bins, lists
 * meter types, validates and saves an item together with its model, updates an item vendor cost,
 * and updates a service call's description, purchase order number, notes and status. Each
 * operation picks the database instance from its argument or the DefaultDataBaseInstance app
 * setting, builds an AuthInfo from the caller's credentials and passes it to
 * DBUtils.ValidateRights before any data work. Most operations turn errors into a FAILURE status
 * with the exception message inside the returned list, while MeterCodeList logs and rethrows. Each
 * path calls DBUtils.CloseConnection before it returns, and some call it more than once. The rest
 * of the class holds per-operation response objects, status-description strings and nested classes
 * of upper-case keys for additional parameters.
 */
#region Using Statements

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using SolmeNo;
using SolmeNo.Resources;

using DG.DB;
using log4net;
using EquipmentLookup;

#endregion Using Statements

namespace PriviLix.GARBERO.ESNService
{
		/// <summary>
		/// This class provides implementation for all operations that will be exposed as part of the service
		/// </summary>
    public partial class SerializedContract : ISerializedContract
    {
        /// <summary>
        /// One logger shared by every instance, because the field is static. The type initializer
        /// is the current method when this runs, so its DeclaringType is this class and log entries
        /// are filed under it.
        /// </summary>
        private static readonly ILog _oLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region GetLocationList

        /// <summary>
        /// This method gets the list of locations and bins from the ERP
        /// </summary>
        /// <param name="pgmid"></param>
        /// <param name="userid"></param>
        /// <param name="password"></param>
        /// <param name="dataBaseInstance"></param>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public GetLocationList GetLocationList(string pgmid, string userid, string password, string dataBaseInstance, string dateTime, string locationNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            // A null, empty or whitespace-only instance falls back to the configured default, so
            // callers may leave it blank. Any other value is used as given, for example "CO2"
            // stays "CO2".
            string dataBaseID = (string.IsNullOrWhiteSpace(dataBaseInstance)) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            // The wrapper list gets its single response entry before the try block. Both the
            // success path and the catch write into that same entry, so the caller always receives
            // exactly one item carrying the status.
            GetLocationList locationList = new GetLocationList();
            locationlist2 locationListResponse = new locationlist2();

            locationList.Add(locationListResponse);
            try
            {
                AuthInfo oAuthInfo = new AuthInfo();
                oAuthInfo.User = userid;
                oAuthInfo.CompanyID = dataBaseID;
                oAuthInfo.Password = password;
                // The version string is fixed and sent with the credentials. Each operation in
                // this file sends the same value.
                oAuthInfo.Version = "8.5.0";
                // This runs before any query. Any exception it raises lands in the catch below and
                // comes back as a FAILURE status with the exception message.
                DBUtils.ValidateRights(oAuthInfo, "GetLocationList", 3, true);

                // The inner join yields one row per active bin, paired with its active warehouse.
                // A warehouse with three active bins gives three Location entries that repeat the
                // warehouse number and description. An active warehouse with no active bins gives
                // none. The base WHERE clause is always present, so each optional filter below
                // starts with AND.
                SQLString stmt = new SQLString("SELECT " +
                                               "   b.Bin, " +
                                               "   b.Description BinDescription,"+
                                               "   w.Warehouse," +
                                               "   w.Description WarehouseDescription" +
                                               " FROM ICWarehouses w" +
                                               " INNER JOIN ICBins b ON b.WarehouseID = w.WarehouseID" +
                                               " WHERE w.Active = 1 AND b.Active = 1 ");

                // Position the query for a full list or filter on a location
                if (!string.IsNullOrWhiteSpace(locationNumber))
                {
                    // The location number is bound as a named parameter instead of being
                    // concatenated into the SQL text. It matches the warehouse number exactly.
                    stmt.Append(" AND ( w.Warehouse = [@Warehouse]) ");
                    stmt.addString("@Warehouse", locationNumber);
                }

                DateTime dtTime;
                // The date is parsed with the invariant culture, and a string with no offset is
                // read as UTC. A null, empty or unparseable value skips the filter. So does a date
                // that falls on the same day as DateTime.MinValue, so "0001-01-01" also returns
                // the full list. Only the warehouse's LastUpdate is compared, so a change that
                // touches only a bin does not make that bin pass the filter.
                if (DateTime.TryParse(dateTime, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out dtTime) && dtTime.Date != DateTime.MinValue.Date)
                {
                    stmt.Append(" AND (w.LastUpdate >= [@DateTime]) ");
                    stmt.addDateTime("@DateTime", dtTime);
                }

                Results rs;
                // Rows are read only when execution reports success. If it reports false, no
                // exception is raised, the list stays empty and the status below is still SUCCESS.
                if (Connection.ExecuteSQLStringWithRs(stmt, out rs))
                {
                    while (rs.HasMoreRecords())
                    {
                        Location location = new Location();
                        location._LocationNumber = rs.FieldValueString("Warehouse");
                        location._LocationDescription = rs.FieldValueString("WarehouseDescription");
                        location._BinNumber = rs.FieldValueString("Bin");
                        location._BinDescription = rs.FieldValueString("BinDescription");
                        // Each row appends to the single response entry created before the try.
                        // MoveNext must follow, or HasMoreRecords would keep seeing the same
                        // record.
                        locationListResponse.Locations.Add(location);
                        rs.MoveNext();
                    }
                }

                // The result set is released and the connection closed before the status is
                // written. An exception in either call is caught below and turns the reply into a
                // FAILURE.
                Connection.CloseResults(rs);
                DBUtils.CloseConnection();
                // SUCCESS with an empty description is set only after every step above completed,
                // including the case where the query returned no rows.
                locationListResponse.Status = ResStrings.SUCCESS;
                locationListResponse.StatusDescription = string.Empty;
            }
            catch (Exception e)
            {
                // The message is logged at Debug level and also returned to the caller as the
                // status description. The connection is closed here as well, because the normal
                // close above may not have been reached.
                _oLog.Debug(e.Message);
                DBUtils.CloseConnection();
                locationListResponse.Status = ResStrings.FAILURE;
                locationListResponse.StatusDescription = e.Message;
            }

            // The same list object is returned on both paths. Only the status fields and Locations
            // of its one entry differ.
            return locationList;
        }
        #endregion GetLocationList

        #region MeterCodeList

        /// <summary>
        /// This method gets the list of meter codes from the ERP
        /// </summary>
        /// <param name="pgmid"></param>
        /// <param name="userid"></param>
        /// <param name="password"></param>
        /// <param name="dataBaseInstance"></param>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public MeterCodeList MeterCodeList(string pgmid, string userid, string password, string dataBaseInstance, string dateTime)
        {
            // Same fallback to the configured default instance as the other operations.
            string dataBaseID = (string.IsNullOrWhiteSpace(dataBaseInstance)) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            // The list starts empty and grows by one entry per meter type. It has no status entry,
            // so an empty list is what the caller sees when no row matches.
            MeterCodeList ml = new MeterCodeList();
            try
            {
                // The rights check uses the named ViewRights code and the operation name
                // "MeterCodeList". A failure here goes to the catch and is rethrown.
                DBUtils.ValidateRights(new AuthInfo() { User = userid, CompanyID = dataBaseID, Password = password, Version = "8.5.0" }, "MeterCodeList", (int)DBUtils.RightsCode.ViewRights, true);
                DateTime dtTime;
                // Parsing uses the invariant culture and treats an offset-free string as UTC.
                // Unlike GetLocationList, a parsed minimum date still adds the filter.
                bool isValidDate = DateTime.TryParse(dateTime, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out dtTime);
                SQLString stmt = new SQLString(@"
				SELECT
					t.MeterType,
					t.Description
				FROM
					MTMeterTypes t
				");

                // A valid date limits the list to meter types changed after it. The comparison is
                // strict, so a row whose UpdateDate equals the given time is left out, unlike the
                // >= used for locations.
                if (isValidDate)
                {
                    // WHERE is added here, not AND, because the base query has no WHERE clause of
                    // its own.
                    stmt.Append(@" WHERE t.UpdateDate > [@BegDateTime] ");
                    stmt.addDateTime("@BegDateTime", dtTime);
                }

                Results rs;
                if (Connection.ExecuteSQLStringWithRs(stmt, out rs))
                {
                    while (rs.HasMoreRecords())
                    {
                        metercodelist m = new metercodelist();
                        m._MeterCode = rs.FieldValueString("MeterType");
                        // The code column is read with FieldValueString and the description with
                        // NZFieldValueString. A change to either column's reader can change what
                        // the caller gets for missing values.
                        m._Description = rs.NZFieldValueString("Description");
                        ml.Add(m);
                        rs.MoveNext();
                    }
                }

                Connection.CloseResults(rs);
                DBUtils.CloseConnection();
            }
            catch (Exception e)
            {
                // Unlike the other operations, errors are not folded into a status. After the log
                // and the connection close, the bare throw rethrows the original exception with
                // its stack trace, and it reaches the service caller.
                _oLog.Debug(e.Message);
                DBUtils.CloseConnection();
                throw;
            }
            // This is reached only when no exception occurred. The list may be empty.
            return ml;
        }
        #endregion MeterCodeList

        #region SaveItem

        /// <summary>
        /// This method saves an item to the ERP
        /// </summary>
        /// <param name="pgmid"></param>
        /// <param name="userid"></param>
        /// <param name="password"></param>
        /// <param name="dataBaseInstance"></param>
        /// <param name="itemNumber"></param>
        /// <param name="active"></param>
        /// <param name="barCode"></param>
        /// <param name="categoryCode"></param>
        /// <param name="cost"></param>
        /// <param name="description"></param>
        /// <param name="equipmentCode"></param>
        /// <param name="inventoryCode"></param>
        /// <param name="introductionDate"></param>
        /// <param name="metered"></param>
        /// <param name="model"></param>
        /// <param name="msrp"></param>
        /// <param name="oemCompatible"></param>
        /// <param name="oemNumber"></param>
        /// <param name="remarks"></param>
        /// <param name="returnable"></param>
        /// <param name="salesCode"></param>
        /// <param name="segment"></param>
        /// <param name="serialized"></param>
        /// <param name="serviceCode"></param>
        /// <param name="unitOfMeasure"></param>
        /// <param name="vendorStatus"></param>
        /// <param name="webEnabled"></param>
        /// <param name="weight"></param>
        /// <param name="weightUnitOfMeasure"></param>
        /// <param name="yield"></param>
        /// <param name="make"></param>
        /// <param name="mfgDiscontinuedDate"></param>
        /// <param name="modelIsHost"></param>
        /// <param name="modelCategory"></param>
        /// <param name="modelIsAccessory"></param>
        /// <param name="serviceDiscontinuedDate"></param>
        /// <returns></returns>
        public SaveItem SaveItem(
            string pgmid, string userid, string password, string dataBaseInstance, string itemNumber, bool active, string barCode, string categoryCode, decimal cost, string description, string equipmentCode, 
            string inventoryCode, DateTime introductionDate, bool metered, string model, decimal msrp, bool oemCompatible, string oemNumber, string remarks, bool returnable, string salesCode,
            string segment, bool serialized, string serviceCode, string unitOfMeasure, string vendorStatus, bool webEnabled, decimal weight, string weightUnitOfMeasure, int yield, string make, string modelCategory,
            bool modelIsHost, bool modelIsAccessory, DateTime mfgDiscontinuedDate, DateTime serviceDiscontinuedDate)
        {
            // Same fallback to the configured default instance as the other operations.
            string dataBaseID = (string.IsNullOrWhiteSpace(dataBaseInstance)) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            // The response list starts empty, and its Count serves as the "no error so far" flag.
            // Every validation failure adds the one shared updateItem, which makes Count 1 and
            // skips all later checks. Exactly one entry is added on every path that ends normally.
            SaveItem saveItemResponse = new SaveItem();
            try
            {
                AuthInfo oAuthInfo = new AuthInfo();
                oAuthInfo.User = userid;
                oAuthInfo.CompanyID = dataBaseID;
                oAuthInfo.Password = password;
                oAuthInfo.Version = "8.5.0";
                // The rights check for saving passes the operation name "SaveItem" with rights
                // code 1. A failure goes to the catch and becomes a FAILURE entry.
                DBUtils.ValidateRights(oAuthInfo, "SaveItem", 1, true);

                bool itemExists;
                // This stays false when the item number is missing or unknown. It is set only from
                // an existing item, and it later decides whether an equipment code is required and
                // how a new model is flagged.
                bool equipmentExistsForItem = false;

                ESN_Item esnItem = null;
                ESN_ItemCategory itemCategory = null;
                ESN_ItemCode equipmentCode1 = null;
                ESN_ItemCode salesCode1 = null;
                ESN_ItemCode serviceCode1 = null;
                ESN_UnitOfMeasure unitOfMeasure1 = null;
                ESN_UnitOfMeasure weightUnitOfMeasure1 = null;
                ESN_Model updateModel = null;
                // This single entry carries whichever outcome is reached: the first validation
                // error, a model error, or the result of the item save.
                saveItem updateItem = new saveItem();

                if (!string.IsNullOrWhiteSpace(itemNumber))
                {
                    // Only existing items can be saved. A number that finds no item produces an
                    // error instead of a new item.
                    esnItem = ItemUtils.GetItemExtended(itemNumber);
                    // A null lookup result means the item is unknown. That path adds the failure
                    // entry and skips everything else.
                    itemExists = (esnItem != null) ? true : false;
                    if (!itemExists)
                    {
                        // Adding the entry here makes the Count check below false, so no further
                        // validation runs.
                        updateItem._Status = ResStrings.FAILURE;
                        updateItem._StatusDescription = ResErrors.ITEM_NUMBER_DOES_NOT_EXIST_IN_ERP;
                        saveItemResponse.Add(updateItem);
                    }
                    else
                    {
                        // We check EquipmentExistsForItem in the case the item has equipment associated but
                        // the item is missing the EquipmentRequired flag (multi-level equipment data).
                        equipmentExistsForItem = esnItem.EquipmentExistsForItem();
                    }
                }
                else
                {
                    // A null, empty or whitespace item number fails before any lookup is made.
                    updateItem._Status = ResStrings.FAILURE;
                    updateItem._StatusDescription = ResErrors.ITEM_NUMBER_IS_REQUIRED;
                    saveItemResponse.Add(updateItem);
                }

                // Everything below runs only if the item was found. Each nested Count check
                // repeats this guard after the next validation step.
                if (saveItemResponse.Count == 0)
                {
                    if (!string.IsNullOrWhiteSpace(description))
                    {
                        // The category is required and must resolve. The assignment inside the
                        // condition keeps the resolved category for the save. A blank code takes
                        // the next branch, and an unknown code such as "XYZ" fails as invalid.
                        if (!string.IsNullOrWhiteSpace(categoryCode) && ((itemCategory = ItemUtils.GetItemCategory(categoryCode)) == null))
                        {
                            updateItem._Status = ResStrings.FAILURE;
                            updateItem._StatusDescription = ResErrors.INVALID_CATEGORY_CODE;
                            saveItemResponse.Add(updateItem);
                        }
                        else if (string.IsNullOrWhiteSpace(categoryCode))
                        {
                            // Reached only when the category code is blank, because a non-blank
                            // code either resolved or failed in the branch above.
                            updateItem._Status = ResStrings.FAILURE;
                            updateItem._StatusDescription = ResErrors.CATEGORY_CODE_IS_REQUIRED;
                            saveItemResponse.Add(updateItem);
                        }

                        if (saveItemResponse.Count == 0)
                        {
                            // An equipment code is optional unless the item already has equipment.
                            // A given code must resolve as an Equipment-type code. When the code
                            // is blank and the item has no equipment, a default-constructed code
                            // is used instead.
                            if (!string.IsNullOrWhiteSpace(equipmentCode))
                            {
                                if ((equipmentCode1 = ItemUtils.GetItemCode(equipmentCode, ESN_ItemCode.CodeType.Equipment)) == null)
                                {
                                    updateItem._Status = ResStrings.FAILURE;
                                    updateItem._StatusDescription = ResErrors.INVALID_EQUIPMENT_CODE;
                                    saveItemResponse.Add(updateItem);
                                }
                            }
                            else if (equipmentExistsForItem)
                            {
                                // A blank equipment code is rejected for an item that already has
                                // equipment, even if its EquipmentRequired flag is not set.
                                updateItem._Status = ResStrings.FAILURE;
                                updateItem._StatusDescription = ResErrors.ITEM_HAS_EQUIPMENT_EQUIPMENT_CODE_REQUIRED;
                                saveItemResponse.Add(updateItem);
                            }
                            else
                            {
                                // Assigning an object here keeps equipmentCode1 non-null, which
                                // the later model check relies on when it reads its ID.
                                equipmentCode1 = new ESN_ItemCode();
                            }
                        }

                        if (saveItemResponse.Count == 0)
                        {
                            // The sales code is optional. A given code must resolve as a
                            // Sales-type code, and a blank one leaves a default-constructed code
                            // in place.
                            if (!string.IsNullOrWhiteSpace(salesCode))
                            {
                                if ((salesCode1 = ItemUtils.GetItemCode(salesCode, ESN_ItemCode.CodeType.Sales)) == null)
                                {
                                    updateItem._Status = ResStrings.FAILURE;
                                    updateItem._StatusDescription = ResErrors.INVALID_SALES_CODE;
                                    saveItemResponse.Add(updateItem);
                                }
                            }
                            else
                            {
                                salesCode1 = new ESN_ItemCode();
                            }

                            if (saveItemResponse.Count == 0)
                            {
                                // The service code follows the same rule as the sales code, but it
                                // is looked up as a Service-type code.
                                if (!string.IsNullOrWhiteSpace(serviceCode))
                                {
                                    if ((serviceCode1 = ItemUtils.GetItemCode(serviceCode, ESN_ItemCode.CodeType.Service)) == null)
                                    {
                                        updateItem._Status = ResStrings.FAILURE;
                                        updateItem._StatusDescription = ResErrors.INVALID_SERVICE_CODE;
                                        saveItemResponse.Add(updateItem);
                                    }
                                }
                                else
                                {
                                    serviceCode1 = new ESN_ItemCode();
                                }

                                if (saveItemResponse.Count == 0)
                                {
                                    // The unit of measure is required and must resolve. The false
                                    // argument here differs from the true passed for the weight
                                    // unit below. A blank value falls to the next branch, which
                                    // reports it as required rather than invalid.
                                    if (!string.IsNullOrWhiteSpace(unitOfMeasure) && ((unitOfMeasure1 = ItemUtils.GetUnitOfMeasure(unitOfMeasure, false)) == null))
                                    {
                                        updateItem._Status = ResStrings.FAILURE;
                                        updateItem._StatusDescription = ResErrors.INVALID_UNIT_OF_MEASURE;
                                        saveItemResponse.Add(updateItem);
                                    }
                                    else if (string.IsNullOrWhiteSpace(unitOfMeasure))
                                    {
                                        updateItem._Status = ResStrings.FAILURE;
                                        updateItem._StatusDescription = ResErrors.UNIT_OF_MEASURE_IS_REQUIRED;
                                        saveItemResponse.Add(updateItem);
                                    }

                                    if (saveItemResponse.Count == 0)
                                    {
                                        // The weight unit is optional. A given value is looked up
                                        // with true as the second argument, and a blank one gives
                                        // a default-constructed unit.
                                        if (!string.IsNullOrWhiteSpace(weightUnitOfMeasure))
                                        {
                                            if ((weightUnitOfMeasure1 = ItemUtils.GetUnitOfMeasure(weightUnitOfMeasure, true)) == null)
                                            {
                                                updateItem._Status = ResStrings.FAILURE;
                                                updateItem._StatusDescription = ResErrors.INVALID_WEIGHT_UNIT_OF_MEASURE;
                                                saveItemResponse.Add(updateItem);
                                            }
                                        }
                                        else
                                        {
                                            weightUnitOfMeasure1 = new ESN_UnitOfMeasure();
                                        }

                                        if (saveItemResponse.Count == 0)
                                        {
                                            // A supplied model number leads to creating or
                                            // updating that model before the item is saved.
                                            // Without one, the branches after this block either
                                            // reject the request or attach an empty model.
                                            if (!string.IsNullOrWhiteSpace(model))
                                            {
                                                //Please note: The Model object is going to define whether a Model and ModelID to created/updated.

                                                //Let's check if Model already exists.
                                                ESN_Model currentModel = ItemUtils.GetModel(model);


                                                //If MAKE or MODELCATEGORY does not exist, in any case the response should be error.
                                                //Model can exist or not exist. If the model exists it will be updated but still MAKE and MODELCATEGORY are required.
                                                if (string.IsNullOrWhiteSpace(make) || string.IsNullOrWhiteSpace(modelCategory))
                                                {
                                                    // Make and model category are both required whenever
                                                    // a model is supplied. The message depends on
                                                    // whether the model already exists, for example
                                                    // model "M1" unknown with make blank gives the
                                                    // "cannot create" message. From here on, failures
                                                    // close the connection and return at once.
                                                    updateItem._Status = ResStrings.FAILURE;
                                                    updateItem._StatusDescription = (currentModel == null)
                                                                                        ?
                                                                                            ResErrors
                                                                                                .
                                                                                                MODEL_DOES_NOT_EXIST_CANNOT_CREATE_WITHOUT_MAKE_MODELCATEGORY
                                                                                        :
                                                                                            ResErrors
                                                                                                .
                                                                                                MAKE_AND_MODEL_CATEGORY_REQUIRED_FOR_MODEL;
                                                    saveItemResponse.Add(updateItem);
                                                    // Model failures return at once, before the item is
                                                    // touched. The connection is closed before each of
                                                    // these early returns.
                                                    DBUtils.CloseConnection();
                                                    return saveItemResponse;
                                                }

                                                //If MAKE doesn't exist we have no Item Model information to work with.  Return an error.
                                                ESN_Make currentMake = ItemUtils.GetMake(make);

                                                // An unknown make stops the save. The wording again
                                                // depends on whether the model exists.
                                                if (currentMake == null)
                                                {
                                                    updateItem._Status = ResStrings.FAILURE;
                                                    updateItem._StatusDescription = (currentModel == null)
                                                                                        ?
                                                                                            ResErrors
                                                                                                .MODEL_DOES_NOT_EXIST_CANNOT_CREATE_NEW_MODEL_MAKE_IS_INVALID
                                                                                        :
                                                                                            ResErrors
                                                                                                .
                                                                                                CANNOT_UPDATE_MODEL_MAKE_IS_INVALID;
                                                    saveItemResponse.Add(updateItem);
                                                    DBUtils.CloseConnection();
                                                    return saveItemResponse;
                                                }

                                                // An unknown model category stops the save in the
                                                // same way, before anything is written.
                                                ESN_ModelCategory modelCat = ItemUtils.GetModelCategory(modelCategory);

                                                //If MODELCATEGORY doesn't exist we have no Item Model information to work with.  Return an error.
                                                if (modelCat == null)
                                                {
                                                    updateItem._Status = ResStrings.FAILURE;
                                                    updateItem._StatusDescription = (currentModel == null)
                                                                                        ?
                                                                                            ResErrors
                                                                                                .
                                                                                                MODEL_DOES_NOT_EXIST_CANNOT_CREATE_NEW_MODEL_MODELCATEGORY_IS_INVALID
                                                                                        :
                                                                                            ResErrors
                                                                                                .
                                                                                                CANNOT_UPDATE_MODEL_MODEL_CATEGORY_IS_INVALID;
                                                    saveItemResponse.Add(updateItem);
                                                    DBUtils.CloseConnection();
                                                    return saveItemResponse;
                                                }

                                                // Set new model if it doesn't already exist.
                                                if (currentModel == null)
                                                {
                                                    // A new model gets UpdateModelIDForEquipment from
                                                    // whether the item already has equipment. An
                                                    // existing model always gets false.
                                                    currentModel = new ESN_Model
                                                        {
                                                            UpdateModelIDForEquipment = equipmentExistsForItem,
                                                            Model = model
                                                        };
                                                }
                                                else
                                                    currentModel.UpdateModelIDForEquipment = false;

                                                //Set all available model values
                                                currentModel.Make = currentMake;
                                                // The request values overwrite whatever the existing
                                                // model held, including the three dates, even when
                                                // the caller sent default DateTime values.
                                                currentModel.ModelCategory = modelCat;
                                                currentModel.Metered = metered;
                                                currentModel.IsHost = modelIsHost;
                                                currentModel.IsAccessory = modelIsAccessory;
                                                currentModel.IntroductionDate = introductionDate;
                                                currentModel.MfgDiscontinuedDate = mfgDiscontinuedDate;
                                                currentModel.ServiceDiscontinuedDate = serviceDiscontinuedDate;

                                                //Send the updated Model to the Database.
                                                AddOrUpdateModelResponse modelResponse =
                                                    currentModel.AddOrUpdateModel(userid);

                                                // The model is written before the item. If this
                                                // write fails, its message is returned and the item
                                                // is left untouched. If it succeeds and the item
                                                // save later fails, this method does not undo the
                                                // model write.
                                                if (!modelResponse.IsSuccess)
                                                {
                                                    updateItem._Status = ResStrings.FAILURE;
                                                    updateItem._StatusDescription = modelResponse.ResponseMessage;
                                                    saveItemResponse.Add(updateItem);
                                                    DBUtils.CloseConnection();
                                                    return saveItemResponse;
                                                }

                                                // The saved model object, new or updated, becomes
                                                // the item's model.
                                                updateModel = currentModel;
                                            }
                                            else if (equipmentCode1.ID != 0)
                                            {
                                                // No model was given, but the equipment code
                                                // resolved to a nonzero ID. The request is rejected
                                                // because an equipment code needs a model.
                                                updateItem._Status = ResStrings.FAILURE;
                                                updateItem._StatusDescription =
                                                    ResErrors.MODEL_IS_REQUIRED_WHEN_THERE_IS_AN_EQUIPMENT_CODE;
                                                saveItemResponse.Add(updateItem);
                                                DBUtils.CloseConnection();
                                                return saveItemResponse;
                                            }
                                            else
                                            {
                                                // With neither a model nor a nonzero equipment code,
                                                // the item gets a new, empty ESN_Model.
                                                updateModel = new ESN_Model();
                                            }

                                            //check if any of mfgnumber and notes, if yes, set the flags

                                            if (esnItem.OEMNumber != oemNumber) esnItem.UpdateMfgNumberHistory = true;
                                            // Both comparisons must run before the item's OEM
                                            // number and remarks are overwritten below, or the old
                                            // and new values would always match. PreviousNote is
                                            // taken from FullNote for the same reason.
                                            if (esnItem.Remarks != remarks)
                                            {
                                                esnItem.UpdateNotes = true;
                                                esnItem.PreviousNote = esnItem.FullNote;
                                            }
                                        

                                            // Set the current item to be updated.
                                            esnItem.Model = updateModel;
                                            // Only the fields assigned here and the model above
                                            // are sent with the save. The item's other properties
                                            // keep the values loaded by the earlier lookup.
                                            esnItem.Active = active;
                                            esnItem.BarCode = barCode;
                                            esnItem.ItemCategory = itemCategory;
                                            esnItem.Cost = cost;
                                            esnItem.Description = description;
                                            esnItem.EquipmentCode = equipmentCode1;
                                            esnItem.SalesCode = salesCode1;
                                            esnItem.ServiceCode = serviceCode1;
                                            esnItem.IsOEMCompatible = oemCompatible;
                                            esnItem.OEMNumber = oemNumber;
                                            esnItem.Remarks = remarks;
                                            esnItem.Returnable = returnable;
                                            esnItem.UnitOfMeasure = unitOfMeasure1;
                                            esnItem.WebEnabled = webEnabled;
                                            esnItem.Weight = weight;
                                            esnItem.WeightUnitOfMeasure = weightUnitOfMeasure1;
                                            esnItem.Yield = yield;

                                            // The save outcome becomes the entry's status, with
                                            // the save's own message as the description in both
                                            // cases.
                                            AddOrUpdateItemResponse saveItemUpdateResponse = esnItem.AddOrUpdateItem(userid);
                                            updateItem._Status = saveItemUpdateResponse.IsSuccess
                                                                     ? ResStrings.SUCCESS
                                                                     : ResStrings.FAILURE;
                                            updateItem._StatusDescription = saveItemUpdateResponse.ResponseMessage;
                                            // The item number is returned only on success. A
                                            // failed save reports an empty string.
                                            updateItem._ItemNumber = saveItemUpdateResponse.IsSuccess
                                                                         ? esnItem.Item
                                                                         : string.Empty;
                                            saveItemResponse.Add(updateItem);
                                            // The connection is closed here and again after the
                                            // outer block, so the success path calls
                                            // CloseConnection twice.
                                            DBUtils.CloseConnection();
                                        }
                                    
                                    }
                                    
                                }
                                
                            }
                            
                        }
                        
                    }
                    else
                    {
                        // A blank description fails after the item lookup but before any code
                        // validation.
                        updateItem._Status = ResStrings.FAILURE;
                        updateItem._StatusDescription = ResErrors.DESCRIPTION_IS_REQUIRED;
                        saveItemResponse.Add(updateItem);
                    }
                    
                }
                // This closes the connection on every path that did not return early, including
                // each validation failure.
                DBUtils.CloseConnection();
            }
            catch (Exception e)
            {
                // A new entry is created because the try block's updateItem is out of scope here.
                // If an entry was already added before the exception, the response then holds two
                // entries.
                saveItem updateItem = new saveItem();
                updateItem._Status = ResStrings.FAILURE;
                updateItem._StatusDescription = e.Message;
                saveItemResponse.Add(updateItem);
                _oLog.Debug(e.Message);
                DBUtils.CloseConnection();
            }
            return saveItemResponse;
        }
        #endregion SaveItem

        #region UpdateItemCost

        /// <summary>
        /// This method updates an items' `last cost` from the ERP
        /// </summary>
        /// <param name="pgmid"></param>
        /// <param name="userid"></param>
        /// <param name="password"></param>
        /// <param name="dataBaseInstance"></param>
        /// <param name="itemNumber"></param>
        /// <param name="cost"></param>
        /// <returns></returns>
        public UpdateItemCost UpdateItemCost(
            string pgmid, string userid, string password, string dataBaseInstance, string make, string itemNumber, decimal cost)
        {

            // Same fallback to the configured default instance as the other operations.
            string dataBaseID = (string.IsNullOrWhiteSpace(dataBaseInstance)) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            UpdateItemCost updateItemCostResponse = new UpdateItemCost();
            try
            {
                AuthInfo oAuthInfo = new AuthInfo();
                oAuthInfo.User = userid;
                oAuthInfo.CompanyID = dataBaseID;
                oAuthInfo.Password = password;
                oAuthInfo.Version = "8.5.0";
                DBUtils.ValidateRights(oAuthInfo, "UpdateItemCost", 1, true);

				// The make parameter is used as the vendor number. The new cost is applied to the
				// item-and-vendor pair, not to the item alone.
				ESN_ItemVendor itemVendor = new ESN_ItemVendor()
				{
					ItemNumber = itemNumber,
					VendorNumber = make,
					Cost = cost
				};

				// Whether the cost update succeeded is reported through the response object, not
				// by an exception.
				UpdateItemVendorCostResponse updateVendResponse = itemVendor.UpdateItemVendorCost();
			    

                // The connection is closed before the response is built, so the status written
                // below reflects only the vendor update.
                DBUtils.CloseConnection();

                updateItemCost uic = new updateItemCost();
                // SUCCESS or FAILURE comes from the vendor update, with its message as the
                // description.
                uic._Status = updateVendResponse.IsSuccess ? ResStrings.SUCCESS : ResStrings.FAILURE;
                uic._StatusDescription = updateVendResponse.ResponseMessage;
                updateItemCostResponse.Add(uic);
            }
            catch (Exception e)
            {
                // Unlike the other operations, the exception is not logged. Its message is
                // returned as the status description.
                DBUtils.CloseConnection();
                updateItemCost uic = new updateItemCost();
                uic._Status = ResStrings.FAILURE;
                uic._StatusDescription = e.Message;
                updateItemCostResponse.Add(uic);
            }
            return updateItemCostResponse;
        }
        #endregion UpdateItemCost

        #region ZENDAVIAUpdateServiceCall

        /// <summary>
        /// This method updates the Description, Notes, and or Purchase Order Number of a Service Call in the ERP
        /// </summary>
        /// <returns></returns>
        public ZENDAVIAUpdateServiceCall ZENDAVIAUpdateServiceCall(
            string pgmid, string userid, string password, string dataBaseInstance, string callNumber, string description,
            string notes, string poNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            // Same fallback to the configured default instance as the other operations.
            string dataBaseID = (string.IsNullOrWhiteSpace(dataBaseInstance)) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            ZENDAVIAUpdateServiceCall ZENDAVIAUpdateServiceCallResponse = new ZENDAVIAUpdateServiceCall();
            CallResponse callResponse = new CallResponse();

            // One CallResponse is added up front. Every path, including the early returns, only
            // sets its status.
            ZENDAVIAUpdateServiceCallResponse.Add(callResponse);
            try
            {
                AuthInfo oAuthInfo = new AuthInfo();
                oAuthInfo.User = userid;
                oAuthInfo.CompanyID = dataBaseID;
                oAuthInfo.Password = password;
                oAuthInfo.Version = "8.5.0";
                // The rights check passes the operation name "ZENDAVIAUpdateServiceCall" with
                // rights code 1. A failure goes to the catch.
                DBUtils.ValidateRights(oAuthInfo, "ZENDAVIAUpdateServiceCall", 1, true);

                // A blank call number fails before any lookup. Returning inside the try still runs
                // the finally block, so the connection is closed.
                if (string.IsNullOrWhiteSpace(callNumber))
                {
                    callResponse.Status = ResStrings.FAILURE;
                    callResponse.StatusDescription = ResErrors.CALL_NUMBER_IS_REQUIRED;
                    return ZENDAVIAUpdateServiceCallResponse;
                }

                // The call number is turned into an internal ID through the SCCalls table. The
                // rest of the method works only with that ID.
                int callID = SolmeNo.Utils.getIDFromNumber("SCCalls", "CallID", "CallNumber", callNumber);

                // An ID below 1 means no call matched, and nothing is written.
                if (callID < 1)
                {
                    callResponse.Status = ResStrings.FAILURE;
                    callResponse.StatusDescription = ResErrors.CALL_NUMBER_NOT_FOUND;
                    return ZENDAVIAUpdateServiceCallResponse;
                }

                // The note is saved first and independently of the other changes. Only null or
                // empty notes are skipped, so a whitespace-only note is still saved. A later
                // exception does not undo this note.
                if (!string.IsNullOrEmpty(notes))
                    ServiceUtils.SaveNote(new ESN_CallNote
                                              {
                                                  CallID = callID,
                                                  Notes = notes,
                                                  User = userid
                                              });

                // This records whether a column besides UpdatorID was added. It keeps a request
                // that only adds notes or a status from running an UPDATE.
                bool descPOTest = false;
                SQLStatement stmt = new SQLStatement("SCCalls");
                // The updating user is always part of the column list, but it is written only when
                // description or PO number is also being updated.
                stmt.addString("UpdatorID", userid);

                // Only null or empty values are skipped. A given value overwrites the stored
                // description, and the PO number below works the same way, so blanking either
                // field is not possible through this call.
                if (!string.IsNullOrEmpty(description))
                {
                    descPOTest = true;
                    stmt.addString("Description", description);
                }

                if (!string.IsNullOrEmpty(poNumber))
                {
                    descPOTest = true;
                    stmt.addString("PONumber", poNumber);
                }

                // The update is limited to the one call, with its ID bound as a parameter.
                stmt.Where.Append("CallID=[@CallID]");
                stmt.Where.addInt("@CallID", callID);

                // With no description and no PO number, no UPDATE is executed at all.
                if (descPOTest) Connection.ExecuteStatement(stmt, SQLStatement.StatementType.UPDATE);
                
                // Check additional parameters here.
                string statusCode = string.Empty;
                // The status time defaults to the server's local current time unless STATUSUPDATE
                // supplies one.
                DateTime statusDateTime = DateTime.Now;
                if (additionalParameters != null && additionalParameters.Count > 0)
                {
                    // Pairs are read in order. A key that repeats overwrites the earlier value,
                    // and unknown keys are ignored.
                    for (int i = 0; i < additionalParameters.Count; i++)
                    {
                        // Keys are upper-cased before matching, so "statusCode" and "STATUSCODE"
                        // both count. A null key throws, and the catch turns that into a FAILURE.
                        switch (additionalParameters[i].Key.ToUpper())
                        {
                            case "STATUSCODE":
                                statusCode = additionalParameters[i].Value;
                                break;
                            case "STATUSUPDATE":
                                // An unparseable date throws, and the catch returns a FAILURE, but
                                // the note and the UPDATE above have already been written. A null
                                // value converts to DateTime.MinValue.
                                statusDateTime = Convert.ToDateTime(additionalParameters[i].Value);
                                break;
                        }
                    }
                }

                // The status changes only when a non-empty STATUSCODE was given. A STATUSUPDATE
                // alone has no effect.
                if (!string.IsNullOrEmpty(statusCode))
                {
                    // Update the service call status.
                    ServiceUtils.UpdateServiceCallStatus(userid, callID, statusCode, statusDateTime);
                }

                // SUCCESS is set only after the note, the update and the status change have all
                // completed.
                callResponse.Status = ResStrings.SUCCESS;
                callResponse.StatusDescription = string.Empty;
            }
            catch (Exception e)
            {
                // The exception message goes back as the description and is logged at Debug level.
                callResponse.Status = ResStrings.FAILURE;
                callResponse.StatusDescription = e.Message;
                _oLog.Debug(e.Message);
                DBUtils.CloseConnection();
            }
            finally
            {
                // This runs after every path, including both early returns and the catch. On
                // failure the connection is therefore closed twice.
                DBUtils.CloseConnection();
            }
            return ZENDAVIAUpdateServiceCallResponse;
        }
        #endregion ZENDAVIAUpdateServiceCall
        /// <summary>
        /// Instance fields like this are created with each service object. Anything stored in them
        /// stays for the life of that instance, not just one call.
        /// </summary>
        private LiveSalesInvoiceByID _liveSalesInvoiceByID = new LiveSalesInvoiceByID();

        private string _liveSalesInvoiceByIDStatusDescription = string.Empty;

        #region GetLiveSalesInvoiceList
        /// <summary>
        /// This response holder is created once per service instance and kept across calls on that
        /// instance.
        /// </summary>
        private LiveSalesInvoiceList _liveSalesInvoiceList = new LiveSalesInvoiceList();

        #endregion GetLiveSalesInvoiceList

        #region Contracts
        // Contract CRUD operations
        private readonly Contracts _contractsExt = new Contracts();

        #endregion Contracts

        #region Accounts
        /// <summary>
        /// This is the customer-balance response holder, paired below with its status-description
        /// string, which starts empty.
        /// </summary>
        private LiveARCustomerBalance _liveARCustomerBalance = new LiveARCustomerBalance();

        private string _liveARCustomerBalanceStatusDescription = string.Empty;

        #endregion Accounts

        #region CustomProperties

        /// <summary>
        /// Being readonly, this field cannot be pointed at another object after construction,
        /// though the object it holds can still change.
        /// </summary>
        private readonly CustomProperties _customProperties = new CustomProperties();

        private string _customPropertiesStatusDescription = string.Empty;

        #endregion CustomProperties

        #region Branches

        /// <summary>
        /// This is a readonly holder for branch data, with a separate status-description string
        /// that starts empty.
        /// </summary>
        private readonly Branches _Branches = new Branches();

        private string _BranchesStatusDescription = string.Empty;

        #endregion Branches

        #region Accounts
        // Accounts CRUD operations
        private readonly Accounts _accounts = new Accounts();

        /// <summary>
        /// This starts as an empty string and, being an instance field, keeps any value written to
        /// it across calls on the same instance.
        /// </summary>
        private string _accountsStatusDescription = string.Empty;

        #endregion Accounts

        #region ActiveSalesOrderDetails

        /// <summary>
        /// This holder for sales order details is paired with a status-description string below.
        /// </summary>
        private ActiveSalesOrderDetails _activeSalesOrderDetails = new ActiveSalesOrderDetails();

        private string _activeSalesOrderDetailsStatusDescription = string.Empty;

        #endregion ActiveSalesOrderDetails

        #region LiveRecentlyPurchasedItems
        private LiveRecentlyPurchasedItems _liveRecentlyPurchasedItems = new LiveRecentlyPurchasedItems();

        #endregion LiveRecentlyPurchasedItems

        #region GetLiveSalesOrderByID
        private LiveSalesOrderByID _getLiveSalesOrderByID = new LiveSalesOrderByID();

        #endregion GetLiveSalesOrderByID

        #region ActiveSalesQuoteDetails

        private ActiveSalesQuoteDetails _activeSalesQuoteDetails = new ActiveSalesQuoteDetails();

        private string _activeSalesQuoteDetailsStatusDescription = string.Empty;

        #endregion ActiveSalesQuoteDetails
        #region ActiveSalesOrdersByDate

        /// <summary>
        /// This holder for sales orders by date is paired with its own status-description string.
        /// </summary>
        private ActiveSalesOrdersByDate _activeSalesOrdersByDate = new ActiveSalesOrdersByDate();

        private string _activeSalesOrdersByDateStatusDescription = string.Empty;

        #endregion ActiveSalesOrdersByDate

        #region ContractsByCustomer

        private ContractsByCustomer _contractsByCustomer = new ContractsByCustomer();

        private string _contractsByCustomerStatusDescription = string.Empty;

        #endregion ContractsByCustomer

        #region CustomerLocations

        private CustomerLocations _customerLocations = new CustomerLocations();

        private string _CustomerLocationsStatusDescription = string.Empty;

        #endregion CustomerLocations

        #region ActiveSalesQuotesByDate

        private ActiveSalesQuotesByDate _activeSalesQuotesByDate = new ActiveSalesQuotesByDate();

        private string _activeSalesQuotesByDateStatusDescription = string.Empty;

        #endregion ActiveSalesQuotesByDate

        #region DistributionCode

        private readonly DistributionCodes _distributionCode = new DistributionCodes();

        private string _distributionCodeStatusDescription = string.Empty;

        #endregion DistributionCode

        #region Depts

        private readonly Depts _depts = new Depts();

        private string _deptsStatusDescription = string.Empty;

        #endregion Depts

        #region Jobs

        private readonly Jobs _jobs = new Jobs();

        private string _jobsStatusDescription = string.Empty;

        #endregion Jobs
        #region OpenServiceCallsByEquipment
        /// <summary>
        /// This holder for open service calls by equipment has a matching status-description field.
        /// </summary>
        private OpenServiceCallsByEquipment _openServiceCallsByEquipment = new OpenServiceCallsByEquipment();

        private string _openServiceCallsByEquipmentStatusDescription = string.Empty;

        #endregion OpenServiceCallsByEquipment

        #region CustomerServiceCallsByDate

        private CustomerServiceCallsByDate _customerServiceCallsByDate = new CustomerServiceCallsByDate();

        private string _customerServiceCallsByDateStatusDescription = string.Empty;

        #endregion CustomerServiceCallsByDate

        #region CustomerContactDetails

        private CustomerContactDetails _customerContactDetails = new CustomerContactDetails();

        private string _customerContactDetailsStatusDescription = string.Empty;

        #endregion CustomerContactDetails

        #region ContactCustomers

        private ContactCustomers _ContactCustomers = new ContactCustomers();

        private string _ContactCustomersStatusDescription = string.Empty;

        #endregion ContactCustomers

        #region CustomerEquipExt

        private CustomerEquipsExt _customerEquipsExt = new CustomerEquipsExt();

        private string _CustomerEquipExtStatusDescription = string.Empty;

        #endregion CustomerEquipExt

        #region CustomerContactWebRights

        private CustomerContactWebRights _customerContactWebRights = new CustomerContactWebRights();

        private string _customerContactWebRightsStatusDescription = string.Empty;

        #endregion CustomerContactWebRights

        #region HistoricalMeterReadings

        /// <summary>
        /// This holder for historical meter readings is created with the instance and paired with a
        /// status-description string.
        /// </summary>
        private HistoricalMeterReadings _historicalMeterReadings = new HistoricalMeterReadings();

        private string _historicalMeterReadingsStatusDescription = string.Empty;

        #endregion HistoricalMeterReadings

        #region ContractInvoice

        private ContractInvoice _contractInvoice = new ContractInvoice();

        private string _contractInvoiceStatusDescription = string.Empty;

        #endregion ContractInvoice

        #region ServiceInvoice

        private ServiceInvoice _serviceInvoice = new ServiceInvoice();

        private string _serviceInvoiceStatusDescription = string.Empty;

        #endregion ServiceInvoice
        #region InvoiceListByCustomer

        private InvoiceListByCustomer _invoiceListByCustomer = new InvoiceListByCustomer();

        private string _invoiceListByCustomerStatusDescription = string.Empty;

        #endregion InvoiceListByCustomer

        #region SalesInvoice

        /// <summary>
        /// This is the sales invoice holder, one of several invoice-type holders here, each with
        /// its own status string.
        /// </summary>
        private SalesInvoice _salesInvoice = new SalesInvoice();

        private string _salesInvoiceStatusDescription = string.Empty;

        #endregion SalesInvoice

        #region MiscChargeInvoice

        private MiscChargeInvoice _miscChargeInvoice = new MiscChargeInvoice();

        private string _miscChargeInvoiceStatusDescription = string.Empty;

        #endregion MiscChargeInvoice

        #region RelatedItems

        private RelatedItems _relatedItems = new RelatedItems();

        private string _RelatedItemsStatusDescription = string.Empty;

        #endregion RelatedItems

        #region MeterSources

        /// <summary>
        /// This meter sources holder has no matching status-description field.
        /// </summary>
        private MeterSources _meterSources = new MeterSources();

        #endregion MeterSources

        #region LiveShipMethodList

        private LiveShipMethodList _liveShipMethodList = new LiveShipMethodList();

        #endregion LiveShipMethodList

        #region InvoicesPayments

        /// <summary>
        /// Payment statuses are held here, with a separate list of individual statuses below.
        /// </summary>
        private InvoicesPaymentsStatuses _invoicesPayments = new InvoicesPaymentsStatuses();

        /// <summary>
        /// Readonly stops the field from being reassigned, but entries can still be added to or
        /// removed from the list.
        /// </summary>
        private readonly System.Collections.Generic.List<InvoicesPaymentStatus> _invoicesPaymentStatusList = new System.Collections.Generic.List<InvoicesPaymentStatus>();
        #endregion InvoicesPayments


        #region UnappliedPayments

        private UnappliedPaymentStatuses _unappliedPayments = new UnappliedPaymentStatuses();
        /// <summary>
        /// This list is not readonly, so unlike the payment status list above the field itself can
        /// be replaced.
        /// </summary>
        private System.Collections.Generic.List<UnappliedPaymentStatus> _unappliedPaymentStatusList = new System.Collections.Generic.List<UnappliedPaymentStatus>();

        #endregion UnappliedPayments


        #region EquipmentUpdateStatus

        /// <summary>
        /// This equipment update status holder is paired with a status-description string.
        /// </summary>
        private EquipmentUpdateStatus _equipmentUpdateStatus = new EquipmentUpdateStatus();

        private string _EquipmentUpdateStatusDescription = string.Empty;

        #endregion EquipmentUpdateStatus

        #region Vendors

        /// <summary>
        /// This is the readonly vendors holder, with its status-description string below.
        /// </summary>
        private readonly Vendors _vendors = new Vendors();

        private string _vendorsStatusDescription = string.Empty;

        #endregion Vendors

        #region Local Constants

        /// <summary>
        /// These keys name additional parameters. All are upper case, the same form the
        /// additional-parameter switch in this file compares against after calling ToUpper.
        /// </summary>
        private class IVP_LocalConsts
        {
            public const string ADDITIONAL_CASHBOOKACCOUNT = "BANKACCOUNT";
            public const string ADDITIONAL_METHOD = "METHOD";
        }

        /// <summary>
        /// These are additional-parameter keys for contract list filtering, written in upper case
        /// like the other key constants.
        /// </summary>
        private class GetContractListConsts
        {
            public const string ADDITIONAL_LEGACY_CONTRACT_FILTER = "LEGACYCONTRACTFILTER";
            public const string ADDITIONAL_CONTRACT_CUSTOMER_NUMBER = "CONTRACTCUSTOMERNUMBER";
        }

        /// <summary>
        /// Unlike the other constant classes, this one is public, so code outside
        /// SerializedContract can refer to these keys.
        /// </summary>
        public class Ticket3_LocalConsts
        {
            public const string ADD_COMMUNICATION = "ADDCOMMUNICATION";
            public const string NOTES = "NOTES";
        }

        /// <summary>
        /// This is a single upper-case key for including a contract list.
        /// </summary>
        private class GAD_LocalConsts
        {
            public const string ADDITIONAL_INCLUDE_CONTRACT_LIST = "INCLUDECONTRACTLIST";
        }

        /// <summary>
        /// These are three upper-case flag keys for additional parameters.
        /// </summary>
        private class MDL2_LocalConsts
        {
            public const string ADDITIONAL_IS_REQUIRED = "ISREQUIRED";
            public const string ADDITIONAL_IS_ESTIMATED = "ISESTIMATED";
            public const string ADDITIONAL_IS_SERVICE = "ISSERVICE";
        }

        /// <summary>
        /// These keys name a work order number and a priority passed as additional parameters.
        /// </summary>
        private class ISC_LocalConsts
        {
            public const string WORK_ORDER_NUMBER = "WORKORDERNUMBER";
            public const string PRIORITY = "PRIORITY";
        }

        private class DFA_LocalConsts
        {
            public const string ADDITIONAL_GET_ITEMS_NOT_ON_CONTRACT = "GETITEMSNOTONCONTRACT";
        }

        /// <summary>
        /// This is the largest key set here, covering order creation, overrides and shipping
        /// address parts. Each value is upper case so it can match an upper-cased incoming key.
        /// </summary>
        private class ISQ_LocalConsts
        {
            public const string ADDITIONAL_CREATE_SALES_ORDER = "CREATESALESORDER";
            public const string ADDITIONAL_CREATE_PURCHASE_ORDER = "CREATEPURCHASEORDER";
            public const string ADDITIONAL_VENDOR_NUMBER = "VENDORNUMBER";
            public const string ADDITIONAL_USE_ASSET_CUSTOMERS = "USEASSETCUSTOMERS";
            public const string ADDITIONAL_USE_SERIAL_HINTING = "USESERIALHINTING";
            public const string ADDITIONAL_PRICE_OVERRIDE = "PRICEOVERRIDE";
            public const string ADDITIONAL_ORDER_TYPE = "ORDERTYPE";
            public const string ADDITIONAL_COST_OVERRIDE = "COSTOVERRIDE";
            public const string ADDITIONAL_SHIPPING_ADDRESS_OVERRIDE = "SHIPPINGADDRESSOVERRIDE";
            public const string ADDITIONAL_SHIPPING_NAME = "ADDITIONALSHIPPINGNAME";
            public const string ADDITIONAL_SHIPPING_ADDRESS = "ADDITIONALSHIPPINGADDRESS";
            public const string ADDITIONAL_SHIPPING_CITY = "ADDITIONALSHIPPINGCITY";
            public const string ADDITIONAL_SHIPPING_STATE = "ADDITIONALSHIPPINGSTATE";
            public const string ADDITIONAL_SHIPPING_ZIP = "ADDITIONALSHIPPINGZIP";
            public const string ADDITIONAL_SHIPPING_COUNTRY = "ADDITIONALSHIPPINGCOUNTRY";
        }

        /// <summary>
        /// This is a single upper-case key carrying an item number.
        /// </summary>
        private class GCTR_LocalConsts
        {
            public const string ADDITIONAL_ITEM_NUMBER = "ITEMNUMBER";
        }

        /// <summary>
        /// This is a single upper-case key for excluding negative balances.
        /// </summary>
        private class IL2_LocalConsts
        {
            public const string ADDITIONAL_EXCLUDE_NEGATIVE_BALANCES = "EXCLUDENEGATIVEBALANCES";
        }

        #endregion Local Constants
    }
}
