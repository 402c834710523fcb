/*
 * Implements seven read-only service operations: distribution codes, departments, jobs, open
 * service calls for one piece of equipment, a customer's service calls in a date range, one
 * customer contact, and an extended customer record. The first six share one flow. Each picks the
 * database instance, checks view rights, and runs validators that append messages to a
 * per-operation status-description field. It then adds either a FAILURE response or a SUCCESS
 * response to a result collection held in a field, and closes the connection in a finally block.
 * GetCustomerDetailExt fills a new result object instead and closes the connection on each path
 * itself.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.ServiceModel;
using SolmeNo;
using SolmeNo.Resources;
using log4net;
using Resources = SolmeNo.Resources;

namespace PriviLix.GARBERO.ESNService
{
	public partial class SerializedContract : ISerializedContract
    {

        #region ISerializedContract Members

        /// <summary>
        /// Returns _distributionCode after adding one response to it on each path through the try
        /// block: a validation FAILURE, a SUCCESS built from GLUtils, or a FAILURE carrying an
        /// exception message. This method only adds to the collection and never clears it, so the
        /// caller gets whatever it already held plus the new entry.
        /// </summary>
        public DistributionCodes GetDistributionCodes(
            string pgmid, 
            string userid, 
            string password,
            string dataBaseInstance,
            SyviZo.Filters.DistributionCodeFilters filters, 
            List<KeyValuePair<string, string>> additionalParameters)
        {
            // A null, empty or whitespace-only instance name falls back to the
            // DefaultDataBaseInstance app setting. For example, "  " resolves to the configured
            // default, while a non-blank name passes through unchanged. If the setting is absent,
            // Get returns null and that null becomes the CompanyID.
            string dataBaseInstanceToPass =
                string.IsNullOrWhiteSpace(dataBaseInstance)
                    ? ConfigurationManager.AppSettings.Get("DefaultDataBaseInstance")
                    : dataBaseInstance;

            try
            {
                // Packages the caller's credentials and the resolved instance for the rights
                // check. Version is a fixed string here and is not taken from the caller.
                AuthInfo authInfo = new AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceToPass,
                    Password = password,
                    Version = "8.5.0",
                };

                // Runs before any parameter validation, so the filters are not examined until it
                // returns. Any exception it throws is turned into a FAILURE response by the catch
                // block below.
                DBUtils.ValidateRights(authInfo, "GetDistributionCodes", (int)DBUtils.RightsCode.ViewRights, true);

                // The validators rebuild _distributionCodeStatusDescription from empty, so this
                // failure response carries only the messages produced by this call.
                if (!ValidateGetDistributionCodesParameters(filters))
                {
                    DistributionCodesResponse distributionCodesResponse = new DistributionCodesResponse
                    {
                        Status = Resources.ResStrings.FAILURE,
                        StatusDescription = _distributionCodeStatusDescription
                    };

                    _distributionCode.Add(distributionCodesResponse);

                    // Returning from inside the try block still runs the finally block, so the
                    // connection is also closed on this early exit.
                    return _distributionCode;
                }
                // Adds the SUCCESS response. Control then falls through to the finally block and
                // the shared return at the end.
                BuildDistributionCodes(filters);
                
            }
            catch (Exception ex)
            {
                // Only the message is logged, at debug level; the stack trace is not recorded.
                _oLog.Debug(ex.Message);
                
                // The exception text becomes the status description, so the caller sees the same
                // message that was logged.
                DistributionCodesResponse distributionCodesResponse = new DistributionCodesResponse
                    {
                        Status = Resources.ResStrings.FAILURE,
                        StatusDescription = ex.Message
                    };

                _distributionCode.Add(distributionCodesResponse);
            }
            finally
            {
                // Runs after the success, validation-failure and exception paths alike, so neither
                // the validate helpers nor the build helper needs to close the connection itself.
                DBUtils.CloseConnection();
            }

            return _distributionCode;
        }

        /// <summary>
        /// Every validator is called even after one fails, because each result is stored in the
        /// list instead of being joined with a short-circuit operator. That way the description
        /// lists all problems at once. For example, Active "yes" and CreateDate "31/31/2020"
        /// produce two messages, and the method returns false.
        /// </summary>
        private bool ValidateGetDistributionCodesParameters(SyviZo.Filters.DistributionCodeFilters filters)
        {
            var isValid = new List<bool>();
            // Reset here so messages from an earlier call on the same instance do not leak into
            // this call's description.
            _distributionCodeStatusDescription = string.Empty;

            isValid.Add(ValidateGetDistributionCodesActiveParameter(filters.Active));
            isValid.Add(ValidateGetDistributionCodesDateParameter(filters.CreateDate,"CreateDate"));
            isValid.Add(ValidateGetDistributionCodesDateParameter(filters.LastUpdate, "LastUpdate"));

            // True only when no validator returned false. With three checks, a single false makes
            // the whole set invalid.
            return !isValid.Contains(false);
        }

        private bool ValidateGetDistributionCodesActiveParameter(string active)
        {
            bool isValid = true;

            // A null or empty Active filter means "not given" and passes without a message.
            if (!string.IsNullOrEmpty(active))
            {
                // The lowercasing uses the current culture, so "TRUE" and "False" pass, while
                // "yes", "1" or " true" with a leading space fail.
                if (active.ToLower() != "true" && active.ToLower() != "false")
                {
                    // Each message ends with a space so that several messages join into one
                    // readable line.
                    _distributionCodeStatusDescription += Resources.ResErrors.INVALID_ACTIVE_FLAG + " ";
                    isValid = false;
                }
            }
            return isValid;
        }

        /// <summary>
        /// The label names the filter in the message. For example, an unparsable LastUpdate appends
        /// INVALID_DATE followed by " (LastUpdate) ".
        /// </summary>
        private bool ValidateGetDistributionCodesDateParameter(string date, string label)
        {
            bool isValid = true;

            DateTime theDate;

            // Only null and empty skip the check. A whitespace-only string still goes to TryParse,
            // fails, and is reported as invalid.
            if (!string.IsNullOrEmpty(date))
            {
                // TryParse uses the current culture, so whether a value like "03/04/2020" is
                // accepted as a date follows the server's settings. The parsed value is discarded;
                // only whether parsing succeeded matters.
                if (!DateTime.TryParse(date, out theDate))
                {
                    _distributionCodeStatusDescription += Resources.ResErrors.INVALID_DATE + " ("+label+") ";
                    isValid = false;
                }
            }
            return isValid;
        }

        /// <summary>
        /// Called only after validation has passed. The filters go to GLUtils unchanged, and the
        /// resulting response is added to _distributionCode.
        /// </summary>
        private void BuildDistributionCodes(SyviZo.Filters.DistributionCodeFilters filters)
        {
            
            DistributionCodesResponse distributionCodesResponse = new DistributionCodesResponse
            {
                AdditionalParameters = null,
                Status = Resources.ResStrings.SUCCESS,
                StatusDescription = string.Empty,
                DistributionCodes = GLUtils.GetDistributionCodes(filters)
            };
            // RecordCount is taken from the returned list after construction, so it equals the
            // number of codes in this response. If GLUtils returned null, this Count access would
            // throw, and GetDistributionCodes would report the exception as a FAILURE.
            distributionCodesResponse.RecordCount = distributionCodesResponse.DistributionCodes.Count;
                
                
            _distributionCode.Add(distributionCodesResponse);
            
        }


        /// <summary>
        /// Same flow as GetDistributionCodes, but for departments. One response is added to _depts
        /// and the collection is returned; the collection is never cleared here.
        /// </summary>
        public Depts GetDepts(
            string pgmid,
            string userid,
            string password,
            string dataBaseInstance,
            SyviZo.Filters.DeptFilters filters,
            List<KeyValuePair<string, string>> additionalParameters)
        {
            // A blank instance name falls back to the DefaultDataBaseInstance app setting, as in
            // the other operations.
            string dataBaseInstanceToPass =
                string.IsNullOrWhiteSpace(dataBaseInstance)
                    ? ConfigurationManager.AppSettings.Get("DefaultDataBaseInstance")
                    : dataBaseInstance;

            try
            {
                AuthInfo authInfo = new AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceToPass,
                    Password = password,
                    Version = "8.5.0",
                };

                // The rights check runs under the operation name "GetDepts" before the filters are
                // inspected. An exception here is reported through the catch block.
                DBUtils.ValidateRights(authInfo, "GetDepts", (int)DBUtils.RightsCode.ViewRights, true);

                // On failure, the response carries the messages collected in
                // _deptsStatusDescription during this call.
                if (!ValidateGetDeptsParameters(filters))
                {
                    DeptsResponse deptResponse = new DeptsResponse
                    {
                        Status = Resources.ResStrings.FAILURE,
                        StatusDescription = _deptsStatusDescription
                    };

                    _depts.Add(deptResponse);

                    // The finally block still closes the connection after this return.
                    return _depts;
                }
                // Adds the SUCCESS response built from GLUtils.GetDepts.
                BuildDepts(filters);

            }
            catch (Exception ex)
            {
                // Logs only the exception message, then reports that same message to the caller.
                _oLog.Debug(ex.Message);

                DeptsResponse deptResponse = new DeptsResponse
                {
                    Status = Resources.ResStrings.FAILURE,
                    StatusDescription = ex.Message
                };

                _depts.Add(deptResponse);
            }
            finally
            {
                // Closes the connection on the validation-failure, success and exception paths.
                DBUtils.CloseConnection();
            }

            return _depts;
        }

        /// <summary>
        /// Runs all three department checks without short-circuiting, so every invalid filter
        /// contributes its own message to _deptsStatusDescription.
        /// </summary>
        private bool ValidateGetDeptsParameters(SyviZo.Filters.DeptFilters filters)
        {
            var isValid = new List<bool>();
            // Cleared first so the description reflects only this call's filters.
            _deptsStatusDescription = string.Empty;

            isValid.Add(ValidateGetDeptsActiveParameter(filters.Active));
            isValid.Add(ValidateGetDeptsDateParameter(filters.CreateDate, "CreateDate"));
            isValid.Add(ValidateGetDeptsDateParameter(filters.LastUpdate, "LastUpdate"));

            // Returns true only if none of the three checks failed.
            return !isValid.Contains(false);
        }

        private bool ValidateGetDeptsActiveParameter(string active)
        {
            bool isValid = true;

            if (!string.IsNullOrEmpty(active))
            {
                // Accepts "true" or "false" in any letter case; an absent filter was already
                // skipped above.
                if (active.ToLower() != "true" && active.ToLower() != "false")
                {
                    _deptsStatusDescription += Resources.ResErrors.INVALID_ACTIVE_FLAG + " ";
                    isValid = false;
                }
            }
            return isValid;
        }

        private bool ValidateGetDeptsDateParameter(string date, string label)
        {
            bool isValid = true;

            DateTime theDate;

            // Null or empty dates are treated as "no filter"; whitespace-only values are still
            // parsed and rejected.
            if (!string.IsNullOrEmpty(date))
            {
                if (!DateTime.TryParse(date, out theDate))
                {
                    // The label in parentheses names the failing field, for example " (CreateDate)
                    // ".
                    _deptsStatusDescription += Resources.ResErrors.INVALID_DATE + " (" + label + ") ";
                    isValid = false;
                }
            }
            return isValid;
        }

        /// <summary>
        /// Builds the SUCCESS response from GLUtils.GetDepts and sets RecordCount from the number
        /// of departments returned.
        /// </summary>
        private void BuildDepts(SyviZo.Filters.DeptFilters filters)
        {
            DeptsResponse deptResponse = new DeptsResponse
            {
                AdditionalParameters = null,
                Status = Resources.ResStrings.SUCCESS,
                StatusDescription = string.Empty,
                Depts = GLUtils.GetDepts(filters)
            };
            deptResponse.RecordCount = deptResponse.Depts.Count;


            _depts.Add(deptResponse);
        }


        /// <summary>
        /// Same flow as the other filter-based operations, for jobs. Its validation includes
        /// existence lookups through CustomerUtils as well as format checks.
        /// </summary>
        public Jobs GetJobs(
            string pgmid,
            string userid,
            string password,
            string dataBaseInstance,
            SyviZo.Filters.JobFilters filters,
            List<KeyValuePair<string, string>> additionalParameters)
        {
            string dataBaseInstanceToPass =
                string.IsNullOrWhiteSpace(dataBaseInstance)
                    ? ConfigurationManager.AppSettings.Get("DefaultDataBaseInstance")
                    : dataBaseInstance;

            try
            {
                AuthInfo authInfo = new AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceToPass,
                    Password = password,
                    Version = "8.5.0",
                };

                // Rights are confirmed before the validators run their customer and job lookups.
                DBUtils.ValidateRights(authInfo, "GetJobs", (int)DBUtils.RightsCode.ViewRights, true);

                if (!ValidateGetJobsParameters(filters))
                {
                    JobsResponse jobsResponse = new JobsResponse
                    {
                        Status = Resources.ResStrings.FAILURE,
                        StatusDescription = _jobsStatusDescription
                    };

                    // Adds the FAILURE response with the accumulated job messages, and returns
                    // through the finally block.
                    _jobs.Add(jobsResponse);

                    return _jobs;
                }
                // Adds the SUCCESS response built from CustomerUtils.GetJobs.
                BuildJobs(filters);

            }
            catch (Exception ex)
            {
                // Only the message is logged; it is also reported to the caller as the status
                // description.
                _oLog.Debug(ex.Message);

                JobsResponse jobsResponse = new JobsResponse
                {
                    Status = Resources.ResStrings.FAILURE,
                    StatusDescription = ex.Message
                };

                _jobs.Add(jobsResponse);
            }
            finally
            {
                // Closes the connection after every path that passes through the try block.
                DBUtils.CloseConnection();
            }

            return _jobs;
        }

        /// <summary>
        /// Runs eleven checks, and none short-circuits the rest. The existence lookups for
        /// customer, bill-to and job numbers therefore run even when a date filter is already known
        /// to be bad, and every failure adds its own message.
        /// </summary>
        private bool ValidateGetJobsParameters(SyviZo.Filters.JobFilters filters)
        {
            var isValid = new List<bool>();
            // Cleared so that only this call's messages appear in the failure response.
            _jobsStatusDescription = string.Empty;

            isValid.Add(ValidateGetJobsCustomerNumberParameter(filters.CustomerNumber));
            isValid.Add(ValidateGetJobsBillToNumberParameter(filters.BillToNumber));
            isValid.Add(ValidateGetJobsJobNumberParameter(filters.JobNumber));
            isValid.Add(ValidateGetJobsActiveParameter(filters.Active));
            isValid.Add(ValidateGetJobsDateParameter(filters.CloseDate, "CloseDate"));
            isValid.Add(ValidateGetJobsDateParameter(filters.CreateDate, "CreateDate"));
            isValid.Add(ValidateGetJobsDateParameter(filters.DueByDate, "DueByDate"));
            isValid.Add(ValidateGetJobsDateParameter(filters.EstCloseDate, "EstCloseDate"));
            isValid.Add(ValidateGetJobsDateParameter(filters.EstOpenDate, "EstOpenDate"));
            isValid.Add(ValidateGetJobsDateParameter(filters.LastUpdate, "LastUpdate"));
            isValid.Add(ValidateGetJobsDateParameter(filters.OpenDate, "OpenDate"));

            return !isValid.Contains(false);
        }

        private bool ValidateGetJobsCustomerNumberParameter(string customerNumber)
        {
            bool isValid = true;

            if (!string.IsNullOrEmpty(customerNumber))
            {
                // Checked only when a customer number is given. An unknown number adds
                // CUSTOMER_NOT_FOUND and makes the whole request fail.
                if (!CustomerUtils.CustomerExists(customerNumber))
                {
                    _jobsStatusDescription += Resources.ResErrors.CUSTOMER_NOT_FOUND + " ";
                    isValid = false;
                }
            }
            return isValid;
        }

        private bool ValidateGetJobsBillToNumberParameter(string billToNumber)
        {
            bool isValid = true;

            if (!string.IsNullOrEmpty(billToNumber))
            {
                // The bill-to number is checked with the same customer-existence lookup as the
                // customer number but reports BILLTO_NOT_FOUND, so the caller can tell which field
                // was wrong.
                if (!CustomerUtils.CustomerExists(billToNumber))
                {
                    _jobsStatusDescription += Resources.ResErrors.BILLTO_NOT_FOUND + " ";
                    isValid = false;
                }
            }
            return isValid;
        }

        private bool ValidateGetJobsJobNumberParameter(string jobNumber)
        {
            bool isValid = true;

            if (!string.IsNullOrEmpty(jobNumber))
            {
                // Checked only when a job number is given. An unknown job adds JOB_NOT_FOUND.
                if (!CustomerUtils.JobExists(jobNumber))
                {
                    _jobsStatusDescription += Resources.ResErrors.JOB_NOT_FOUND + " ";
                    isValid = false;
                }
            }
            return isValid;
        }

        private bool ValidateGetJobsActiveParameter(string active)
        {
            bool isValid = true;

            if (!string.IsNullOrEmpty(active))
            {
                // Any casing of "true" or "false" passes; other non-empty text adds
                // INVALID_ACTIVE_FLAG.
                if (active.ToLower() != "true" && active.ToLower() != "false")
                {
                    _jobsStatusDescription += Resources.ResErrors.INVALID_ACTIVE_FLAG + " ";
                    isValid = false;
                }
            }
            return isValid;
        }

        private bool ValidateGetJobsDateParameter(string date, string label)
        {
            bool isValid = true;

            DateTime theDate;

            // Each of the seven job date filters goes through this method. An empty value passes;
            // an unparsable one adds INVALID_DATE with its label.
            if (!string.IsNullOrEmpty(date))
            {
                if (!DateTime.TryParse(date, out theDate))
                {
                    _jobsStatusDescription += Resources.ResErrors.INVALID_DATE + " (" + label + ") ";
                    isValid = false;
                }
            }
            return isValid;
        }

        /// <summary>
        /// Builds the SUCCESS response from CustomerUtils.GetJobs and sets RecordCount from the
        /// size of the returned list.
        /// </summary>
        private void BuildJobs(SyviZo.Filters.JobFilters filters)
        {
            JobsResponse jobsResponse = new JobsResponse
            {
                AdditionalParameters = null,
                Status = Resources.ResStrings.SUCCESS,
                StatusDescription = string.Empty,
                Jobs = CustomerUtils.GetJobs(filters)
            };
            jobsResponse.RecordCount = jobsResponse.Jobs.Count;


            _jobs.Add(jobsResponse);
        }

        /// <summary>
        /// Unlike the filter-based operations, the equipment number is mandatory here. After
        /// validation, the number is turned into an internal ID before the open calls are fetched.
        /// </summary>
        public OpenServiceCallsByEquipment GetOpenServiceCallsByEquipment(
            string pgmid, 
            string userid, 
            string password, 
            string dataBaseInstance,
            string equipmentNumber, 
            List<KeyValuePair<string, string>> additionalParameters)
        {
            string dataBaseInstanceToPass =
                string.IsNullOrWhiteSpace(dataBaseInstance)
                    ? ConfigurationManager.AppSettings.Get("DefaultDataBaseInstance")
                    : dataBaseInstance;

            try
            {
                AuthInfo authInfo = new AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceToPass,
                    Password = password,
                    Version = "8.5.0",
                };

                // Rights are checked before the equipment lookups in the validator touch the
                // database.
                DBUtils.ValidateRights(authInfo, "GetOpenServiceCallsByEquipment", (int)DBUtils.RightsCode.ViewRights, true);


                // On failure, the response carries _openServiceCallsByEquipmentStatusDescription,
                // which holds either the required message or the not-found message.
                if (!ValidateGetOpenServiceCallsByEquipmentParameters(equipmentNumber))
                {
                    OpenServiceCallsByEquipmentResponse openServiceCallsByEquipmentResponse = new OpenServiceCallsByEquipmentResponse
                    {
                        Status = Resources.ResStrings.FAILURE,
                        StatusDescription = _openServiceCallsByEquipmentStatusDescription
                    };

                    _openServiceCallsByEquipment.Add(openServiceCallsByEquipmentResponse);

                    // The finally block still closes the connection after this early return.
                    return _openServiceCallsByEquipment;
                }
                else
                {
                    // Resolves the validated equipment number to its ID. The arguments name a
                    // table, an ID column and a number column, and are used as they stand.
                    var equipmentId = Utils.getIDFromNumber(@"SCEquipments", @"EquipmentID", @"EquipmentNumber", equipmentNumber);
                    // The ID, not the number, is what ServiceUtils uses to fetch the calls.
                    BuildOpenServiceCallsByEquipment(equipmentId);
                }
            }
            catch (Exception ex)
            {
                // Logs the message and turns it into a FAILURE response instead of rethrowing.
                _oLog.Debug(ex.Message);
                OpenServiceCallsByEquipmentResponse  openServiceCallsByEquipmentResponse = new OpenServiceCallsByEquipmentResponse
                {
                    Status = Resources.ResStrings.FAILURE,
                    StatusDescription = ex.Message
                };

                _openServiceCallsByEquipment.Add(openServiceCallsByEquipmentResponse);
            }
            finally
            {
                // Closes the connection whether the calls were built, validation failed, or an
                // exception was caught.
                DBUtils.CloseConnection();
            }

            return _openServiceCallsByEquipment;
        }

        /// <summary>
        /// Fetches the open calls for one equipment ID and wraps them in a SUCCESS response.
        /// </summary>
        private void BuildOpenServiceCallsByEquipment(int equipmentId)
        {
            var serviceCalls = ServiceUtils.GetOpenServiceCallsByEquipment(equipmentId);

            // RecordCount counts the entries in serviceCalls.Calls, while the whole serviceCalls
            // object is returned as ServiceCalls.
            var openServiceCallsByEquipmentResponse = new OpenServiceCallsByEquipmentResponse
                {
                    AdditionalParameters = null,
                    Status = Resources.ResStrings.SUCCESS,
                    StatusDescription = string.Empty,
                    RecordCount = serviceCalls.Calls.Count,
                    ServiceCalls = serviceCalls
                };


            _openServiceCallsByEquipment.Add(openServiceCallsByEquipmentResponse);
        }

        /// <summary>
        /// Holds a single check, but follows the same list-based pattern and resets the description
        /// first.
        /// </summary>
        private bool ValidateGetOpenServiceCallsByEquipmentParameters(string equipmentNumber)
        {
            var isValid = new List<bool>();
            _openServiceCallsByEquipmentStatusDescription = string.Empty;

            isValid.Add(ValidateGetOpenServiceCallsByEquipmentEquipmentParameter(equipmentNumber));

            return !isValid.Contains(false);
        }

        private bool ValidateGetOpenServiceCallsByEquipmentEquipmentParameter(string equipmentNumber)
        {
            bool isValid = true;

            // Whitespace-only input counts as missing. Because of the else-if, the existence
            // lookup runs only for a non-blank number, so at most one message is added.
            if (string.IsNullOrWhiteSpace(equipmentNumber))
            {
                _openServiceCallsByEquipmentStatusDescription += Resources.ResErrors.EQUIPMENT_NUMBER_IS_REQUIRED + " ";
                isValid = false;
            }
            else if (!ServiceUtils.EquipmentNumberExists(equipmentNumber))
            {
                _openServiceCallsByEquipmentStatusDescription += Resources.ResErrors.EQUIPMENT_NUMBER_NOT_FOUND + " ";
                isValid = false;
            }
            
            return isValid;
        }

        /// <summary>
        /// Only the customer number, page size and current page are validated. The start and end
        /// dates and the three include flags pass to the query unchecked.
        /// </summary>
        public CustomerServiceCallsByDate GetCustomerServiceCallsByDate(
            string pgmid, 
            string userid, 
            string password, 
            string dataBaseInstance,
            string customerNumber, 
            DateTime startDate, 
            DateTime endDate, 
            bool includeOpen, 
            bool includeClosed, 
            bool includeDetail, 
            int pageSize, 
            int currentPage, 
            List<KeyValuePair<string, string>> additionalParameters)
        {
            string dataBaseInstanceToPass =
                string.IsNullOrWhiteSpace(dataBaseInstance)
                    ? ConfigurationManager.AppSettings.Get("DefaultDataBaseInstance")
                    : dataBaseInstance;

            try
            {
                AuthInfo authInfo = new AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceToPass,
                    Password = password,
                    Version = "8.5.0",
                };

                // Rights are checked before the customer lookup and the paging checks.
                DBUtils.ValidateRights(authInfo, "GetCustomerServiceCallsByDate", (int)DBUtils.RightsCode.ViewRights, true);


                // All three checks run, so a blank customer number with pageSize 0 and currentPage
                // 0 reports three messages.
                if (!ValidateGetCustomerServiceCallsByDateParameters(customerNumber, pageSize, currentPage))
                {
                    CustomerServiceCallsByDateResponse customerServiceCallsByDateResponse = new CustomerServiceCallsByDateResponse
                    {
                        Status = Resources.ResStrings.FAILURE,
                        StatusDescription = _customerServiceCallsByDateStatusDescription
                    };

                    _customerServiceCallsByDate.Add(customerServiceCallsByDateResponse);

                    return _customerServiceCallsByDate;
                }
                else
                {
                    // The validated customer number is converted to an ID before the query,
                    // because the build helper takes the ID.
                    var customerId = CustomerUtils.GetCustomerId(customerNumber);
                    // The argument order differs from this method's own parameter order: the
                    // paging values come before the three include flags.
                    BuildCustomerServiceCallDetailsByDate(customerId, startDate, endDate, pageSize, currentPage, includeOpen, includeClosed, includeDetail);
                }
            }
            catch (Exception ex)
            {
                // Logs the exception message, then reports it in a FAILURE response.
                _oLog.Debug(ex.Message);
                CustomerServiceCallsByDateResponse customerServiceCallsByDateResponse = new CustomerServiceCallsByDateResponse
                {
                    Status = Resources.ResStrings.FAILURE,
                    StatusDescription = ex.Message
                };

                _customerServiceCallsByDate.Add(customerServiceCallsByDateResponse);
            }
            finally
            {
                // Closes the connection on every path through the try block.
                DBUtils.CloseConnection();
            }

            return _customerServiceCallsByDate;
        }

        /// <summary>
        /// Only includeOpen and includeClosed reach the query; includeDetail just decides whether
        /// the rows are grouped into the response. The fetched rows are kept in the _callDetails
        /// field.
        /// </summary>
        private void BuildCustomerServiceCallDetailsByDate(int customerID, DateTime startdate, DateTime enddate,  
            int pageSize, int pageCurrent, bool includeOpen, bool includeClosed, bool includeDetail)
        {
            _callDetails = ServiceUtils.GetCustomerServiceCallsByDate(customerID, startdate, enddate, pageSize, pageCurrent, includeOpen, includeClosed);
            // Distinct keeps one entry per work order number, so each work order group below is built
            // once even when several calls share it. The order of the groups follows the first
            // time each key appears in the query result.
            IEnumerable<string> pkNumbers = _callDetails.Select(p => p.WorkOrderNumber).Distinct();

            // RecordCount comes from the RecordCount value on the first row, not from the number
            // of rows returned. For example, three rows each carrying RecordCount 40 give 40, and
            // an empty result gives 0 without reading a row.
            var customerServiceCallsByDateResponse = new CustomerServiceCallsByDateResponse
            {
                AdditionalParameters = null,
                Status = Resources.ResStrings.SUCCESS,
                StatusDescription = string.Empty,
                RecordCount = _callDetails.Count == 0 ? 0 : _callDetails[0].RecordCount,
                CustomerServiceCallWorkOrderArray = new CustomerServiceCallWorkOrderArray()
            };

            // we want to let the user choose if they are pulling the Call details or the anticipated workorders, etc.
            if (includeDetail)
            {
                foreach (var parentKeyNumber in pkNumbers)
                {
                    // Copied into a local so the Where filter below compares against a variable
                    // scoped to this iteration.
                    var wkNumber = parentKeyNumber;

                    // Each group starts with an empty list that is filled from the rows matching
                    // its work order number.
                    CustomerServiceCallWorkOrdersByDate callCaseDetails = 
                        new CustomerServiceCallWorkOrdersByDate
                            {
                                AdditionalParameters = null,
                                WorkOrderNumber = wkNumber,
                                CustomerServiceCallsByDate = new List<CustomerServiceCallByDate>()
                            };

                    // This rescans every row for each work order number, so the work is rows times
                    // distinct keys. For example, 50 rows across 10 work orders make 500
                    // comparisons.
                    foreach (var customerServiceCallByDate in _callDetails.Where(p => p.WorkOrderNumber == wkNumber))
                    {
                        // Copies the call's fields into a response row. The per-row RecordCount
                        // from the query is not carried over; it is used only for the total above.
                        var srvCallSrvcInvRow = new CustomerServiceCallByDate
                        {
                            AdditionalParameters = null,
                            ServiceCallNumber = customerServiceCallByDate.ServiceCallNumber,
                            ServiceCallStatus = customerServiceCallByDate.ServiceCallStatus,
                            CallCreationDate = customerServiceCallByDate.CallCreationDate,
                            EquipmentNumber = customerServiceCallByDate.EquipmentNumber,
                            ItemNumber = customerServiceCallByDate.ItemNumber,
                            CustomerNumber = customerServiceCallByDate.CustomerNumber,
                            ContactCaller = customerServiceCallByDate.ContactCaller,
                            CallDescription = customerServiceCallByDate.CallDescription,
                            CallType = customerServiceCallByDate.CallType,
                            Technician = customerServiceCallByDate.Technician,
                            LastUpdate = customerServiceCallByDate.LastUpdate
                        };

                        callCaseDetails.CustomerServiceCallsByDate.Add(srvCallSrvcInvRow);
                    }
                    // Groups are added in the same order as the distinct keys.
                    customerServiceCallsByDateResponse.CustomerServiceCallWorkOrderArray.Add(callCaseDetails);

                }
            }
            // Added whether or not includeDetail is set. With includeDetail false, the response
            // holds the total and an empty work order array.
            _customerServiceCallsByDate.Add(customerServiceCallsByDateResponse);
        }


        /// <summary>
        /// Resets the description, then runs the customer, page-size and current-page checks
        /// without short-circuiting.
        /// </summary>
        private bool ValidateGetCustomerServiceCallsByDateParameters(string customerNumber, int pageSize, int pageCurrent)
        {
            var isValid = new List<bool>();
            _customerServiceCallsByDateStatusDescription = string.Empty;

            isValid.Add(ValidateGetCustomerServiceCallsByDateCustomerParameter(customerNumber));
            isValid.Add(ValidateGetCustomerServiceCallsByDatePageSizeParameter(pageSize));
            isValid.Add(ValidateGetCustomerServiceCallsByDatePageCurrentParameter(pageCurrent));

            return !isValid.Contains(false);
        }

        private bool ValidateGetCustomerServiceCallsByDateCustomerParameter(string customerNumber)
        {
            bool isValid = true;

            // A blank number adds CUSTOMER_NUMBER_IS_REQUIRED, and the else-if skips the existence
            // lookup.
            if (string.IsNullOrWhiteSpace(customerNumber))
            {
                _customerServiceCallsByDateStatusDescription += Resources.ResErrors.CUSTOMER_NUMBER_IS_REQUIRED + " ";
                isValid = false;
            }
            else if (!CustomerUtils.CustomerExists(customerNumber))
            {
                _customerServiceCallsByDateStatusDescription += Resources.ResErrors.CUSTOMER_NOT_FOUND + " ";
                isValid = false;
            }

            return isValid;
        }

        private bool ValidateGetCustomerServiceCallsByDatePageSizeParameter(int pageSize)
        {
            bool isValid = true;

            // Zero and negative sizes are rejected; for example, pageSize 0 adds
            // PAGE_SIZE_INVALID. Any positive value passes, with no upper bound checked here.
            if (pageSize <= 0)
            {
                _customerServiceCallsByDateStatusDescription += Resources.ResErrors.PAGE_SIZE_INVALID + " ";
                isValid = false;
            }

            return isValid;
        }

        private bool ValidateGetCustomerServiceCallsByDatePageCurrentParameter(int pageCurrent)
        {
            bool isValid = true;

            // Page numbers start at 1 here, so 0 or a negative value adds CURRENT_PAGE_INVALID.
            if (pageCurrent <= 0)
            {
                _customerServiceCallsByDateStatusDescription += Resources.ResErrors.CURRENT_PAGE_INVALID + " ";
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Requires both a customer number and a contact number, checks that each exists and that
        /// the contact belongs to that customer, then returns one contact's details in the
        /// _customerContactDetails collection.
        /// </summary>
        public CustomerContactDetails GetCustomerContactDetails(
            string pgmid, 
            string userid, 
            string password, 
            string dataBaseInstance,
            string contactNumber, 
            string customerNumber, 
            List<KeyValuePair<string, string>> additionalParameters)
        {
            string dataBaseInstanceToPass =
                string.IsNullOrWhiteSpace(dataBaseInstance)
                    ? ConfigurationManager.AppSettings.Get("DefaultDataBaseInstance")
                    : dataBaseInstance;

            try
            {
                // PartnerToken is set to null explicitly; the other fields match the other
                // operations.
                AuthInfo authInfo = new AuthInfo
                {
                    User = userid,
                    Password = password,
                    CompanyID = dataBaseInstanceToPass,
                    Version = "8.5.0",
                    PartnerToken = null
                };


                DBUtils.ValidateRights(authInfo, "GetCustomerContactDetails", (int)DBUtils.RightsCode.ViewRights, true);

                // On failure, every message from the three checks is returned together in one
                // FAILURE response.
                if (!ValidateGetCustomerContactDetailsParameters(customerNumber, contactNumber))
                {
                    CustomerContactDetailResponse customerContactDetailResponse = new CustomerContactDetailResponse
                    {
                        Status = Resources.ResStrings.FAILURE,
                        StatusDescription = _customerContactDetailsStatusDescription
                    };

                    _customerContactDetails.Add(customerContactDetailResponse);

                    return _customerContactDetails;
                }
                else
                {
                    // Both numbers are resolved to IDs separately before the detail lookup.
                    var customerId = CustomerUtils.GetCustomerId(customerNumber);
                    var contactId = CustomerUtils.GetContactId(contactNumber);
                    BuildCustomerContactDetails(customerId,contactId);
                }
            }
            catch (Exception ex)
            {
                // Logs the exception message and reports it in a FAILURE response.
                _oLog.Debug(ex.Message);
                CustomerContactDetailResponse customerContactDetailResponse = new CustomerContactDetailResponse
                {
                    Status = Resources.ResStrings.FAILURE,
                    StatusDescription = ex.Message
                };

                _customerContactDetails.Add(customerContactDetailResponse);
            }
            finally
            {
                // Closes the connection after success, validation failure or an exception.
                DBUtils.CloseConnection();
            }

            return _customerContactDetails;
        }

        /// <summary>
        /// Looks up the contact by customer ID and contact ID, then copies it field by field into a
        /// CustomerContactDetail inside a SUCCESS response.
        /// </summary>
        private void BuildCustomerContactDetails(int customerId, int contactId)
        {
            var contactDetails = CustomerUtils.GetCustomerContactDetails(customerId,contactId);
            // If the lookup returned null, these property reads would throw, and
            // GetCustomerContactDetails would report the exception.
            var customerContactDetails = new CustomerContactDetail()
                {
                    AdditionalParameters = null,
                    ContactNumber = contactDetails.ContactNumber,
                    CustomerNumber = contactDetails.CustomerNumber,
                    FirstName = contactDetails.FirstName,
                    LastName = contactDetails.LastName,
                    PrefName = contactDetails.PrefName,
                    PrefFullName = contactDetails.PrefFullName,
                    Attn = contactDetails.Attn,
                    Address = contactDetails.Address,
                    City = contactDetails.City,
                    State = contactDetails.State,
                    Zip = contactDetails.Zip,
                    Country = contactDetails.Country,
                    Phone1 = contactDetails.Phone1,
                    Phone2 = contactDetails.Phone2,
                    Email = contactDetails.Email,
                    Fax = contactDetails.Fax,
                    SalesRep = contactDetails.SalesRep,
                    PreferredContactMethod = contactDetails.PreferredContactMethod,
                    EmailType = contactDetails.EmailType,
                    ContactType = contactDetails.ContactType,
                    IncludeMeterInstructions = contactDetails.IncludeMeterInstructions,
                    IncludeEquipmentLocationRemarks = contactDetails.IncludeEquipmentLocationRemarks,
                    EinfoEnabled = contactDetails.EinfoEnabled
                };

                var customerContactDetailResponse = new CustomerContactDetailResponse
                {
                    AdditionalParameters = null,
                    Status = Resources.ResStrings.SUCCESS,
                    StatusDescription = string.Empty,
                    CustomerContactDetail = customerContactDetails
                };

                _customerContactDetails.Add(customerContactDetailResponse);
        }


        private bool ValidateGetCustomerContactDetailsParameters(string customerNumber, string contactNumber)
        {
            var isValid = new List<bool>();
            _customerContactDetailsStatusDescription = string.Empty;

            isValid.Add(ValidateGetCustomerContactDetailsCustomerParameter(customerNumber));
            isValid.Add(ValidateGetCustomerContactDetailsContactParameter(contactNumber));
            // Runs whatever the first two checks found. Its message can therefore appear alongside
            // a required or not-found message for either number.
            isValid.Add(ValidateCustomerContactDetailsCustomerContactParameter(customerNumber, contactNumber));

            return !isValid.Contains(false);
        }

        private bool ValidateGetCustomerContactDetailsCustomerParameter(string customerNumber)
        {
            bool isValid = true;

            // A blank customer number skips the existence lookup and adds the required message
            // instead.
            if (string.IsNullOrWhiteSpace(customerNumber))
            {
                _customerContactDetailsStatusDescription += Resources.ResErrors.CUSTOMER_NUMBER_IS_REQUIRED + " ";
                isValid = false;
            }
            else if (!CustomerUtils.CustomerExists(customerNumber))
            {
                _customerContactDetailsStatusDescription += Resources.ResErrors.CUSTOMER_NOT_FOUND + " ";
                isValid = false;
            }

            return isValid;
        }

        private bool ValidateGetCustomerContactDetailsContactParameter(string contactNumber)
        {
            bool isValid = true;

            // The same two-step check as for the customer: first non-blank, then existence through
            // ContactExists.
            if (string.IsNullOrWhiteSpace(contactNumber))
            {
                _customerContactDetailsStatusDescription += Resources.ResErrors.CONTACT_NUMBER_IS_REQUIRED + " ";
                isValid = false;
            }
            else if (!CustomerUtils.ContactExists(contactNumber))
            {
                _customerContactDetailsStatusDescription += Resources.ResErrors.CONTACT_NOT_FOUND + " ";
                isValid = false;
            }

            return isValid;
        }

        private bool ValidateCustomerContactDetailsCustomerContactParameter(string customerNumber, string contactNumber)
        {
            bool isValid = true;

            // Checks the pairing of customer and contact, and adds CUSTOMER_CONTACT_NOT_FOUND when
            // the lookup reports no match.
            if (!CustomerUtils.CustomerContactExists(customerNumber,contactNumber))
            {
                _customerContactDetailsStatusDescription += Resources.ResErrors.CUSTOMER_CONTACT_NOT_FOUND + " ";
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Returns a new GetCustomerDetailExt object instead of a shared collection. With no
        /// finally block, each exit closes the connection itself before returning.
        /// </summary>
        public GetCustomerDetailExt GetCustomerDetailExt(
            string pgmid, 
            string userid, 
            string password, 
            string dataBaseInstance,
            string customerNumber, 
            List<KeyValuePair<string, string>> additionalParameters)
        {
            string dataBaseInstanceToPass =
                string.IsNullOrWhiteSpace(dataBaseInstance)
                    ? ConfigurationManager.AppSettings.Get("DefaultDataBaseInstance")
                    : dataBaseInstance;

            // Created before the try block so both catch blocks can set its status, and so it is
            // the object returned on every path.
            GetCustomerDetailExt getCustomerDetailExt = new GetCustomerDetailExt();

            try
            {
                AuthInfo authInfo = new AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceToPass,
                    Password = password,
                    Version = "8.5.0",
                };

                // An exception from the rights check goes to the general catch block, which
                // records it and closes the connection.
                DBUtils.ValidateRights(authInfo, "GetCustomerDetailExt", (int)DBUtils.RightsCode.ViewRights, true);

                // A blank customer number returns before the number check runs. This path closes
                // the connection before returning.
                if (string.IsNullOrWhiteSpace(customerNumber))
                {
                    getCustomerDetailExt._Status = Resources.ResStrings.FAILURE;
                    // Only the status fields are set; the customer fields stay at whatever the
                    // constructor gave them.
                    getCustomerDetailExt._StatusDescription = ResErrors.CUSTOMER_NUMBER_REQUIRED;

                    DBUtils.CloseConnection();
                    return getCustomerDetailExt;
                }

                if (!string.IsNullOrWhiteSpace(customerNumber))
                {
                    // An invalid number also returns early, closing the connection first.
                    if (!CustomerUtils.ValidateCustomerNumber(customerNumber))
                    {
                        getCustomerDetailExt._Status = Resources.ResStrings.FAILURE;
                        getCustomerDetailExt._StatusDescription = ResErrors.INVALID_CUSTOMER;

                        DBUtils.CloseConnection();
                        return getCustomerDetailExt;
                    }
                }

                // Reached only after validation succeeds. The number itself, not an ID, is passed
                // to the lookup.
                var customerDetailExt = CustomerUtils.GetCustomerDetailExt(customerNumber);

                // Copies each customer field from the lookup result onto the underscore-prefixed
                // fields of the returned object.
                getCustomerDetailExt._Number = customerDetailExt.Number;
                getCustomerDetailExt._Name = customerDetailExt.Name;
                getCustomerDetailExt._Address = customerDetailExt.Address;
                getCustomerDetailExt._City = customerDetailExt.City;
                getCustomerDetailExt._Zip = customerDetailExt.Zip;
                getCustomerDetailExt._Country = customerDetailExt.Country;
                getCustomerDetailExt._Phone = customerDetailExt.Phone;
                getCustomerDetailExt._Fax = customerDetailExt.Fax;
                getCustomerDetailExt._Attention = customerDetailExt.Attention;
                getCustomerDetailExt._Email = customerDetailExt.Email;
                getCustomerDetailExt._Website = customerDetailExt.Website;
                getCustomerDetailExt._BillToCustomerNumber = customerDetailExt.BillToCustomerNumber;
                getCustomerDetailExt._CustomerTypeCode = customerDetailExt.CustomerTypeCode;
                getCustomerDetailExt._CustomerTypeDescription = customerDetailExt.CustomerTypeDescription;
                getCustomerDetailExt._CreditLimit = customerDetailExt.CreditLimit;
                getCustomerDetailExt._EIN = customerDetailExt.EIN;
                getCustomerDetailExt._TaxCode = customerDetailExt.TaxCode;
                getCustomerDetailExt._TaxCodeDescription = customerDetailExt.TaxCodeDescription;
                getCustomerDetailExt._TaxExempt = customerDetailExt.TaxExempt;
                getCustomerDetailExt._TaxNumber = customerDetailExt.TaxNumber;
                getCustomerDetailExt._ShipMethodCode = customerDetailExt.ShipMethodCode;
                getCustomerDetailExt._ShipMethodDescription = customerDetailExt.ShipMethodDescription;
                getCustomerDetailExt._PriceLevelCode = customerDetailExt.PriceLevelCode;
                getCustomerDetailExt._PriceLevelDescription = customerDetailExt.PriceLevelDescription;
                getCustomerDetailExt._SLACode = customerDetailExt.SLACode;
                getCustomerDetailExt._SLADescription = customerDetailExt.SLADescription;
                getCustomerDetailExt._OnHoldCode = customerDetailExt.OnHoldCode;
                getCustomerDetailExt._OnHoldDescription = customerDetailExt.OnHoldDescription;
                getCustomerDetailExt._IsActive = customerDetailExt.IsActive;
                getCustomerDetailExt._SalesRepNumber = customerDetailExt.SalesRepNumber;
                getCustomerDetailExt._SalesRepName = customerDetailExt.SalesRepName;
                getCustomerDetailExt._SalesRepEmail = customerDetailExt.SalesRepEmail;
                getCustomerDetailExt._TechnicianNumber = customerDetailExt.TechnicianNumber;
                getCustomerDetailExt._TechnicianName = customerDetailExt.TechnicianName;
                getCustomerDetailExt._TechnicianEmail = customerDetailExt.TechnicianEmail;
                getCustomerDetailExt._State = customerDetailExt.State;
                
                // SUCCESS is set only after all fields have been copied. An exception during the
                // copy leaves FAILURE from a catch block instead.
                getCustomerDetailExt._Status = Resources.ResStrings.SUCCESS;
                getCustomerDetailExt._StatusDescription = string.Empty;

                // Copies only the name and number of each contact and adds them to the _Contact
                // list on the result.
                foreach (var _contact in customerDetailExt.Contact)
                {
                    var _custContact = new CustomerContacts()
                    {
                        ContactName = _contact.ContactName,
                        ContactNumber = _contact.ContactNumber
                    };

                    getCustomerDetailExt._Contact.Add(_custContact);
                }
                // Closes the connection on the success path, since there is no finally block to do
                // it.
                DBUtils.CloseConnection();
            }
            catch (InvalidOperationException ex)
            {
                // Handled the same way as the general catch block below: FAILURE with the message,
                // a debug log, and closing the connection.
                getCustomerDetailExt._Status = Resources.ResStrings.FAILURE;
                getCustomerDetailExt._StatusDescription = ex.Message;
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
            }
            catch (Exception ex)
            {
                // Any other exception is recorded the same way. Fields already copied before the
                // exception stay on the returned object.
                getCustomerDetailExt._Status = Resources.ResStrings.FAILURE;
                getCustomerDetailExt._StatusDescription = ex.Message;
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
            }

            // Returns the single result object, which holds either the full customer detail with
            // SUCCESS or a FAILURE status and description.
            return getCustomerDetailExt;
	    }

        #endregion
    }
}
