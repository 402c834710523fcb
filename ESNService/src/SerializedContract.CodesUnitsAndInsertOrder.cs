/*
 * Implements service operations of SerializedContract that read lookup data and insert invoice
 * payments, meter readings and sales quotes. Each operation turns a caller-supplied instance name
 * into a company ID, falling back to the DefaultDataBaseInstance app setting when it is blank. It
 * then builds an AuthInfo from the caller's credentials and passes it to DBUtils.ValidateRights
 * before any data work. Lookup methods run one SQLString through DG.DB.Connection, copy rows into
 * small record types inside a wrapper collection, and log and rethrow exceptions. Insert methods
 * check their string inputs one by one and report the first problem as a Failure record instead of
 * throwing, then hand a filled domain object to its own save method. DBUtils.CloseConnection is
 * called on the normal path and in every catch, so the request's connection is released whether or
 * not the call succeeds.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Data;
using System.Linq;
using System.Configuration;
using SolmeNo;
using SolmeNo.Resources;
using log4net;
using System.Linq.Expressions;
using DG.DB;

namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {
        /// <summary>
        /// Returns rows of ICModelCategories as getModelCategoryList entries. A blank modelCategory
        /// returns every category; otherwise only rows whose ModelCategory equals it are returned,
        /// so the list can hold zero, one or many entries. Exceptions are logged, the connection is
        /// closed, and the exception is rethrown to the caller.
        /// </summary>
        public GetModelCategoryList GetModelCategoryList(string pgmid, string userid, string password, string dataBaseInstance, string modelCategory)//OFS-2409
        {
            // A null, empty or whitespace instance name falls back to the DefaultDataBaseInstance
            // app setting; any other value is used as the company ID exactly as given.
            string CompanyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            GetModelCategoryList modelCategories = new GetModelCategoryList();
            try
            {
                AuthInfo authInfo = new AuthInfo { User = userid, CompanyID = CompanyID, Password = password, Version = "8.5.0" };
                // The rights check comes before the query is built. It is given the operation name
                // and the ViewRights code, the same pairing every lookup in this class uses.
                DBUtils.ValidateRights(authInfo, "GetModelCategoryList", (int)DBUtils.RightsCode.ViewRights, true);

                // WHERE 1=1 is always true. It lets the optional filter below be appended as an
                // AND clause without tracking whether a WHERE keyword is already present.
                DG.DB.SQLString s = new DG.DB.SQLString("SELECT ModelCategory, Description, Active FROM ICModelCategories WHERE 1=1");

                if (!string.IsNullOrWhiteSpace(modelCategory))
                {
                    // The [@ModelCategory] placeholder in the text is paired with the value passed
                    // to addString under the same name.
                    s.Append(" AND ModelCategory = [@ModelCategory] ");
                    s.addString("@ModelCategory", modelCategory);
                }

                DG.DB.Results results;
                // Success is reported as a bool, and the result set comes back through the out
                // parameter. When it is false the loop is skipped and an empty list is returned,
                // but CloseResults still runs on the result set.
                bool success = DG.DB.Connection.ExecuteSQLStringWithRs(s, out results);
                if (success)
                {
                    // Rows are walked with HasMoreRecords and MoveNext. MoveNext must stay at the
                    // end of the loop body, or the same row would be read on every pass and the
                    // loop would never end.
                    while (results.HasMoreRecords())
                    {
                        getModelCategoryList category = new getModelCategoryList();
                        category._ModelCategory = results.FieldValueString("ModelCategory");
                        category._Description = results.FieldValueString("Description");
                        category._Active = results.FieldValueBool("Active");

                        modelCategories.Add(category);

                        results.MoveNext();
                    }
                }
                // The result set and connection are closed here only on the normal path. Each
                // catch block closes the connection itself before rethrowing.
                DG.DB.Connection.CloseResults(results);
                DBUtils.CloseConnection();
            }
            catch (InvalidOperationException ex)
            {
                // Both catch blocks log the message at debug level, close the connection and use a
                // bare throw, so the caller receives the original exception with its stack trace.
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
            return modelCategories;
        }
        /// <summary>
        /// Looks up one sales code and returns it in a GetSalesCode collection that already holds
        /// one entry before any check runs. If the query reports failure, the caller still receives
        /// that one record with its fields left at their defaults. A blank salesCode raises an
        /// ArgumentException carrying the SALES_CODE_REQUIRED resource message, which the catch
        /// logs and rethrows.
        /// </summary>
        public GetSalesCode GetSalesCode(string pgmid, string userid, string password, string dataBaseInstance, string salesCode)
        {
            string CompanyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            GetSalesCode _salesCode = new GetSalesCode();
            try
            {
                getSalesCode getSalesCode = new getSalesCode();
                // The entry is added to the wrapper first and filled in afterwards. Because it is
                // the same object, values assigned after the query appear in the returned
                // collection.
                _salesCode.Add(getSalesCode);

                AuthInfo authInfo = new AuthInfo { User = userid, CompanyID = CompanyID, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(authInfo, "GetSalesCode", (int)DBUtils.RightsCode.ViewRights, true);

                if (string.IsNullOrWhiteSpace(salesCode))
                {
                    // The second argument names the offending parameter in the ArgumentException.
                    throw new ArgumentException(ResErrors.SALES_CODE_REQUIRED, "salesCode");
                }

                DG.DB.SQLString s = new DG.DB.SQLString("SELECT Description, Active FROM ICSalesCodes WHERE SalesCode = [@SalesCode]");
                s.addString("@SalesCode", salesCode);

                DG.DB.Results results;
                bool success = DG.DB.Connection.ExecuteSQLStringWithRs(s, out results);
                if (success)
                {
                    // The stored code is the caller's salesCode echoed back, not a value read from
                    // the query. Description and Active come from the current row of the result
                    // set, without a HasMoreRecords check.
                    getSalesCode._SalesCode = salesCode;
                    getSalesCode._Description = results.FieldValueString("Description");
                    getSalesCode._Active = results.FieldValueBool("Active");
                }
                DG.DB.Connection.CloseResults(results);
                DBUtils.CloseConnection();
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                SolmeNo.DBUtils.CloseConnection();
                throw;
            }

            return _salesCode;
        }
        /// <summary>
        /// Returns every row of ICSalesCodes, with no filter, as getSalesCodeList entries. It
        /// follows the same read loop and error handling as GetModelCategoryList, minus the
        /// optional WHERE clause.
        /// </summary>
        public GetSalesCodeList GetSalesCodeList(string pgmid, string userid, string password, string dataBaseInstance)//OFS-265, OFS-269
        {
            string CompanyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            GetSalesCodeList salesCodes = new GetSalesCodeList();
            try
            {
                AuthInfo authInfo = new AuthInfo { User = userid, CompanyID = CompanyID, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(authInfo, "GetSalesCodeList", (int)DBUtils.RightsCode.ViewRights, true);

                // No WHERE clause is applied, so inactive codes are returned too, flagged through
                // _Active.
                DG.DB.SQLString s = new DG.DB.SQLString("SELECT SalesCode, Description, Active FROM ICSalesCodes");

                DG.DB.Results results;
                bool success = DG.DB.Connection.ExecuteSQLStringWithRs(s, out results);
                if (success)
                {
                    while (results.HasMoreRecords())
                    {
                        getSalesCodeList salesCode = new getSalesCodeList();
                        salesCode._SalesCode = results.FieldValueString("SalesCode");
                        salesCode._Description = results.FieldValueString("Description");
                        salesCode._Active = results.FieldValueBool("Active");

                        salesCodes.Add(salesCode);

                        results.MoveNext();
                    }
                }
                DG.DB.Connection.CloseResults(results);
                DBUtils.CloseConnection();
            }
            catch (InvalidOperationException ex)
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
            return salesCodes;
        }
        /// <summary>
        /// Fetches one service code together with its category and the name of its sales
        /// department. As in GetSalesCode, the result collection holds one entry added in advance,
        /// and that entry is filled only if the query succeeds. A blank serviceCode raises an
        /// ArgumentException with SERVICE_CODE_REQUIRED.
        /// </summary>
        public GetServiceCode GetServiceCode(string pgmid, string userid, string password, string dataBaseInstance, string serviceCode)
        {
            string CompanyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            GetServiceCode _serviceCode = new GetServiceCode();
            try
            {
                getServiceCode getServiceCode = new getServiceCode();
                _serviceCode.Add(getServiceCode);

                AuthInfo authInfo = new AuthInfo { User = userid, CompanyID = CompanyID, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(authInfo, "GetServiceCode", (int)DBUtils.RightsCode.ViewRights, true);

                if (string.IsNullOrWhiteSpace(serviceCode))
                {
                    throw new ArgumentException(ResErrors.SERVICE_CODE_REQUIRED, "serviceCode");
                }

                // The LEFT JOIN to GLDepts keeps the service code row even when SalesDeptID
                // matches no department; DeptName is then null. The alias sc makes Active refer to
                // the ICServiceCodes column.
                DG.DB.SQLString s = new DG.DB.SQLString(@"SELECT Description, Category, d.DeptName, sc.Active 
                    FROM ICServiceCodes sc
                    LEFT JOIN GLDepts d ON sc.SalesDeptID = d.DeptID
                    WHERE ServiceCode = [@ServiceCode]");
                s.addString("@ServiceCode", serviceCode);

                DG.DB.Results results;
                bool success = DG.DB.Connection.ExecuteSQLStringWithRs(s, out results);
                if (success)
                {
                    getServiceCode._ServiceCode = serviceCode;
                    getServiceCode._Description = results.FieldValueString("Description");
                    getServiceCode._ServiceCategory = results.FieldValueString("Category");
                    // DeptName, which the LEFT JOIN can leave null, is read with
                    // NZFieldValueString rather than FieldValueString.
                    getServiceCode._Department = results.NZFieldValueString("DeptName");
                    getServiceCode._Active = results.FieldValueBool("Active");
                }                
                DG.DB.Connection.CloseResults(results);
                DBUtils.CloseConnection();
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                SolmeNo.DBUtils.CloseConnection();
                throw;
            }

            return _serviceCode;
        }
        /// <summary>
        /// Returns ServiceCode, Description and Active for every row of ICServiceCodes. It follows
        /// the same read loop, closing order and rethrow handling as GetSalesCodeList.
        /// </summary>
        public GetServiceCodeList GetServiceCodeList(string pgmid, string userid, string password, string dataBaseInstance)//OFS-265, OFS-269
        {
            string CompanyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            GetServiceCodeList serviceCodes = new GetServiceCodeList();
            try
            {
                AuthInfo authInfo = new AuthInfo { User = userid, CompanyID = CompanyID, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(authInfo, "GetServiceCodeList", (int)DBUtils.RightsCode.ViewRights, true);

                // Only three columns are selected here. Category and department are available only
                // through the single-code GetServiceCode lookup.
                DG.DB.SQLString s = new DG.DB.SQLString("SELECT ServiceCode, Description, Active FROM ICServiceCodes");

                DG.DB.Results results;
                bool success = DG.DB.Connection.ExecuteSQLStringWithRs(s, out results);
                if (success)
                {
                    while (results.HasMoreRecords())
                    {
                        getServiceCodeList serviceCode = new getServiceCodeList();
                        serviceCode._ServiceCode = results.FieldValueString("ServiceCode");
                        serviceCode._Description = results.FieldValueString("Description");
                        serviceCode._Active = results.FieldValueBool("Active");

                        serviceCodes.Add(serviceCode);

                        results.MoveNext();
                    }
                }
                DG.DB.Connection.CloseResults(results);
                DBUtils.CloseConnection();
            }
            catch (InvalidOperationException ex)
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
            return serviceCodes;
        }
        /// <summary>
        /// Checks credentials and the unit argument, then hands the query to the static
        /// GetUnit(string) overload. The single record it returns is wrapped in a GetUnit
        /// collection. A blank unit raises an ArgumentException with UNIT_IS_REQUIRED, which is
        /// logged and rethrown.
        /// </summary>
        public GetUnit GetUnit(string pgmid, string userid, string password, string dataBaseInstance, string unit)
        {
            string CompanyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            GetUnit getUnit = new GetUnit();
            try
            {
                AuthInfo authInfo = new AuthInfo { User = userid, CompanyID = CompanyID, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(authInfo, "GetUnit", (int)DBUtils.RightsCode.ViewRights, true);

                if (string.IsNullOrWhiteSpace(unit))
                {
                    throw new ArgumentException(ResErrors.UNIT_IS_REQUIRED, "unit");
                }

                // The static overload catches its own exceptions, so a failed query reaches this
                // point as a record with default field values, not as an exception. That overload
                // closes the result set but leaves the connection open on success; the next line
                // closes it.
                getUnit getUnitRecord = GetUnit(unit);
                getUnit.Add(getUnitRecord);
                DBUtils.CloseConnection();
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                SolmeNo.DBUtils.CloseConnection();
                throw;
            }
            return getUnit;
        }
        /// <summary>
        /// Queries ICUnits by TextID and copies Description, Type and Active into a new getUnit. It
        /// does no rights check of its own; the instance GetUnit validates before calling it.
        /// Exceptions are logged and the connection is closed, but nothing is rethrown, so the
        /// caller gets a record whose fields, _Unit included, keep their defaults.
        /// </summary>
        public static getUnit GetUnit(string unit)
        {
            getUnit getUnit = new getUnit();
            try
            {
                // The match is on TextID, the same column that GetUnitList returns as _Unit. A
                // unit value taken from the list can therefore be passed straight back to this
                // lookup.
                DG.DB.SQLString s = new DG.DB.SQLString("SELECT Description, Type, Active FROM ICUnits WHERE TextID =  [@Unit]");
                s.addString("@Unit", unit);

                DG.DB.Results results;
                bool success = DG.DB.Connection.ExecuteSQLStringWithRs(s, out results);
                if (success)
                {
                    // _Unit is set only after a successful query, from the caller's argument
                    // rather than from the row.
                    getUnit._Unit = unit;
                    getUnit._Description = results.FieldValueString("Description");
                    getUnit._Type = results.FieldValueString("Type");
                    getUnit._Active = results.FieldValueBool("Active");
                }
                DG.DB.Connection.CloseResults(results);
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                SolmeNo.DBUtils.CloseConnection();
            }

            return getUnit;
        }
        /// <summary>
        /// Returns every unit in ICUnits as getUnitList entries. It uses the same read loop and
        /// error handling as the other list methods.
        /// </summary>
        public GetUnitList GetUnitList(string pgmid, string userid, string password, string dataBaseInstance)//OFS-265, OFS-269
        {
            string CompanyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            GetUnitList getUnits = new GetUnitList();
            try
            {
                AuthInfo authInfo = new AuthInfo { User = userid, CompanyID = CompanyID, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(authInfo, "GetUnitList", (int)DBUtils.RightsCode.ViewRights, true);

                //OFS-8234: Use TextID for Unit to Satisfy the Accounting Email
                DG.DB.SQLString s = new DG.DB.SQLString("SELECT TextID, Description, Active FROM ICUnits");

                DG.DB.Results results;
                bool success = DG.DB.Connection.ExecuteSQLStringWithRs(s, out results);
                if (success)
                {
                    while (results.HasMoreRecords())
                    {
                        getUnitList getUnit = new getUnitList();
                        // The unit identifier is read from TextID, which keeps list values
                        // consistent with the key that GetUnit(string) looks up.
                        getUnit._Unit = results.FieldValueString("TextID");
                        getUnit._Description = results.FieldValueString("Description");
                        getUnit._Active = results.FieldValueBool("Active");

                        getUnits.Add(getUnit);

                        results.MoveNext();
                    }
                }
                DG.DB.Connection.CloseResults(results);
                DBUtils.CloseConnection();
            }
            catch (InvalidOperationException ex)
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
            return getUnits;
        }
        /// <summary>
        /// Returns each APVendors row as a vendor number and an active flag. No other vendor
        /// columns are selected.
        /// </summary>
        public GetVendorList GetVendorList(string pgmid, string userid, string password, string dataBaseInstance)
        {
            string CompanyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            GetVendorList getVendors = new GetVendorList();
            try
            {
                AuthInfo authInfo = new AuthInfo { User = userid, CompanyID = CompanyID, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(authInfo, "GetVendorList", (int)DBUtils.RightsCode.ViewRights, true);

                // There is no filter, so inactive vendors are included and flagged through
                // _Active.
                DG.DB.SQLString s = new DG.DB.SQLString("SELECT VendorNumber, Active FROM APVendors");

                DG.DB.Results results;
                bool success = DG.DB.Connection.ExecuteSQLStringWithRs(s, out results);
                if (success)
                {
                    while (results.HasMoreRecords())
                    {
                        getVendorList getVendor = new getVendorList();
                        getVendor._VendorNumber = results.FieldValueString("VendorNumber");
                        getVendor._Active = results.FieldValueBool("Active");

                        getVendors.Add(getVendor);

                        results.MoveNext();
                    }
                }
                DG.DB.Connection.CloseResults(results);
                DBUtils.CloseConnection();
            }
            catch (InvalidOperationException ex)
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
            return getVendors;
        }
        /// <summary>
        /// Checks the payment inputs one at a time and stops at the first problem. That problem is
        /// returned as a single Failure record carrying the matching ResErrors message, not thrown.
        /// When every check passes, it builds an ESN_InvoicePayment and calls AddARPayment, then
        /// copies that call's message and success flag into the record. Unlike the lookups, any
        /// exception is caught and reported as a Failure record, so callers must inspect _Status.
        /// </summary>
        public InsertInvoicePayments InsertInvoicePayment(string pgmid, string userid, string password, string dataBaseInstance,
            string internalInvoiceNumber, string paymentDate, string paymentAmount, string checkNumber, string checkDate)
        {
            string CompanyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            InsertInvoicePayments invoicePayments = new InsertInvoicePayments();
            insertInvoicePayment _invoicePayment = new insertInvoicePayment();
            try
            {
                AuthInfo authInfo = new AuthInfo { User = userid, CompanyID = CompanyID, Password = password, Version = "8.5.0" };
                // The rights code here is the literal 1, not the ViewRights enum value the lookup
                // methods pass.
                DBUtils.ValidateRights(authInfo, "InsertInvoicePayment", 1, true);
                if (string.IsNullOrWhiteSpace(internalInvoiceNumber))
                {
                    _invoicePayment._Status = ResStrings.FAILURE;
                    _invoicePayment._StatusDescription = ResErrors.INVOICE_NUMBER_IS_REQUIRED;
                    invoicePayments.Add(_invoicePayment);
                    // An early return from inside the try still runs the finally block, so the
                    // connection is also closed after every validation failure.
                    return invoicePayments;
                }
                DateTime paymentDateTime;
                // A date must match yyyy-MM-dd exactly under the invariant culture. A month or day
                // without its leading zero, a different separator or a different field order
                // throws FormatException, which becomes the date-format failure. A blank payment
                // date is not an error; it defaults to the current local time.
                if (!string.IsNullOrWhiteSpace(paymentDate))
                {
                    try
                    {
                        paymentDateTime = (DateTime.ParseExact(paymentDate, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    catch (FormatException)
                    {
                        _invoicePayment._Status = ResStrings.FAILURE;
                        _invoicePayment._StatusDescription = ResErrors.PAYMENT_DATE_MUST_BE_IN_CCYYMMDD_FORMAT;
                        invoicePayments.Add(_invoicePayment);
                        return invoicePayments;
                    }
                }
                else { paymentDateTime = DateTime.Now; }
                if (string.IsNullOrWhiteSpace(paymentAmount))
                {
                    _invoicePayment._Status = ResStrings.FAILURE;
                    _invoicePayment._StatusDescription = ResErrors.PAYMENT_AMOUNT_IS_REQUIRED;
                    invoicePayments.Add(_invoicePayment);
                    return invoicePayments;
                }
                double amount;
                // double.TryParse with no culture argument uses the server's current culture,
                // which decides the decimal separator. Where that separator is a period, "12.50"
                // parses to 12.5, while "12,50" does not, and non-numeric text fails.
                if (!double.TryParse(paymentAmount, out amount))
                {
                    _invoicePayment._Status = ResStrings.FAILURE;
                    _invoicePayment._StatusDescription = ResErrors.INVALID_PAYMENT_AMOUNT;
                    invoicePayments.Add(_invoicePayment);
                    return invoicePayments;
                }
                // Only negative amounts are rejected here. An amount of exactly zero passes both
                // numeric checks and goes on to AddARPayment.
                if (amount < 0)
                {
                    _invoicePayment._Status = ResStrings.FAILURE;
                    _invoicePayment._StatusDescription = ResErrors.NEGATIVE_CASH_AMOUNT_CANNOT_BE_PROCESSED;
                    invoicePayments.Add(_invoicePayment);
                    return invoicePayments;
                }
                // A check number is required, but its content is not validated beyond being
                // non-blank.
                if (string.IsNullOrWhiteSpace(checkNumber))
                {
                    _invoicePayment._Status = ResStrings.FAILURE;
                    _invoicePayment._StatusDescription = ResErrors.CHECK_NUMBER_IS_REQUIRED;
                    invoicePayments.Add(_invoicePayment);
                    return invoicePayments;
                }
                DateTime checkDateTime;
                // The check date follows the same rules as the payment date: exact yyyy-MM-dd,
                // otherwise a format failure. A blank value defaults to the current local time.
                if (!string.IsNullOrWhiteSpace(checkDate))
                {
                    try
                    {
                        checkDateTime = (DateTime.ParseExact(checkDate, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    catch (FormatException)
                    {
                        _invoicePayment._Status = ResStrings.FAILURE;
                        _invoicePayment._StatusDescription = ResErrors.CHECK_DATE_MUST_BE_IN_CCYYMMDD_FORMAT;
                        invoicePayments.Add(_invoicePayment);
                        return invoicePayments;
                    }
                }
                else { checkDateTime = DateTime.Now; }
                // The parsed values are gathered into an ESN_InvoicePayment and saved by
                // AddARPayment in one expression. Its ResponseMessage becomes the status
                // description whether the save succeeded or failed.
                InsertInvoicePaymentResponse response = new ESN_InvoicePayment
                    {
                        Amount = amount,
                        CheckDate = checkDateTime,
                        CheckNumber = checkNumber,
                        PaymentDate = paymentDateTime,
                        InvoiceNumber = internalInvoiceNumber
                    }.AddARPayment();
                _invoicePayment._StatusDescription = response.ResponseMessage;
                _invoicePayment._Status = response.IsSuccess ? ResStrings.SUCCESS : ResStrings.FAILURE;
                invoicePayments.Add(_invoicePayment);

                DBUtils.CloseConnection();
            }
            catch (Exception ex)
            {
                // Any exception thrown inside the try is turned into a Failure record carrying the
                // raw exception message. Nothing is propagated to the caller.
                _oLog.Debug(ex.Message);
                SolmeNo.DBUtils.CloseConnection();
                _invoicePayment._Status = ResStrings.FAILURE;
                _invoicePayment._StatusDescription = ex.Message;
                invoicePayments.Add(_invoicePayment);
            }
            finally
            {
                // finally runs after the normal path, the early validation returns and the catch.
                // The connection is therefore closed on every exit.
                DBUtils.CloseConnection();
            }
            return invoicePayments;
        }
        /// <summary>
        /// Records a batch of meter readings against one piece of equipment identified by assetID.
        /// Entries in details are checked in order, and the first invalid one ends the whole call
        /// with a single Failure record. Because saving happens only after the loop, no reading is
        /// saved unless every entry passes. Valid entries become MeterReading objects; MeterUtils
        /// then resolves their meter IDs, and only readings left with a nonzero MeterID are passed
        /// to InsertMeters.
        /// </summary>
        public InsertMeterMulti InsertMeterMulti(string pgmid, string userid, string password, string dataBaseInstance, string assetID, string sourceApplication, string callID, //OFS-259
            string user, AssetData[] details)
        {
            string CompanyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            InsertMeterMulti insertMeters = new InsertMeterMulti();
            try
            {
                AuthInfo authInfo = new AuthInfo { User = userid, CompanyID = CompanyID, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(authInfo, "InsertMeterMulti", 1, true);

                // The user argument is mapped through Utils.GetUserID. When that yields nothing,
                // the authenticating userid is recorded as the user instead.
                string esnUserID = Utils.GetUserID(user);
                if (string.IsNullOrWhiteSpace(esnUserID))
                {
                    esnUserID = userid;
                }
                // An assetID that matches no equipment ends the call with NO_MATCHING_EQUIPMENT
                // before any reading is examined.
                ESN_Equipment equipment = EquipmentUtils.GetEquipment(assetID);
                if (equipment == null)
                {
                    insertMeterMulti result = new insertMeterMulti();
                    result._StatusDescription = ResErrors.NO_MATCHING_EQUIPMENT;
                    result._Status = ResStrings.FAILURE;
                    insertMeters.Add(result);
                    return insertMeters;
                }

                List<MeterReading> meterReadings = new List<MeterReading>();
                // An empty details array passes through the loop and leaves meterReadings empty. A
                // null array throws inside the try and comes back as a Failure record carrying the
                // exception message.
                foreach (AssetData assetData in details)
                {
                    if (string.IsNullOrWhiteSpace(assetData.meterCode))
                    {
                        insertMeterMulti result = new insertMeterMulti();
                        result._StatusDescription = ResErrors.INVALID_METER_CODE;
                        result._Status = ResStrings.FAILURE;
                        insertMeters.Add(result);
                        return insertMeters;
                    }

                    // A reading of zero is accepted. Only negative meterRead or serviceRead values
                    // are rejected, each with its own error message.
                    if (assetData.meterRead < 0)
                    {
                        insertMeterMulti result = new insertMeterMulti();
                        result._StatusDescription = ResErrors.NO_METER_READING;
                        result._Status = ResStrings.FAILURE;
                        insertMeters.Add(result);
                        return insertMeters;
                    }

                    if (assetData.serviceRead < 0)
                    {
                        insertMeterMulti result = new insertMeterMulti();
                        result._StatusDescription = ResErrors.NO_SERVICE_READING;
                        result._Status = ResStrings.FAILURE;
                        insertMeters.Add(result);
                        return insertMeters;
                    }

                    // DateTime.MinValue is the default value of a DateTime, so this check catches
                    // a reading sent without a date.
                    if (assetData.meterDate == DateTime.MinValue)
                    {
                        insertMeterMulti result = new insertMeterMulti();
                        result._StatusDescription = ResErrors.NO_METER_READ_DATE;
                        result._Status = ResStrings.FAILURE;
                        insertMeters.Add(result);
                        return insertMeters;
                    }

                    MeterReading meterRead = new MeterReading();
                    // MeterID starts at 0, the value later used to tell unmatched readings apart.
                    // meterCode becomes MeterType and serviceRead becomes Credits.
                    meterRead.MeterID = 0;
                    meterRead.EquipmentID = equipment.EquipmentID;
                    meterRead.MeterType = assetData.meterCode;
                    meterRead.ReadingDate = assetData.meterDate;
                    meterRead.DisplayReading = assetData.meterRead;
                    meterRead.Credits = assetData.serviceRead;
                    meterRead.Notes = assetData.comments;
                    meterReadings.Add(meterRead);
                }

                // The call receives the list and the equipment number, and a false result stops
                // everything with REQUIRED_METER_READING_NOT_PROVIDED. The filter that follows
                // depends on MeterID values set on the objects in this list.
                if (!MeterUtils.GetMeterIDsForMeterReadings(meterReadings, equipment.EquipmentNumber))
                {
                    insertMeterMulti result = new insertMeterMulti();
                    result._StatusDescription = ResErrors.REQUIRED_METER_READING_NOT_PROVIDED;
                    result._Status = ResStrings.FAILURE;
                    insertMeters.Add(result);
                    return insertMeters;
                }

                List<MeterReading> meterReadingsToUpdate = new List<MeterReading>();
                // Example: three readings in which two meter codes matched leave two readings with
                // a nonzero MeterID, and only those two are inserted. The unmatched reading is
                // dropped without an error of its own.
                meterReadingsToUpdate = meterReadings.Where(mr => mr.MeterID != 0).ToList();

                // The call ID and source application from the request are passed along with the
                // resolved user ID. The response's flag and message become the single result
                // record.
                InsertMetersResponse response = MeterUtils.InsertMeters(equipment, meterReadingsToUpdate, esnUserID, callID, sourceApplication);

                insertMeterMulti _insertMeters = new insertMeterMulti();
                _insertMeters._Status = response.IsSuccess ? ResStrings.SUCCESS : ResStrings.FAILURE;
                _insertMeters._StatusDescription = response.ResponseMessage;
                insertMeters.Add(_insertMeters);

                DBUtils.CloseConnection();
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                SolmeNo.DBUtils.CloseConnection();
                insertMeterMulti result = new insertMeterMulti();
                result._StatusDescription = ex.Message;
                result._Status = ResStrings.FAILURE;
                insertMeters.Add(result);
            }
            finally
            {
                DBUtils.CloseConnection();
            }
            return insertMeters;
        }

        //OFS-2909
        public InsertOrders InsertOrder(string pgmid, string userid, string password, string customerNumber, 
            string shiptoCustomerNumber, string invoiceDate, string orderDate, string invoiceNumber, string vendorProductNumber, string orderQuantity, 
            string location, string orderCategory, string arCode, string customerTaxExempt, string productTaxExempt, 
            string poNumber, string modelNumber, string serialNumber, string vendorNumber, string source)//OFS-450
        {
            string CompanyID = string.IsNullOrWhiteSpace(pgmid) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : pgmid;
            // InsertOrder creates a sales quote for a single item. It checks customer, ship-to,
            // dates, quote number, item, quantity and source in that order, and the first failure
            // returns early with Failure status. An optional equipment lookup follows; it does not
            // block the order, but a failed lookup is reported as a warning on success.
            InsertOrders insertOrders = new InsertOrders();
            // _order is the only result record. Every validation failure sets its ErrorMessage,
            // Confirmation and Status and adds it before returning; the other paths add it once at
            // the end of the method.
            insertOrder _order = new insertOrder();
            try
            {
                AuthInfo authInfo = new AuthInfo { User = userid, CompanyID = CompanyID, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(authInfo, "InsertOrder", 1, true);

                ESN_Customer customer;
                // A customer number is required and must resolve through
                // CustomerUtils.GetCustomer. A blank number and an unknown number produce
                // different error messages.
                if (!string.IsNullOrWhiteSpace(customerNumber))
                {
                    customer = CustomerUtils.GetCustomer(customerNumber);
                }
                else
                {
                    _order._ErrorMessage = ResErrors.CUSTOMER_NUMBER_IS_REQUIRED;
                    _order._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    _order._Status = ResStrings.FAILURE;
                    insertOrders.Add(_order);
                    return insertOrders;
                }

                if (customer == null)
                {
                    _order._ErrorMessage = ResErrors.CUSTOMER_NUMBER_NOT_ON_FILE;
                    _order._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    _order._Status = ResStrings.FAILURE;
                    insertOrders.Add(_order);
                    return insertOrders;
                }

                ESN_Customer shipToCustomer;
                // When no ship-to number is given, the bill-to customer is also used as the
                // ship-to. A supplied ship-to number must exist, or the call fails with
                // SHIPTO_CUSTOMER_NUMBER_NOT_ON_FILE.
                if (!string.IsNullOrWhiteSpace(shiptoCustomerNumber))
                {
                    shipToCustomer = CustomerUtils.GetCustomer(shiptoCustomerNumber);
                    if (shipToCustomer == null)
                    {
                        _order._ErrorMessage = ResErrors.SHIPTO_CUSTOMER_NUMBER_NOT_ON_FILE;
                        _order._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                        _order._Status = ResStrings.FAILURE;
                        insertOrders.Add(_order);
                        return insertOrders;
                    }
                }
                else
                {
                    shipToCustomer = customer;
                }

                //get the correct billToID for the actual customer
                int billToID = CustomerUtils.GetBillToIDForCustomer(customer.CustomerNumber); 

                // The customer's blanket PO is substituted only when the caller sent no PO and the
                // customer requires one. A PO supplied by the caller is never replaced.
                if(string.IsNullOrWhiteSpace(poNumber) && customer.RequirePONumber)
                {
                    poNumber = customer.BlanketPO;
                }                

                DateTime invoiceDateTime;
                // The invoice date follows the same exact yyyy-MM-dd rule used elsewhere in this
                // class. The parsed value becomes the quote date, so a format error is reported
                // with INCORRECT_QUOTE_DATE_FORMAT. A blank value defaults to the current local
                // time.
                if (!string.IsNullOrWhiteSpace(invoiceDate))
                {
                    try
                    {
                        invoiceDateTime = (DateTime.ParseExact(invoiceDate, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    catch (FormatException)
                    {
                        _order._ErrorMessage = ResErrors.INCORRECT_QUOTE_DATE_FORMAT;
                        _order._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                        _order._Status = ResStrings.FAILURE;
                        insertOrders.Add(_order);
                        return insertOrders;
                    }
                }
                else 
                { 
                    invoiceDateTime = DateTime.Now; 
                }
                
                string quoteNumber;
                // A blank invoice number sends the literal "(Next)" as the quote number, and that
                // value is not checked for uniqueness. A supplied number must pass
                // ValidateUniqueQuoteNumber, or the call fails with QUOTE_NUMBER_ALREADY_USED.
                if (string.IsNullOrWhiteSpace(invoiceNumber))
                {
                    quoteNumber = "(Next)";
                }
                else if (SalesUtils.ValidateUniqueQuoteNumber(invoiceNumber))
                {
                    quoteNumber = invoiceNumber;
                }
                else
                {
                    _order._ErrorMessage = ResErrors.QUOTE_NUMBER_ALREADY_USED;
                    _order._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    _order._Status = ResStrings.FAILURE;
                    insertOrders.Add(_order);
                    return insertOrders;
                }

                ESN_Item item;
                // The item is looked up by vendorProductNumber. A blank value and an unknown value
                // produce different error messages.
                if (!string.IsNullOrWhiteSpace(vendorProductNumber))
                {
                    item = ItemUtils.GetItem(vendorProductNumber); 
                }
                else
                {
                    _order._ErrorMessage = ResErrors.VENDOR_PRODUCT_NUMBER_IS_REQUIRED;
                    _order._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    _order._Status = ResStrings.FAILURE;
                    insertOrders.Add(_order);
                    return insertOrders;
                }
                
                if(item == null)
                {
                    _order._ErrorMessage = ResErrors.VENDOR_PRODUCT_NUMBER_NOT_ON_FILE;
                    _order._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    _order._Status = ResStrings.FAILURE;
                    insertOrders.Add(_order);
                    return insertOrders;
                }
                
                double quantity;                 
                bool succeeded;
                // Examples: "2.5" parses and is accepted; "0" parses but fails the zero check;
                // "-1" fails the negative check; "abc" fails TryParse. Parsing uses the server's
                // current culture, as in InsertInvoicePayment.
                if (!string.IsNullOrWhiteSpace(orderQuantity))
                {
                    succeeded = double.TryParse(orderQuantity, out quantity);
                }
                else
                {
                    _order._ErrorMessage = ResErrors.QUANTITY_IS_REQURIED;
                    _order._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    _order._Status = ResStrings.FAILURE;
                    insertOrders.Add(_order);
                    return insertOrders;
                }
                
                if (!succeeded)
                {
                    _order._ErrorMessage = ResErrors.INVALID_ORDER_QUANTITY;
                    _order._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    _order._Status = ResStrings.FAILURE;
                    insertOrders.Add(_order);
                    return insertOrders;
                }
                if (quantity < 0)
                {
                    _order._ErrorMessage = ResErrors.NEGATIVE_ORDER_QUANTITY_CANNOT_BE_PROCESSED;
                    _order._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    _order._Status = ResStrings.FAILURE;
                    insertOrders.Add(_order);
                    return insertOrders;
                }
                if (quantity == 0)
                {
                    _order._ErrorMessage = ResErrors.ORDER_QUANTITY_MUST_BE_GREATER_THAN_ZERO;
                    _order._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    _order._Status = ResStrings.FAILURE;
                    insertOrders.Add(_order);
                    return insertOrders;
                }

                // Source is required because it is written into the quote's description below.
                if(string.IsNullOrWhiteSpace(source))
                {
                    _order._ErrorMessage = ResErrors.SOURCE_IS_REQUIRED;
                    _order._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    _order._Status = ResStrings.FAILURE;
                    insertOrders.Add(_order);
                    return insertOrders;
                }

                ESN_Equipment equipment = null;
                bool modelNumberPassedIn = false;
                // Model plus serial uses the two-argument equipment lookup, and a model alone uses
                // the one-argument lookup. A serial number without a model is ignored.
                // modelNumberPassedIn records that a lookup was attempted, so a lookup that found
                // nothing can be reported after the quote is created.
                if (!string.IsNullOrWhiteSpace(modelNumber) && !string.IsNullOrWhiteSpace(serialNumber))
                {
                    modelNumberPassedIn = true;
                    equipment = EquipmentUtils.GetEquipment(modelNumber, serialNumber);
                }
                else if (!string.IsNullOrWhiteSpace(modelNumber))
                {
                    modelNumberPassedIn = true;
                    equipment = EquipmentUtils.GetEquipment(modelNumber);
                }

                // The Description puts SOURCE_OF_SALES_QUOTE and the source value between triple
                // dashes. For example, source "Web" yields "---", then the resource text, then
                // "Web---".
                ESN_SalesOrder salesRecord = new ESN_SalesOrder
                {
                    //OFS-1235: need this here now too
                    Customer = customer,
                    BillToCustomerID = billToID,
                    ShipToCustomer = shipToCustomer,

                    QuoteDate = invoiceDateTime,
                    QuoteNumber = quoteNumber,
                    PONumber = poNumber,
                    Description = "---" + ResStrings.SOURCE_OF_SALES_QUOTE + source + "---"
                };


                // The quote carries exactly one line item. Its EquipmentID is 0 when no equipment
                // was found or none was requested.
                ESN_SalesOrderItem item1 = new ESN_SalesOrderItem();
                item1.ItemID = item.ItemID;
                item1.Quantity = quantity;
                item1.EquipmentID = equipment != null ? equipment.EquipmentID : 0;

                salesRecord.Items.Add(item1);

                // The quote is created under the authenticating userid. The response supplies both
                // the success flag and the order number used below.
                InsertOrderResponse insertOrderResponse = salesRecord.CreateSalesQuote(userid);

                if (insertOrderResponse.IsSuccess)
                {
                    _order._Status = ResStrings.SUCCESS;
                    _order._Confirmation = ResStrings.CONFIRMATION_SUCCESS;
                    // A quote is still created when a model number was given but no equipment
                    // matched. In that case ErrorMessage carries the
                    // EQUIPMENT_INVALID_ORDER_CREATED_WITHOUT_EQUIPMENT warning even though Status
                    // is Success; otherwise it is the empty string.
                    _order._ErrorMessage = (modelNumberPassedIn && equipment == null) ? ResErrors.EQUIPMENT_INVALID_ORDER_CREATED_WITHOUT_EQUIPMENT : string.Empty;
                    _order._InvoiceNumber = insertOrderResponse.OrderNumber; 
                }
                else
                {
                    _order._Status = ResStrings.FAILURE;
                    _order._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    _order._ErrorMessage = insertOrderResponse.ResponseMessage;
                    // The order number from the response is copied on failure as well as on
                    // success.
                    _order._InvoiceNumber = insertOrderResponse.OrderNumber;
                }

                DBUtils.CloseConnection();
            }
            catch (Exception Ex)
            {
                // An exception leaves _order with Failure status and an ErrorMessage made of the
                // exception message followed by its stack trace. The record is still added and
                // returned below, and the exception does not propagate.
                _order._Status = "Failure";
                _order._ErrorMessage = Ex.Message + Ex.StackTrace;
            }
            finally
            {
                DBUtils.CloseConnection();
            }
            // Reached only by the success, failure and exception paths; each early validation
            // return has already added _order itself. The collection therefore holds exactly one
            // record on every path.
            insertOrders.Add(_order);
            return insertOrders;
        }
    }//SerializedContract class.
}//namespace PriviLix.GARBERO.ESNService
