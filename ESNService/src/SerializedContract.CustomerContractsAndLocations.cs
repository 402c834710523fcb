using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using System.Data;
using DG.DB;
using SolmeNo;
using SolmeNo.Resources;
using log4net;


namespace  PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {
        /// <summary>
        /// Gets the list of contract billing groups.
        /// </summary>
        /// <param name="pgmid">Retained for future use.</param>
        /// <param name="userid">ERP username. Required.</param>
        /// <param name="password">ERP password. Required.</param>
        /// <param name="dataBaseInstance">Custom database name. Will use <b>DefaultDataBaseInstance</b> parameter in config file if it does not exist.</param>
        /// <returns>
        /// Returns GetContractBillGroupList obj containing the billing groups.
        /// </returns>
        /// <remarks>The method <b>GetContractBillGroupList</b> is used to retrieve the list of contract billing groups.
        /// </remarks>
        public GetContractBillGroupList GetContractBillGroupList(string pgmid,
            string userid, string password, string dataBaseInstance)
        {
            // A blank or whitespace database name falls back to the DefaultDataBaseInstance app
            // setting. Every public method here resolves the instance the same way.
            string dbInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            GetContractBillGroupList result = new GetContractBillGroupList();
            try
            {
                // Check the user authentication, it will throw expection if rights are violated.
                AuthInfo authInfo = new AuthInfo() { User = userid, CompanyID = dbInstance, Password = password, Version = "8.5.0" };
                // Throws when the caller lacks rights. The exception reaches the catch blocks
                // below, which close the connection and rethrow it to the caller as-is.
                DBUtils.ValidateRights(authInfo, "GetContractBillGroupList", (int)DBUtils.RightsCode.ViewRights, true);

                // build our select
                SQLString oSql = new SQLString("SELECT BillGroup, Description, Active, CreateDate, LastUpdate FROM SCContractBillGroups");

                Results rst;
                // When the query fails, no rows are added and an empty list is returned rather
                // than an error.
                if (DG.DB.Connection.ExecuteSQLStringWithRs(oSql, out rst))
                {
                    while (rst.HasMoreRecords())
                    {

                        getContractBillGroupList contractBillGroupList = new getContractBillGroupList();
                        contractBillGroupList._BillGroup = rst.FieldValueString("BillGroup");
                        contractBillGroupList._Description = rst.FieldValueString("Description");
                        contractBillGroupList._Active = rst.FieldValueBool("Active");
                        
                        //addtional parameters
                        contractBillGroupList._AdditionalParameters.Add(new KeyValuePair<string, string>() { Key = "CreateDate", Value = rst.FieldValueDateTime("CreateDate") != DateTime.MinValue ? rst.FieldValueDateTime("CreateDate").ToString("yyyy-MM-dd HH:mm:ss") : string.Empty });
                        contractBillGroupList._AdditionalParameters.Add(new KeyValuePair<string, string>() { Key = "LastUpdate", Value = rst.FieldValueDateTime("LastUpdate") != DateTime.MinValue ? rst.FieldValueDateTime("LastUpdate").ToString("yyyy-MM-dd HH:mm:ss") : string.Empty });
                        //end of additional parameters
                        
                        // Add bill group item to result.
                        result.Add(contractBillGroupList);
                        // The loop advances only through MoveNext, so removing this line would
                        // loop forever on the first row.
                        rst.MoveNext();

                    }
                }

                // The results are closed before the connection is closed.
                DG.DB.Connection.CloseResults(rst);

                DBUtils.CloseConnection();

            }
            catch (InvalidOperationException faultException)
            {
                _oLog.Debug(faultException.Message);
                DBUtils.CloseConnection();
                throw;
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                throw;
            }

            return result;
        }

        /// <summary>
        /// Get the list of contract of a customer.
        /// </summary>
        /// <param name="userid">ERP username. Required.</param>
        /// <param name="password">ERP password. Required.</param>
        /// <param name="dataBaseInstance">Custom database name. Will use <b>DefaultDataBaseInstance</b> parameter in config file if it does not exist.</param>
        /// <param name="customerNumber">Customer Number. Required.</param>
        /// <param name="contractNumber">Contract Number. Optional</param>
        /// <returns>Returns ContractsByCustomer with ArrayOfContractsByCustomer object.
        /// Status will indicate result of the API call. Must refer to Status Description if the result value is FAILED</returns>
        public ContractsByCustomer GetContractsByCustomer(string pgmid, string userid, string password, string dataBaseInstance, string customerNumber, string contractNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            string dbInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            try
            {
                // A value of 1 means the per-contract meter group lines are added to the response.
                // Any other value leaves ContractMeterDetails empty.
                int includeMeterGroupDetails = 0;
                
                // Check the user authentication, it will throw expection if rights are violated.
                AuthInfo authInfo = new AuthInfo() { User = userid, CompanyID = dbInstance, Password = password, Version = "8.5.0" };
                
                //additional parameters
                if(additionalParameters!=null && additionalParameters.Count>0)
                {
                    // The key match ignores case because it upper-cases the key before comparing.
                    // A null key throws here, and the outer catch turns that into a FAILURE
                    // response. The parameter's value is never read; the key alone switches the
                    // details on.
                    for (int inx = 0; inx < additionalParameters.Count; inx++)
                    {
                        if (additionalParameters[inx].Key.ToUpper() == ADDITIONAL_INCLUDE_METER_GROUP_DETAILS)
                        {
                            includeMeterGroupDetails = 1;
                        }
                    }
                }
                //end of additional parameters
                
                DBUtils.ValidateRights(authInfo, "GetContractsByCustomer", (int)DBUtils.RightsCode.ViewRights, true);

                // Both checks always run, so the failure description can hold several
                // space-separated messages at once.
                if (!ValidateGetContractsByCustomerParameter(customerNumber, contractNumber))
                {
                    ContractsByCustomerResponse contractsByCustomerResponse = new ContractsByCustomerResponse()
                    {
                                        Status = ResStrings.FAILURE,
                                        StatusDescription = _contractsByCustomerStatusDescription
                        };
                    // The response goes into the _contractsByCustomer field, which this method
                    // also returns. The failure entry is added to that shared collection rather
                    // than to a new one.
                    _contractsByCustomer.Add(contractsByCustomerResponse);
                    return _contractsByCustomer;
                }

                // Any exception from building the list is caught below, and a FAILURE entry is
                // added to the same collection.
                BuildContractsByCustomer(customerNumber, contractNumber, includeMeterGroupDetails);
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                ContractsByCustomerResponse contractsByCustomerResponse = new ContractsByCustomerResponse()
                {
                    Status = ResStrings.FAILURE,
                    StatusDescription = ex.Message
                };
                _contractsByCustomer.Add(contractsByCustomerResponse);
            }
            finally
            {
                // The connection is closed on every path, including the early validation return.
                DBUtils.CloseConnection();
            }
            return _contractsByCustomer;
        }

        /// <summary>
        /// Build a collection of unique contracts
        /// </summary>
        /// <param name="customerNumber">Customer Number</param>
        /// <param name="contractNumber">Contract Number</param>
        private void BuildContractsByCustomer(string customerNumber, string contractNumber, int includeMeterGroupDetails)
        {
            //get the contract list
            _contracts = ContractUtils.GetContractsByCustomer(customerNumber, contractNumber, includeMeterGroupDetails);
            //build the distinct list of the contract
            var distinctContractNumber = (from c in _contracts
                                          select new
                                          {
                                              ContractNumber = c.ContractNumber,
                                              CustomerNumber = c.CustomerNumber,
                                              CustomerAddress = c.CustomerAddress,
                                              BillToCustomerNumber = c.BillToCustomerNumber,
                                              BillToAddress = c.BillToAddress,
                                              ContractType = c.ContractType,
                                              ContractTypeDescription = c.ContractTypeDescription,
                                              StartDate = c.StartDate,
                                              ExpirationDate = c.ExpirationDate,
                                              IsActive = c.IsActive,
                                              ContractStatus = c.ContractStatus
                                          }).Distinct();
            //build the response class
            ContractsByCustomerResponse contractsByCustomerResponse = new ContractsByCustomerResponse()
            {
                AdditionalParameters = null,
                Status = ResStrings.SUCCESS,
                StatusDescription = string.Empty,
                ContractsByCustomerArray = new ContractsByCustomerArray()
                
            };

            //buil the contracts list
            foreach (var dc in distinctContractNumber)
            {
                ContractByCustomer contractByCustomer = new ContractByCustomer()
                {
                    AdditionalParameters = null,
                    ContractNumber = dc.ContractNumber,
                    CustomerNumber = dc.CustomerNumber,
                    CustomerAddress = dc.CustomerAddress,
                    BillToCustomerNumber = dc.BillToCustomerNumber,
                    BillToAddress = dc.BillToAddress,
                    ContractType = dc.ContractType,
                    ContractTypeDescription = dc.ContractTypeDescription,
                    StartDate = dc.StartDate,
                    ExpirationDate = dc.ExpirationDate,
                    IsActive = dc.IsActive,
                    ContractStatus = dc.ContractStatus,
                    ContractMeterDetails = new List<ContractMeterDetail>()
                };
                //filter the list byt our distinct contract
                var meterGroupDetails = _contracts.Where(w => w.ContractNumber == dc.ContractNumber);
                
                //build the meter details if include
                if (includeMeterGroupDetails == 1)
                {
                    // Each source row becomes one meter detail, so a contract with three meter
                    // groups yields three details.
                    foreach(var mg in meterGroupDetails)
                    {
                        ContractMeterDetail contractMeterDetail = new ContractMeterDetail()
                        {
                            ContractMeterGroup = mg.ContractMeterGroup,
                            Allowance = mg.Allowance,
                            MeterRate = mg.MeterRate,
                            OverageBillingCycle = mg.OverageBillingCycle
                        };
                        contractByCustomer.ContractMeterDetails.Add(contractMeterDetail);
                    }
                }
                contractsByCustomerResponse.ContractsByCustomerArray.Add(contractByCustomer);
            }
            // A single SUCCESS response holds every contract. An empty query result still gives
            // SUCCESS with an empty array.
            _contractsByCustomer.Add(contractsByCustomerResponse);
        }

        /// <summary>
        /// Validates the parameter of GetContractsByCustomer Method
        /// </summary>
        /// <param name="customerNumber"></param>
        /// <param name="contractNumber"></param>
        /// <returns></returns>
        private bool ValidateGetContractsByCustomerParameter(string customerNumber, string contractNumber)
        {
            List<bool> validationSuccess = new List<bool>();
            _customerContactDetailsStatusDescription = string.Empty;

            // Each validator appends its message to _contractsByCustomerStatusDescription, and all
            // validators run before the result is combined.
            validationSuccess.Add(ValidateGetContractsByCustomerCustomereNumberParameter(customerNumber));
            validationSuccess.Add(ValidateGetContractsByCustomerCustomerContractParameter(customerNumber, contractNumber));

            return !(validationSuccess.Contains(false));
        }

        /// <summary>
        /// Validate the customer number parameter.
        /// </summary>
        /// <param name="customerNumber"></param>
        /// <returns></returns>
        private bool ValidateGetContractsByCustomerCustomereNumberParameter(string customerNumber)
        {
            bool result = true;

            //check customer number
            if (string.IsNullOrWhiteSpace(customerNumber))
            {
                _contractsByCustomerStatusDescription += ResErrors.CUSTOMER_NUMBER_IS_REQUIRED + " ";
                result = false;
            }
            else
            {
                // Existence is checked only for a non-blank number, so a blank number reports just
                // "required".
                if (!SolmeNo.CustomerUtils.CustomerExists(customerNumber))
                {
                    _contractsByCustomerStatusDescription += ResErrors.CUSTOMER_NOT_FOUND + " ";
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Validate the customer number and the contract number parameters.
        /// </summary>
        /// <param name="customerNumber"></param>
        /// <param name="contractNumber"></param>
        /// <returns></returns>
        private bool ValidateGetContractsByCustomerCustomerContractParameter(string customerNumber, string contractNumber)
        {
            bool result = true;
            //check if we have contract number
            if (string.IsNullOrWhiteSpace(contractNumber)) return result;

            //check if the contract exists
            if (!ContractUtils.ContractExists(contractNumber))
            {
                _contractsByCustomerStatusDescription += ResErrors.CONTRACT_NOT_FOUND + " ";
                result = false;
            }
            else
            {
                //check if the contract belongs to the customer
                if (!ContractUtils.CustomerContractExists(customerNumber, contractNumber))
                {
                    _contractsByCustomerStatusDescription += ResErrors.CUSTOMER_CONTRACT_NOT_FOUND + " ";
                    result = false;
                }
                return result;
            }

            return result;
        }

        /// <summary>
        /// Get the locations associated with a customer.
        /// </summary>
        /// <param name="userid">ERP username. Required.</param>
        /// <param name="password">ERP password. Required.</param>
        /// <param name="dataBaseInstance">Custom database name. Will use <b>DefaultDataBaseInstance</b> parameter in config file if it does not exist.</param>
        /// <param name="customerNumber">Customer Number. Required.</param>
        /// <returns>
        /// Returns CustomerLocations object. result depends on the Status result in CustomerLocationsResponse object.
        /// Status Description will indicate details if Status is FAILED. If Status is SUCCESS then the call was successful.
        /// </returns>
        /// <remarks>The method <b>GetCustomerLocations</b> is used to retrieve the managing customer and its associated location customers.
        /// </remarks>
        public CustomerLocations GetCustomerLocations(string pgmid, string userid, string password, string dataBaseInstance, string customerNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            string dbInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            try
            {

                // Check the user authentication, it will throw expection if rights are violated.
                AuthInfo authInfo = new AuthInfo() { User = userid, CompanyID = dbInstance, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(authInfo, "GetCustomerLocations", (int)DBUtils.RightsCode.ViewRights, true);

                //validate the parameters
                if (!ValidateGetCustomerLocationsParameters(customerNumber))
                {
                    CustomerLocationsResponse customerLocationsResponse = new CustomerLocationsResponse()
                    {
                                              Status = ResStrings.FAILURE,
                                              StatusDescription = _CustomerLocationsStatusDescription
                                              };
                    _customerLocations.Add(customerLocationsResponse);
                    return _customerLocations;
                }

                BuildCustomerLocations(customerNumber);

            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                CustomerLocationsResponse customerLocationsResponse = new CustomerLocationsResponse()
                {
                    Status = ResStrings.FAILURE,
                    StatusDescription = ex.Message
                };
                _customerLocations.Add(customerLocationsResponse);
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            return _customerLocations;
        }

        /// <summary>
        ///  buid the associated customer list, based on the ManagedCustomerID
        /// </summary>
        /// <param name="customerNumber">Customer Number</param>
        private void BuildCustomerLocations(string customerNumber)
        {
            //build the response class
            CustomerLocationsResponse customerLocationsResponse = new CustomerLocationsResponse()
            {
                AdditionalParameters = null,
                Status = ResStrings.SUCCESS,
                StatusDescription = string.Empty,
                CustomerLocationsArray = new CustomerLocationsArray()
                
            }; 
            // The customer's locations are looked up by internal ID, so the number is converted
            // first.
            int customerId = SolmeNo.CustomerUtils.GetCustomerId(customerNumber);
            List<ESN_CustomerLocation> customerLocation = SolmeNo.CustomerUtils.GetCustomerLocations(customerId);
            
			//take the managng customer info 
			ESN_CustomerLocation managingCustomer = customerLocation.FirstOrDefault(x => x.CustomerID == customerId);
			customerLocationsResponse.CustomerLocationsArray.CustomerNumber = managingCustomer.CustomerNumber;
			customerLocationsResponse.CustomerLocationsArray.CustomerName = managingCustomer.CustomerName;
            customerLocationsResponse.CustomerLocationsArray.CustomerAddress = managingCustomer.Address;
            customerLocationsResponse.CustomerLocationsArray.CustomerCity = managingCustomer.City;
            customerLocationsResponse.CustomerLocationsArray.CustomerState = managingCustomer.State;
            customerLocationsResponse.CustomerLocationsArray.CustomerZip = managingCustomer.Zip;
            customerLocationsResponse.CustomerLocationsArray.CustomerCountry = managingCustomer.Country;
			
            // The managing customer is removed so that LocationCustomers and RecordCount cover
            // only the linked locations. For example, a managing customer plus three locations
            // gives a RecordCount of 3.
            customerLocation.Remove(managingCustomer);
			customerLocationsResponse.CustomerLocationsArray.LocationCustomers = customerLocation;
            customerLocationsResponse.RecordCount = customerLocation.Count;
            _customerLocations.Add(customerLocationsResponse);
        }

        /// <summary>
        /// Validate the parameters of GetCustomerLocations method
        /// </summary>
        /// <param name="customerNumber">Customer Number</param>
        /// <returns></returns>
        private bool ValidateGetCustomerLocationsParameters(string customerNumber)
        {
            List<bool> validationSuccess = new List<bool>();
            _CustomerLocationsStatusDescription = string.Empty;

            // The list form matches the other validators, even though only one check runs here.
            validationSuccess.Add(ValidateGetCustomerLocationsCustomerParameter(customerNumber));

            return !(validationSuccess.Contains(false));
        }

        /// <summary>
        /// Validate the customer number parameter
        /// </summary>
        /// <param name="customerNumber">Customer Number</param>
        /// <returns></returns>
        private bool ValidateGetCustomerLocationsCustomerParameter(string customerNumber)
        {
            bool result = true;

            //check customer number
            if (string.IsNullOrWhiteSpace(customerNumber))
            {
                _CustomerLocationsStatusDescription += ResErrors.CUSTOMER_NUMBER_IS_REQUIRED + " ";
                result = false;
            }
            else
            {
                if (!SolmeNo.CustomerUtils.CustomerExists(customerNumber))
                {
                    _CustomerLocationsStatusDescription += ResErrors.CUSTOMER_NOT_FOUND + " ";
                    result = false;
                }
            }

            return result;
        }
        /// <summary>
        /// Gets the customer list information provided by the criteria.
        /// </summary>
        /// <param name="pgmid">Retained for future use.</param>
        /// <param name="userid">ERP username. Required.</param>
        /// <param name="password">ERP password. Required.</param>
        /// <param name="dataBaseInstance">Custom database name. Will use <b>DefaultDataBaseInstance</b> parameter in config file if it does not exist.</param>
        /// <param name="name">Filter. Default is empty. This will then get all customers.</param>
        /// <param name="address">Filter. Default is empty. This will then get all customers.</param>
        /// <param name="city">Filter. Default is empty. This will then get all customers.</param>
        /// <param name="state">Filter. Default is empty. This will then get all customers.</param>
        /// <param name="zip">Filter. Default is empty. This will then get all customers.</param>
        /// <param name="phone">Filter. Default is empty. This will then get all customers.</param>
        /// <param name="contact">Filter. Default is empty. This will then get all customers.</param>
        /// <param name="additionalParameters">Additional params of the method.</param>
        /// <returns>
        /// Returns CustomerListExt obj. result depends on the Status result in CustomerListExtResponse object.
        /// Status Description will indicate details if Status is FAILED. If Status is SUCCESS then the call was successful.
        /// CustomerListArray property will contain Customer Lists.
        /// </returns>
        /// <remarks>The method <b>GetCustomerListExt</b> is used to retrieve the list of active customers.
        /// The criteria to filter the list are the following parameters if they are not empty:
        /// Date, Name, Address, City, State, Zip, Phone, Contact, Email and Ticket Number.
        /// </remarks>
        public CustomerListExt GetCustomerListExt(string pgmid, string userid, string password, string dataBaseInstance,
            DateTime dateTime, string name, string address, string city, string state, string zip, string phone, string contact, string email, string ticketNumber, List<KeyValuePair<string, string>> additionalParameters)
        {

            string dbInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            CustomerListExt result = new CustomerListExt();
            CustomerListExtResponse customerListExtResponse = new CustomerListExtResponse();
            result.Add(customerListExtResponse);

            try
            {

                // Check the user authentication, it will throw expection if rights are violated.
                AuthInfo authInfo = new AuthInfo() { User = userid, CompanyID = dbInstance, Password = password, Version = "8.5.0" };
                // Rights are checked under the name "CustomerList", not under this method's name.
                DBUtils.ValidateRights(authInfo, "CustomerList", (int)DBUtils.RightsCode.ViewRights, true);

                // build our select
                SQLString oSql = new SQLString(@"SELECT
						arc.CustomerNumber,
						arc.CustomerName,
						arc.Address,
						arc.City,
						arc.State,
						arc.Zip,
						arc.Country,
						arc.Phone1,
						arc.Phone2,
						arc.CreateDate,
						arc.LastUpdate,
						arc.SalesRepID,
						sha.AgentNumber SalesRepNumber,
						sha.PrefFullName SalesRepName,
                        sha.Email,
						sha.WorkPhone,
						shamngr.AgentNumber ManagerNumber,
						shamngr.PrefFullName ManagerName
					FROM ARCustomers arc 
                    LEFT JOIN ARSalesReps ars on ars.SalesRepID = arc.SalesRepID
					LEFT JOIN ShAgents sha on sha.AgentID = arc.SalesRepID
					LEFT JOIN shAgents shamngr on shamngr.AgentID = sha.ManagerID");



                // Optional joins must be appended before the WHERE clause that follows. Their join
                // condition carries the filter: the INNER JOIN to CMContacts drops customers with
                // no matching contact.
                if (!String.IsNullOrWhiteSpace(contact))
                {
                    // Wrapping the value in % makes every filter a substring match. For example,
                    // "acme" matches "The Acme Co".
                    string sContact = "%" + contact + "%";
                    oSql.Append(@" LEFT JOIN ARCustomerContact arcc ON arc.CustomerID = arcc.CustomerID
	                            INNER JOIN CMContacts cmc ON arcc.ContactID = cmc.ContactID 
                                AND cmc.PrefFullName LIKE [@Contact] ");
                    oSql.addString("@Contact", sContact);
                }


                // A customer is returned once for each matching call row. Several matching
                // contacts or calls therefore repeat the customer in the list.
                if (!string.IsNullOrWhiteSpace(ticketNumber))
                {
                    string stickerNumber = "%" + ticketNumber + "%";
                    oSql.Append(@" INNER JOIN SCCalls scc ON arc.CustomerID = scc.CustomerID
                                AND scc.CallNumber LIKE [@TicketNumber] ");
                    oSql.addString("@TicketNumber", stickerNumber);
                }
                
                // Only active customers are ever returned. Every later filter is ANDed onto this
                // clause.
                oSql.Append(" WHERE (arc.Active = 1) ");

                
                // DateTime.MinValue means no date filter. Any other value keeps customers updated
                // on or after it.
                if (dateTime != DateTime.MinValue)
                {
                    oSql.Append(" AND arc.LastUpdate >= [@DateTime] ");
                    oSql.addDateTime("@DateTime", dateTime);
                }


                if (!string.IsNullOrWhiteSpace(name))
                {
                    string sName = "%" + name + "%";
                    oSql.Append(" AND arc.CustomerName LIKE [@CustomerName] ");
                    oSql.addString("@CustomerName", sName);
                }

                if (!string.IsNullOrWhiteSpace(address))
                {
                    string sAddress = "%" + address + "%";
                    oSql.Append(" AND arc.Address LIKE [@Address] ");
                    oSql.addString("@Address", sAddress);
                }

                if (!string.IsNullOrWhiteSpace(city))
                {
                    string scity = "%" + city + "%";
                    oSql.Append(" AND arc.City LIKE [@City] ");
                    oSql.addString("@City", scity);
                }

                if (!string.IsNullOrWhiteSpace(state))
                {
                    string sstate = "%" + state + "%";
                    oSql.Append(" AND arc.State LIKE [@State] ");
                    oSql.addString("@State", sstate);
                }

                if (!string.IsNullOrWhiteSpace(zip))
                {
                    string szip = "%" + zip + "%";
                    oSql.Append(" AND arc.Zip LIKE [@Zip] ");
                    oSql.addString("@Zip", szip);
                }

                if (!string.IsNullOrWhiteSpace(phone))
                {
                    string sphone1 = "%" + phone + "%";
                    oSql.Append(" AND arc.Phone1 LIKE [@Phone1] ");
                    oSql.addString("@Phone1", sphone1);
                }

                if (!string.IsNullOrWhiteSpace(email))
                {
                    string semail = "%" + email + "%";
                    oSql.Append(" AND arc.Email LIKE [@Email] ");
                    oSql.addString("@Email", semail);
                }

                // The alias table check runs once, before the row loop, rather than once per
                // customer.
                bool isCustomerAliasTableExist = SolmeNo.ESN_Customer.CustomerAliasTableExist();
                
                Results rst;
                if (DG.DB.Connection.ExecuteSQLStringWithRs(oSql, out rst))
                {
                    // Status is SUCCESS only when the query runs. When it fails, the pre-added
                    // response keeps its default status and an empty list.
                    customerListExtResponse._Status = ResStrings.SUCCESS;
                    customerListExtResponse._StatusDescription = string.Empty;

                    while (rst.HasMoreRecords())
                    {

                        customerListExtArray customerListArray = new customerListExtArray();
                        customerListArray._CustomerNumber = rst.FieldValueString("CustomerNumber");
                        customerListArray._CustomerName = rst.FieldValueString("CustomerName");
                        customerListArray._Address = rst.FieldValueString("Address");
                        customerListArray._State = rst.FieldValueString("State");
                        customerListArray._City = rst.FieldValueString("City");
                        customerListArray._Zip = rst.FieldValueString("Zip");
                        customerListArray._Country = rst.FieldValueString("Country");
                        customerListArray._Phone1 = rst.FieldValueString("Phone1");
                        customerListArray._Phone2 = rst.FieldValueString("Phone2");
                        customerListArray._AdditionalParameters.Add(new KeyValuePair<string, string>() { Key = "CreateDate", Value = rst.FieldValueDateTime("CreateDate") != DateTime.MinValue ? rst.FieldValueDateTime("CreateDate").ToString("yyyy-MM-dd HH:mm:ss") : string.Empty });
                        customerListArray._AdditionalParameters.Add(new KeyValuePair<string, string>() { Key = "LastUpdate", Value = rst.FieldValueDateTime("LastUpdate") != DateTime.MinValue ? rst.FieldValueDateTime("LastUpdate").ToString("yyyy-MM-dd HH:mm:ss") : string.Empty});
                        customerListArray._AdditionalParameters.Add(new KeyValuePair<string, string>() { Key = "SalesRepNumber", Value = rst.NZFieldValueString("SalesRepNumber") });
                        customerListArray._AdditionalParameters.Add(new KeyValuePair<string, string>() { Key = "SalesRepName", Value = rst.NZFieldValueString("SalesRepName") });
                        customerListArray._AdditionalParameters.Add(new KeyValuePair<string, string>() { Key = "SalesRepEmail", Value = rst.NZFieldValueString("Email") });
                        customerListArray._AdditionalParameters.Add(new KeyValuePair<string, string>() { Key = "SalesRepPhone", Value = rst.NZFieldValueString("WorkPhone") });
                        customerListArray._AdditionalParameters.Add(new KeyValuePair<string, string>() { Key = "ManagerNumber", Value = rst.NZFieldValueString("ManagerNumber") });
                        customerListArray._AdditionalParameters.Add(new KeyValuePair<string, string>() { Key = "ManagerName", Value = rst.NZFieldValueString("ManagerName") });
                        
                        // Aliases are fetched per customer with a separate lookup, one per
                        // returned row. When the table does not exist, _CustomerAliases is left as
                        // initialised.
                        if (isCustomerAliasTableExist)
                        {
                            List<customerAliasesExtArray> custAliasExtArrayTmp = new List<customerAliasesExtArray>();
                            var customerAliases = SolmeNo.ESN_Customer.GetCustomerAliases(customerListArray._CustomerNumber);
                            foreach (var customerAlias in customerAliases)
                            {
                                customerAliasesExtArray custAliasExtArray = new customerAliasesExtArray();
                                custAliasExtArray._CustomerAlias = customerAlias.CustomerAlias;
                                custAliasExtArrayTmp.Add(custAliasExtArray);
                            }

                            customerListArray._CustomerAliases = custAliasExtArrayTmp;
                        }

                        // Add Customer item to result.
                        customerListExtResponse.CustomerListArray.Add(customerListArray);
                        rst.MoveNext();

                    }
                }

                DG.DB.Connection.CloseResults(rst);

                DBUtils.CloseConnection();

            }
            catch (InvalidOperationException faultException)
            {
                _oLog.Debug(faultException.Message);
                DBUtils.CloseConnection();
                throw;
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                throw;
            }

            return result;
        }

        /// <summary>
        /// Gets the Active Sales Quotes by calendar date.
        /// </summary>
        /// <param name="userid">ERP username. Required.</param>
        /// <param name="password">ERP password. Required.</param>
        /// <param name="dataBaseInstance">Custom database name. Will use <b>DefaultDataBaseInstance</b> parameter in config file if it does not exist.</param>
        /// <param name="shipTo">Customer corresponding to Ship To.</param>
        /// <param name="contactNumber">Contact number that is contacted</param>
        /// <param name="startDate">Start date</param>
        /// <param name="endDate">End date</param>
        /// <returns>Returns ActiveSalesQuotesByDate object.
        /// Status will indicate result of the API call. Must refer to Status Description if the result value is FAILED</returns>
        /// <remarks>The method <b>GetActiveSalesQuotesByDate</b> is used to retrieve the list of active sales quotes of a customer contact</remarks>
        public ActiveSalesQuotesByDate GetActiveSalesQuotesByDate(string pgmid, string userid, string password, string dataBaseInstance,
            string contactNumber, string shipTo, DateTime startDate, DateTime endDate, List<KeyValuePair<string, string>> additionalParameters)
        {
            string dbInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            try
            {
                // Check the user authentication, it will throw expection if rights are violated.
                AuthInfo authInfo = new AuthInfo() { User = userid, CompanyID = dbInstance, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(authInfo, "GetActiveSalesQuotesByDate", (int)DBUtils.RightsCode.ViewRights, true);

                // All three checks run and append to one description. An empty contact or ship-to
                // customer therefore also fails the contact-to-customer check.
                if (!ValidateGetActiveSalesQuotesByDateParameters(contactNumber, shipTo))
                {
                    ActiveSalesQuotesByDateResponse activeSalesQuotesResponse = new ActiveSalesQuotesByDateResponse()
                    {
                                                Status = ResStrings.FAILURE,
                                                StatusDescription = _activeSalesQuotesByDateStatusDescription
                                                };
                    _activeSalesQuotesByDate.Add(activeSalesQuotesResponse);
                }
                else
                {
                    // The numbers are converted to internal IDs only after validation has
                    // confirmed that both exist.
                    int contactID = SolmeNo.CustomerUtils.GetContactId(contactNumber);
                    int custID = SolmeNo.CustomerUtils.GetCustomerId(shipTo);
                    BuildActiveSalesQuotesByDate(startDate, endDate, contactID, custID);
                }
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                ActiveSalesQuotesByDateResponse activeSalesQuotesResponse = new ActiveSalesQuotesByDateResponse()
                {
                    Status = ResStrings.FAILURE,
                    StatusDescription = ex.Message
                };
                _activeSalesQuotesByDate.Add(activeSalesQuotesResponse);
            }
            finally
            {
                DBUtils.CloseConnection();
            }
            return _activeSalesQuotesByDate;
        }

        /// <summary>
        /// Build the items of Sales Quotes by calendar date
        /// </summary>
        /// <param name="startDate">The start date parameter from GetActiveSalesQuotesByDate method</param>
        /// <param name="endDate">The end date parameter from GetActiveSalesQuotesByDate method</param>
        /// <param name="contactID">Contact ID found in the database</param>
        /// <param name="shipToID">CutomerID found in the database that is equal to shipTo parameter of GetActiveSalesQuotesByDate method</param>
        private void BuildActiveSalesQuotesByDate(DateTime startDate, DateTime endDate, int contactID, int shipToID)
        {
            //get the sales quotes list
            _salesQuotes = SolmeNo.SalesUtils.GetActiveSalesQuotesByDates(startDate, endDate, contactID, shipToID);
            //build the response class
            ActiveSalesQuotesByDateResponse activeSalesQuotesResponse = new ActiveSalesQuotesByDateResponse()
            {
                AdditionalParameters = null,
                Status = ResStrings.SUCCESS,
                StatusDescription = string.Empty,
                ActiveSalesQuotesArray = new ActiveSalesQuotesArray()
            };
            //build the sales quotes list
            foreach (var sq in _salesQuotes)
            {
                ActiveSalesQuotes activeSalesQuotes = new ActiveSalesQuotes()
                {
                    AdditionalParameters = null,
                    SalesQuoteNumber = sq.SalesQuoteNumber,
                    Description = sq.Description,
                    Date = sq.Date,
                    CustomerPONumber = sq.CustomerPONumber,
                    OrderedBy = sq.OrderedBy,
                    SalesRep = sq.SalesRep,
                    OrderType = sq.OrderType,
                    DueDate = sq.DueBy,
                    ShippingAttentionTo = sq.ShippingAttentionTo,
                    ShippingAddress = sq.ShippingAddress,
                    ShippingCity = sq.ShippingCity,
                    ShippingState = sq.ShippingState,
                    ShippingZip = sq.ShippingZip,
                    BillingAttentionTo = sq.BillingAttentionTo,
                    BillingAddress = sq.BillingAddress,
                    BillingCity = sq.BillingCity,
                    BillingState = sq.BillingState,
                    BillingZip = sq.BillingZip,
                    Total = sq.Total,
                    Tax = sq.Tax
                };
                activeSalesQuotesResponse.ActiveSalesQuotesArray.Add(activeSalesQuotes);
            }
            _activeSalesQuotesByDate.Add(activeSalesQuotesResponse);
        }

        /// <summary>
        /// Validate the parameters of GetActiveSalesQuotesByDate method
        /// </summary>
        /// <param name="contactNumber">Contact Number exsiting in the database</param>
        /// <param name="shipTo">Customer corresponding to Ship To</param>
        /// <returns>True if validation is passed; False otherwise</returns>
        private bool ValidateGetActiveSalesQuotesByDateParameters(string contactNumber, string shipTo)
        {
            List<bool> validationSuccess = new List<bool>();
            _activeSalesQuotesByDateStatusDescription = string.Empty;

            validationSuccess.Add(ValidateGetActiveSalesQuotesByDateContactParameter(contactNumber));
            validationSuccess.Add(ValidateGetActiveSalesQuotesByDateShipToParameter(shipTo));
            // The ship-to customer is passed first here, which is the reverse of the outer
            // method's parameter order.
            validationSuccess.Add(ValidateGetActiveSalesQuotesByDateContactShipToParameter(shipTo, contactNumber));
            

            return !(validationSuccess.Contains(false));
        }

        /// <summary>
        /// Validate the contact number parameter of GetActiveSalesQuotesByDate method
        /// </summary>
        /// <param name="contactNumber">Contact Number exisitng in the database</param>
        /// <returns>True if validation is passed; False otherwise</returns>
        private bool ValidateGetActiveSalesQuotesByDateContactParameter(string contactNumber)
        {
            bool result = true;

            //check contact number
            if (string.IsNullOrWhiteSpace(contactNumber))
            {
                _activeSalesQuotesByDateStatusDescription += ResErrors.CONTACT_NUMBER_IS_REQUIRED + " ";
                result = false;
            }
            else
            {
                if (!SolmeNo.CustomerUtils.ContactExists(contactNumber))
                {
                    _activeSalesQuotesByDateStatusDescription += ResErrors.CONTACT_NOT_FOUND + " ";
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Validate the shipTo, parameter of GetActiveSalesQuotesByDate method
        /// </summary>
        /// <param name="shipTo">Customer corresponding to Ship To</param>
        /// <returns>True if validation is passed; False otherwise</returns>
        private bool ValidateGetActiveSalesQuotesByDateShipToParameter(string shipTo)
        {
            bool result = true;

            //check customer number
            if (string.IsNullOrWhiteSpace(shipTo))
            {
                _activeSalesQuotesByDateStatusDescription += ResErrors.CUSTOMER_NUMBER_IS_REQUIRED + " ";
                result = false;
            }
            else
            {
                if (!SolmeNo.CustomerUtils.CustomerExists(shipTo))
                {
                    _activeSalesQuotesByDateStatusDescription += ResErrors.CUSTOMER_NOT_FOUND + " ";
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Validate that the contact belongs to the shipTo customer of GetActiveSalesQuotesByDate method
        /// </summary>
        /// <param name="shipTo">Customer corresponding to Ship To</param>
        /// <param name="contactNumber">Contact Number</param>
        /// <returns>True if validation is passed; False otherwise</returns>
        private bool ValidateGetActiveSalesQuotesByDateContactShipToParameter(string shipTo, string contactNumber)
        {
            bool result = true;
            // This check runs even when either value is blank or unknown, so it adds its own
            // message on top of the earlier ones.
            if (!SolmeNo.CustomerUtils.CustomerContactExists(shipTo, contactNumber))
            {
                _activeSalesQuotesByDateStatusDescription += ResErrors.CUSTOMER_CONTACT_NOT_FOUND + " ";
                result = false;
            }

            return result;
        }
        /// <summary>
        /// Gets the information about the contract and lease informaton based on the Customer Number.
        /// </summary>
        /// <param name="userid">ERP username. Required.</param>
        /// <param name="password">ERP password. Required.</param>
        /// <param name="dataBaseInstance">Custom database name. Will use <b>DefaultDataBaseInstance</b> parameter in config file if it does not exist.</param>
        /// <param name="customerNumber">Customer Number. Required.</param>
        /// <returns>
        /// Returns GetContractLeaseListByCustomer obj. result depends on the Status result in GetContractLeaseListByCustomerResponse object.
        /// Status Description will indicate details if Status is FAILED. If Status is SUCCESS then the call was successful.
        /// </returns>
        /// <remarks>The method <b>GetContractLeaseListByCustomer</b> is used to retrieve the List of  specific additional information about the 'Contract' and 'Lease'
        /// </remarks>
        public GetContractLeaseListByCustomer GetContractLeaseListByCustomer(string pgmid, string userid, string password, string dataBaseInstance, string customerNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            string dbInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
			GetContractLeaseListByCustomer result = new GetContractLeaseListByCustomer();
			GetContractLeaseListByCustomerResponse getContractLeaseByCustomerResponse = new GetContractLeaseListByCustomerResponse();
            
            // The response is added before the try block, so early returns hand back this same
            // object with the status changed.
            getContractLeaseByCustomerResponse.Status = ResStrings.SUCCESS;
            getContractLeaseByCustomerResponse.StatusDescription = string.Empty; 
			result.Add(getContractLeaseByCustomerResponse); 

			try
			{
                // The customer number is checked before authentication, so a blank number returns
                // FAILURE without validating credentials.
                if (string.IsNullOrWhiteSpace(customerNumber))
                {
                    getContractLeaseByCustomerResponse.Status = ResStrings.FAILURE;
                    getContractLeaseByCustomerResponse.StatusDescription = ResErrors.CUSTOMER_NUMBER_IS_REQUIRED;
                    // This return is inside the try block, and no finally block follows it, so the
                    // connection is not closed on this path.
                    return result;
                }

				// Check the user authentication, it will throw expection if rights are violated.
				AuthInfo authInfo = new AuthInfo() { User = userid, CompanyID = dbInstance, Password = password, Version = "8.5.0" }; 
				DBUtils.ValidateRights(authInfo, "GetContractLeaseListByCustomer", (int)DBUtils.RightsCode.ViewRights, true);

                // At this point the number is known to be non-blank, so only the existence test
                // decides the outcome.
                if (!string.IsNullOrWhiteSpace(customerNumber) && !CustomerUtils.CustomerExists(customerNumber))
				{
					getContractLeaseByCustomerResponse.Status = ResStrings.FAILURE;
                    getContractLeaseByCustomerResponse.StatusDescription = ResErrors.CUSTOMER_NOT_FOUND;
					DBUtils.CloseConnection();
					return result;
				} 

				List<ESN_ContractLeaseByCustomer> lstQuaroVikLeaseByCustomer = new List<ESN_ContractLeaseByCustomer>();
				lstQuaroVikLeaseByCustomer = ContractUtils.GetLeaseContractListByCustomerNumber(customerNumber);
                // Each lease row is mapped one to one. No rows leaves SUCCESS with an empty
                // ContractLeaseArray.
                getContractLeaseByCustomerResponse.ContractLeaseArray.AddRange( lstQuaroVikLeaseByCustomer.Select(c => new ContractLeaseByCustomer()
                                                                                                                    {
                                                                                                                        LeaseNumber = c.LeaseNumber,
                                                                                                                        CustomerNumber = c.CustomerNumber,
                                                                                                                        CustomerName = c.CustomerName,
                                                                                                                        LeaseCompanyNumber = c.LeaseCompanyNumber,
                                                                                                                        LeaseCompanyName = c.LeaseCompanyName,
                                                                                                                        LeaseCode = c.LeaseCode,
                                                                                                                        LeaseCodeDescription = c.LeaseCodeDescription,
                                                                                                                        StartDate = c.StartDate,
                                                                                                                        TerminationDate =  c.TerminationDate,
                                                                                                                        IsActive = c.IsActive 
                                                                                                                    }));
                
                getContractLeaseByCustomerResponse.Status = ResStrings.SUCCESS;
                getContractLeaseByCustomerResponse.StatusDescription = string.Empty;
                DBUtils.CloseConnection();

			}
			catch (InvalidOperationException faultException)
			{ 
				_oLog.Debug(faultException.Message);
				DBUtils.CloseConnection();
				throw;
			}
			catch (Exception ex)
			{ 
				_oLog.Debug(ex.Message);
				DBUtils.CloseConnection();
				throw;
			}

			return result;
        }
    }
}
