/*
 * Implements the service's read-only lookups for attachments, contact customers, lease contracts,
 * customer equipment, contact web rights and historical meter readings. Each public method follows
 * the same path: it picks the database instance, falling back to the DefaultDataBaseInstance app
 * setting when the argument is blank, then checks view rights for its program name, validates its
 * inputs, queries through the DG.DB helpers or the Utils classes, and closes the connection in
 * every exit path. Several methods do not return a fresh list. They append a response to an
 * instance field and return that field, and their private Build and Validate helpers communicate
 * through further instance fields. Because of this, a helper's field must be set before the Build
 * method that reads it runs, and each Validate aggregator must reset its description field before
 * its checks append to it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using log4net;
using SolmeNo;
using SolmeNo.Resources;
using DG.DB;

namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {
        /// <summary>
        /// Returns a list holding a single entry that describes every attachment of one type on one
        /// link. Failures found before the query return a FAILURE entry instead of throwing;
        /// exceptions raised during the query are logged and rethrown.
        /// </summary>
        public PRIVILIXGetAttachmentListByType PRIVILIXGetAttachmentListByType(string pgmid, string userid, string password,
            string dataBaseInstance, string attachmentType, string attachmentLink,
            List<KeyValuePair<string, string>> additionalParameters)
        {
            // A null, empty or whitespace instance name falls back to the DefaultDataBaseInstance
            // app setting, so callers may omit it.
            var dataBaseInstanceName = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance; 

            // This stays 0 until the attachment type is resolved further down; a value of 0 is
            // treated as an unknown type.
            var iSecuredObjId = 0;
            // Outer list returned to the caller; every exit path adds the single
            // eciattachlistByType entry to it before returning.
            var retAttachlistByType = new PRIVILIXGetAttachmentListByType();
            var eciattachlistByType = new priviLixGetAttachmentListByType();


            try
            {
                // Credentials for the rights check; CompanyID carries the resolved database
                // instance name, not the raw argument.
                var authInfo = new AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceName,
                    Password = password,
                    Version = "8.5.0"
                };

                const string programName = "PRIVILIXGetAttachmentListByType";
                // Checks view rights for this program name. Any exception raised here is caught
                // just below and turned into a FAILURE entry whose description is the exception
                // message.
                DBUtils.ValidateRights(authInfo, programName, (int)DBUtils.RightsCode.ViewRights, true);
            }
            catch (Exception e)
            {
                // An authorisation failure is reported in the response body rather than thrown,
                // and the connection is closed before the early return.
                eciattachlistByType.Status = ResStrings.FAILURE;
                eciattachlistByType.StatusDescription = e.Message;
                retAttachlistByType.Add(eciattachlistByType);
                _oLog.Debug(e.Message);
                DBUtils.CloseConnection();
                return retAttachlistByType;

            }

            // Only null or empty is rejected here; a whitespace-only link passes this check and
            // reaches the stored procedure.
            if (string.IsNullOrEmpty(attachmentLink))
            {
                eciattachlistByType.Status = ResStrings.FAILURE;
                eciattachlistByType.StatusDescription = ResStrings.FILE_LINK_REQUIRED;
                retAttachlistByType.Add(eciattachlistByType);
                DBUtils.CloseConnection();
                return retAttachlistByType;
            }

            // Maps the caller's attachment type name to the numeric ID the stored procedure
            // expects.
            iSecuredObjId = Utils.GetAttachmentSecuredObjectID(attachmentType);

            // The unknown-type result of 0 ends the call with ATTACHMENT_TYPE_NOT_FOUND before any
            // query is run.
            if (iSecuredObjId == 0)
            {
                eciattachlistByType.Status = ResStrings.FAILURE;
                eciattachlistByType.StatusDescription = ResStrings.ATTACHMENT_TYPE_NOT_FOUND;
                retAttachlistByType.Add(eciattachlistByType);
                DBUtils.CloseConnection();
                return retAttachlistByType;
            }

            try
            {
                // The stored procedure is filtered by type ID, link and the calling user ID, so
                // the rows returned can differ from user to user.
                var cmd = new Command();
                cmd.SetProcedure("ESN_GetAttachmentListByType");
                cmd.AddInt("@AttachmentTypeID", iSecuredObjId);
                cmd.AddString("@AttachmentLink", attachmentLink);
                cmd.AddString("@UserID", userid);

                Results rs;
                // A false return means no result set came back. That is reported as
                // ATTACHMENT_LINK_NOT_FOUND rather than as an empty success.
                if (Connection.ExecuteCommandWithRs(cmd, out rs))
                {
                    // The entry's AttachmentLink is read from whichever row is current before the
                    // loop starts, so it reflects the first returned row.
                    eciattachlistByType.AttachmentLink = rs.FieldValueString("attachmentLink");
                    eciattachlistByType.Status = ResStrings.SUCCESS;
                    eciattachlistByType.StatusDescription = string.Empty;
                    var privilixAttachmentByTypes = new AttachmentArrayByType();
                    // Walks every row. Rows whose AttachmentLink column is null are skipped but
                    // still advanced past, because MoveNext sits outside the null check.
                    while (rs.HasMoreRecords())
                    {
                        if (!rs.FieldValueIsNull("AttachmentLink"))
                        {
                            var attachmentByType = new attachmentArrayByType();

                            // Null dates leave the string property unset. Non-null dates are
                            // formatted with a 24-hour clock, so for example 2:05:09 PM becomes
                            // "14:05:09" in the time part.
                            if (!rs.FieldValueIsNull("DateTime"))
                            {
                                attachmentByType.LastModificationDate = rs.FieldValueDateTime("DateTime").ToString("yyyy-MM-dd HH:mm:ss");
                            }
                            attachmentByType.Number = rs.FieldValueInt("Number");
                            attachmentByType.Filename = rs.FieldValueString("FileName");
                            attachmentByType.Description = rs.FieldValueString("Description");
                            attachmentByType.DBFileLinkID = rs.FieldValueInt("DBFileLinkID");
                            attachmentByType.Link = rs.FieldValueString("Link");
                            if (!rs.FieldValueIsNull("CreateDate"))
                            {
                                attachmentByType.CreateDate = rs.FieldValueDateTime("CreateDate").ToString("yyyy-MM-dd HH:mm:ss");
                            }
                            // MimeHeader, SecurityValid and SecurityMessage are read with the NZ
                            // accessors, while the earlier columns use the plain FieldValue
                            // accessors.
                            attachmentByType.MimeHeader = rs.NZFieldValueString("MimeHeader");
                            attachmentByType.SecurityValid = rs.NZFieldValueBool("SecurityValid");
                            attachmentByType.SecurityMessage = rs.NZFieldValueString("SecurityMessage");

                            //throw exception here if security is false
                            if (!attachmentByType.SecurityValid)
                            {
                                // A single row flagged as not security-valid aborts the whole
                                // call. The message propagates through the catch blocks below to
                                // the caller instead of becoming a FAILURE entry, and rows already
                                // collected are discarded.
                                throw new Exception(attachmentByType.SecurityMessage);
                            }

                            privilixAttachmentByTypes.Add(attachmentByType);
                        }
                        rs.MoveNext();
                    }
                    // The collected rows are attached only after the loop finishes, so a thrown
                    // security exception leaves no partial array on the entry.
                    eciattachlistByType.AttachmentArrayByType = privilixAttachmentByTypes;
                }
                else
                {
                    eciattachlistByType.Status = ResStrings.FAILURE;
                    eciattachlistByType.StatusDescription = ResStrings.ATTACHMENT_LINK_NOT_FOUND;
                }
                // Reached only when no exception was thrown; the results are released before the
                // entry is added to the list.
                Connection.CloseResults(rs);
                // Status is already SUCCESS or FAILURE from the branches above, so this keeps
                // FAILURE as it is and leaves SUCCESS unchanged.
                if (eciattachlistByType.Status != ResStrings.FAILURE)
                    eciattachlistByType.Status = ResStrings.SUCCESS;
                retAttachlistByType.Add(eciattachlistByType);
            }
            catch (InvalidOperationException ex)
            {
                // Both catch blocks log the message and rethrow the original exception. Unlike the
                // rights failure above, database errors therefore reach the caller as exceptions.
                _oLog.Debug(ex.Message);
                throw;
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                throw;
            }
            finally
            {
                // Runs on success and on rethrow alike, so the connection is closed whichever way
                // the query part ends.
                DBUtils.CloseConnection();
            }

            return retAttachlistByType;
        }

        /// <summary>
        /// Lists the distinct customers a contact is linked to. All failures, including rights
        /// failures and exceptions, are appended to _ContactCustomers as FAILURE responses, and
        /// that field is returned.
        /// </summary>
        public ContactCustomers GetContactCustomers(string pgmid, string userid, string password,
            string dataBaseInstance, string contactNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            var dataBaseInstanceName = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            try
            {
                var authInfo = new AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceName,
                    Password = password,
                    Version = "8.5.0"
                };

                const string programName = "GetContactCustomers";
                DBUtils.ValidateRights(authInfo, programName, (int)DBUtils.RightsCode.ViewRights, true);

                // The validator writes its messages into _ContactCustomersStatusDescription, which
                // the failure response below copies.
                if (!ValidateGetContactCustomersParameters(contactNumber))
                {
                    var privilixContactCustomerResponse = new ContactCustomerResponse
                    {
                        Status = ResStrings.FAILURE,
                        StatusDescription = _ContactCustomersStatusDescription
                    };
                    _ContactCustomers.Add(privilixContactCustomerResponse);
                }
                else
                {
                    // The contact number is resolved to its internal ID. The locations for that ID
                    // are stored in _contactLocations, which BuildContactCustomers reads, so this
                    // assignment must come before the call.
                    var iContactId = CustomerUtils.GetContactId(contactNumber);
                    _contactLocations = CustomerUtils.GetContactLocations(iContactId);
                    BuildContactCustomers();
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the rights check, becomes a FAILURE response
                // carrying the exception message.
                _oLog.Debug(ex.Message);
                var privilixContactCustomerResponse = new ContactCustomerResponse { Status = ResStrings.FAILURE, StatusDescription = ex.Message };
                _ContactCustomers.Add(privilixContactCustomerResponse);
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            return _ContactCustomers;
        }

        /// <summary>
        /// Builds one SUCCESS response from _contactLocations, keeping one entry per
        /// CustomerNumber.
        /// </summary>
        private void BuildContactCustomers()
        {
            var privilixContactCustomerResponse = new ContactCustomerResponse
            {
                AdditionalParameter = null,
                Status = ResStrings.SUCCESS,
                StatusDescription = string.Empty,
                ContactCustomersArray = new ContactCustomersArray()
            };

            // Rows are ordered by CustomerID first, so the duplicate check below keeps the row
            // with the lowest CustomerID. For example, if IDs 7 and 3 share customer number C1,
            // the row with ID 3 is kept.
            foreach (var c in _contactLocations.OrderBy(x => x.CustomerID))
            {
                // This is a linear scan of the entries added so far, so a later row whose
                // CustomerNumber already appears is dropped even if its other fields differ.
                if (privilixContactCustomerResponse.ContactCustomersArray.Any(x => x.CustomerNumber == c.CustomerNumber)) continue;


                // Master and Inherited pass through Convert.ToBoolean to fill the boolean IsMaster
                // and IsInherited fields.
                var privilixContactCustomer = new ContactCustomer
                                         {
                                             _AdditionalParameters = null,
                                             ContactNumber = c.ContactNumber,
                                             CustomerNumber = c.CustomerNumber,
                                             CustomerName = c.CustomerName,
                                             BillToCustomerNumber = c.BillToCustomerNumber,
                                             Address = c.Address,
                                             City = c.City,
                                             State = c.State,
                                             Zip = c.Zip,
                                             IsMaster = Convert.ToBoolean(c.Master),
                                             IsInherited = Convert.ToBoolean(c.Inherited)
                                         };

                privilixContactCustomerResponse.ContactCustomersArray.Add(privilixContactCustomer);
            }

            // An empty _contactLocations still produces a SUCCESS response with an empty array.
            _ContactCustomers.Add(privilixContactCustomerResponse);
        }

        /// <summary>
        /// Resets the shared description field and then runs every parameter check. The checks are
        /// collected in a list so that each one runs and appends its message, instead of stopping
        /// at the first failure.
        /// </summary>
        private bool ValidateGetContactCustomersParameters(string contactNumber)
        {
            var returnValue = new List<bool>();
            _ContactCustomersStatusDescription = string.Empty;

            // This method has a single check. Further checks can be added to returnValue, and the
            // result is true only when none of them returned false.
            returnValue.Add(ValidateGetContactCustomersContactParameter(contactNumber));

            return !returnValue.Contains(false);
        }

        /// <summary>
        /// A blank number fails with CONTACT_NUMBER_IS_REQUIRED without querying the database. A
        /// non-blank number is looked up, and a miss adds CONTACT_NOT_FOUND. Each message is
        /// followed by a trailing space.
        /// </summary>
        private bool ValidateGetContactCustomersContactParameter(string contactNumber)
        {
            var returnvalue = true;

            if (string.IsNullOrWhiteSpace(contactNumber))
            {
                _ContactCustomersStatusDescription = _ContactCustomersStatusDescription + ResErrors.CONTACT_NUMBER_IS_REQUIRED + " ";
                returnvalue = false;
            }
            else
            {
                if (!CustomerUtils.ContactExists(contactNumber))
                {
                    _ContactCustomersStatusDescription = _ContactCustomersStatusDescription + ResErrors.CONTACT_NOT_FOUND + " ";
                    returnvalue = false;
                }
            }
            return returnvalue;
        }

        /// <summary>
        /// Lists the lease contracts for a lease company. Unlike the neighbouring methods,
        /// exceptions are logged and rethrown, while validation failures come back as a FAILURE
        /// status.
        /// </summary>
        public GetContractLeaseList GetContractLeaseList(string pgmid, string userid, string password, string dataBaseInstance,
                                                         string leaseCompanyNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            var dataBaseInstanceName = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance; 

            var contractLeaseList = new GetContractLeaseList();
            // The response starts as SUCCESS and is added to the list at once. Every early return
            // below only changes this same object's status, and the list already holds it.
            var contractLeaseListRsp = new GetContractLeaseListResponse
            {
                Status = ResStrings.SUCCESS,
                StatusDescription = string.Empty
            };

            contractLeaseList.Add(contractLeaseListRsp);

            try
            {
                // The lease company number is checked before the rights check, so a blank value
                // fails without touching authentication.
                if (string.IsNullOrWhiteSpace(leaseCompanyNumber))
                {
                    contractLeaseListRsp.Status = ResStrings.FAILURE;
                    contractLeaseListRsp.StatusDescription = ResErrors.CUSTOMER_NUMBER_IS_REQUIRED;
                    return contractLeaseList;
                }

                var authInfo = new AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceName,
                    Password = password,
                    Version = "8.5.0"
                };

                const string programName = "GetContractLeaseList";
                DBUtils.ValidateRights(authInfo, programName, (int)DBUtils.RightsCode.ViewRights, true);

                // A number that does not match an existing customer returns CUSTOMER_NOT_FOUND
                // with an empty lease array.
                if (!string.IsNullOrWhiteSpace(leaseCompanyNumber) && !CustomerUtils.CustomerExists(leaseCompanyNumber))
                {
                    contractLeaseListRsp.Status = ResStrings.FAILURE;
                    contractLeaseListRsp.StatusDescription = ResErrors.CUSTOMER_NOT_FOUND;
                    return contractLeaseList;
                }

                var leaseList = new List<ESN_ContractLease>();
                leaseList = ContractUtils.GetLeaseContractListByLeaseCompanyNumber(leaseCompanyNumber);

                // Each lease record is projected onto the four fields the contract exposes. An
                // empty lease list still ends as SUCCESS with no entries.
                contractLeaseListRsp.ContractLeaseArray.AddRange(leaseList.Select(
                     c => new ContractLease
                     {
                         LeaseNumber = c.LeaseNumber,
                         CustomerNumber = c.CustomerNumber,
                         CustomerName = c.CustomerName,
                         IsActive = c.IsActive
                     }));

                contractLeaseListRsp.Status = ResStrings.SUCCESS;
                contractLeaseListRsp.StatusDescription = string.Empty;
            }
            catch (InvalidOperationException ex)
            {
                // Both catch blocks close the connection, log, and rethrow. The finally block then
                // runs and closes the connection again.
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                throw;
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                throw;
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            return contractLeaseList;
        }

        /// <summary>
        /// Returns the detail of one lease. The response object goes into the returned list before
        /// any work, and exceptions are converted into a FAILURE status on it.
        /// </summary>
        public GetContractLeaseDetail GetContractLeaseDetail(string pgmid, string userid, string password, string dataBaseInstance,
                                                             string leaseCompanyNumber, string leaseNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            var dataBaseInstanceName = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance; 

            var contractLease = new GetContractLeaseDetailResponse();
            // The list holds the contractLease object added here. Changes made to that object
            // reach the returned list, but assigning a new object to the variable afterwards would
            // not.
            var contractLeaseDetail = new GetContractLeaseDetail { contractLease };

            try
            {
                var authInfo = new AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceName,
                    Password = password,
                    Version = "8.5.0"
                };

                const string programName = "GetContractLeaseDetail";
                DBUtils.ValidateRights(authInfo, programName, (int)DBUtils.RightsCode.ViewRights, true);

                // Only the lease number is required; leaseCompanyNumber is passed on without a
                // blank or existence check.
                if (string.IsNullOrWhiteSpace(leaseNumber))
                {
                    contractLease.Status = ResStrings.FAILURE;
                    contractLease.StatusDescription = ResErrors.LEASE_NUMBER_IS_REQUIRED;
                    return contractLeaseDetail;
                }

                // Passed by ref so the helper can fill in the lease fields. SUCCESS is set
                // afterwards, so it overwrites any status the helper may have set.
                ContractUtils.GetContractLeaseDetail(leaseCompanyNumber, leaseNumber, ref contractLease);

                contractLease.Status = ResStrings.SUCCESS;
                contractLease.StatusDescription = string.Empty;
            }
            catch (Exception ex)
            {
                // A failure anywhere in the try, rights check included, leaves a FAILURE status
                // with the exception message on the response already in the list.
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                contractLease.Status = ResStrings.FAILURE;
                contractLease.StatusDescription = ex.Message;
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            return contractLeaseDetail;
        }

        /// <summary>
        /// Returns equipment for a customer, optionally with full detail, meters and one custom
        /// property. Results and failures are appended to _customerEquipsExt, which is returned.
        /// </summary>
        public CustomerEquipsExt GetCustomerEquipExt(string pgmid, string userid, string password, string dataBaseInstance,
            string customerNumber, string customPropertyAttribute, bool includeDetails,
            List<KeyValuePair<string, string>> additionalParameters)
        {
            var dataBaseInstanceName = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance; 

            try
            {
                var authInfo = new AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceName,
                    Password = password,
                    Version = "8.5.0"
                };

                const string programName = "GetCustomerEquipExt";
                DBUtils.ValidateRights(authInfo, programName, (int)DBUtils.RightsCode.ViewRights, true);

                // Both the customer number and the attribute name are validated. Their messages
                // are combined in _CustomerEquipExtStatusDescription.
                if (!ValidateGetCustomerEquipExtParameters(customerNumber, customPropertyAttribute))
                {
                    var privilixCustomerEquipsExtResponse = new CustomerEquipsExtResponse
                    {
                        Status = ResStrings.FAILURE,
                        StatusDescription = _CustomerEquipExtStatusDescription
                    };
                    _customerEquipsExt.Add(privilixCustomerEquipsExtResponse);
                }
                else
                {
                    BuildCustomerEquipsExt(customerNumber, customPropertyAttribute, includeDetails);
                }
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                var privilixCustomerEquipsExtResponse = new CustomerEquipsExtResponse
                {
                    Status = ResStrings.FAILURE,
                    StatusDescription = ex.Message
                };
                _customerEquipsExt.Add(privilixCustomerEquipsExtResponse);
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            return _customerEquipsExt;
        }

        /// <summary>
        /// Builds one SUCCESS response. The equipment IDs are fetched once, and the costly
        /// per-equipment lookup runs only when includeDetails is true.
        /// </summary>
        private void BuildCustomerEquipsExt(string customerNumber, string customPropertyAttribute,
            bool includeDetails)
        {
            // The customer number is passed to the location-based equipment lookup, so the IDs are
            // those that lookup returns for it.
            var equipIDs = EquipmentUtils.GetEquipmentByLocation(customerNumber);

            var privilixCustomerEquipsExtResponse = new CustomerEquipsExtResponse
            {
                AdditionalParameters = null,
                Status = ResStrings.SUCCESS,
                StatusDescription = string.Empty,
                CustomerEquipExtArray = new CustomerEquipExtArray()
            };

            // Without details the array stays empty but RecordCount still reports the count. For
            // example, 4 IDs with includeDetails false give an empty array and RecordCount 4.
            if (includeDetails)
            {
                foreach (var eid in equipIDs)
                {
                    // Each ID costs a separate equipment lookup, plus a custom property load
                    // inside BuildCustomerEquipExt.
                    var equipmentInfo = EquipmentUtils.GetEquipmentInfo(eid);
                    var privilixCustomerEquipExt = BuildCustomerEquipExt(equipmentInfo, customPropertyAttribute);
                    privilixCustomerEquipsExtResponse.CustomerEquipExtArray.Add(privilixCustomerEquipExt);
                }
            }

            // RecordCount comes from the ID list, not the array, so it stays correct in both
            // modes.
            privilixCustomerEquipsExtResponse.RecordCount = equipIDs.Count;

            _customerEquipsExt.Add(privilixCustomerEquipsExtResponse);
        }

        /// <summary>
        /// Turns each EquipmentInfo row into one meter entry. The input rows carry per-meter
        /// fields, so a list of 3 rows yields 3 meters.
        /// </summary>
        private List<EquipmentMeter> BuildCustomerEquipExtMeters(List<EquipmentInfo> equipmentInfo)
        {
            var equipmentMeter = equipmentInfo.Select(equip => new EquipmentMeter
            {
                MeterId = equip.MeterID,
                MeterType = equip.MeterType,
                MeterDescription = equip.MeterDescription,
                IsVirtual = equip.IsVirtual,
                IsRequired = equip.IsRequired,
                MeterDigits = equip.MeterDigits,
                LastMeterDisplay = equip.LastMeterDisplay,
                LastMeterActual = equip.LastMeterActual,
                LastMeterDate = Utils.SetDateTimeToNullIfDateTimeMin(equip.LastMeterDate),
                MeterDueDate = Utils.SetDateTimeToNullIfDateTimeMin(equip.MeterDueDate),
                MeterIsDue = equip.MeterIsDue,
                MeterIsOverDue = equip.MeterIsOverDue,
            }).ToList();

            return equipmentMeter;
        }

        /// <summary>
        /// Equipment-level fields are taken from the first EquipmentInfo row, and the whole list is
        /// passed on to build the meters.
        /// </summary>
        private CustomerEquipExt BuildCustomerEquipExt(List<EquipmentInfo> equipmentInfo,
            string customPropertyAttribute)
        {
            // An empty list makes ei null, and the property reads below then throw. The public
            // method's catch turns that into a FAILURE response.
            var ei = equipmentInfo.FirstOrDefault();

            // Billing city, state and zip are filled from ei.City, ei.State and ei.Zip, the same
            // sources used for the customer address fields.
            var privilixCustomerEquipExt = new CustomerEquipExt
            {
                AdditionalParameters = null,
                EquipmentNumber = ei.EquipmentNumber,
                LocationCustomerNumber = ei.LocationCustomerNumber,
                LocationAddress = ei.LocationAddress,
                LocationCity = ei.LocationCity,
                LocationState = ei.LocationState,
                LocationZip = ei.LocationZip,
                CustomerNumber = ei.CustomerNumber,
                CustomerAddress = ei.Address,
                CustomerCity = ei.City,
                CustomerState = ei.State,
                CustomerZip = ei.Zip,
                BillingCustomerNumber = ei.BillingCustomerNumber,
                BillingAddress = ei.BillingAddress,
                BillingCity = ei.City,
                BillingState = ei.State,
                BillingZip = ei.Zip,
                LocationRemarks = ei.LocationRemarks,
                Contact = ei.Contact,
                ContactPhone = ei.ContactPhone,
                EquipmentContact = ei.EquipmentContact,
                DecisionMakerContact = ei.DecisionMakerContact,
                MeterContact = ei.MeterContact,
                ShippingContact = ei.ShippingContact,
                Territory = ei.Territory,
                Technician = ei.Technician,
                IPAddress = ei.IPAddress,
                MACAddress = ei.MACAddress,
                Item = ei.Item,
                ItemDescription = ei.ItemDescription,
                Make = ei.Make,
                MakeDescription = ei.MakeDescription,
                Model = ei.Model,
                ModelDescription = ei.ModelDescription,
                SerialNumber = ei.SerialNumber,
                LastOrderDate = Utils.SetDateTimeToNullIfDateTimeMin(ei.LastOrderDate),
                Meters = BuildCustomerEquipExtMeters(equipmentInfo),
                CustomProperty = EquipmentUtils.LoadEquipmentCustomProperty(ei.EquipmentID, customPropertyAttribute)
            };

            return privilixCustomerEquipExt;
        }

        /// <summary>
        /// Resets the description field and then runs both checks, so a call with a blank customer
        /// and an unknown attribute reports both messages in order, each followed by a space.
        /// </summary>
        private bool ValidateGetCustomerEquipExtParameters(string customerNumber, string attributeName)
        {
            var returnValue = new List<bool>();
            _CustomerEquipExtStatusDescription = string.Empty;

            returnValue.Add(ValidateGetCustomerEquipExtCustomerParameter(customerNumber));
            returnValue.Add(ValidateGetCustomerEquipExtCustomPropertyAttributeParameter(attributeName));

            return !returnValue.Contains(false);
        }

        /// <summary>
        /// A blank value fails with CUSTOMER_NUMBER_IS_REQUIRED without querying the database;
        /// otherwise an unknown customer adds CUSTOMER_NOT_FOUND.
        /// </summary>
        private bool ValidateGetCustomerEquipExtCustomerParameter(string customerNumber)
        {
            var returnvalue = true;

            if (string.IsNullOrWhiteSpace(customerNumber))
            {
                _CustomerEquipExtStatusDescription = _CustomerEquipExtStatusDescription + ResErrors.CUSTOMER_NUMBER_IS_REQUIRED + " ";
                returnvalue = false;
            }
            else
            {
                if (!CustomerUtils.CustomerExists(customerNumber))
                {
                    _CustomerEquipExtStatusDescription = _CustomerEquipExtStatusDescription + ResErrors.CUSTOMER_NOT_FOUND + " ";
                    returnvalue = false;
                }
            }
            return returnvalue;
        }

        /// <summary>
        /// There is no blank check here, so whether an empty attribute name is accepted depends
        /// entirely on Utils.AttributeExists.
        /// </summary>
        private bool ValidateGetCustomerEquipExtCustomPropertyAttributeParameter(string attributeName)
        {
            var returnvalue = true;
            //First Check to see if it exits...
            if (!Utils.AttributeExists(attributeName))
            {
                _CustomerEquipExtStatusDescription = _CustomerEquipExtStatusDescription + ResErrors.INVALID_CUSTOM_PROPERTY_ATTRIBUTE + " ";
                returnvalue = false;
            }

            return returnvalue;
        }

        /// <summary>
        /// Returns the web rights a contact holds at each of its linked customer locations. Results
        /// and failures are appended to _customerContactWebRights, which is returned.
        /// </summary>
        public CustomerContactWebRights GetCustomerContactWebRights(string pgmid, string userid, string password,
           string dataBaseInstance, string contactNumber, string customerNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            var dataBaseInstanceName = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            try
            {
                var authInfo = new AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceName,
                    Password = password,
                    Version = "8.5.0"
                };

                const string programName = "GetCustomerContactWebRights";
                DBUtils.ValidateRights(authInfo, programName, (int)DBUtils.RightsCode.ViewRights, true);

                // Contact and customer are both validated, and their messages are combined in
                // _customerContactWebRightsStatusDescription.
                if (!ValidateGetCustomerContactWebRightsParameters(contactNumber, customerNumber))
                {
                    var privilixCustomerContactWebRightsResponse = new CustomerContactWebRightResponse()
                    {
                        Status = ResStrings.FAILURE,
                        StatusDescription = _customerContactWebRightsStatusDescription
                    };
                    _customerContactWebRights.Add(privilixCustomerContactWebRightsResponse);
                }
                else
                {
                    var iContactId = CustomerUtils.GetContactId(contactNumber);
                    // The einfo flag is read once for the given customer and contact pair and then
                    // copied to every row built below, whichever location the row is for.
                    bool bEinfoEnabled = CustomerUtils.CustomerContactEinfoEnabled(customerNumber, contactNumber);
                    // These locations are stored in _contactLocationsForWebRights, which
                    // BuildCustomerContactWebRights reads, so this must run before the call.
                    _contactLocationsForWebRights = CustomerUtils.GetContactLocations(iContactId);
                    BuildCustomerContactWebRights(bEinfoEnabled);
                }
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                var privilixCustomerContactWebRightsResponse = new CustomerContactWebRightResponse
                {
                    Status = ResStrings.FAILURE,
                    StatusDescription = ex.Message
                };
                _customerContactWebRights.Add(privilixCustomerContactWebRightsResponse);
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            return _customerContactWebRights;
        }

        /// <summary>
        /// Builds one SUCCESS response with one rights entry per location whose CustomerID is above
        /// 0. Unlike BuildContactCustomers, it does not remove repeated customer numbers.
        /// </summary>
        private void BuildCustomerContactWebRights(bool einfoEnabled)
        {
            var privilixCustomerContactWebRightsResponse = new CustomerContactWebRightResponse
            {
                AdditionalParameter = null,
                Status = ResStrings.SUCCESS,
                StatusDescription = string.Empty,
                CustomerContactWebRightsArray = new CustomerContactWebRightsArray()
            };

            // Locations with a CustomerID of 0 or less are skipped, so they cost no rights lookup.
            foreach (var c in _contactLocationsForWebRights.Where(x => x.CustomerID > 0))
            {
                // Rights are looked up per location using that row's own CustomerID and ContactID,
                // not the numbers the caller passed in.
                var ecicustomerContactWebRights = CustomerUtils.GetCustomerContactWebRights(c.CustomerID, c.ContactID);

                var privilixCustomerContactWebRight = new CustomerContactWebRight
                                         {
                                             _AdditionalParameters =  null,
                                             ContactNumber = c.ContactNumber,
                                             CustomerNumber = c.CustomerNumber,
                                             CustomerName = c.CustomerName,
                                             EinfoEnabled = einfoEnabled,
                                             Equipment = ecicustomerContactWebRights.Equipment,
                                             SalesOrders = ecicustomerContactWebRights.SalesOrders,
                                             ServiceCalls = ecicustomerContactWebRights.ServiceCalls,
                                             MeterEntry = ecicustomerContactWebRights.MeterEntry,
                                             AccountHistory = ecicustomerContactWebRights.AccountHistory,
                                             ServiceHistory = ecicustomerContactWebRights.ServiceHistory,
                                             OrderByCategory = ecicustomerContactWebRights.OrderByCategory,
                                             PropagateToLocations = ecicustomerContactWebRights.PropagateToLocations
                                         };

                privilixCustomerContactWebRightsResponse.CustomerContactWebRightsArray.Add(privilixCustomerContactWebRight);
            }

            _customerContactWebRights.Add(privilixCustomerContactWebRightsResponse);
        }

        /// <summary>
        /// Resets the description field and runs both checks, so both contact and customer messages
        /// can appear together.
        /// </summary>
        private bool ValidateGetCustomerContactWebRightsParameters(string contactNumber, string customerNumber)
        {
            var returnValue = new List<bool>();
            _customerContactWebRightsStatusDescription = string.Empty;

            returnValue.Add(ValidateGetCustomerContactWebRightsContactParameter(contactNumber));
            returnValue.Add(ValidateGetCustomerContactWebRightsCustomerParameter(customerNumber));

            return !returnValue.Contains(false);
        }

        private bool ValidateGetCustomerContactWebRightsContactParameter(string contactNumber)
        {
            var returnvalue = true;

            if (string.IsNullOrWhiteSpace(contactNumber))
            {
                _customerContactWebRightsStatusDescription = _customerContactWebRightsStatusDescription + ResErrors.CONTACT_NUMBER_IS_REQUIRED + " ";
                returnvalue = false;
            }
            else
            {
                if (!CustomerUtils.ContactExists(contactNumber))
                {
                    _customerContactWebRightsStatusDescription = _customerContactWebRightsStatusDescription + ResErrors.CONTACT_NOT_FOUND + " ";
                    returnvalue = false;
                }
            }
            return returnvalue;
        }

        /// <summary>
        /// The required-customer message is preceded by an extra space. If the contact check has
        /// already added a message ending in a space, the two messages end up separated by two
        /// spaces.
        /// </summary>
        private bool ValidateGetCustomerContactWebRightsCustomerParameter(string customerNumber)
        {
            var returnvalue = true;

            if (string.IsNullOrWhiteSpace(customerNumber))
            {
                _customerContactWebRightsStatusDescription = _customerContactWebRightsStatusDescription + " " + ResErrors.CUSTOMER_NUMBER_IS_REQUIRED + " ";
                returnvalue = false;
            }
            else
            {
                if (!CustomerUtils.CustomerExists(customerNumber))
                {
                    _customerContactWebRightsStatusDescription = _customerContactWebRightsStatusDescription + ResErrors.CUSTOMER_NOT_FOUND + " ";
                    returnvalue = false;
                }
            }
            return returnvalue;
        }

        /// <summary>
        /// Returns historical meter readings for one piece of equipment, optionally limited by a
        /// date range and by whether the reading was used for billing. The response is appended to
        /// _historicalMeterReadings, which is returned.
        /// </summary>
        public HistoricalMeterReadings GetMeterReadings(string pgmid, string userid, string password,
           string dataBaseInstance, string equipmentNumber, DateTime? fromDate, DateTime? toDate, bool? wasUsedForBilling, List<KeyValuePair<string, string>> additionalParameters)
        {
            var dataBaseInstanceName = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            try
            {
                var authInfo = new AuthInfo
                {
                    User = userid,
                    CompanyID = dataBaseInstanceName,
                    Password = password,
                    Version = "8.5.0"
                };

                const string programName = "GetMeterReadings";
                DBUtils.ValidateRights(authInfo, programName, (int)DBUtils.RightsCode.ViewRights, true);

                // Validates the equipment and the date range. The billing filter is not validated
                // and is passed through as is.
                if (!ValidateGetMeterReadingsParameters(equipmentNumber, fromDate, toDate))
                {
                    var privilixHistoricalMeterReadingResponse = new HistoricalMeterReadingResponse
                    {
                        Status = ResStrings.FAILURE,
                        StatusDescription = _historicalMeterReadingsStatusDescription
                    };
                    _historicalMeterReadings.Add(privilixHistoricalMeterReadingResponse);
                }
                else
                {
                    BuildHistoricalMeterReadings(equipmentNumber, fromDate, toDate, wasUsedForBilling);
                }
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                var privilixHistoricalMeterReadingResponse = new HistoricalMeterReadingResponse { Status = ResStrings.FAILURE, StatusDescription = ex.Message };
                _historicalMeterReadings.Add(privilixHistoricalMeterReadingResponse);
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            return _historicalMeterReadings;
        }

        /// <summary>
        /// Builds one SUCCESS response whose RecordCount equals the number of readings returned.
        /// The nullable filters are handed unchanged to MeterUtils.
        /// </summary>
        private void BuildHistoricalMeterReadings(string equipmentNumber, DateTime? fromDate, DateTime? toDate, bool? wasUsedForBilling)
        {
            var privilixHistoricalMeterReadingResponse = new HistoricalMeterReadingResponse
            {
                AdditionalParameters = null,
                Status = ResStrings.SUCCESS,
                StatusDescription = string.Empty,
                MeterReadings = MeterUtils.GetHistoricalMeterReadings(equipmentNumber, fromDate, toDate, wasUsedForBilling)
            };

            // Counted after the query, so an empty result gives SUCCESS with RecordCount 0.
            privilixHistoricalMeterReadingResponse.RecordCount = privilixHistoricalMeterReadingResponse.MeterReadings.Count;

            _historicalMeterReadings.Add(privilixHistoricalMeterReadingResponse);
        }

        /// <summary>
        /// Runs the equipment check and the date check, so both kinds of message can appear in one
        /// description.
        /// </summary>
        private bool ValidateGetMeterReadingsParameters(string equipmentNumber, DateTime? fromDate, DateTime? toDate)
        {
            var returnValue = new List<bool>();
            _historicalMeterReadingsStatusDescription = string.Empty;

            returnValue.Add(ValidateGetMeterReadingsEquipmentParameter(equipmentNumber));
            returnValue.Add(ValidateGetMeterReadingsDateParameters(fromDate, toDate));

            return !returnValue.Contains(false);
        }

        /// <summary>
        /// A blank number fails with EQUIPMENT_NUMBER_IS_REQUIRED without querying the database;
        /// otherwise an unknown number adds EQUIPMENT_NUMBER_NOT_FOUND.
        /// </summary>
        private bool ValidateGetMeterReadingsEquipmentParameter(string equipmentNumber)
        {
            var returnvalue = true;

            if (string.IsNullOrWhiteSpace(equipmentNumber))
            {
                _historicalMeterReadingsStatusDescription = _historicalMeterReadingsStatusDescription + ResErrors.EQUIPMENT_NUMBER_IS_REQUIRED + " ";
                returnvalue = false;
            }
            else
            {
                if (!EquipmentUtils.EquipmentExists(equipmentNumber))
                {
                    _historicalMeterReadingsStatusDescription = _historicalMeterReadingsStatusDescription + ResErrors.EQUIPMENT_NUMBER_NOT_FOUND + " ";
                    returnvalue = false;
                }
            }

            return returnvalue;
        }

        /// <summary>
        /// Open ranges are accepted. A comparison between nullable dates is false when either side
        /// is null, so a missing fromdate or toDate skips both checks.
        /// </summary>
        private bool ValidateGetMeterReadingsDateParameters(DateTime? fromdate, DateTime? toDate)
        {
            bool returnvalue = true;

            // An end date before the start date fails at once, and the span check is then not
            // reached.
            if (toDate < fromdate)
            {
                _historicalMeterReadingsStatusDescription = _historicalMeterReadingsStatusDescription + ResErrors.INVALID_DATE_RANGE + " ";
                returnvalue = false;
            }
            else if(fromdate.HasValue && toDate.HasValue)
            {
                // TotalDays includes any time of day, so the span is compared as a fractional
                // number of days.
                double totaldays = ((Convert.ToDateTime(fromdate)) - Convert.ToDateTime(toDate)).TotalDays;
                double absVAlue = Math.Abs(totaldays);
                // A span of exactly 365 days passes, while one of 365.5 or 366 days fails with
                // MAX_SUPPORTED_DATE_RANGE_YEAR.
                if (absVAlue > 365)
                {
                    _historicalMeterReadingsStatusDescription = _historicalMeterReadingsStatusDescription + ResErrors.MAX_SUPPORTED_DATE_RANGE_YEAR + " ";
                    returnvalue = false;
                }
            }

            return returnvalue;
        }
    }
}
