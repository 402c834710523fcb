/*
 * Creates inventory items, makes, units of measure and AP vendors, and reads equipment details and
 * accessories for an asset ID. Each operation picks the company database from its argument or from
 * the DefaultDataBaseInstance app setting, then calls DBUtils.ValidateRights before it touches any
 * data. It also calls DBUtils.CloseConnection on every way out. The add operations never throw to
 * the caller: they return a one-entry result list whose status is SUCCESS or FAILURE, with a
 * message from ResErrors, from the save response or from a caught exception. The asset lookups
 * throw ArgumentException for a blank or unknown asset ID; they log the exception, close the
 * connection and rethrow it. AddItem2 checks each lookup code in a fixed order and may create or
 * update a model before it saves the item, so a failure partway through can leave a saved model
 * with no item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using SolmeNo;
using SolmeNo.Resources;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// WCF (HTTP) implementation of serialized related functionalities
    /// </summary>
    public partial class SerializedContract : ISerializedContract
    {
        #region AddItem2

        /// <summary>
        /// This method adds/updates an inventory item.
        /// </summary>
        /// <param name="pgmid">Program ID</param>
        /// <param name="userid">The username</param>
        /// <param name="password">The user password</param>
        /// <param name="dataBaseInstance">CompanyID to utilize</param>
        /// <param name="itemNumber">Inventory Item Number</param>
        /// <param name="active">Inventory item active indicator</param>
        /// <param name="barCode">UPC code of the inventory item</param>
        /// <param name="categoryCode">Inventory item ItemCategory</param>
        /// <param name="cost">Inventory item cost</param>
        /// <param name="description">Inventory item Description</param>
        /// <param name="equipmentCode">Inventory item Item Code that represents a system type item (i.e. Copier)</param>
        /// <param name="inventoryCode">Inventory item  Item Code that represents an inventoried item (i.e. Toner)</param>
        /// <param name="introductionDate">Inventory item Date that the item will be introduced</param>
        /// <param name="metered">Inventory item is metered?</param>
        /// <param name="model">Inventory item Model</param>
        /// <param name="msrp">Inventory item Manufacturers suggested retail price</param>
        /// <param name="oemCompatible">Inventory item oem compatible if item is Supplier (inventory) item code.</param>
        /// <param name="oemNumber">OEM Number is the inventory item vendor part number</param>
        /// <param name="remarks">Inventory item Remarks</param>
        /// <param name="returnable">Inventory item returnable indicator</param>
        /// <param name="salesCode">Inventory item sales item code used for revenue recognition when sold to customer</param>
        /// <param name="segment">An inventory item segment</param>
        /// <param name="serialized">Inventory item serialized indicator</param>
        /// <param name="serviceCode">Inventory item Item code used to bill customers for an inventory item</param>
        /// <param name="unitOfMeasure">Inventory item Unit of Measure</param>
        /// <param name="vendorStatus">Inventory item vendor status</param>
        /// <param name="webEnabled">Inventory item WebEnabled indicator for ecommerce website</param>
        /// <param name="weight">Inventory item weight of the item</param>
        /// <param name="weightUnitOfMeasure">Inventory item weight's Unit of measure</param>
        /// <param name="yield">Inventory item yield</param>
        /// <param name="make">Item Make</param>
        /// <param name="modelCategory">Model Category if the item represents a system type item</param>
        /// <param name="modelIsHost">Model IsHost indicator of the item</param>
        /// <param name="modelIsAccessory">Model IsAccessory indicator of the item</param>
        /// <param name="mfgDiscontinuedDate">Item Manufacturer discontinued date</param>
        /// <param name="serviceDiscontinuedDate">Item Service discontinued date</param>
        /// <param name="trackingConfig">Equipment tracking configuration if the item represents a system type item</param>
        /// <returns>An Item either with error, warning, or success status along with status description</returns>
        public AddItem2 AddItem2(string pgmid, string userid, string password, string dataBaseInstance,
                                        string itemNumber, bool active, string barCode, string categoryCode,
                                        decimal cost, string description, string equipmentCode, string inventoryCode,
                                        DateTime introductionDate, bool metered, string model, decimal msrp, bool oemCompatible,
                                        string oemNumber, string remarks, bool returnable, string salesCode, string segment, bool serialized,
                                        string serviceCode, string unitOfMeasure, string vendorStatus, bool webEnabled, decimal weight,
                                        string weightUnitOfMeasure, int yield, string make, string modelCategory, bool modelIsHost, bool modelIsAccessory,
                                        DateTime mfgDiscontinuedDate, DateTime serviceDiscontinuedDate, string trackingConfig)
        {
            // A null, empty or whitespace-only dataBaseInstance falls back to the configured
            // default. The resolved value is only used as the CompanyID in the rights check below.
            string DatabaseInstance = (string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance);
            // Result collection. Each return path below adds exactly one additem2 entry before it
            // returns, so callers always get one status entry.
            AddItem2 oListOfItem = new AddItem2();
            try
            {
                // This call sits inside the try, so a rights check that throws is caught below and
                // becomes a FAILURE entry carrying the exception message; it does not reach the
                // caller as an exception.
                DBUtils.ValidateRights(new AuthInfo() { User = userid, CompanyID = DatabaseInstance, Password = password, Version = "8.5.0" },
                                       "AddItem2", 1, true);

                // The item number is required and must not exist yet. An existing item fails the
                // call, so this operation only creates items, even though the final save goes
                // through AddOrUpdateItem.
                if (!string.IsNullOrWhiteSpace(itemNumber))
                {
                    ESN_Item iItem = ItemUtils.GetItem(itemNumber);
                    if (iItem != null)
                    {
                        additem2 oItem = new additem2();
                        oItem._Status = ResStrings.FAILURE;
                        oItem._StatusDescription = ResErrors.ITEM_NUMBER_ALREADY_EXISTS_IN_ERP;
                        oListOfItem.Add(oItem);
                        return oListOfItem;
                    }
                }
                else
                {
                    additem2 oItem = new additem2();
                    oItem._Status = ResStrings.FAILURE;
                    oItem._StatusDescription = ResErrors.ITEM_NUMBER_IS_REQUIRED;
                    oListOfItem.Add(oItem);
                    return oListOfItem;
                }

                // A blank description falls back to the item number. For example, itemNumber
                // "TN-100" with description "" stores the description "TN-100".
                string strDescription = string.IsNullOrWhiteSpace(description) ? itemNumber : description;
                ESN_ItemCategory oItemCategory;
                // The category code is required and must resolve. Unlike the four item codes
                // below, there is no empty fallback object.
                if (!string.IsNullOrWhiteSpace(categoryCode))
                {
                    oItemCategory = ItemUtils.GetItemCategory(categoryCode);
                    if (oItemCategory == null)
                    {
                        additem2 oItem = new additem2();
                        oItem._Status = ResStrings.FAILURE;
                        oItem._StatusDescription = ResErrors.INVALID_CATEGORY_CODE;
                        oListOfItem.Add(oItem);
                        return oListOfItem;
                    }
                }
                else
                {
                    additem2 oItem = new additem2();
                    oItem._Status = ResStrings.FAILURE;
                    oItem._StatusDescription = ResErrors.CATEGORY_CODE_IS_REQUIRED;
                    oListOfItem.Add(oItem);
                    return oListOfItem;
                }

                // The inventory, equipment, sales and service codes all follow one pattern. A
                // supplied code must resolve for its own CodeType or the call fails. An omitted
                // code becomes a new empty ESN_ItemCode, so the item always gets a non-null
                // object.
                ESN_ItemCode oInventoryCode;
                if (!string.IsNullOrWhiteSpace(inventoryCode))
                {
                    oInventoryCode = ItemUtils.GetItemCode(inventoryCode, ESN_ItemCode.CodeType.Inventory);
                    if (oInventoryCode == null)
                    {
                        additem2 oItem = new additem2();
                        oItem._Status = ResStrings.FAILURE;
                        oItem._StatusDescription = ResErrors.INVALID_INVENTORY_CODE;
                        oListOfItem.Add(oItem);
                        return oListOfItem;
                    }
                }
                else
                {
                    oInventoryCode = new ESN_ItemCode();
                }

                // The resolved equipment code drives two later rules: both a tracking
                // configuration and a model name are required when its ID is not 0.
                ESN_ItemCode oEquipmentCode;
                if (!string.IsNullOrWhiteSpace(equipmentCode))
                {
                    oEquipmentCode = ItemUtils.GetItemCode(equipmentCode, ESN_ItemCode.CodeType.Equipment);
                    if (oEquipmentCode == null)
                    {
                        additem2 oItem = new additem2();
                        oItem._Status = ResStrings.FAILURE;
                        oItem._StatusDescription = ResErrors.INVALID_EQUIPMENT_CODE;
                        oListOfItem.Add(oItem);
                        return oListOfItem;
                    }
                }
                else
                {
                    oEquipmentCode = new ESN_ItemCode();
                }

                // The sales code is looked up with CodeType.Sales. A code that only exists under
                // another type does not resolve here.
                ESN_ItemCode oSalesCode;
                if (!string.IsNullOrWhiteSpace(salesCode))
                {
                    oSalesCode = ItemUtils.GetItemCode(salesCode, ESN_ItemCode.CodeType.Sales);
                    if (oSalesCode == null)
                    {
                        additem2 oItem = new additem2();
                        oItem._Status = ResStrings.FAILURE;
                        oItem._StatusDescription = ResErrors.INVALID_SALES_CODE;
                        oListOfItem.Add(oItem);
                        return oListOfItem;
                    }
                }
                else
                {
                    oSalesCode = new ESN_ItemCode();
                }

                // The service code is looked up with CodeType.Service and follows the same
                // optional pattern as the other codes.
                ESN_ItemCode oServiceCode;
                if (!string.IsNullOrWhiteSpace(serviceCode))
                {
                    oServiceCode = ItemUtils.GetItemCode(serviceCode, ESN_ItemCode.CodeType.Service);
                    if (oServiceCode == null)
                    {
                        additem2 oItem = new additem2();
                        oItem._Status = ResStrings.FAILURE;
                        oItem._StatusDescription = ResErrors.INVALID_SERVICE_CODE;
                        oListOfItem.Add(oItem);
                        return oListOfItem;
                    }
                }
                else
                {
                    oServiceCode = new ESN_ItemCode();
                }

                // The unit of measure is required. It is looked up with the flag false here, while
                // the weight unit below uses true, so the two parameters go through different
                // lookups of GetUnitOfMeasure.
                ESN_UnitOfMeasure oUnitOfMeasure;
                if (!string.IsNullOrWhiteSpace(unitOfMeasure))
                {
                    oUnitOfMeasure = ItemUtils.GetUnitOfMeasure(unitOfMeasure, false);
                    if (oUnitOfMeasure == null)
                    {
                        additem2 oItem = new additem2();
                        oItem._Status = ResStrings.FAILURE;
                        oItem._StatusDescription = ResErrors.INVALID_UNIT_OF_MEASURE;
                        oListOfItem.Add(oItem);
                        return oListOfItem;
                    }
                }
                else
                {
                    additem2 oItem = new additem2();
                    oItem._Status = ResStrings.FAILURE;
                    oItem._StatusDescription = ResErrors.UNIT_OF_MEASURE_IS_REQUIRED;
                    oListOfItem.Add(oItem);
                    return oListOfItem;
                }

                // The weight unit is optional. A supplied one is looked up with the flag true and
                // must resolve. The weight value itself is stored either way.
                ESN_UnitOfMeasure oWeightUnitOfMeasure;
                if (!string.IsNullOrWhiteSpace(weightUnitOfMeasure))
                {
                    oWeightUnitOfMeasure = ItemUtils.GetUnitOfMeasure(weightUnitOfMeasure, true);
                    if (oWeightUnitOfMeasure == null)
                    {
                        additem2 oItem = new additem2();
                        oItem._Status = ResStrings.FAILURE;
                        oItem._StatusDescription = ResErrors.INVALID_WEIGHT_UNIT_OF_MEASURE;
                        oListOfItem.Add(oItem);
                        return oListOfItem;
                    }
                }
                else
                {
                    //Anything is fine when weight is not passed.
                    oWeightUnitOfMeasure = new ESN_UnitOfMeasure();
                }

                // A supplied tracking configuration must resolve. One may be left out only when
                // the equipment code's ID is 0; with a nonzero ID the call fails.
                ESN_EquipmentTrackingConfig oEquipConfig;
                if (!string.IsNullOrWhiteSpace(trackingConfig))
                {
                    oEquipConfig = EquipmentUtils.GetEquipmentTrackingConfig(trackingConfig);
                    if (oEquipConfig == null)
                    {
                        additem2 oItem = new additem2();
                        oItem._Status = ResStrings.FAILURE;
                        oItem._StatusDescription = ResErrors.INVALID_TRACKING_CONFIG;
                        oListOfItem.Add(oItem);
                        return oListOfItem;
                    }
                }
                else
                {
                    // An equipment code was supplied and resolved, but no tracking configuration
                    // was given, so the item is rejected.
                    if (oEquipmentCode.ID != 0)
                    {
                        additem2 oItem = new additem2();
                        oItem._Status = ResStrings.FAILURE;
                        oItem._StatusDescription = ResErrors.TRACKING_CONFIG_IS_REQUIRED_WHEN_THERE_IS_AN_EQUIPMENT_CODE;
                        oListOfItem.Add(oItem);
                        return oListOfItem;
                    }
                    else
                    {
                        // With no equipment code and no tracking configuration, the item gets an
                        // empty configuration object instead of null.
                        oEquipConfig = new ESN_EquipmentTrackingConfig();
                    }
                }

                // When a model name is given, make and modelCategory must both be non-blank. The
                // model is looked up first so that each error message can say whether a new model
                // could not be created or an existing one could not be updated.
                ESN_Model oModel;
                if (!string.IsNullOrWhiteSpace(model))
                {
                    // oModel may be null here. Null means the model does not exist yet, and it is
                    // created below only if the make and the model category both resolve.
                    oModel = ItemUtils.GetModel(model);
                    // This branch needs both make and modelCategory. If either is blank, the else
                    // branch at the end of this block fails the call.
                    if (!string.IsNullOrWhiteSpace(make) && !string.IsNullOrWhiteSpace(modelCategory))
                    {
                        // The make is resolved before the model category, so when both are invalid
                        // only the make error is reported.
                        ESN_Make oMake = ItemUtils.GetMake(make);
                        if (oMake == null)
                        {
                            additem2 oItem = new additem2();
                            oItem._Status = ResStrings.FAILURE;
                            // The message depends on whether the model exists: null gives the
                            // "does not exist, cannot create" text, and non-null gives the "cannot
                            // update" text.
                            oItem._StatusDescription = oModel == null ? ResErrors.MODEL_DOES_NOT_EXIST_CANNOT_CREATE_NEW_MODEL_MAKE_IS_INVALID : ResErrors.CANNOT_UPDATE_MODEL_MAKE_IS_INVALID;
                            oListOfItem.Add(oItem);
                            return oListOfItem;
                        }

                        // The model category must resolve too. Its message depends on the model's
                        // existence in the same way as the make check above.
                        ESN_ModelCategory oModelCategory = ItemUtils.GetModelCategory(modelCategory);
                        if (oModelCategory == null)
                        {
                            additem2 oItem = new additem2();
                            oItem._Status = ResStrings.FAILURE;
                            oItem._StatusDescription = oModel == null ? ResErrors.MODEL_DOES_NOT_EXIST_CANNOT_CREATE_NEW_MODEL_MODELCATEGORY_IS_INVALID : ResErrors.CANNOT_UPDATE_MODEL_MODEL_CATEGORY_IS_INVALID;
                            oListOfItem.Add(oItem);
                            return oListOfItem;
                        }

                        // add it
                        if (oModel == null)
                        {
                            // A new model gets only its name here. The properties below are set
                            // for both new and existing models, so an existing model is
                            // overwritten with the passed metered, host, accessory and date
                            // values.
                            oModel = new ESN_Model();
                            oModel.Model = model;
                        }

                        // UpdateModelIDForEquipment is always set to false on this path before the
                        // save. Its effect lives in ESN_Model.
                        oModel.UpdateModelIDForEquipment = false;
                        // The resolved make and category objects are attached, not the raw
                        // strings, so the model save receives the looked-up records.
                        oModel.Make = oMake;
                        oModel.ModelCategory = oModelCategory;
                        oModel.Metered = metered;
                        oModel.IsHost = modelIsHost;
                        oModel.IsAccessory = modelIsAccessory;
                        oModel.IntroductionDate = introductionDate;
                        oModel.MfgDiscontinuedDate = mfgDiscontinuedDate;
                        oModel.ServiceDiscontinuedDate = serviceDiscontinuedDate;

                        // The model is saved before the item is built. A failed save stops the
                        // call, its ResponseMessage becomes the status description, and no item is
                        // written.
                        AddOrUpdateModelResponse oModelResponse = oModel.AddOrUpdateModel(userid);

                        if (!oModelResponse.IsSuccess)
                        {
                            additem2 oItem = new additem2();
                            oItem._Status = ResStrings.FAILURE;
                            oItem._StatusDescription = oModelResponse.ResponseMessage;
                            oListOfItem.Add(oItem);
                            return oListOfItem;
                        }
                    }
                    else
                    {
                        // A model name was given but make or modelCategory is blank. Again, the
                        // message depends on whether the model already exists.
                        additem2 oItem = new additem2();
                        oItem._Status = ResStrings.FAILURE;
                        oItem._StatusDescription = oModel == null ? ResErrors.MODEL_DOES_NOT_EXIST_CANNOT_CREATE_WITHOUT_MAKE_MODELCATEGORY : ResErrors.MAKE_AND_MODEL_CATEGORY_REQUIRED_FOR_MODEL;
                        oListOfItem.Add(oItem);
                        return oListOfItem;
                    }

                }
                else
                {
                    // No model name was given. That is allowed only without an equipment code;
                    // otherwise the item gets an empty ESN_Model.
                    if (oEquipmentCode.ID != 0)
                    {
                        additem2 oItem = new additem2();
                        oItem._Status = ResStrings.FAILURE;
                        oItem._StatusDescription = ResErrors.MODEL_IS_REQUIRED_WHEN_THERE_IS_AN_EQUIPMENT_CODE;
                        oListOfItem.Add(oItem);
                        return oListOfItem;
                    }
                    else
                    {
                        oModel = new ESN_Model();
                    }
                }


                // add the item
                ESN_Item oItemTemp = new ESN_Item();
                // The validated lookup objects and the passed values are copied onto a new
                // ESN_Item. The metered, introductionDate, modelIsHost, modelIsAccessory and
                // discontinued-date arguments are stored only through the model, so they have no
                // effect when no model name is passed.
                oItemTemp.Item = itemNumber;
                oItemTemp.Model = oModel;
                oItemTemp.Active = active;
                oItemTemp.BarCode = barCode;
                // This is the category resolved above; it is never null at this point, because a
                // blank or unknown category returned early.
                oItemTemp.ItemCategory = oItemCategory;
                oItemTemp.Cost = cost;
                oItemTemp.Description = strDescription;
                oItemTemp.InventoryCode = oInventoryCode;
                oItemTemp.EquipmentCode = oEquipmentCode;
                oItemTemp.SalesCode = oSalesCode;
                oItemTemp.ServiceCode = oServiceCode;
                oItemTemp.IsOEMCompatible = oemCompatible;
                oItemTemp.OEMNumber = oemNumber;
                oItemTemp.Remarks = remarks;
                oItemTemp.Returnable = returnable;
                oItemTemp.Serialized = serialized;
                oItemTemp.UnitOfMeasure = oUnitOfMeasure;
                oItemTemp.WebEnabled = webEnabled;
                oItemTemp.Weight = weight;
                oItemTemp.WeightUnitOfMeasure = oWeightUnitOfMeasure;
                oItemTemp.Yield = yield;
                // This is either the resolved tracking configuration or the empty one chosen when
                // there is no equipment code.
                oItemTemp.EquipmentTrackingConfig = oEquipConfig;

                // This is the only write for the item itself. Its IsSuccess flag alone decides
                // SUCCESS or FAILURE, and its ResponseMessage is passed through on both outcomes.
                AddOrUpdateItemResponse oItemResponseTemp = oItemTemp.AddOrUpdateItem(userid);

                additem2 oItemInner = new additem2();
                oItemInner._Status = oItemResponseTemp.IsSuccess ? ResStrings.SUCCESS : ResStrings.FAILURE;
                oItemInner._StatusDescription = oItemResponseTemp.ResponseMessage;
                // The item number is echoed back only on success. A failed save returns an empty
                // string next to the response message.
                oItemInner._ItemNumber = oItemResponseTemp.IsSuccess ? oItemTemp.Item : string.Empty;
                oListOfItem.Add(oItemInner);

            }
            catch (Exception ex)
            {
                // Any exception becomes a single FAILURE entry with the exception message, which
                // is also logged at debug level. This includes exceptions from the rights check,
                // the lookups or the saves. A model saved before the failure stays saved.
                additem2 oItem = new additem2();
                oItem._Status = ResStrings.FAILURE;
                oItem._StatusDescription = ex.Message;
                oListOfItem.Add(oItem);
                _oLog.Debug(ex.Message);
            }
            finally
            {
                // The finally block also runs for the early returns inside the try, so every
                // validation failure still closes the connection.
                DBUtils.CloseConnection();
            }

            // This is reached after a successful save or after the catch. The validation failures
            // have already returned from inside the try.
            return oListOfItem;
        }

        #endregion

        #region AddMake

        /// <summary>
        /// This method adds an inventory item make.
        /// </summary>
        /// <param name="pgmid">Program ID</param>
        /// <param name="userid">The username</param>
        /// <param name="password">The user password</param>
        /// <param name="dataBaseInstance">CompanyID to utilize</param>
        /// <param name="makeName">Make name</param>
        /// <param name="description">Make description</param>
        /// <returns>Resulting make whether the add was successful or failed</returns>
        public AddMake AddMake(string pgmid, string userid, string password, string dataBaseInstance,
                                          string makeName, string description)
        {
            // The database instance is resolved the same way as in the other operations, with a
            // blank argument falling back to the app setting.
            string DatabaseInstance = (string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance);
            AddMake oListOfMake = new AddMake();
            // A single result entry is created and added up front, then changed in place. Every
            // return path, including the catch, reports through this one object.
            addmake oMake = new addmake();
            oListOfMake.Add(oMake);

            try
            {
                // A rights failure that throws is turned into a FAILURE status by the catch below.
                // It is not rethrown.
                DBUtils.ValidateRights(new AuthInfo() { User = userid, CompanyID = DatabaseInstance, Password = password, Version = "8.5.0" },
                                       "AddMake", 1, true);

                // The duplicate check runs first, so makeName is passed to GetMake before it is
                // tested for being blank. The required-name message appears only when that lookup
                // returns null.
                if (ItemUtils.GetMake(makeName) != null)
                {
                    oMake._Status = ResStrings.FAILURE;
                    oMake._StatusDescription = ResErrors.MAKE_ALREADY_EXISTS;
                    return oListOfMake;
                }
                if (string.IsNullOrWhiteSpace(makeName))
                {
                    oMake._Status = ResStrings.FAILURE;
                    oMake._StatusDescription = ResErrors.MAKE_NAME_IS_REQUIRED;
                    return oListOfMake;
                }
                // The description is required here, unlike AddItem2, where a blank description
                // falls back to the item number.
                if (string.IsNullOrWhiteSpace(description))
                {
                    oMake._Status = ResStrings.FAILURE;
                    oMake._StatusDescription = ResErrors.MAKE_DESCRIPTION_IS_REQUIRED;
                    return oListOfMake;
                }

                // A new ESN_Make carries only the name and the description. The duplicate check
                // above means the save is expected to insert rather than update.
                ESN_Make oMakeLocal = new ESN_Make();
                oMakeLocal.Make = makeName;
                oMakeLocal.Description = description;

                // The response decides the status and supplies the description on both success and
                // failure.
                AddOrUpdateMakeResponse oMakeResponse = oMakeLocal.AddOrUpdateMake(userid);

                oMake._Status = oMakeResponse.IsSuccess ? ResStrings.SUCCESS : ResStrings.FAILURE;
                oMake._StatusDescription = oMakeResponse.ResponseMessage;
            }
            catch (Exception ex)
            {
                // An exception leaves a FAILURE status with the exception message and is logged at
                // debug level. It is not rethrown.
                oMake._Status = ResStrings.FAILURE;
                oMake._StatusDescription = ex.Message;
                _oLog.Debug(ex.Message);
            }
            finally
            {
                // The connection is closed on every exit, including the early validation returns.
                DBUtils.CloseConnection();
            }

            return oListOfMake;
        }

        #endregion

        #region AddUnit
        /// <summary>
        /// This method adds a unit of measure, if the given unit of measure does not already exist
        /// </summary>
        /// <param name="pgmid">Program ID</param>
        /// <param name="userid">The username</param>
        /// <param name="password">The user password</param>
        /// <param name="dataBaseInstance">CompanyID to utilize</param>
        /// <param name="unit">Unit of Measure to add</param>
        /// <param name="description">Description</param>
        /// <param name="type">Type of Unit of Measure (ESN_UnitOfMeasure.UnitType)</param>
        /// <param name="active">Indicates whether unit of measure is active or not</param>
        /// <returns>An UnitOfMeasure either with error, warning, or success status along with status description</returns>
        public AddUnit AddUnit(string pgmid, string userid, string password, string dataBaseInstance,
                                            string unit, string description, string type, bool active)
        {
            // The database instance is resolved the same way as in the other operations.
            string DatabaseInstance = (string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance);
            AddUnit oListOfUnit = new AddUnit();
            // A single entry is created and added before validation. Every outcome writes its
            // status into this object.
            addunit oUnit = new addunit();

            oListOfUnit.Add(oUnit);
            bool commit = false;
            try
            {
                // A rights failure throws inside the try and ends in the catch as a FAILURE
                // status.
                DBUtils.ValidateRights(new AuthInfo() { User = userid, CompanyID = DatabaseInstance, Password = password, Version = "8.5.0" },
                                       "AddUnit", 1, true);

                //-----------------------------
                //Validate the input
                if (String.IsNullOrWhiteSpace(unit))
                {
                    // The required fields are checked in the order unit, description, type. Only
                    // the first missing one is reported.
                    oUnit._Status = ResStrings.FAILURE;
                    oUnit._StatusDescription = ResErrors.UNIT_IS_REQUIRED;
                    return oListOfUnit;
                }
                if (string.IsNullOrWhiteSpace(description))
                {
                    oUnit._Status = ResStrings.FAILURE;
                    oUnit._StatusDescription = ResErrors.DESCRIPTION_IS_REQUIRED;
                    return oListOfUnit;
                }
                if (string.IsNullOrWhiteSpace(type))
                {
                    oUnit._Status = ResStrings.FAILURE;
                    oUnit._StatusDescription = ResErrors.TYPE_IS_REQUIRED;
                    return oListOfUnit;
                }
                // The type must be exactly one of six single uppercase letters. The comparison is
                // case-sensitive and does not trim, so "a" or " A" is rejected as an invalid unit
                // type.
                if (!string.IsNullOrWhiteSpace(type) && type.ToString() != "A" && type.ToString() != "C" &&
                    type.ToString() != "L" && type.ToString() != "T" && type.ToString() != "V" && type.ToString() != "W")
                {
                    oUnit._Status = ResStrings.FAILURE;
                    oUnit._StatusDescription = ResErrors.INVALID_UNIT_TYPE;
                    return oListOfUnit;
                }
                // A unit counts as existing only when GetUnit returns a non-null result whose
                // _Unit is not blank. A returned object with a blank _Unit is treated as not
                // found.
                getUnit unit2 = GetUnit(unit);
                if (unit2 != null && !string.IsNullOrWhiteSpace(unit2._Unit))
                {
                    oUnit._Status = ResStrings.FAILURE;
                    oUnit._StatusDescription = ResErrors.UNIT_ALREADY_EXISTS;
                    return oListOfUnit;
                }

                //-----------------------------
                //Save the unit of measure
                DG.DB.Command cmd = new DG.DB.Command();

                // The unit is inserted through the stored procedure ESN_AddUnit, with parameters
                // bound by name. @NewUnitID is declared as an output parameter starting at 0, so
                // the procedure can hand back the new key.
                cmd.SetProcedure("ESN_AddUnit");
                cmd.AddString("@Unit", unit);
                cmd.AddString("@Description", description);
                cmd.AddString("@Type", type);
                cmd.AddBool("@Active", active);
                cmd.AddString("@Creator", userid);
                cmd.AddInt("@NewUnitID", 0, DG.DB.Command.ParameterDirection.Output); 

                // The command runs directly on DG.DB.Connection rather than through an entity's
                // AddOrUpdate method, so there is no response object. Success is assumed unless
                // this throws.
                DG.DB.Connection.ExecuteCommand(cmd);
                int newUnitID = cmd.ParameterInt("@NewUnitID");

                // On success the requested unit is echoed back with an empty status description.
                oUnit._Unit = unit;
                oUnit._Status = ResStrings.SUCCESS;
                oUnit._StatusDescription = string.Empty;
            }
            catch (Exception ex)
            {
                // A database or validation exception becomes a FAILURE status with the exception
                // message and is logged at debug level.
                oUnit._Status = ResStrings.FAILURE;
                oUnit._StatusDescription = ex.Message;
                _oLog.Debug(ex.Message);
            }
            finally
            {
                if (commit)
                {
                    DG.DB.Connection.RollbackTrans("AddUnitTrans", true);
                }
                // The connection is closed on every exit, including the early returns after the
                // input checks.
                DBUtils.CloseConnection();
            }

            return oListOfUnit;
        }
        #endregion

        #region AddVendor

        /// <summary>
        /// This method adds an AP Vendor.
        /// </summary>
        /// <param name="pgmid">Program ID</param>
        /// <param name="userid">The username</param>
        /// <param name="password">The user password</param>
        /// <param name="dataBaseInstance">CompanyID to utilize</param>
        /// <param name="vendorNumber">Vendor number to add (if already exists, errors out)</param>
        /// <param name="vendorName">Vendor name</param>
        /// <param name="address">Vendor address</param>
        /// <param name="city">Vendor city</param>
        /// <param name="state">Vendor state</param>
        /// <param name="zipCode">Vendor zip code</param>
        /// <param name="contact">Vendor contact name</param>
        /// <param name="country">Vendor's country name</param>
        /// <param name="phone">Vendor phone number</param>
        /// <param name="fax">Vendor's fax number</param>
        /// <param name="email">Vendor's email address</param>
        /// <param name="website">Vendor's website url</param>
        /// <param name="active">Indicates whether the vendor is active or not (could be used in vendor selection lists)</param>
        /// <param name="term">Vendor's terms description (it's an AP term, in the ap_terms table)</param>
        /// <param name="shipMethod">Vendor's ship method (used during distributions, when the product ships from the vendor to the customer)</param>
        /// <param name="purchaseContact">Name of the vendors contact from whom the product is purchased</param>
        /// <param name="purchasePhone">Vendor's contact phone</param>
        /// <param name="purchaseFax">Vendor's contact fax</param>
        /// <param name="ein">Vendor's EIN (Employee Id Number)</param>
        /// <param name="vendorAccountNumber">Vendor's account number</param>
        /// <param name="creditLimit">Maximum credit limit of the vendor (it seems like standard business only)</param>
        /// <param name="do1099">Does vendor get the 1099 form?  Used during annual reporting.</param>
        /// <param name="hold">Indicates whether payment processing should be delayed or stopped for this vendor</param>
        /// <param name="remarks">Remarks for the vendor</param>
        /// <param name="onHoldCode">Indicates the reason the vendor is on hold (close to the on hold indicator, both should always be the same)</param>
        /// <returns>The vendor id of the vendor created either with error, warning, or success status along with status description.</returns>
        public AddVendor AddVendor(string pgmid, string userid, string password, string dataBaseInstance,
                                            string vendorNumber, string vendorName, string address, string city, string state,
                                            string zipCode, string contact, string country, string phone, string fax, string email,
                                            string website, bool active, string term, string shipMethod, string purchaseContact, string purchasePhone,
                                            string purchaseFax, string ein, string vendorAccountNumber, decimal creditLimit,
                                            bool do1099, bool hold, string remarks, string onHoldCode)
        {
            // The database instance is resolved the same way as in the other operations.
            string DatabaseInstance = (string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance);
            AddVendor oListOfVendor = new AddVendor();
            // A single result entry is shared by every return path, including the catch.
            addvendor oVendor = new addvendor();
            oListOfVendor.Add(oVendor);

            try
            {
                // A rights failure that throws is reported through the catch as a FAILURE status.
                DBUtils.ValidateRights(new AuthInfo() { User = userid, CompanyID = DatabaseInstance, Password = password, Version = "8.5.0" },
                                       "AddVendor", 1, true);

                //Validate whether the vendor with the passed vendorId exists or not
                //Do not add if Vendor record exists
                //Add Return message that Vendor already exists.
                if (string.IsNullOrWhiteSpace(vendorNumber))
                {
                    // The vendor number and name are both required, and both are checked before
                    // any database lookup of the vendor.
                    oVendor._Status = ResStrings.FAILURE;
                    oVendor._StatusDescription = ResErrors.VENDOR_NUMBER_IS_REQUIRED;
                    return oListOfVendor;
                }

                if (string.IsNullOrWhiteSpace(vendorName))
                {
                    oVendor._Status = ResStrings.FAILURE;
                    oVendor._StatusDescription = ResErrors.VENDOR_NAME_IS_REQUIRED;
                    return oListOfVendor;
                }

                // An existing vendor number fails the call, so this operation never updates a
                // vendor, even though the save is AddOrUpdateVendor.
                if (APUtils.GetVendor(vendorNumber) != null)
                {
                    oVendor._Status = ResStrings.FAILURE;
                    oVendor._StatusDescription = ResErrors.VENDOR_ALREADY_EXISTS;
                    return oListOfVendor;
                }

                // The term and the ship method are optional. A supplied one must resolve, and an
                // omitted one becomes an empty object, so the vendor never gets null for either.
                ESN_Term oTerm;
                if (!string.IsNullOrWhiteSpace(term))
                {
                    oTerm = Utils.GetTerm(term);
                    if (oTerm == null)
                    {
                        oVendor._Status = ResStrings.FAILURE;
                        oVendor._StatusDescription = ResErrors.INVALID_TERM;
                        return oListOfVendor;
                    }
                }
                else
                {
                    oTerm = new ESN_Term();
                }

                ESN_ShipMethod oShipMethod;
                if (!string.IsNullOrWhiteSpace(shipMethod))
                {
                    oShipMethod = Utils.GetShipMethod(shipMethod);
                    if (oShipMethod == null)
                    {
                        oVendor._Status = ResStrings.FAILURE;
                        oVendor._StatusDescription = ResErrors.INVALID_SHIP_METHOD;
                        return oListOfVendor;
                    }
                }
                else
                {
                    oShipMethod = new ESN_ShipMethod();
                }

                // The hold flag and the on-hold code must agree. A code with hold false fails, and
                // hold true without a code fails. The valid pairs are hold true with a code that
                // resolves, and hold false with no code.
                ESN_OnHoldCode oOnHoldCode;
                if (!string.IsNullOrWhiteSpace(onHoldCode))
                {
                    if (!hold)  //if hold set to false, but onholdcode specified, then error
                    {
                        oVendor._Status = ResStrings.FAILURE;
                        oVendor._StatusDescription = ResErrors.HOLD_IS_SET_FALSE_BUT_AN_ONHOLDCODE_IS_PROVIDED;
                        return oListOfVendor;
                    }

                    //      onholdcodes for ap screen = 8,9
                    oOnHoldCode = Utils.GetOnHoldCode(onHoldCode, 8);
                    // A code that the lookup does not find fails with INVALID_ON_HOLD_CODE.
                    if (oOnHoldCode == null)
                    {
                        oVendor._Status = ResStrings.FAILURE;
                        oVendor._StatusDescription = ResErrors.INVALID_ON_HOLD_CODE;
                        return oListOfVendor;
                    }
                }
                else //if no onholdcode specified, and
                {
                    if (hold)    //hold is true
                    {
                        oVendor._Status = ResStrings.FAILURE;
                        oVendor._StatusDescription = ResErrors.HOLD_IS_SET_TRUE_BUT_NO_ONHOLDCODE;
                        return oListOfVendor;
                    }
                    else  //then pass in a blank one so defaults are not used
                    {
                        // With hold false and no code, an empty ESN_OnHoldCode is attached.
                        oOnHoldCode = new ESN_OnHoldCode();
                    }
                }

                // An existing contact found by name is reused only when email or phone is passed
                // and matches it. Email is compared when given; otherwise phone is compared as
                // digits only. For example, "(555) 123-4567" matches "555.123.4567", since both
                // reduce to 5551234567.
                ESN_Contact oContact = null;
                if (!string.IsNullOrWhiteSpace(contact))
                {
                    if (!string.IsNullOrWhiteSpace(email) || !string.IsNullOrWhiteSpace(phone))
                    {
                        oContact = Utils.GetContact(contact);
                        if (oContact != null)
                        {
                            // Email is compared with string.Equals, which is case-sensitive. When
                            // an email is given, the phone is not checked at all.
                            if (!string.IsNullOrWhiteSpace(email) && !oContact.Email.Equals(email))
                            {
                                oContact = null;
                            }
                            else if (string.IsNullOrWhiteSpace(email) && !string.IsNullOrWhiteSpace(phone) &&
                                !oContact.Phone1.StripNonDigits().Equals(phone.StripNonDigits()))
                            {
                                oContact = null;
                            }
                        }
                    }
                }

                // If nothing matched, a new contact with ContactID 0 is built from the passed
                // name, phone, fax and email. This happens even when the contact name is blank.
                if (oContact == null)
                {
                    oContact = new ESN_Contact();
                    oContact.ContactID = 0;
                    oContact.PrefFullName = contact;
                    oContact.Phone1 = phone;
                    oContact.Fax = fax;
                    oContact.Email = email;
                }

                // The purchase contact follows the same reuse rule, but it matches on phone first
                // and on fax when the phone is blank, both as digits only. Email plays no part
                // here.
                ESN_Contact oPurchaseContact = null;
                if (!string.IsNullOrWhiteSpace(purchaseContact))
                {
                    if (!string.IsNullOrWhiteSpace(purchasePhone) || !string.IsNullOrWhiteSpace(purchaseFax))
                    {
                        oPurchaseContact = Utils.GetContact(purchaseContact);
                        if (oPurchaseContact != null)
                        {
                            if (!string.IsNullOrWhiteSpace(purchasePhone) && !oPurchaseContact.Phone1.StripNonDigits().Equals(purchasePhone.StripNonDigits()))
                            {
                                oPurchaseContact = null;
                            }
                            else if (string.IsNullOrWhiteSpace(purchasePhone) && !string.IsNullOrWhiteSpace(purchaseFax) &&
                                !oPurchaseContact.Fax.StripNonDigits().Equals(purchaseFax.StripNonDigits()))
                            {
                                oPurchaseContact = null;
                            }
                        }
                    }
                }

                // A new purchase contact also gets ContactID 0. It carries name, phone and fax but
                // no email.
                if (oPurchaseContact == null)
                {
                    oPurchaseContact = new ESN_Contact();
                    oPurchaseContact.ContactID = 0;
                    oPurchaseContact.PrefFullName = purchaseContact;
                    oPurchaseContact.Phone1 = purchasePhone;
                    oPurchaseContact.Fax = purchaseFax;
                }

                // The validated objects and the raw address, identity and account fields are
                // copied onto a new ESN_Vendor for one save.
                ESN_Vendor oVendorTemp = new ESN_Vendor();

                oVendorTemp.VendorNumber = vendorNumber;
                oVendorTemp.VendorName = vendorName;
                oVendorTemp.Address = address;
                oVendorTemp.City = city;
                oVendorTemp.State = state;
                oVendorTemp.Zip = zipCode;
                oVendorTemp.Contact = oContact;
                oVendorTemp.Country = country;
                oVendorTemp.WebSite = website;
                oVendorTemp.Active = active;
                oVendorTemp.Term = oTerm;
                oVendorTemp.ShipMethod = oShipMethod;
                oVendorTemp.PurchaseContact = oPurchaseContact;
                oVendorTemp.EIN = ein;
                oVendorTemp.VendorAccountNumber = vendorAccountNumber;
                // The explicit cast is needed because C# has no implicit conversion from decimal
                // to double.
                oVendorTemp.CreditLimit = (double)creditLimit;
                oVendorTemp.Do1099 = do1099;
                oVendorTemp.Hold = hold;
                oVendorTemp.Remarks = remarks;
                oVendorTemp.OnHoldCode = oOnHoldCode;

                // This is the only write for the vendor. The new contacts with ContactID 0 go
                // along inside the vendor object.
                AddOrUpdateVendorResponse oVendorResponse = oVendorTemp.AddOrUpdateVendor(userid);

                oVendor._Status = (oVendorResponse.IsSuccess ? ResStrings.SUCCESS : ResStrings.FAILURE);
                oVendor._StatusDescription = oVendorResponse.ResponseMessage;
                // The vendor number returned comes from the save response, not from the input
                // argument.
                oVendor._VendorNumber = oVendorResponse.VendorNumber;
            }
            catch (Exception ex)
            {
                // An exception becomes a FAILURE status with the exception message and is logged
                // at debug level. It is not rethrown.
                oVendor._Status = ResStrings.FAILURE;
                oVendor._StatusDescription = ex.Message;
                _oLog.Debug(ex.Message);
            }
            finally
            {
                // The connection is closed on every exit, including all the validation returns
                // above.
                DBUtils.CloseConnection();
            }

            return oListOfVendor;
        }

        #endregion

        #region AssetIdAccessories

        /// <summary>
        /// This method returns a list of accessories on a given system for the ESN web service.
        /// </summary>
        /// <param name="pgmid">Program ID</param>
        /// <param name="userid">The username</param>
        /// <param name="password">The user password</param>
        /// <param name="dataBaseInstance">CompanyID to utilize</param>
        /// <param name="assetID">The EquipmentNumber</param>
        /// <returns>An asset accessory either with error, warning, or success status along with status description.</returns>
        public AssetIdAccessories AssetIdAccessories(string pgmid, string userid, string password, string dataBaseInstance, string assetID)
        {
            // The database instance is resolved the same way as in the other operations.
            string DatabaseInstance = (string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance);
            AssetIdAccessories oListOfAssetIdAccessories = new AssetIdAccessories();
            try
            {
                // This operation checks rights with RightsCode.ViewRights, where the add
                // operations pass a literal number.
                DBUtils.ValidateRights(new AuthInfo() { User = userid, CompanyID = DatabaseInstance, Password = password, Version = "8.5.0" },
                                       "AssetIdAccessories", (int)DBUtils.RightsCode.ViewRights, true);

                //Validate input parameter assetID
                if (string.IsNullOrWhiteSpace(assetID))
                {
                    // Unlike the add operations, bad input is thrown as ArgumentException with the
                    // parameter name "assetID". The catch rethrows it, so the caller gets the
                    // exception rather than a status entry.
                    throw new ArgumentException(ResErrors.ASSET_ID_REQUIRED, "assetID");                   
                }
                // the assetID should belong to a valid equipment item
                if (EquipmentUtils.GetEquipment(assetID) == null)
                {
                    // The asset must exist as equipment before its accessories are listed. An
                    // unknown ID is an error here, while AssetIdDetail returns an empty result
                    // instead.
                    throw new ArgumentException(ResErrors.INVALID_ASSET_ID, "assetID");
                }

                // A null or empty accessory list leaves the result collection empty, which is not
                // treated as an error.
                List<ESN_Accessory> oAccessories = EquipmentUtils.GetEquipmentAccessories(assetID);
                if (oAccessories != null && oAccessories.Count > 0)
                {
                    foreach (ESN_Accessory oAccessory in oAccessories)
                    {
                        assetidaccessories oListItem = new assetidaccessories();
                        oListItem._ItemID = oAccessory.Item;
                        oListItem._Location = oAccessory.Location;
                        // The accessory quantity is cast to decimal for the result field.
                        oListItem._Quantity = (decimal)oAccessory.Quantity;
                        oListItem._AccessoryEquipmentID = oAccessory.EquipmentNumber;
                        oListItem._AccessoryModel = oAccessory.Model;
                        oListItem._AccessorySerial = oAccessory.Serial;

                        oListOfAssetIdAccessories.Add(oListItem);
                    }
                }

                // There is no finally, so the connection is closed here on success and again in
                // the catch on failure.
                DBUtils.CloseConnection();
            }
            catch (Exception ex)
            {
                // The message is logged before the connection is closed, and "throw;" rethrows the
                // same exception with its original stack trace.
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                throw;
            }
            // This is reached only on success. It returns one entry per accessory, or an empty
            // collection when there are none.
            return oListOfAssetIdAccessories;
        }

        #endregion

        #region AssetIdDetail

        /// <summary>
        /// This method returns the details for the given asset ID.
        /// </summary>
        /// <param name="pgmid">Program ID</param>
        /// <param name="userid">The username</param>
        /// <param name="password">The user password</param>
        /// <param name="dataBaseInstance">CompanyID to utilize</param>
        /// <param name="assetID">The EquipmentNumber</param>
        /// <returns>An asset detail either with error, warning, or success status along with status description.</returns>
        public AssetIdDetail AssetIdDetail(string pgmid, string userid, string password, string dataBaseInstance, string assetID)
        {
            // The database instance is resolved the same way as in the other operations.
            string DatabaseInstance = (string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance);
            AssetIdDetail oListOfAssetIdDetail = new AssetIdDetail();
            try
            {
                // This check needs view rights, like the other asset lookups.
                DBUtils.ValidateRights(new AuthInfo() { User = userid, CompanyID = DatabaseInstance, Password = password, Version = "8.5.0" },
                                       "AssetIdDetail", (int)DBUtils.RightsCode.ViewRights, true);

                //Validate input parameter assetID
                if (string.IsNullOrWhiteSpace(assetID))
                {
                    // A blank asset ID throws ArgumentException, which the catch logs and
                    // rethrows.
                    throw new ArgumentException(ResErrors.ASSET_ID_REQUIRED, "assetID");
                }
                // An unknown asset is not an error here: GetEquipment returning null just leaves
                // the result empty.
                ESN_Equipment oEquipment = EquipmentUtils.GetEquipment(assetID);
                if (oEquipment != null)
                {
                    // At most one entry is produced, taken from the single equipment record.
                    assetiddetail oListItem = new assetiddetail();
                    oListItem._EquipmentID = oEquipment.EquipmentNumber;
                    oListItem._Make = oEquipment.Make;
                    oListItem._ModelNumber = oEquipment.Model;
                    oListItem._SerialNumber = oEquipment.SerialNumber;
                    oListItem._MACAddress = oEquipment.MacAddress;

                    oListOfAssetIdDetail.Add(oListItem);
                }

                // The connection is closed on success here; the catch closes it on failure.
                DBUtils.CloseConnection();
            }
            catch (Exception ex)
            {
                // The exception is logged, the connection is closed and the original exception is
                // rethrown unchanged.
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                throw;
            }
            return oListOfAssetIdDetail;
        }

        #endregion

        #region AssetIdDetailMore

        /// <summary>
        /// This method returns an extended list of asset details
        /// </summary>
        /// <param name="pgmid">Program ID</param>
        /// <param name="userid">The username</param>
        /// <param name="password">The user password</param>
        /// <param name="dataBaseInstance">CompanyID to utilize</param>
        /// <param name="assetID">The EquipmentNumber</param>
        /// <returns>An asset detail with more information either with error, warning, or success status along with status description.</returns>
        public AssetIdDetailMore AssetIdDetailMore(string pgmid, string userid, string password, string dataBaseInstance, string assetID)
        {
            // The database instance is resolved the same way as in the other operations.
            string DatabaseInstance = (string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance);
            AssetIdDetailMore oListOfAssetIdDetailMore = new AssetIdDetailMore();
            try
            {
                // View rights are checked before any input validation, so a rights failure
                // surfaces even for a blank asset ID.
                DBUtils.ValidateRights(new AuthInfo() { User = userid, CompanyID = DatabaseInstance, Password = password, Version = "8.5.0" },
                                       "AssetIdDetailMore", (int)DBUtils.RightsCode.ViewRights, true);

                //Validate input parameter assetID
                if (string.IsNullOrWhiteSpace(assetID))
                {
                    // A blank asset ID throws ArgumentException, which the catch logs and
                    // rethrows.
                    throw new ArgumentException(ResErrors.ASSET_ID_REQUIRED, "assetID");
                }
                // This lookup returns a list, so one asset ID can yield several entries. A null
                // result gives an empty collection, and an unknown asset is not an error.
                List<ESN_Equipment> oEquipmentList = EquipmentUtils.GetEquipmentWithMoreDetail(assetID);
                if (oEquipmentList != null)
                {
                    foreach (ESN_Equipment oEquipment in oEquipmentList)
                    {
                        // The mapping renames some fields: ContractCode goes to _ContractType,
                        // TechnicianNumber to _ServiceRep and Location to _Site.
                        assetiddetailmore oListItem = new assetiddetailmore();
                        oListItem._EquipmentID = oEquipment.EquipmentNumber;
                        oListItem._Make = oEquipment.Make;
                        oListItem._ModelNumber = oEquipment.Model;
                        oListItem._SerialNumber = oEquipment.SerialNumber;
                        oListItem._MACAddress = oEquipment.MacAddress;
                        oListItem._CustomerNumber = oEquipment.CustomerNumber;
                        oListItem._InstallDate = oEquipment.Installdate;
                        oListItem._ContractType = oEquipment.ContractCode;
                        oListItem._ItemID = oEquipment.Item;
                        oListItem._ServiceRep = oEquipment.TechnicianNumber;
                        oListItem._Site = oEquipment.Location;
       
                        oListOfAssetIdDetailMore.Add(oListItem);
                    }
                }

                // The connection is closed on success here; the catch closes it on failure.
                DBUtils.CloseConnection();
            }
            catch (Exception ex)
            {
                // The exception is logged, the connection is closed and the same exception is
                // rethrown to the caller.
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                throw;
            }
            return oListOfAssetIdDetailMore;
        }

        #endregion
    }
}
