/*
 * Implements customer, invoice and user-profile service endpoints on a partial class. Most methods
 * pick a database instance, falling back to the DefaultDataBaseInstance app setting when the
 * argument is blank. They then build an AuthInfo from the caller's credentials and call
 * DBUtils.ValidateRights for their own endpoint before reading anything. After that, data is read
 * through parameterised SQLString queries or SolmeNo utility calls and copied field by field into
 * response records. TALVIVEXUserProfile, InvoiceDetail2 and TALVIVEXGetLocations report problems
 * as a record with a FAILURE status and message, while CustomerBalance, CustomerDetail and
 * CustomerList log and rethrow. In InvoiceDetail2, caller-supplied "Include..." flags in
 * additionalParameters decide which optional key/value pairs the AddIncludedAdditionalParameter
 * helpers attach.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using DG.DB;
using SolmeNo;
using SolmeNo.Resources;

namespace PriviLix.GARBERO.ESNService
{
	public partial class SerializedContract: ISerializedContract
	{
		#region Constants



		#endregion
		
		#region IESNService Members

		/// <summary>
		/// Looks up one active user whose password has not expired, joined to its ProtectedData row
		/// (CategoryID 1) and its ShAgents row. It returns the agent fields with the binary Value
		/// and Salt columns turned into hex strings. A second result set in the same batch supplies
		/// the DeskTech version from the registry table. Rights failures, a blank user ID and
		/// exceptions all come back as a FAILURE record instead of being thrown.
		/// </summary>
		public TALVIVEXUserProfile TALVIVEXUserProfile(string pgmid, string userid, string password,
			string dataBaseInstance, string UserID1, List<KeyValuePair<String, String>> additionalParameters)
		{
			// A null, empty or whitespace-only instance (for example "  ") falls back to the
			// configured default, so the rights check always receives some company ID.
			String _comp = (String.IsNullOrWhiteSpace(dataBaseInstance)) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

			talviVexUserProfile record = new talviVexUserProfile();
			TALVIVEXUserProfile returnList = new TALVIVEXUserProfile();
			// Filled through the out parameter of ExecuteSQLStringWithRs; it stays null until the
			// query runs.
			Results o = null;

			try
			{
				AuthInfo oAuthInfo = new AuthInfo();
				oAuthInfo.User = userid;
				oAuthInfo.CompanyID = _comp;
				oAuthInfo.Password = password;
				oAuthInfo.Version = "8.5.0";
				//AuthInfo versions are not the same and not known thus the Version is hardcoded.

				try
				{
					// ValidateRights signals a denial by throwing. The inner catch turns that into
					// a FAILURE record carrying the exception text and returns early, and the
					// outer finally still closes the connection.
					DBUtils.ValidateRights(oAuthInfo, QuaroVik.EndPoint.TALVIVEXUserProfile.ToString(), (int)DBUtils.RightsCode.ViewRights, true);
				}
				catch (Exception ex)
				{
					record.Status = ResStrings.FAILURE;
					record.StatusDescription = ex.Message;
					returnList.Add(record);
					return returnList;
				}

				// This check comes after the rights check, so a caller without rights gets the
				// rights message even when UserID1 is also blank.
				if(string.IsNullOrWhiteSpace(UserID1))
				{
					record.Status = ResStrings.FAILURE;
					record.StatusDescription = ResErrors.USER_ID_IS_REQUIRED;
					returnList.Add(record);
					return returnList;
				}

			    // The batch holds two SELECT statements and so yields two result sets, read in
			    // order below. The bracketed [@UserID] placeholder is bound by addString rather
			    // than spliced into the text.
			    string query = string.Format(@"SELECT a.AgentID, a.PrefFullName, pd.Value, pd.Salt, pd.EncType, a.AgentNumber
                        FROM CoUsers u
                        INNER JOIN ProtectedData pd ON pd.Name = u.UserID AND pd.CategoryID = 1
                        INNER JOIN ShAgents a ON a.UserID = u.UserID
                        WHERE u.Active=1
                        AND (u.PasswordExpirationDate IS NULL OR u.PasswordExpirationDate >= GETDATE())
                        AND u.UserID = [@UserID]
                        
                      SELECT DeskTechVersion = Value
                        FROM CoRegValues
                        WHERE KeyID = 1
                        AND Name = 'DeskTech Version'
                        AND Type = 'S'                                  
                     ");

				SQLString oSQLString = new SQLString(query);

			    oSQLString.addString("@UserID", UserID1);

				// On success the first row of the first result set is mapped.
				// NZFieldValueBinaryToHexString renders the Value and Salt byte columns as hex
				// text so they can travel in string fields.
				if (Connection.ExecuteSQLStringWithRs(oSQLString, out o))
				{
					record.AgentID = o.NZFieldValueString("AgentID");
					record.PrefFullName = o.NZFieldValueString("PrefFullName");
					record.Value = o.NZFieldValueBinaryToHexString("Value");
					record.Salt = o.NZFieldValueBinaryToHexString("Salt");
					record.EncType = o.NZFieldValueString("EncType");
					record.AgentNumber = o.NZFieldValueString("AgentNumber");
					record.Status = ResStrings.SUCCESS;
					record.StatusDescription = string.Empty;
					returnList.Add(record);

					// MoveNext steps past the user row and NextResults moves to the second result
					// set. Both are needed before the DeskTechVersion column can be read.
					o.MoveNext();
					o.NextResults();
					// DeskTechVersion is attached only when the second set has a row and its value
					// is not NULL. Otherwise AdditionalParameters is left as the record created
					// it.
					if (o.HasMoreRecords() && !o.FieldValueIsNull("DeskTechVersion"))
					{
						record.AdditionalParameters = new List<System.Collections.Generic.KeyValuePair<String, String>>();
						record.AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<String, String>("DeskTechVersion", o.NZFieldValueString("DeskTechVersion")));
						o.MoveNext();
					}
				}
				// Releases the result set. The connection itself is closed separately in the
				// finally block.
				Connection.CloseResults(o);
			}
			catch (Exception oE)
			{
				// An unexpected error is logged at debug level and reported through the same
				// record shape as a validation failure.
				_oLog.Debug(oE.Message);
				record.Status = ResStrings.FAILURE;
				record.StatusDescription = oE.Message;
				returnList.Add(record);
			}
			finally
			{
				// The finally block runs on every exit, including the early returns inside the
				// try, so the connection is closed in each case.
				DBUtils.CloseConnection();
			}

			return returnList;
		}

		public InsertMeters InsertMeter(string pgmid, string userid, string password,
			string equipid, string model, string serial, string meterType, string meterCode,
			string meterDate, string meterRead, string meterCopies, string callID, string comments,
			string userName, string appName)
		{
			return null;
		}

		/// <summary>
		/// Returns a single entry holding the customer's number, account balance and finance-charge
		/// balance, taken from the customer's balance report. Validation problems and lookup
		/// failures are thrown as exceptions, after logging and closing the connection.
		/// </summary>
		public CustomerBalance CustomerBalance(string pgmid, string userid, string password,
		   string dataBaseInstance, string customerNumber)
		{
			// The same instance fallback as the other endpoints applies: a blank dataBaseInstance
			// uses the DefaultDataBaseInstance setting.
			var _comp = (string.IsNullOrWhiteSpace(dataBaseInstance)) ?
				 ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

			CustomerBalance retVal = new CustomerBalance();

			try
			{
				AuthInfo oAuthInfo = new AuthInfo();
				oAuthInfo.User = userid;                oAuthInfo.CompanyID = _comp;                oAuthInfo.Password = password;                oAuthInfo.Version = "8.5.0";
				//AuthInfo versions are not the same and not known thus the Version is hardcoded.

				SolmeNo.DBUtils.ValidateRights(oAuthInfo, QuaroVik.EndPoint.CustomerBalance.ToString(), (int)DBUtils.RightsCode.ViewRights, true);


				// This runs after the rights check, which throws on denial and lands in the catch
				// below. A blank number raises ArgumentException naming the customerNumber
				// parameter.
				if (string.IsNullOrWhiteSpace(customerNumber))
				{
					throw new ArgumentException(SolmeNo.Resources.ResErrors.BLANK_CUSTOMER_NUMBER, "customerNumber");
				}

				// GetCustomer returns null for an unknown number, which is reported as
				// CUSTOMER_NUMBER_NOT_DEFINED.
				ESN_Customer _oCustomer = SolmeNo.CustomerUtils.GetCustomer(customerNumber);

				if (_oCustomer == null)
				{
					throw new ArgumentException(SolmeNo.Resources.ResErrors.CUSTOMER_NUMBER_NOT_DEFINED, "customerNumber");
				}

				ESN_CustomerBalanceReport _oCustomerBalReport = _oCustomer.GetCustomerBalance();
				
					customerbalance oCB = new customerbalance();
					oCB._Number = _oCustomerBalReport.CustomerNumber;
					// The report's amounts are cast explicitly to decimal for the response fields.
					oCB._AccountBalance = (decimal)_oCustomerBalReport.AccountBalance;
					oCB._FinanceChargeBalance = (decimal)_oCustomerBalReport.FinanceCharge;

					retVal.Add(oCB);

					// The connection is closed on the success path here, and in the catch on the
					// failure path.
					SolmeNo.DBUtils.CloseConnection();
			    
			}
			catch (Exception oE)
			{
				_oLog.Debug(oE.Message);
				SolmeNo.DBUtils.CloseConnection();
				// A bare throw rethrows the original exception with its stack trace after the log
				// and close.
				throw;
			}


			return retVal;
		}

		/// <summary>
		/// Loads every detail line of an internal invoice number. Header fields come from the first
		/// line, and each line becomes an invoiceArray2 entry. Optional header and line attributes
		/// are added only when the matching Include flag in additionalParameters parses as true.
		/// All outcomes, including exceptions, are reported through a record's _Status and
		/// _StatusDescription rather than thrown.
		/// </summary>
		public InvoiceDetail2 InvoiceDetail2(string pgmid, string userid, string password, string dataBaseInstance,
			string dateTime, string internalInvoiceNumber, List<KeyValuePair<String, String>> additionalParameters)
		{
			String _comp = (String.IsNullOrWhiteSpace(dataBaseInstance)) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

			invoiceDetail2 record = new invoiceDetail2();
			InvoiceDetail2 returnVal = new InvoiceDetail2();

			try
			{
				AuthInfo oAuthInfo = new AuthInfo();
				oAuthInfo.User = userid;                oAuthInfo.CompanyID = _comp;                oAuthInfo.Password = password;                oAuthInfo.Version = "8.5.0";
				//AuthInfo versions are not the same and not known thus the Version is hardcoded.

				try
				{
					DBUtils.ValidateRights(oAuthInfo, QuaroVik.EndPoint.InvoiceDetail2.ToString(), (int)DBUtils.RightsCode.ViewRights, true);
				}
				catch (Exception ex)
				{
					// A rights denial becomes a FAILURE record. The connection is closed
					// explicitly here because this method has no finally block.
					record._Status = ResStrings.FAILURE;
					record._StatusDescription = ex.Message;
					returnVal.Add(record);
					DBUtils.CloseConnection();
					return returnVal;
				}


				// A blank internal invoice number is rejected before any lookup, with the
				// connection closed on this early return.
				if (string.IsNullOrWhiteSpace(internalInvoiceNumber))
				{
					record._Status = ResStrings.FAILURE;
					record._StatusDescription = ResErrors.INTERNAL_INVOICE_NUMBER_REQUIRED;
					returnVal.Add(record);
					DBUtils.CloseConnection();
					return returnVal;
				}
				// GetInvoiceDetail returns one entry per invoice line. An empty list means the
				// invoice was not found and is handled in the else branch.
				List<ESN_InvoiceDetail> _list = ServiceUtils.GetInvoiceDetail(internalInvoiceNumber);
				if (_list.Count > 0)
				{
					// Header values are copied from the first line only, since every line belongs
					// to the same invoice.
					record._CustomerInvoiceNumber = _list[0].InvoiceNumber;
					// DateTime.MinValue is treated as "no date" and becomes an empty string; any
					// other date is written as yyyy-MM-dd.
					record._InvoiceDate = _list[0].InvoiceDate != DateTime.MinValue ? _list[0].InvoiceDate.ToString("yyyy-MM-dd") : string.Empty;
					record._BillToNumber = _list[0].BillToCustomerNumber;
					record._ShipToNumber = _list[0].ShipToCustomerNumber;
					record._SalesRepID = _list[0].SalesRepNumber;

					// The list must exist before the helper calls below, because they append to it
					// and do not create it.
					record._AdditionalParameters = new List<System.Collections.Generic.KeyValuePair<String, String>>();
					// Each helper call adds its key only when the named Include flag is present
					// and true. The value argument is still computed before the call whether or
					// not the flag is set.
					AddIncludedAdditionalParameter(additionalParameters, record, "IncludeAttention", "Attention", _list[0].Attention.ToString());

					string dueDate = _list[0].DueDate != DateTime.MinValue ? _list[0].DueDate.ToString("yyyy-MM-dd") : string.Empty;
					AddIncludedAdditionalParameter(additionalParameters, record, "IncludeDueDate", "DueDate", dueDate);

					AddIncludedAdditionalParameter(additionalParameters, record, "IncludeTotal", "Total", _list[0].Total.ToString());
					AddIncludedAdditionalParameter(additionalParameters, record, "IncludePONumber", "PONumber", _list[0].PONumber.ToString());
					AddIncludedAdditionalParameter(additionalParameters, record, "IncludeBalanceDue", "BalanceDue", _list[0].BalanceDue.ToString());
					AddIncludedAdditionalParameter(additionalParameters, record, "IncludeTax", "Tax", _list[0].Tax.ToString());
					AddIncludedAdditionalParameter(additionalParameters, record, "IncludePaymentTerms", "PaymentTerms", _list[0].PaymentTerms);
					// ContactName and ContactPhone share the IncludeContact flag, so they are
					// always added or omitted together.
					AddIncludedAdditionalParameter(additionalParameters, record, "IncludeContact", "ContactName", _list[0].ContactName);
					AddIncludedAdditionalParameter(additionalParameters, record, "IncludeContact", "ContactPhone", _list[0].ContactPhone);
					AddIncludedAdditionalParameter(additionalParameters, record, "IncludeStartDate", "StartDate", _list[0].StartDate != DateTime.MinValue ? _list[0].StartDate.ToString("yyyy-MM-dd") : string.Empty);
					AddIncludedAdditionalParameter(additionalParameters, record, "IncludeExpirationDate", "ExpirationDate", _list[0].ExpirationDate != DateTime.MinValue ? _list[0].ExpirationDate.ToString("yyyy-MM-dd") : string.Empty);
					// AssetLocation goes through whichever overload matches its type. The
					// ESN_AssetLocation overload expands into five prefixed keys instead of one.
					AddIncludedAdditionalParameter(additionalParameters, record, "IncludeAssetLocation", "AssetLocation", _list[0].AssetLocation);
					
					// Accumulates ExtendedPrice over all lines. For example, lines of 10.50 and
					// 4.25 give 14.75, reported later as InvoiceSubTotal.
					Decimal subTotal = 0.0M;
					foreach (ESN_InvoiceDetail item in _list)
					{
						invoiceArray2 invoiceArrayRecord = new invoiceArray2();
						invoiceArrayRecord._AssetID = item.EquipmentNumber;
						// The equipment number fills both the asset ID and the system-host asset
						// ID.
						invoiceArrayRecord._SystemHostAssetID = item.EquipmentNumber;
						invoiceArrayRecord._ItemID = item.Item;
						invoiceArrayRecord._Location = item.Location;
						invoiceArrayRecord._UnitOfMeasure = item.UnitOfMeasure;
						invoiceArrayRecord._Quantity = (decimal)item.Quantity;
						invoiceArrayRecord._UnitPrice = (decimal)item.UnitPrice;
						invoiceArrayRecord._ExtendedPrice = (decimal)item.ExtendedPrice;
						invoiceArrayRecord._ContractType = item.ContractType;
						invoiceArrayRecord._CoveragePeriodFromDate = item.CoveragePeriodFromDate != DateTime.MinValue ? item.CoveragePeriodFromDate.ToString("yyyy-MM-dd") : string.Empty;
						// The ToDate source property is read under the spelling
						// CoveratePeriodToDate.
						invoiceArrayRecord._CoveragePeriodToDate = item.CoveratePeriodToDate != DateTime.MinValue ? item.CoveratePeriodToDate.ToString("yyyy-MM-dd") : string.Empty;
						invoiceArrayRecord._ContractID = item.ContractNumber;
						invoiceArrayRecord._MeterCode = item.MeterCode;
						invoiceArrayRecord._PreviousMeter = (decimal)item.PreviousMeter;
						invoiceArrayRecord._PreviousMeterDate = item.PreviousMeterDate != DateTime.MinValue ? item.PreviousMeterDate.ToString("yyyy-MM-dd") : string.Empty;
						invoiceArrayRecord._CurrentMeter = (decimal)item.CurrentMeter;
						invoiceArrayRecord._ServiceCopies = (int)item.ServiceCopies;
						invoiceArrayRecord._CurrentMeterDate = item.CurrentMeterDate != DateTime.MinValue ? item.CurrentMeterDate.ToString("yyyy-MM-dd") : string.Empty;
						invoiceArrayRecord._ContractedUsage = (decimal)item.ContractedUsage;
						invoiceArrayRecord._CallID = item.CallNumber;
						invoiceArrayRecord._ChargeType = item.ChargeType;

						// Each line gets its own fresh list, so per-line attributes never leak
						// between lines.
						invoiceArrayRecord._AdditionalParameters = new List<System.Collections.Generic.KeyValuePair<String, String>>();

						// The per-line flags repeat the helper's logic inline because the helper
						// only writes to the header record. The key match is exact and
						// case-sensitive, and only the first matching entry is parsed.
						// bool.TryParse ignores case and surrounding whitespace, so "TRUE" enables
						// the flag while "1" or "yes" leave it false. A null additionalParameters
						// list makes Where throw, and the outer catch reports that as FAILURE.
						if (additionalParameters.Where(a => a.Key.Equals("IncludeMeterGroupDetails")).Count() > 0)
						{
							bool includeAttributes = false;
							bool.TryParse(additionalParameters.Where(a => a.Key.Equals("IncludeMeterGroupDetails")).First().Value, 
								out includeAttributes);
							if (includeAttributes)
							{
								invoiceArrayRecord._AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<string, string>("MeterGroupID", item.MeterGroupId.ToString()));
								invoiceArrayRecord._AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<string, string>("MeterGroupName", item.MeterGroupName.ToString()));
							}
						}
                        // When IncludeBillToAddress is true, this adds seven MailTo entries in a
                        // fixed order for the current line.
                        if (additionalParameters.Where(a => a.Key.Equals("IncludeBillToAddress")).Count() > 0)
                        {
                            bool includeAttributes = false;
                            bool.TryParse(additionalParameters.Where(a => a.Key.Equals("IncludeBillToAddress")).First().Value,
                                out includeAttributes);
                            if (includeAttributes)
                            {
                                invoiceArrayRecord._AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<string, string>("MailToAttn", item.MailToAttn));
                                invoiceArrayRecord._AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<string, string>("MailToName", item.MailToName));
                                invoiceArrayRecord._AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<string, string>("MailToAddress", item.MailToAddress));
                                invoiceArrayRecord._AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<string, string>("MailToCity", item.MailToCity));
                                invoiceArrayRecord._AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<string, string>("MailToState", item.MailToState));
                                invoiceArrayRecord._AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<string, string>("MailToZip", item.MailToZip));
                                invoiceArrayRecord._AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<string, string>("MailToCountry", item.MailToCountry));
                            }
                         }

						// When IncludeMeterType is true, the line's meter type is added as a
						// single MeterType entry.
						if (additionalParameters.Where(a => a.Key.Equals("IncludeMeterType")).Count() > 0)
						{
							bool includeAttributes = false;
							bool.TryParse(additionalParameters.Where(a => a.Key.Equals("IncludeMeterType")).First().Value,
								out includeAttributes);
							if (includeAttributes)
							{
								invoiceArrayRecord._AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<string, string>("MeterType", item.MeterType));
							}
						}
						// ExtendedPrice is cast to decimal here the same way it was for the line's
						// own _ExtendedPrice, so the subtotal matches the sum of the reported line
						// prices.
						subTotal = subTotal + (Decimal)item.ExtendedPrice;
						record.InvoiceArray2.Add(invoiceArrayRecord);
					}

					// Added after the loop, so InvoiceSubTotal comes after the other header
					// parameters. decimal.ToString uses the current culture, so 14.75 may print
					// with a comma as the separator.
					AddIncludedAdditionalParameter(additionalParameters, record, "IncludeSubTotal", "InvoiceSubTotal", subTotal.ToString());
					
					record._Status = ResStrings.SUCCESS;
					record._StatusDescription = string.Empty;
					returnVal.Add(record);

					DBUtils.CloseConnection();
				}
				else
				{
					record._Status = ResStrings.FAILURE;
					// The INVOICE_NOT_FOUND resource text is formatted with the requested internal
					// invoice number.
					record._StatusDescription = string.Format(ResErrors.INVOICE_NOT_FOUND, internalInvoiceNumber);
					returnVal.Add(record);
					DBUtils.CloseConnection();
				}
			}
			catch (Exception oE)
			{
				// An exception at any point is logged, the connection is closed, and the record is
				// returned with the exception message as its description.
				_oLog.Debug(oE.Message);
				DBUtils.CloseConnection();
				record._Status = ResStrings.FAILURE;
				record._StatusDescription = oE.Message;
				returnVal.Add(record);
			}

			return returnVal;
		}

		/// <summary>
		/// Adds a key-value pair to an InvoiceDetail record's list of adittional parameters.
		/// The InvoiceDetail2 records are already assumed to have been initialized.
		/// </summary>
		/// <param name="additionalParameters">list of additional parameters. If a parameter with 
		/// <paramref name="includeKey"/> is included and has a boolean true value 
		/// the (key,value) parameter is added.</param>
		/// <param name="oInvoiceDetail">InvoiceDetail2 record to update</param>
		/// <param name="includeKey">Key that determines whether the (key,value) parameter is added.</param>
		/// <param name="key">Key of the additonal parameter</param>
		/// <param name="value">Value for which the parameter is added.</param>
		private static void AddIncludedAdditionalParameter(List<KeyValuePair<String, String>> additionalParameters, invoiceDetail2 oInvoiceDetail,
			string includeKey, string key, string value)
		{
			// The flag is looked up by exact key. When several entries share the key, only the
			// first decides. For example, ("IncludeTax","true") adds ("Tax", value), while
			// ("IncludeTax","Y") adds nothing because "Y" does not parse.
			if (additionalParameters.Where(a => a.Key.Equals(includeKey)).Count() > 0)
			{
				bool includeAttributes = false;
				bool.TryParse(additionalParameters.Where(a => a.Key.Equals(includeKey)).First().Value,
					out includeAttributes);
				if (includeAttributes)
				{
					oInvoiceDetail._AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<string, string>(key, value));
				}
			}
		}

		/// <summary>
		/// Adds an AssetLocation and its fields to an InvoiceDetail record's list of adittional parameters.
		/// The InvoiceDetail2 records are already assumed to have been initialized.
		/// </summary>
		/// <param name="additionalParameters">list of additional parameters. If a parameter with 
		/// <paramref name="includeKey"/> is included and has a boolean true value 
		/// the asset location parameters are added.</param>
		/// <param name="oInvoiceDetail">InvoiceDetail2 record to update</param>
		/// <param name="includeKey">Key that determines whether the location parameters are added.</param>
		/// <param name="key">Prefix for the asset location parameters</param>
		/// <param name="location">Asset location to add</param>
		private static void AddIncludedAdditionalParameter(List<KeyValuePair<String, String>> additionalParameters, invoiceDetail2 oInvoiceDetail,
			string includeKey, string key, ESN_AssetLocation location)
		{
			// This uses the same presence-then-parse test as the string overload, but the payload
			// is spread over several keys.
			if (additionalParameters.Where(a => a.Key.Equals(includeKey)).Count() > 0)
			{
				bool includeAttributes = false;
				bool.TryParse(additionalParameters.Where(a => a.Key.Equals(includeKey)).First().Value,
					out includeAttributes);
				if (includeAttributes)
				{
					// Each key is built by appending a suffix to the given prefix; a prefix of
					// "AssetLocation" gives AssetLocation_CustomerName, _Address, _City, _State
					// and _Zip. A null location is dereferenced only when the flag is true.
					oInvoiceDetail._AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<string, string>(key + "_CustomerName", location.CustomerName));
					oInvoiceDetail._AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<string, string>(key + "_Address", location.Address));
					oInvoiceDetail._AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<string, string>(key + "_City", location.City));
					oInvoiceDetail._AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<string, string>(key + "_State", location.State));
					oInvoiceDetail._AdditionalParameters.Add(new System.Collections.Generic.KeyValuePair<string, string>(key + "_Zip", location.Zip));
				}
			}
		}

		/// <summary>
		/// Returns the detail row or rows for one active customer number. The LEFT JOINs add the
		/// contact name, bill-to number, parent number as GroupNumber, and on-hold code. A customer
		/// linked to several contacts matches several contact rows, so it produces one
		/// customerdetail per row. Errors are logged, the connection is closed, and the exception
		/// is rethrown.
		/// </summary>
		public CustomerDetail CustomerDetail(string pgmid, string userid, string password,
			string dataBaseInstance, string dateTime, string customerNumber)
		{
			String _comp = (String.IsNullOrWhiteSpace(dataBaseInstance)) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

			CustomerDetail oCustomerDetailResult = new CustomerDetail();

			try
			{
				AuthInfo oAuthInfo = new AuthInfo();
				oAuthInfo.User = userid;                oAuthInfo.CompanyID = _comp;                oAuthInfo.Password = password;                oAuthInfo.Version = "8.5.0";
				//AuthInfo versions are not the same and not known thus the Version is hardcoded.

				SolmeNo.DBUtils.ValidateRights(oAuthInfo, QuaroVik.EndPoint.CustomerDetail.ToString(), (int)DBUtils.RightsCode.ViewRights, true);

				// Both validation failures throw ArgumentException, and the catch blocks below
				// rethrow it to the caller.
				if (string.IsNullOrWhiteSpace(customerNumber))
				{
					throw new ArgumentException("The customer number is blank.");
				}

				// ValidateCustomerNumber decides whether a non-blank number is accepted before the
				// query runs.
				if (!string.IsNullOrWhiteSpace(customerNumber) && !SolmeNo.CustomerUtils.ValidateCustomerNumber(customerNumber))
				{
					throw new ArgumentException("The customer number is invalid.");
				}

				SQLString oSQLCustomer = new SQLString(@"SELECT                         
                        arc.CustomerNumber, 
                        arc.CustomerName, 
                        arc.Address,
                        arc.City,
                        arc.State,
                        arc.Zip,
                        arc.Phone1,
                        arc.Fax,
                        arc.CreateDate,
                        cmc.PrefFullName,
                        BillTo.CustomerNumber [BillToCustomerNumber],
                        Parent.CustomerNumber [GroupNumber],
                        arc.Taxable,
                        oh.OnHoldCode
                    FROM ARCustomers arc                                    
                    LEFT JOIN ARCustomerContact arcc ON arc.CustomerID = arcc.CustomerID
	                LEFT JOIN CMContacts cmc ON arcc.ContactID = cmc.ContactID                                               
                    LEFT JOIN ARCustomers BillTo ON BillTo.CustomerID = arc.BillToID
                    LEFT JOIN ARCustomers Parent ON Parent.CustomerID = arc.LocationID
                    LEFT JOIN ShOnHoldCodes oh ON arc.OnHoldCodeID = oh.OnHoldCodeID
                    WHERE (arc.Active = 1) 
                        AND arc.CustomerNumber = [@CustomerNumber]");

				oSQLCustomer.addString("@CustomerNumber", customerNumber);

				Results oCustomerRS;

				if (Connection.ExecuteSQLStringWithRs(oSQLCustomer, out oCustomerRS))
				{
					// Rows are read until HasMoreRecords is false, with MoveNext at the end of
					// each pass advancing the cursor.
					while (oCustomerRS.HasMoreRecords())
					{
						customerdetail oCDRecord = new customerdetail();

						oCDRecord._Number = oCustomerRS.FieldValueString("CustomerNumber");
						oCDRecord._Name = oCustomerRS.NZFieldValueString("CustomerName");
						oCDRecord._Address1 = oCustomerRS.NZFieldValueString("Address");
						oCDRecord._City = oCustomerRS.NZFieldValueString("City");
						oCDRecord._State = oCustomerRS.NZFieldValueString("State");
						oCDRecord._Zip = oCustomerRS.NZFieldValueString("Zip");
						oCDRecord._Phone = oCustomerRS.NZFieldValueString("Phone1");
						oCDRecord._Fax = oCustomerRS.NZFieldValueString("Fax");
						oCDRecord._BillToCustomerNumber = oCustomerRS.NZFieldValueString("BillToCustomerNumber");
						oCDRecord._GroupNumber = oCustomerRS.NZFieldValueString("GroupNumber");
						oCDRecord._Contact = oCustomerRS.NZFieldValueString("PrefFullName");

						// The flag is inverted: a customer that is not taxable is reported as
						// TaxExempt "Y", and a taxable one as "N".
						if (!oCustomerRS.FieldValueBool("Taxable"))
						{
							oCDRecord._TaxExempt = "Y";
						}
						else
						{
							oCDRecord._TaxExempt = "N";
						}
						// The status field carries the on-hold code from ShOnHoldCodes rather than
						// a success or failure value.
						oCDRecord._Status = oCustomerRS.NZFieldValueString("OnHoldCode");
						// A CreateDate equal to DateTime.MinValue becomes an empty string; any
						// other date is written as yyyy-MM-dd.
						oCDRecord._DateEstablished = oCustomerRS.NZFieldValueDateTime("CreateDate") != DateTime.MinValue ? oCustomerRS.NZFieldValueDateTime("CreateDate").ToString("yyyy-MM-dd") :
							string.Empty;

						oCustomerDetailResult.Add(oCDRecord);

						oCustomerRS.MoveNext();
					}
				}
				// The result set is released and the connection closed on the normal path. The
				// catch blocks close the connection on the error path.
				Connection.CloseResults(oCustomerRS);
				DBUtils.CloseConnection();

			}
			catch (System.InvalidOperationException oInvalidOp)
			{
				_oLog.Debug(oInvalidOp.Message);
				SolmeNo.DBUtils.CloseConnection();
				throw;
			}
			catch (Exception oE)
			{
				_oLog.Debug(oE.Message);
				SolmeNo.DBUtils.CloseConnection();
				throw;
			}

			return oCustomerDetailResult;
		}

		/// <summary>
		/// Builds one SQL statement from whichever filters are non-blank and returns a single
		/// customerList whose array holds the number and name of each matching active customer.
		/// Text filters become substring matches by wrapping the value in % wildcards. Errors are
		/// logged and rethrown after the connection is closed.
		/// </summary>
		public CustomerList CustomerList(string pgmid, string userid, string password,
			string dataBaseInstance, DateTime dateTime, string name, string address, string city,
			string state, string zip, string phone, string contact, string email, string ticketNumber,
		   List<KeyValuePair<String, String>> additionalParameters)
		{
			String _comp = (String.IsNullOrWhiteSpace(dataBaseInstance)) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

			CustomerList custResultList = new CustomerList();
			customerList custResult = new customerList();
			// The single result container is added before the query so the returned list always
			// holds it, with its array filled in later.
			custResultList.Add(custResult);

			try
			{
				AuthInfo oAuthInfo = new AuthInfo();
				oAuthInfo.User = userid;                oAuthInfo.CompanyID = _comp;                oAuthInfo.Password = password;                oAuthInfo.Version = "8.5.0";
				//AuthInfo versions are not the same and not known thus the Version is hardcoded.

				SolmeNo.DBUtils.ValidateRights(oAuthInfo, QuaroVik.EndPoint.CustomerList.ToString(), (int)DBUtils.RightsCode.ViewRights, true);

				// The SELECT starts without a WHERE clause because the optional JOINs must be
				// appended before the WHERE text added further down.
				SQLString oSQLCustomerList = new SQLString(@"SELECT
						arc.CustomerNumber, 
						arc.CustomerName 
					FROM ARCustomers arc ");

				if (!string.IsNullOrWhiteSpace(contact))
				{
					// For example, "Ann" becomes "%Ann%" and matches any contact name containing
					// Ann. A % or _ typed by the caller also acts as a LIKE wildcard.
					String contactName = "%" + contact + "%";
					// The INNER JOIN on CMContacts with the LIKE condition keeps only customers
					// that have a matching contact. A customer with two matching contacts appears
					// twice.
					oSQLCustomerList.Append(@" LEFT JOIN ARCustomerContact arcc ON arc.CustomerID = arcc.CustomerID
	                            INNER JOIN CMContacts cmc ON arcc.ContactID = cmc.ContactID 
                                AND cmc.PrefFullName LIKE [@Contact] ");
					oSQLCustomerList.addString("@Contact", contactName);
				}

				if (!string.IsNullOrWhiteSpace(ticketNumber))
				{
					String ticketNum = "%" + ticketNumber + "%";
					// Joining SCCalls keeps only customers with a call whose number contains the
					// ticket text, with one output row per matching call.
					oSQLCustomerList.Append(@" INNER JOIN SCCalls scc ON arc.CustomerID = scc.CustomerID
                                AND scc.CallNumber LIKE [@TicketNumber] ");
					oSQLCustomerList.addString("@TicketNumber", ticketNum);
				}

				// The WHERE clause is appended only after both optional JOINs, so every later
				// filter can start with AND.
				oSQLCustomerList.Append(@" WHERE (arc.Active = 1) ");

				// DateTime.MinValue means no date filter. Any other value keeps customers whose
				// LastUpdate is on or after it.
				if (dateTime != DateTime.MinValue)
				{
					oSQLCustomerList.Append(@" AND arc.LastUpdate >= [@DateTime] ");
					oSQLCustomerList.addDateTime("@DateTime", dateTime);
				}

				if (!string.IsNullOrWhiteSpace(name))
				{
					String custName = "%" + name + "%";
					oSQLCustomerList.Append(@" AND arc.CustomerName LIKE [@CustomerName] ");
					oSQLCustomerList.addString("@CustomerName", custName);
				}

				if (!string.IsNullOrWhiteSpace(address))
				{
					String custAddress = "%" + address + "%";
					oSQLCustomerList.Append(@" AND arc.Address LIKE [@Address] ");
					oSQLCustomerList.addString("@Address", custAddress);
				}

				if (!string.IsNullOrWhiteSpace(city))
				{
					String custCity = "%" + city + "%";
					oSQLCustomerList.Append(@" AND arc.City LIKE [@City] ");
					oSQLCustomerList.addString("@City", custCity);
				}

				if (!string.IsNullOrWhiteSpace(state))
				{
					String custState = "%" + state + "%";
					oSQLCustomerList.Append(@" AND arc.State LIKE [@State] ");
					oSQLCustomerList.addString("@State", custState);
				}

				if (!string.IsNullOrWhiteSpace(zip))
				{
					String custZip = "%" + zip + "%";
					oSQLCustomerList.Append(@" AND arc.Zip LIKE [@Zip] ");
					oSQLCustomerList.addString("@Zip", custZip);
				}

				if (!string.IsNullOrWhiteSpace(phone))
				{
					String custPhone = "%" + phone + "%";
					oSQLCustomerList.Append(@" AND arc.Phone1 LIKE [@Phone1] ");
					oSQLCustomerList.addString("@Phone1", custPhone);
				}

				if (!string.IsNullOrWhiteSpace(email))
				{
					String custEmail = "%" + email + "%";
					oSQLCustomerList.Append(@" AND arc.Email LIKE [@Email] ");
					oSQLCustomerList.addString("@Email", custEmail);
				}

				Results oCustomerRS;

				if (Connection.ExecuteSQLStringWithRs(oSQLCustomerList, out oCustomerRS))
				{
					// SUCCESS is set once the query executes, even if no rows match, which leaves
					// an empty array.
					custResult._Status = ResStrings.SUCCESS;
					custResult._StatusDescription = string.Empty;
					while (oCustomerRS.HasMoreRecords())
					{
						customerListArray testCustListArray = new customerListArray();
						// Each row becomes one array entry. Duplicate rows caused by the joins are
						// added as separate entries.
						testCustListArray._CustomerNumber = oCustomerRS.FieldValueString("CustomerNumber");
						testCustListArray._CustomerName = oCustomerRS.FieldValueString("CustomerName");

						custResult.CustomerListArray.Add(testCustListArray);
						oCustomerRS.MoveNext();
					}
				}
				Connection.CloseResults(oCustomerRS);
				DBUtils.CloseConnection();

			}
			catch (System.InvalidOperationException oInvalidOp)
			{
				_oLog.Debug(oInvalidOp.Message);
				SolmeNo.DBUtils.CloseConnection();
				throw;
			}
			catch (Exception oE)
			{
				_oLog.Debug(oE.Message);
				SolmeNo.DBUtils.CloseConnection();
				throw;
			}

			return custResultList;
		}

		/// <summary>
		/// Returns the location customers linked to a customer number as a list of number, name and
		/// address entries. Rights failures, a blank number, a null lookup result and exceptions
		/// are all reported through the record's status fields. The connection is closed in the
		/// finally block.
		/// </summary>
		public TALVIVEXGetLocations TALVIVEXGetLocations(string pgmid, string userid, string password,
			string dataBaseInstance, string customerNumber, List<KeyValuePair<String, String>> additionalParameters)
		{
			String _comp = (String.IsNullOrWhiteSpace(dataBaseInstance)) ?
				ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

			TALVIVEXGetLocations returnList = new TALVIVEXGetLocations();
			talviVexGetLocations record = new talviVexGetLocations();
			// The record is placed in the list before any work starts, so every return path hands
			// back a list containing it, and the status is set on it afterwards.
			returnList.Add(record);

			try
			{
				AuthInfo oAuthInfo = new AuthInfo();
				oAuthInfo.User = userid;                oAuthInfo.CompanyID = _comp;                oAuthInfo.Password = password;                oAuthInfo.Version = "8.5.0";
				//AuthInfo versions are not the same and not known thus the Version is hardcoded.

				try
				{
					DBUtils.ValidateRights(oAuthInfo, QuaroVik.EndPoint.TALVIVEXGetLocations.ToString(), (int)DBUtils.RightsCode.ViewRights, true);
				}
				catch (Exception ex)
				{
					// A rights denial sets FAILURE with the exception text and returns; the
					// finally block still closes the connection.
					record._Status = ResStrings.FAILURE;
					record._StatusDescription = ex.Message;
					return returnList;
				}

				if (string.IsNullOrWhiteSpace(customerNumber))
				{
					record._Status = ResStrings.FAILURE;
					record._StatusDescription = ResErrors.CUSTOMER_NUMBER_IS_REQUIRED;
					return returnList;
				}

				// A null result is reported as CUSTOMER_NUMBER_NOT_ON_FILE. An empty list instead
				// falls through to SUCCESS with no locations.
				List<SolmeNo.ESN_TALVIVEXLocation> eList = SolmeNo.CustomerUtils.GetTALVIVEXGetLocations(customerNumber);

				if (eList == null)
				{
					record._Status = ResStrings.FAILURE;
					record._StatusDescription = ResErrors.CUSTOMER_NUMBER_NOT_ON_FILE;
					return returnList;
				}

				foreach (SolmeNo.ESN_TALVIVEXLocation item in eList)
				{
					talviVexLocationCustomer cust = new talviVexLocationCustomer();
					cust._CustomerNumber = item.CustomerNumber;
					cust._CustomerName = item.CustomerName;
					cust._Address = item.Address;
					cust._City = item.City;
					cust._State = item.State;
					cust._Zip = item.Zip;

					record._LocationCustomers.Add(cust);
				}
				// SUCCESS is set only after every location has been copied, so an exception in the
				// loop leaves FAILURE instead.
				record._Status = ResStrings.SUCCESS;
				record._StatusDescription = string.Empty;
			}
			catch (Exception oE)
			{
				// Locations copied before an exception stay on the record alongside the FAILURE
				// status and message.
				record._Status = ResStrings.FAILURE;
				record._StatusDescription = oE.Message;
			}
			finally
			{
				DBUtils.CloseConnection();
			}

			return returnList;
		}

		#endregion
	}
}
