/*
 * Implements six read operations of the service class. Four fetch a single invoice of one kind by
 * number, one lists a customer's invoices over a date window, and one lists every SC lease code
 * straight from the SCLeaseCodes table. Each public method takes the company from the caller or
 * from the DefaultDataBaseInstance app setting and checks view rights with DBUtils.ValidateRights.
 * The validated operations then run a validator chain that appends messages to a per-operation
 * description field, and only when the chain passes does a Build method ask ARUtils for the data.
 * Results are added to a per-operation field that the public method returns, so validators,
 * builders and entry points share that state and must run in this order. The invoice operations
 * turn any exception into a FAILURE entry, while the lease code listing logs and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using DG.DB;
using SolmeNo;
using SolmeNo.Resources;
using log4net;
using System.Configuration;
using DG.EA.BL;
using System.Management;

namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {
        #region GetContractInvoice

        /// <summary>
        /// Adds exactly one entry to the shared _contractInvoice field and returns that field. The
        /// entry is one of three: a FAILURE entry with the joined validation messages, a FAILURE
        /// entry with an exception message, or the SUCCESS entry built by BuildContractInvoice.
        /// </summary>
        public ContractInvoice GetContractInvoice(string pgmid, string userid, string password, string dataBaseInstance,
                                                  string invoiceNumber, string invoiceMessageName1, string invoiceMessageName2, 
                                                  List<KeyValuePair<string, string>> additionalParameters)
        {
            // A null, empty or whitespace-only instance falls back to the DefaultDataBaseInstance
            // app setting, so callers may leave it out.
            string companyId = string.IsNullOrWhiteSpace(dataBaseInstance)
                                   ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                                   : dataBaseInstance;
            try
            {
                // The credentials and the chosen company travel together in AuthInfo for the
                // rights check; the version string is passed exactly as written.
                var info = new AuthInfo
                {
                    User = userid,
                    CompanyID = companyId,
                    Password = password,
                    Version = "8.5.0"
                };
                // Runs before any parameter check, so a caller without view rights never reaches
                // the invoice and message lookups below. If it throws, the catch block turns that
                // into a FAILURE entry.
                DBUtils.ValidateRights(info, "GetContractInvoice", (int)DBUtils.RightsCode.ViewRights, true);

                // All three checks run even when an earlier one fails, so one response can report
                // every problem in the request at once.
                bool paramValidationFlag = ValidateGetContractInvoiceParameters(invoiceNumber, invoiceMessageName1, invoiceMessageName2);

                if (!paramValidationFlag)
                {
                    // The validators rebuilt the description during this call, so it holds only
                    // this request's messages, each followed by a space.
                    ContractInvoiceResponse contractInvoice = new ContractInvoiceResponse
                    {
                        Status = ResStrings.FAILURE,
                        StatusDescription = _contractInvoiceStatusDescription
                    };

                    _contractInvoice.Add(contractInvoice);
                }
                else
                    BuildContractInvoice(invoiceNumber, invoiceMessageName1, invoiceMessageName2);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, at Debug level; the stack trace is not
                // written.
                _oLog.Debug(ex.Message);
                // Exceptions from the rights check, the lookups or ARUtils all end up here, so the
                // caller gets a FAILURE status with the raw exception text instead of a service
                // fault.
                ContractInvoiceResponse contractInvoice = new ContractInvoiceResponse
                {
                    Status = ResStrings.FAILURE,
                    StatusDescription = ex.Message
                };
                _contractInvoice.Add(contractInvoice);
            }
            finally
            {
                // Runs on every path (success, validation failure, exception) after the response
                // entry has been added.
                DBUtils.CloseConnection();
            }
            return _contractInvoice;
        }

        /// <summary>
        /// Called only after every validator passed, so invoiceNumber names an existing invoice and
        /// each non-blank message name resolved to an ID.
        /// </summary>
        private void BuildContractInvoice(string invoiceNumber, string invoiceMessageName1, string invoiceMessageName2)
        {
            // The message names reach ARUtils as the caller's strings, not as the IDs found during
            // validation.
            ContractInvoiceResponse contractInvoice = new ContractInvoiceResponse
            {
                AdditionalParameters = null,
                Status = ResStrings.SUCCESS,
                StatusDescription = string.Empty,
                ContractInvoice = ARUtils.GetContractInvoiceResponse(invoiceNumber, invoiceMessageName1, invoiceMessageName2)

            };

            _contractInvoice.Add(contractInvoice);

        }

        /// <summary>
        /// Clears the shared description first so that messages from an earlier call on this
        /// instance do not carry into this one. Returns true only when no entry in the list is
        /// false.
        /// </summary>
        private bool ValidateGetContractInvoiceParameters(string invoiceNumber, string invoiceMessageName1, string invoiceMessageName2)
        {
            List<bool> validations = new List<bool>();

            _contractInvoiceStatusDescription = string.Empty;

            validations.Add(ValidateGetContractInvoiceInvoiceNumberParameter(invoiceNumber));
            validations.Add(ValidateGetContractInvoiceInvoiceMessageName1Parameters(invoiceMessageName1));
            validations.Add(ValidateGetContractInvoiceInvoiceMessageName2Parameters(invoiceMessageName2));            

            // Example: a blank invoice number and an unknown second message name give [false,
            // true, false]. This returns false, and the description then holds two messages.
            return !validations.Contains(false);

        }

        /// <summary>
        /// Message names are optional: a null or whitespace name passes without a lookup.
        /// </summary>
        private bool ValidateGetContractInvoiceInvoiceMessageName1Parameters(string invoiceMessageName1)
        {
            bool paramValidationFlag = true;
            if (!string.IsNullOrWhiteSpace(invoiceMessageName1))
            {
                // Looks up MessageID in SHMessages by MessageName; an ID of 0 counts as no such
                // message.
                var messageId = Utils.getIDFromNumber("SHMessages", "MessageID", "MessageName", invoiceMessageName1);

                if (messageId == 0)
                {
                    // The resource text carries an [[InvoiceMessage]] token that is replaced with
                    // the name the caller sent. A trailing space separates this message from the
                    // next one.
                    _contractInvoiceStatusDescription = _contractInvoiceStatusDescription + ResErrors.INVOICE_MESSAGE_NOT_FOUND.Replace("[[InvoiceMessage]]", invoiceMessageName1) + " ";
                    paramValidationFlag = false;
                }
            }

            return paramValidationFlag;
        }


        /// <summary>
        /// Same rule as the first message name, checked on its own so that each unknown name
        /// produces its own message.
        /// </summary>
        private bool ValidateGetContractInvoiceInvoiceMessageName2Parameters(string invoiceMessageName2)
        {
            bool paramValidationFlag = true;
            if (!string.IsNullOrWhiteSpace(invoiceMessageName2))
            {
                var messageId = Utils.getIDFromNumber("SHMessages", "MessageID", "MessageName", invoiceMessageName2);

                if (messageId == 0)
                {
                    _contractInvoiceStatusDescription = _contractInvoiceStatusDescription + ResErrors.INVOICE_MESSAGE_NOT_FOUND.Replace("[[InvoiceMessage]]", invoiceMessageName2) + " ";
                    paramValidationFlag = false;
                }
            }

            return paramValidationFlag;
        }

        /// <summary>
        /// Unlike the message names, the invoice number is required.
        /// </summary>
        private bool ValidateGetContractInvoiceInvoiceNumberParameter(string invoiceNumber)
        {
            bool paramValidationFlag = true;
          
            if (string.IsNullOrWhiteSpace(invoiceNumber))
            {
                // A missing number skips the lookup, so the response never also reports a blank
                // number as not found.
                _contractInvoiceStatusDescription = _contractInvoiceStatusDescription + ResErrors.INVOICE_NUMBER_IS_REQUIRED + " ";
                paramValidationFlag = false;
            }
            else
            {
                // A result of 0 from GetIdForNumber means the number matched no invoice.
                var invoiceId = CoARInvoice.GetIdForNumber(invoiceNumber);
                if (!string.IsNullOrEmpty(invoiceNumber) && invoiceId == 0)
                {
                    // This resource is filled with string.Format using the invoice number, not
                    // with the token replacement the message-name text uses.
                    var invoice = string.Format(ResErrors.INVOICE_NOT_FOUND, invoiceNumber);
                    _contractInvoiceStatusDescription = _contractInvoiceStatusDescription + invoice+" ";
                    paramValidationFlag = false;
                }
            }
            return paramValidationFlag;
        }

        /// <summary>
        /// Rejects a from/to window whose end comes before its start or whose span is longer than
        /// 365 days, and appends the matching message to the contract description.
        /// </summary>
        private bool ValidateGetContractInvoiceDateParameters(DateTime? fromDate, DateTime? toDate)
        {
            bool paramValidationFlag = true;
            // A comparison between nullable DateTimes is false when either side is null, so a
            // missing bound skips this branch and the next one.
            if (toDate < fromDate)
            {
                _contractInvoiceStatusDescription = _contractInvoiceStatusDescription + ResErrors.INVALID_DATE_RANGE + " ";
                paramValidationFlag = false;
            }
            else if (fromDate != null && toDate != null)
            {
                // Reached only when the end is on or after the start. A span of exactly 365 days
                // passes, while 365 days and 12 hours (TotalDays 365.5) fails.
                if (Math.Abs((Convert.ToDateTime(fromDate) - Convert.ToDateTime(toDate)).TotalDays) > 365)
                {
                    _contractInvoiceStatusDescription = _contractInvoiceStatusDescription + ResErrors.MAX_SUPPORTED_DATE_RANGE_YEAR + " ";
                    paramValidationFlag = false;
                }
            }
            return paramValidationFlag;
        }
        #endregion

        #region GetSCLeaseCodesList

        /// <summary>
        /// Takes no filters and returns every row of SCLeaseCodes. Exceptions are logged and
        /// rethrown to the caller; there is no FAILURE status entry.
        /// </summary>
        public GetSCLeaseCodesList GetSCLeaseCodesList(string pgmid, string userid, string password, string dataBaseInstance)
        {
            string companyId = string.IsNullOrWhiteSpace(dataBaseInstance)
                                   ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                                   : dataBaseInstance;
            // Created before the try, so the method either returns the whole list or throws and
            // returns nothing.
            GetSCLeaseCodesList result = new GetSCLeaseCodesList();
            try
            {

                var info = new AuthInfo
                {
                    User = userid,
                    CompanyID = companyId,
                    Password = password,
                    Version = "8.5.0"
                };
                // A rights failure throws here, passes through the catch blocks below and reaches
                // the caller.
                DBUtils.ValidateRights(info, "GetSCLeaseCodesList", (int)DBUtils.RightsCode.ViewRights, true);

                Results scLeaseCodesList;
                // The query has no WHERE clause, so inactive codes are listed too, with Active
                // reporting their state.
                var sqlSr = new SQLString("SELECT LeaseCode, LeaseCodeDescription, Active, CreateDate, LastUpdate FROM SCLeaseCodes");

                // When the query reports failure, the loop is skipped and an empty list is
                // returned.
                if (Connection.ExecuteSQLStringWithRs(sqlSr, out scLeaseCodesList))
                {
                    // Walks the result set forward one row at a time. The MoveNext at the end of
                    // the body is what advances it, and the loop would never end without that
                    // call.
                    while (scLeaseCodesList.HasMoreRecords())
                    {
                        // One item per row; CreateDate and LastUpdate are not item fields and are
                        // carried as strings in the item's additional parameters instead.
                        var sc = new getSCLeaseCodesList
                        {
                            _LeaseCode = scLeaseCodesList.FieldValueString("LeaseCode"),
                            _Description = scLeaseCodesList.FieldValueString("LeaseCodeDescription"),
                            _Active = scLeaseCodesList.FieldValueBool("Active")
                        };
                        // A DateTime.MinValue read is sent as an empty string. Any other value is
                        // formatted as yyyy-MM-dd HH:mm:ss, so a time of 2:30 pm shows as
                        // 14:30:00.
                        sc._AdditionalParameters.Add(new KeyValuePair<string, string> { Key = "CreateDate", Value = scLeaseCodesList.FieldValueDateTime("CreateDate") != DateTime.MinValue ? scLeaseCodesList.FieldValueDateTime("CreateDate").ToString("yyyy-MM-dd HH:mm:ss") : string.Empty });
                        // Same rule and format as CreateDate above.
                        sc._AdditionalParameters.Add(new KeyValuePair<string, string> { Key = "LastUpdate", Value = scLeaseCodesList.FieldValueDateTime("LastUpdate") != DateTime.MinValue ? scLeaseCodesList.FieldValueDateTime("LastUpdate").ToString("yyyy-MM-dd HH:mm:ss") : string.Empty });

                        // Items keep the row order of the query, which has no ORDER BY.
                        result.Add(sc);
                        scLeaseCodesList.MoveNext();
                    }
                }
                // Called whether or not the query reported success.
                Connection.CloseResults(scLeaseCodesList);

                // Closed explicitly here because this method has no finally block; each catch
                // below also closes the connection before rethrowing.
                DBUtils.CloseConnection();
            }
            catch (InvalidOperationException ex)
            {
                // Logs the message, closes the connection and rethrows with throw;, which keeps
                // the original stack trace.
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception gets the same handling as the block above.
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                throw;
            }
            return result;
        }
        #endregion

        #region GetServiceInvoice

        /// <summary>
        /// Follows the same flow as GetContractInvoice but uses its own response and description
        /// fields, and takes its data from ARUtils.GetServiceInvoiceResponse.
        /// </summary>
        public ServiceInvoice GetServiceInvoice(string pgmid, string userid, string password, string dataBaseInstance, string invoiceNumber, string invoiceMessageName1, string invoiceMessageName2, List<KeyValuePair<string, string>> additionalParameters)
        {
            // Blank instance falls back to the DefaultDataBaseInstance app setting.
            string companyId = string.IsNullOrWhiteSpace(dataBaseInstance)
                                   ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                                   : dataBaseInstance;
            try
            {
                var info = new AuthInfo
                {
                    User = userid,
                    CompanyID = companyId,
                    Password = password,
                    Version = "8.5.0"
                };
                // The rights check comes first, so lookups never run for a caller without view
                // rights. A throw here ends as a FAILURE entry.
                DBUtils.ValidateRights(info, "GetServiceInvoice", (int)DBUtils.RightsCode.ViewRights, true);

                // The invoice number and both message names are all checked, so every problem is
                // reported together.
                bool paramValidationFlag = ValidateGetServiceInvoiceParameters(invoiceNumber, invoiceMessageName1, invoiceMessageName2);

                if (!paramValidationFlag)
                {
                    // Carries only messages from this call, because the validator chain reset the
                    // description before appending.
                    ServiceInvoiceResponse serviceInvoice = new ServiceInvoiceResponse()
                    {
                        Status = ResStrings.FAILURE,
                        StatusDescription = _serviceInvoiceStatusDescription
                    };

                    _serviceInvoice.Add(serviceInvoice);
                }
                else
                    BuildServiceInvoice(invoiceNumber, invoiceMessageName1, invoiceMessageName2);
            }
            catch (Exception ex)
            {
                // Any exception becomes a FAILURE entry carrying its message, after the message is
                // logged at Debug level.
                _oLog.Debug(ex.Message);
                ServiceInvoiceResponse serviceInvoice = new ServiceInvoiceResponse
                {
                    Status = ResStrings.FAILURE,
                    StatusDescription = ex.Message
                };
                _serviceInvoice.Add(serviceInvoice);
            }
            finally
            {
                // Closes the connection on success, validation failure and exception alike.
                DBUtils.CloseConnection();
            }
            // Returns the shared field, which now includes the entry added during this call.
            return _serviceInvoice;
        }

        /// <summary>
        /// Runs only after all three validators passed.
        /// </summary>
        private void BuildServiceInvoice(string invoiceNumber, string invoiceMessageName1, string invoiceMessageName2)
        {
            // The SUCCESS entry holds whatever ARUtils builds for the number and the two message
            // names, with an empty description.
            ServiceInvoiceResponse serviceInvoice = new ServiceInvoiceResponse
            {
                AdditionalParameters = null,
                Status = ResStrings.SUCCESS,
                StatusDescription = string.Empty,
                ServiceInvoice = ARUtils.GetServiceInvoiceResponse(invoiceNumber, invoiceMessageName1, invoiceMessageName2)

            };

            _serviceInvoice.Add(serviceInvoice);

        }

        /// <summary>
        /// Resets _serviceInvoiceStatusDescription, then runs all three checks so their messages
        /// pile up in call order: number, first name, second name.
        /// </summary>
        private bool ValidateGetServiceInvoiceParameters(string invoiceNumber, string invoiceMessageName1, string invoiceMessageName2)
        {
            List<bool> validations = new List<bool>();

            _serviceInvoiceStatusDescription = string.Empty;

            validations.Add(ValidateGetServiceInvoiceInvoiceNumberParameter(invoiceNumber));
            validations.Add(ValidateGetServiceInvoiceInvoiceMessageName1Parameters(invoiceMessageName1));
            validations.Add(ValidateGetServiceInvoiceInvoiceMessageName2Parameters(invoiceMessageName2));            

            return !validations.Contains(false);

        }

        /// <summary>
        /// A blank first message name passes; a non-blank one must match a MessageName in
        /// SHMessages.
        /// </summary>
        private bool ValidateGetServiceInvoiceInvoiceMessageName1Parameters(string invoiceMessageName1)
        {
            bool paramValidationFlag = true;
            if (!string.IsNullOrWhiteSpace(invoiceMessageName1))
            {
                // An ID of 0 means no match.
                var messageId = Utils.getIDFromNumber("SHMessages", "MessageID", "MessageName", invoiceMessageName1);

                if (messageId == 0)
                {
                    // Replaces the [[InvoiceMessage]] token with the caller's name and appends a
                    // separating space.
                    _serviceInvoiceStatusDescription = _serviceInvoiceStatusDescription + ResErrors.INVOICE_MESSAGE_NOT_FOUND.Replace("[[InvoiceMessage]]", invoiceMessageName1) + " ";
                    paramValidationFlag = false;
                }
            }

            return paramValidationFlag;
        }


        /// <summary>
        /// Checks the second message name independently with the same rule.
        /// </summary>
        private bool ValidateGetServiceInvoiceInvoiceMessageName2Parameters(string invoiceMessageName2)
        {
            bool paramValidationFlag = true;
            if (!string.IsNullOrWhiteSpace(invoiceMessageName2))
            {
                var messageId = Utils.getIDFromNumber("SHMessages", "MessageID", "MessageName", invoiceMessageName2);

                if (messageId == 0)
                {
                    _serviceInvoiceStatusDescription = _serviceInvoiceStatusDescription + ResErrors.INVOICE_MESSAGE_NOT_FOUND.Replace("[[InvoiceMessage]]", invoiceMessageName2) + " ";
                    paramValidationFlag = false;
                }
            }

            return paramValidationFlag;
        }

        /// <summary>
        /// The invoice number is mandatory; a blank one fails without a lookup.
        /// </summary>
        private bool ValidateGetServiceInvoiceInvoiceNumberParameter(string invoiceNumber)
        {
            bool paramValidationFlag = true;
            if (string.IsNullOrWhiteSpace(invoiceNumber))
            {
                _serviceInvoiceStatusDescription = _serviceInvoiceStatusDescription + ResErrors.INVOICE_NUMBER_IS_REQUIRED + " ";
                paramValidationFlag = false;
            }
            else
            {
                // A result of 0 means no invoice has this number.
                var invoiceId = CoARInvoice.GetIdForNumber(invoiceNumber);
                if (!string.IsNullOrEmpty(invoiceNumber) && invoiceId == 0)
                {
                    // Fills the not-found resource with the number through string.Format.
                    var invoice = string.Format(ResErrors.INVOICE_NOT_FOUND, invoiceNumber);
                    _serviceInvoiceStatusDescription = _serviceInvoiceStatusDescription + invoice+" ";
                    paramValidationFlag = false;
                }
            }
            return paramValidationFlag;
        }

        /// <summary>
        /// Checks a window for the service flow with the same rules as the contract date check: the
        /// end may not precede the start, and the span may not pass 365 days.
        /// </summary>
        private bool ValidateGetServiceInvoiceDateParameters(DateTime? fromDate, DateTime? toDate)
        {
            bool paramValidationFlag = true;
            // Evaluates to false when either date is null, so partial windows are not rejected
            // here.
            if (toDate < fromDate)
            {
                _serviceInvoiceStatusDescription = _serviceInvoiceStatusDescription + ResErrors.INVALID_DATE_RANGE + " ";
                paramValidationFlag = false;
            }
            else if (fromDate != null && toDate != null)
            {
                // A 400-day span gives TotalDays 400 > 365 and fails; a 365-day span passes.
                if (Math.Abs((Convert.ToDateTime(fromDate) - Convert.ToDateTime(toDate)).TotalDays) > 365)
                {
                    _serviceInvoiceStatusDescription = _serviceInvoiceStatusDescription + ResErrors.MAX_SUPPORTED_DATE_RANGE_YEAR + " ";
                    paramValidationFlag = false;
                }
            }
            return paramValidationFlag;
        }
        #endregion

        #region GetInvoiceListByCustomer

        /// <summary>
        /// Lists one customer's invoices. Among the request values, only this operation reads
        /// additionalParameters, and only for the INCLUDECREDITSANDVOIDS key.
        /// </summary>
        public InvoiceListByCustomer GetInvoiceListByCustomer(string pgmid, string userid, string password, 
                                                              string dataBaseInstance, string customerNumber, 
                                                              DateTime? fromDate, DateTime? toDate, 
                                                              List<KeyValuePair<string, string>> additionalParameters)
        {
            // Blank instance falls back to the DefaultDataBaseInstance app setting.
            string companyId = string.IsNullOrWhiteSpace(dataBaseInstance)
                                   ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                                   : dataBaseInstance;
            // Defaults to false, so credit and void types are left out unless the caller asks for
            // them.
            bool includeCreditsAndVoids = false;
            try
            {
                var info = new AuthInfo
                {
                    User = userid,
                    CompanyID = companyId,
                    Password = password,
                    Version = "8.5.0"
                };
                // Rights are checked before the options are read or the customer is looked up.
                DBUtils.ValidateRights(info, "GetInvoiceListByCustomer", (int)DBUtils.RightsCode.ViewRights, true);

                // A null or empty list leaves the default in place.
                if (additionalParameters != null && additionalParameters.Count > 0)
                {
                    for (int i = 0; i < additionalParameters.Count; i++)
                    {
                        // The key match ignores case through ToUpper. A null key or value throws,
                        // which ends in the catch block as a FAILURE entry.
                        if (additionalParameters[i].Key.ToUpper() == "INCLUDECREDITSANDVOIDS")
                        {
                            // Only the value "true", in any case, turns the option on; "yes" or
                            // "1" leaves it false. The loop does not stop at the first match, so
                            // with duplicate keys the last one wins.
                            includeCreditsAndVoids = additionalParameters[i].Value.ToLower() == "true" ? true : false;
                        }
                    }
                }

                // Dates are validated as the caller sent them. Defaults for missing dates are
                // applied later, in BuildInvoiceListByCustomer.
                bool paramValidationFlag = ValidateGetInvoiceListByCustomerParameters(customerNumber, fromDate, toDate);

                if (!paramValidationFlag)
                {
                    // Holds the customer and date messages collected during this call.
                    InvoiceByCustomerResponse invoice = new InvoiceByCustomerResponse
                    {
                        Status = ResStrings.FAILURE,
                        StatusDescription = _invoiceListByCustomerStatusDescription
                    };

                    _invoiceListByCustomer.Add(invoice);
                }
                else
                    BuildInvoiceListByCustomer(customerNumber, fromDate, toDate, includeCreditsAndVoids);
            }
            catch (Exception ex)
            {
                // Exceptions, including ones raised while reading the options, are logged and
                // returned as a FAILURE entry.
                _oLog.Debug(ex.Message);
                InvoiceByCustomerResponse invoice = new InvoiceByCustomerResponse
                {
                    Status = ResStrings.FAILURE,
                    StatusDescription = ex.Message
                };
                _invoiceListByCustomer.Add(invoice);
            }
            finally
            {
                // Closes the connection on every path.
                DBUtils.CloseConnection();
            }
            return _invoiceListByCustomer;
        }

        /// <summary>
        /// Turns the option into a comma-separated list of type codes, fills in missing dates and
        /// asks ARUtils for the matching invoices.
        /// </summary>
        private void BuildInvoiceListByCustomer(string customerNumber, DateTime? fromDate, DateTime? toDate, bool includeCreditsAndVoids = false)
        {
            // These four codes are always requested.
            string invoiceTypes = "1,4,7,9";

            if (includeCreditsAndVoids)
            {
                // With the option set, the list becomes "1,4,7,9,2,5,8,10".
                invoiceTypes += ",2,5,8,10";
            }
            
            // A missing fromDate becomes one year before now and a missing toDate becomes now, so
            // a call with no dates covers the last year. The option is passed to ARUtils as well
            // as the type list.
            InvoiceByCustomerResponse invoice = new InvoiceByCustomerResponse
            {
                AdditionalParameters = null,
                RecordCount = 0,
                Status = ResStrings.SUCCESS,
                StatusDescription = string.Empty,
                InvoiceListByCustomer = ARUtils.GetInvoicesByCustomer(customerNumber, fromDate ?? DateTime.Now.AddYears(-1), toDate ?? DateTime.Now, invoiceTypes, includeCreditsAndVoids)
            };
            // Set after the initializer because the initializer cannot read its own
            // InvoiceListByCustomer; for example, a returned list of 12 invoices gives RecordCount
            // 12.
            invoice.RecordCount = invoice.InvoiceListByCustomer.Count;
            _invoiceListByCustomer.Add(invoice);
        }

        /// <summary>
        /// Resets the description, then runs the customer check and the date check, both of them
        /// even if the first fails.
        /// </summary>
        private bool ValidateGetInvoiceListByCustomerParameters(string customerNumber, DateTime? fromDate, DateTime? toDate)
        {
            List<bool> validations = new List<bool>();

            _invoiceListByCustomerStatusDescription = string.Empty;

            validations.Add(ValidateGetInvoiceListByCustomerCustomerParameter(customerNumber));
            validations.Add(ValidateGetInvoiceListByCustomerDateParameters(fromDate, toDate));
            return !validations.Contains(false);
        }

        /// <summary>
        /// A blank customer number passes without a lookup; only a non-blank number has to exist.
        /// </summary>
        private bool ValidateGetInvoiceListByCustomerCustomerParameter(string customerNumber)
        {
            bool paramValidationFlag = true;

            if (!string.IsNullOrWhiteSpace(customerNumber))
            {
                // The existence check goes through CustomerUtils by customer number.
                bool custExists = CustomerUtils.CustomerExists(customerNumber);

                if (!custExists)
                {
                    // This message has no placeholder, so it does not name the customer.
                    _invoiceListByCustomerStatusDescription = _invoiceListByCustomerStatusDescription + ResErrors.CUSTOMER_NOT_FOUND + " ";
                    paramValidationFlag = false;
                }

            }
            return paramValidationFlag;
        }
        /// <summary>
        /// Rejects a reversed window, or a span over 365 days when both dates are given.
        /// </summary>
        private bool ValidateGetInvoiceListByCustomerDateParameters(DateTime? fromdate, DateTime? toDate)
        {
            bool paramValidationflag = true;

            // False when either date is null, so one-sided windows pass validation and get their
            // missing side from the default in the builder.
            if (toDate < fromdate)
            {
                _invoiceListByCustomerStatusDescription = _invoiceListByCustomerStatusDescription + ResErrors.INVALID_DATE_RANGE + " ";
                paramValidationflag = false;
            }
            else if (fromdate != null && toDate != null)
            {
                // Example: from set 366 days before to gives TotalDays -366, Math.Abs makes it
                // 366, and 366 > 365 fails.
                if (Math.Abs((Convert.ToDateTime(fromdate) - Convert.ToDateTime(toDate)).TotalDays) > 365)
                {
                    _invoiceListByCustomerStatusDescription = _invoiceListByCustomerStatusDescription + ResErrors.MAX_SUPPORTED_DATE_RANGE_YEAR + " ";
                    paramValidationflag = false;
                }
            }

            return paramValidationflag;
        }
        #endregion

        #region GetSalesInvoice

        /// <summary>
        /// Same flow as GetContractInvoice, using the sales response and description fields and
        /// ARUtils.GetSalesInvoiceResponse.
        /// </summary>
        public SalesInvoice GetSalesInvoice(string pgmid, string userid, string password, string dataBaseInstance, string invoiceNumber, string invoiceMessageName1, string invoiceMessageName2, List<KeyValuePair<string, string>> additionalParameters)
        {
            // Blank instance falls back to the DefaultDataBaseInstance app setting.
            string companyId = string.IsNullOrWhiteSpace(dataBaseInstance)
                                   ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                                   : dataBaseInstance;
            try
            {
                var info = new AuthInfo
                {
                    User = userid,
                    CompanyID = companyId,
                    Password = password,
                    Version = "8.5.0"
                };
                // The rights check comes first; a throw here ends as a FAILURE entry.
                DBUtils.ValidateRights(info, "GetSalesInvoice", (int)DBUtils.RightsCode.ViewRights, true);

                // All three checks run, so the description lists every failure.
                bool paramValidationFlag = ValidateGetSalesInvoiceParameters(invoiceNumber, invoiceMessageName1, invoiceMessageName2);

                if (!paramValidationFlag)
                {
                    // Built from messages appended during this call only.
                    SalesInvoiceResponse salesInvoice = new SalesInvoiceResponse
                    {
                        Status = ResStrings.FAILURE,
                        StatusDescription = _salesInvoiceStatusDescription
                    };

                    _salesInvoice.Add(salesInvoice);
                }
                else
                    BuildSalesInvoice(invoiceNumber, invoiceMessageName1, invoiceMessageName2);
            }
            catch (Exception ex)
            {
                // Logs the message and returns it as the FAILURE description.
                _oLog.Debug(ex.Message);
                SalesInvoiceResponse salesInvoice = new SalesInvoiceResponse
                {
                    Status = ResStrings.FAILURE,
                    StatusDescription = ex.Message
                };
                _salesInvoice.Add(salesInvoice);
            }
            finally
            {
                // Closes the connection whatever the outcome.
                DBUtils.CloseConnection();
            }
            return _salesInvoice;
        }

        /// <summary>
        /// Reached only when the number exists and any given message names resolved.
        /// </summary>
        private void BuildSalesInvoice(string invoiceNumber, string invoiceMessageName1, string invoiceMessageName2)
        {
            SalesInvoiceResponse salesInvoice = new SalesInvoiceResponse
            {
                AdditionalParameters = null,
                Status = ResStrings.SUCCESS,
                StatusDescription = string.Empty,
                SalesInvoice = ARUtils.GetSalesInvoiceResponse(invoiceNumber, invoiceMessageName1, invoiceMessageName2)

            };

            _salesInvoice.Add(salesInvoice);

        }

        /// <summary>
        /// Resets _salesInvoiceStatusDescription, then runs the number check and both message-name
        /// checks.
        /// </summary>
        private bool ValidateGetSalesInvoiceParameters(string invoiceNumber, string invoiceMessageName1, string invoiceMessageName2)
        {
            List<bool> validations = new List<bool>();

            _salesInvoiceStatusDescription = string.Empty;

            validations.Add(ValidateGetSalesInvoiceInvoiceNumberParameter(invoiceNumber));
            validations.Add(ValidateGetSalesInvoiceInvoiceMessageName1Parameters(invoiceMessageName1));
            validations.Add(ValidateGetSalesInvoiceInvoiceMessageName2Parameters(invoiceMessageName2));            

            return !validations.Contains(false);

        }

        /// <summary>
        /// A blank first message name passes without a lookup.
        /// </summary>
        private bool ValidateGetSalesInvoiceInvoiceMessageName1Parameters(string invoiceMessageName1)
        {
            bool paramValidationFlag = true;
            if (!string.IsNullOrWhiteSpace(invoiceMessageName1))
            {
                // An ID of 0 from SHMessages means the name is unknown.
                var messageId = Utils.getIDFromNumber("SHMessages", "MessageID", "MessageName", invoiceMessageName1);

                if (messageId == 0)
                {
                    // Replaces the [[InvoiceMessage]] token with the caller's name and appends a
                    // space.
                    _salesInvoiceStatusDescription = _salesInvoiceStatusDescription + ResErrors.INVOICE_MESSAGE_NOT_FOUND.Replace("[[InvoiceMessage]]", invoiceMessageName1) + " ";
                    paramValidationFlag = false;
                }
            }

            return paramValidationFlag;
        }


        /// <summary>
        /// The second message name follows the same rule as the first.
        /// </summary>
        private bool ValidateGetSalesInvoiceInvoiceMessageName2Parameters(string invoiceMessageName2)
        {
            bool paramValidationFlag = true;
            if (!string.IsNullOrWhiteSpace(invoiceMessageName2))
            {
                var messageId = Utils.getIDFromNumber("SHMessages", "MessageID", "MessageName", invoiceMessageName2);

                if (messageId == 0)
                {
                    _salesInvoiceStatusDescription = _salesInvoiceStatusDescription + ResErrors.INVOICE_MESSAGE_NOT_FOUND.Replace("[[InvoiceMessage]]", invoiceMessageName2) + " ";
                    paramValidationFlag = false;
                }
            }

            return paramValidationFlag;
        }

        /// <summary>
        /// The number is required; when it is blank the not-found lookup is skipped.
        /// </summary>
        private bool ValidateGetSalesInvoiceInvoiceNumberParameter(string invoiceNumber)
        {
            bool paramValidationFlag = true;
            if (string.IsNullOrWhiteSpace(invoiceNumber))
            {
                _salesInvoiceStatusDescription = _salesInvoiceStatusDescription + ResErrors.INVOICE_NUMBER_IS_REQUIRED + " ";
                paramValidationFlag = false;
            }
            else
            {
                // A result of 0 means no invoice has this number.
                var invoiceId = CoARInvoice.GetIdForNumber(invoiceNumber);
                if (!string.IsNullOrEmpty(invoiceNumber) && invoiceId == 0)
                {
                    // Fills the not-found resource with the number through string.Format.
                    var invoice = string.Format(ResErrors.INVOICE_NOT_FOUND, invoiceNumber);
                    _salesInvoiceStatusDescription = _salesInvoiceStatusDescription + invoice + " ";
                    paramValidationFlag = false;
                }
            }
            return paramValidationFlag;
        }

        /// <summary>
        /// Applies the same reversed-window and 365-day rules, writing to the sales description.
        /// </summary>
        private bool ValidateGetSalesInvoiceDateParameters(DateTime? fromdate, DateTime? toDate)
        {
            bool paramValidationflag = true;
            
            // False when either date is null.
            if (toDate < fromdate)
            {
                _salesInvoiceStatusDescription = _salesInvoiceStatusDescription + ResErrors.INVALID_DATE_RANGE + " ";
                paramValidationflag = false;
            }
            else if (fromdate != null && toDate != null)
            {
                // Math.Abs makes the order of subtraction irrelevant; a span of more than 365 days
                // fails.
                if (Math.Abs((Convert.ToDateTime(fromdate) - Convert.ToDateTime(toDate)).TotalDays) > 365)
                {
                    _salesInvoiceStatusDescription = _salesInvoiceStatusDescription + ResErrors.MAX_SUPPORTED_DATE_RANGE_YEAR + " ";
                    paramValidationflag = false;
                }
            }
            
            return paramValidationflag;
        }
        #endregion

        #region GetMiscChargeInvoice

        /// <summary>
        /// Same flow as GetContractInvoice, using the misc charge response and description fields
        /// and ARUtils.GetMiscChargeInvoiceResponse.
        /// </summary>
        public MiscChargeInvoice GetMiscChargeInvoice(string pgmid, string userid, string password, string dataBaseInstance, string invoiceNumber, string invoiceMessageName1, string invoiceMessageName2, List<KeyValuePair<string, string>> additionalParameters)
        {
            // Blank instance falls back to the DefaultDataBaseInstance app setting.
            string companyId = string.IsNullOrWhiteSpace(dataBaseInstance)
                                   ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                                   : dataBaseInstance;
            try
            {
                var info = new AuthInfo
                {
                    User = userid,
                    CompanyID = companyId,
                    Password = password,
                    Version = "8.5.0"
                };
                // The rights check comes first; a throw here ends as a FAILURE entry.
                DBUtils.ValidateRights(info, "GetMiscChargeInvoice", (int)DBUtils.RightsCode.ViewRights, true);

                // Every check runs, so the caller sees all problems together.
                bool paramValidationFlag = ValidateGetMiscChargeInvoiceParameters(invoiceNumber, invoiceMessageName1, invoiceMessageName2);

                if (!paramValidationFlag)
                {
                    // Carries this call's validation messages, each followed by a space.
                    MiscChargeInvoiceResponse miscChargeInvoice = new MiscChargeInvoiceResponse
                    {
                        Status = ResStrings.FAILURE,
                        StatusDescription = _miscChargeInvoiceStatusDescription
                    };

                    _miscChargeInvoice.Add(miscChargeInvoice);
                }
                else
                    BuildMiscChargeInvoice(invoiceNumber, invoiceMessageName1, invoiceMessageName2);
            }
            catch (Exception ex)
            {
                // Logs the message and returns it as the FAILURE description.
                _oLog.Debug(ex.Message);
                MiscChargeInvoiceResponse miscChargeInvoice = new MiscChargeInvoiceResponse
                {
                    Status = ResStrings.FAILURE,
                    StatusDescription = ex.Message
                };
                _miscChargeInvoice.Add(miscChargeInvoice);
            }
            finally
            {
                // Closes the connection on every path.
                DBUtils.CloseConnection();
            }
            return _miscChargeInvoice;
        }

        /// <summary>
        /// Reached only after validation passed.
        /// </summary>
        private void BuildMiscChargeInvoice(string invoiceNumber, string invoiceMessageName1, string invoiceMessageName2)
        {
            MiscChargeInvoiceResponse miscChargeInvoice = new MiscChargeInvoiceResponse
            {
                AdditionalParameters = null,
                Status = ResStrings.SUCCESS,
                StatusDescription = string.Empty,
                MiscChargeInvoice = ARUtils.GetMiscChargeInvoiceResponse(invoiceNumber, invoiceMessageName1, invoiceMessageName2)

            };

            _miscChargeInvoice.Add(miscChargeInvoice);

        }

        /// <summary>
        /// Resets _miscChargeInvoiceStatusDescription, then appends messages in order: number,
        /// first name, second name.
        /// </summary>
        private bool ValidateGetMiscChargeInvoiceParameters(string invoiceNumber, string invoiceMessageName1, string invoiceMessageName2)
        {
            List<bool> validations = new List<bool>();

            _miscChargeInvoiceStatusDescription = string.Empty;

            validations.Add(ValidateGetMiscChargeInvoiceInvoiceNumberParameter(invoiceNumber));
            validations.Add(ValidateGetMiscChargeInvoiceInvoiceMessageName1Parameters(invoiceMessageName1));
            validations.Add(ValidateGetMiscChargeInvoiceInvoiceMessageName2Parameters(invoiceMessageName2));            

            return !validations.Contains(false);

        }

        /// <summary>
        /// A blank first message name is allowed.
        /// </summary>
        private bool ValidateGetMiscChargeInvoiceInvoiceMessageName1Parameters(string invoiceMessageName1)
        {
            bool paramValidationFlag = true;
            if (!string.IsNullOrWhiteSpace(invoiceMessageName1))
            {
                // An ID of 0 means no SHMessages row has this name.
                var messageId = Utils.getIDFromNumber("SHMessages", "MessageID", "MessageName", invoiceMessageName1);

                if (messageId == 0)
                {
                    _miscChargeInvoiceStatusDescription = _miscChargeInvoiceStatusDescription + ResErrors.INVOICE_MESSAGE_NOT_FOUND.Replace("[[InvoiceMessage]]", invoiceMessageName1) + " ";
                    paramValidationFlag = false;
                }
            }

            return paramValidationFlag;
        }


        /// <summary>
        /// The second message name is checked the same way.
        /// </summary>
        private bool ValidateGetMiscChargeInvoiceInvoiceMessageName2Parameters(string invoiceMessageName2)
        {
            bool paramValidationFlag = true;
            if (!string.IsNullOrWhiteSpace(invoiceMessageName2))
            {
                var messageId = Utils.getIDFromNumber("SHMessages", "MessageID", "MessageName", invoiceMessageName2);

                if (messageId == 0)
                {
                    _miscChargeInvoiceStatusDescription = _miscChargeInvoiceStatusDescription + ResErrors.INVOICE_MESSAGE_NOT_FOUND.Replace("[[InvoiceMessage]]", invoiceMessageName2) + " ";
                    paramValidationFlag = false;
                }
            }

            return paramValidationFlag;
        }

        /// <summary>
        /// The number is mandatory; a blank one fails before any lookup.
        /// </summary>
        private bool ValidateGetMiscChargeInvoiceInvoiceNumberParameter(string invoiceNumber)
        {
            bool paramValidationFlag = true;
            if (string.IsNullOrWhiteSpace(invoiceNumber))
            {
                _miscChargeInvoiceStatusDescription = _miscChargeInvoiceStatusDescription + ResErrors.INVOICE_NUMBER_IS_REQUIRED + " ";
                paramValidationFlag = false;
            }
            else
            {
                // A result of 0 means no invoice has this number.
                var invoiceId = CoARInvoice.GetIdForNumber(invoiceNumber);
                if (!string.IsNullOrEmpty(invoiceNumber) && invoiceId == 0)
                {
                    var invoice = string.Format(ResErrors.INVOICE_NOT_FOUND, invoiceNumber);
                    _miscChargeInvoiceStatusDescription = _miscChargeInvoiceStatusDescription + invoice + " ";
                    paramValidationFlag = false;
                }
            }
            return paramValidationFlag;
        }

        /// <summary>
        /// Applies the same reversed-window and 365-day rules, writing to the misc charge
        /// description.
        /// </summary>
        private bool ValidateGetMiscChargeInvoiceDateParameters(DateTime? fromdate, DateTime? toDate)
        {
            bool paramValidationflag = true;
            
            // False when either date is null, so a missing bound never fails here.
            if (toDate < fromdate)
            {
                _miscChargeInvoiceStatusDescription = _miscChargeInvoiceStatusDescription + ResErrors.INVALID_DATE_RANGE + " ";
                paramValidationflag = false;
            }
            else if (fromdate != null && toDate != null)
            {
                // A span of 365.5 days fails and one of exactly 365 days passes.
                if (Math.Abs((Convert.ToDateTime(fromdate) - Convert.ToDateTime(toDate)).TotalDays) > 365)
                {
                    _miscChargeInvoiceStatusDescription = _miscChargeInvoiceStatusDescription + ResErrors.MAX_SUPPORTED_DATE_RANGE_YEAR + " ";
                    paramValidationflag = false;
                }
            }
            
            return paramValidationflag;
        }
        #endregion
    }
}
