/*
 * Exposes service operations for posting receivable payments against invoices or as unapplied
 * payments, updating equipment custom properties, listing vendors, saving an existing vendor, and
 * reading general-ledger journal entries. Every public operation follows the same path: resolve
 * the company from the database instance or the configured default, build credentials, check
 * rights, validate inputs, call the utility classes, and wrap the outcome in status objects.
 * Private helpers share instance fields: the payment being posted, the status lists and the
 * accumulated validation descriptions. They write into these fields, and the public method returns
 * them. Exceptions become FAILURE entries carrying the exception message, and the finally block
 * closes the database connection.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using log4net;
using SolmeNo;
using SolmeNo.Resources;
using SyviZo;
using SyviZo.Filters;
using SyviZo.Models;
using QuaroVik;
using QuaroVik.Models;
using EquipmentLookup;

namespace PriviLix.GARBERO.ESNService
{
	public partial class SerializedContract : ISerializedContract
	{
		/// <summary>
		/// Posts one payment against a set of invoices. It builds the payment first and validates
		/// it second. It returns the validation messages without posting if any exist; otherwise it
		/// posts through ProcessInvoicesPayments.
		/// </summary>
		public InvoicesPaymentsStatuses InsertInvoicesPayment(string pgmid, string userid, string password, string dataBaseInstance, string paymentType, string paymentDate, string paymentAmount, string checkNumber, string checkDate, string EFTCashbookGL, string EFTReference, string EFTFee, Invoices[] invoiceNumbers)
		{
			// A null, empty or whitespace-only instance falls back to the DefaultDataBaseInstance
			// app setting; the other operations below resolve it the same way.
			string companyId = string.IsNullOrWhiteSpace(dataBaseInstance)
				? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
				: dataBaseInstance;

			try
			{
				SolmeNo.AuthInfo authInfo = new SolmeNo.AuthInfo() { User = userid, CompanyID = companyId, Password = password, Version = "8.5.0" };
				// The rights check runs before any input is read, so if it throws, the caller gets
				// only the catch's FAILURE entry.
				DBUtils.ValidateRights(authInfo, "InsertInvoicePayment", 1, true);

				// Must run before ValidateInvoicesPayments, because that validation reads the
				// _payment field this call assigns.
				BuildInvoicesPayment(invoiceNumbers, paymentType, paymentDate, paymentAmount, checkNumber, checkDate, EFTCashbookGL, EFTReference, EFTFee);
				ValidateInvoicesPayments(invoiceNumbers, paymentAmount);

				// Any entry blocks posting, whatever its _Status value, because the code tests
				// only the count.
				if (_invoicesPaymentStatusList.Count > 0)
				{
					// Groups by description and keeps the first entry of each group, so two
					// entries with the same description reach the caller as one.
					_invoicesPayments.AddRange(
						_invoicesPaymentStatusList.GroupBy(x => x._StatusDescription).Select(x => x.FirstOrDefault()));
					return _invoicesPayments;
				}

				// Reached only when validation produced no entries.
				ProcessInvoicesPayments();
			}
			catch (Exception e)
			{
				// Only the message is logged, at debug level; the connection is closed here and
				// again by the finally block.
				_oLog.Debug(e.Message);
				DBUtils.CloseConnection();
				_invoicesPayments.Add(new InvoicesPaymentStatus
				{
					_Status = ResStrings.FAILURE,
					_StatusDescription = e.Message
				});
			}
			finally
			{
				DBUtils.CloseConnection();
			}

			return _invoicesPayments;
		}

		/// <summary>
		/// Copies the request into _payment as strings, with no parsing; amounts and dates are
		/// parsed later in ProcessInvoicesPayment. CustomerNumber is set to an empty string because
		/// this path identifies the payment by its invoices. A null array makes Select throw
		/// ArgumentNullException, which the caller reports as a failure.
		/// </summary>
		private void BuildInvoicesPayment(Invoices[] invoiceNumbers, string  paymentType, string  paymentDate, string  paymentAmount, string  checkNumber, string  checkDate, string EFTCashbookGL, string EFTReference, string EFTFee)
		{
			_payment = new Payment
				{
					InvoiceNumbers = invoiceNumbers.Select(i => i.InvoiceNumber).ToList(),
					PaymentType = paymentType,
					PaymentDate = paymentDate,
					PaymentAmount = paymentAmount,
					CheckNumber = checkNumber,
					CheckDate = checkDate,
					CustomerNumber = "",
					EFTCashbookGL = EFTCashbookGL,
					EFTReference = EFTReference,
					EFTFee = EFTFee
				};
		}

		/// <summary>
		/// Records every problem in _invoicesPaymentStatusList rather than stopping at the first.
		/// The empty-array check and the ARUtils checks both run, so both kinds of message can
		/// appear together. Distinct drops repeats according to PaymentStatus equality before they
		/// are copied.
		/// </summary>
		private void ValidateInvoicesPayments(Invoices[] invoiceNumbers, string paymentAmount)
		{
			ValidateInvoiceNumbers(invoiceNumbers);

			foreach (PaymentStatus paymentStatus in ARUtils.ValidatePayment(_payment).Distinct())
			{
				_invoicesPaymentStatusList.Add(new InvoicesPaymentStatus
					{
						_Status = paymentStatus._Status,
						_StatusDescription = paymentStatus._StatusDescription
					});
			}
		}

		/// <summary>
		/// Zero invoices adds a failure but does not end validation; the ARUtils checks on _payment
		/// still run afterwards.
		/// </summary>
		private void ValidateInvoiceNumbers(Invoices[] invoiceNumbers)
		{
			if (invoiceNumbers.Length == 0)
			{
				_invoicesPaymentStatusList.Add(new InvoicesPaymentStatus
				{
					_Status = ResStrings.FAILURE,
					_StatusDescription = ResErrors.INVOICE_NUMBER_IS_REQUIRED
				});
			}
		}

		private void ProcessInvoicesPayments()
		{
			_invoicesPayments = ProcessInvoicesPayment(_payment);
		}

		/// <summary>
		/// Converts the string fields and posts through AddARPayment. The amount uses Double.Parse
		/// with the current culture. Dates must match yyyy-MM-dd exactly, and a blank date becomes
		/// the current time. A null EFT reference becomes an empty string. A null or empty fee
		/// becomes 0.0, and "2.5" becomes 2.5. A whitespace-only fee still reaches double.Parse and
		/// throws; that exception, like any parse failure, lands in the caller's catch.
		/// </summary>
		private InvoicesPaymentsStatuses ProcessInvoicesPayment(Payment payment)
		{
			InsertInvoicePaymentResponse _res =  new ESN_InvoicePayment
			{
				Amount = Double.Parse(payment.PaymentAmount),
				CheckDate = !string.IsNullOrWhiteSpace(payment.CheckDate)
					? DateTime.ParseExact(payment.CheckDate, "yyyy-MM-dd", CultureInfo.InvariantCulture)
					: DateTime.Now,
				CheckNumber = payment.CheckNumber,
				PaymentDate = !string.IsNullOrWhiteSpace(payment.PaymentDate)
					? DateTime.ParseExact(payment.PaymentDate, "yyyy-MM-dd", CultureInfo.InvariantCulture)
					: DateTime.Now,
				InvoiceNumbers = payment.InvoiceNumbers,
				PaymentType = payment.PaymentType,
				EFTCashbookGL = payment.EFTCashbookGL,
				CustomerNumber = payment.CustomerNumber,
				EFTReference = payment.EFTReference ?? "",
				EFTFee = (string.IsNullOrEmpty(payment.EFTFee) ? 0.0 : double.Parse(payment.EFTFee))
			}.AddARPayment();

			// The response's IsSuccess chooses SUCCESS or FAILURE, and its ResponseMessage becomes
			// the description. The entry is appended to _invoicesPayments, and the same list is
			// returned.
			_invoicesPayments.Add(new InvoicesPaymentStatus
			{
				_Status = _res.IsSuccess ? ResStrings.SUCCESS : ResStrings.FAILURE,
				_StatusDescription = _res.ResponseMessage
			});
			return _invoicesPayments;
		}

		/// <summary>
		/// Posts a payment tied to a customer instead of to invoices, so the invoice list is left
		/// empty. It checks the same rights name as the invoice path. Unlike that path, validation
		/// messages are passed on without grouping by description.
		/// </summary>
		public UnappliedPaymentStatuses InsertUnappliedPayment(string pgmid, string userid, string password, string dataBaseInstance, string paymentType, string paymentDate, string paymentAmount, string checkNumber, string checkDate, string customerNumber, string EFTCashbookGL, string EFTReference, string EFTFee)
		{
			string companyId = string.IsNullOrWhiteSpace(dataBaseInstance)
				? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
				: dataBaseInstance;

			// The payment is assembled before the try block. Only assignments happen here; parsing
			// waits for ProcessPayment.
			Payment payment = new Payment();
			payment.InvoiceNumbers = new List<string>();
			payment.PaymentType = paymentType;
			payment.PaymentDate = paymentDate;
			payment.PaymentAmount = paymentAmount;
			payment.CheckNumber = checkNumber;
			payment.CheckDate = checkDate;
			payment.CustomerNumber = customerNumber;
			payment.EFTCashbookGL = EFTCashbookGL;
			payment.EFTReference = EFTReference;
			payment.EFTFee = EFTFee;

			try
			{
				SolmeNo.AuthInfo authInfo = new SolmeNo.AuthInfo() { User = userid, CompanyID = companyId, Password = password, Version = "8.5.0" };
				DBUtils.ValidateRights(authInfo, "InsertInvoicePayment", 1, true);
				IEnumerable<PaymentStatus> paymentStatusList = ARUtils.ValidatePayment(payment);
				foreach (PaymentStatus paymentStatus in paymentStatusList)
				{
					_unappliedPaymentStatusList.Add(new UnappliedPaymentStatus
					{
						_Status = paymentStatus._Status,
						_StatusDescription = paymentStatus._StatusDescription
					});
				}

				// Any validation entry stops the posting, whatever its status value.
				if (_unappliedPaymentStatusList.Count > 0)
				{
					_unappliedPayments.AddRange(_unappliedPaymentStatusList);
					return _unappliedPayments;
				}

				// ProcessPayment appends to _unappliedPayments and returns that same list, so this
				// assignment keeps the same contents.
				_unappliedPayments = ProcessPayment(payment);
			}
			catch (Exception e)
			{
				_oLog.Debug(e.Message);
				DBUtils.CloseConnection();
				_unappliedPayments.Add(new UnappliedPaymentStatus
				{
					_Status = ResStrings.FAILURE,
					_StatusDescription = e.Message
				});
			}
			finally
			{
				DBUtils.CloseConnection();
			}
			return _unappliedPayments;
		}

		/// <summary>
		/// Same conversion and posting as ProcessInvoicesPayment, with the same date format,
		/// blank-date default, null-reference and empty-fee defaults. The only difference is that
		/// the result is appended to _unappliedPayments.
		/// </summary>
		private UnappliedPaymentStatuses ProcessPayment(Payment payment)
		{
			InsertInvoicePaymentResponse _res = new ESN_InvoicePayment
			{
				Amount = Double.Parse(payment.PaymentAmount),
				CheckDate = !string.IsNullOrWhiteSpace(payment.CheckDate)
					? DateTime.ParseExact(payment.CheckDate, "yyyy-MM-dd", CultureInfo.InvariantCulture)
					: DateTime.Now,
				CheckNumber = payment.CheckNumber,
				PaymentDate = !string.IsNullOrWhiteSpace(payment.PaymentDate)
					? DateTime.ParseExact(payment.PaymentDate, "yyyy-MM-dd", CultureInfo.InvariantCulture)
					: DateTime.Now,
				InvoiceNumbers = payment.InvoiceNumbers,
				PaymentType = payment.PaymentType,
				EFTCashbookGL = payment.EFTCashbookGL,
				CustomerNumber = payment.CustomerNumber,
				EFTReference = payment.EFTReference ?? "",
				EFTFee = (string.IsNullOrEmpty(payment.EFTFee) ? 0.0 : Double.Parse(payment.EFTFee))
			}.AddARPayment();

			_unappliedPayments.Add(new UnappliedPaymentStatus
			{
				_Status = _res.IsSuccess ? ResStrings.SUCCESS : ResStrings.FAILURE,
				_StatusDescription = _res.ResponseMessage
			});
			return _unappliedPayments;
		}

		#region UpdateEquipment

		/// <summary>
		/// Validates the equipment number and custom property names first. On failure it reports
		/// the accumulated description. Otherwise it loads the equipment, replaces its custom
		/// properties, applies the additional parameters and saves.
		/// </summary>
		public EquipmentUpdateStatus UpdateEquipment(string pgmid, string userid, string password, string dataBaseInstance, string equipmentNumber, List<ESN_CustomProperty> customProperties, List<KeyValuePair<string, string>> additionalParameters)
		{
			string companyId = string.IsNullOrWhiteSpace(dataBaseInstance)
				? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
				: dataBaseInstance;

			try
			{
				SolmeNo.AuthInfo authInfo = new SolmeNo.AuthInfo() { User = userid, CompanyID = companyId, Password = password, Version = "8.5.0" };
				DBUtils.ValidateRights(authInfo, "UpdateEquipment", 1, true);

				// Both checks always run and append to _EquipmentUpdateStatusDescription, so the
				// failure entry lists every problem at once.
				if (!ValidateUpdateEquipmentParameters(
					equipmentNumber, 
					customProperties))
				{
					var status = new EquipmentUpdateStatusResponse
					{
						_Status = ResStrings.FAILURE,
						_StatusDescription = _EquipmentUpdateStatusDescription
					};

					_equipmentUpdateStatus.Add(status);
				}
				else
				{
					// The success entry is added only after the save returns; if a later step
					// throws, the caller sees only the catch's FAILURE entry.
					var status = new EquipmentUpdateStatusResponse
					{
						_Status = ResStrings.SUCCESS,
						_StatusDescription = String.Empty
					};

					ESN_Equipment equipment = SolmeNo.EquipmentUtils.GetEquipment(equipmentNumber);

					// The supplied list replaces the equipment's custom properties wholesale; it
					// is not merged with them.
					equipment.CustomProperties = customProperties;

					// Update additional other custom parameters not part of the equipment custom properties
					UpdateEquipmentFromAdditionalParameters(equipmentNumber, additionalParameters);

					// Location remarks are written by equipment number before this save, so they
					// are already applied if the save throws.
					SolmeNo.EquipmentUtils.SaveEquipmentCustomProperties(equipment, userid);

					_equipmentUpdateStatus.Add(status);
				}
			}
			catch (Exception e)
			{
				_oLog.Debug(e.Message);
            	
				var status = new EquipmentUpdateStatusResponse
				{
					_Status = ResStrings.FAILURE,
					_StatusDescription = e.Message
				};

				_equipmentUpdateStatus.Add(status);
			}
			finally
			{
				DBUtils.CloseConnection();
			}

			return _equipmentUpdateStatus;
		}

		/// <summary>
		/// Returns at once for a null or empty list. Keys are matched after ToUpper, so
		/// "LocationRemarks" and "locationremarks" both match. Other keys are ignored, and each
		/// matching entry is applied in list order.
		/// </summary>
		private static void UpdateEquipmentFromAdditionalParameters(string equipmentNumber, List<KeyValuePair<string, string>> additionalParameters)
		{
			if (additionalParameters == null || additionalParameters.Count <= 0)
				return;

			foreach (var parameter in additionalParameters)
			{
				if (parameter.Key.ToUpper() == "LOCATIONREMARKS")
					EquipmentUtils.UpdateEquipmentLocationRemarks(equipmentNumber, parameter.Value);
			}
		}

		/// <summary>
		/// Collects both results in a list instead of short-circuiting, so the second check runs
		/// even after the first fails. For example, a blank equipment number plus an unknown
		/// property name yields both messages, each followed by a space.
		/// </summary>
		private bool ValidateUpdateEquipmentParameters(
			string equipmentNumber,
			List<ESN_CustomProperty> customProperties)
		{
			List<bool> validationResponses = new List<bool>();
			// The description is instance state that the validators append to, so it is cleared
			// before each run.
			_EquipmentUpdateStatusDescription = string.Empty; 

			validationResponses.Add(ValidateUpdateEquipmentEquipmentParameter(equipmentNumber));
			validationResponses.Add(ValidateUpdateEquipmentCustomPropertyAttributeParameter(customProperties));

			return !validationResponses.Contains(false);
		}

		/// <summary>
		/// A blank number fails with the required message. Otherwise the equipment must exist; the
		/// existence lookup is skipped for blank input.
		/// </summary>
		private bool ValidateUpdateEquipmentEquipmentParameter(string equipmentNumber)
		{
			bool isValid = true; 
		
			if (string.IsNullOrWhiteSpace(equipmentNumber))
			{
				_EquipmentUpdateStatusDescription += ResErrors.EQUIPMENT_NUMBER_IS_REQUIRED + " ";
				isValid = false;
			}
			else if (!EquipmentUtils.EquipmentExists(equipmentNumber))
			{
				_EquipmentUpdateStatusDescription += ResErrors.EQUIPMENT_NUMBER_NOT_FOUND + " ";
				isValid = false;
			}

			return isValid;
		}

		/// <summary>
		/// Names that are null or whitespace are skipped rather than rejected. Each unknown name
		/// adds its own message with the name in parentheses, so every bad name is reported. A null
		/// list makes the foreach throw, which UpdateEquipment reports as a failure.
		/// </summary>
		private bool ValidateUpdateEquipmentCustomPropertyAttributeParameter(List<ESN_CustomProperty> customProperties)
		{
			bool isValid = true; 
			
			foreach (var customProperty in customProperties)
			{
				if (!string.IsNullOrWhiteSpace(customProperty.Name) &&
					!Utils.AttributeExists(customProperty.Name))
				{
					_EquipmentUpdateStatusDescription += ResErrors.INVALID_CUSTOM_PROPERTY_ATTRIBUTE + " (" + customProperty.Name + ") ";
					isValid = false;
				}
			}

			return isValid;
		}

		#endregion
		#region GetVendors

		/// <summary>
		/// Requires view rights. Validates the filter's flag and date strings, then adds one
		/// response: either a failure with the combined descriptions or the vendor list from
		/// VendorUtils.
		/// </summary>
		public Vendors GetVendors(
			string pgmid, 
			string userid, 
			string password, 
			string dataBaseInstance,
			VendorFilters filters,
			List<KeyValuePair<string, string>> additionalParameters)
		{
			string companyId = string.IsNullOrWhiteSpace(dataBaseInstance)
				? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
				: dataBaseInstance;

			try
			{
				SolmeNo.AuthInfo authInfo = new SolmeNo.AuthInfo() { User = userid, CompanyID = companyId, Password = password, Version = "8.5.0" };
				DBUtils.ValidateRights(authInfo, "GetVendors", (int)DBUtils.RightsCode.ViewRights, true);

				if (!ValidateGetVendorsParameters(filters))
				{
					VendorsResponse vendorsResponse = new VendorsResponse();
					vendorsResponse.Status = ResStrings.FAILURE;
					vendorsResponse.StatusDescription = _vendorsStatusDescription;
					_vendors.Add(vendorsResponse);
				}
				else
					BuildVendors(filters);
			}
			catch (Exception e)
			{
				_oLog.Debug(e.Message);

				VendorsResponse vendorsResponse = new VendorsResponse();
				vendorsResponse.Status = ResStrings.FAILURE;
				vendorsResponse.StatusDescription = e.Message;
				_vendors.Add(vendorsResponse);
			}
			finally
			{
				DBUtils.CloseConnection();
			}

			return _vendors;
		}

		/// <summary>
		/// All six checks run, and each check's Description is concatenated onto
		/// _vendorsStatusDescription in order. The result is true only if none returned false. A
		/// null filters object throws here, and GetVendors reports the exception message.
		/// </summary>
		private bool ValidateGetVendorsParameters(VendorFilters filters)
		{
			List<bool> validationResponses = new List<bool>();
			_vendorsStatusDescription = string.Empty;

			validationResponses.Add(ValidateGetVendorsBooleanParameter(filters.Active, "Active"));
			validationResponses.Add(ValidateGetVendorsBooleanParameter(filters.Do1099, "Do1099"));
			validationResponses.Add(ValidateGetVendorsBooleanParameter(filters.OnHold, "OnHold"));
			validationResponses.Add(ValidateGetVendorsBooleanParameter(filters.HasAttachments, "HasAttachments"));
			validationResponses.Add(ValidateGetVendorsDateParameter(filters.CreateDate, "CreateDate"));			
			validationResponses.Add(ValidateGetVendorsDateParameter(filters.LastUpdate, "LastUpdate"));			
			
			return !validationResponses.Contains(false);
		}

		/// <summary>
		/// Appends the validator's description whether or not the value is valid, then reports
		/// validity to the caller's list.
		/// </summary>
		private bool ValidateGetVendorsBooleanParameter(string property, string label)
		{
			ValidationResponse booleanParameterValidationResponse = ParameterValidators.ValidateBooleanParameter
				(property, label);

			_vendorsStatusDescription += booleanParameterValidationResponse.Description;

			return booleanParameterValidationResponse.IsValid;
		}

		/// <summary>
		/// Same pattern as the boolean check, using the date-time validator.
		/// </summary>
		private bool ValidateGetVendorsDateParameter(string date, string label)
		{
			ValidationResponse dateTimeParameterValidationResponse = ParameterValidators.ValidateDateTimeParameter(date, label,
				false);

			_vendorsStatusDescription += dateTimeParameterValidationResponse.Description;

			return dateTimeParameterValidationResponse.IsValid;
		}

		/// <summary>
		/// RecordCount is taken from the returned list, so it always matches the number of vendors
		/// in this response.
		/// </summary>
		private void BuildVendors(VendorFilters filters)
		{
			VendorsResponse vendorsResponse = new VendorsResponse()
			{
				AdditionalParameters = null,
				Status = ResStrings.SUCCESS,
				StatusDescription = String.Empty,
				Vendors = SolmeNo.VendorUtils.GetVendors(filters)
			};

			vendorsResponse.RecordCount = vendorsResponse.Vendors.Count;
			_vendors.Add(vendorsResponse);
		}

		#endregion
		#region SaveVendor

		/// <summary>
		/// Updates an existing vendor only; an unknown number fails instead of creating one. Checks
		/// run in order: number, vendor lookup, term, ship method, hold consistency. The first
		/// failure returns a single FAILURE entry. Blank text inputs keep the vendor's current
		/// values, but blank term, ship method, on-hold code and contact inputs are replaced by new
		/// empty objects. Calling Trim on a null string argument throws, and the catch reports that
		/// exception's message.
		/// </summary>
		public SaveVendor SaveVendor(string pgmid, string userid, string password, string dataBaseInstance, string vendorNumber, string vendorName,
			string address, string city, string state, string zipCode, string country, string website, bool active, string ein, string vendorAccountNumber,
			decimal creditLimit, bool do1099, string remarks, string contact, string phone, string fax, string email, string purchaseContact,
			string purchasePhone, string purchaseFax, string purchaseEmail, string term, string shipMethod, bool hold, string onHoldCode, List<KeyValuePair<string, string>> additionalParameters)
		{

			string companyId = string.IsNullOrWhiteSpace(dataBaseInstance)
				? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
				: dataBaseInstance;

			// Created before the try block so the early returns and the catch all fill and return
			// the same objects.
			SaveVendor rtn = new SaveVendor();
			saveVendor s = new saveVendor();

			try
			{
				AuthInfo authInfo = new AuthInfo() { User = userid, CompanyID = companyId, Password = password, Version = "8.5.0" };
				DBUtils.ValidateRights(authInfo, "SaveVendor", 1, true);

				if (string.IsNullOrEmpty(vendorNumber.Trim()))
				{
					s.Status = ResStrings.FAILURE;
					s.StatusDescription = ResErrors.VENDOR_NUMBER_IS_REQUIRED;
					rtn.Add(s);
					return rtn;
				}

				SolmeNo.ESN_Vendor oVendor = APUtils.GetVendor(vendorNumber);

				if (oVendor == null)
				{
					s.Status = ResStrings.FAILURE;
					s.StatusDescription = ResErrors.INVALID_VENDOR_NUMBER;
					rtn.Add(s);
					return rtn;
				}

				// When no term is given, this new empty ESN_Term is what gets assigned to the
				// vendor; the ship method and on-hold code follow the same pattern.
				ESN_Term oTerm = new ESN_Term();

				if (!string.IsNullOrWhiteSpace(term))
				{
					oTerm = Utils.GetTerm(term);

					if (oTerm == null)
					{
						s.Status = ResStrings.FAILURE;
						s.StatusDescription = ResErrors.INVALID_TERM;
						rtn.Add(s);
						return rtn;
					}
				}

				ESN_ShipMethod oShipMethod = new ESN_ShipMethod();

				if (!string.IsNullOrWhiteSpace(shipMethod))
				{
					oShipMethod = Utils.GetShipMethod(shipMethod);

					if (oShipMethod == null)
					{
						s.Status = ResStrings.FAILURE;
						s.StatusDescription = ResErrors.INVALID_SHIP_METHOD;
						rtn.Add(s);
						return rtn;
					}
				}

				ESN_OnHoldCode oAPOnHoldCode = new ESN_OnHoldCode();

				// A code with hold false fails. A code with hold true must resolve through the
				// lookup. No code with hold true fails. No code with hold false keeps an empty
				// on-hold code object.
				if (!string.IsNullOrWhiteSpace(onHoldCode))
				{
					if (!hold)
					{
						s.Status = ResStrings.FAILURE;
						s.StatusDescription = ResErrors.HOLD_IS_SET_FALSE_BUT_AN_ONHOLDCODE_IS_PROVIDED;
						rtn.Add(s);
						return rtn;
					}

					oAPOnHoldCode = Utils.GetOnHoldCode(onHoldCode, 8);

					if (oAPOnHoldCode == null)
					{
						s.Status = ResStrings.FAILURE;
						s.StatusDescription = ResErrors.INVALID_ON_HOLD_CODE;
						rtn.Add(s);
						return rtn;
					}
				}
				else
					if (hold)
					{
						s.Status = ResStrings.FAILURE;
						s.StatusDescription = ResErrors.HOLD_IS_SET_TRUE_BUT_NO_ONHOLDCODE;
						rtn.Add(s);
						return rtn;
					}


				ESN_Contact oContact = new ESN_Contact();

				// Looks the contact up by name. If it is not found, a new contact is built from
				// the supplied values. If it is found, its name, phone, fax and email are
				// overwritten by any non-blank inputs. Both branches set the same fields, and
				// blank inputs leave a field as it was.
				if (!string.IsNullOrWhiteSpace(contact.Trim()))
				{
					oContact = Utils.GetContact(contact);

					if (oContact == null)
					{
						oContact = new ESN_Contact();

						if (!string.IsNullOrEmpty(contact.Trim())) { oContact.PrefFullName = contact.Trim(); }
						if (!string.IsNullOrEmpty(phone.Trim())) { oContact.Phone1 = phone.Trim(); }
						if (!string.IsNullOrEmpty(fax.Trim())) { oContact.Fax = fax.Trim(); }
						if (!string.IsNullOrEmpty(email.Trim())) { oContact.Email = email.Trim(); }
					}
					else
					{
						if (!string.IsNullOrEmpty(contact.Trim())) { oContact.PrefFullName = contact.Trim(); }
						if (!string.IsNullOrEmpty(phone.Trim())) { oContact.Phone1 = phone.Trim(); }
						if (!string.IsNullOrEmpty(fax.Trim())) { oContact.Fax = fax.Trim(); }
						if (!string.IsNullOrEmpty(email.Trim())) { oContact.Email = email.Trim(); }
					}
				}

				ESN_Contact oPurchaseContact = new ESN_Contact();

				// Same lookup-or-create rules as the main contact, using the purchase fields.
				if (!string.IsNullOrWhiteSpace(purchaseContact.Trim()))
				{
					oPurchaseContact = Utils.GetContact(purchaseContact);

					if (oPurchaseContact == null)
					{
						oPurchaseContact = new ESN_Contact();
						if (!string.IsNullOrEmpty(purchaseContact.Trim())) { oPurchaseContact.PrefFullName = purchaseContact.Trim(); }
						if (!string.IsNullOrEmpty(purchasePhone.Trim())) { oPurchaseContact.Phone1 = purchasePhone.Trim(); }
						if (!string.IsNullOrEmpty(purchaseFax.Trim())) { oPurchaseContact.Fax = purchaseFax.Trim(); }
						if (!string.IsNullOrEmpty(purchaseEmail.Trim())) { oPurchaseContact.Email = purchaseEmail.Trim(); }
					}
					else
					{
						if (!string.IsNullOrEmpty(purchaseContact.Trim())) { oPurchaseContact.PrefFullName = purchaseContact.Trim(); }
						if (!string.IsNullOrEmpty(purchasePhone.Trim())) { oPurchaseContact.Phone1 = purchasePhone.Trim(); }
						if (!string.IsNullOrEmpty(purchaseFax.Trim())) { oPurchaseContact.Fax = purchaseFax.Trim(); }
						if (!string.IsNullOrEmpty(purchaseEmail.Trim())) { oPurchaseContact.Email = purchaseEmail.Trim(); }
					}
				}

				// Each non-blank, trimmed input overwrites the vendor field, and blank inputs keep
				// the stored value. The credit limit is written only when it is nonzero: 0 keeps
				// the current limit, and -5 stores -5.0.
				if (!string.IsNullOrEmpty(vendorName.Trim())) { oVendor.VendorName = vendorName.Trim(); }
				if (!string.IsNullOrEmpty(address.Trim())) { oVendor.Address = address.Trim(); }
				if (!string.IsNullOrEmpty(city.Trim())) { oVendor.City = city.Trim(); }
				if (!string.IsNullOrEmpty(state.Trim())) { oVendor.State = state.Trim(); }
				if (!string.IsNullOrEmpty(zipCode.Trim())) { oVendor.Zip = zipCode.Trim(); }
				if (!string.IsNullOrEmpty(country.Trim())) { oVendor.Country = country.Trim(); }
				if (!string.IsNullOrEmpty(website.Trim())) { oVendor.WebSite = website.Trim(); }
				if (!string.IsNullOrEmpty(ein.Trim())) { oVendor.EIN = ein.Trim(); }
				if (!string.IsNullOrEmpty(vendorAccountNumber.Trim())) { oVendor.VendorAccountNumber = vendorAccountNumber.Trim(); }
				if (creditLimit > 0 || creditLimit < 0) { oVendor.CreditLimit = (double)creditLimit; }
				if (!string.IsNullOrEmpty(remarks.Trim())) { oVendor.Remarks = remarks.Trim(); }

				// These flags and references are always written, even when the request left them
				// at defaults.
				oVendor.Do1099 = do1099;
				oVendor.Active = active;
				oVendor.Contact = oContact;
				oVendor.Term = oTerm;
				oVendor.ShipMethod = oShipMethod;
				oVendor.PurchaseContact = oPurchaseContact;
				oVendor.Hold = hold;
				oVendor.OnHoldCode = oAPOnHoldCode;

				// The response decides the status, and its vendor number is echoed back to the
				// caller.
				AddOrUpdateVendorResponse _res = oVendor.AddOrUpdateVendor(userid);

				s.Status = _res.IsSuccess ? ResStrings.SUCCESS : ResStrings.FAILURE;
				s.StatusDescription = _res.ResponseMessage;
				s.VendorNumber = _res.VendorNumber;
				rtn.Add(s);
				return rtn;
			}
			catch (Exception e)
			{
				s.Status = ResStrings.FAILURE;
				s.StatusDescription = e.Message;
				rtn.Add(s);
				return rtn;

			}
			finally
			{
				DBUtils.CloseConnection();

			}
		}
		#endregion
		#region GetGLJournalEntries
		/// <summary>
		/// Requires view rights. An optional module code must pass ValidateCoModuleSysCode when
		/// supplied. Each journal entry is copied into a response entry, and the list is returned
		/// with a SUCCESS status.
		/// </summary>
		public GetGLJournalEntries GetGLJournalEntries(string pgmid, string userid, string password, string dataBaseInstance, System.DateTime fromDate, System.DateTime toDate, string module, List<KeyValuePair<string, string>> additionalParameters)
		{

			string companyId = string.IsNullOrWhiteSpace(dataBaseInstance)
				? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
				: dataBaseInstance;

			GetGLJournalEntries rtn = new GetGLJournalEntries();
			getGLJournalEntries g = new getGLJournalEntries();

			try
			{
				AuthInfo authInfo = new AuthInfo() { User = userid, CompanyID = companyId, Password = password, Version = "8.5.0" };
				DBUtils.ValidateRights(authInfo, "GetGLJournalEntries", (int)DBUtils.RightsCode.ViewRights, true);

				// An empty or null module skips the check and is passed through unchanged to the
				// journal query.
				if ((!string.IsNullOrEmpty(module)) && (!APUtils.ValidateCoModuleSysCode(module)))
				{
					g.Status = ResStrings.FAILURE;
					g.StatusDescription = ResErrors.MODULE_NOT_FOUND;
					rtn.Add(g);
					return rtn;
				}


				List<SolmeNo.GLJournalEntries> entries = new System.Collections.Generic.List<SolmeNo.GLJournalEntries>();
				// The query result replaces the empty list created just above.
				entries = APUtils.GetGLJournalEntries(fromDate, toDate, module);
				foreach (SolmeNo.GLJournalEntries entry in entries)
				{
					glJournalEntry e = new glJournalEntry();
					e.TransactionDate = entry.TransactionDate;
					e.PostingPeriod = entry.PostingPeriod;
					e.Module = entry.Module;
					e.Source = entry.Source;
					e.JournalDescription = entry.JournalDescription;
					e.DetailDescription = entry.DetailDescription;
					// The amount is converted to decimal for the response entry.
					e.Amount = Convert.ToDecimal(entry.Amount);
					e.AccountNumber = entry.AccountNumber;
					e.AccountName = entry.AccountName;
					e.TransactionType = entry.TransactionType;
					e.DeptName = entry.DeptName;
					e.DeptNumber = entry.DeptNumber;

					// ReferenceNumber and BranchNumber are included only when non-null, so each
					// entry carries zero, one or two additional parameters.
					e._AdditionalParameters = new List<System.Collections.Generic.KeyValuePair<string, string>> { };
					if (entry.ReferenceNumber != null) { e._AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<string, string>("ReferenceNumber", entry.ReferenceNumber)); }
					if (entry.BranchNumber != null) { e._AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<string, string>("BranchNumber", entry.BranchNumber)); }

					g.GLJournalEntryArray.Add(e);
				}

				// Status is set only after every entry is mapped. If mapping throws partway
				// through, the catch adds this same object, so the entries already copied are
				// returned alongside FAILURE.
				g.Status = ResStrings.SUCCESS;
				g.StatusDescription = string.Empty;
				rtn.Add(g);
				return rtn;
			}
			catch (Exception e)
			{
				// Only the message is logged, at debug level; the connection is closed here and
				// again in finally.
				_oLog.Debug(e.Message);
				DBUtils.CloseConnection();

                g.Status = ResStrings.FAILURE;
                g.StatusDescription = e.Message;
                rtn.Add(g);
                return rtn;
            }
			finally
			{
				DBUtils.CloseConnection();

			}
		}

		#endregion
	}
}
