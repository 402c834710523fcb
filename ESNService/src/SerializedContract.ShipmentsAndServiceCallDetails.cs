/*
 * Implements service operations that check the caller's view rights, validate input, read
 * equipment, customer, meter, model, shipment and service call data through utility classes, and,
 * in AddShipmentPackage, insert a shipment package. Each result is wrapped in a response list
 * whose entry carries a SUCCESS or FAILURE status. Every public method resolves the database
 * instance from its argument or, when that is blank, from the DefaultDataBaseInstance app setting.
 * Each then runs the rights check inside a try and closes the connection in a finally block, so
 * early returns and exceptions alike release it. Exceptions raised inside the try are not
 * rethrown: the catch copies the message into StatusDescription with FAILURE status.
 * GetRelatedItems and GetMeterSources add to the instance fields _relatedItems and _meterSources
 * and return those fields, while the other methods build and return new response objects.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Configuration;
using QuaroVik;
using SolmeNo.Resources;
using SolmeNo;

namespace PriviLix.GARBERO.ESNService
{

    public partial class SerializedContract : ISerializedContract
    {
        /// <summary>
        /// This will get all Related Items for a specific Equipment Number and Customer Number.
        /// </summary>
        /// <param name="pgmid">Program Name</param>
        /// <param name="userid">User Id</param>
        /// <param name="password">User Password</param>
        /// <param name="dataBaseInstance">CompanyID</param>
        /// <param name="equipmentNumber">The Equipment Number of the equipment in ESN.</param>
        /// <param name="customerNumber">The Customer Number of the equipment in ESN.</param>
        /// <param name="additionalParameters">Additional Parameters</param>
        /// <returns>RelatedItems</returns>
        public RelatedItems GetRelatedItems(string pgmid, string userid, string password, string dataBaseInstance,
            string equipmentNumber, string customerNumber,
            List<KeyValuePair<string, string>> additionalParameters)
        {
            // When dataBaseInstance is null, empty or whitespace, the company ID comes from the
            // DefaultDataBaseInstance app setting; otherwise the argument is used as given. The
            // chosen value becomes AuthInfo.CompanyID for the rights check below.
            var DBInstance = (string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance);
            try
            {
                // The rights check runs first and inside the try, so any exception it raises skips
                // validation and lookup and ends in the catch, which adds a FAILURE entry holding
                // the exception message.
                DBUtils.ValidateRights(new AuthInfo
                {
                    User = userid,
                    CompanyID = DBInstance,
                    Password = password,
                    Version = "8.5.0"
                }, "GetRelatedItems", (int)DBUtils.RightsCode.ViewRights, true);


                // Validation runs both checks and collects every message in
                // _RelatedItemsStatusDescription. On failure no lookup is made, and that collected
                // text becomes the FAILURE entry's description.
                if (!ValidateGetRelatedItemsParameters(equipmentNumber, customerNumber))
                {
                    var ri = new RelatedItemsResponse()
                    {
                        Status = ResStrings.FAILURE,
                        StatusDescription = _RelatedItemsStatusDescription
                    };

                    // The entry goes into the _relatedItems field, the same collection that
                    // BuildRelatedItems adds to and that this method returns.
                    _relatedItems.Add(ri);
                }
                else
                {
                    // Only reached when both numbers are non-blank and both records were found, so
                    // the ID lookups in BuildRelatedItems work on numbers already known to exist.
                    BuildRelatedItems(equipmentNumber, customerNumber);
                }
            }
            catch (Exception ex)
            {
                // The message is logged at debug level and the exception is not rethrown, so the
                // caller learns of the failure only through the returned entry.
                _oLog.Debug(ex.Message);
                var ri = new RelatedItemsResponse()
                {
                    Status = SolmeNo.Resources.ResStrings.FAILURE,
                    StatusDescription = ex.Message
                };

                _relatedItems.Add(ri);
            }
            finally
            {
                // Runs on every path, including validation failure and exceptions, so the
                // connection is closed before returning however the try ended.
                DBUtils.CloseConnection();
            }

            // The returned object is the instance field _relatedItems, not a list created by this
            // call.
            return _relatedItems;
        }
        /// <summary>
        /// Returns true only when both the equipment and customer checks pass. Both validators are
        /// called and their results stored before the list is inspected, so a failing equipment
        /// number does not stop the customer check, and the description can hold two messages.
        /// </summary>
        private bool ValidateGetRelatedItemsParameters(string equipmentNumber, string customerNumber)
        {
            var x = new List<bool>();

            // Cleared first because the two validators append to it; without this reset, messages
            // from an earlier call on the same instance would be prefixed to this call's messages.
            _RelatedItemsStatusDescription = string.Empty;

            x.Add(ValidateGetRelatedItemsEquipmentParameters(equipmentNumber));
            x.Add(ValidateGetRelatedItemsCustomerParameters(customerNumber));

            // Contains(false) over the two stored results: [true, false] gives false, [true, true]
            // gives true.
            return !x.Contains(false);
        }
        /// <summary>
        /// Appends at most one message. A blank number yields the 'required' text and skips the
        /// existence lookup, since the else-if is only evaluated when the number is present. The
        /// number reaches EquipmentExists untrimmed.
        /// </summary>
        private bool ValidateGetRelatedItemsEquipmentParameters(string equipmentNumber)
        {
            var isValid = true;

            if (string.IsNullOrWhiteSpace(equipmentNumber))
            {
                // Each message is followed by a space so a later customer message stays separated.
                // Blank equipment plus an unknown customer gives EQUIPMENT_NUMBER_IS_REQUIRED, a
                // space, CUSTOMER_NOT_FOUND and a trailing space.
                _RelatedItemsStatusDescription = _RelatedItemsStatusDescription + ResErrors.EQUIPMENT_NUMBER_IS_REQUIRED + " ";
                isValid = false;
            }
            else if (!EquipmentUtils.EquipmentExists(equipmentNumber))
            {
                _RelatedItemsStatusDescription = _RelatedItemsStatusDescription + ResErrors.EQUIPMENT_NUMBER_NOT_FOUND + " ";
                isValid = false;
            }

            return isValid;
        }
        /// <summary>
        /// Same shape as the equipment check: blank input gives CUSTOMER_NUMBER_IS_REQUIRED,
        /// otherwise CustomerUtils.CustomerExists decides, and an unknown number gives
        /// CUSTOMER_NOT_FOUND. The number is passed untrimmed.
        /// </summary>
        private bool ValidateGetRelatedItemsCustomerParameters(string customerNumber)
        {
            var isValid = true;

            if (string.IsNullOrWhiteSpace(customerNumber))
            {
                _RelatedItemsStatusDescription = _RelatedItemsStatusDescription + ResErrors.CUSTOMER_NUMBER_IS_REQUIRED + " ";
                isValid = false;
            }
            else if (!CustomerUtils.CustomerExists(customerNumber))
            {
                _RelatedItemsStatusDescription = _RelatedItemsStatusDescription + ResErrors.CUSTOMER_NOT_FOUND + " ";
                isValid = false;
            }

            return isValid;
        }
        /// <summary>
        /// Builds the single SUCCESS entry. Both numbers are first turned into record IDs with
        /// Utils.getIDFromNumber, which is given the table, the ID column and the number column,
        /// and those IDs drive the contract and related-item queries.
        /// </summary>
        private void BuildRelatedItems(string equipmentNumber, string customerNumber)
        {
            var lEquipmentID = Utils.getIDFromNumber("SCEquipments", "EquipmentID", "EquipmentNumber", equipmentNumber);
            var lCustomerID = Utils.getIDFromNumber("ARCustomers", "CustomerID", "CustomerNumber", customerNumber);

            // Contracts are looked up by equipment ID alone, while related items need both the
            // equipment and the customer IDs.
            var ri = new RelatedItemsResponse()
            {
                AdditionalParameters = null,
                Status = ResStrings.SUCCESS,
                StatusDescription = string.Empty,
                EquipmentNumber = equipmentNumber,
                Contracts = EquipmentUtils.GetContracts(lEquipmentID),
                RelatedItems = ItemUtils.GetEquipmentRelatedItemInfo(lEquipmentID, lCustomerID),
            };
            // RecordCount counts related items only, not contracts: 3 related items and 2
            // contracts give RecordCount 3. If RelatedItems came back null, Count would throw and
            // the catch in GetRelatedItems would record a FAILURE entry instead.
            ri.RecordCount = ri.RelatedItems.Count;

            // Appended to _relatedItems, which GetRelatedItems returns after its finally block has
            // closed the connection.
            _relatedItems.Add(ri);
        }
        /// <summary>
        /// This will get all Meter Sources that are defined in ESN.
        /// </summary>
        /// <param name="pgmid">Program Name</param>
        /// <param name="userid">User Id</param>
        /// <param name="password">User Password</param>
        /// <param name="dataBaseInstance">CompanyID</param>
        /// <param name="additionalParameters">Additional Parameters</param>
        /// <returns>MeterSources</returns>
        public MeterSources GetMeterSources(string pgmid, string userid, string password, string dataBaseInstance,
            List<KeyValuePair<string, string>> additionalParameters)
        {
            // Same blank-instance fallback to the DefaultDataBaseInstance app setting as in
            // GetRelatedItems.
            var DBInstance = (string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance);
            try
            {
                // Meter sources take no input to validate, so the rights check is the only gate
                // before BuildMeterSources.
                DBUtils.ValidateRights(new AuthInfo
                {
                    User = userid,
                    CompanyID = DBInstance,
                    Password = password,
                    Version = "8.5.0"
                }, "GetMeterSources", (int)DBUtils.RightsCode.ViewRights, true);

                BuildMeterSources();
            }
            catch (Exception ex)
            {
                // Logged at debug level only; an exception from the rights check or from the
                // lookup inside BuildMeterSources ends here.
                _oLog.Debug(ex.Message);
                // On failure the entry carries FAILURE and the exception message but no meter
                // source list, and it is appended to the _meterSources field that the method
                // returns.
                var rms = new MeterSourcesResponse()
                {
                    Status = SolmeNo.Resources.ResStrings.FAILURE,
                    StatusDescription = ex.Message
                };

                _meterSources.Add(rms);
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            return _meterSources;
        }
        /// <summary>
        /// Wraps the result of MeterUtils.GetMeterSources in one SUCCESS entry and appends it to
        /// _meterSources. RecordCount is the number of sources returned, so 4 sources give
        /// RecordCount 4.
        /// </summary>
        private void BuildMeterSources()
        {
            var msr = new MeterSourcesResponse() { 
                AdditionalParameters = null,
                Status = ResStrings.SUCCESS,
                StatusDescription = string.Empty,
                MeterSources = MeterUtils.GetMeterSources(),
            };
            msr.RecordCount = msr.MeterSources.Count;

            _meterSources.Add(msr);
        }

        /// <summary>
        /// Returns a one-entry list whose status is SUCCESS unless the rights check, the lookup or
        /// the copying throws. callNumbers and statusCodes are handed to ServiceUtils unchanged,
        /// with no validation in this method.
        /// </summary>
        public GetServiceCallStatusList GetServiceCallStatusList(string pgmid, string userid, string password, string dataBaseInstance, 
            string[] callNumbers, string[] statusCodes)
        {
            var DBInstance = (string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance);

            // The entry is created with SUCCESS status and added to the result before the try, so
            // the list holds this one entry whichever path follows. The catch only rewrites its
            // status and description.
            var _callstausList = new GetServiceCallStatusList();
            var gscsl = new getServiceCallStatusList();

            gscsl.Status = ResStrings.SUCCESS;
            gscsl.StatusDescription = string.Empty;
            _callstausList.Add(gscsl);

            try
            {
                DBUtils.ValidateRights(new AuthInfo
                {
                    User = userid,
                    CompanyID = DBInstance,
                    Password = password,
                    Version = "8.5.0"
                }, "GetServiceCallStatusList", (int)DBUtils.RightsCode.ViewRights, true);

                var _callStatusList=new List<ESN_SCCallStatus>();
                // The call numbers and status codes go straight to ServiceUtils, which returns the
                // matching rows as ESN_SCCallStatus records.
                _callStatusList = ServiceUtils.GetListOfServiceCallNumbersWithStatus(callNumbers, statusCodes);

                var _cslist = new CallStatus(); 

                // Each row is copied field by field into a callStatus: the call number, status
                // code and description, and the arrival, hold and labor flags.
                foreach(var _cstatus in _callStatusList)
                {
                    var cs=new callStatus();
                    cs.CallNumber=_cstatus.callNumber;
                    cs.StatusCode=_cstatus.statusCode;
                    cs.StatusCodeDescription=_cstatus.statusCodeDescription;
                    cs.IsArrived=_cstatus.isArrived;
                    cs.HasHold=_cstatus.hasHold;
                    cs.HasLabor=_cstatus.hasLabor;
                    _cslist.Add(cs);
                }

                // Assigned only after every row has been copied, so when an exception occurs in
                // the loop CallStatusList is not assigned and Status becomes FAILURE.
                gscsl.CallStatusList = _cslist;
            }
            catch (Exception ex)
            {
                // This catch both rewrites the entry and logs the message at debug level.
                gscsl.Status = ResStrings.FAILURE;
                gscsl.StatusDescription = ex.Message;
                _oLog.Debug(ex.Message);
            }
            finally
            {
                DBUtils.CloseConnection();
            }
            return _callstausList;
        }

        /// <summary>
        /// Inserts one shipment package after the rights check and a fixed sequence of guards. The
        /// first guard that fails returns a single FAILURE entry with its message, so only one
        /// error is reported: freight -1 together with weight -2 reports only
        /// FREIGHT_CANNOT_BE_NEGATIVE.
        /// </summary>
        public AddShipmentPackage AddShipmentPackage(string pgmid, string userid, string password, string dataBaseInstance,
            string shipmentNumber, string trackingNumber, DateTime estimatedDeliveryDate, DateTime deliveryDate, string shipMethod, string shipmentNotes,
            decimal freight, decimal freightCost, decimal weight,
            List<KeyValuePair<string, string>> additionalParameters)
        {
            var DBInstance = (string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance);

            // The two variables differ only in case: _addshipmentPackage is the returned
            // collection and _addShipmentPackage is the single status entry placed in it.
            var _addshipmentPackage=new AddShipmentPackage();
            var _addShipmentPackage=new addShipmentPackage();

            try
            {
                DBUtils.ValidateRights(new AuthInfo
                {
                    User = userid,
                    CompanyID = DBInstance,
                    Password = password,
                    Version = "8.5.0"
                }, "AddShipmentPackage", 1, true);

                //Add Shipment
                //Check for duplicate
                //INSERT
                if (string.IsNullOrWhiteSpace(shipmentNumber.Trim()))
                {
                    // Reached for empty or whitespace-only input. A null shipmentNumber instead
                    // makes Trim throw before this test, and the catch then reports the exception
                    // message rather than SHIPMENT_NUMBER_REQUIRED; the same holds for
                    // trackingNumber below.
                    _addShipmentPackage.Status = ResStrings.FAILURE;
                    _addShipmentPackage.StatusDescription = ResErrors.SHIPMENT_NUMBER_REQUIRED;
                    _addshipmentPackage.Add(_addShipmentPackage);
                    // Returning here still runs the finally block, so the connection is closed.
                    // The Add after the finally is not reached on this path, which is why each
                    // guard adds its own entry before returning.
                    return _addshipmentPackage;
                }

                if (string.IsNullOrWhiteSpace(trackingNumber.Trim()))
                {
                    _addShipmentPackage.Status = ResStrings.FAILURE;
                    _addShipmentPackage.StatusDescription = ResErrors.TRACKING_NUMBER_REQUIRED;
                    _addshipmentPackage.Add(_addShipmentPackage);
                    return _addshipmentPackage;
                }

                // Zero passes each of the three amount checks; only strictly negative values are
                // refused, and they are checked in the order freight cost, freight, weight.
                if (freightCost < 0)
                {
                    _addShipmentPackage.Status = ResStrings.FAILURE;
                    _addShipmentPackage.StatusDescription = ResErrors.FREIGHT_COST_CANNOT_BE_NEGATIVE;
                    _addshipmentPackage.Add(_addShipmentPackage);
                    return _addshipmentPackage;
                }

                if (freight < 0)
                {
                    _addShipmentPackage.Status = ResStrings.FAILURE;
                    _addShipmentPackage.StatusDescription = ResErrors.FREIGHT_CANNOT_BE_NEGATIVE;
                    _addshipmentPackage.Add(_addShipmentPackage);
                    return _addshipmentPackage;
                }

                if (weight < 0)
                {
                    _addShipmentPackage.Status = ResStrings.FAILURE;
                    _addShipmentPackage.StatusDescription = ResErrors.WEIGHT_CANNOT_BE_NEGATIVE;
                    _addshipmentPackage.Add(_addShipmentPackage);
                    return _addshipmentPackage;
                }
                // The duplicate check comes after all field checks, so it is consulted only for
                // input that has passed them. A match refuses the insert with
                // DUPLICATE_TRACKINGNUMBER.
                if (ESN_Shipments.CheckDuplicateTracking(shipmentNumber, trackingNumber))
                {
                    _addShipmentPackage.Status = ResStrings.FAILURE;
                    _addShipmentPackage.StatusDescription = ResErrors.DUPLICATE_TRACKINGNUMBER;
                    _addshipmentPackage.Add(_addShipmentPackage);
                    return _addshipmentPackage;
                }

                // The shipment and tracking numbers are stored trimmed. ShipMethod and
                // ShipmentNotes become empty strings when null or empty and are trimmed otherwise.
                // Both dates are stored exactly as passed, with no check on either.
                var _newPackage=new SOShipments();
                _newPackage.ShipmentNumber = shipmentNumber.Trim();
                _newPackage.TrackingNumbers = trackingNumber.Trim();
                _newPackage.EstimatedDeliveryDate = estimatedDeliveryDate;
                _newPackage.DeliveryDate = deliveryDate;
                _newPackage.ShipMethod = string.IsNullOrEmpty(shipMethod) ? string.Empty : shipMethod.Trim();
                _newPackage.ShipmentNotes = string.IsNullOrEmpty(shipmentNotes) ? string.Empty : shipmentNotes.Trim();
                _newPackage.FreightCost = freightCost;
                _newPackage.Freight = freight;
                _newPackage.Weight = weight;

                // The user ID is passed along with the new package to the insert.
                ESN_Shipments.AddShipmentPackage(_newPackage,userid);

                // StatusDescription is left unassigned on success.
                _addShipmentPackage.Status = ResStrings.SUCCESS;
            }
            catch (Exception ex)
            {
                // This catch does not log, so the exception message in the returned entry is its
                // only trace.
                _addShipmentPackage.Status = ResStrings.FAILURE;
                _addShipmentPackage.StatusDescription = ex.Message;
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            // Reached after a successful insert or a caught exception; in both cases the single
            // status entry is added here once.
            _addshipmentPackage.Add(_addShipmentPackage);
            return _addshipmentPackage;
        }

        /// <summary>
        /// Returns one entry listing the shipments found for a key that may be a sales order number
        /// or a shipment number; how the key is matched is up to ESN_Shipments.GetSoShipments.
        /// </summary>
        public GetShipments GetShipments(string pgmid, string userid, string password, string dataBaseInstance, 
            string soNumberOrShipmentNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            var DBInstance = (string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance);

            var _getShipments = new GetShipments();
            var _getShipment = new getShipments();

            try
            {
                DBUtils.ValidateRights(new AuthInfo
                {
                    User = userid,
                    CompanyID = DBInstance,
                    Password = password,
                    Version = "8.5.0"
                }, "GetShipments", (int)DBUtils.RightsCode.ViewRights, true);

                // Blank input gives KEY_VALUE_IS_REQUIRED, while null makes Trim throw and lands
                // in the catch. Once past this test, the key is passed to GetSoShipments
                // untrimmed.
                if (string.IsNullOrWhiteSpace(soNumberOrShipmentNumber.Trim()))
                {
                    _getShipment.Status = ResStrings.FAILURE;
                    _getShipment.StatusDescription = ResErrors.KEY_VALUE_IS_REQUIRED;
                    _getShipments.Add(_getShipment);
                    return _getShipments;
                }

                foreach (var x in ESN_Shipments.GetSoShipments(soNumberOrShipmentNumber))
                {
                    // Assigned on every row, so the entry ends up with the sales order number of
                    // the last row returned. When no rows come back it is never assigned.
                    _getShipment.SalesOrderNumber = x.SONumber.Trim();

                    // Every string column is trimmed, so a null value in any of them throws; the
                    // catch then marks the entry FAILURE while shipments already added stay in
                    // ShipmentArray. Dates and the freight, cost and weight amounts are copied
                    // unchanged.
                    var _shipment = new getShipmentArray();
                    _shipment.ShipmentNumber=x.ShipmentNumber.Trim();
                    _shipment.ShipToName=x.ShipToName.Trim();
                    _shipment.ShipToAttention=x.ShipToAttn.Trim();
                    _shipment.ShipToAddress1=x.ShipToAddr1.Trim();
                    _shipment.ShipToAddress2=x.ShipToAddr2.Trim();
                    _shipment.ShipToAddress3=x.ShipToAddr3.Trim();
                    _shipment.ShipToCity=x.ShipToCity.Trim();
                    _shipment.ShipToState=x.ShipToState.Trim();
                    _shipment.ShipToZip=x.ShipToZip.Trim();
                    _shipment.ShipToCountry=x.ShipToCountry.Trim();
                    _shipment.ShipToPhone=x.ShipToPhone.Trim();
                    _shipment.Email=x.Email.Trim();
                    _shipment.DeliveryDate=x.DeliveryDate;
                    _shipment.ShipMethod=x.ShipMethod.Trim();
                    _shipment.ShipMethodDescription=x.ShipMethodDescription.Trim();
                    _shipment.TrackingNumbers=x.TrackingNumbers.Trim();
                    _shipment.ShipmentNotes=x.ShipmentNotes.Trim();
                    _shipment.FreightCost=x.FreightCost;
                    _shipment.Freight=x.Freight;
                    _shipment.Weight=x.Weight;
                    _shipment.ShippingCompany=x.ShippingCompany.Trim();
                    _shipment.ShippingCompanyName=x.ShippingCompanyName.Trim();
                    _shipment.ShippingCompanyWebsite=x.ShippingCompanyWebsite.Trim();
                    _shipment.ShippingCompanyTrackingURL=x.ShippingCompanyTrackingURL.Trim();

                    _getShipment.ShipmentArray.Add(_shipment);
                }
                
                // An empty lookup result still yields SUCCESS, with nothing added to
                // ShipmentArray.
                _getShipment.Status = ResStrings.SUCCESS;
           

            }
            catch (Exception ex)
            {
                _getShipment.Status = ResStrings.FAILURE;
                _getShipment.StatusDescription = ex.Message;
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            _getShipments.Add(_getShipment);
            return _getShipments;
        }

        /// <summary>
        /// Collects service calls updated since updateSince for equipment matching make, model or
        /// serial number. Equipment is listed first, then each equipment's calls are fetched, and
        /// all of them are added to one TicketList in equipment order.
        /// </summary>
        public GetServiceCallUpdatesByMakeModelSerial GetServiceCallUpdatesByMakeModelSerial(string pgmid, string userid, string password, string dataBaseInstance,
            DateTime updateSince, string make, string model, string serialNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            var DBInstance = (string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance);

            var _serviceCallUpdates = new GetServiceCallUpdatesByMakeModelSerial();
            var gscuby = new getServiceCallUpdatesByMakeModelSerial();

            try
            {
                DBUtils.ValidateRights(new AuthInfo
                {
                    User = userid,
                    CompanyID = DBInstance,
                    Password = password,
                    Version = "8.5.0"
                }, "GetServiceCallUpdatesByMakeModelSerial", (int)DBUtils.RightsCode.ViewRights, true);

                // At least one of the three filters must be non-blank: make "X" with blank model
                // and serial passes, while all three blank fails with
                // AT_LEAST_ONE_MISSING_PARAMETER. Because && stops at the first false operand, a
                // null argument throws, and is reported through the catch, only when every filter
                // before it is blank.
                if (string.IsNullOrWhiteSpace(make.Trim()) && string.IsNullOrWhiteSpace(model.Trim()) && string.IsNullOrWhiteSpace(serialNumber.Trim()))
                {
                    gscuby.Status = ResStrings.FAILURE;
                    gscuby.StatusDescription = ResErrors.AT_LEAST_ONE_MISSING_PARAMETER;
                    _serviceCallUpdates.Add(gscuby);
                    return _serviceCallUpdates;
                }

                //Get equipment list to iterate from
                foreach (var _equipment in ServiceUtils.GetEquipmentListForServiceCalls(make, model, serialNumber, null))
                {
                    // Only updateSince and the EquipmentID go into this lookup; make, model and
                    // serial act only through the equipment list above.
                    foreach (var sc in ServiceUtils.GetListOfServiceCallsByMakeModelSerial(updateSince, _equipment.EquipmentID))
                    {
                        var tic = new gsc_serviceCall();

                        // Strings are trimmed, while dates, the Dispatched flag and
                        // TechnicianNumber are copied as they are. Status takes the call's
                        // StatusCode, ReqDate its DueDate and EstStartDate its StartDate.
                        tic.CallNumber = sc.CallNumber.Trim();
                        tic.WorkOrderNumber = sc.WorkOrderNumber.Trim();
                        tic.CallType = sc.CallType.Trim();
                        tic.Status = sc.StatusCode.Trim();
                        tic.Priority = sc.Priority.Trim();
                        tic.CancelCode = sc.CancelCode.Trim();
                        tic.CancelDescription = sc.CancelDescription.Trim();
                        tic.Dispatched = sc.Dispatched;
                        tic.DispatchDate = sc.DispatchDate;
                        tic.Description = sc.Description.Trim();
                        tic.OnHoldCode = sc.HoldCode.Trim();
                        tic.RescheduledCall = sc.RescheduledCall.Trim();
                        tic.CloseDate = sc.CloseDate;
                        tic.CallbackCall = sc.CallbackCall.Trim();
                        tic.SerialNumber = sc.SerialNumber.Trim();

                        tic.MasterCall = sc.MasterCall.Trim();
                        tic.CallDate = sc.CallDate;
                        tic.ReqDate = sc.DueDate;
                        tic.EstStartDate = sc.StartDate;
                        tic.Technician = sc.TechnicianNumber;
                        tic.EquipmentNumber = sc.EquipmentNumber.Trim();
                        tic.LastUpdate = sc.LastUpdate;

                        gscuby.TicketList.Add(tic);
                    }
                }

                // Set only after both loops finish. An exception midway leaves the tickets already
                // added in TicketList, and the catch sets a FAILURE status.
                gscuby.Status = ResStrings.SUCCESS;
            }
            catch(Exception ex)
            {
                // This catch does not log; the message is returned in StatusDescription only.
                gscuby.Status = ResStrings.FAILURE;
                gscuby.StatusDescription = ex.Message;
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            _serviceCallUpdates.Add(gscuby);
            return _serviceCallUpdates;
        }

        /// <summary>
        /// Lists the models for the given make. make is not validated here and goes to
        /// ItemUtils.GetModelList2 exactly as received, null included.
        /// </summary>
        public GetModelList2 GetModelList2(string pgmid, string userid, string password, string dataBaseInstance, string make, List<KeyValuePair<string, string>> additionalParameters)
        {
            var DBInstance = (string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance);

            var _getModels = new GetModelList2();
            var _getModel = new getModelList2();

            try
            {
                DBUtils.ValidateRights(new AuthInfo
                {
                    User = userid,
                    CompanyID = DBInstance,
                    Password = password,
                    Version = "8.5.0"
                }, "GetModelList2", (int)DBUtils.RightsCode.ViewRights, true);

                foreach (var _mlist2 in ItemUtils.GetModelList2(make))
                {
                    // Fields are copied without trimming, and the source's Model field becomes
                    // ModelNumber; the others keep their names.
                    var _model = new model();
                    _model.Active = _mlist2.Active;
                    _model.Category = _mlist2.Category;
                    _model.Description = _mlist2.Description;
                    _model.IsAccessory = _mlist2.IsAccessory;
                    _model.IsHost = _mlist2.IsHost;
                    _model.IsMetered = _mlist2.IsMetered;
                    _model.Make = _mlist2.Make;
                    _model.ModelNumber = _mlist2.Model;
                    _getModel.Models.Add(_model);
                }

                // StatusDescription is set explicitly to empty on success; an empty model list
                // also counts as SUCCESS.
                _getModel.Status = ResStrings.SUCCESS;
                _getModel.StatusDescription = string.Empty;
            }
            catch (Exception ex)
            {
                // No logging here either; the failure is visible only in the returned entry.
                _getModel.Status = ResStrings.FAILURE;
                _getModel.StatusDescription = ex.Message;
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            _getModels.Add(_getModel);
            return _getModels;
        }

        /// <summary>
        /// Returns full details for service calls selected by any of six filters within startDate
        /// to endDate. The first lookup yields equipment and call ID pairs and the second yields
        /// the call rows for each pair. Each row then triggers six more lookups by call number, for
        /// hold codes, labor, materials, meter readings, problem codes and resolution codes.
        /// </summary>
        public GetServiceCallDetails GetServiceCallDetails(string pgmid, string userid, string password, string dataBaseInstance, DateTime startDate, DateTime endDate,
            string make, string model, string serialNumber,string equipmentNumber, string callNumber, string workOrderNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            var DBInstance = (string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance);

            var _callDetails = new GetServiceCallDetails();
            var _callDetail = new getServiceCallDetails();

            try
            {
                DBUtils.ValidateRights(new AuthInfo
                {
                    User = userid,
                    CompanyID = DBInstance,
                    Password = password,
                    Version = "8.5.0"
                }, "GetServiceCallDetails", (int)DBUtils.RightsCode.ViewRights, true);

                // Fails only when all six filters are blank, so a call number alone is enough.
                // Because && stops at the first non-blank value, a null argument throws, and is
                // reported through the catch, only if every filter before it is blank.
                if (string.IsNullOrWhiteSpace(make.Trim()) && string.IsNullOrWhiteSpace(model.Trim()) && string.IsNullOrWhiteSpace(serialNumber.Trim())
                    && string.IsNullOrWhiteSpace(equipmentNumber.Trim()) && string.IsNullOrWhiteSpace(callNumber.Trim()) && string.IsNullOrWhiteSpace(workOrderNumber.Trim()))
                {
                    _callDetail.Status = ResStrings.FAILURE;
                    _callDetail.StatusDescription = ResErrors.AT_LEAST_ONE_MISSING_PARAMETER;
                    _callDetails.Add(_callDetail);
                    return _callDetails;
                }

                //Get equipment list to iterate from
                foreach (var _equipment in ServiceUtils.GetListForServiceCallDetails(make, model, serialNumber, equipmentNumber,callNumber, workOrderNumber))
                {
                    // The date range is applied in this second lookup together with both IDs from
                    // the first; the first lookup receives only the six filters.
                    foreach (var sc in ServiceUtils.GetServiceCallDetail(_equipment.EquipmentID, _equipment.CallID,  startDate, endDate))
                    {
                        var tic = new serviceCallDetails();
                        // Each string field is trimmed, so a null value throws and the call being
                        // built is dropped. Dates other than InstallDate keep their time of day.
                        tic.BillCode = sc.BillCode.Trim();
                        tic.CallDate = sc.CallDate;
                        tic.Caller = sc.Caller.Trim();
                        tic.CallerContact = sc.CallerContact.Trim();
                        tic.CallerContactEmail = sc.CallerContactEmail.Trim();
                        tic.CallerContactName = sc.CallerContactName.Trim();
                        tic.CallerContactPhone = sc.CallerContactPhone.Trim();
                        tic.CallNumber = sc.CallNumber.Trim();
                        tic.CallType = sc.CallType.Trim();
                        tic.CallTypeCategory = sc.CallTypeCategory.Trim();
                        tic.CallTypeCategoryDesc = sc.CallTypeCategoryDesc.Trim();
                        tic.CallTypeDescription = sc.CallTypeDescription.Trim();
                        tic.CancelCode = sc.CancelCode.Trim();
                        tic.CancelDescription = sc.CancelDescription.Trim();
                        tic.CancelRemarks = sc.CancelRemarks.Trim();
                        tic.CloseDate = sc.CloseDate;
                        tic.ContractNumber = sc.ContractNumber.Trim();
                        tic.CustomerAddress = sc.CustomerAddress.Trim();
                        tic.CustomerCity = sc.CustomerCity.Trim();
                        tic.CustomerCountry = sc.CustomerCountry.Trim();
                        tic.CustomerEmail = sc.CustomerEmail.Trim();
                        tic.CustomerName = sc.CustomerName.Trim();
                        tic.CustomerNumber = sc.CustomerNumber.Trim();
                        tic.CustomerPhone = sc.CustomerPhone.Trim();
                        tic.CustomerState = sc.CustomerState.Trim();
                        tic.CustomerZip = sc.CustomerZip.Trim();
                        tic.Description = sc.Description.Trim();
                        tic.DueDate = sc.DueDate;
                        tic.EndDate = sc.EndDate;
                        tic.EquipmentContact = sc.EquipmentContact.Trim();
                        tic.EquipmentContactPhone = sc.EquipmentContactPhone.Trim();
                        tic.EquipmentNumber = sc.EquipmentNumber.Trim();
                        tic.IncompleteCode = sc.IncompleteCode.Trim();
                        tic.IncompleteDescription = sc.IncompleteDescription.Trim();
                        // InstallDate is cut to its date part: 14:30 on a given day becomes
                        // midnight of that day.
                        tic.InstallDate = sc.InstallDate.Date;
                        tic.InstalledAddress = sc.InstalledAddress.Trim();
                        tic.InstalledCity = sc.InstalledCity.Trim();
                        tic.InstalledCountry = sc.InstalledCountry.Trim();
                        tic.InstalledEmail = sc.InstalledEmail.Trim();
                        tic.InstalledName = sc.InstalledName.Trim();
                        tic.InstalledNumber = sc.InstalledNumber.Trim();
                        tic.InstalledPhone = sc.InstalledPhone.Trim();
                        tic.InstalledState = sc.InstalledState.Trim();
                        tic.InstalledZip = sc.InstalledZip.Trim();
                        tic.Make = sc.Make.Trim();
                        tic.Model = sc.Model.Trim();
                        tic.Priority = sc.Priority.Trim();
                        tic.Remarks = sc.Remarks.Trim();
                        tic.SerialNumber = sc.SerialNumber.Trim();
                        tic.ServiceCoverage = sc.ServiceCoverage.Trim();
                        tic.StartDate = sc.StartDate;
                        tic.StatusCode = sc.StatusCode.Trim();
                        tic.StatusCodeDescription = sc.StatusCodeDescription.Trim();
                        tic.TechnicianName = sc.TechnicianName.Trim();
                        tic.TechnicianNumber = sc.TechnicianNumber.Trim();
                        tic.TerritoryCode = sc.TerritoryCode.Trim();
                        tic.WorkOrderNumber = sc.WorkOrderNumber.Trim();
                        
                        var _holdCodes = new List<ESN_SCHoldCode>();
                        // The child lookups take the untrimmed sc.CallNumber, while the CallNumber
                        // copied onto the result above is trimmed.
                        _holdCodes = ServiceUtils.GetServiceCallHoldCodes(sc.CallNumber);

                        // Each hold code keeps its set and release times unchanged; its code and
                        // description are trimmed.
                        var _hold = new GSCD_HoldCodes(); 
                        foreach (var _hc in _holdCodes)
                        {
                            var _hcd = new gscd_holdCode();
                            _hcd.Code = _hc.Code.Trim();
                            _hcd.Description = _hc.Description.Trim();
                            _hcd.SetTime = _hc.SetTime;
                            _hcd.ReleaseTime = _hc.ReleaseTime;
                            _hold.Add(_hcd);
                        }

                        tic.HoldCodes = _hold;

                        var _labors = new List<ESN_SCLabor>();
                        // Labor rows, like resolution codes below, are fetched with the call's
                        // status code as well as its call number.
                        _labors = ServiceUtils.GetServiceCallLabor(sc.CallNumber, sc.StatusCode);
                        var _labor = new GSCD_Labors();

                        foreach (var _lab in _labors)
                        {
                            var _labd = new gscd_labor();
                            // Only the dispatch, arrival and departure dates and the start and end
                            // odometer readings are copied from each labor row.
                            _labd.ArrivalDate = _lab.ArrivalDate;
                            _labd.DispatchDate = _lab.DispatchDate;
                            _labd.DepartureDate = _lab.DepartureDate;
                            _labd.OdometerStart = _lab.OdometerStart;
                            _labd.OdometerEnd = _lab.OdometerEnd;
                            _labor.Add(_labd);
                        }

                        tic.Labors = _labor;

                        var _materials = new List<ESN_SCMaterialsUsed>();
                        _materials = ServiceUtils.GetServiceCallMaterials(sc.CallNumber);

                        var _material = new GSCD_Materials();

                        foreach (var _mu in _materials)
                        {
                            var _mud = new gscd_material();
                            // Cost and Quantity are copied unchanged; the description, item number
                            // and OEM number are trimmed.
                            _mud.Cost = _mu.Cost;
                            _mud.Description = _mu.Description.Trim();
                            _mud.ItemNumber = _mu.ItemNumber.Trim();
                            _mud.OEMNumber = _mu.OEMNumber.Trim();
                            _mud.Quantity = _mu.Quantity;
                            _material.Add(_mud);
                        }

                        tic.MaterialsUsed = _material;

                        var _meterReadings = new List<ESN_SCMeterReading>();
                        _meterReadings = ServiceUtils.GetServiceCallMeters(sc.CallNumber);

                        var _meterReading = new GSCD_MeterReadings();

                        foreach (var _mr in _meterReadings)
                        {
                            var _mrd = new gscd_meterReading();
                            // The lower camel case fields of ESN_SCMeterReading map to the
                            // PascalCase properties of gscd_meterReading; the reading value, the
                            // date and the system-type flag are not trimmed.
                            _mrd.IsSystemType = _mr.isSystemType;
                            _mrd.MeterCategory = _mr.meterCategory.Trim();
                            _mrd.MeterDescription = _mr.meterDescription.Trim();
                            _mrd.MeterRead = _mr.meterRead;
                            _mrd.MeterType = _mr.meterType.Trim();
                            _mrd.MeterReadDate = _mr.meterReadDate;
                            _meterReading.Add(_mrd);
                        }

                        tic.MeterReadings = _meterReading;

                        var _problemCodes = new List<ESN_SCProblemCode>();
                        _problemCodes = ServiceUtils.GetServiceCallProblemCodes(sc.CallNumber);

                        var _problemCode = new GSCD_ProblemCodes();

                        foreach (var _pc in _problemCodes)
                        {
                            var _pcd = new gscd_problemCode();
                            // Problem codes carry only a trimmed code and description.
                            _pcd.Code = _pc.Code.Trim();
                            _pcd.Description = _pc.Description.Trim();
                            _problemCode.Add(_pcd);
                        }

                        tic.ProblemCodes = _problemCode;

                        var _resolutionCodes = new List<ESN_SCResolutionCode>();
                        _resolutionCodes = ServiceUtils.GetServieCallResolutionCodes(sc.CallNumber, sc.StatusCode);

                        var _resolutionCode = new GSCD_ResolutionCodes();

                        foreach (var _rc in _resolutionCodes)
                        {
                            var _rcd = new gscd_resolutionCode();
                            // Resolution codes are copied the same way as problem codes, a trimmed
                            // code and description each.
                            _rcd.Code = _rc.Code.Trim();
                            _rcd.Description = _rc.Description.Trim();
                            _resolutionCode.Add(_rcd);
                        }

                        tic.ResolutionCodes = _resolutionCode;
                        // The call is added only after all six child collections are built, so an
                        // exception in any child lookup leaves this call out while calls added
                        // earlier remain.
                        _callDetail.ServiceCallDetailArray.Add(tic);
                    }
                }

                _callDetail.Status = ResStrings.SUCCESS;
            }
            catch (Exception ex)
            {
                // Status is set to SUCCESS only after every call has been copied, so an exception
                // part way through replaces it with FAILURE here.
                _callDetail.Status = ResStrings.FAILURE;
                _callDetail.StatusDescription = ex.Message;
            }
            finally
            {
                // Runs after success, after a caught failure and after the missing-filter return,
                // closing the connection on each path.
                DBUtils.CloseConnection();
            }

            // Reached after success or a caught failure; the missing-filter path has already added
            // its own entry and returned.
            _callDetails.Add(_callDetail);
            return _callDetails;
        }
    }
}
