/*
 * Implements the sales-order, sales-quote, recently-purchased-item and equipment lookups of the
 * service contract, plus helpers that validate account query input. Each public method picks a
 * database instance, falling back to the DefaultDataBaseInstance app setting. It then runs a
 * view-rights check and validates its arguments, and a matching Build method copies the rows the
 * utility layer returns into response objects. Failures become a response whose Status is FAILURE
 * and whose StatusDescription carries the message. Most methods add responses to an instance-level
 * collection and return that same collection; GetLiveSalesOrders and the equipment lookup build a
 * fresh one per call. Every public method closes the database connection before it returns.
 */
namespace PriviLix.GARBERO.ESNService
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using SyviZo.Filters;
    using SolmeNo;

    public partial class SerializedContract : ISerializedContract
    {
        /// <summary>
        /// Accepts null, empty, or any casing of "true" or "false". For example "TRUE" passes and
        /// "yes" fails. A failure appends INVALID_ACTIVE_FLAG plus a trailing space to
        /// _accountsStatusDescription, which this method does not clear, so messages from several
        /// validators pile up in one string.
        /// </summary>
        private bool ValidateGetAccountsActiveParameter(string active)
        {
            var isValid = true;

            // ToLower makes the comparison case-insensitive. The IsNullOrEmpty guard runs first,
            // so a null value never reaches ToLower.
            if (!string.IsNullOrEmpty(active) &&
                active.ToLower() != "true" &&
                active.ToLower() != "false")
            {
                // The trailing space keeps the next appended message apart from this one.
                _accountsStatusDescription += SolmeNo.Resources.ResErrors.INVALID_ACTIVE_FLAG + " ";
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// An empty or null date passes. Any other text must be accepted by DateTime.TryParse. The
        /// label only names the field in the error text: "abc" with label "Start" appends
        /// INVALID_DATE followed by " (Start) ".
        /// </summary>
        private bool ValidateGetAccountsDateParameter(string date, string label)
        {
            var isValid = true;
            var dateParsed = DateTime.Now;

            // TryParse runs only when the string is non-empty, so blank input never adds a
            // message.
            if (!string.IsNullOrEmpty(date) && (!DateTime.TryParse(date,out dateParsed)))
            {
                _accountsStatusDescription += SolmeNo.Resources.ResErrors.INVALID_DATE + " (" + label + ") ";
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Builds one SUCCESS response holding the accounts that GetAccounts returns for the given
        /// filters and adds it to the _accounts collection.
        /// </summary>
        void BuildAccounts(AccountFilters filters)
        {
            AccountsResponse _accountsResponse = new AccountsResponse();
            _accountsResponse.AdditionalParameters = null;
            _accountsResponse.Status = SolmeNo.Resources.ResStrings.SUCCESS;
            _accountsResponse.StatusDescription = string.Empty;

            // The next line reads Count from this result, so GetAccounts must return a list and
            // not null.
            _accountsResponse.Accounts = SolmeNo.GLUtils.GetAccounts(filters);
            // RecordCount mirrors the number of accounts returned, for example 0 for an empty
            // list.
            _accountsResponse.RecordCount = _accountsResponse.Accounts.Count;

            // The response is appended, not swapped in, so _accounts gains one entry per call.
            _accounts.Add(_accountsResponse);
        }

        /// <summary>
        /// Returns the instance-level _activeSalesOrderDetails collection. On a valid order number
        /// it gains a SUCCESS response with the order's lines and shipments. Otherwise it gains a
        /// FAILURE response that carries the validation text or the exception message.
        /// </summary>
        public ActiveSalesOrderDetails GetActiveSalesOrderDetails(string pgmid, string userid,
           string password, string dataBaseInstance,
           string salesOrderNumber,
           List<KeyValuePair<string, string>> additionalParameters)
        {
            // A null, empty or whitespace-only instance name, such as "  ", falls back to the
            // DefaultDataBaseInstance app setting.
            var dataBaseInstanceValue = string.IsNullOrWhiteSpace(dataBaseInstance)
                                            ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                                            : dataBaseInstance;

            // Everything that can throw, including the rights check, sits inside this try, so the
            // caller gets a FAILURE response rather than an exception.
            try
            {
                // The rights check runs before any validation that queries the database, such as
                // ActiveSalesOrderExists.
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceValue,
                    Password = password,
                    Version = "8.5.0"
                }, "GetActiveSalesOrderDetails", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                // The validator appends its messages to _activeSalesOrderDetailsStatusDescription,
                // and that accumulated text becomes this response's description.
                if (!ValidateGetActiveSalesOrderDetailsOrderNumberParameter(salesOrderNumber))
                {
                    var activeSalesOrderDetailsResponse = new ActiveSalesOrderDetailsResponse();

                    activeSalesOrderDetailsResponse.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    activeSalesOrderDetailsResponse.StatusDescription = _activeSalesOrderDetailsStatusDescription;

                    _activeSalesOrderDetails.Add(activeSalesOrderDetailsResponse);
                    // Returning from inside the try still runs the finally block, so the
                    // connection is closed on this path too.
                    return _activeSalesOrderDetails;
                }

                // On success the Build method adds the response to _activeSalesOrderDetails, which
                // is returned after the finally block.
                BuildActiveSalesOrderDetails(salesOrderNumber);
            }
            catch (Exception ex)
            {
                // Only the message is logged, not the stack trace, and the same message is sent
                // back to the caller in StatusDescription.
                _oLog.Debug(ex.Message);

                var activeSalesOrderDetailsResponse = new ActiveSalesOrderDetailsResponse();

                activeSalesOrderDetailsResponse.Status = SolmeNo.Resources.ResStrings.FAILURE;
                activeSalesOrderDetailsResponse.StatusDescription = ex.Message;

                _activeSalesOrderDetails.Add(activeSalesOrderDetailsResponse);
            }
            finally
            {
                // Runs on every path out of the try, including the early return above.
                SolmeNo.DBUtils.CloseConnection();
            }

            return _activeSalesOrderDetails;
        }

        /// <summary>
        /// Loads the order's detail rows and its shipments, then copies each row field by field
        /// into a new ActiveSalesOrderDetail. With no rows the response is still SUCCESS with an
        /// empty ActiveSalesOrderDetailsArray.
        /// </summary>
        private void BuildActiveSalesOrderDetails(string salesOrderNumber)
        {
            // The rows are kept in the _salesOrderDetails field, which the loop below reads.
            _salesOrderDetails = SolmeNo.SalesUtils.GetActiveSalesOrderDetails(salesOrderNumber);

            var activeSalesOrderDetailsResponse = new ActiveSalesOrderDetailsResponse();
            activeSalesOrderDetailsResponse.AdditionalParameters = null;
            activeSalesOrderDetailsResponse.Status = SolmeNo.Resources.ResStrings.SUCCESS;
            activeSalesOrderDetailsResponse.StatusDescription = string.Empty;
            activeSalesOrderDetailsResponse.ActiveSalesOrderDetailsArray = new ActiveSalesOrderDetailsArray();
            // Shipments are fetched with their own call, keyed by the same sales order number.
            activeSalesOrderDetailsResponse.Shipments = SolmeNo.ESN_Shipments.GetSoShipments(salesOrderNumber);


            // Throws if GetActiveSalesOrderDetails returned null; the caller's catch then reports
            // FAILURE.
            foreach (var item in _salesOrderDetails)
            {
                ActiveSalesOrderDetail activeSalesOrderDetail = new ActiveSalesOrderDetail();
                activeSalesOrderDetail.AdditionalParameters = null;
                activeSalesOrderDetail.EquipmentNumber = item.EquipmentNumber;
                activeSalesOrderDetail.ContractNumber = item.ContractNumber;
                activeSalesOrderDetail.ItemNumber = item.ItemNumber;
                activeSalesOrderDetail.ItemDescription = item.ItemDescription;
                activeSalesOrderDetail.UnitOfMeasure = item.UnitOfMeasure;
                activeSalesOrderDetail.Price = item.Price;
                activeSalesOrderDetail.Quantity = item.Quantity;
                activeSalesOrderDetail.Discount = item.Discount;

                activeSalesOrderDetailsResponse.ActiveSalesOrderDetailsArray.Add(activeSalesOrderDetail);
            }

            // Exactly one response is added per successful call.
            _activeSalesOrderDetails.Add(activeSalesOrderDetailsResponse);
        }

        /// <summary>
        /// A blank number fails with ORDER_NUMBER_IS_REQUIRED and skips the database lookup. A
        /// non-blank number fails with ORDER_NUMBER_NOT_FOUND when ActiveSalesOrderExists returns
        /// false. At most one message is appended per call.
        /// </summary>
        private bool ValidateGetActiveSalesOrderDetailsOrderNumberParameter(string salesOrderNumber)
        {
            var isValid = true;

            // Whitespace-only input such as "  " counts as missing.
            if (string.IsNullOrWhiteSpace(salesOrderNumber))
            {
                _activeSalesOrderDetailsStatusDescription += SolmeNo.Resources.ResErrors.ORDER_NUMBER_IS_REQUIRED + " ";
                isValid = false;
            }
            else if (!SolmeNo.SalesUtils.ActiveSalesOrderExists(salesOrderNumber))
            {
                _activeSalesOrderDetailsStatusDescription += SolmeNo.Resources.ResErrors.ORDER_NUMBER_NOT_FOUND + " ";
                isValid = false;
            }     

            return isValid;
        }


        /// <summary>
        /// Returns the instance-level _liveRecentlyPurchasedItems collection with one added
        /// response. The date window comes from the STARTDATE and ENDDATE filter keys and defaults
        /// to the last three months up to now.
        /// </summary>
        public LiveRecentlyPurchasedItems GetLiveRecentlyPurchasedItems(string pgmid, string userid, string password,
            string dataBaseInstance, string customerNumber,
            List<KeyValuePair<string, string>> filters, int currentPage,
            int perPage, List<KeyValuePair<string, string>> additionalParameters)
        {
            // Same fallback to DefaultDataBaseInstance as the other entry points.
            var dataBaseInstanceValue = string.IsNullOrWhiteSpace(dataBaseInstance)
                                            ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                                            : dataBaseInstance;
            string invoiceNumber = null;
            string poNumber = null;
            // Default window: from three calendar months before the current local time up to that
            // time. A STARTDATE or ENDDATE filter overrides either end.
            var startDate = DateTime.Now.AddMonths(-3);
            var endDate = DateTime.Now;

            try
            {
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceValue,
                    Password = password,
                    Version = "8.5.0"
                }, "GetLiveRecentlyPurchasedItems", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                // A null or empty filter list leaves both defaults in place.
                if (filters != null && filters.Count > 0)
                {
                    for (var i = 0; i < filters.Count; i++)
                    {
                        // Keys match case-insensitively, so "startDate" and "STARTDATE" are
                        // treated the same. Unknown keys are ignored, and when a key repeats the
                        // last value wins. A null key throws, and the catch reports FAILURE.
                        switch (filters[i].Key.ToUpper())
                        {
                            case "STARTDATE":
                                // Convert.ToDateTime returns DateTime.MinValue for a null value
                                // and throws FormatException for unparsable text; the catch below
                                // turns that into a FAILURE response.
                                startDate = Convert.ToDateTime(filters[i].Value);
                                break;
                            case "ENDDATE":
                                endDate = Convert.ToDateTime(filters[i].Value);
                                break;
                        }
                    }
                }

                // Customer validation runs after the filters are parsed, so a bad date is reported
                // even when the customer is also invalid.
                var customerValidation =
                    SolmeNo.ParameterValidators.ValidateCustomer(customerNumber, "CustomerNumber", true);

                // An invalid customer produces a FAILURE response with the validator's
                // description, and no query is run.
                if (!customerValidation.IsValid)
                {
                    var liveRecentlyPurchasedItemsResponse = new LiveRecentlyPurchasedItemsResponse();

                    liveRecentlyPurchasedItemsResponse.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    liveRecentlyPurchasedItemsResponse.StatusDescription = customerValidation.Description;

                    _liveRecentlyPurchasedItems.Add(liveRecentlyPurchasedItemsResponse);
                }
                else
                {
                    BuildLiveRecentlyPurchasedItems(customerNumber, invoiceNumber,
                                                    poNumber, startDate, endDate, currentPage, perPage);
                }
            }
            catch (Exception ex)
            {
                // Logs only the message text; the response below carries the same text.
                _oLog.Debug(ex.Message);

                var liveRecentlyPurchasedItemsResponse = new LiveRecentlyPurchasedItemsResponse();

                liveRecentlyPurchasedItemsResponse.Status = SolmeNo.Resources.ResStrings.FAILURE;
                liveRecentlyPurchasedItemsResponse.StatusDescription = ex.Message;

                _liveRecentlyPurchasedItems.Add(liveRecentlyPurchasedItemsResponse);
            }
            finally
            {
                // Closes the connection on every path, including a failed filter parse.
                SolmeNo.DBUtils.CloseConnection();
            }

            // The same collection is returned whether it holds a success or a failure entry.
            return _liveRecentlyPurchasedItems;
        }

        /// <summary>
        /// Queries the items for the customer, window and page, then wraps them in a single SUCCESS
        /// response. Products and Count are taken as returned, so paging is decided by
        /// GetLiveRecentlyPurchasedItems.
        /// </summary>
        private void BuildLiveRecentlyPurchasedItems(string customerNumber, string invoiceNumber,
                                                    string poNumber, DateTime startDate, 
                                                    DateTime endDate, 
                                                    int currentPage, int perPage)
        {
            // currentPage and perPage are passed through unchanged, with no range check here.
            var _recentlyPurchasedItems = SolmeNo.SalesUtils.GetLiveRecentlyPurchasedItems(customerNumber,
                                                       startDate, endDate,
                                                       currentPage, perPage);

            var liveRecentlyPurchasedItemsResponse = new LiveRecentlyPurchasedItemsResponse();

            liveRecentlyPurchasedItemsResponse.AdditionalParameters = null;
            liveRecentlyPurchasedItemsResponse.Status = SolmeNo.Resources.ResStrings.SUCCESS;
            liveRecentlyPurchasedItemsResponse.StatusDescription = string.Empty;
            liveRecentlyPurchasedItemsResponse.Products = _recentlyPurchasedItems.Products;
            liveRecentlyPurchasedItemsResponse.CustomerNumber = customerNumber;
            // Count comes from the query result, not from counting Products, so it can describe
            // more rows than this page holds.
            liveRecentlyPurchasedItemsResponse.Count = _recentlyPurchasedItems.Count;

            _liveRecentlyPurchasedItems.Add(liveRecentlyPurchasedItemsResponse);
        }


        /// <summary>
        /// Unlike the other entry points, this builds a new LiveSalesOrders holding a single
        /// liveSalesOrderList, so each call returns exactly one list entry whose Status tells
        /// success or failure. It closes the connection itself on each path instead of using a
        /// finally block.
        /// </summary>
        public LiveSalesOrders GetLiveSalesOrders(string pgmid, string userid, string password,
            string dataBaseInstance, string customerNumber,
            List<KeyValuePair<string, string>> filters, int currentPage, int perPage,
            List<KeyValuePair<string, string>> additionalParameters)
        {
            var dataBaseInstanceValue = string.IsNullOrWhiteSpace(dataBaseInstance)
                                            ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                                            : dataBaseInstance;
            // The result wrapper and its single entry are created before the try, so both the
            // early return and the catch blocks can fill in the same lsol.
            LiveSalesOrders lsores = new LiveSalesOrders();
            liveSalesOrderList lsol = new liveSalesOrderList();
            // lsol is added now; later code changes it in place and never adds it again.
            lsores.Add(lsol);

            try
            {
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceValue,
                    Password = password,
                    Version = "8.5.0"
                }, "GetLiveSalesOrders", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                string orderNumber = null;
                string poNumber = null;
                string thirdPartyOrderNumber = null;
                // startDate defaults to DateTime.MinValue and endDate to the current time.
                // ORDERNUMBER, PONUMBER and THIRDPARTYORDERNUMBER stay null unless a filter sets
                // them.
                var startDate = DateTime.MinValue;
                var endDate = DateTime.Now;
                var customerValidation =
                   SolmeNo.ParameterValidators.ValidateCustomer(customerNumber, "CustomerNumber", true);

                // Customer validation happens before the filters are read, so an invalid customer
                // is reported even if a date filter is malformed.
                if (!customerValidation.IsValid)
                {
                    lsol.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    lsol.StatusDescription = customerValidation.Description;

                    // There is no finally here, so this early return has to close the connection
                    // itself.
                    SolmeNo.DBUtils.CloseConnection();
                    return lsores;
                }

                // Filter handling matches GetLiveRecentlyPurchasedItems: keys are
                // case-insensitive, unknown keys are ignored, and the last duplicate wins. A bad
                // date throws into the catch blocks.
                if (filters != null && filters.Count > 0)
                {
                    for (var i = 0; i < filters.Count; i++)
                    {
                        switch (filters[i].Key.ToUpper())
                        {
                            case "ORDERNUMBER":
                                orderNumber = filters[i].Value;
                                break;
                            case "PONUMBER":
                                poNumber = filters[i].Value;
                                break;
                            case "THIRDPARTYORDERNUMBER":
                                thirdPartyOrderNumber = filters[i].Value;
                                break;
                            case "STARTDATE":
                                startDate = Convert.ToDateTime(filters[i].Value);
                                break;
                            case "ENDDATE":
                                endDate = Convert.ToDateTime(filters[i].Value);
                                break;
                        }
                    }
                }

                // All five filters and the paging values are passed to GetLiveSalesOrders,
                // including any that are still null.
                var getSalesOrderListResults = SolmeNo.SalesUtils.GetLiveSalesOrders(customerNumber, orderNumber,
                    poNumber, thirdPartyOrderNumber,
                    startDate, endDate, currentPage, perPage);

                // Each order row is copied into a salesOrdersListArray and appended to
                // lsol.SalesOrderListArray. This relies on liveSalesOrderList creating that list
                // itself, since nothing here assigns it.
                foreach (var soItem in getSalesOrderListResults.SalesOrderList)
                {
                    var lsola = new salesOrdersListArray();

                    lsola.OrderNumber = soItem.OrderNumber;
                    lsola.CustomerNumber = soItem.CustomerNumber;
                    lsola.OrderTypeDescription = soItem.OrderTypeDescription;
                    lsola.OrderStatusDescription = soItem.OrderStatusDescription;
                    lsola.OrderDate = soItem.OrderDate;
                    lsola.ShipDate = soItem.ShipDate;
                    lsola.DiscountTotal = soItem.DiscountTotal;
                    lsola.SubTotal = soItem.SubTotal;
                    lsola.Tax = soItem.Tax;
                    lsola.Total = soItem.Total;
                    lsola.PONumber = soItem.PONumber;
                    lsola.Remarks = soItem.Remarks;
                    lsola.ThirdPartyOrderNumber = soItem.ThirdPartyOrderNumber;

                    lsol.SalesOrderListArray.Add(lsola);
                }

                // TotalOrder comes from the query result, not from the number of rows copied
                // above.
                lsol.TotalOrder = getSalesOrderListResults.TotalOrder;
                // Status and description are passed through from the query result rather than set
                // to SUCCESS here.
                lsol.Status = getSalesOrderListResults.Status;
                lsol.StatusDescription = getSalesOrderListResults.StatusDescription;
                // Closed here on success; each catch block closes it on its own path.
                SolmeNo.DBUtils.CloseConnection();
            }
            catch (InvalidOperationException exi)
            {
                // This handler does the same work as the general one below: log, close the
                // connection, and set FAILURE with the exception message.
                _oLog.Debug(exi.Message);
                SolmeNo.DBUtils.CloseConnection();

                lsol.Status = SolmeNo.Resources.ResStrings.FAILURE;
                lsol.StatusDescription = exi.Message;
            }
            catch (Exception ex)
            {
                // Catches everything else, including a FormatException from a date filter.
                _oLog.Debug(ex.Message);
                SolmeNo.DBUtils.CloseConnection();

                lsol.Status = SolmeNo.Resources.ResStrings.FAILURE;
                lsol.StatusDescription = ex.Message;
            }
            // Reached on success and after either catch, always with the single lsol created at
            // the top.
            return lsores;
        }


        /// <summary>
        /// Returns the instance-level _getLiveSalesOrderByID collection. The customer is checked
        /// first, then the order number; the first check that fails yields a FAILURE response and
        /// ends the call. Only when both pass is the full order, with its lines and tracking,
        /// added.
        /// </summary>
        public LiveSalesOrderByID GetLiveSalesOrderByID(string pgmid, string userid,
            string password, string dataBaseInstance,
            string customerNumber, string orderNumber,
            List<KeyValuePair<string, string>> additionalParameters)
        {   
            var dataBaseInstanceValue = string.IsNullOrWhiteSpace(dataBaseInstance)
                                            ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                                            : dataBaseInstance;

            try
            {
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceValue,
                    Password = password,
                    Version = "8.5.0"
                }, "GetLiveSalesOrderByID", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                // The customer is validated first; when it fails, the order number is never
                // checked.
                var customerValidation =
                   SolmeNo.ParameterValidators.ValidateCustomer(customerNumber, "CustomerNumber", true);

                if (!customerValidation.IsValid)
                {
                    var getLiveSalesOrderByIDResponse = new LiveSalesOrderByIDResponse();

                    getLiveSalesOrderByIDResponse.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    getLiveSalesOrderByIDResponse.StatusDescription = customerValidation.Description;

                    _getLiveSalesOrderByID.Add(getLiveSalesOrderByIDResponse);

                    // The early return still runs the finally block, which closes the connection.
                    return _getLiveSalesOrderByID;
                }

                // ValidateSalesOrder receives only the order number, not the customer number.
                var orderValidation =
                    SolmeNo.ParameterValidators.ValidateSalesOrder(orderNumber, "OrderNumber", true);

                if (!orderValidation.IsValid)
                {
                    var getLiveSalesOrderByIDResponse = new LiveSalesOrderByIDResponse();

                    getLiveSalesOrderByIDResponse.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    getLiveSalesOrderByIDResponse.StatusDescription = orderValidation.Description;

                    _getLiveSalesOrderByID.Add(getLiveSalesOrderByIDResponse);

                    return _getLiveSalesOrderByID;
                }


                // Any exception during the fetch or mapping, such as a null result, is caught
                // below and becomes a FAILURE response.
                BuildGetLiveSalesOrderByID(customerNumber, orderNumber);
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);

                var getLiveSalesOrderByIDResponse = new LiveSalesOrderByIDResponse();

                getLiveSalesOrderByIDResponse.Status = SolmeNo.Resources.ResStrings.FAILURE;
                getLiveSalesOrderByIDResponse.StatusDescription = ex.Message;

                _getLiveSalesOrderByID.Add(getLiveSalesOrderByIDResponse);
            }
            finally
            {
                // Closes the connection on every path, including both validation returns.
                SolmeNo.DBUtils.CloseConnection();
            }

            return _getLiveSalesOrderByID;
        }

        /// <summary>
        /// Fetches one order by customer and number into _salesOrder, copies its header fields,
        /// lines and tracking records into a new SUCCESS response, and adds it to
        /// _getLiveSalesOrderByID.
        /// </summary>
        private void BuildGetLiveSalesOrderByID(string customerNumber, string orderNumber)
        {
            // The mapping below dereferences the result straight away, so a null order throws into
            // the caller's catch.
            _salesOrder = SolmeNo.SalesUtils.GetLiveSalesOrderByID(customerNumber, orderNumber);

            var getLiveSalesOrderByIDResponse = new LiveSalesOrderByIDResponse();

            getLiveSalesOrderByIDResponse.BillToAddress = _salesOrder.BillToAddress;
            getLiveSalesOrderByIDResponse.BillToCity = _salesOrder.BillToCity;
            getLiveSalesOrderByIDResponse.BillToName = _salesOrder.BillToName;
            getLiveSalesOrderByIDResponse.BillToNumber = _salesOrder.BillToNumber;
            getLiveSalesOrderByIDResponse.BillToState = _salesOrder.BillToState;
            getLiveSalesOrderByIDResponse.BillToZip = _salesOrder.BillToZip;
            getLiveSalesOrderByIDResponse.ShipToNumber = _salesOrder.ShipToNumber;
            getLiveSalesOrderByIDResponse.ShipToName = _salesOrder.ShipToName;
            getLiveSalesOrderByIDResponse.ShipToAddress = _salesOrder.ShipToAddress;
            getLiveSalesOrderByIDResponse.ShipToCity = _salesOrder.ShipToCity;
            getLiveSalesOrderByIDResponse.ShipToState = _salesOrder.ShipToState;
            getLiveSalesOrderByIDResponse.ShipToZip = _salesOrder.ShipToZip;
            getLiveSalesOrderByIDResponse.OrderNumber = _salesOrder.OrderNumber;
            getLiveSalesOrderByIDResponse.CustomerNumber = _salesOrder.CustomerNumber;
            getLiveSalesOrderByIDResponse.OrderStatusDescription = _salesOrder.OrderStatusDescription;
            getLiveSalesOrderByIDResponse.OrderTypeDescription = _salesOrder.OrderTypeDescription;
            getLiveSalesOrderByIDResponse.OrderDate = _salesOrder.OrderDate;
            getLiveSalesOrderByIDResponse.ShipDate = _salesOrder.ShipDate;
            getLiveSalesOrderByIDResponse.DiscountTotal = _salesOrder.DiscountTotal;
            getLiveSalesOrderByIDResponse.SubTotal = _salesOrder.SubTotal;
            getLiveSalesOrderByIDResponse.Tax = _salesOrder.Tax;
            getLiveSalesOrderByIDResponse.Total = _salesOrder.Total;
            getLiveSalesOrderByIDResponse.OrderedBy = _salesOrder.OrderedBy;
            getLiveSalesOrderByIDResponse.PONumber = _salesOrder.PONumber;
            getLiveSalesOrderByIDResponse.Remarks = _salesOrder.Remarks;
            getLiveSalesOrderByIDResponse.ThirdPartyOrderNumber = _salesOrder.ThirdPartyOrderNumber;
            getLiveSalesOrderByIDResponse.AdditionalParameters = null;
            getLiveSalesOrderByIDResponse.Status = SolmeNo.Resources.ResStrings.SUCCESS;
            getLiveSalesOrderByIDResponse.StatusDescription = string.Empty;
            // Both lists are created empty before the loops, so an order with no lines or no
            // tracking still returns empty lists rather than null.
            getLiveSalesOrderByIDResponse.OrderLines = new List<OrderLines>();
            getLiveSalesOrderByIDResponse.TrackingInformation = new List<TrackingInformation>();

            // Each source line becomes an OrderLines object, keeping the order in which
            // SalesOrderLines lists them.
            foreach (var o in _salesOrder.SalesOrderLines)
            {
                var ol = new OrderLines();
                ol.LineNumber = o.LineNumber;
                ol.Description = o.Description;
                ol.ItemNumber = o.ItemNumber;
                ol.OrderQty = o.OrderQty;
                ol.ShipQty = o.ShipQty;
                ol.Note = o.Note;
                ol.SKU = o.SKU;
                ol.Tax = o.Tax;
                ol.Total = o.Total;
                ol.UnitOfMeasure = o.UnitOfMeasure;
                ol.UnitPrice = o.UnitPrice;
                ol.AdditionalParameters = null;
                getLiveSalesOrderByIDResponse.OrderLines.Add(ol);
            }

            // Tracking records are copied the same way and kept in source order.
            foreach (var t in _salesOrder.TrackingInformation)
            {
                var ti = new TrackingInformation();

                ti.CarrierAccountNumber = t.CarrierAccountNumber;
                ti.DeliveryCharge = t.DeliveryCharge;
                ti.DeliveryDate = t.DeliveryDate;
                ti.ShippingDate = t.ShippingDate;
                ti.TrackingNumber = t.TrackingNumber;
                ti.Note = t.Note;
                ti.Weight = t.Weight;
                ti.TrackingURL = t.TrackingURL;
                ti.AdditionalParameters = null;

                getLiveSalesOrderByIDResponse.TrackingInformation.Add(ti);
            }

            // One response is added per successful call.
            _getLiveSalesOrderByID.Add(getLiveSalesOrderByIDResponse);
        }

        /// <summary>
        /// Mirrors GetActiveSalesOrderDetails for quotes: rights check, quote-number validation,
        /// then BuildActiveSalesQuoteDetails. Every outcome is added to and returned through the
        /// instance-level _activeSalesQuoteDetails collection.
        /// </summary>
        public ActiveSalesQuoteDetails GetActiveSalesQuoteDetails(string pgmid, string userid, string password, string dataBaseInstance, string salesQuoteNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            var dataBaseInstanceValue = string.IsNullOrWhiteSpace(dataBaseInstance)
                                            ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                                            : dataBaseInstance;

            try
            {
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceValue,
                    Password = password,
                    Version = "8.5.0"
                }, "GetActiveSalesQuoteDetails", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                // The description comes from _activeSalesQuoteDetailsStatusDescription, which the
                // validator appends to.
                if (!ValidateGetActiveSalesQuoteDetailsQuoteNumberParameter(salesQuoteNumber))
                {
                    var activeSalesQuoteDetailsResponse = new ActiveSalesQuoteDetailsResponse();

                    activeSalesQuoteDetailsResponse.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    activeSalesQuoteDetailsResponse.StatusDescription = _activeSalesQuoteDetailsStatusDescription;

                    _activeSalesQuoteDetails.Add(activeSalesQuoteDetailsResponse);
                    return _activeSalesQuoteDetails;
                }

                // Unlike the order version, the quote response carries no shipments.
                BuildActiveSalesQuoteDetails(salesQuoteNumber);
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);

                var activeSalesQuoteDetailsResponse = new ActiveSalesQuoteDetailsResponse();

                activeSalesQuoteDetailsResponse.Status = SolmeNo.Resources.ResStrings.FAILURE;
                activeSalesQuoteDetailsResponse.StatusDescription = ex.Message;

                _activeSalesQuoteDetails.Add(activeSalesQuoteDetailsResponse);
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }

            return _activeSalesQuoteDetails;
        }

        /// <summary>
        /// Loads the quote's detail rows into _salesQuoteDetails and copies each into an
        /// ActiveSalesQuoteDetail under one SUCCESS response. Zero rows give an empty
        /// ActiveSalesQuoteDetailsArray.
        /// </summary>
        private void BuildActiveSalesQuoteDetails(string salesQuoteNumber)
        {
            _salesQuoteDetails = SolmeNo.SalesUtils.GetActiveSalesQuoteDetails(salesQuoteNumber);

            var activeSalesQuoteDetailsResponse = new ActiveSalesQuoteDetailsResponse();
            activeSalesQuoteDetailsResponse.AdditionalParameters = null;
            activeSalesQuoteDetailsResponse.Status = SolmeNo.Resources.ResStrings.SUCCESS;
            activeSalesQuoteDetailsResponse.StatusDescription = string.Empty;
            activeSalesQuoteDetailsResponse.ActiveSalesQuoteDetailsArray = new ActiveSalesQuoteDetailsArray();

            // Throws if the lookup returned null; the caller's catch reports FAILURE.
            foreach (var item in _salesQuoteDetails)
            {
                ActiveSalesQuoteDetail activeSalesQuoteDetail = new ActiveSalesQuoteDetail();
                activeSalesQuoteDetail.AdditionalParameters = null;
                activeSalesQuoteDetail.EquipmentNumber = item.EquipmentNumber;
                activeSalesQuoteDetail.ContractNumber = item.ContractNumber;
                activeSalesQuoteDetail.ItemNumber = item.ItemNumber;
                activeSalesQuoteDetail.ItemDescription = item.ItemDescription;
                activeSalesQuoteDetail.UnitOfMeasure = item.UnitOfMeasure;
                activeSalesQuoteDetail.Price = item.Price;
                activeSalesQuoteDetail.Quantity = item.Quantity;
                activeSalesQuoteDetail.Discount = item.Discount;

                activeSalesQuoteDetailsResponse.ActiveSalesQuoteDetailsArray.Add(activeSalesQuoteDetail);
            }

            _activeSalesQuoteDetails.Add(activeSalesQuoteDetailsResponse);
        }

        /// <summary>
        /// A blank quote number fails with QUOTE_NUMBER_IS_REQUIRED without touching the database.
        /// A non-blank one fails with QUOTE_NUMBER_NOT_FOUND when ActiveSalesQuoteExists returns
        /// false.
        /// </summary>
        private bool ValidateGetActiveSalesQuoteDetailsQuoteNumberParameter(string salesQuoteNumber)
        {
            var isValid = true;

            // Whitespace-only input counts as missing.
            if (string.IsNullOrWhiteSpace(salesQuoteNumber))
            {
                _activeSalesQuoteDetailsStatusDescription += SolmeNo.Resources.ResErrors.QUOTE_NUMBER_IS_REQUIRED + " ";
                isValid = false;
            }
            else if (!SolmeNo.SalesUtils.ActiveSalesQuoteExists(salesQuoteNumber))
            {
                // Like the other validators, this appends to the shared description field and adds
                // a trailing space.
                _activeSalesQuoteDetailsStatusDescription += SolmeNo.Resources.ResErrors.QUOTE_NUMBER_NOT_FOUND + " ";
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Checks the contact and ship-to customer, then resolves both to numeric ids and queries
        /// active orders between startDate and endDate. The dates are passed through as received,
        /// with no order or range check. Results go to the instance-level _activeSalesOrdersByDate
        /// collection.
        /// </summary>
        public ActiveSalesOrdersByDate GetActiveSalesOrdersByDate(string pgmid, string userid, string password, 
            string dataBaseInstance, string contactNumber,
            string shipTo, DateTime startDate, DateTime endDate, List<KeyValuePair<string, string>> additionalParameters)
        {
            var dataBaseInstanceValue = string.IsNullOrWhiteSpace(dataBaseInstance)
                                            ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                                            : dataBaseInstance;

            try
            {
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceValue,
                    Password = password,
                    Version = "8.5.0"
                }, "GetActiveSalesOrdersByDate", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                // All three checks run, so the FAILURE description can list several problems at
                // once.
                if (!ValidateGetActiveSalesOrdersByDateParameters(contactNumber, shipTo))
                {
                    var activeSalesOrderByDateResponse = new ActiveSalesOrdersByDateResponse();

                    activeSalesOrderByDateResponse.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    activeSalesOrderByDateResponse.StatusDescription = _activeSalesOrdersByDateStatusDescription;

                    _activeSalesOrdersByDate.Add(activeSalesOrderByDateResponse);
                    return _activeSalesOrdersByDate;
                }

                // The ids are looked up only after validation passes, so both numbers are known to
                // exist here.
                var contactID = SolmeNo.CustomerUtils.GetContactId(contactNumber);
                var shipToID = SolmeNo.CustomerUtils.GetCustomerId(shipTo);

                // Note the argument order: dates first, then contact id, then ship-to id.
                BuildActiveSalesOrdersByDate(startDate, endDate, contactID, shipToID);
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);

                var activeSalesOrdersByDateResponse = new ActiveSalesOrdersByDateResponse();

                activeSalesOrdersByDateResponse.Status = SolmeNo.Resources.ResStrings.FAILURE;
                activeSalesOrdersByDateResponse.StatusDescription = ex.Message;

                _activeSalesOrdersByDate.Add(activeSalesOrdersByDateResponse);
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }

            return _activeSalesOrdersByDate;
        }

        /// <summary>
        /// Queries orders by date range and ids into _salesOrders, then maps each into an
        /// ActiveSalesOrder under one SUCCESS response.
        /// </summary>
        private void BuildActiveSalesOrdersByDate(DateTime startDate, DateTime endDate, int contactID, int shipToID)
        {
            // The method name here is GetActiveSalesOrdersByDates (plural); it is given the same
            // start, end, contact and ship-to values.
            _salesOrders = SolmeNo.SalesUtils.GetActiveSalesOrdersByDates(startDate,endDate,contactID,shipToID);

            var activeSalesOrdersByDateResponse = new ActiveSalesOrdersByDateResponse();
            activeSalesOrdersByDateResponse.AdditionalParameters = null;
            activeSalesOrdersByDateResponse.Status = SolmeNo.Resources.ResStrings.SUCCESS;
            activeSalesOrdersByDateResponse.StatusDescription = string.Empty;
            activeSalesOrdersByDateResponse.SalesOrders = new List<ActiveSalesOrder>();

            foreach (var salesOrder in _salesOrders)
            {
                // Most fields copy across under the same name, but the response's DueDate takes
                // its value from the source's DueBy.
                var order = new ActiveSalesOrder
                                {
                                    AdditionalParameters = null,
                                    SalesOrderNumber = salesOrder.SalesOrderNumber,
                                    SalesQuoteNumber = salesOrder.SalesQuoteNumber,
                                    Description = salesOrder.Description,
                                    Date = salesOrder.Date,
                                    CustomerPONumber = salesOrder.CustomerPONumber,
                                    OrderedBy = salesOrder.OrderedBy,
                                    SalesRep = salesOrder.SalesRep,
                                    OrderType = salesOrder.OrderType,
                                    OrderStatus = salesOrder.OrderStatus,
                                    DueDate = salesOrder.DueBy,
                                    ShippingAttentionTo = salesOrder.ShippingAttentionTo,
                                    ShippingAddress = salesOrder.ShippingAddress,
                                    ShippingCity = salesOrder.ShippingCity,
                                    ShippingState = salesOrder.ShippingState,
                                    ShippingZip = salesOrder.ShippingZip,
                                    BillingAttentionTo = salesOrder.BillingAttentionTo,
                                    BillingAddress = salesOrder.BillingAddress,
                                    BillingCity = salesOrder.BillingCity,
                                    BillingState = salesOrder.BillingState,
                                    BillingZip = salesOrder.BillingZip,
                                    Total = salesOrder.Total,
                                    Tax = salesOrder.Tax,
                                    Freight = salesOrder.Freight
                                };

                activeSalesOrdersByDateResponse.SalesOrders.Add(order);
            }

            _activeSalesOrdersByDate.Add(activeSalesOrdersByDateResponse);
        }

        /// <summary>
        /// Clears the shared description, then runs all three checks and fails if any failed.
        /// Because each result is added to the list, no check is skipped. A blank contact with a
        /// valid ship-to still runs the combined check, which may add CUSTOMER_CONTACT_NOT_FOUND
        /// after CONTACT_NUMBER_IS_REQUIRED.
        /// </summary>
        private bool ValidateGetActiveSalesOrdersByDateParameters(string contactNumber, string shipTo)
        {
            var checks = new List<bool>();

            // Reset here, so messages from an earlier call on the same instance do not carry over
            // into this one.
            _activeSalesOrdersByDateStatusDescription = string.Empty;

            // The order here sets the order of messages: contact, then ship-to, then the pairing.
            checks.Add(ValidateGetActiveSalesOrdersByDateContactParameter(contactNumber));
            checks.Add(ValidateGetActiveSalesOrdersByDateShipToParameter(shipTo));
            checks.Add(ValidateGetActiveSalesOrdersByDateContactShipToParameter(shipTo, contactNumber));

            // True only if none of the three results is false.
            return !checks.Contains(false);
        }

        /// <summary>
        /// A blank contact number gives CONTACT_NUMBER_IS_REQUIRED. A non-blank number that
        /// ContactExists rejects gives CONTACT_NOT_FOUND.
        /// </summary>
        private bool ValidateGetActiveSalesOrdersByDateContactParameter(string contactNumber)
        {
            var isValid = true;

            if (string.IsNullOrWhiteSpace(contactNumber))
            {
                _activeSalesOrdersByDateStatusDescription += SolmeNo.Resources.ResErrors.CONTACT_NUMBER_IS_REQUIRED + " ";
                isValid = false;
            }
            else if (!SolmeNo.CustomerUtils.ContactExists(contactNumber))
            {
                _activeSalesOrdersByDateStatusDescription += SolmeNo.Resources.ResErrors.CONTACT_NOT_FOUND + " ";
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// A blank ship-to gives CUSTOMER_NUMBER_IS_REQUIRED. A non-blank one that CustomerExists
        /// rejects gives CUSTOMER_NOT_FOUND.
        /// </summary>
        private bool ValidateGetActiveSalesOrdersByDateShipToParameter(string shipTo)
        {
            var isValid = true;

            if (string.IsNullOrWhiteSpace(shipTo))
            {
                _activeSalesOrdersByDateStatusDescription += SolmeNo.Resources.ResErrors.CUSTOMER_NUMBER_IS_REQUIRED + " ";
                isValid = false;
            }
            else if (!SolmeNo.CustomerUtils.CustomerExists(shipTo))
            {
                _activeSalesOrdersByDateStatusDescription += SolmeNo.Resources.ResErrors.CUSTOMER_NOT_FOUND + " ";
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Fails with CUSTOMER_CONTACT_NOT_FOUND when CustomerContactExists rejects the pair. There
        /// is no blank check here, so blank values are passed straight to that call.
        /// </summary>
        private bool ValidateGetActiveSalesOrdersByDateContactShipToParameter(string shipTo, string contactNumber)
        {
            var isValid = true;

            // Note the argument order: ship-to first, then contact number.
            if (!SolmeNo.CustomerUtils.CustomerContactExists(shipTo,contactNumber))
            {
                _activeSalesOrdersByDateStatusDescription += SolmeNo.Resources.ResErrors.CUSTOMER_CONTACT_NOT_FOUND + " ";
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Retrieves the equipment list by customer number from the database
        /// </summary>
        /// <param name="pgmid">The program id</param>
        /// <param name="userid">The username</param>
        /// <param name="password">The password</param>
        /// <param name="dataBaseInstance">The instance of database</param>
        /// <param name="customerNumber">The customer number</param>
        /// <param name="equipmentNumber">The equipment number</param>
        /// <param name="itemDescription">The item description</param>
        /// <param name="make">The make</param>
        /// <param name="model">The model</param>
        /// <param name="serialNumber">The serial number</param>
        /// <param name="additionalParameters">Additional parameters</param>
        /// <returns>The equipment lookup list</returns>
        public PRIVILIXEquipmentLookUpList PRIVILIXEquimentListLookup(string pgmid, string userid, string password, 
                                                                string dataBaseInstance, string customerNumber,
                                                                string equipmentNumber, string itemDescription,
                                                                string make, string model, string serialNumber,
            List<KeyValuePair<string, string>> additionalParameters)
        {
            // Same whitespace fallback to DefaultDataBaseInstance as the other entry points.
            var dataBaseInstanceValue = string.IsNullOrWhiteSpace(dataBaseInstance)
                                            ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                                            : dataBaseInstance;

            // Like GetLiveSalesOrders, this builds a fresh list per call and adds exactly one
            // result entry to it after the finally block.
            var privilixEquipmentListLookup = new PRIVILIXEquipmentLookUpList();
            var privilixEquipmentListLookupResult = new privilixEquipmentLookUpList();
            privilixEquipmentListLookupResult.EquipmentArray = new PRIVILIXEquipmentLookUpArray();
            // The result starts as SUCCESS with an empty EquipmentArray; only the catch changes
            // the status.
            privilixEquipmentListLookupResult.Status = SolmeNo.Resources.ResStrings.SUCCESS;
            privilixEquipmentListLookupResult.StatusDescription = string.Empty;
            
            try
            {
                // Nothing is validated before the lookup; all six criteria go straight to
                // EquipmentLookUp.
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceValue,
                    Password = password,
                    Version = "8.5.0"
                }, "PRIVILIXEquimentListLookup", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                // The criteria are passed unchanged, including null or empty ones; how they filter
                // is decided by EquipmentLookUp.
                var equipmentLookUpResult = SolmeNo.EquipmentUtils.EquipmentLookUp(customerNumber, equipmentNumber,
                                                                                itemDescription, make, model,
                                                                                serialNumber);

                // If an exception stops this loop partway, the entries already added stay in
                // EquipmentArray even though Status becomes FAILURE.
                foreach (var i in equipmentLookUpResult)
                {
                    var equipmentToReturn = new privilixEquipmentLookUpArray();

                    equipmentToReturn.EquipmentNumber = i.EquipmentNumber;
                    equipmentToReturn.CustomerNumber = i.CustomerNumber;
                    equipmentToReturn.Item = i.Item;
                    equipmentToReturn.ItemDescription = i.ItemDescription;
                    equipmentToReturn.Make = i.Make;
                    equipmentToReturn.MakeDescription = i.MakeDescription;
                    equipmentToReturn.Model = i.Model;
                    equipmentToReturn.ModelDescription = i.ModelDescription;
                    equipmentToReturn.SerialNumber = i.SerialNumber;
                    equipmentToReturn.Location = i.Location;
                    equipmentToReturn.Address = i.Address;
                    equipmentToReturn.City = i.City;
                    equipmentToReturn.State = i.State;
                    equipmentToReturn.Zip = i.Zip;
                    equipmentToReturn.IsActive = i.IsActive;

                    privilixEquipmentListLookupResult.EquipmentArray.Add(equipmentToReturn);
                }

            }
            catch (Exception ex)
            {
                // Only the message is logged, and the same text goes to StatusDescription.
                _oLog.Debug(ex.Message);
                
                // Turns the pre-set SUCCESS into FAILURE for any exception, including one from the
                // rights check.
                privilixEquipmentListLookupResult.Status = SolmeNo.Resources.ResStrings.FAILURE;
                privilixEquipmentListLookupResult.StatusDescription = ex.Message;

            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();

            }

            // Added after the finally block, so the caller gets one entry whether the lookup
            // succeeded or failed.
            privilixEquipmentListLookup.Add(privilixEquipmentListLookupResult);

            return privilixEquipmentListLookup;
        }
    }
}
