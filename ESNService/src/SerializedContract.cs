/*
 * Looks up invoices, contracts, customer balances and custom properties, and returns each result
 * wrapped in a response collection that carries a status and a status description. Each public
 * method takes the database instance from its argument or from the DefaultDataBaseInstance app
 * setting, builds an AuthInfo and checks view rights. It then validates its inputs and either
 * appends a failure response or calls a Build helper, which fetches data through utility classes
 * and appends a success response. Exceptions are logged at debug level and become a failure
 * response carrying the exception message, and a finally block closes the database connection
 * however the method exits. Validators reset and then append to shared status-description fields
 * that callers read when building failure responses, so validation must run before those fields
 * are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolmeNo;
using SolmeNo.Resources;
using System.Configuration;
using System.Data;
using SyviZo.Models;
using SyviZo.Filters;
using System.Management;
using TPL = System.Threading.Tasks;
using log4net;

namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {

        #region Private Fields

		private List<ESN_ActiveSalesOrderDetails> _salesOrderDetails;
		private ESN_GetSalesOrderByID _salesOrder;
		private List<ESN_ActiveSalesQuoteDetails> _salesQuoteDetails;
		private List<ESN_ActiveSalesOrdersByDate> _salesOrders;
		private const string ADDITIONAL_INCLUDE_METER_GROUP_DETAILS = "INCLUDEMETERGROUPDETAILS";
		private List<ESN_ContractsByCustomer> _contracts;
		private List<ESN_ActiveSalesQuotesByDate> _salesQuotes;
		private List<ESN_CustomerServiceCallsByDate> _callDetails;
		private List<ESN_CustomerContact> _contactDetails;
		private List<ESN_ContactLocation> _contactLocations;
		private List<ESN_ContactLocation> _contactLocationsForWebRights;
		private SolmeNo.Payment _payment;
		public const string ESN_BOOTSTRAPPER_EXE = "ESNBootstrapper.exe";

        #endregion

        #region Public Methods

		/// <summary>
		/// Returns one invoice header built from the first detail row, with a line for each detail
		/// row. If no rows come back, the invoice is reported not found.
		/// </summary>
		public CustomerInvoiceDetailExt GetCustomerInvoiceDetailExt(string pgmid, 
			string userid, 
			string password,
			string dataBaseInstance,
			string internalInvoiceNumber)
		{
			// A null, empty or whitespace-only instance name falls back to the
			// DefaultDataBaseInstance app setting; every public method here opens with the same
			// rule.
			string sDataBaseInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

			// One header object serves every outcome. Success, rights failure, missing number, not
			// found and exception each set its status fields and add it to the returned collection
			// once, so callers get a single entry.
			customerInvoiceDetailExt _customerInvoiceDetailExt = new customerInvoiceDetailExt();

			CustomerInvoiceDetailExt _invoiceDetails = new CustomerInvoiceDetailExt();

			try
			{
				// The caller's credentials, with the resolved instance as CompanyID, form the
				// identity checked against the rights for this operation.
				AuthInfo auth = new AuthInfo { User = userid, CompanyID = sDataBaseInstance, Password = password, Version = "8.5.0" };

				// The rights check has its own try, so a rejection returns early with the
				// exception message as the description, before the invoice number is looked at;
				// the outer finally still closes the connection.
				try
				{
					DBUtils.ValidateRights(auth, "GetCustomerInvoiceDetailExt", (int)DBUtils.RightsCode.ViewRights, true);
				}
				catch (Exception authEx)
				{
					_customerInvoiceDetailExt._Status = ResStrings.FAILURE;
					_customerInvoiceDetailExt._StatusDescription = authEx.Message;
					_invoiceDetails.Add(_customerInvoiceDetailExt);

					return _invoiceDetails;
				}

				// A missing number is rejected before any query is made.
				if (string.IsNullOrWhiteSpace( internalInvoiceNumber))
				{
					_customerInvoiceDetailExt._Status = ResStrings.FAILURE;
					_customerInvoiceDetailExt._StatusDescription = ResErrors.INTERNAL_INVOICE_NUMBER_REQUIRED;
					_invoiceDetails.Add(_customerInvoiceDetailExt);

					return _invoiceDetails;
				}

				// The lookup is keyed by the internal invoice number alone; an empty list leads to
				// the not-found branch below.
				List<ESN_InvoiceDetail> invDt = ServiceUtils.GetCustomerInvoiceDetail( internalInvoiceNumber);

				if (invDt.Count > 0)
				{
					// Invoice-level values on rows after the first are never read.
					_customerInvoiceDetailExt._CustomerInvoiceNumber = invDt[0].InvoiceNumber;
					_customerInvoiceDetailExt._InvoiceDate = invDt[0].InvoiceDate;
					_customerInvoiceDetailExt._BillToNumber = invDt[0].BillToCustomerNumber;
					_customerInvoiceDetailExt._ShipToNumber = invDt[0].ShipToCustomerNumber;
					_customerInvoiceDetailExt._SalesRepID = invDt[0].SalesRepNumber;
					_customerInvoiceDetailExt._Attention = invDt[0].Attention;
					_customerInvoiceDetailExt._DueDate = invDt[0].DueDate;
					_customerInvoiceDetailExt._Total = Convert.ToDecimal( invDt[0].Total);
					_customerInvoiceDetailExt._PONumber = invDt[0].PONumber;
					_customerInvoiceDetailExt._BalanceDue = Convert.ToDecimal( invDt[0].BalanceDue);
					_customerInvoiceDetailExt._Tax = Convert.ToDecimal( invDt[0].Tax);
					_customerInvoiceDetailExt._PaymentTerms = invDt[0].PaymentTerms;
					_customerInvoiceDetailExt._ContactName= invDt[0].ContactName;
					_customerInvoiceDetailExt._ContactPhone = invDt[0].ContactPhone;
					_customerInvoiceDetailExt._StartDate = invDt[0].StartDate;
					_customerInvoiceDetailExt._ExpirationDate = invDt[0].ExpirationDate;
					_customerInvoiceDetailExt._CustomerName = invDt[0].AssetLocation.CustomerName;
					_customerInvoiceDetailExt._Address = invDt[0].AssetLocation.Address;
					_customerInvoiceDetailExt._City = invDt[0].AssetLocation.City;
					_customerInvoiceDetailExt._State = invDt[0].AssetLocation.State;
					_customerInvoiceDetailExt._Zip = invDt[0].AssetLocation.Zip;

					// The subtotal is summed here from each row's ExtendedPrice rather than read
					// from the data. For rows of 10.50 and 4.25 it becomes 14.75, independently of
					// the header Total and Tax.
					decimal _invoiceSubTotal = 0.0m;

					foreach (ESN_InvoiceDetail invC in invDt)
					{
						customerInvoiceArrayExt _customerInvoiceArrayExt = new customerInvoiceArrayExt();
						
						// Asset ID and system host asset ID both carry the equipment number.
						_customerInvoiceArrayExt._AssetID = invC.EquipmentNumber;
						_customerInvoiceArrayExt._SystemHostAssetID = invC.EquipmentNumber;
						_customerInvoiceArrayExt._ItemID = invC.Item;
						_customerInvoiceArrayExt._Location = invC.Location;
						_customerInvoiceArrayExt._UnitOfMeasure = invC.UnitOfMeasure;
						_customerInvoiceArrayExt._Quantity = Convert.ToDecimal(invC.Quantity);
						_customerInvoiceArrayExt._UnitPrice = Convert.ToDecimal(invC.UnitPrice);
						_customerInvoiceArrayExt._ExtendedPrice = Convert.ToDecimal(invC.ExtendedPrice);
						_customerInvoiceArrayExt._ContractType = invC.ContractType;
						_customerInvoiceArrayExt._CoveragePeriodFromDate = invC.CoveragePeriodFromDate;
						_customerInvoiceArrayExt._CoveragePeriodToDate = invC.CoveratePeriodToDate;
						_customerInvoiceArrayExt._ContractID = invC.ContractNumber;
						_customerInvoiceArrayExt._MeterCode = invC.MeterCode;
						_customerInvoiceArrayExt._PreviousMeter = Convert.ToDecimal(invC.PreviousMeter);
						_customerInvoiceArrayExt._PreviousMeterDate = invC.PreviousMeterDate;
						_customerInvoiceArrayExt._CurrentMeter = Convert.ToDecimal(invC.CurrentMeter);
						_customerInvoiceArrayExt._ServiceCopies = (int)invC.ServiceCopies;
						_customerInvoiceArrayExt._CurrentMeterDate = invC.CurrentMeterDate;
						_customerInvoiceArrayExt._ContractedUsage = Convert.ToDecimal(invC.ContractedUsage);
						_customerInvoiceArrayExt._CallID = invC.CallNumber;
						_customerInvoiceArrayExt._ChargeType = invC.ChargeType;
						_customerInvoiceArrayExt._MeterGroupID = invC.MeterGroupId.ToString();
						_customerInvoiceArrayExt._MeterGroupName = invC.MeterGroupName;

						_customerInvoiceArrayExt._MailToAttn = invC.MailToAttn;
						_customerInvoiceArrayExt._MailToName = invC.MailToName;
						_customerInvoiceArrayExt._MailToAddress = invC.MailToAddress;
						_customerInvoiceArrayExt._MailToCity = invC.MailToCity;
						_customerInvoiceArrayExt._MailToState = invC.MailToState;
						_customerInvoiceArrayExt._MailToZip = invC.MailToZip;
						_customerInvoiceArrayExt._MailToCountry = invC.MailToCountry;
						_customerInvoiceArrayExt._MeterType = invC.MeterType;
						_customerInvoiceArrayExt._Description = invC.Description;
		 
						// Equipment is looked up by that equipment number; when nothing is found,
						// the line is still added, just without an Asset block.
						ESN_Equipment eq = EquipmentUtils.GetEquipment( _customerInvoiceArrayExt._AssetID);

						if (eq != null)
						{
							_customerInvoiceArrayExt.Asset = new assetDetailExt
							{
								EquipmentNumber = eq.EquipmentNumber,
								Make = eq.Make,
								ModelNumber = eq.Model,
								SerialNumber = eq.SerialNumber,
							};

							// Install date, item and condition come from a second lookup keyed by
							// the internal EquipmentID of the record just found, not by the
							// equipment number.
							ESN_Equipment eqAdditional = EquipmentUtils.GetEquipmentAdditionalRecord( eq.EquipmentID);

							_customerInvoiceArrayExt.Asset.InstallDate = eqAdditional.Installdate;
							_customerInvoiceArrayExt.Asset.ItemNumber = eqAdditional.Item;
							_customerInvoiceArrayExt.Asset.ItemDescription = eqAdditional.ItemDescription; 
							_customerInvoiceArrayExt.Asset.EquipmentCondition = eqAdditional.EquipmentCondition;
						}
 
						// Every row counts toward the subtotal, whether or not its equipment was
						// found.
						_invoiceSubTotal = _invoiceSubTotal + Convert.ToDecimal(invC.ExtendedPrice);

						_customerInvoiceDetailExt.CustomerInvoiceArrayExt.Add(_customerInvoiceArrayExt);
					}

					_customerInvoiceDetailExt._InvoiceSubTotal = _invoiceSubTotal;
					// Success is marked only once every row has been processed; an exception
					// inside the loop goes to the catch below instead.
					_customerInvoiceDetailExt._Status = ResStrings.SUCCESS;
					_customerInvoiceDetailExt._StatusDescription = String.Empty;

					_invoiceDetails.Add(_customerInvoiceDetailExt);
				}
				else
				{
					_customerInvoiceDetailExt._Status = ResStrings.FAILURE;
					// The not-found message is formatted with the requested number, so the caller
					// can see which invoice was missing.
					_customerInvoiceDetailExt._StatusDescription = string.Format(ResErrors.INVOICE_NOT_FOUND, internalInvoiceNumber);
					_invoiceDetails.Add(_customerInvoiceDetailExt);
				}
			}
			catch (Exception exception)
			{
				_oLog.Debug(exception.Message);
				// If the exception came from inside the loop, the header fields and any lines
				// already added stay on this failure entry.
				_customerInvoiceDetailExt._Status = ResStrings.FAILURE;
				_customerInvoiceDetailExt._StatusDescription = exception.Message;
				_invoiceDetails.Add(_customerInvoiceDetailExt);
			}
			finally
			{
				// Runs after the two early returns above as well as after normal completion and
				// exceptions.
				DBUtils.CloseConnection();
			}
			
			return _invoiceDetails;
		}

		/// <summary>
		/// Returns a Customer Invoice by its number.
		/// </summary>
		/// <param name="pgmid"></param>
		/// <param name="userid"></param>
		/// <param name="password"></param>
		/// <param name="dataBaseInstance"></param>
		/// <param name="customerNumber"></param>
		/// <param name="invoiceNumber"></param>
		/// <returns></returns>
		public LiveSalesInvoiceByID GetLiveSalesInvoiceByID(string pgmid, string userid, string password,
			string dataBaseInstance, string customerNumber, string invoiceNumber, List<KeyValuePair<string, string>> additionalParameters)
		{
			string sDataBaseInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
			AuthInfo auth;

			try
			{
				auth = new AuthInfo { User = userid, CompanyID = sDataBaseInstance, Password = password, Version = "8.5.0" };

				// A rights failure here is not caught separately; its exception falls to the
				// general catch and becomes a failure entry with the same message.
				DBUtils.ValidateRights(auth, "GetLiveSalesInvoiceByID", (int)DBUtils.RightsCode.ViewRights, true);

				// ValidateParameters fills _liveSalesInvoiceByIDStatusDescription, which the
				// failure entry below reads, so the two must stay in this order.
				if (!ValidateParameters(customerNumber, invoiceNumber))
				{
					LiveSalesInvoiceByIDResponse failureResponse = new LiveSalesInvoiceByIDResponse
					{
						Status = ResStrings.FAILURE,
						StatusDescription = _liveSalesInvoiceByIDStatusDescription
					};

					// Entries go into the _liveSalesInvoiceByID collection, which is the value
					// returned; this method creates no new collection.
					_liveSalesInvoiceByID.Add(failureResponse);
				}
				else
				{
					BuildLiveSalesInvoiceByID(customerNumber, invoiceNumber);
				}
			}
			catch (Exception exception)
			{
				_oLog.Debug(exception.Message);

				LiveSalesInvoiceByIDResponse failureResponse = new LiveSalesInvoiceByIDResponse { Status = ResStrings.FAILURE, StatusDescription = exception.Message };

				_liveSalesInvoiceByID.Add(failureResponse);

			}
			finally
			{
				DBUtils.CloseConnection();
			}

			return _liveSalesInvoiceByID;
		}

		/// <summary>
		/// Make sure the parameters passed in the request are correct.
		/// </summary>
		/// <param name="customerNumber"></param>
		/// <param name="invoiceNumber"></param>
		/// <returns></returns>
		private bool ValidateParameters(string customerNumber, string invoiceNumber)
		{
			// Results are collected in a list instead of joined with && so both checks always run
			// and both messages can appear. For a blank customer and an unknown invoice "X", the
			// description holds the customer-required message followed by the formatted not-found
			// message, each ending in a space.
			List<bool> lResults = new List<bool>();

			// Cleared first so messages from an earlier validation on this instance do not carry
			// into this one.
			_liveSalesInvoiceByIDStatusDescription = string.Empty;

			lResults.Add(ValidateCustomerNumberParameter(customerNumber));
			lResults.Add(ValidateInvoiceNumberParameter(invoiceNumber));

			return !lResults.Contains(false);
		}

		/// <summary>
		/// Returns false and appends a message when the customer number is blank or does not
		/// resolve to a customer.
		/// </summary>
		private bool ValidateCustomerNumberParameter(string customerNumber)
		{
			bool bResult = true;

			if (string.IsNullOrWhiteSpace(customerNumber))
			{
				_liveSalesInvoiceByIDStatusDescription += ResErrors.CUSTOMER_NUMBER_IS_REQUIRED + " ";
				bResult = false;
			}
			else
			{
				// An id of 0 from this lookup is treated as "no such customer".
				int customerId = DG.EA.BL.CoARCustomer.GetIdForNumber(customerNumber);

				if (!string.IsNullOrEmpty(customerNumber) && customerId == 0)
				{
					_liveSalesInvoiceByIDStatusDescription += string.Format(ResErrors.CUSTOMER_NOT_FOUND, customerNumber) + " ";
					bResult = false;
				}
			}

			return bResult;
		}

		/// <summary>
		/// Mirrors the customer check for the invoice number; the invoice is checked on its own,
		/// without reference to the customer number.
		/// </summary>
		private bool ValidateInvoiceNumberParameter(string invoiceNumber)
		{
			bool bResult = true;

			if (string.IsNullOrWhiteSpace(invoiceNumber))
			{
				_liveSalesInvoiceByIDStatusDescription += ResErrors.INVOICE_NUMBER_IS_REQUIRED + " ";
				bResult = false;
			}
			else
			{
				int invoiceId = DG.EA.BL.CoARInvoice.GetIdForNumber(invoiceNumber);

				if (!string.IsNullOrEmpty(invoiceNumber) && invoiceId == 0)
				{
					_liveSalesInvoiceByIDStatusDescription += string.Format(ResErrors.INVOICE_NOT_FOUND, invoiceNumber) + " ";
					bResult = false;
				}
			}

			return bResult;
		}

		/// <summary>
		/// Status is set to success inside the initializer, but if the fetch throws, the
		/// initializer never completes and nothing is added here; the caller's catch adds the
		/// failure entry instead.
		/// </summary>
		private void BuildLiveSalesInvoiceByID(string customerNumber, string invoiceNumber)
		{
			LiveSalesInvoiceByIDResponse _invoiceResponse = new LiveSalesInvoiceByIDResponse
			{
				AdditionalParameters = null,
				Status = ResStrings.SUCCESS,
				StatusDescription = string.Empty,
				SalesInvoice = ARUtils.GetLiveSalesInvoiceByIDResponse(customerNumber, invoiceNumber)
			};

			_liveSalesInvoiceByID.Add(_invoiceResponse);
		}

		/// <summary>
		/// Returns a list of Customer Invoices.
		/// </summary>
		/// <param name="pgmid"></param>
		/// <param name="userid"></param>
		/// <param name="password"></param>
		/// <param name="dataBaseInstance"></param>
		/// <param name="customerNumber"></param>
		/// <returns></returns>
		public LiveSalesInvoiceList GetLiveSalesInvoices(string pgmid, string userid, string password,
			string dataBaseInstance, string customerNumber, List<KeyValuePair<string, string>> filters,
			int currentPage, int perPage, List<KeyValuePair<string, string>> additionalParameters)
		{
			string sDataBaseInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
			AuthInfo auth;

			//invoice filters: InvoiceNumber, StartDate, EndDate, PONumber
			string invoiceNumber = null;
			// Filters that are not supplied keep these defaults: no invoice or PO number, and a
			// date range spanning DateTime.MinValue to DateTime.MaxValue.
			string poNumber = null;
			DateTime startDate = DateTime.MinValue;
			DateTime endDate = DateTime.MaxValue;

			try
			{
				auth = new AuthInfo { User = userid, CompanyID = sDataBaseInstance, Password = password, Version = "8.5.0" };

				DBUtils.ValidateRights(auth, "GetLiveSalesInvoices", (int)DBUtils.RightsCode.ViewRights, true);

				if (null != filters && filters.Count > 0)
				{
					// Keys are matched after upper-casing, so "startDate" and "STARTDATE" both
					// work. Unrecognised keys are ignored, and a key given twice keeps its last
					// value. A null key throws on ToUpper and ends in the failure entry.
					for (int i = 0; i < filters.Count; i++)
					{
						switch(filters[i].Key.ToUpper())
						{
							case "INVOICENUMBER":
								invoiceNumber = filters[i].Value;
								break;
							case "PONUMBER":
								poNumber = filters[i].Value;
								break;
							case "STARTDATE":
								// Convert.ToDateTime throws on text it cannot parse, and the catch
								// turns that into a failure entry with the parse message; a null
								// value yields DateTime.MinValue.
								startDate = Convert.ToDateTime(filters[i].Value);
								break;
							case "ENDDATE":
								endDate = Convert.ToDateTime(filters[i].Value);
								break;
						}
					}
				}

				// The customer is validated only after the filters are parsed, so when both a date
				// and the customer are bad, the date error is the one reported.
				ValidationResponse customerNumberValidation = ParameterValidators.ValidateCustomer(customerNumber, "CustomerNumber", true);

				if (!customerNumberValidation.IsValid)
				{
					LiveSalesInvoiceListResponse failureResponse = new LiveSalesInvoiceListResponse
					{
						Status = ResStrings.FAILURE,
						StatusDescription = customerNumberValidation.Description + " "
					};

					_liveSalesInvoiceList.Add(failureResponse);
				}
				else
				{
					// Page number and page size pass through unchanged; no range check is made on
					// them here.
					BuildLiveSalesInvoices(customerNumber, invoiceNumber, poNumber, startDate, endDate, currentPage, perPage);
				}
			}
			catch (Exception exception)
			{
				_oLog.Debug(exception.Message);

				LiveSalesInvoiceListResponse failureResponse = new LiveSalesInvoiceListResponse { Status = ResStrings.FAILURE, StatusDescription = exception.Message };

				_liveSalesInvoiceList.Add(failureResponse);

			}
			finally
			{
				DBUtils.CloseConnection();
			}

			return _liveSalesInvoiceList;
		}

		private void BuildLiveSalesInvoices(string customerNumber, string invoiceNumber, string poNumber, DateTime startDate, DateTime endDate, int currentPage, int perPage)
		{
			// One call supplies both the invoices and TotalInvoices; the total is taken from that
			// result rather than counted from the Invoices list.
			ESN_SalesInvoicesResult salesInvoicesResult = ARUtils.GetLiveSalesInvoices(customerNumber, invoiceNumber, poNumber, startDate, endDate, currentPage, perPage);
			
			LiveSalesInvoiceListResponse _invoicesResponse = new LiveSalesInvoiceListResponse
			{
				AdditionalParameters = null,
				Status = ResStrings.SUCCESS,
				StatusDescription = string.Empty,
				Invoices = salesInvoicesResult.Invoices,
				TotalInvoices = salesInvoicesResult.TotalInvoices
			};

			_liveSalesInvoiceList.Add(_invoicesResponse);
		}

		public GetContractDetailExt GetContractDetailExt(string pgmid, string userid, string password,
			string dataBaseInstance, string contractNumber, List<KeyValuePair<string, string>> additionalParameters)
		{
			string sDataBaseInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
			AuthInfo auth;

			// This object is the single response for every outcome, including success. It is added
			// to the collection before any check, so each return yields the same one-entry
			// collection, and on success it is the object handed to ContractUtils for the contract
			// detail.
			GetContractDetailExtResponse failureResponse = new GetContractDetailExtResponse();

			GetContractDetailExt _serviceContractDetailsResponse = new GetContractDetailExt();
			_serviceContractDetailsResponse.Add(failureResponse);

			try
			{
				auth = new AuthInfo { User = userid, CompanyID = sDataBaseInstance, Password = password, Version = "8.5.0" };

				try
				{
					// As in the invoice detail method, a rights rejection returns early with the
					// exception message as its description.
					DBUtils.ValidateRights(auth, "GetContractDetailExt", (int)DBUtils.RightsCode.ViewRights, true);
				}
				catch(Exception authEx)
				{
					failureResponse.Status = ResStrings.FAILURE;
					failureResponse.StatusDescription = authEx.Message;
					return _serviceContractDetailsResponse;
				}

				if (string.IsNullOrWhiteSpace(contractNumber))
				{
					failureResponse.Status = ResStrings.FAILURE;
					failureResponse.StatusDescription = ResErrors.CONTRACT_NUMBER_IS_REQUIRED;
					return _serviceContractDetailsResponse;
				}

				// An unknown contract gets CONTRACT_NOT_FOUND without the contract number in the
				// text.
				if (ContractUtils.ContractExists(contractNumber) == false)
				{
					failureResponse.Status = ResStrings.FAILURE;
					failureResponse.StatusDescription = ResErrors.CONTRACT_NOT_FOUND;
					return _serviceContractDetailsResponse;
				}

				// The response is passed by ref to ContractUtils. Success is written only after
				// that call returns without throwing; if it throws, the catch sets the failure
				// status.
				ContractUtils.GetContractDetailExt(contractNumber, ref failureResponse);

				failureResponse.Status = ResStrings.SUCCESS;
				failureResponse.StatusDescription = string.Empty;
			}
			catch (Exception exception)
			{
				_oLog.Debug(exception.Message);

				failureResponse.Status = ResStrings.FAILURE;
				failureResponse.StatusDescription = exception.Message;

			}
			finally
			{
				DBUtils.CloseConnection();
			}

			return _serviceContractDetailsResponse;

		}

		public Contracts GetContracts(string pgmid, string userid, string password,
			string dataBaseInstance, ContractFilters filters, List<KeyValuePair<string, string>> additionalParameters)
		{
			string sDataBaseInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

			try
			{
				AuthInfo auth = new AuthInfo { User = userid, CompanyID = sDataBaseInstance, Password = password, Version = "8.5.0" };

				DBUtils.ValidateRights(auth, "GetContracts", (int)DBUtils.RightsCode.ViewRights, true);

				// The validator returns a list of results, and any invalid one makes the whole
				// call fail.
				List<ValidationResponse> validations = GetContractsParameterValidator.ValidateGetContractsParameters(filters);

				if (validations.Any(x => x.IsValid == false))
				{
					// Descriptions of all results that have one are joined with single spaces;
					// results "A" (invalid), "" and "B" (invalid) give "A B".
					ContractsResponse failureResponse = new ContractsResponse { Status = ResStrings.FAILURE, StatusDescription = string.Join(" ", validations.Where(x => !string.IsNullOrEmpty(x.Description)).Select(x => x.Description)) };
					_contractsExt.Add(failureResponse);
				}
				else
				{
					BuildContracts(filters);
				}

			}
			catch (Exception exception)
			{
				_oLog.Debug(exception.Message);

				ContractsResponse failureResponse = new ContractsResponse { Status = ResStrings.FAILURE, StatusDescription = exception.Message };

				_contractsExt.Add(failureResponse);
			}
			finally
			{
				DBUtils.CloseConnection();
			}

			return _contractsExt;
		}

		private void BuildContracts(ContractFilters filters)
		{
			ContractsResponse _contractsResponseMO = new ContractsResponse
			{
				AdditionalParameters = null,
				Status = ResStrings.SUCCESS,
				StatusDescription = string.Empty,
				Contracts = ContractUtils.GetContracts(filters)
			};

			// RecordCount is the number of contracts ContractUtils.GetContracts returned.
			_contractsResponseMO.RecordCount = _contractsResponseMO.Contracts.Count;

			_contractsExt.Add(_contractsResponseMO);
		}

		public LiveARCustomerBalance GetLiveARCustomerBalance(string pgmid, string userid, string password,
			string dataBaseInstance, string customerNumber, List<KeyValuePair<string, string>> additionalParameters)
		{
			string sDataBaseInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

			try
			{
				AuthInfo auth = new AuthInfo { User = userid, CompanyID = sDataBaseInstance, Password = password, Version = "8.5.0" };

				DBUtils.ValidateRights(auth, "GetLiveARCustomerBalance", (int)DBUtils.RightsCode.ViewRights, true);

				// ValidateCustomerNumberParameter appends to
				// _liveSalesInvoiceByIDStatusDescription, so that field is cleared here and its
				// text copied into _liveARCustomerBalanceStatusDescription below.
				_liveSalesInvoiceByIDStatusDescription = string.Empty;

				if (!ValidateCustomerNumberParameter(customerNumber))
				{
					_liveARCustomerBalanceStatusDescription = _liveSalesInvoiceByIDStatusDescription;

					LiveARCustomerBalanceResponse failureResponse = new LiveARCustomerBalanceResponse
					{
						Status = ResStrings.FAILURE,
						StatusDescription = _liveARCustomerBalanceStatusDescription
					};

					_liveARCustomerBalance.Add(failureResponse);
				}
				else
				{
					BuildLiveARCustomerBalance(customerNumber);
				}
			}
			catch (Exception exception)
			{
				_oLog.Debug(exception.Message);

				LiveARCustomerBalanceResponse failureResponse = new LiveARCustomerBalanceResponse { Status = ResStrings.FAILURE, StatusDescription = exception.Message };

				_liveARCustomerBalance.Add(failureResponse);
			}
			finally
			{
				DBUtils.CloseConnection();
			}

			return _liveARCustomerBalance;
		}

		private void BuildLiveARCustomerBalance(string customerNumber)
		{
			// The id used for the balance comes from CustomerUtils, a different lookup from the
			// one the validator used to check that the number exists.
			int customerId = CustomerUtils.GetCustomerId(customerNumber);

			// The account balance arrives as a double and is converted to decimal where it is used
			// below.
			double customerAccountBalance = ESN_Customer.GetCustomerAccountBalance(customerId);

			ESN_ARCustomerBalance customerBalance = ESN_Customer.GetLiveARCustomerBalance(customerId);

			LiveARCustomerBalanceResponse _customerResponseMO = new LiveARCustomerBalanceResponse();

			{
				_customerResponseMO.AdditionalParameters = null;
				_customerResponseMO.Status = ResStrings.SUCCESS;
				_customerResponseMO.StatusDescription = string.Empty;
				_customerResponseMO.Balance = (decimal)customerAccountBalance;
				_customerResponseMO.CustomerCode = customerNumber;
				_customerResponseMO.TotalDue = customerBalance.TotalDue;
				_customerResponseMO.LastSaleDate = customerBalance.LastSaleDate;
				_customerResponseMO.LastPaymentDate = customerBalance.LastPaymentDate;
				_customerResponseMO.LastPaymentAmount = customerBalance.LastPaymentAmount;
				_customerResponseMO.Due30Days = customerBalance.Due30Days;
				_customerResponseMO.Due60Days = customerBalance.Due60Days;
				_customerResponseMO.Due90Days = customerBalance.Due90Days;
				_customerResponseMO.Due120Days = customerBalance.Due120Days;
				_customerResponseMO.DueOver120Days = customerBalance.DueOver120Days;
				_customerResponseMO.OpenCredits = customerBalance.OpenCredits;
				// Available credit is the credit limit minus the account balance. A limit of 5000
				// and a balance of 1250.40 give 3749.60, and the value goes negative once the
				// balance exceeds the limit.
				_customerResponseMO.CreditAvailable = customerBalance.CreditLimit - (decimal)customerAccountBalance;
			};

			_liveARCustomerBalance.Add(_customerResponseMO);

		}

		public CustomProperties GetCustomProperties(string pgmid, string userid, string password,
			string dataBaseInstance, CustomPropertyFilters filters, List<KeyValuePair<string, string>> additionalParameters)
		{
			string sDataBaseInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

			try
			{
				AuthInfo auth = new AuthInfo { User = userid, CompanyID = sDataBaseInstance, Password = password, Version = "8.5.0" };

				DBUtils.ValidateRights(auth, "GetCustomProperties", (int)DBUtils.RightsCode.ViewRights, true);

				//Validate the input parameters
				if (!ValidateGetCustomPropertiesParameters(filters))
				{
					// The description comes from the validators below, which reset and then fill
					// _customPropertiesStatusDescription.
					CustomPropertiesResponse failureResponse = new CustomPropertiesResponse
					{
						Status = ResStrings.FAILURE,
						StatusDescription = _customPropertiesStatusDescription
					};

					_customProperties.Add(failureResponse);
				}
				else
				{
					// The group-specific rights check runs only after the parameters pass, so its
					// program id is built from a group text that has already parsed. A rejection
					// surfaces as an exception caught below, and BuildCustomProperties is then
					// skipped.
					ValidateGetCustomPropertiesRights(auth, filters);

					BuildCustomProperties(filters);
				}

			}
			catch (Exception exception)
			{
				_oLog.Debug(exception.Message);

				CustomPropertiesResponse failureResponse = new CustomPropertiesResponse { Status = ResStrings.FAILURE, StatusDescription = exception.Message };

				_customProperties.Add(failureResponse);
			}
			finally
			{
				DBUtils.CloseConnection();
			}

			return _customProperties;

		}

		/// <summary>
		/// Makes sure that the user has the rights to the different attributesources.
		/// </summary>
		/// <param name="auth"></param>
		/// <param name="filters"></param>
		private void ValidateGetCustomPropertiesRights(AuthInfo auth, CustomPropertyFilters filters)
		{
			// The program id is built from the group text, so a group value G is checked as
			// "GetGCustomProperties".
			string programId = "Get" + filters.CustomPropertyGroup + "CustomProperties";
			
			DBUtils.ValidateRights(auth, programId, 1, true);
			
		}

		/// <summary>
		/// Validate the input parameters for GetCustomProperties
		/// </summary>
		/// <param name="filters"></param>
		/// <returns></returns>
		private bool ValidateGetCustomPropertiesParameters(CustomPropertyFilters filters)
		{
			List<bool> lResults = new List<bool>();

			_customPropertiesStatusDescription = string.Empty;

			// Both checks always run so both messages can be reported together; a null filters
			// object throws here and ends in the caller's failure entry.
			lResults.Add(ValidateGetCustomPropertiesAttributeSourceParameter(filters.CustomPropertyGroup));
			lResults.Add(ValidateGetCustomPropertiesKeys(filters));

			return !lResults.Contains(false);
		}

		/// <summary>
		/// Make sure the CustomPropertyGroup parameter is correct
		/// </summary>
		/// <param name="attributeSource"></param>
		/// <returns></returns>
		private bool ValidateGetCustomPropertiesAttributeSourceParameter(string attributeSource)
		{
			bool bResult = true;

			Consts.CustomPropertyGroup customPropertyGroup;

			// Enum.TryParse returns false for null or for a name that does not match a member
			// exactly, since this overload is case-sensitive. It accepts any integer string such
			// as "3", even when no member has that value, and the rights program id then becomes
			// "Get3CustomProperties".
			if (!Enum.TryParse<Consts.CustomPropertyGroup>(attributeSource, out customPropertyGroup))
			{
				_customPropertiesStatusDescription += ResErrors.INVALID_CUSTOM_PROPERTY_GROUP + " ";
				bResult = false;
			}
			return bResult;
		}

		/// <summary>
		/// Validates the custom properties keys for a specific record type
		/// </summary>
		/// <param name="filters"></param>
		/// <returns></returns>
		private bool ValidateGetCustomPropertiesKeys(CustomPropertyFilters filters)
		{
			bool isValid = true;

			// Utils.ValidateGetCustomPropertiesKeys decides whether the keys fit the group; this
			// method only turns a false result into a message.
			bool valid = Utils.ValidateGetCustomPropertiesKeys(filters);
			if (!valid)
			{
				// The [[RECORDTYPE]] placeholder is replaced with the group text given by the
				// caller.
				_customPropertiesStatusDescription += ResErrors.INVALID_RECORD.Replace("[[RECORDTYPE]]", filters.CustomPropertyGroup) + " ";
				isValid = false;
			}

			return isValid;
		}

		/// <summary>
		/// Builds the custom properties response mesasge to include in the message object
		/// </summary>
		/// <param name="filters"></param>
		private void BuildCustomProperties(CustomPropertyFilters filters)
		{
			CustomPropertiesResponse _customPropertiesResponse = new CustomPropertiesResponse
			{
				AdditionalParameters = null,
				Status = ResStrings.SUCCESS,
				StatusDescription = string.Empty,
				CustomProperties = Utils.GetCustomProperties(filters)
			};

			// RecordCount is the number of custom properties returned.
			_customPropertiesResponse.RecordCount = _customPropertiesResponse.CustomProperties.Count;

			_customProperties.Add(_customPropertiesResponse);
		}
        #endregion

    }
}
