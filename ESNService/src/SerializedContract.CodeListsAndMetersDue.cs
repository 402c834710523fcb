/*
 * Serves a set of read-only service operations: equipment, item, make, inventory and
 * equipment-code lookups, meter due lists, meter reads and version details, each turned into the
 * contract's list types. Most operations pick a database name from an argument or the
 * DefaultDataBaseInstance app setting, check view rights through DBUtils.ValidateRights, and then
 * query through the ESN_ classes, utility classes or raw SQL via DG.DB.Connection.
 * DBUtils.CloseConnection is called on each exit path shown, including early validation returns
 * and catch blocks. The customer, meter and meter-read operations report failures as an entry in
 * the returned list, carrying an error text and a confirmation value. The code-list and item
 * operations log and rethrow instead, and the version operation swallows database errors so it
 * still returns what it gathered.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Data;
using System.Reflection;
using System.Globalization;
using System.Linq;
using System.Configuration;

using SolmeNo;
using SolmeNo.Resources;

using DG.DB;
using log4net;


namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {

        /// <summary>
        /// Returns equipment for a customer within a date range, or a list holding one error entry
        /// when validation or the lookup fails. The database name comes from pgmid here, not from a
        /// separate instance argument. A blank pgmid falls back to the DefaultDataBaseInstance app
        /// setting.
        /// </summary>
        public CustomerEquipWithinDates GetCustomerEquipWithinDates(string pgmid, string userid, string password,
                                                                    string custid, string begDate, string endDate)
        {
            string dataBaseInstance = string.IsNullOrWhiteSpace(pgmid) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : pgmid;
            CustomerEquipWithinDates oCustomerEquipWithinDates = new CustomerEquipWithinDates();

            try
            {
                // Rights are checked first, before any argument is inspected. Any exception raised
                // here is caught at the bottom of the method and returned as an error entry
                // carrying its message.
                DBUtils.ValidateRights(new AuthInfo { User = userid, CompanyID = dataBaseInstance, Password = password, Version = "8.5.0" }, "GetCustomerEquipWithinDates",
                    (int)DBUtils.RightsCode.ViewRights, true);

                #region Validation Calls

                // The customer number is optional: it is validated only when given, and a blank
                // value is passed on to the lookup unchanged.
                if (!string.IsNullOrWhiteSpace(custid))
                {

                    if (!CustomerUtils.ValidateCustomerNumber(custid))
                    {
                        // Each validation failure returns at once with a single error entry.
                        // Checks run in a fixed order (customer, begin present, end present, begin
                        // format, end format), so only the first failing one is reported.
                        var error = new customerEquipWithinDates();
                        error._Error = ResErrors.INVALID_CUSTOMER;
                        error._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                        oCustomerEquipWithinDates.Add(error);
                        DBUtils.CloseConnection();
                        return oCustomerEquipWithinDates;
                    }
                }
                if (string.IsNullOrWhiteSpace(begDate))
                {
                    var error = new customerEquipWithinDates();
                    error._Error = ResErrors.BEGIN_DATE_REQUIRED;
                    error._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    oCustomerEquipWithinDates.Add(error);
                    DBUtils.CloseConnection();
                    return oCustomerEquipWithinDates;
                }
                if (string.IsNullOrWhiteSpace(endDate))
                {
                    var error = new customerEquipWithinDates();
                    error._Error = ResErrors.END_DATE_REQUIRED;
                    error._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    oCustomerEquipWithinDates.Add(error);
                    DBUtils.CloseConnection();
                    return oCustomerEquipWithinDates;
                }

                DateTime dBegDate;
                try
                {
                    // ParseExact with yyyy-MM-dd and the invariant culture accepts only a
                    // four-digit year, a two-digit month and a two-digit day joined by hyphens. A
                    // month without its leading zero, or a value with a time part, throws
                    // FormatException and produces the format error.
                    dBegDate = DateTime.ParseExact(begDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    var error = new customerEquipWithinDates();
                    error._Error = ResErrors.BEGIN_DATE_MUST_BE_IN_CCYYMMDD_FORMAT;
                    error._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    oCustomerEquipWithinDates.Add(error);
                    DBUtils.CloseConnection();
                    return oCustomerEquipWithinDates;
                }

                DateTime dEndDate;
                try
                {
                    // The end date follows the same format rule. Nothing here checks that the end
                    // date falls on or after the begin date; both values go to the lookup exactly
                    // as parsed.
                    dEndDate = DateTime.ParseExact(endDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    var error = new customerEquipWithinDates();
                    error._Error = ResErrors.END_DATE_MUST_BE_IN_CCYYMMDD_FORMAT;
                    error._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    oCustomerEquipWithinDates.Add(error);
                    DBUtils.CloseConnection();
                    return oCustomerEquipWithinDates;
                }
                #endregion
                // The lookup exposes a Details array. A null or empty array yields an empty list,
                // not an error, so the caller gets no entries and no confirmation at all.
                var details = new ESN_Equipment().GetCustomerEquipmentWithinDates(custid, dBegDate, dEndDate);
                if (details.Details != null && details.Details.Length > 0)
                {
                    foreach (var detail in details.Details)
                    {
                        var equip = new customerEquipWithinDates();
                        equip._Confirmation = ResStrings.CONFIRMATION_SUCCESS;
                        equip._Cusnum = detail.CustomerNumber;
                        equip._Name = detail.CustomerName;
                        equip._Address1 = detail.Address;
                        equip._City = detail.City;
                        equip._State = detail.State;
                        equip._Zip = detail.Zip;
                        equip._Phone = detail.Phone;
                        equip._Keyop = detail.EquipmentContactName;
                        equip._Model = detail.Model;
                        equip._Serial = detail.SerialNumber;
                        equip._Equipid = detail.EquipmentNumber;
                        // DateTime.MinValue marks a missing date and becomes an empty string. Any
                        // other date is written as yyyy-MM-dd, dropping the time of day.
                        equip._Install_Date = (detail.InstallDate != DateTime.MinValue) ? detail.InstallDate.ToString("yyyy-MM-dd") : string.Empty;
                        equip._Site = detail.Location;
                        equip._Program_Type = detail.ContractType;
                        equip._Manuf = detail.PrefVendorNumber;
                        equip._Manuf_Name = detail.PrefVendorName;
                        // The last service meter reading is formatted with the invariant culture,
                        // so its text does not depend on the server's regional settings.
                        equip._Last_Svc_Read = detail.LastServiceMeterDisplay.ToString(CultureInfo.InvariantCulture);
                        equip._Last_Svc_Date = ((detail.LastServiceMeterDate != DateTime.MinValue) ? detail.LastServiceMeterDate.ToString("yyyy-MM-dd") : string.Empty);
                        oCustomerEquipWithinDates.Add(equip);
                    }
                }
                DBUtils.CloseConnection();

            }
            catch (Exception ex)
            {
                // The message is logged at debug level and also returned as the error text of a
                // failure entry. Entries already added by the loop before the exception stay in
                // the list, ahead of that entry.
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                var error = new customerEquipWithinDates();
                error._Error = ex.Message;
                error._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                oCustomerEquipWithinDates.Add(error);
            }
            return oCustomerEquipWithinDates;
        }

        /// <summary>
        /// Lists every row of ICEquipmentCodes with its code, description and active flag, with no
        /// filter or ordering. The database name comes from dataBaseInstance, and pgmid is not
        /// read. Errors are logged and rethrown rather than returned as entries.
        /// </summary>
        public GetEquipmentCodeList GetEquipmentCodeList(string pgmid, string userid, string password, string dataBaseInstance)
        {
            var database = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            var returnValue = new GetEquipmentCodeList();

            try
            {
                // Validate rights
                DBUtils.ValidateRights(new AuthInfo { User = userid, CompanyID = database, Password = password, Version = "8.5.0" },
                    "GetEquipmentCodeList", (int)DBUtils.RightsCode.ViewRights, true);

                Results r;
                // ExecuteSQLStringWithRs reports success through its return value and hands back
                // the result set in r. When it returns false, the loop is skipped and the list
                // stays empty.
                if (DG.DB.Connection.ExecuteSQLStringWithRs(new SQLString("SELECT EquipmentCode, Description, Active FROM ICEquipmentCodes"), out r))
                {
                    // Rows are walked with a cursor: MoveNext at the end of each pass advances to
                    // the next row, and HasMoreRecords ends the loop after the last one.
                    while (r.HasMoreRecords())
                    {
                        var code = new getEquipmentCodeList();
                        code._EquipmentCode = r.FieldValueString("EquipmentCode");
                        code._Description = r.FieldValueString("Description");
                        code._Active = r.FieldValueBool("Active");

                        returnValue.Add(code);
                        r.MoveNext();
                    }
                }

                // The result set is released before the connection is closed. This runs after
                // either outcome of the query, as long as nothing threw.
                DG.DB.Connection.CloseResults(r);
                DBUtils.CloseConnection();
            }
            catch (System.InvalidOperationException ex)
            {
                // Both catch blocks log the message, close the connection and rethrow the original
                // exception. A failure therefore reaches the caller unchanged, and no partial list
                // is returned.
                _oLog.Debug(ex.Message);
                SolmeNo.DBUtils.CloseConnection();
                throw;
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                SolmeNo.DBUtils.CloseConnection();
                throw;
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the equipment tracking configurations supplied by EquipmentUtils, copying the
        /// name, description and active flag into one entry each. The return sits inside the try,
        /// so the connection is closed first. Any exception is logged, the connection is closed,
        /// and the exception is rethrown.
        /// </summary>
        public GetEquipmentTrackingConfigList GetEquipmentTrackingConfigList(string pgmid, string userid, string password, string dataBaseInstance)
        {
            var database = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            var returnValue = new GetEquipmentTrackingConfigList();

            try
            {
                // Validate rights
                DBUtils.ValidateRights(new AuthInfo { User = userid, CompanyID = database, Password = password, Version = "8.5.0" },
                    "GetEquipmentTrackingConfigList", (int)DBUtils.RightsCode.ViewRights, true);

                foreach (var e in EquipmentUtils.GetEquipmentTrackingConfigList())
                {
                    var dto = new getEquipmentTrackingConfigList();
                    dto._TrackingConfigName = e.TrackingConfigName;
                    dto._Description = e.Description;
                    dto._Active = e.Active;

                    returnValue.Add(dto);
                }

                DBUtils.CloseConnection();
                return returnValue;
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                throw;
            }
        }

        /// <summary>
        /// Gathers version details into a single entry: this service, the pipeline executable
        /// beside it, the operating system, the ERP database and the SQL Server instance. It does
        /// not call ValidateRights. A failure in the database part is logged and skipped, so the
        /// entry is still returned with the fields filled so far.
        /// </summary>
        public InternalGetESNServiceVersion InternalGetESNServiceVersion(string pgmid, string userid, string password, 
                                                                    string dataBaseInstance, List<KeyValuePair<string, string>> additionalParameters)
        {
            var returnValue = new InternalGetESNServiceVersion();
            var result = new getESNServiceVersion();
            try
            {
                // The service version is read from the assembly that holds this code and written
                // as its four-part version string.
                result._ESNVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                // The pipeline version is read from the executable's assembly metadata in the
                // application base directory, without loading it into the app domain. If the file
                // is missing or is not an assembly, the exception leaves the method after the
                // finally block sets the ERP name.
                result._PipelineVersion = System.Reflection.AssemblyName.GetAssemblyName(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                                                                                         "PriviLix.InetPipeline.exe")).Version.ToString();
                string fWmiOs = null;
                try
                {
                    // WMI is queried for the operating system. The first result gives its caption,
                    // with trailing spaces trimmed, then a space and its architecture.
                    // FirstOrDefault yields null when no object comes back.
                    fWmiOs = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem")
                                  .Get().OfType<System.Management.ManagementObject>()
                                  .Select(mo => mo.GetPropertyValue("Caption").ToString().TrimEnd() + " " +
                                                mo.GetPropertyValue("OSArchitecture").ToString()).FirstOrDefault();
                }
                catch (NotImplementedException)
                {
                    // Mono has no WMI: the OS name is then "Unknown", as when WMI finds none.
                }

                result._OSName = (fWmiOs != null) ? fWmiOs.ToString() : "Unknown";

                result._OSVersion = Environment.OSVersion.ToString();

                try
                {
                    // This operation creates its connection itself, naming the instance argument
                    // or, when that is blank, the DefaultDataBaseInstance setting.
                    DBUtils.CreateConnection((string.IsNullOrWhiteSpace(dataBaseInstance)) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance);

                    SQLString sql = new SQLString();
                    // The batch reads three values named Version, CompanyRevision and DbVersion
                    // through the Co_GetRegValue procedure into variables. It returns them in one
                    // row together with the server's product version and edition from
                    // SERVERPROPERTY.
                    sql.Append(@"DECLARE @version VARCHAR(255)
                                DECLARE @dbrevision VARCHAR(255) 
                                DECLARE @schemaversion VARCHAR(255) 

                                EXEC Co_GetRegValue 1, NULL, 'Version', NULL, @version OUT
                                EXEC Co_GetRegValue 1, NULL, 'CompanyRevision', NULL, @dbrevision OUT
                                EXEC Co_GetRegValue 1, NULL, 'DbVersion', NULL, @schemaversion OUT

                                SELECT 
                                    @version AS [Version], 
                                    @dbrevision AS [DBRevision],
                                    @schemaversion AS [SchemaVersion],
                                    SERVERPROPERTY('ProductVersion') AS ProductVersion, 
                                    SERVERPROPERTY('Edition') AS Edition ");

                    Results rSet;
                    if (DG.DB.Connection.ExecuteSQLStringWithRs(sql, out rSet))
                    {
                        // Fields are filled only when exactly one row comes back. Any other count
                        // leaves the ERP, database and SQL version fields unset.
                        if (rSet.RecordCount() == 1)
                        {
                            while (rSet.HasMoreRecords())
                            {
                                result._ERPVersion = rSet.FieldValueString("Version");
                                result._ERPDatabaseVersion = rSet.FieldValueString("DBRevision");
                                // ProductVersion is trimmed, joined to Edition with a space, and
                                // the whole string is trimmed again. An empty edition therefore
                                // leaves no trailing space: a product version of X with an empty
                                // edition gives X.
                                result._SQLVersion = (rSet.FieldValueString("ProductVersion").Trim() + " " + rSet.FieldValueString("Edition")).Trim();
                                // SchemaVersion has no field of its own and travels as a key/value
                                // pair in the result's additional parameters.
                                result._AdditionalParameters.Add(new KeyValuePair<string, string> { Key = "SchemaVersion", Value = rSet.FieldValueString("SchemaVersion") });

                                rSet.MoveNext();
                            }
                        }
                    }

                    DG.DB.Connection.CloseResults(rSet);
                    DBUtils.CloseConnection();
                }
                catch (Exception ex)
                {
                    // Database errors are logged and the connection is closed, but the error is
                    // not rethrown. The caller still receives the assembly and operating system
                    // versions.
                    _oLog.Debug(ex.Message);
                    SolmeNo.DBUtils.CloseConnection();
                }
            }
            finally
            {
                // The finally block sets the ERP name whether or not the steps above threw.
                result._ERP = "e-automate";
            }

            returnValue.Add(result);
            return returnValue;
        }

        /// <summary>
        /// Follows the same shape as the equipment code list but reads ICInventoryCodes: the same
        /// success check, cursor walk, result release and log-and-rethrow handling.
        /// </summary>
        public GetInventoryCodeList GetInventoryCodeList(string pgmid, string userid, string password, string dataBaseInstance)
        {
            var database = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            var returnValue = new GetInventoryCodeList();

            try
            {
                // Validate rights
                DBUtils.ValidateRights(new AuthInfo { User = userid, CompanyID = database, Password = password, Version = "8.5.0" },
                    "GetInventoryCodeList", (int)DBUtils.RightsCode.ViewRights, true);

                Results r;
                if (DG.DB.Connection.ExecuteSQLStringWithRs(new SQLString("SELECT InventoryCode, Description, Active FROM ICInventoryCodes"), out r))
                {
                    while (r.HasMoreRecords())
                    {
                        var code = new getInventoryCodeList();
                        code._InventoryCode = r.FieldValueString("InventoryCode");
                        code._Description = r.FieldValueString("Description");
                        code._Active = r.FieldValueBool("Active");

                        returnValue.Add(code);
                        r.MoveNext();
                    }
                }

                DG.DB.Connection.CloseResults(r);
                DBUtils.CloseConnection();
            }
            catch (System.InvalidOperationException ex)
            {
                _oLog.Debug(ex.Message);
                SolmeNo.DBUtils.CloseConnection();
                throw;
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                SolmeNo.DBUtils.CloseConnection();
                throw;
            }
            return returnValue;
        }

        /// <summary>
        /// Looks up one item with its codes, model and make, and returns a list holding at most one
        /// entry. An unknown item number, for which GetItemExtended returns null, yields an empty
        /// list rather than an error.
        /// </summary>
        public GetItem GetItem(string pgmid, string userid, string password, string dataBaseInstance, string itemNumber)
        {
            var database = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            var returnValue = new GetItem();

            try
            {
                // Validate rights
                DBUtils.ValidateRights(new AuthInfo { User = userid, CompanyID = database, Password = password, Version = "8.5.0" },
                    "GetItem", (int)DBUtils.RightsCode.ViewRights, true);

                var itemGui = ItemUtils.GetItemExtended(itemNumber);

                if (itemGui != null)
                {
                    var item = new getItem();
                    item._ItemNumber = itemGui.Item;
                    // The nested objects (category, codes, units of measure, model, make, model
                    // category) are dereferenced without null checks. An item lacking any of them
                    // throws NullReferenceException, which is logged and rethrown below.
                    item._CategoryCode = itemGui.ItemCategory.Category;
                    item._EquipmentCode = itemGui.EquipmentCode.Code;
                    item._InventoryCode = itemGui.InventoryCode.Code;
                    item._SalesCode = itemGui.SalesCode.Code;
                    item._ServiceCode = itemGui.ServiceCode.Code;
                    item._BarCode = itemGui.BarCode;
                    item._Cost = itemGui.Cost;
                    item._Description = itemGui.Description;
                    item._ItemType = itemGui.ItemType;
                    item._ItemTypeDescription = itemGui.ItemTypeDescription;
                    item._OEMNumber = itemGui.OEMNumber;
                    item._OEMCompatible = itemGui.IsOEMCompatible;
                    item._OnHandQty = itemGui.OnHandQty;
                    item._Price = itemGui.Price;
                    item._Remarks = itemGui.Remarks;
                    item._Returnable = itemGui.Returnable;
                    item._Serialized = itemGui.Serialized;
                    item._ServiceCodeCategory = itemGui.ServiceCodeCategory;
                    item._TaxFlag = itemGui.TaxFlag;
                    item._UnitOfMeasure = itemGui.UnitOfMeasure.TextID;
                    item._Weight = itemGui.Weight;
                    item._WeightUnitOfMeasure = itemGui.WeightUnitOfMeasure.TextID;
                    item._Yield = itemGui.Yield;
                    item._WebEnabled = itemGui.WebEnabled;
                    item._Model = itemGui.Model.Model;
                    item._Make = itemGui.Model.Make.Make;
                    item._Metered = itemGui.Model.Metered;
                    // _ModelActive is taken from the item's own Active flag, not from a property
                    // of the model.
                    item._ModelActive = itemGui.Active;
                    item._ModelDescription = itemGui.Model.Description;
                    item._ModelIsHost = itemGui.Model.IsHost;
                    item._ModelCategory = itemGui.Model.ModelCategory.ModelCategory;
                    item._ModelIsAccessory = itemGui.Model.IsAccessory;

                    // Handle the DateTime deserialization issue
                    item._IntroductionDate = DateTime.SpecifyKind(itemGui.Model.IntroductionDate, DateTimeKind.Utc);

                    // SpecifyKind only relabels the value as UTC; the date and time numbers stay
                    // the same, so a stored midnight is still midnight when serialized. The same
                    // applies to the other two model dates.
                    item._MfgDiscontinuedDate = DateTime.SpecifyKind(itemGui.Model.MfgDiscontinuedDate, DateTimeKind.Utc);

                    item._ServiceDiscontinuedDate = DateTime.SpecifyKind(itemGui.Model.ServiceDiscontinuedDate, DateTimeKind.Utc);

                    returnValue.Add(item);
                }

                DBUtils.CloseConnection();
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                SolmeNo.DBUtils.CloseConnection();
                throw;
            }
            return returnValue;
        }

        /// <summary>
        /// Lists the items for an OEM vendor number, optionally narrowed by make and model, which
        /// are passed to GetItemList as given. The rights check runs before the vendor number is
        /// tested.
        /// </summary>
        public GetItemListEx GetItemListEx(string pgmid, string userid, string password, string dataBaseInstance, string oemVendorNum, string make, string model)
        {
            string database = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            var returnValue = new GetItemListEx();

            try
            {
                // Validate rights
                DBUtils.ValidateRights(new AuthInfo { User = userid, CompanyID = database, Password = password, Version = "8.5.0" },
                    "GetItemListEx", (int)DBUtils.RightsCode.ViewRights, true);

                if (string.IsNullOrWhiteSpace(oemVendorNum))
                {
                    // A blank vendor number throws ArgumentException naming oemVendorNum. The
                    // catch below logs it, closes the connection and rethrows it to the caller.
                    throw new ArgumentException(ResErrors.OEM_VENDOR_NUMBER_IS_REQUIRED, "oemVendorNum");
                }

                foreach (ESN_Item i in ItemUtils.GetItemList(make, model, oemVendorNum))
                {
                    var item = new getItemListEx();
                    item._ItemNumber = i.Item;
                    item._Active = i.Active;
                    item._Description = i.Description;
                    item._OEMNumber = i.OEMNumber;
                    // Make and model are read through the item's Model object, so an item whose
                    // Model is null throws, and the whole call fails with no list returned.
                    item._Make = i.Model.Make.Make;
                    item._Model = i.Model.Model;
                    item._PreMfgNumber = i.PreMfgNumber;

                    returnValue.Add(item);
                }

                DBUtils.CloseConnection();
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                SolmeNo.DBUtils.CloseConnection();
                throw;
            }
            return returnValue;
        }

        /// <summary>
        /// Lists every row of ICMakes with its make, description and active flag, following the
        /// same query, cursor and error pattern as the code lists above.
        /// </summary>
        public GetMakeList GetMakeList(string pgmid, string userid, string password, string dataBaseInstance)
        {
            var database = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            var returnValue = new GetMakeList();

            try
            {
                // Validate rights
                DBUtils.ValidateRights(new AuthInfo { User = userid, CompanyID = database, Password = password, Version = "8.5.0" },
                    "GetMakeList", (int)DBUtils.RightsCode.ViewRights, true);

                Results r;
                if (DG.DB.Connection.ExecuteSQLStringWithRs(new SQLString("SELECT Make, Description, Active FROM ICMakes"), out r))
                {
                    while (r.HasMoreRecords())
                    {
                        var make = new getMakeList();
                        make._Make = r.FieldValueString("Make");
                        make._Description = r.FieldValueString("Description");
                        make._Active = r.FieldValueBool("Active");

                        returnValue.Add(make);
                        r.MoveNext();
                    }
                }

                DG.DB.Connection.CloseResults(r);
                DBUtils.CloseConnection();
            }
            catch (System.InvalidOperationException ex)
            {
                _oLog.Debug(ex.Message);
                SolmeNo.DBUtils.CloseConnection();
                throw;
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                SolmeNo.DBUtils.CloseConnection();
                throw;
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the names and numbers of active customers with meters due between two dates. The
        /// database name comes from pgmid, falling back to the DefaultDataBaseInstance setting when
        /// blank.
        /// </summary>
        public MetersDue GetMeterDueCustomerList(string pgmid, string userid, string password,
                                                     string begDate, string endDate, int reqFlag, int estFlag, int svcFlag)
        {
            string dataBaseInstance = string.IsNullOrWhiteSpace(pgmid) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : pgmid;
            var oMetersDue = new MetersDue();

            try
            {
                DBUtils.ValidateRights(new AuthInfo { User = userid, CompanyID = dataBaseInstance, Password = password, Version = "8.5.0" }, "GetMeterDueCustomerList",
                        (int)DBUtils.RightsCode.ViewRights, true);

                DateTime dBegDate;
                DateTime dEndDate;

                #region Validation Calls

                // The missing-date checks here use the meter-due error texts, while the format
                // checks below share the same format error texts as the equipment date query.
                if (string.IsNullOrWhiteSpace(begDate))
                {
                    var error = new MeterDueCustomerList();
                    error._Error = ResErrors.METER_DUE_BEGIN_DATE_REQUIRED;
                    error._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    oMetersDue.Add(error);
                    DBUtils.CloseConnection();
                    return oMetersDue;
                }
                if (string.IsNullOrWhiteSpace(endDate))
                {
                    var error = new MeterDueCustomerList();
                    error._Error = ResErrors.METER_DUE_END_DATE_REQUIRED;
                    error._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    oMetersDue.Add(error);
                    DBUtils.CloseConnection();
                    return oMetersDue;
                }

                try
                {
                    dBegDate = DateTime.ParseExact(begDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    var error = new MeterDueCustomerList();
                    error._Error = ResErrors.BEGIN_DATE_MUST_BE_IN_CCYYMMDD_FORMAT;
                    error._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    oMetersDue.Add(error);
                    DBUtils.CloseConnection();
                    return oMetersDue;
                }

                try
                {
                    dEndDate = DateTime.ParseExact(endDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    var error = new MeterDueCustomerList();
                    error._Error = ResErrors.END_DATE_MUST_BE_IN_CCYYMMDD_FORMAT;
                    error._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    oMetersDue.Add(error);
                    DBUtils.CloseConnection();
                    return oMetersDue;
                }
                #endregion

                // The lookup takes only the date range, so no customer filter applies in this
                // operation.
                var Details = new ESN_Customer().GetMeterDueCustomerList(dBegDate, dEndDate);
                if (Details.Details != null && Details.Details.Length > 0)
                {
                    foreach (var detail in Details.Details)
                    {
                        var customerList = new MeterDueCustomerList();

                        // Inactive customers are skipped. The list can therefore be empty even
                        // when the lookup returned rows, and such an empty list carries no
                        // confirmation entry.
                        if (detail.Active)
                        {
                            customerList._Customer_Name = detail.CustomerName;
                            customerList._Customer_Number = detail.CustomerNumber;
                            customerList._Confirmation = ResStrings.CONFIRMATION_SUCCESS;
                            oMetersDue.Add(customerList);
                        }
                    }
                }

                DBUtils.CloseConnection();
            }

            catch (Exception ex)
            {
                // The message goes into a failure entry appended after any customers already added
                // before the exception.
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                var error = new MeterDueCustomerList();
                error._Error = ex.Message;
                error._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                oMetersDue.Add(error);
            }

            return oMetersDue;
        }
        /// <summary>
        /// Builds a three-level tree for a date range, optionally for one customer: customers,
        /// their equipment, and each piece's due meters. Validation follows the same order as the
        /// equipment date query, with a Customer entry carrying the error text and the failure
        /// confirmation.
        /// </summary>
        public GetMeterDueList GetMeterDueList(string pgmid, string userid, string password,
                                                     string custid, string begDate, string endDate, int reqFlag, int estFlag, int svcFlag)
        {
            string dataBaseInstance = string.IsNullOrWhiteSpace(pgmid) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : pgmid;
            var oGetMeterDueList = new GetMeterDueList();

            try
            {
                DBUtils.ValidateRights(new AuthInfo { User = userid, CompanyID = dataBaseInstance, Password = password, Version = "8.5.0" }, "GetMeterDueList",
                    (int)DBUtils.RightsCode.ViewRights, true);

                DateTime dBegDate;
                DateTime dEndDate;

                #region Validation Calls

                if (!string.IsNullOrWhiteSpace(custid))
                {

                    if (!CustomerUtils.ValidateCustomerNumber(custid))
                    {
                        var error = new Customer();
                        error._Error = ResErrors.INVALID_CUSTOMER;
                        error._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                        oGetMeterDueList.Add(error);
                        DBUtils.CloseConnection();
                        return oGetMeterDueList;
                    }
                }

                if (string.IsNullOrWhiteSpace(begDate))
                {
                    var error = new Customer();
                    error._Error = ResErrors.METER_DUE_BEGIN_DATE_REQUIRED;
                    error._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    oGetMeterDueList.Add(error);
                    DBUtils.CloseConnection();
                    return oGetMeterDueList;
                }
                if (string.IsNullOrWhiteSpace(endDate))
                {
                    var error = new Customer();
                    error._Error = ResErrors.METER_DUE_END_DATE_REQUIRED;
                    error._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    oGetMeterDueList.Add(error);
                    DBUtils.CloseConnection();
                    return oGetMeterDueList;
                }

                try
                {
                    dBegDate = DateTime.ParseExact(begDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    var error = new Customer();
                    error._Error = ResErrors.BEGIN_DATE_MUST_BE_IN_CCYYMMDD_FORMAT;
                    error._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    oGetMeterDueList.Add(error);
                    DBUtils.CloseConnection();
                    return oGetMeterDueList;
                }

                try
                {
                    dEndDate = DateTime.ParseExact(endDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    var error = new Customer();
                    error._Error = ResErrors.END_DATE_MUST_BE_IN_CCYYMMDD_FORMAT;
                    error._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    oGetMeterDueList.Add(error);
                    DBUtils.CloseConnection();
                    return oGetMeterDueList;
                }
                #endregion

                // ESN_Meter returns customers whose Details hold equipment, whose own Details in
                // turn hold meters. Each level is checked for null or empty before it is walked,
                // and an empty level simply leaves that list empty.
                var Details = new ESN_Meter().GetMeterDueList(custid, dBegDate, dEndDate);
                if (Details.Details != null && Details.Details.Length > 0)
                {
                    foreach (var detail in Details.Details)
                    {
                        var customerList = new Customer();
                        customerList._Confirmation = ResStrings.CONFIRMATION_SUCCESS;
                        customerList._Number = detail.CustomerNumber;
                        customerList._Name = detail.CustomerName;
                        customerList._Address1 = detail.Address;
                        customerList._City = detail.City;
                        customerList._State = detail.State;
                        customerList._Zip = detail.Zip;
                        customerList._Phone = detail.Phone;
                        customerList._Fax = detail.Fax;
                        if (detail.Details != null && detail.Details.Length > 0)
                        {
                            foreach (var equipDetail in detail.Details)
                            {
                                var equip = new Equipment();
                                equip._Equipid = equipDetail.EquipmentNumber;
                                equip._Program_Type = equipDetail.ContractType;
                                equip._Model = equipDetail.Model;
                                equip._Serial = equipDetail.SerialNumber;
                                // The email comes from the customer level and is copied onto every
                                // equipment entry under that customer.
                                equip._Email = detail.Email;
                                equip._Contact = equipDetail.Contact;
                                // The meter count starts as the text 0 and is replaced by the
                                // meter array's length when meters exist. For example, three meter
                                // details give 3, formatted with the invariant culture.
                                equip._Meter_Cnt = "0";
                                if (equipDetail.Details != null && equipDetail.Details.Length > 0)
                                {
                                    equip._Meter_Cnt = equipDetail.Details.Length.ToString(CultureInfo.InvariantCulture);
                                    foreach (var metereDetail in equipDetail.Details)
                                    {
                                        var meters = new Meters();
                                        meters._Meter_Code = metereDetail.MeterType;
                                        meters._Meter_Desc = metereDetail.MeterDescription;
                                        // The previous reading uses the invariant culture, and
                                        // both dates follow the MinValue-means-empty rule. A meter
                                        // with no prior read shows an empty previous date.
                                        meters._Previous_Read = metereDetail.LastMeterDisplay.ToString(CultureInfo.InvariantCulture);
                                        meters._Prev_Date = (metereDetail.LastMeterDate != DateTime.MinValue) ? metereDetail.LastMeterDate.ToString("yyyy-MM-dd") : string.Empty;
                                        meters._Due_Date = (metereDetail.MeterDueDate != DateTime.MinValue) ? metereDetail.MeterDueDate.ToString("yyyy-MM-dd") : string.Empty;
                                        equip.Meters.Add(meters);
                                    }
                                }
                                customerList.EquipmentList.Add(equip);
                            }
                        }
                        oGetMeterDueList.Add(customerList);
                    }
                }

                DBUtils.CloseConnection();
            }
            catch (Exception ex)
            {
                // The failure entry is appended after any customers already built before the
                // exception.
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                var error = new Customer();
                error._Error = ex.Message;
                error._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                oGetMeterDueList.Add(error);
            }

            return oGetMeterDueList;
        }

        /// <summary>
        /// Returns the latest reading for each meter on one piece of equipment, found either by
        /// equipment id or by model and serial together. Validation failures set the confirmation
        /// to the literal Y, while an exception in the catch below sets the failure confirmation
        /// resource.
        /// </summary>
        public MeterReads GetMeterReadInfo(string pgmid, string userid, string password,
                                                      string model, string serial, string equipid, string meterind)
        {
            string dataBaseInstance = string.IsNullOrWhiteSpace(pgmid) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : pgmid;
            var oMeterReads = new MeterReads();
            try
            {
                DBUtils.ValidateRights(new AuthInfo { User = userid, CompanyID = dataBaseInstance, Password = password, Version = "8.5.0" }, "GetMeterReadInfo",
                    (int)DBUtils.RightsCode.ViewRights, true);

                #region Validation Calls
                // An equipment id alone is enough. Without it, both model and serial are needed,
                // and a missing one returns the required-input error.
                if (string.IsNullOrWhiteSpace(equipid))
                {
                    if (string.IsNullOrWhiteSpace(serial) || string.IsNullOrWhiteSpace(model))
                    {
                        var error = new meterReads();
                        error._Error = "EquipID or Model/Serial required for meter reads";
                        error._Confirmation = "Y";
                        oMeterReads.Add(error);
                        DBUtils.CloseConnection();
                        return oMeterReads;
                    }
                }

                // The id takes precedence: when it is present, model and serial are ignored even
                // if supplied.
                ESN_Equipment oEquip = (!string.IsNullOrWhiteSpace(equipid)) ? EquipmentUtils.GetEquipment(equipid)
                                                                             : EquipmentUtils.GetEquipment(model, serial);
                // A missing record is reported by the key that was used: the equipment id message
                // when an id was given, otherwise the model/serial message.
                if (oEquip == null && !string.IsNullOrWhiteSpace(equipid))
                {
                    var error = new meterReads();
                    error._Error = "No equipment record found for equipid";
                    error._Confirmation = "Y";
                    oMeterReads.Add(error);
                    DBUtils.CloseConnection();
                    return oMeterReads;
                }
                else if (oEquip == null && !string.IsNullOrWhiteSpace(model) && !string.IsNullOrWhiteSpace(serial))
                {
                    var error = new meterReads();
                    error._Error = "No equipment record found for model/serial";
                    error._Confirmation = "Y";
                    oMeterReads.Add(error);
                    DBUtils.CloseConnection();
                    return oMeterReads;
                }
                else if (oEquip == null)
                {
                    var error = new meterReads();
                    error._Error = "No equipment record found";
                    error._Confirmation = "Y";
                    oMeterReads.Add(error);
                    DBUtils.CloseConnection();
                    return oMeterReads;
                }

                // Equipment must be metered and then active. An unmetered piece reports that
                // first, even if it is also inactive.
                if (!oEquip.IsMetered)
                {
                    var error = new meterReads();
                    error._Error = "Equipment is not metered";
                    error._Confirmation = "Y";
                    oMeterReads.Add(error);
                    DBUtils.CloseConnection();
                    return oMeterReads;
                }

                if (!oEquip.IsActive)
                {
                    var error = new meterReads();
                    error._Error = "Equipment is not active";
                    error._Confirmation = "Y";
                    oMeterReads.Add(error);
                    DBUtils.CloseConnection();
                    return oMeterReads;
                }
                #endregion

                // Readings are fetched by the found record's EquipmentID, not by the id string
                // passed in, so a lookup by model and serial reaches the same query.
                var Details = new ESN_Meter().GetMeterReadInfo(oEquip.EquipmentID);
                if (Details.Details != null && Details.Details.Length > 0)
                {
                    foreach (var detail in Details.Details)
                    {
                        var read = new meterReads();
                        read._MeterCode = detail.MeterType;
                        read._MeterComment = "";
                        read._MeterDesc = detail.MeterDescription;
                        // _MeterComment is always left empty. The reading is formatted with the
                        // invariant culture, and its date, unless MinValue, is written as
                        // yyyy-MM-dd with no time part.
                        read._MeterRead = detail.LastReadDisplay.ToString(CultureInfo.InvariantCulture);
                        read._Rec_Date_Time = (detail.LastReadDate != DateTime.MinValue) ? detail.LastReadDate.ToString("yyyy-MM-dd") : "";
                        oMeterReads.Add(read);
                    }
                }

                DBUtils.CloseConnection();
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                var error = new meterReads();
                error._Error = ex.Message;
                error._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                oMeterReads.Add(error);
            }

            return oMeterReads;
        }
    }
}
