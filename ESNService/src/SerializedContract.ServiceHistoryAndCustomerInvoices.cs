/*
 * Serves service-history, live ship-method, vendor-detail and customer-invoice requests for the
 * SerializedContract class. Each public method builds credentials, using the
 * DefaultDataBaseInstance setting when the database instance is blank, and checks view rights
 * through DBUtils.ValidateRights. It then reads data through the SolmeNo utilities or a built SQL
 * string and copies it into contract types. Most methods report a failure as an entry whose Status
 * is FAILURE and whose StatusDescription carries the message, but CustomerInvoiceList logs and
 * rethrows instead. Every path ends with DBUtils.CloseConnection, either in a finally block or
 * just before each return or rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Configuration;
using System.ServiceModel;
using System.Diagnostics;
using System.Globalization;
using System.Data;
using EquipmentLookup;

namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {
        /// <summary>
        /// Copies one service call into the contract type, trimming every string field, then loads
        /// hold, labor, material, meter, problem and resolution lists by call number. Any null
        /// string field throws on Trim, so the caller's catch turns the whole request into a
        /// failure. Each child list is always assigned, and is empty when nothing is found.
        /// </summary>
        private historicalServiceCall PopulateHistoricalServiceCall(SolmeNo.ESN_ServiceCallData callData)
        {
            // Fields are copied one to one. Only a few are renamed on the way, such as
            // CustomerEmail to Email, CustomerPhone to Phone, and InstalledName and
            // InstalledNumber to InstalledLocationName and InstalledLocationNumber.
            historicalServiceCall RetVal = new historicalServiceCall();
            // Trim removes only leading and trailing white space, so inner spacing such as a
            // double space inside an address is kept as stored.
            RetVal.BillCode = callData.BillCode.Trim();
            RetVal.CallDate = callData.CallDate;
            RetVal.Caller = callData.Caller.Trim();
            RetVal.CallerContact = callData.CallerContact.Trim();
            RetVal.CallerContactEmail = callData.CallerContactEmail.Trim();
            RetVal.CallerContactName = callData.CallerContactName.Trim();
            RetVal.CallerContactPhone = callData.CallerContactPhone.Trim();
            RetVal.CallNumber = callData.CallNumber.Trim();
            RetVal.CallType = callData.CallType.Trim();
            RetVal.CallTypeCategory = callData.CallTypeCategory.Trim();
            RetVal.CallTypeDescription = callData.CallTypeDescription.Trim();
            RetVal.CancelCode = callData.CancelCode.Trim();
            RetVal.CancelDescription = callData.CancelDescription.Trim();
            RetVal.CloseDate = callData.CloseDate;
            RetVal.ContractNumber = callData.ContractNumber.Trim();
            RetVal.CustomerAddress = callData.CustomerAddress.Trim();
            RetVal.CustomerCity = callData.CustomerCity.Trim();
            RetVal.CustomerName = callData.CustomerName.Trim();
            RetVal.CustomerNumber = callData.CustomerNumber.Trim();
            RetVal.CustomerState = callData.CustomerState.Trim();
            RetVal.CustomerZip = callData.CustomerZip.Trim();
            RetVal.Description = callData.Description.Trim();
            RetVal.DueDate = callData.DueDate;
            RetVal.Email = callData.CustomerEmail.Trim();
            RetVal.EndDate = callData.EndDate;
            RetVal.EquipmentContact = callData.EquipmentContact.Trim();
            RetVal.EquipmentContactPhone = callData.EquipmentContactPhone.Trim();
            RetVal.EquipmentNumber = callData.EquipmentNumber.Trim();
            RetVal.HoldCode = callData.HoldCode.Trim();
            RetVal.HoldDescription = callData.HoldDescription.Trim();
            RetVal.IncompleteCode = callData.IncompleteCode.Trim();
            RetVal.IncompleteDescription = callData.IncompleteDescription.Trim();
            RetVal.InstalledAddress = callData.InstalledAddress.Trim();
            RetVal.InstalledCity = callData.InstalledCity.Trim();
            // Only the install date is cut to its date part; all other dates pass through with
            // their time of day.
            RetVal.InstallDate = callData.InstallDate.Date;
            RetVal.InstalledLocationName = callData.InstalledName.Trim();
            RetVal.InstalledLocationNumber = callData.InstalledNumber.Trim();
            RetVal.InstalledState = callData.InstalledState.Trim();
            RetVal.InstalledZip = callData.InstalledZip.Trim();
            RetVal.Make = callData.Make.Trim();
            RetVal.Model = callData.Model.Trim();
            RetVal.Phone = callData.CustomerPhone.Trim();
            RetVal.Priority = callData.Priority.Trim();
            RetVal.SerialNumber = callData.SerialNumber.Trim();
            RetVal.ServiceCoverage = callData.ServiceCoverage.Trim();
            RetVal.StartDate = callData.StartDate;
            RetVal.StatusCode = callData.StatusCode.Trim();
            RetVal.StatusCodeDescription = callData.StatusCodeDescription.Trim();
            RetVal.TechnicianClosingNotes = callData.TechnicianClosingNotes.Trim();
            RetVal.TechnicianName = callData.TechnicianName.Trim();
            RetVal.TechnicianNumber = callData.TechnicianNumber.Trim();
            RetVal.TerritoryCode = callData.TerritoryCode.Trim();
            RetVal.WorkOrderNumber = callData.WorkOrderNumber.Trim();

            HoldCodes esnHoldCodes;
            Labors esnLabors;
            Materials esnMaterials;
            MeterReadings esnMeterReadings;
            ProblemCodes esnProblemCodes;
            ResolutionCodes esnResolutionCodes;

            // Each child lookup below is keyed by callData.CallNumber as received, untrimmed,
            // while RetVal.CallNumber holds the trimmed form. A call number with stray spaces is
            // therefore looked up with those spaces.
            List<SolmeNo.ESN_SCHoldCode> scHoldCodes = new List<SolmeNo.ESN_SCHoldCode>();
            scHoldCodes = SolmeNo.ServiceUtils.GetServiceCallHoldCodes(callData.CallNumber);
            esnHoldCodes = new HoldCodes();
            foreach (SolmeNo.ESN_SCHoldCode item in scHoldCodes)
            {
                holdCode retHoldCode = new holdCode();
                // The same null rule as for the header fields applies to each child row: a null
                // code or description makes Trim throw, and the whole history request fails.
                retHoldCode.Code = item.Code.Trim();
                retHoldCode.Description = item.Description.Trim();
                retHoldCode.SetTime = item.SetTime;
                retHoldCode.ReleaseTime = item.ReleaseTime;
                esnHoldCodes.Add(retHoldCode);
            }
            // Each collection is assigned to RetVal only after its loop completes. An exception
            // partway through a loop leaves the call object unfinished, but the exception also
            // prevents the caller from adding that object to its results.
            RetVal.HoldCodes = esnHoldCodes;

            List<SolmeNo.ESN_SCLabor> scLabors = new List<SolmeNo.ESN_SCLabor>();
            // Labor and resolution codes are looked up with the call's status as well as its
            // number, unlike the other child lists.
            scLabors = SolmeNo.ServiceUtils.GetServiceCallLabor(callData.CallNumber, callData.StatusCode);
            esnLabors = new Labors();
            foreach (SolmeNo.ESN_SCLabor item in scLabors)
            {
                // Only the dispatch, arrival and departure times of each labor row are copied to
                // the contract.
                labor retLabor = new labor();
                retLabor.ArrivalDate = item.ArrivalDate;
                retLabor.DispatchDate = item.DispatchDate;
                retLabor.DepartureDate = item.DepartureDate;
                esnLabors.Add(retLabor);
            }
            RetVal.Labors = esnLabors;

            List<SolmeNo.ESN_SCMaterialsUsed> scMaterials = new List<SolmeNo.ESN_SCMaterialsUsed>();
            scMaterials = SolmeNo.ServiceUtils.GetServiceCallMaterials(callData.CallNumber);
            esnMaterials = new Materials();
            foreach (SolmeNo.ESN_SCMaterialsUsed item in scMaterials)
            {
                material retMaterial = new material();
                // Cost and Quantity are numeric and copied unchanged; only the three text fields
                // are trimmed.
                retMaterial.Cost = item.Cost;
                retMaterial.Description = item.Description.Trim();
                retMaterial.ItemNumber = item.ItemNumber.Trim();
                retMaterial.OEMNumber = item.OEMNumber.Trim();
                retMaterial.Quantity = item.Quantity;
                esnMaterials.Add(retMaterial);
            }
            RetVal.MaterialsUsed = esnMaterials;

            List<SolmeNo.ESN_SCMeterReading> scMeters = new List<SolmeNo.ESN_SCMeterReading>();
            scMeters = SolmeNo.ServiceUtils.GetServiceCallMeters(callData.CallNumber);
            esnMeterReadings = new MeterReadings();
            foreach (SolmeNo.ESN_SCMeterReading item in scMeters)
            {
                meterReading retReading = new meterReading();
                // The source meter rows use lower-case member names. The system-type flag, reading
                // and read date are copied as values, while category, description and type are
                // trimmed.
                retReading.IsSystemType = item.isSystemType;
                retReading.MeterCategory = item.meterCategory.Trim();
                retReading.MeterDescription = item.meterDescription.Trim();
                retReading.MeterRead = item.meterRead;
                retReading.MeterType = item.meterType.Trim();
                retReading.MeterReadDate = item.meterReadDate;
                esnMeterReadings.Add(retReading);
            }
            RetVal.MeterReadings = esnMeterReadings;

            List<SolmeNo.ESN_SCProblemCode> scProblems = new List<SolmeNo.ESN_SCProblemCode>();
            scProblems = SolmeNo.ServiceUtils.GetServiceCallProblemCodes(callData.CallNumber);
            esnProblemCodes = new ProblemCodes();
            foreach (SolmeNo.ESN_SCProblemCode item in scProblems)
            {
                problemCode retProb = new problemCode();
                retProb.Code = item.Code.Trim();
                retProb.Description = item.Description.Trim();
                esnProblemCodes.Add(retProb);
            }
            RetVal.ProblemCodes = esnProblemCodes;

            List<SolmeNo.ESN_SCResolutionCode> scResolutions = new List<SolmeNo.ESN_SCResolutionCode>();
            scResolutions = SolmeNo.ServiceUtils.GetServieCallResolutionCodes(callData.CallNumber, callData.StatusCode);
            esnResolutionCodes = new ResolutionCodes();
            foreach (SolmeNo.ESN_SCResolutionCode item in scResolutions)
            {
                resolutionCode retRes = new resolutionCode();
                retRes.Code = item.Code.Trim();
                retRes.Description = item.Description.Trim();
                esnResolutionCodes.Add(retRes);
            }
            RetVal.ResolutionCodes = esnResolutionCodes;

            return RetVal;
        }

        /// <summary>
        /// Builds the base call with PopulateHistoricalServiceCall, to which the Ex data is passed
        /// directly. It then attaches the reflected name/value list of the Ex-level properties as
        /// _AdditionalParameters. The paged branch of GetServiceHistory calls this form, while the
        /// unpaged branch uses the base form.
        /// </summary>
        private historicalServiceCall PopulateHistoricalServiceCallEx(SolmeNo.ESN_ServiceCallDataEx callData)
        {
            historicalServiceCall RetVal = PopulateHistoricalServiceCall(callData);
            RetVal._AdditionalParameters = PopulateAdditionalParameter(callData);
            return RetVal;
        }

        /// <summary>
        /// Reflects only the public instance properties declared on the Ex type itself, so fields
        /// inherited from the base call data are not duplicated into the name/value list. Null
        /// property values become empty strings through Convert.ToString.
        /// </summary>
        private List<System.Collections.Generic.KeyValuePair<string,string>> PopulateAdditionalParameter(SolmeNo.ESN_ServiceCallDataEx callData) 
        {
            List<System.Collections.Generic.KeyValuePair<string, string>> lstAdditionalParams = new List<System.Collections.Generic.KeyValuePair<string, string>>();
            // GetType returns the runtime type, so if a subclass of the Ex type is passed,
            // DeclaredOnly lists that subclass's own properties instead. GetProperties does not
            // promise declaration order, so the order of the pairs should not be relied on.
            PropertyInfo[] cdMembers = callData.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance  | BindingFlags.DeclaredOnly);
            foreach (PropertyInfo pInfo in cdMembers)
            { 
                // Each value is read by looking the property up again by name. The
                // null-conditional operator stops a null lookup from throwing, and the pair then
                // gets an empty value.
                lstAdditionalParams.Add(new System.Collections.Generic.KeyValuePair<string, string>(pInfo.Name, Convert.ToString(callData.GetType().GetProperty(pInfo.Name)?.GetValue(callData, null))));
            }
            return lstAdditionalParams;
        }

        /// <summary>
        /// A blank database instance falls back to the DefaultDataBaseInstance app setting; the
        /// version sent with the credentials is fixed.
        /// </summary>
        private static SolmeNo.AuthInfo PopulateAuth(string userid, string password, string dataBaseInstance)
        {
            // ConfigurationManager.AppSettings returns null for a missing key. Without the
            // setting, a blank or whitespace-only instance therefore sends a null CompanyID to the
            // rights check.
            string companyId = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            return new SolmeNo.AuthInfo
            {
                User = userid,
                CompanyID = companyId,
                Password = password,
                Version = "8.5.0",
            };
        }

        /// <summary>
        /// Returns a one-entry list: a single getServiceHistory row whose ServiceHistoryArray holds
        /// the matched calls, with its Status fields set only on failure. The paged branch runs
        /// when the caller supplies both paging keys; otherwise history is gathered per matching
        /// equipment. Every exit adds the same rows object exactly once.
        /// </summary>
        public GetServiceHistory GetServiceHistory(string pgmid, string userid, string password, string dataBaseInstance, DateTime startDate, DateTime endDate, string make, string model, string serialNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            GetServiceHistory retVal = new GetServiceHistory();
            getServiceHistory rows = new getServiceHistory();
            try
            {
                // Validate user rights
                SolmeNo.DBUtils.ValidateRights(PopulateAuth(userid, password, dataBaseInstance), "GetServiceHistory", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                // Check required fields
                if (string.IsNullOrEmpty(make.Trim()) && string.IsNullOrEmpty(model.Trim()) && string.IsNullOrEmpty(serialNumber.Trim()))
                {
                    // Reached when make, model and serial number are all empty after trimming, so
                    // whitespace-only values count as missing. For example, make "  " with model
                    // "" and serial "" fails here, while make "X" alone is enough. A null argument
                    // throws on Trim instead and ends in the catch with the exception message. The
                    // rights check runs first, so a caller without rights gets that error rather
                    // than this one.
                    rows.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    rows.StatusDescription = SolmeNo.Resources.ResErrors.MAKE_MODEL_SERIAL_REQUIRED;
                    retVal.Add(rows);
                    return retVal;
                }

                // Retrieve data
                bool pagedResults = false;

                // Paging is used only when both pagesize and pagecurrent keys are present, matched
                // case-insensitively; otherwise the unpaged per-equipment lookup below runs. A
                // non-numeric value makes Convert throw and the call return a FAILURE row.
                if (additionalParameters != null)
                {
                    // Each key is lowercased before comparison, so a pair whose Key is null makes
                    // ToLower throw. The call then ends in the catch with a FAILURE row.
                    if (additionalParameters.Exists(x => x.Key.ToLower() == "pagesize"))
                    {
                        if (additionalParameters.Exists(x => x.Key.ToLower() == "pagecurrent"))
                        {
                            // When a key appears more than once, FirstOrDefault takes the first
                            // matching pair's value. For example, pagesize "25" and pagecurrent
                            // "2" pass 25 and 2 to the paged lookup. Convert.ToInt32 turns a null
                            // value into 0.
                            int iPageSize = Convert.ToInt32(additionalParameters.FirstOrDefault(x=>x.Key.ToLower()== "pagesize").Value);
                            int iPageCurrent = Convert.ToInt32(additionalParameters.FirstOrDefault(x => x.Key.ToLower() == "pagecurrent").Value);

                            // This overload filters by make, model and serial number directly and
                            // yields Ex rows, so each call in the paged result also carries its
                            // additional parameters.
                            foreach (SolmeNo.ESN_ServiceCallDataEx sCall in SolmeNo.ServiceUtils.GetServiceHistory(make, model
                                , serialNumber, startDate, endDate, iPageSize, iPageCurrent))
                            {
                                rows.ServiceHistoryArray.Add(PopulateHistoricalServiceCallEx(sCall));
                            }
                            // The flag is set only after the paged loop finishes. An exception
                            // during paging therefore goes to the catch, and the unpaged lookup
                            // never runs in its place.
                            pagedResults = true;
                        }
                    }
                }

                if (!pagedResults)
                {
                    // The unpaged path first resolves matching equipment, then collects history
                    // for each piece, so rows are grouped by equipment in lookup order and carry
                    // no additional parameters.
                    foreach (SolmeNo.ESN_ServiceCallList sList in SolmeNo.ServiceUtils.GetEquipmentListForServiceCalls(make, model, serialNumber, null))
                    {
                        // Each entry of the equipment list triggers its own history lookup over
                        // the same date range. All of those calls are appended to one flat array.
                        foreach (SolmeNo.ESN_ServiceCallData sCall in SolmeNo.ServiceUtils.GetServiceHistory(
                            sList.EquipmentID, startDate, endDate)) 
                        {
                            rows.ServiceHistoryArray.Add(PopulateHistoricalServiceCall(sCall));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Calls added before the failure stay in ServiceHistoryArray, so a failed response
                // can carry partial history alongside the FAILURE status.
                rows.Status = SolmeNo.Resources.ResStrings.FAILURE;
                rows.StatusDescription = e.Message;
                retVal.Add(rows);
                return retVal;
            }
            finally
            {
                // The connection is released on every exit path, including the early return for
                // missing search fields.
                SolmeNo.DBUtils.CloseConnection();
            }
            // On success, Status and StatusDescription keep their defaults. An empty
            // ServiceHistoryArray means no calls matched.
            retVal.Add(rows);
            return retVal;
        }

        /// <summary>
        /// Appends to and returns the shared _liveShipMethodList. It adds a FAILURE entry when the
        /// customer number fails validation or anything throws, and otherwise one SUCCESS entry
        /// from BuildLiveShipMethods. The returned object is the member itself, so the caller and
        /// later calls see the same list.
        /// </summary>
        public LiveShipMethodList GetLiveCheckoutShipMethods(string pgmid, string userid, string password, string dataBaseInstance
            , string customerNumber, string address, string city, string state, string country , string zip, Item[] items
            , List<KeyValuePair<string, string>> additionalParameters)
        {
            // Same fallback as PopulateAuth, written inline; a missing DefaultDataBaseInstance
            // setting leaves companyId null.
            string companyId = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            try
            {
                // Validate user rights
                SolmeNo.AuthInfo auth = new SolmeNo.AuthInfo
                {
                    User = userid,
                    CompanyID = companyId,
                    Password = password,
                    Version = "8.5.0",
                };
                // If the rights check throws, customer validation never runs and the exception
                // message becomes a FAILURE entry through the catch.
                SolmeNo.DBUtils.ValidateRights(auth, "GetLiveCheckoutShipMethods", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                SyviZo.Models.ValidationResponse CustomerValidationResponse = SolmeNo.ParameterValidators.ValidateCustomer(customerNumber, "CustomerNumber", true);

                // An invalid customer number, checked under the field name "CustomerNumber", adds
                // a FAILURE entry whose description is the validator's text followed by one space.
                // No ship methods are loaded in that case.
                if (!CustomerValidationResponse.IsValid)
                {
                    var _resp = new LiveShipMethodListResponse {
                        Status =  SolmeNo.Resources.ResStrings.FAILURE,
                        StatusDescription = CustomerValidationResponse.Description + " "
                    };

                    // _liveShipMethodList is a member that this method never clears, so entries
                    // accumulate if the same service instance handles more than one call.
                    _liveShipMethodList.Add(_resp);
                }
                else
                {
                    BuildLiveShipMethods();
                }                
            }
            catch (Exception e)
            {
                // Failures are logged at debug level only, and the caller receives a single
                // FAILURE entry with the exception message.
                _oLog.Debug(e.Message);

                // Return a single instance of LiveShipMethodListResponse
                var _resp = new LiveShipMethodListResponse { Status = SolmeNo.Resources.ResStrings.FAILURE, StatusDescription = e.Message };
                // The add is the last step of BuildLiveShipMethods, so when the ship-method lookup
                // throws, nothing was added for this call and only this FAILURE entry appears.
                _liveShipMethodList.Add(_resp);
                
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }

            return _liveShipMethodList;
        }
        
        /// <summary>
        /// Creates one SUCCESS entry with null additional parameters and the ship methods from
        /// Utils.GetLiveShipMethods, then appends it to _liveShipMethodList. It takes no arguments
        /// and depends on the caller having already validated rights and the customer.
        /// </summary>
        private void BuildLiveShipMethods()
        {
            var RetVal = new LiveShipMethodListResponse
            {
                AdditionalParameters = null,
                Status = SolmeNo.Resources.ResStrings.SUCCESS,
                StatusDescription = string.Empty,
                ShippingMethods = SolmeNo.Utils.GetLiveShipMethods()
            };
            _liveShipMethodList.Add(RetVal);
        }
        /// <summary>
        /// Returns a one-entry list holding either the vendor's details with SUCCESS, or a FAILURE
        /// entry for a blank number, an unknown vendor or an exception. The finally block closes
        /// the connection after each of these returns.
        /// </summary>
        public GetVendorDetail GetVendorDetail(string pgmid, string userid, string password, string dataBaseInstance, string vendorNumber,
            List<KeyValuePair<string, string>> additionalParameters)
        {
            string companyId = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            GetVendorDetail _vendorData = new GetVendorDetail();
            getVendorDetail itemInVendor = new getVendorDetail();
            try
            {
                // Validate user rights
                SolmeNo.AuthInfo auth = new SolmeNo.AuthInfo
                {
                    User = userid,
                    CompanyID = companyId,
                    Password = password,
                    Version = "8.5.0",
                };
                SolmeNo.DBUtils.ValidateRights(auth, "GetVendorDetail", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                if (string.IsNullOrEmpty(vendorNumber.Trim()))
                {
                    // A blank or whitespace-only vendor number fails here. A null one throws on
                    // Trim and reaches the catch instead, with the exception message as its
                    // description.
                    itemInVendor.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    itemInVendor.StatusDescription = SolmeNo.Resources.ResErrors.VENDOR_NUMBER_IS_REQUIRED;
                    _vendorData.Add(itemInVendor);
                    return _vendorData;
                }

                // The lookup receives vendorNumber untrimmed, so surrounding spaces that passed
                // the blank check are sent as given. If the lookup returned null, the next test
                // would throw and the call would end in the catch.
                SolmeNo.VendorData vendor = SolmeNo.APUtils.GetVendorDetail(vendorNumber);
                // The vendor lookup signals "not found" with an empty vendor number rather than
                // null, so that is the test for an unknown vendor.
                if (string.IsNullOrEmpty(vendor.VendorNumber))
                {
                    itemInVendor.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    itemInVendor.StatusDescription = SolmeNo.Resources.ResErrors.INVALID_VENDOR_NUMBER;
                    _vendorData.Add(itemInVendor);
                    return _vendorData;
                }

                // Most fields copy straight across. The names that differ are WebSite to Website,
                // Do1099 to DO1099 and Terms to PaymentTerms.
                itemInVendor.VendorNumber = vendor.VendorNumber;
                itemInVendor.VendorName = vendor.VendorName;
                itemInVendor.Address = vendor.Address;
                itemInVendor.City = vendor.City;
                itemInVendor.State = vendor.State;
                itemInVendor.Zip = vendor.Zip;
                itemInVendor.Country = vendor.Country;
                itemInVendor.Phone = vendor.Phone;
                itemInVendor.Website = vendor.WebSite;
                itemInVendor.ContactName = vendor.ContactName;
                itemInVendor.ContactPhone = vendor.ContactPhone;
                itemInVendor.ContactEmail = vendor.ContactEmail;
                itemInVendor.ContactFax = vendor.ContactFax;
                itemInVendor.PurchaseContactName = vendor.PurchaseContactName;
                itemInVendor.PurchaseContactPhone = vendor.PurchaseContactPhone;
                itemInVendor.PurchaseContactEmail = vendor.PurchaseContactEmail;
                itemInVendor.PurchaseContactFax = vendor.PurchaseContactFax;
                itemInVendor.DO1099 = vendor.Do1099;
                itemInVendor.PaymentTerms = vendor.Terms;
                itemInVendor.ShipMethod = vendor.ShipMethod;
                // CreditLimit is converted to decimal for the contract; a null value converts to
                // zero.
                itemInVendor.CreditLimit = Convert.ToDecimal(vendor.CreditLimit);
                itemInVendor.OnHoldCode = vendor.OnHoldCode;
                itemInVendor.EIN = vendor.EIN;
                itemInVendor.Active = vendor.Active;
                // Status is set after every field copy. An exception during copying sends the
                // entry to the catch, which marks it FAILURE while keeping the fields already
                // copied.
                itemInVendor.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                itemInVendor.StatusDescription = string.Empty;
                _vendorData.Add(itemInVendor);
                return _vendorData;
            }
            catch (Exception e)
            {
                itemInVendor.Status = SolmeNo.Resources.ResStrings.FAILURE;
                itemInVendor.StatusDescription = e.Message;
                _vendorData.Add(itemInVendor);
                return _vendorData;
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }
        }

        /// <summary>
        /// Lists invoices for a customer, or for a bill group when the number starts with "$",
        /// optionally limited by last-update time and invoice status. It reports no failure as a
        /// status row: a blank customer number or any failure is logged at debug level and
        /// rethrown. An empty list means the query reported failure or matched nothing.
        /// </summary>
        public CustomerInvoiceList CustomerInvoiceList(string pgmid, string userid, string password, string dataBaseInstance, string dateTime, string customerNumber, string invoiceStatus, bool excludeNegativeBalances = false)
        {
            string companyId = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            CustomerInvoiceList _invoiceList = new CustomerInvoiceList();

            try
            {
                // Validate user rights
                SolmeNo.AuthInfo auth = new SolmeNo.AuthInfo
                {
                    User = userid,
                    CompanyID = companyId,
                    Password = password,
                    Version  = "8.5.0",
                };
                SolmeNo.DBUtils.ValidateRights(auth, "CustomerInvoiceList", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);


                if (string.IsNullOrWhiteSpace(customerNumber))
                {
                    // This ArgumentException is caught by the general handler below, logged and
                    // rethrown, so the caller receives it with the parameter name customerNumber.
                    throw new ArgumentException(SolmeNo.Resources.ResErrors.CUSTOMER_NUMBER_REQUIRED, "customerNumber");
                }

                // Goods-type transactions are classed as Equipment when any line item has an
                // equipment code, else Supply when any line is a category S service code, else
                // Other. Each subquery groups by invoice, so an invoice yields at most one row per
                // join and the joins do not multiply result rows.
                DG.DB.SQLString _ss = new DG.DB.SQLString(@"SELECT DISTINCT i.InvoiceNumber, 
                        CASE i.TransactionTypeID 
                            WHEN 1	THEN	COALESCE(eq.InvType,su.InvType,'Other') /*INV*/ 
                            WHEN 2	THEN	COALESCE(eq.InvType,su.InvType,'Other')	/*CM*/ 
                            WHEN 3	THEN	COALESCE(eq.InvType,su.InvType,'Other')	/*DM*/ 
                            WHEN 12	THEN	COALESCE(eq.InvType,su.InvType,'Other')	/*RCPT*/ 
                            WHEN 13  THEN	COALESCE(eq.InvType,su.InvType,'Other')	/*RCPT CM*/ 
                            WHEN 7	THEN	'Service'								/*INV*/ 
                            WHEN 8	THEN	'Service'								/*CM*/ 
                            WHEN 9	THEN	'Contract'								/*INV*/ 
                            WHEN 10	THEN	'Contract'								/*CM*/ 
                            WHEN 11  THEN	'Contract'								/*DM*/ 
                            WHEN 4	THEN	'Misc Charge Invoice'
                            WHEN 5 	THEN	'Misc Charge Credit Memo'
                            WHEN 6  THEN	'Misc Charge Debit Memo'
                            ELSE 'Other' 
                        END AS InvoiceType,
                        i.Date AS InvoiceDate, 
                        c.CustomerNumber
                    FROM ARInvoices i
                    JOIN ARCustomers c ON i.BillToID = c.CustomerID
                    LEFT JOIN ShTransactionTypes tt ON i.TransactionTypeID = tt.TransactionTypeID
                    LEFT OUTER JOIN (SELECT l.InvoiceID, 'Equipment' AS InvType 
                                FROM ICSalesServiceLedger l 
                                JOIN ICSalesServiceLedgerDetails d ON l.LedgerID = d.LedgerID 
                                JOIN ICItems i ON i.ItemID = d.ItemID 
                                WHERE l.InvoiceTransactionTypeID IN (1,2,3,12,13) 
                                AND i.EquipmentCodeID IS NOT NULL 
                                GROUP BY l.InvoiceID) eq ON eq.InvoiceID = i.InvoiceID 
                    LEFT OUTER JOIN (SELECT l.InvoiceID, 'Supply' AS InvType 
                                FROM ICSalesServiceLedger l 
                                JOIN ICSalesServiceLedgerDetails d ON l.LedgerID = d.LedgerID 
                                JOIN ICItems i ON i.ItemID = d.ItemID 
                                JOIN ICServiceCodes c ON c.ServiceCodeID = i.ServiceCodeID 
                                WHERE l.InvoiceTransactionTypeID IN (1,2,3,12,13) 
                                AND i.EquipmentCodeID IS NULL 
                                AND c.Category = 'S' 
                                GROUP BY l.InvoiceID) su ON su.InvoiceID = i.InvoiceID
                    LEFT JOIN SCBillingContracts sbc ON sbc.InvoiceID = i.InvoiceID 
                    LEFT JOIN SCContracts sc ON sc.ContractID = sbc.ContractID 
                    LEFT JOIN SCContractBillGroups scbg ON scbg.GroupID = sc.BillGroupID
                ");



                // where clause
                if (!customerNumber.StartsWith("$"))
                {
                    // Exactly one of this test and the "$" test below matches, so the query always
                    // gets one WHERE clause and the later filters can begin with AND. The value is
                    // bound through the [@CustomerNumber] placeholder rather than placed in the
                    // SQL text.
                    _ss.Append(" WHERE c.CustomerNumber = [@CustomerNumber] ");
                    _ss.addString("@CustomerNumber", customerNumber);
                }

                // For Bill Group Customers
                if (customerNumber.StartsWith("$"))
                {
                    // The leading "$" is stripped before binding, so "$GRP1" matches invoices
                    // whose contract bill group is "GRP1". Those matches come through the left
                    // joins on billing contracts, contracts and bill groups, so an invoice with no
                    // contract never matches a bill-group search. SELECT DISTINCT collapses
                    // invoices that link to several contracts into one row.
                    customerNumber = customerNumber.Substring(1);
                    _ss.Append(" WHERE scbg.BillGroup = [@CustomerNumber] ");
                    _ss.addString("@CustomerNumber", customerNumber);
                }

                // where clause for Date
                DateTime _dt = new DateTime();
                // The date filter is optional: an unparsable string or a value on the minimum date
                // adds no condition, so every invoice matching the customer is returned. Text
                // without an offset is read as UTC, so "2024-03-01" filters from midnight UTC
                // rather than local midnight.
                if (DateTime.TryParse(dateTime, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out _dt))
                {
                    // Only date parts are compared, so any time on the minimum date also means no
                    // filter. The condition is on LastUpdate, not on the invoice date, so an older
                    // invoice changed after the given time is still returned.
                    if (_dt.Date != DateTime.MinValue.Date)
                    {
                        _ss.Append(" AND (i.LastUpdate >= [@DateTime]) ");
                        _ss.addDateTime("@DateTime", _dt);
                    }
                }

                // where clause for invoice status
                if ("OPEN".Equals(invoiceStatus?.ToUpper()))
                {
                    // With excludeNegativeBalances, credit balances are dropped from OPEN results;
                    // otherwise any non-zero due, positive or negative, counts as open.
                    if (excludeNegativeBalances)
                        _ss.Append(" AND (i.Due > 0) ");
                    else
                        _ss.Append(" AND (i.Due <> 0) ");
                }
                else if ("CLOSED".Equals(invoiceStatus?.ToUpper()))
                {
                    // Closed means nothing is due, which includes invoices whose total was zero
                    // from the start. Status matching ignores case through ToUpper, and any other
                    // status, including null, adds no due filter.
                    _ss.Append(" AND (i.Due = 0) ");
                }
                else if ("ZERODOLLAR".Equals(invoiceStatus?.ToUpper()))
                {
                    // A zero-total invoice still needs a non-negative due amount to qualify, so a
                    // zero-total document carrying a credit balance is excluded.
                    _ss.Append(" AND (i.Total = 0) AND (i.Due >= 0) ");
                }

                // execute the query.

                DG.DB.Results res;
                // When the query reports failure no rows are read, and an empty list is returned
                // with no error raised to the caller.
                if (DG.DB.Connection.ExecuteSQLStringWithRs(_ss, out res))
                {
                    while (res.HasMoreRecords())
                    {
                        // create a new entry.
                        customerInvoiceList _itemInInvoiceList = new customerInvoiceList();
                        // Each record becomes one entry in the order the database returns. The
                        // query has no ORDER BY, so that order is not fixed.
                        _itemInInvoiceList._InternalInvoiceNumber = res.FieldValueString("InvoiceNumber");
                        _itemInInvoiceList._InvoiceType = res.FieldValueString("InvoiceType");
                       
                        // The raw field is checked for the minimum date so that a null or empty
                        // database date becomes an empty string rather than "0001-01-01".
                        if (res.FieldValueDateTime("InvoiceDate") != DateTime.MinValue)
                            _itemInInvoiceList._InvoiceDate = res.NZFieldValueDateTime("InvoiceDate").ToString("yyyy-MM-dd");
                        else
                            _itemInInvoiceList._InvoiceDate = "";
                        // For a bill-group search this is each invoice's own bill-to customer
                        // number, so one response can mix several customers.
                        _itemInInvoiceList._CustomerNumber = res.FieldValueString("CustomerNumber");

                        _invoiceList.Add(_itemInInvoiceList);
                        // The loop advances only through MoveNext, and each pass reads the fields
                        // of the current record before moving on.
                        res.MoveNext();
                    }
                }
                // Results are closed even when the query reports failure, and then the connection
                // is released; on an exception these lines are skipped and only the connection is
                // closed in the catch.
                DG.DB.Connection.CloseResults(res);
                SolmeNo.DBUtils.CloseConnection();

            }
            catch (System.InvalidOperationException exc)
            {
                // Both handlers log the message, close the connection and rethrow with throw;,
                // which keeps the original stack trace. The InvalidOperationException handler runs
                // the same steps as the general one.
                _oLog.Debug(exc.Message);
                SolmeNo.DBUtils.CloseConnection();
                throw;
            }
            catch (Exception exc)
            {
                _oLog.Debug(exc.Message);
                SolmeNo.DBUtils.CloseConnection();
                throw;
            }
          

            // Reached only on the normal path, after the results and the connection were closed
            // above.
            return _invoiceList;
        }

        /// <summary>
        /// Returns a one-entry list describing one invoice: header fields from its first detail
        /// row, one array item per detail row, a computed subtotal and SUCCESS. Blank input, failed
        /// rights, no rows or any exception give a FAILURE entry instead. There is no finally
        /// block, so each return closes the connection itself.
        /// </summary>
        public CustomerInvoiceDetail CustomerInvoiceDetail(string pgmid, string userid, string password, string dataBaseInstance, string internalInvoiceNumber)
        {
            string companyId = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            customerInvoiceDetail _itemInInvoiceDetail = new customerInvoiceDetail();
            CustomerInvoiceDetail _invoiceDetail = new CustomerInvoiceDetail();
            try
            {
                // Validate user rights
                SolmeNo.AuthInfo auth = new SolmeNo.AuthInfo
                {
                    User = userid,
                    CompanyID = companyId,
                    Password = password,
                    Version = "8.5.0",
                };
                // Rights failures are caught separately so they come back as a FAILURE row instead
                // of reaching the outer handler's logging.
                try
                {
                    SolmeNo.DBUtils.ValidateRights(auth, "CustomerInvoiceDetail", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);
                }
                catch (Exception ex)
                {
                    _itemInInvoiceDetail._Status = SolmeNo.Resources.ResStrings.FAILURE;
                    _itemInInvoiceDetail._StatusDescription = ex.Message;
                    _invoiceDetail.Add(_itemInInvoiceDetail);
                    SolmeNo.DBUtils.CloseConnection();
                    return _invoiceDetail;
                }
                

                if (String.IsNullOrWhiteSpace(internalInvoiceNumber))
                {
                    // A null or whitespace-only number stops here before any lookup. Unlike the
                    // list method, this reports the problem as a FAILURE row rather than throwing.
                    _itemInInvoiceDetail._Status = SolmeNo.Resources.ResStrings.FAILURE;
                    _itemInInvoiceDetail._StatusDescription = SolmeNo.Resources.ResErrors.INTERNAL_INVOICE_NUMBER_REQUIRED;
                    _invoiceDetail.Add(_itemInInvoiceDetail);
                    SolmeNo.DBUtils.CloseConnection();
                    return _invoiceDetail;
                }

                // The number is passed to the lookup exactly as given, without trimming.
                List<SolmeNo.ESN_InvoiceDetail> _lstInvDetail = SolmeNo.ServiceUtils.GetCustomerInvoiceDetail(internalInvoiceNumber);

                // Every detail row repeats the invoice header, so header fields are taken from the
                // first row and each row then becomes one line item.
                if (_lstInvDetail.Count > 0)
                {
                    _itemInInvoiceDetail._CustomerInvoiceNumber = _lstInvDetail[0].InvoiceNumber;
                    // A date equal to DateTime.MinValue means no value and becomes an empty
                    // string. Other dates are written as yyyy-MM-dd, so 5 March 2024 gives
                    // "2024-03-05". The same rule applies to every date below.
                    _itemInInvoiceDetail._InvoiceDate = _lstInvDetail[0].InvoiceDate != DateTime.MinValue ? _lstInvDetail[0].InvoiceDate.ToString("yyyy-MM-dd") : string.Empty;
                    _itemInInvoiceDetail._BillToNumber = _lstInvDetail[0].BillToCustomerNumber;
                    _itemInInvoiceDetail._ShipToNumber = _lstInvDetail[0].ShipToCustomerNumber;
                    _itemInInvoiceDetail._SalesRepID = _lstInvDetail[0].SalesRepNumber;
                    _itemInInvoiceDetail._Attention = _lstInvDetail[0].Attention;
                    String _dueDate = _lstInvDetail[0].DueDate != DateTime.MinValue ? _lstInvDetail[0].DueDate.ToString("yyyy-MM-dd") : string.Empty;
                    _itemInInvoiceDetail._DueDate = _dueDate;
                    // Total, BalanceDue and Tax are copied from the first row as stored, while the
                    // subtotal is computed from the lines further down.
                    _itemInInvoiceDetail._Total = _lstInvDetail[0].Total;
                    _itemInInvoiceDetail._PONumber = _lstInvDetail[0].PONumber;
                    _itemInInvoiceDetail._BalanceDue = _lstInvDetail[0].BalanceDue;
                    _itemInInvoiceDetail._Tax = _lstInvDetail[0].Tax;
                    _itemInInvoiceDetail._PaymentTerms = _lstInvDetail[0].PaymentTerms;
                    _itemInInvoiceDetail._ContactName = _lstInvDetail[0].ContactName;
                    _itemInInvoiceDetail._ContactPhone = _lstInvDetail[0].ContactPhone;
                    _itemInInvoiceDetail._StartDate = _lstInvDetail[0].StartDate != DateTime.MinValue ? _lstInvDetail[0].StartDate.ToString("yyyy-MM-dd") : string.Empty;
                    _itemInInvoiceDetail._ExpirationDate = _lstInvDetail[0].ExpirationDate != DateTime.MinValue ? _lstInvDetail[0].ExpirationDate.ToString("yyyy-MM-dd") : string.Empty;
                    // The name and address fields come from the asset location of the first row,
                    // not from the bill-to customer.
                    _itemInInvoiceDetail._CustomerName = _lstInvDetail[0].AssetLocation.CustomerName;
                    _itemInInvoiceDetail._Address = _lstInvDetail[0].AssetLocation.Address;
                    _itemInInvoiceDetail._City = _lstInvDetail[0].AssetLocation.City;
                    _itemInInvoiceDetail._State = _lstInvDetail[0].AssetLocation.State;
                    _itemInInvoiceDetail._Zip = _lstInvDetail[0].AssetLocation.Zip;

                    

                    decimal decInvoiceSubtotal = .0m;
                    foreach (SolmeNo.ESN_InvoiceDetail _invoiceInfo in _lstInvDetail)
                    {
                        customerInvoiceArray _itemInArray = new customerInvoiceArray();
                        // Each detail row becomes one array item in the order the lookup returned,
                        // including rows whose extended price is zero.
                        _itemInArray._AssetID = _invoiceInfo.EquipmentNumber;
                        // Both asset identifiers are filled from the same equipment number.
                        _itemInArray._SystemHostAssetID = _invoiceInfo.EquipmentNumber; 
                        _itemInArray._ItemID = _invoiceInfo.Item;
                        _itemInArray._Location = _invoiceInfo.Location;
                        _itemInArray._UnitOfMeasure = _invoiceInfo.UnitOfMeasure;
                        // Quantity, prices, meter readings and contracted usage are cast to
                        // decimal for the contract, and ServiceCopies is cast to int.
                        _itemInArray._Quantity = (decimal)_invoiceInfo.Quantity;
                        _itemInArray._UnitPrice = (decimal)_invoiceInfo.UnitPrice;
                        _itemInArray._ExtendedPrice = (decimal)_invoiceInfo.ExtendedPrice;
                        _itemInArray._ContractType = _invoiceInfo.ContractType;
                        _itemInArray._CoveragePeriodFromDate = _invoiceInfo.CoveragePeriodFromDate != DateTime.MinValue ? _invoiceInfo.CoveragePeriodFromDate.ToString("yyyy-MM-dd") : string.Empty;
                        _itemInArray._CoveragePeriodToDate = _invoiceInfo.CoveratePeriodToDate != DateTime.MinValue ? _invoiceInfo.CoveratePeriodToDate.ToString("yyyy-MM-dd") : string.Empty;
                        _itemInArray._ContractID = _invoiceInfo.ContractNumber;
                        _itemInArray._MeterCode = _invoiceInfo.MeterCode;
                        _itemInArray._PreviousMeter = (decimal)_invoiceInfo.PreviousMeter;
                        _itemInArray._PreviousMeterDate = _invoiceInfo.PreviousMeterDate != DateTime.MinValue ? _invoiceInfo.PreviousMeterDate.ToString("yyyy-MM-dd") : string.Empty;
                        _itemInArray._CurrentMeter = (decimal)_invoiceInfo.CurrentMeter;
                        _itemInArray._ServiceCopies = (int)_invoiceInfo.ServiceCopies;
                        _itemInArray._CurrentMeterDate = _invoiceInfo.CurrentMeterDate != DateTime.MinValue ? _invoiceInfo.CurrentMeterDate.ToString("yyyy-MM-dd") : string.Empty;
                        _itemInArray._ContractedUsage = (decimal)_invoiceInfo.ContractedUsage;
                        _itemInArray._CallID = _invoiceInfo.CallNumber;
                        _itemInArray._ChargeType = _invoiceInfo.ChargeType;
                        // The meter group id is sent as text through ToString.
                        _itemInArray._MeterGroupID = _invoiceInfo.MeterGroupId.ToString();
                        _itemInArray._MeterGroupName = _invoiceInfo.MeterGroupName;
                        _itemInArray._MailToAttn = _invoiceInfo.MailToAttn;
                        _itemInArray._MailToName = _invoiceInfo.MailToName;
                        _itemInArray._MailToAddress = _invoiceInfo.MailToAddress;
                        _itemInArray._MailToCity = _invoiceInfo.MailToCity;
                        _itemInArray._MailToState = _invoiceInfo.MailToState;
                        _itemInArray._MailToZip = _invoiceInfo.MailToZip;
                        _itemInArray._MailToCountry = _invoiceInfo.MailToCountry;
                        _itemInArray._MeterType = _invoiceInfo.MeterType;
                        _itemInArray._Description = _invoiceInfo.Description;
                        // The subtotal is the sum of the line extended prices, excluding tax; for
                        // example, lines of 10.00 and 5.50 give 15.50.
                        decInvoiceSubtotal += (decimal)_invoiceInfo.ExtendedPrice;
                        _itemInInvoiceDetail.CustomerInvoiceArray.Add(_itemInArray);
                    }

                    // The subtotal is set only after the loop, so a row that fails during
                    // conversion leaves no subtotal and the catch returns the partly filled entry
                    // as FAILURE.
                    _itemInInvoiceDetail._InvoiceSubTotal = decInvoiceSubtotal;
                    _itemInInvoiceDetail._Status = SolmeNo.Resources.ResStrings.SUCCESS;
                    _itemInInvoiceDetail._StatusDescription = string.Empty;
                    _invoiceDetail.Add(_itemInInvoiceDetail);
                    SolmeNo.DBUtils.CloseConnection();
                    return _invoiceDetail;
                }
            }
            catch (Exception e)
            {
                // Any exception, from the lookup or from a row conversion, is logged at debug
                // level, the connection is closed and a FAILURE entry is returned with the
                // message. Header fields set before the failure remain on that entry.
                _oLog.Debug(e.Message);
                SolmeNo.DBUtils.CloseConnection();
                
                _itemInInvoiceDetail._Status = SolmeNo.Resources.ResStrings.FAILURE;
                _itemInInvoiceDetail._StatusDescription = e.Message;
                _invoiceDetail.Add(_itemInInvoiceDetail);
                return _invoiceDetail;

            }

            // This point is reached only when no detail rows are found, returning the invoice as
            // not found after closing the connection.
            SolmeNo.DBUtils.CloseConnection();
            _itemInInvoiceDetail._Status = SolmeNo.Resources.ResStrings.FAILURE;
            // The resource text is formatted with the requested number as its argument, so the
            // message names the invoice that was not found.
            _itemInInvoiceDetail._StatusDescription = string.Format(SolmeNo.Resources.ResErrors.INVOICE_NOT_FOUND, internalInvoiceNumber);
            _invoiceDetail.Add(_itemInInvoiceDetail);
            return _invoiceDetail;
        }
    }
}
