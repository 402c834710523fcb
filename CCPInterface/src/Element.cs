/*
 * Implements the IVaultSystem operations against a payment provider through three web service
 * clients: a transaction endpoint for sales, authorizations, completions, returns and reversals; a
 * services endpoint that creates, updates, queries and deletes stored payment accounts; and a
 * reporting endpoint, derived from the services URL, that looks up single transactions. Seven
 * settings are loaded into private fields by GetSettings or ShowSettings. Most operations begin
 * with CredentialsExist, so those settings must be loaded before any vault or charge call. Each
 * call builds its credential and application objects from the fields, fills its request from the
 * shared CCObject given to the constructor, and writes the outcome back onto that object through
 * SetResults and fields such as TransactionNumber, PaymentAccountID and MaskedCardNumber. Card
 * entry without a stored account goes through a hosted payment form, and bank account entry goes
 * through a local dialog.
 */
using System;
using System.Data;
using System.Windows.Forms;
using CCPInterface.ElementAPI;
using CCPInterface.ElementServicesAPI;
using DG.DB;
using System.Xml;

namespace CCPInterface
{
    /// <summary>
    /// Hidden from COM. It is used only through IVaultSystem inside this assembly.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
	internal class Element : IVaultSystem
	{
		/// <summary>
		/// The shared payment record that the vault methods read their inputs from and write their
		/// results back to. Only the two-argument constructor sets it, so the parameterless
		/// constructor leaves it null.
		/// </summary>
		private CCObject _oCC;
		/// <summary>
		/// Used as the caption of the warning box in ShowFullCardNumber.
		/// </summary>
		private const string ME_NAME = "Element";
		/// <summary>
		/// The ID, name and version below go into every Application object built by the three
		/// Get*Application methods.
		/// </summary>
		private const string APPLICATION_ID = "663"; 
		private const string APPLICATION_NAME = "e-automate CCPInterface";
		/// <summary>
		/// This is an instance field and not a const, because the assembly version is only known at
		/// run time. ToString(4) gives all four parts, in the form "major.minor.build.revision".
		/// </summary>
		private string APPLICATION_VERSION = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(4);
		/// <summary>
		/// The owner window for message boxes and for the ACH dialog in ProcessCardNoAccount. It is
		/// null when the parameterless constructor is used.
		/// </summary>
		private System.Windows.Forms.IWin32Window _frmParent;

		/// <summary>
		/// The seven settings start empty, so CredentialsExist fails until GetSettings has filled
		/// them from the database or ShowSettings has taken them from the dialog.
		/// </summary>
		private string _sTransactionURL = "";
		/// <summary>
		/// Besides vault calls, this value is the source of the reporting URL:
		/// GetCCDataFromTransaction and ACHTransIsPending replace "services" in it with
		/// "reporting".
		/// </summary>
		private string _sServiceURL = "";
		/// <summary>
		/// Passed only to the hosted payment frames in EnterCard, ProcessCardNoAccount and
		/// AuthorizeCardNoAccount.
		/// </summary>
		private string _sHostedPaymentsURL = "";
		/// <summary>
		/// The account ID, token and acceptor ID are stored as typed. The Get*Credentials methods
		/// trim them only when they build a request.
		/// </summary>
		private string _sAccountID = "";
		private string _sAccountToken = "";
		private string _sAcceptorID = "";
		/// <summary>
		/// Sent as TerminalID in every Terminal object and passed to each hosted frame.
		/// </summary>
		private string _sTerminalID = "";


		#region Constructors

		/// <summary>
		/// Both references are stored as they are passed, and neither is assigned back through ref.
		/// Changes this class makes through _oCC therefore act on whatever object the caller passed
		/// in.
		/// </summary>
		public Element(ref CCObject oCC, ref System.Windows.Forms.IWin32Window frm)
		{
			_oCC = oCC;
			_frmParent = frm;
		}

		/// <summary>
		/// Leaves the CC object, the owner window and all settings unset. Every settings field
		/// keeps its empty initial value.
		/// </summary>
		public Element()
		{
		}

		#endregion

		#region Settings

		/// <summary>
		/// Reads the settings from the company registry table, one row per setting, named
		/// "&lt;CompanyID&gt;_ElementPS&lt;Setting&gt;". There are three outcomes. If the query
		/// call reports failure, fixed default URLs are used and the credentials are blanked. If
		/// the query succeeds but returns no matching rows, the fields keep their current values,
		/// which are empty on a new instance. Otherwise each recognized row overwrites its field.
		/// </summary>
		public void GetSettings(System.Data.SqlClient.SqlConnection con, string sCompanyID)
		{
            // Declared outside the try so the finally block can still close the result set when
            // the query or the read loop throws.
            DG.DB.Results rs = null;
			try
			{
                DG.DB.SQLString sql = new DG.DB.SQLString();
                // In a SQL Server LIKE pattern an underscore matches any single character and %
                // matches any run of characters, so this filter can return rows whose names only
                // nearly match. The exact comparisons in the loop decide which rows are actually
                // used.
                sql.Append("SELECT * FROM CoSystem..CoCompanyRegValues WHERE [Name] LIKE '[@CompanyID]_ElementPS%'");
                // Single quotes in the company ID are doubled before the value goes into the LIKE
                // pattern.
                sql.addPreparedString("@CompanyID", sCompanyID.Replace("'", "''"));

			
				//first check to see if the settings are stored at the company level
                if (DG.DB.Connection.ExecuteSQLStringWithRs(sql, out rs))
				{
					// Rows are visited in the order the query returns them, and every iteration
					// advances the cursor exactly once.
					while (rs.HasMoreRecords())
					{
						// Both the name and the value are read as strings. The value goes into an
						// object variable, so ToString below gives back the same text.
						string sName = rs.NZFieldValueString("Name");
                        object oValue = rs.NZFieldValueString("Value");
						// Names are compared case-insensitively against
						// "<CompanyID>_ElementPS<Setting>". Every branch advances the cursor, so
						// unrecognized rows are skipped and the loop always ends.
						if (sName.ToLower() == (sCompanyID + "_ElementPSTransactionURL").ToLower())
						{
							// If two rows differ only in the case of their names, both match the
							// same branch and the row read last decides the value.
							_sTransactionURL = oValue.ToString();
							rs.MoveNext();
						}
						else if (sName.ToLower() == (sCompanyID + "_ElementPSServiceURL").ToLower())
						{
							_sServiceURL = oValue.ToString();
							rs.MoveNext();
						}
						else if (sName.ToLower() == (sCompanyID + "_ElementPSHostedPaymentsURL").ToLower())
						{
							_sHostedPaymentsURL = oValue.ToString();
							rs.MoveNext();
						}
						else if (sName.ToLower() == (sCompanyID + "_ElementPSAccountID").ToLower())
						{
							_sAccountID = oValue.ToString();
							rs.MoveNext();
						}
						else if (sName.ToLower() == (sCompanyID + "_ElementPSAccountToken").ToLower())
						{
							_sAccountToken = oValue.ToString();
							rs.MoveNext();
						}
						else if (sName.ToLower() == (sCompanyID + "_ElementPSAcceptorID").ToLower())
						{
							_sAcceptorID = oValue.ToString();
							rs.MoveNext();
						}
						else if (sName.ToLower() == (sCompanyID + "_ElementPSTerminalID").ToLower())
						{
							_sTerminalID = oValue.ToString();
							rs.MoveNext();
						}
						else
						{
							// Rows whose names match the LIKE filter but none of the seven
							// settings end up here and are skipped.
							rs.MoveNext();
						}
					}
				}
				else
				{
					//Use preset defaults
					_sTransactionURL = "https://transaction.elementexpress.com/express.asmx";
					_sServiceURL = "https://services.elementexpress.com/express.asmx";
					_sHostedPaymentsURL = "https://transaction.hostedpayments.com";
					// The credential fields are blanked instead of left as they were, so
					// CredentialsExist keeps failing until real values are saved through
					// ShowSettings.
					_sAccountID = "";
					_sAccountToken = "";
					_sAcceptorID = "";
					_sTerminalID = "";
				}
			}
			catch (System.Exception ex)
			{
				// Errors are shown to the user and not rethrown, so callers continue with whatever
				// settings were already loaded.
				System.Windows.Forms.MessageBox.Show(_frmParent, "Error retreiving Element settings.  Error: " + ex.Message);
			}
			finally
			{
                // The result set is closed even when reading throws.
                if (rs != null)
                {
                    Connection.CloseResults(rs);
                }
			}
		}

		/// <summary>
		/// Writes all seven settings plus the SID entry in one command on the given connection.
		/// ExecuteNonQuery requires that connection to be open already. The statement text for each
		/// entry comes from Utils.SetRegValue. No transaction is opened here, so whether a failure
		/// part-way leaves some entries written depends on the SQL that SetRegValue builds.
		/// </summary>
		private void SaveSettings(System.Data.SqlClient.SqlConnection con, string sCompanyID)
		{
			try
			{
				// All settings are written in one batch of statements, one per line. The SID
				// registry value is written alongside them.
				string sSQL = Utils.SetRegValue(sCompanyID + "_ElementPSTransactionURL", _sTransactionURL, sCompanyID) + "\r\n";
				sSQL = sSQL + Utils.SetRegValue(sCompanyID + "_ElementPSServiceURL", _sServiceURL, sCompanyID) + "\r\n";
				sSQL = sSQL + Utils.SetRegValue(sCompanyID + "_ElementPSHostedPaymentsURL", _sHostedPaymentsURL, sCompanyID) + "\r\n";
				sSQL = sSQL + Utils.SetRegValue(sCompanyID + "_ElementPSAccountID", _sAccountID, sCompanyID) + "\r\n";
				sSQL = sSQL + Utils.SetRegValue(sCompanyID + "_ElementPSAccountToken", _sAccountToken, sCompanyID) + "\r\n";
				sSQL = sSQL + Utils.SetRegValue(sCompanyID + "_ElementPSAcceptorID", _sAcceptorID, sCompanyID) + "\r\n";
				sSQL = sSQL + Utils.SetRegValue(sCompanyID + "_ElementPSTerminalID", _sTerminalID, sCompanyID) + "\r\n";
				sSQL = sSQL + Utils.SetRegValue("SID", Utils.GetSID(con), sCompanyID) + "\r\n";
				// The batch is run as plain command text with no SqlParameter objects. Any quoting
				// is left to the text that SetRegValue returns.
				System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
				cmd.CommandText = sSQL;
				cmd.CommandType = System.Data.CommandType.Text;
				cmd.Connection = con;
				// Any failure is only shown in a message box. ShowSettings still reports the save
				// as done.
				cmd.ExecuteNonQuery();
			}
			catch (System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(_frmParent, "Error inserting Element settings. Error: " + ex.Message);
			}
		}

		/// <summary>
		/// Returns true when the user confirms the dialog with OK, even if SaveSettings then fails
		/// and shows an error. Returns false on cancel.
		/// </summary>
		public bool ShowSettings(System.Data.SqlClient.SqlConnection con, string sCompanyID)
		{
			bool bSaveSettings = false;

			// Current stored values are loaded first so the dialog opens prefilled.
			GetSettings(con, sCompanyID);

			// The dialog is filled from the fields as GetSettings has just left them. These are
			// either the stored values, the defaults, or unchanged earlier values when no rows
			// were found.
			ElementSettings frm = new ElementSettings(_sTransactionURL, _sServiceURL, _sHostedPaymentsURL, _sAccountID, _sAccountToken, _sAcceptorID, _sTerminalID, _frmParent);
			// The dialog is shown without an owner argument, unlike the ACH dialog in
			// ProcessCardNoAccount.
			frm.ShowDialog();
			if (frm.DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				// The text box values are copied untrimmed. Only the account ID, token and
				// acceptor ID are trimmed later, when credentials are built.
				_sTransactionURL = frm.txtTransactionURL.Text;
				_sServiceURL = frm.txtServiceURL.Text;
				_sHostedPaymentsURL = frm.txtHostedPaymentsURL.Text;
				_sAccountID = frm.txtAccountID.Text;
				_sAccountToken = frm.txtAccountToken.Text;
				_sAcceptorID = frm.txtAcceptorID.Text;
				_sTerminalID = frm.txtTerminalID.Text;

				// The settings are saved only when the dialog is confirmed with OK. Cancelling
				// leaves both the database and the fields as loaded.
				SaveSettings(con, sCompanyID);
				bSaveSettings = true;
			}
			// Windows Forms does not dispose a form shown with ShowDialog when it closes, so it is
			// disposed here after its text boxes have been read.
			frm.Dispose();
			frm = null;

			return bSaveSettings;
		}

		#endregion

		#region Vault functions

		/// <summary>
		/// Stores a new payment method in the vault. Bank accounts are entered in the local ACH
		/// dialog and created directly through the services endpoint. Cards are entered in the
		/// hosted payment frame, and the stored card's details are then read back. Returns false
		/// without contacting the provider if the settings are missing.
		/// </summary>
		public  bool EnterCard()
		{
			if (!CredentialsExist()) { return false; }
			// Types 6 and 7 are treated as bank accounts even when IsACHType is false. The |
			// operator evaluates all three tests.
			if (_oCC.IsACHType | _oCC.ChargeAccountTypeID == (int)enmChargeAccountType.SavingsAccount | _oCC.ChargeAccountTypeID == (int)enmChargeAccountType.CheckingAccount)
			{
				// If the user cancels this dialog, the method returns false without calling
				// SetResults, so any earlier result on the CC object stays in place.
				ACHInfo frm = new ACHInfo();
				frm.ShowDialog();

				if (frm.DialogResult == System.Windows.Forms.DialogResult.OK)
				{
					// The text boxes are passed as typed. The checking option decides whether the
					// account is recorded as checking or savings.
					return AddACHAccount(frm.txtAccountNumber.Text, frm.txtRoutingNumber.Text , frm.optChecking.Checked);
				}
				else
				{
					return false;
				}
			}
			else
			{
				// The frame receives the shared CC object together with the transaction
				// credentials, both URLs and the terminal ID. Its Success property alone decides
				// what this branch returns.
				ElementFrame frm = new ElementFrame(_oCC);
				frm.InitForEnterCard(GetTransCredentials(), GetTransApplication(), _sTransactionURL, _sHostedPaymentsURL, _sTerminalID);
				frm.ShowDialog();
				// After the hosted frame stores a card, the expiry, masked number and type are
				// read back from the vault. The refresh's own success is not part of the return
				// value.
				if (frm.Success)
				{
					// The vault query looks up _oCC.PaymentAccountID, so it finds the new card
					// only if that ID has been set on the CC object by the time the frame closes.
					GetCCDataFromVault();
				}
				return frm.Success;
			}
		}

		/// <summary>
		/// Creates a stored ACH payment account on the services endpoint and records the outcome on
		/// the CC object. Returns true only when the response code parses to 0. The account type
		/// and masked number may be updated even when the create fails.
		/// </summary>
		private bool AddACHAccount(string AccountNumber, string RoutingNumber, bool Checking)
		{
            CCPInterface.ElementServicesAPI.Express oExpress = new CCPInterface.ElementServicesAPI.Express();
            CCPInterface.ElementServicesAPI.Credentials oCreds = GetServiceCredentials();
            CCPInterface.ElementServicesAPI.Application oApp = GetServiceApplication();
            CCPInterface.ElementServicesAPI.Response oResponse = new CCPInterface.ElementServicesAPI.Response();
            CCPInterface.ElementServicesAPI.Address oAddress = new CCPInterface.ElementServicesAPI.Address();
            CCPInterface.ElementServicesAPI.PaymentAccount oPaymentAccount = new CCPInterface.ElementServicesAPI.PaymentAccount();
            // The card object is sent empty because the account is defined entirely by the bank
            // account object and the address.
            CCPInterface.ElementServicesAPI.Card oCard = new CCPInterface.ElementServicesAPI.Card();
            CCPInterface.ElementServicesAPI.DemandDepositAccount oACH = new CCPInterface.ElementServicesAPI.DemandDepositAccount();
            // The provider call takes an extended parameter array, so an empty one is passed
            // rather than null.
            CCPInterface.ElementServicesAPI.ExtendedParameters[] oExtendedParameters = new CCPInterface.ElementServicesAPI.ExtendedParameters[0];
            
            // Vault account calls go to the services endpoint, not the transaction endpoint.
            oExpress.Url = _sServiceURL;
            oACH.AccountNumber = AccountNumber;
            oACH.RoutingNumber = RoutingNumber;
            oPaymentAccount.PaymentAccountType = CCPInterface.ElementServicesAPI.PaymentAccountType.ACH;
            // The reference is "CustomerName-NameOnAccount" cut to at most 50 characters. A
            // 30-character customer name and a 25-character account name give a 56-character
            // string, which is trimmed to 50. Math.Min keeps Substring from throwing on shorter
            // values.
            oPaymentAccount.PaymentAccountReferenceNumber = (_oCC.CustomerName + "-" + _oCC.NameOnAccount).Substring(0, Math.Min(50, (_oCC.CustomerName + "-" + _oCC.NameOnAccount).Length));
            // The billing name is taken untrimmed and uncut, unlike city, state, ZIP and address
            // lines.
            oAddress.BillingName = _oCC.NameOnAccount;
            // City, state and ZIP are cut to 40, 30 and 20 characters. Using Math.Min means
            // shorter values pass through unchanged instead of throwing.
            oAddress.BillingCity = _oCC.City.Substring(0, Math.Min(40, _oCC.City.Length));
            oAddress.BillingState = _oCC.State.Substring(0, Math.Min(30, _oCC.State.Length));
            oAddress.BillingZipcode = _oCC.Zip.Substring(0, Math.Min(20, _oCC.Zip.Length));
            // The phone text is reshaped by ElementUtils.FormatPhone before it is sent.
            oAddress.BillingPhone = ElementUtils.FormatPhone(_oCC.Phone);
            // Every "\n" is turned into "\r", so "\r\n" line breaks become "\r\r". Splitting on
            // "\r" with RemoveEmptyEntries then drops the blank pieces. Only the first two
            // non-empty lines are sent, as address lines 1 and 2, and each is cut to 50
            // characters. Any further lines are discarded.
            string sAddr = _oCC.Address.Replace("\n", "\r");
            string[] sAddrSplit;
            // Splitting on "\r" after the replace handles text with "\r\n", "\n" or "\r" line
            // breaks in the same way. For example, "1 Main St\r\nSuite 4" gives the two lines "1
            // Main St" and "Suite 4".
            sAddrSplit = sAddr.Split(new string[] { "\r" }, System.StringSplitOptions.RemoveEmptyEntries);
            // An address with no non-empty lines leaves both address fields unset on the request.
            if (sAddrSplit.GetLength(0) > 0)
            {
                oAddress.BillingAddress1 = sAddrSplit[0].Substring(0, Math.Min(50, sAddrSplit[0].Length));
            }
            if (sAddrSplit.GetLength(0) > 1)
            {
                oAddress.BillingAddress2 = sAddrSplit[1].Substring(0, Math.Min(50, sAddrSplit[1].Length));
            }

            try
            {
                // PaymentAccountCreate is the same call used for cards in InitialDataTransfer.
                // Here the bank account object is filled and the card is not.
                oResponse = oExpress.PaymentAccountCreate(oCreds, oApp, oPaymentAccount, oCard, oACH, oAddress, oExtendedParameters);
            }
            catch (Exception ex)
            {
                // A thrown call is turned into a response with code "99" and the exception text.
                // From here on, the method handles it like any failure the provider reports.
                oResponse = new CCPInterface.ElementServicesAPI.Response();
                oResponse.ExpressResponseCode = "99";
                oResponse.ExpressResponseMessage = ex.Message;
            }

            // ExpressResponseCode is parsed as an integer, and 0 means success. The "99" set in
            // the catch above makes a thrown call read as a failure.
            _oCC.SetResults(Convert.ToInt32(oResponse.ExpressResponseCode), oResponse.ExpressResponseMessage);
            // The account type is recorded from the checking/savings choice whether or not the
            // vault create succeeded.
            _oCC.ChargeAccountTypeID = (Checking) ? (int)enmChargeAccountType.CheckingAccount : (int)enmChargeAccountType.SavingsAccount;
            // On failure, the CC object keeps whatever PaymentAccountID it held before.
            if (Convert.ToInt32(oResponse.ExpressResponseCode) == 0)
            {
                // On success, the new vault ID is read from the response's PaymentAccount. Later
                // charges, updates and deletes use this ID.
                _oCC.PaymentAccountID = oResponse.PaymentAccount.PaymentAccountID;
            }
            // A masked number is filled in only if none is already set. It is "x" plus the last
            // four characters of the account number, so "123456789" gives "x6789". Accounts
            // shorter than four characters leave it empty.
            if (AccountNumber.Length >= 4 && _oCC.MaskedCardNumber.Length == 0)
            {
                _oCC.MaskedCardNumber = "x" + AccountNumber.Substring(AccountNumber.Length - 4);
            }

            // The log entry is written after the CC object is updated. It records the operation
            // name, the response code and the services reference from the response.
            Utils.WriteToEventLog(ElementUtils.GetEventLogMessage("PaymentAccountCreate", oResponse.ExpressResponseCode, "N/A", oResponse.ServicesID));

			// The code string is parsed again here. "0" returns true, and any other number,
			// including the "99" set on a thrown call, returns false.
			return (Convert.ToInt32(oResponse.ExpressResponseCode) == 0);
		}

		/// <summary>
		/// Finds a transaction that was just completed in the hosted frame by querying the
		/// reporting endpoint with _oCC.TransactionNumber. It then copies that transaction's
		/// expiry, masked card number and account type onto the CC object. The return value
		/// reflects only the response code; errors while reading the reply are shown to the user
		/// instead.
		/// </summary>
		private bool GetCCDataFromTransaction()
		{
			if (!CredentialsExist()) { return false; }
            CCPInterface.ElementReportingAPI.Express oExpress = new CCPInterface.ElementReportingAPI.Express();
            CCPInterface.ElementReportingAPI.Credentials oCreds = GetReportingCredentials();
            CCPInterface.ElementReportingAPI.Application oApp = GetReportingApplication();
            CCPInterface.ElementReportingAPI.Parameters oParameters = new CCPInterface.ElementReportingAPI.Parameters();
            CCPInterface.ElementReportingAPI.ExtendedParameters[] oExtendedParameters = new CCPInterface.ElementReportingAPI.ExtendedParameters[0];
            CCPInterface.ElementReportingAPI.Response oResponse = new CCPInterface.ElementReportingAPI.Response();
            
            // String.Replace is case-sensitive and replaces every occurrence. A services URL whose
            // host starts with "services." becomes one starting with "reporting.", while a URL
            // without lowercase "services" is used unchanged.
            oExpress.Url = _sServiceURL.Replace("services", "reporting");
			// The query window runs from five minutes before now to one minute after, in local
			// time. This only finds a transaction that was just run, such as the one completed in
			// the hosted payment frame a moment earlier.
			oParameters.TransactionDateTimeBegin = DateTime.Now.AddMinutes(-5).ToString("yyyy-MM-dd HH:mm:ss:fff");
			// The colon before the milliseconds is part of the format. At 14:30:15.250 local time,
			// the end value ends in "14:31:15:250", one minute later.
			oParameters.TransactionDateTimeEnd = DateTime.Now.AddMinutes(1).ToString("yyyy-MM-dd HH:mm:ss:fff");
			// TransactionNumber must already hold the provider's ID for the transaction. The query
			// narrows by both that ID and the time window.
			oParameters.TransactionID = _oCC.TransactionNumber;
            try
            {
                oResponse = oExpress.TransactionQuery(oCreds, oApp, oParameters, oExtendedParameters);
            }
            catch (Exception ex)
            {
                oResponse = new CCPInterface.ElementReportingAPI.Response();
                oResponse.ExpressResponseCode = "99";
                oResponse.ExpressResponseMessage = ex.Message;
            }

            // The query is logged before its code is checked, so failed lookups are logged too.
            Utils.WriteToEventLog(ElementUtils.GetEventLogMessage("TransactionQuery", oResponse.ExpressResponseCode, "N/A", oResponse.ReportingID));

            if (Convert.ToInt32(oResponse.ExpressResponseCode) == 0)
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    // ReportingData is parsed as XML. Null or malformed data throws, and the catch
                    // below shows it to the user.
                    doc.LoadXml(oResponse.ReportingData);
                    string sXml;

                    int iMonth;
                    int iYear;
                    // The path is relative to the document, and SelectSingleNode returns only the
                    // first match, so only the first Item is read. A missing element gives null,
                    // and reading InnerText then throws into the catch.
                    sXml = doc.SelectSingleNode("Items/Item/ExpirationMonth").InnerText;
                    iMonth = Convert.ToInt32(sXml);
                    sXml = doc.SelectSingleNode("Items/Item/ExpirationYear").InnerText;
                    iYear = Convert.ToInt32(sXml);
                    // The provider returns a two-digit year, so 2000 is added. For example, month
                    // "07" and year "27" become 1 July 2027. A month outside 1 to 12 or a
                    // non-numeric value throws, which the catch below shows to the user. The
                    // method still returns true, because its result depends only on the response
                    // code.
                    _oCC.ExpDate = new DateTime(2000 + iYear, iMonth, 1);

                    sXml = doc.SelectSingleNode("Items/Item/CardNumberMasked").InnerText;
                    // Keeps only the last four characters of the masked number, prefixed with "x".
                    // For example, "XXXXXXXXXXXX1234" becomes "x1234". A value shorter than four
                    // characters throws into the catch below.
                    _oCC.MaskedCardNumber = "x" + sXml.Substring(sXml.Length - 4);
                    string sCardType = doc.SelectSingleNode("Items/Item/CardType").InnerText;
                    string sCardLogo = doc.SelectSingleNode("Items/Item/CardLogo").InnerText;
                    // The card type and logo text are mapped to a ChargeAccountTypeID by
                    // ElementUtils.GetPaymentAccountTypeID.
                    _oCC.ChargeAccountTypeID = ElementUtils.GetPaymentAccountTypeID(sCardType, sCardLogo);

                    doc = null;
                }
                catch (Exception ex)
                {
                    // Fields assigned before the failing step keep their new values. If the masked
                    // number cannot be read, for example, ExpDate is already updated but
                    // MaskedCardNumber and the account type are not.
                    MessageBox.Show(_frmParent, "Error retrieving transaction data from Element. Error: " + ex.Message);
                }
            }

            return (Convert.ToInt32(oResponse.ExpressResponseCode) == 0);
		}

		/// <summary>
		/// Used by EnterCard after a card is stored and by GetCardData.
		/// </summary>
		private bool GetCCDataFromVault()
		{
			return GetDataFromVault(true);
		}

		/// <summary>
		/// Reads the stored account named by _oCC.PaymentAccountID from the services endpoint and
		/// copies its expiry, masked number and account type onto the CC object. It makes no
		/// CredentialsExist check of its own. The return value depends only on the response code.
		/// </summary>
		private bool GetDataFromVault(bool CreditCard)
		{
            CCPInterface.ElementServicesAPI.Express oExpress = new CCPInterface.ElementServicesAPI.Express();
            CCPInterface.ElementServicesAPI.Credentials oCreds = GetServiceCredentials();
            CCPInterface.ElementServicesAPI.Application oApp = GetServiceApplication();
            CCPInterface.ElementServicesAPI.Response oResponse = new CCPInterface.ElementServicesAPI.Response();
            CCPInterface.ElementServicesAPI.PaymentAccountParameters oParameters = new CCPInterface.ElementServicesAPI.PaymentAccountParameters();
            CCPInterface.ElementServicesAPI.ExtendedParameters[] oExtendedParameters = new CCPInterface.ElementServicesAPI.ExtendedParameters[0];
            
            oExpress.Url = _sServiceURL;
			// Only the payment account ID is set on the query parameters.
			oParameters.PaymentAccountID = _oCC.PaymentAccountID;

            try
            {
                oResponse = oExpress.PaymentAccountQuery(oCreds, oApp, oParameters, oExtendedParameters);
            }
            catch (Exception ex)
            {
                oResponse = new CCPInterface.ElementServicesAPI.Response();
                oResponse.ExpressResponseCode = "99";
                oResponse.ExpressResponseMessage = ex.Message;
            }

            // The lookup is logged whether or not it succeeded.
            Utils.WriteToEventLog(ElementUtils.GetEventLogMessage("PaymentAccountQuery", oResponse.ExpressResponseCode, "N/A", oResponse.ServicesID));

            if (Convert.ToInt32(oResponse.ExpressResponseCode) == 0)
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    // This reply carries its data in QueryData rather than ReportingData. Its
                    // element names also differ from the reporting reply: TruncatedCardNumber and
                    // PaymentBrand instead of CardNumberMasked and CardLogo.
                    doc.LoadXml(oResponse.QueryData);
                    string sXml;

                    int iMonth;
                    int iYear;
                    // As in GetCCDataFromTransaction, only the first Item is read, and a missing
                    // element throws into the catch below.
                    sXml = doc.SelectSingleNode("Items/Item/ExpirationMonth").InnerText;
                    iMonth = Convert.ToInt32(sXml);
                    sXml = doc.SelectSingleNode("Items/Item/ExpirationYear").InnerText;
                    iYear = Convert.ToInt32(sXml);
                    // Same two-digit year rule as GetCCDataFromTransaction: year "26" with month
                    // "3" gives 1 March 2026.
                    _oCC.ExpDate = new DateTime(2000 + iYear, iMonth, 1);

                    sXml = doc.SelectSingleNode("Items/Item/TruncatedCardNumber").InnerText;
                    // Same rule as the reporting path: "x" plus the last four characters. A value
                    // shorter than four characters throws.
                    _oCC.MaskedCardNumber = "x" + sXml.Substring(sXml.Length - 4);
                    string sPaymentAccountType = doc.SelectSingleNode("Items/Item/PaymentAccountType").InnerText;
                    string sCardBrand = doc.SelectSingleNode("Items/Item/PaymentBrand").InnerText;
                    // PaymentAccountType and PaymentBrand are mapped to a ChargeAccountTypeID by
                    // the same helper used for the reporting reply.
                    _oCC.ChargeAccountTypeID = ElementUtils.GetPaymentAccountTypeID(sPaymentAccountType, sCardBrand);

                    doc = null;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(_frmParent, "Error retrieving data from Element. Error: " + ex.Message);
                }
            }

            return (Convert.ToInt32(oResponse.ExpressResponseCode) == 0);
		}

		/// <summary>
		/// Sends the CC object's current billing details, and for non-ACH accounts its expiry and
		/// holder name, to the stored account named by PaymentAccountID. No card or bank account
		/// number is sent, so the stored number stays as it is. Returns true only on code 0.
		/// </summary>
		public bool UpdateCardData()
		{
			if (!CredentialsExist()) { return false; }
            CCPInterface.ElementServicesAPI.Express oExpress = new CCPInterface.ElementServicesAPI.Express();
            CCPInterface.ElementServicesAPI.Credentials oCreds = GetServiceCredentials();
            CCPInterface.ElementServicesAPI.Application oApp = GetServiceApplication();
            CCPInterface.ElementServicesAPI.Response oResponse = new CCPInterface.ElementServicesAPI.Response();
            CCPInterface.ElementServicesAPI.Address oAddress = new CCPInterface.ElementServicesAPI.Address();
            CCPInterface.ElementServicesAPI.PaymentAccount oPaymentAccount = new CCPInterface.ElementServicesAPI.PaymentAccount();
            CCPInterface.ElementServicesAPI.Card oCard = new CCPInterface.ElementServicesAPI.Card();
            CCPInterface.ElementServicesAPI.DemandDepositAccount oACH = new CCPInterface.ElementServicesAPI.DemandDepositAccount();
            CCPInterface.ElementServicesAPI.ExtendedParameters[] oExtendedParameters = new CCPInterface.ElementServicesAPI.ExtendedParameters[0];
            
            // Account updates go to the services endpoint.
            oExpress.Url = _sServiceURL;
			// Card expiry and holder name are sent only for non-ACH accounts. PaymentAccountType
			// is still CreditCard in both cases.
			if (!_oCC.IsACHType)
			{
				// Expiry is sent as two-digit month and two-digit year. An ExpDate of 1 July 2027
				// gives "07" and "27".
				oCard.ExpirationMonth = _oCC.ExpDate.ToString("MM");
				// "yy" gives the last two digits of the year, the same form GetDataFromVault
				// expands by adding 2000.
				oCard.ExpirationYear = _oCC.ExpDate.ToString("yy");
				oCard.CardholderName = _oCC.NameOnAccount;
			}
			// This ID decides which stored account is changed. With an empty ID, the provider
			// decides the outcome.
			oPaymentAccount.PaymentAccountID = _oCC.PaymentAccountID;
			oPaymentAccount.PaymentAccountType = CCPInterface.ElementServicesAPI.PaymentAccountType.CreditCard;
			// Same reference rule as AddACHAccount: "CustomerName-NameOnAccount", cut to 50
			// characters.
			oPaymentAccount.PaymentAccountReferenceNumber = (_oCC.CustomerName + "-" + _oCC.NameOnAccount).Substring(0, Math.Min(50, (_oCC.CustomerName + "-" + _oCC.NameOnAccount).Length));
			oAddress.BillingName = _oCC.NameOnAccount;
			// City, state and ZIP are cut to 40, 30 and 20 characters, as in AddACHAccount.
			oAddress.BillingCity = _oCC.City.Substring(0, Math.Min(40, _oCC.City.Length));
			oAddress.BillingState = _oCC.State.Substring(0, Math.Min(30, _oCC.State.Length));
			oAddress.BillingZipcode = _oCC.Zip.Substring(0, Math.Min(20, _oCC.Zip.Length));
			oAddress.BillingPhone = ElementUtils.FormatPhone(_oCC.Phone);
			// Address lines are split and cut to 50 characters in the same way as in
			// AddACHAccount. Only the first two non-empty lines are sent.
			string sAddr = _oCC.Address.Replace("\n", "\r");
			string[] sAddrSplit;
			sAddrSplit = sAddr.Split(new string[] { "\r" }, System.StringSplitOptions.RemoveEmptyEntries);
			if (sAddrSplit.GetLength(0) > 0)
				oAddress.BillingAddress1 = sAddrSplit[0].Substring(0, Math.Min(50, sAddrSplit[0].Length));
			if (sAddrSplit.GetLength(0) > 1)
				oAddress.BillingAddress2 = sAddrSplit[1].Substring(0, Math.Min(50, sAddrSplit[1].Length));
            
            try
            {
                // The ACH object is sent empty in every case, so bank details are not changed by
                // this call.
                oResponse = oExpress.PaymentAccountUpdate(oCreds, oApp, oPaymentAccount, oCard, oACH, oAddress, oExtendedParameters);
            }
            catch (Exception ex)
            {
                oResponse = new CCPInterface.ElementServicesAPI.Response();
                oResponse.ExpressResponseCode = "99";
                oResponse.ExpressResponseMessage = ex.Message;
            }

            // PaymentAccountID and the masked number are left as they were. Only the result code
            // and message change.
            _oCC.SetResults(Convert.ToInt32(oResponse.ExpressResponseCode), oResponse.ExpressResponseMessage);

            Utils.WriteToEventLog(ElementUtils.GetEventLogMessage("PaymentAccountUpdate", oResponse.ExpressResponseCode, "N/A", oResponse.ServicesID));

            return (Convert.ToInt32(oResponse.ExpressResponseCode) == 0);
		}

		/// <summary>
		/// Creates a new stored card from a raw card number passed in by the caller, with expiry,
		/// holder name, card logo and billing details taken from the CC object. On success, the new
		/// vault ID is stored in PaymentAccountID. Returns true only when the response code is 0.
		/// </summary>
		public bool InitialDataTransfer(string sData)
		{
			if (!CredentialsExist()) { return false; }
            CCPInterface.ElementServicesAPI.Express oExpress = new CCPInterface.ElementServicesAPI.Express();
            CCPInterface.ElementServicesAPI.Credentials oCreds = GetServiceCredentials();
            CCPInterface.ElementServicesAPI.Application oApp = GetServiceApplication();
            CCPInterface.ElementServicesAPI.Response oResponse = new CCPInterface.ElementServicesAPI.Response();
            CCPInterface.ElementServicesAPI.Address oAddress = new CCPInterface.ElementServicesAPI.Address();
            CCPInterface.ElementServicesAPI.PaymentAccount oPaymentAccount = new CCPInterface.ElementServicesAPI.PaymentAccount();
            CCPInterface.ElementServicesAPI.Card oCard = new CCPInterface.ElementServicesAPI.Card();
            CCPInterface.ElementServicesAPI.DemandDepositAccount oACH = new CCPInterface.ElementServicesAPI.DemandDepositAccount();
            CCPInterface.ElementServicesAPI.ExtendedParameters[] oExtendedParameters = new CCPInterface.ElementServicesAPI.ExtendedParameters[0];
            
            oExpress.Url = _sServiceURL;
			// The card number sent to the vault keeps only the ASCII digits 0 to 9. For example,
			// "1234-5678 9012" becomes "123456789012".
			oCard.CardNumber = CleansePAN(sData);
			// Expiry is sent as two-digit month and year, so ExpDate must already be set on the CC
			// object.
			oCard.ExpirationMonth = _oCC.ExpDate.ToString("MM");
			oCard.ExpirationYear = _oCC.ExpDate.ToString("yy");
			oCard.CardholderName = _oCC.NameOnAccount;
			// The card logo name comes from ChargeAccountTypeID. That value must hold an
			// enmChargeAccountType value for the cast to map to a known name.
			oCard.CardLogo = ElementUtils.GetChargeMethodTypeName((enmChargeAccountType)_oCC.ChargeAccountTypeID);
			// Same reference and address rules as AddACHAccount and UpdateCardData.
			oPaymentAccount.PaymentAccountType = CCPInterface.ElementServicesAPI.PaymentAccountType.CreditCard;
			oPaymentAccount.PaymentAccountReferenceNumber = (_oCC.CustomerName + "-" + _oCC.NameOnAccount).Substring(0, Math.Min(50, (_oCC.CustomerName + "-" + _oCC.NameOnAccount).Length));
			oAddress.BillingName = _oCC.NameOnAccount;
			// City, state and ZIP are cut to 40, 30 and 20 characters.
			oAddress.BillingCity = _oCC.City.Substring(0, Math.Min(40, _oCC.City.Length));
			oAddress.BillingState = _oCC.State.Substring(0, Math.Min(30, _oCC.State.Length));
			oAddress.BillingZipcode = _oCC.Zip.Substring(0, Math.Min(20, _oCC.Zip.Length));
			oAddress.BillingPhone = ElementUtils.FormatPhone(_oCC.Phone);
			// Only the first two non-empty address lines are sent, each cut to 50 characters.
			string sAddr = _oCC.Address.Replace("\n", "\r");
			string[] sAddrSplit;
			sAddrSplit = sAddr.Split(new string[] { "\r" }, System.StringSplitOptions.RemoveEmptyEntries);
			if (sAddrSplit.GetLength(0) > 0)
				oAddress.BillingAddress1 = sAddrSplit[0].Substring(0, Math.Min(50, sAddrSplit[0].Length));
			if (sAddrSplit.GetLength(0) > 1)
				oAddress.BillingAddress2 = sAddrSplit[1].Substring(0, Math.Min(50, sAddrSplit[1].Length));
            
            try
            {
                // Uses the same create call as AddACHAccount, with the card object filled and the
                // bank account object left empty.
                oResponse = oExpress.PaymentAccountCreate(oCreds, oApp, oPaymentAccount, oCard, oACH, oAddress, oExtendedParameters);
            }
            catch (Exception ex)
            {
                oResponse = new CCPInterface.ElementServicesAPI.Response();
                oResponse.ExpressResponseCode = "99";
                oResponse.ExpressResponseMessage = ex.Message;
            }

            // The result is recorded before the vault ID, so a failed create leaves
            // PaymentAccountID unchanged while still updating the result code and message.
            _oCC.SetResults(Convert.ToInt32(oResponse.ExpressResponseCode), oResponse.ExpressResponseMessage);
            if (Convert.ToInt32(oResponse.ExpressResponseCode) == 0)
            {
                _oCC.PaymentAccountID = oResponse.PaymentAccount.PaymentAccountID;
            }
            // The mask is taken from the raw input, not the cleansed digits. So "1234-5678" gives
            // "x5678", but "1234 5678 " would give "x678 " with the trailing space.
            if (sData.Length >= 4 && _oCC.MaskedCardNumber.Length == 0)
            {
                _oCC.MaskedCardNumber = "x" + sData.Substring(sData.Length - 4);
            }

            // The log entry uses the same operation name as AddACHAccount, so card and bank
            // account creates look alike in the event log.
            Utils.WriteToEventLog(ElementUtils.GetEventLogMessage("PaymentAccountCreate", oResponse.ExpressResponseCode, "N/A", oResponse.ServicesID));

			return (Convert.ToInt32(oResponse.ExpressResponseCode) == 0);
		}

		/// <summary>
		/// Returns only the characters '0' to '9' of the input, in their original order. An input
		/// with no digits gives an empty string, and a null input throws.
		/// </summary>
		private string CleansePAN(string sData)
		{
			// The input is walked one character at a time, and a new result string is built in the
			// same variable.
			char[] chars = sData.ToCharArray();
			sData = "";
			for (int i = 0; i < chars.Length; i++)
			{
				// The non-short-circuit | evaluates all ten comparisons for each character. The
				// effect is the same as testing whether the character lies in the range '0' to
				// '9'.
				if (chars[i] == '0' | 
					chars[i] == '1' | 
					chars[i] == '2' | 
					chars[i] == '3' | 
					chars[i] == '4' | 
					chars[i] == '5' | 
					chars[i] == '6' | 
					chars[i] == '7' | 
					chars[i] == '8' | 
					chars[i] == '9')
				{
					// Each accepted digit is appended in input order, so "4111 1111" gives
					// "41111111".
					sData += chars[i].ToString();
				}
			}
			return sData;
		}

		/// <summary>
		/// Deletes the stored account named by _oCC.PaymentAccountID through the services endpoint.
		/// Only the result code and message are written back. PaymentAccountID and MaskedCardNumber
		/// stay on the CC object after a successful delete.
		/// </summary>
		public bool DeleteCard()
		{
			if (!CredentialsExist()) { return false; }
            CCPInterface.ElementServicesAPI.Express oExpress = new CCPInterface.ElementServicesAPI.Express();
            CCPInterface.ElementServicesAPI.Credentials oCreds = GetServiceCredentials();
            CCPInterface.ElementServicesAPI.Application oApp = GetServiceApplication();
            CCPInterface.ElementServicesAPI.Response oResponse = new CCPInterface.ElementServicesAPI.Response();
            CCPInterface.ElementServicesAPI.PaymentAccount oPaymentAccount = new CCPInterface.ElementServicesAPI.PaymentAccount();
            CCPInterface.ElementServicesAPI.ExtendedParameters[] oExtendedParameters = new CCPInterface.ElementServicesAPI.ExtendedParameters[0];
			oExpress.Url = _sServiceURL;
			// Only the ID is set, so the provider identifies the account by that value alone.
			oPaymentAccount.PaymentAccountID = _oCC.PaymentAccountID;

            try
            {
                oResponse = oExpress.PaymentAccountDelete(oCreds, oApp, oPaymentAccount, oExtendedParameters);
            }
            catch (Exception ex)
            {
                oResponse = new CCPInterface.ElementServicesAPI.Response();
                oResponse.ExpressResponseCode = "99";
                oResponse.ExpressResponseMessage = ex.Message;
            }

			// The result is recorded before the log entry is written.
			_oCC.SetResults(Convert.ToInt32(oResponse.ExpressResponseCode), oResponse.ExpressResponseMessage);

            Utils.WriteToEventLog(ElementUtils.GetEventLogMessage("PaymentAccountDelete", oResponse.ExpressResponseCode, "N/A", oResponse.ServicesID));

            return (Convert.ToInt32(oResponse.ExpressResponseCode) == 0);
		}

		/// <summary>
		/// Public refresh of expiry, masked number and account type from the vault. It goes
		/// straight to the query, without a CredentialsExist check.
		/// </summary>
		public bool GetCardData()
		{
			return GetCCDataFromVault();
		}

		/// <summary>
		/// Always shows the same warning and changes nothing on the CC object.
		/// </summary>
		public void ShowFullCardNumber()
		{
			MessageBox.Show(_frmParent, "Vault processor does not support showing full card number.", ME_NAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Charges the stored account named by PaymentAccountID through the transaction endpoint.
		/// Checking and savings types go to CheckSale and all others to CreditCardSale. If the sale
		/// call itself throws, a system reversal is sent. Afterwards the result and new
		/// TransactionNumber are written to the CC object, and the method returns true only on code
		/// 0.
		/// </summary>
		public bool ProcessCardByPaymentAccountID()
		{
			if (!CredentialsExist()) { return false; }
            CCPInterface.ElementAPI.Express oExpress = new CCPInterface.ElementAPI.Express();
            CCPInterface.ElementAPI.Credentials oCreds = GetTransCredentials();
            CCPInterface.ElementAPI.Application oApp = GetTransApplication();
            CCPInterface.ElementAPI.Terminal oTerminal = new CCPInterface.ElementAPI.Terminal();
            CCPInterface.ElementAPI.Transaction oTransactions = new CCPInterface.ElementAPI.Transaction();
            CCPInterface.ElementAPI.Address oAddress = new CCPInterface.ElementAPI.Address();
            CCPInterface.ElementAPI.PaymentAccount oPaymentAccount = new CCPInterface.ElementAPI.PaymentAccount();
            // One slot, filled below with the PaymentAccount extended parameter.
            CCPInterface.ElementAPI.ExtendedParameters[] oExtendedParameters = new CCPInterface.ElementAPI.ExtendedParameters[1];

            // Starts null so the catch blocks can tell whether the sale call returned before the
            // exception.
            CCPInterface.ElementAPI.Response oResponse = null;

            if (_oCC.Tag == null)
            {
                // When no additional data was attached, ReferenceNumber is used as both the
                // provider's reference number and its ticket number. Every transaction method
                // below casts Tag to ElementAdditionalData, so any other Tag type throws there.
                _oCC.Tag = new ElementAdditionalData(_oCC.ReferenceNumber, _oCC.ReferenceNumber);
            }
            
            // Charges, authorizations, completions, returns and reversals all go to the
            // transaction endpoint.
            oExpress.Url = _sTransactionURL;
			// The amount is formatted to two decimal places, so 12.5 becomes "12.50" and 3.456
			// becomes "3.46". No format provider is given, so the current culture's decimal
			// separator is used.
			oTransactions.TransactionAmount = String.Format("{0:0.00}", _oCC.Amount);
			// The cast assumes Tag holds an ElementAdditionalData. The check above creates one
			// only when Tag is null.
			oTransactions.ReferenceNumber = ((ElementAdditionalData)_oCC.Tag).ReferenceNumber;
			oTransactions.TicketNumber = ((ElementAdditionalData)_oCC.Tag).TicketNumber;
			// Every transaction request in this class uses the DirectMarketing market code.
			oTransactions.MarketCode = CCPInterface.ElementAPI.MarketCode.DirectMarketing;
			// These terminal fields describe a manually keyed, card-not-present mail or phone
			// order at an attended terminal. The other transaction methods repeat them, and this
			// method varies only the cardholder-present and MOTO codes for recurring charges.
			oTerminal.TerminalID = _sTerminalID;
			oTerminal.CardPresentCode = CCPInterface.ElementAPI.CardPresentCode.NotPresent;
			// A recurring charge is marked as a standing authorization with the recurring MOTO
			// code. A one-off charge is marked not present with the single code.
			oTerminal.CardholderPresentCode = (_oCC.RecurringTransaction) ? CCPInterface.ElementAPI.CardholderPresentCode.StandingAuth : CCPInterface.ElementAPI.CardholderPresentCode.NotPresent;
			oTerminal.CardInputCode = CCPInterface.ElementAPI.CardInputCode.ManualKeyed;
			oTerminal.CVVPresenceCode = CCPInterface.ElementAPI.CVVPresenceCode.UseDefault;
			oTerminal.TerminalCapabilityCode = CCPInterface.ElementAPI.TerminalCapabilityCode.KeyEntered;
			oTerminal.TerminalEnvironmentCode = CCPInterface.ElementAPI.TerminalEnvironmentCode.LocalAttended;
			oTerminal.MotoPRIVILIXCode = (_oCC.RecurringTransaction) ? CCPInterface.ElementAPI.MotoPRIVILIXCode.Recurring : CCPInterface.ElementAPI.MotoPRIVILIXCode.Single;
			oTerminal.TerminalType = CCPInterface.ElementAPI.TerminalType.MOTO;
			// The stored account is identified by ID only. No card number or bank details are
			// sent.
			oPaymentAccount.PaymentAccountID = _oCC.PaymentAccountID;
			// The vault account is passed through the "PaymentAccount" extended parameter. The
			// Card object sent with it stays empty, so the stored account supplies the card data.
			oExtendedParameters[0] = new CCPInterface.ElementAPI.ExtendedParameters();
			oExtendedParameters[0].Key = "PaymentAccount";
			// The value of the extended parameter is the PaymentAccount object itself, not its ID
			// string.
			oExtendedParameters[0].Value = oPaymentAccount;

            // ChargeAccountTypeID 6 is sent as a checking account and 7 as savings. Both go to
            // CheckSale, and every other type goes to CreditCardSale.
            if (_oCC.ChargeAccountTypeID == (int)enmChargeAccountType.CheckingAccount | _oCC.ChargeAccountTypeID == (int)enmChargeAccountType.SavingsAccount)
            {
                // The bank account object carries only its checking or savings type. No account or
                // routing number is set, so the stored account supplies them.
                CCPInterface.ElementAPI.DemandDepositAccount oACH = new CCPInterface.ElementAPI.DemandDepositAccount();
                // The identification and address objects are sent empty.
                CCPInterface.ElementAPI.Identification oID = new CCPInterface.ElementAPI.Identification();

                // Only 6 maps to Checking, so any other value that reaches this branch is treated
                // as Savings.
                oACH.DDAAccountType = (_oCC.ChargeAccountTypeID == (int)enmChargeAccountType.CheckingAccount) ? CCPInterface.ElementAPI.DDAAccountType.Checking : CCPInterface.ElementAPI.DDAAccountType.Savings;
                try
                {
                    // Logging sits inside the try, so its exception also reaches the catch below.
                    oResponse = oExpress.CheckSale(oCreds, oApp, oTerminal, oACH, oTransactions, oID, oAddress, oExtendedParameters);
                    Utils.WriteToEventLog(ElementUtils.GetEventLogMessage("CheckSale", oResponse.ExpressResponseCode, oResponse.Transaction.TransactionID, "N/A"));
                }
                catch (Exception ex)
                {
                    // A null response here means the sale call itself threw, so the charge's
                    // outcome at the provider is unknown and a system reversal is sent to cancel
                    // any charge that went through. If the exception came later, from the logging
                    // line after the call returned, oResponse is already set and no reversal is
                    // sent.
                    if (oResponse == null)
                    {
                        CommunicationReversal();
                    }

                    oResponse = new CCPInterface.ElementAPI.Response();
                    oResponse.Transaction = new CCPInterface.ElementAPI.Transaction();
                    oResponse.ExpressResponseCode = "99";
                    oResponse.ExpressResponseMessage = ex.Message;
                    oResponse.Transaction.TransactionID = "";
                }
            }
			else
			{
				// The card object is sent empty, and the PaymentAccount extended parameter
				// identifies the card.
				CCPInterface.ElementAPI.Card oCard = new CCPInterface.ElementAPI.Card();
                try
                {
                    // The address object is sent empty for card sales as well.
                    oResponse = oExpress.CreditCardSale(oCreds, oApp, oTerminal, oCard, oTransactions, oAddress, oExtendedParameters);
                    Utils.WriteToEventLog(ElementUtils.GetEventLogMessage("CreditCardSale", oResponse.ExpressResponseCode, oResponse.Transaction.TransactionID, "N/A"));
                }
                catch (Exception ex)
                {
                    // Same rule as the check branch. A reversal is sent only when CreditCardSale
                    // threw before returning a response.
                    if (oResponse == null)
                    {
                        CommunicationReversal();
                    }

                    oResponse = new CCPInterface.ElementAPI.Response();
                    oResponse.Transaction = new CCPInterface.ElementAPI.Transaction();
                    oResponse.ExpressResponseCode = "99";
                    oResponse.ExpressResponseMessage = ex.Message;
                    oResponse.Transaction.TransactionID = "";
                }
			}
            
			// A thrown call reaches here as code 99 with the exception text as the message.
			_oCC.SetResults(Convert.ToInt32(oResponse.ExpressResponseCode), oResponse.ExpressResponseMessage);
			// On a thrown call, TransactionNumber is cleared to the empty ID set in the catch.
			// Otherwise it takes the provider's new ID.
			_oCC.TransactionNumber = oResponse.Transaction.TransactionID;


            // True only for code 0. A reversal sent from a catch does not change this result.
            return (Convert.ToInt32(oResponse.ExpressResponseCode) == 0);
		}

		/// <summary>
		/// Completes an earlier authorization identified by _oCC.TransactionNumber, for the CC
		/// object's amount. Afterwards the result and the completion's own transaction ID replace
		/// the previous values. A thrown call sends no reversal here, unlike the sale methods.
		/// </summary>
		public bool ProcessCardByTransactionID()
		{
            if (!CredentialsExist()) { return false; }
            CCPInterface.ElementAPI.Express oExpress = new CCPInterface.ElementAPI.Express();
            CCPInterface.ElementAPI.Credentials oCreds = GetTransCredentials();
            CCPInterface.ElementAPI.Application oApp = GetTransApplication();
            CCPInterface.ElementAPI.Terminal oTerminal = new CCPInterface.ElementAPI.Terminal();
            CCPInterface.ElementAPI.Transaction oTransactions = new CCPInterface.ElementAPI.Transaction();
            CCPInterface.ElementAPI.ExtendedParameters[] oExtendedParameters = new CCPInterface.ElementAPI.ExtendedParameters[0];

            CCPInterface.ElementAPI.PaymentAccount oPaymentAccount = new CCPInterface.ElementAPI.PaymentAccount();
            if (_oCC.Tag == null)
            {
                // Same default as the other transaction methods: ReferenceNumber serves as both
                // the reference and the ticket number.
                _oCC.Tag = new ElementAdditionalData(_oCC.ReferenceNumber, _oCC.ReferenceNumber);
            }

            CCPInterface.ElementAPI.Response oResponse = null;

            oExpress.Url = _sTransactionURL;
			// Two-decimal amount in the current culture, as in the sale methods.
			oTransactions.TransactionAmount = String.Format("{0:0.00}", _oCC.Amount);
			oTransactions.ReferenceNumber = ((ElementAdditionalData)_oCC.Tag).ReferenceNumber;
			oTransactions.TicketNumber = ((ElementAdditionalData)_oCC.Tag).TicketNumber;
			oTransactions.MarketCode = CCPInterface.ElementAPI.MarketCode.DirectMarketing;
			// The completion points at the earlier authorization through the TransactionID stored
			// on the CC object, which replaces that stored ID after the call.
			oTransactions.TransactionID = _oCC.TransactionNumber;
			oTerminal.TerminalID = _sTerminalID;
			oTerminal.CardPresentCode = CCPInterface.ElementAPI.CardPresentCode.NotPresent;
			// The codes here are fixed as not present and Single, even for recurring charges.
			oTerminal.CardholderPresentCode = CCPInterface.ElementAPI.CardholderPresentCode.NotPresent;
			oTerminal.CardInputCode = CCPInterface.ElementAPI.CardInputCode.ManualKeyed;
			oTerminal.CVVPresenceCode = CCPInterface.ElementAPI.CVVPresenceCode.UseDefault;
			oTerminal.TerminalCapabilityCode = CCPInterface.ElementAPI.TerminalCapabilityCode.KeyEntered;
			oTerminal.TerminalEnvironmentCode = CCPInterface.ElementAPI.TerminalEnvironmentCode.LocalAttended;
			oTerminal.MotoPRIVILIXCode = CCPInterface.ElementAPI.MotoPRIVILIXCode.Single;
			oTerminal.TerminalType = CCPInterface.ElementAPI.TerminalType.MOTO;
			
            try
            {
                // The completion request carries no card, account or extended parameters. The
                // transaction ID links it to the authorization.
                oResponse = oExpress.CreditCardAuthorizationCompletion(oCreds, oApp, oTerminal, oTransactions, oExtendedParameters);
            }
            catch (Exception ex)
            {
                oResponse = new CCPInterface.ElementAPI.Response();
                oResponse.Transaction = new CCPInterface.ElementAPI.Transaction();
                oResponse.ExpressResponseCode = "99";
                oResponse.ExpressResponseMessage = ex.Message;
                oResponse.Transaction.TransactionID = "";
            }

			_oCC.SetResults(Convert.ToInt32(oResponse.ExpressResponseCode), oResponse.ExpressResponseMessage);
			// On a thrown call this clears TransactionNumber to the empty ID set in the catch, so
			// the authorization ID is no longer on the object.
			_oCC.TransactionNumber = oResponse.Transaction.TransactionID;

            // Logged after the CC object is updated, with the new or empty transaction ID.
            Utils.WriteToEventLog(ElementUtils.GetEventLogMessage("CreditCardAuthorizationCompletion", oResponse.ExpressResponseCode, oResponse.Transaction.TransactionID, "N/A"));

            return (Convert.ToInt32(oResponse.ExpressResponseCode) == 0);
		}

		/// <summary>
		/// Runs a one-off bank account sale from an account and routing number entered by the user,
		/// without storing the account. Only ProcessCardNoAccount calls it. The result and new
		/// TransactionNumber are written to the CC object, and if CheckSale itself throws, a system
		/// reversal is sent.
		/// </summary>
		private bool ProcessACH(string sAccuntNumber, string sRoutingNumber, bool bChecking)
		{
			if (!CredentialsExist()) { return false; }
            CCPInterface.ElementAPI.Express oExpress = new CCPInterface.ElementAPI.Express();
            CCPInterface.ElementAPI.Credentials oCreds = GetTransCredentials();
            CCPInterface.ElementAPI.Application oApp = GetTransApplication();
            CCPInterface.ElementAPI.Terminal oTerminal = new CCPInterface.ElementAPI.Terminal();
            CCPInterface.ElementAPI.Transaction oTransactions = new CCPInterface.ElementAPI.Transaction();
            CCPInterface.ElementAPI.DemandDepositAccount oACH = new CCPInterface.ElementAPI.DemandDepositAccount();
            CCPInterface.ElementAPI.Identification oID = new CCPInterface.ElementAPI.Identification();
            CCPInterface.ElementAPI.Address oAddress = new CCPInterface.ElementAPI.Address();
            CCPInterface.ElementAPI.ExtendedParameters[] oExtendedParameters = new CCPInterface.ElementAPI.ExtendedParameters[0];

            CCPInterface.ElementAPI.Response oResponse = null;
            if (_oCC.Tag == null)
            {
                _oCC.Tag = new ElementAdditionalData(_oCC.ReferenceNumber, _oCC.ReferenceNumber);
            }
            
            oExpress.Url = _sTransactionURL;
			// Same two-decimal, culture-dependent amount format as the other transaction methods.
			oTransactions.TransactionAmount = String.Format("{0:0.00}", _oCC.Amount);
			oTransactions.ReferenceNumber = ((ElementAdditionalData)_oCC.Tag).ReferenceNumber;
			oTransactions.TicketNumber = ((ElementAdditionalData)_oCC.Tag).TicketNumber;
			oTransactions.MarketCode = CCPInterface.ElementAPI.MarketCode.DirectMarketing;
			// Whatever TransactionNumber the CC object already holds is sent as the transaction ID
			// on this sale.
			oTransactions.TransactionID = _oCC.TransactionNumber;
			// The recurring flag follows the CC object, but the MOTO code below stays Single in
			// both cases.
			oTransactions.RecurringFlag = (_oCC.RecurringTransaction) ? CCPInterface.ElementAPI.BooleanType.True : CCPInterface.ElementAPI.BooleanType.False;
			// Only ProcessACH lets the caller turn off the provider's duplicate check. The
			// reversal always sends it as enabled.
			oTransactions.DuplicateCheckDisableFlag = (_oCC.DisableDupCheck) ? CCPInterface.ElementAPI.BooleanType.True : CCPInterface.ElementAPI.BooleanType.False;
			oTerminal.TerminalID = _sTerminalID;
			oTerminal.CardPresentCode = CCPInterface.ElementAPI.CardPresentCode.NotPresent;
			oTerminal.CardholderPresentCode = CCPInterface.ElementAPI.CardholderPresentCode.NotPresent;
			oTerminal.CardInputCode = CCPInterface.ElementAPI.CardInputCode.ManualKeyed;
			oTerminal.CVVPresenceCode = CCPInterface.ElementAPI.CVVPresenceCode.UseDefault;
			oTerminal.TerminalCapabilityCode = CCPInterface.ElementAPI.TerminalCapabilityCode.KeyEntered;
			oTerminal.TerminalEnvironmentCode = CCPInterface.ElementAPI.TerminalEnvironmentCode.LocalAttended;
			oTerminal.MotoPRIVILIXCode = CCPInterface.ElementAPI.MotoPRIVILIXCode.Single;
			oTerminal.TerminalType = CCPInterface.ElementAPI.TerminalType.MOTO;
			// The account and routing numbers are sent exactly as typed. Unlike card numbers in
			// InitialDataTransfer, they are not reduced to digits.
			oACH.AccountNumber = sAccuntNumber;
			oACH.RoutingNumber = sRoutingNumber;
			oACH.DDAAccountType = (bChecking) ? CCPInterface.ElementAPI.DDAAccountType.Checking : CCPInterface.ElementAPI.DDAAccountType.Savings;
            
            try
            {
                // The identification and address objects are sent empty.
                oResponse = oExpress.CheckSale(oCreds, oApp, oTerminal, oACH, oTransactions, oID, oAddress, oExtendedParameters);
            }
            catch (Exception ex)
            {
                // Only a throw from CheckSale itself leaves oResponse null and triggers the
                // reversal. In that case the outcome at the provider is unknown.
                if (oResponse == null)
                {
                    CommunicationReversal();
                }

                oResponse = new CCPInterface.ElementAPI.Response();
                oResponse.Transaction = new CCPInterface.ElementAPI.Transaction();
                oResponse.ExpressResponseCode = "99";
                oResponse.ExpressResponseMessage = ex.Message;
                oResponse.Transaction.TransactionID = "";
            }

			// On a thrown call the result is code 99 and TransactionNumber is cleared. This
			// happens whether or not a reversal was sent.
			_oCC.SetResults(Convert.ToInt32(oResponse.ExpressResponseCode), oResponse.ExpressResponseMessage);
			_oCC.TransactionNumber = oResponse.Transaction.TransactionID;

            // Logged after the CC object is updated.
            Utils.WriteToEventLog(ElementUtils.GetEventLogMessage("CheckSale", oResponse.ExpressResponseCode, oResponse.Transaction.TransactionID, "N/A"));

            return (Convert.ToInt32(oResponse.ExpressResponseCode) == 0);
		}

		/// <summary>
		/// Charges a payment method that is not stored in the vault. Bank accounts are entered in
		/// the ACH dialog and charged through ProcessACH. Cards are charged inside the hosted
		/// frame, and the completed transaction is then read back from the reporting endpoint.
		/// Returns false without a provider call if the settings are missing.
		/// </summary>
		public bool ProcessCardNoAccount()
		{
			if (!CredentialsExist()) { return false; }
			// Same bank account test as EnterCard: the ACH flag or a checking or savings type
			// sends the user to the ACH dialog.
			if (_oCC.IsACHType | _oCC.ChargeAccountTypeID == (int)enmChargeAccountType.SavingsAccount | _oCC.ChargeAccountTypeID == (int)enmChargeAccountType.CheckingAccount)
			{
				ACHInfo frm = new ACHInfo();
				// Unlike EnterCard, this dialog is shown with the parent window as owner.
				frm.ShowDialog(_frmParent);
				bool success = false;
				if (frm.DialogResult == System.Windows.Forms.DialogResult.OK)
				{
					// The dialog's account number, routing number and checking option go straight
					// to the sale.
					success = ProcessACH(frm.txtAccountNumber.Text, frm.txtRoutingNumber.Text, frm.optChecking.Checked);
					if (success)
					{
						//Mask card
						string sMaskedAccount = frm.txtAccountNumber.Text;
						// Account numbers longer than four characters keep their last four.
						// Shorter ones are kept whole, so "123" masks as "x123".
						if (sMaskedAccount.Length > 4)
						{
							// For example, "123456789" keeps "6789", which gives "x6789" below.
							sMaskedAccount = sMaskedAccount.Substring(sMaskedAccount.Length - 4, 4);
						}
						_oCC.MaskedCardNumber = "x" + sMaskedAccount;
						// The account type is taken from the checking option only after a
						// successful sale. On failure the previous type stays.
						_oCC.ChargeAccountTypeID = (frm.optChecking.Checked) ? (int)enmChargeAccountType.CheckingAccount : (int)enmChargeAccountType.SavingsAccount;
						// Bank accounts have no expiry, so the current time is stored in ExpDate.
						_oCC.ExpDate = System.DateTime.Now;
					}
				}
				else
				{
					// On cancel no result is recorded on the CC object.
					success = false;
				}
				return success;
			}
			// Card charges with no stored account are run inside the hosted frame, using the
			// transaction credentials.
			ElementFrame frm2 = new ElementFrame(_oCC);
			// The frame receives the transaction URL, hosted payments URL and terminal ID from the
			// loaded settings.
			frm2.InitForChargeCard(GetTransCredentials(), GetTransApplication(), _sTransactionURL, _sHostedPaymentsURL, _sTerminalID);
			frm2.ShowDialog();
			// A charge made in the hosted frame is read back from the reporting service by
			// TransactionNumber. The frame's result alone decides the return value.
			if (frm2.Success)
			{
				GetCCDataFromTransaction();
			}
			return frm2.Success;
		}

		/// <summary>
		/// Places an authorization without capture on the stored card named by PaymentAccountID.
		/// The resulting TransactionNumber and AuthorizationNumber are what
		/// ProcessCardByTransactionID later completes. Bank account types are refused before any
		/// call.
		/// </summary>
		public bool AuthorizeCardByPaymentAccountID()
        {
            if (!CredentialsExist()) { return false; }
            // Authorization is refused for ACH accounts before any call is made. The result is
            // recorded as code 99 with an empty transaction number.
            if (_oCC.IsACHType | _oCC.ChargeAccountTypeID == (int)enmChargeAccountType.SavingsAccount | _oCC.ChargeAccountTypeID == (int)enmChargeAccountType.CheckingAccount)
            {
                _oCC.SetResults(99, "Authorizing a charge for an ACH transaction is not supported by this vault.");
                _oCC.TransactionNumber = "";
                return false;
            }
            CCPInterface.ElementAPI.Express oExpress = new CCPInterface.ElementAPI.Express();
            CCPInterface.ElementAPI.Credentials oCreds = GetTransCredentials();
            CCPInterface.ElementAPI.Application oApp = GetTransApplication();
            CCPInterface.ElementAPI.Terminal oTerminal = new CCPInterface.ElementAPI.Terminal();
            CCPInterface.ElementAPI.Card oCard = new CCPInterface.ElementAPI.Card();
            CCPInterface.ElementAPI.Transaction oTransactions = new CCPInterface.ElementAPI.Transaction();
            CCPInterface.ElementAPI.Address oAddress = new CCPInterface.ElementAPI.Address();
            CCPInterface.ElementAPI.PaymentAccount oPaymentAccount = new CCPInterface.ElementAPI.PaymentAccount();
            // One slot for the PaymentAccount extended parameter, as in
            // ProcessCardByPaymentAccountID.
            CCPInterface.ElementAPI.ExtendedParameters[] oExtendedParameters = new CCPInterface.ElementAPI.ExtendedParameters[1];

            // Set only by the call or by the catch below.
            CCPInterface.ElementAPI.Response oResponse = null;

            if (_oCC.Tag == null)
            {
                _oCC.Tag = new ElementAdditionalData(_oCC.ReferenceNumber, _oCC.ReferenceNumber);
            }
            
            oExpress.Url = _sTransactionURL;
			// Two-decimal amount in the current culture.
			oTransactions.TransactionAmount = String.Format("{0:0.00}", _oCC.Amount);
			oTransactions.ReferenceNumber = ((ElementAdditionalData)_oCC.Tag).ReferenceNumber;
			oTransactions.TicketNumber = ((ElementAdditionalData)_oCC.Tag).TicketNumber;
			oTransactions.MarketCode = CCPInterface.ElementAPI.MarketCode.DirectMarketing;
			oTerminal.TerminalID = _sTerminalID;
			oTerminal.CardPresentCode = CCPInterface.ElementAPI.CardPresentCode.NotPresent;
			oTerminal.CardholderPresentCode = CCPInterface.ElementAPI.CardholderPresentCode.NotPresent;
			oTerminal.CardInputCode = CCPInterface.ElementAPI.CardInputCode.ManualKeyed;
			oTerminal.CVVPresenceCode = CCPInterface.ElementAPI.CVVPresenceCode.UseDefault;
			oTerminal.TerminalCapabilityCode = CCPInterface.ElementAPI.TerminalCapabilityCode.KeyEntered;
			oTerminal.TerminalEnvironmentCode = CCPInterface.ElementAPI.TerminalEnvironmentCode.LocalAttended;
			oTerminal.MotoPRIVILIXCode = CCPInterface.ElementAPI.MotoPRIVILIXCode.Single;
			oTerminal.TerminalType = CCPInterface.ElementAPI.TerminalType.MOTO;
			// The stored card is identified by ID, and the card object sent with it stays empty.
			oPaymentAccount.PaymentAccountID = _oCC.PaymentAccountID;
			oExtendedParameters[0] = new CCPInterface.ElementAPI.ExtendedParameters();
			oExtendedParameters[0].Key = "PaymentAccount";
			oExtendedParameters[0].Value = oPaymentAccount;
            
            try
            {
                // A thrown authorization is recorded as a failure, and no reversal is sent.
                oResponse = oExpress.CreditCardAuthorization(oCreds, oApp, oTerminal, oCard, oTransactions, oAddress, oExtendedParameters);
            }
            catch (Exception ex)
            {
                oResponse = new CCPInterface.ElementAPI.Response();
                oResponse.Transaction = new CCPInterface.ElementAPI.Transaction();
                oResponse.ExpressResponseCode = "99";
                oResponse.ExpressResponseMessage = ex.Message;
                oResponse.Transaction.TransactionID = "";
                // The approval number is cleared along with the ID so AuthorizationNumber never
                // keeps a stale value after a thrown call.
                oResponse.Transaction.ApprovalNumber = "";
            }

			_oCC.SetResults(Convert.ToInt32(oResponse.ExpressResponseCode), oResponse.ExpressResponseMessage);
			_oCC.TransactionNumber = oResponse.Transaction.TransactionID;
			// On success this is the provider's approval number. After a thrown call it is the
			// empty string set in the catch.
			_oCC.AuthorizationNumber = oResponse.Transaction.ApprovalNumber;

            // Logged after the CC object is updated.
            Utils.WriteToEventLog(ElementUtils.GetEventLogMessage("CreditCardAuthorization", oResponse.ExpressResponseCode, oResponse.Transaction.TransactionID, "N/A"));

            return (Convert.ToInt32(oResponse.ExpressResponseCode) == 0);
		}

		/// <summary>
		/// Authorizes a card that is not stored, using the hosted frame, then reads the
		/// transaction's card details back from the reporting endpoint. Bank account types are
		/// refused before the frame opens. The frame's Success alone decides the result.
		/// </summary>
		public bool AuthorizeCardNoAccount()
		{
			if (!CredentialsExist()) { return false; }
            if (_oCC.IsACHType | _oCC.ChargeAccountTypeID == (int)enmChargeAccountType.SavingsAccount | _oCC.ChargeAccountTypeID == (int)enmChargeAccountType.CheckingAccount)
            {
                _oCC.SetResults(99, "Authorizing a charge for an ACH transaction is not supported by this vault.");
                _oCC.TransactionNumber = "";
                return false;
            }
			// The frame gets the shared CC object, as in EnterCard and ProcessCardNoAccount.
			ElementFrame frm = new ElementFrame(_oCC);
			// InitForAuthCard prepares the frame for an authorization, while ProcessCardNoAccount
			// uses InitForChargeCard.
			frm.InitForAuthCard(GetTransCredentials(), GetTransApplication(), _sTransactionURL, _sHostedPaymentsURL, _sTerminalID);
			frm.ShowDialog();
			if (frm.Success)
			{
				// Needs TransactionNumber to hold the new authorization's ID and the query to run
				// within a few minutes of it.
				GetCCDataFromTransaction();
			}
			return frm.Success;
		}

		/// <summary>
		/// A reversal is the same call as a credit by transaction ID, so a void or return decided
		/// by account type.
		/// </summary>
		public bool ReverseCharge()
		{
			return CreditCardByTransactionID();
		}

		/// <summary>
		/// Asks the reporting endpoint for the status of the transaction in _oCC.TransactionNumber.
		/// CreditCardByTransactionID uses the answer to choose between voiding and returning a bank
		/// account transaction. Every failure path reports false.
		/// </summary>
		private bool ACHTransIsPending()
		{
			if (!CredentialsExist()) { return false; }
            CCPInterface.ElementReportingAPI.Express oExpress = new CCPInterface.ElementReportingAPI.Express();
            CCPInterface.ElementReportingAPI.Credentials oCreds = GetReportingCredentials();
            CCPInterface.ElementReportingAPI.Application oApp = GetReportingApplication();
            CCPInterface.ElementReportingAPI.Parameters oParameters = new CCPInterface.ElementReportingAPI.Parameters();
            CCPInterface.ElementReportingAPI.ExtendedParameters[] oExtendedParameters = new CCPInterface.ElementReportingAPI.ExtendedParameters[0];
            CCPInterface.ElementReportingAPI.Response oResponse = new CCPInterface.ElementReportingAPI.Response();
            
            // Uses the same derived reporting URL as GetCCDataFromTransaction. Unlike that method,
            // no date window is set, so the query is by TransactionID alone.
            oExpress.Url = _sServiceURL.Replace("services", "reporting");
			// Only the transaction ID is set on the query.
			oParameters.TransactionID = _oCC.TransactionNumber;
            try
            {
                // As elsewhere, a thrown call becomes code "99", which leads to false below.
                oResponse = oExpress.TransactionQuery(oCreds, oApp, oParameters, oExtendedParameters);
            }
            catch (Exception ex)
            {
                oResponse = new CCPInterface.ElementReportingAPI.Response();
                oResponse.ExpressResponseCode = "99";
                oResponse.ExpressResponseMessage = ex.Message;
            }

            Utils.WriteToEventLog(ElementUtils.GetEventLogMessage("TransactionQuery", oResponse.ExpressResponseCode, "N/A", oResponse.ReportingID));

            if (Convert.ToInt32(oResponse.ExpressResponseCode) == 0)
            {
                string sTransactionStatus = "";
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(oResponse.ReportingData);
                    // Reads the status of the first Item only. A missing element throws and is
                    // caught.
                    sTransactionStatus = doc.SelectSingleNode("Items/Item/TransactionStatus").InnerText;
                }
                catch (Exception)
                {
                    // A reply that cannot be read counts as not pending.
                    return false;
                }

                // Only a status equal to "pending", ignoring case, counts as pending. A failed
                // query or unreadable reply returns false.
                return sTransactionStatus.ToLower() == "pending";
            }
            else
            {
                // A failed or thrown query also counts as not pending.
                return false;
            }
		}

		/// <summary>
		/// Refunds or cancels the earlier transaction in _oCC.TransactionNumber for the CC object's
		/// amount. Checking and savings types are voided while pending and returned otherwise.
		/// Other types get a card return. Afterwards the result and the new transaction ID replace
		/// the previous values on the CC object. ReverseCharge uses this same path.
		/// </summary>
		public bool CreditCardByTransactionID()
		{
			if (!CredentialsExist()) { return false; }
            CCPInterface.ElementAPI.Express oExpress = new CCPInterface.ElementAPI.Express();
            CCPInterface.ElementAPI.Credentials oCreds = GetTransCredentials();
            CCPInterface.ElementAPI.Application oApp = GetTransApplication();
            CCPInterface.ElementAPI.Terminal oTerminal = new CCPInterface.ElementAPI.Terminal();
            CCPInterface.ElementAPI.Transaction oTransactions = new CCPInterface.ElementAPI.Transaction();

            CCPInterface.ElementAPI.PaymentAccount oPaymentAccount = new CCPInterface.ElementAPI.PaymentAccount();
            
            CCPInterface.ElementAPI.ExtendedParameters[] oExtendedParameters = new CCPInterface.ElementAPI.ExtendedParameters[0];
            if (_oCC.Tag == null)
            {
                _oCC.Tag = new ElementAdditionalData(_oCC.ReferenceNumber, _oCC.ReferenceNumber);
            }
            
            // Left unassigned. Every branch below assigns it, either in the try or in the catch.
            CCPInterface.ElementAPI.Response oResponse;

            oExpress.Url = _sTransactionURL;
			oTransactions.TransactionAmount = String.Format("{0:0.00}", _oCC.Amount);
			oTransactions.ReferenceNumber = ((ElementAdditionalData)_oCC.Tag).ReferenceNumber;
			oTransactions.TicketNumber = ((ElementAdditionalData)_oCC.Tag).TicketNumber;
			oTransactions.MarketCode = CCPInterface.ElementAPI.MarketCode.DirectMarketing;
			// The earlier transaction to refund or void, as stored on the CC object.
			oTransactions.TransactionID = _oCC.TransactionNumber;
			oTerminal.TerminalID = _sTerminalID;
			oTerminal.CardPresentCode = CCPInterface.ElementAPI.CardPresentCode.NotPresent;
			oTerminal.CardholderPresentCode = CCPInterface.ElementAPI.CardholderPresentCode.NotPresent;
			oTerminal.CardInputCode = CCPInterface.ElementAPI.CardInputCode.ManualKeyed;
			oTerminal.CVVPresenceCode = CCPInterface.ElementAPI.CVVPresenceCode.UseDefault;
			oTerminal.TerminalCapabilityCode = CCPInterface.ElementAPI.TerminalCapabilityCode.KeyEntered;
			oTerminal.TerminalEnvironmentCode = CCPInterface.ElementAPI.TerminalEnvironmentCode.LocalAttended;
			oTerminal.MotoPRIVILIXCode = CCPInterface.ElementAPI.MotoPRIVILIXCode.Single;
			// Same card-not-present terminal settings as the other transaction methods.
			oTerminal.TerminalType = CCPInterface.ElementAPI.TerminalType.MOTO;

            // This branch tests only the account type. Unlike EnterCard, it does not look at
            // IsACHType.
            if (_oCC.ChargeAccountTypeID == (int)enmChargeAccountType.CheckingAccount | _oCC.ChargeAccountTypeID == (int)enmChargeAccountType.SavingsAccount)
            {
                try
                {
                    // A pending ACH transaction is voided and a settled one is returned. If the
                    // status query fails or cannot be read, ACHTransIsPending reports false and a
                    // CheckReturn is sent instead of a void.
                    if (ACHTransIsPending())
                    {
                        // The void is sent with the same amount, reference and transaction ID as a
                        // return would be.
                        oResponse = oExpress.CheckVoid(oCreds, oApp, oTerminal, oTransactions, oExtendedParameters);
                        Utils.WriteToEventLog(ElementUtils.GetEventLogMessage("CheckVoid", oResponse.ExpressResponseCode, oResponse.Transaction.TransactionID, "N/A"));
                    }
                    else
                    {
                        // Used when the status is not "pending", and also when the status lookup
                        // failed.
                        oResponse = oExpress.CheckReturn(oCreds, oApp, oTerminal, oTransactions, oExtendedParameters);
                        Utils.WriteToEventLog(ElementUtils.GetEventLogMessage("CheckReturn", oResponse.ExpressResponseCode, oResponse.Transaction.TransactionID, "N/A"));
                    }
                }
                catch (Exception ex)
                {
                    oResponse = new CCPInterface.ElementAPI.Response();
                    oResponse.Transaction = new CCPInterface.ElementAPI.Transaction();
                    oResponse.ExpressResponseCode = "99";
                    oResponse.ExpressResponseMessage = ex.Message;
                    oResponse.Transaction.TransactionID = "";
                }
            }
            else
            {
                try
                {
                    // All non-bank account types are refunded with CreditCardReturn against the
                    // transaction ID.
                    oResponse = oExpress.CreditCardReturn(oCreds, oApp, oTerminal, oTransactions, oExtendedParameters);
                    Utils.WriteToEventLog(ElementUtils.GetEventLogMessage("CreditCardReturn", oResponse.ExpressResponseCode, oResponse.Transaction.TransactionID, "N/A"));
                }
                catch (Exception ex)
                {
                    // No reversal is attempted when a refund call throws.
                    oResponse = new CCPInterface.ElementAPI.Response();
                    oResponse.Transaction = new CCPInterface.ElementAPI.Transaction();
                    oResponse.ExpressResponseCode = "99";
                    oResponse.ExpressResponseMessage = ex.Message;
                    oResponse.Transaction.TransactionID = "";
                }
            }

			// After this call, TransactionNumber holds the refund's or void's own ID, or is empty
			// on a thrown call. The original transaction's ID is no longer kept on the object.
			_oCC.SetResults(Convert.ToInt32(oResponse.ExpressResponseCode), oResponse.ExpressResponseMessage);
			_oCC.TransactionNumber = oResponse.Transaction.TransactionID;

            // True only for code 0.
            return (Convert.ToInt32(oResponse.ExpressResponseCode) == 0);
		}

		/// <summary>
		/// Sends a credit, a payment to the cardholder, to the stored card named by
		/// PaymentAccountID for the CC object's amount. No earlier transaction is needed. The card
		/// object stays empty, and the PaymentAccount extended parameter identifies the card.
		/// </summary>
		public bool CreditCardByPaymentAccountID()
		{
			if (!CredentialsExist()) { return false; }
            CCPInterface.ElementAPI.Express oExpress = new CCPInterface.ElementAPI.Express();
            CCPInterface.ElementAPI.Credentials oCreds = GetTransCredentials();
            CCPInterface.ElementAPI.Application oApp = GetTransApplication();
            CCPInterface.ElementAPI.Terminal oTerminal = new CCPInterface.ElementAPI.Terminal();
            CCPInterface.ElementAPI.Card oCard = new CCPInterface.ElementAPI.Card();
            CCPInterface.ElementAPI.Transaction oTransactions = new CCPInterface.ElementAPI.Transaction();
            CCPInterface.ElementAPI.PaymentAccount oPaymentAccount = new CCPInterface.ElementAPI.PaymentAccount();
            CCPInterface.ElementAPI.ExtendedParameters[] oExtendedParameters = new CCPInterface.ElementAPI.ExtendedParameters[1];
            
            if (_oCC.Tag == null)
            {
                _oCC.Tag = new ElementAdditionalData(_oCC.ReferenceNumber, _oCC.ReferenceNumber);
            }

            CCPInterface.ElementAPI.Response oResponse = null;

            oExpress.Url = _sTransactionURL;
			// Same two-decimal, culture-dependent amount format.
			oTransactions.TransactionAmount = String.Format("{0:0.00}", _oCC.Amount);
			oTransactions.ReferenceNumber = ((ElementAdditionalData)_oCC.Tag).ReferenceNumber;
			oTransactions.TicketNumber = ((ElementAdditionalData)_oCC.Tag).TicketNumber;
			oTransactions.MarketCode = CCPInterface.ElementAPI.MarketCode.DirectMarketing;
			oTerminal.TerminalID = _sTerminalID;
			oTerminal.CardPresentCode = CCPInterface.ElementAPI.CardPresentCode.NotPresent;
			oTerminal.CardholderPresentCode = CCPInterface.ElementAPI.CardholderPresentCode.NotPresent;
			oTerminal.CardInputCode = CCPInterface.ElementAPI.CardInputCode.ManualKeyed;
			oTerminal.CVVPresenceCode = CCPInterface.ElementAPI.CVVPresenceCode.UseDefault;
			oTerminal.TerminalCapabilityCode = CCPInterface.ElementAPI.TerminalCapabilityCode.KeyEntered;
			oTerminal.TerminalEnvironmentCode = CCPInterface.ElementAPI.TerminalEnvironmentCode.LocalAttended;
			oTerminal.MotoPRIVILIXCode = CCPInterface.ElementAPI.MotoPRIVILIXCode.Single;
			oTerminal.TerminalType = CCPInterface.ElementAPI.TerminalType.MOTO;
			// The stored account ID travels only in the extended parameter.
			oPaymentAccount.PaymentAccountID = _oCC.PaymentAccountID;
			oExtendedParameters[0] = new CCPInterface.ElementAPI.ExtendedParameters();
			oExtendedParameters[0].Key = "PaymentAccount";
			oExtendedParameters[0].Value = oPaymentAccount;
            
            try
            {
                // No address object is passed to CreditCardCredit.
                oResponse = oExpress.CreditCardCredit(oCreds, oApp, oTerminal, oCard, oTransactions, oExtendedParameters);
            }
            catch (Exception ex)
            {
                oResponse = new CCPInterface.ElementAPI.Response();
                oResponse.Transaction = new CCPInterface.ElementAPI.Transaction();
                oResponse.ExpressResponseCode = "99";
                oResponse.ExpressResponseMessage = ex.Message;
                oResponse.Transaction.TransactionID = "";
            }

			_oCC.SetResults(Convert.ToInt32(oResponse.ExpressResponseCode), oResponse.ExpressResponseMessage);
			// The credit's own transaction ID, or empty after a thrown call, replaces the previous
			// TransactionNumber.
			_oCC.TransactionNumber = oResponse.Transaction.TransactionID;

            // Logged after the CC object is updated.
            Utils.WriteToEventLog(ElementUtils.GetEventLogMessage("CreditCardCredit", oResponse.ExpressResponseCode, oResponse.Transaction.TransactionID, "N/A"));

            return (Convert.ToInt32(oResponse.ExpressResponseCode) == 0);
		}

		/// <summary>
		/// Refuses every call, recording code 99 and an empty TransactionNumber without contacting
		/// the provider.
		/// </summary>
		public bool CreditCardNoAccount()
		{
			// Crediting is only possible through a stored account or an earlier transaction. This
			// path always fails with code 99.
			_oCC.SetResults(99, "Crediting an unknown card is not supported by this vault.");
			// Cleared so a caller cannot mistake an earlier ID for this credit's.
			_oCC.TransactionNumber = "";
			return false;
		}

		/// <summary>
		/// Sends a system-type reversal built from the same amount, reference and ticket number as
		/// the failed sale. ChargeAccountTypeID 6 or 7 sends a check reversal and anything else
		/// sends a card reversal. Every exception is caught and written to the event log, so
		/// callers are not told whether the reversal worked.
		/// </summary>
		private void CommunicationReversal()
		{
            // Transaction endpoint, credentials and application are built exactly as for the sale
            // being reversed.
            CCPInterface.ElementAPI.Express oExpress = new CCPInterface.ElementAPI.Express();
            CCPInterface.ElementAPI.Credentials oCreds = GetTransCredentials();
            CCPInterface.ElementAPI.Application oApp = GetTransApplication();
            CCPInterface.ElementAPI.Terminal oTerminal = new CCPInterface.ElementAPI.Terminal();
            CCPInterface.ElementAPI.Card oCard = new CCPInterface.ElementAPI.Card();
            CCPInterface.ElementAPI.Transaction oTransactions = new CCPInterface.ElementAPI.Transaction();
            CCPInterface.ElementAPI.PaymentAccount oPaymentAccount = new CCPInterface.ElementAPI.PaymentAccount();
            // Assigned below in both branches.
            CCPInterface.ElementAPI.ExtendedParameters[] oExtendedParameters = null;

            CCPInterface.ElementAPI.Response oResponse = null;

            if (_oCC.Tag == null)
            {
                // Normally Tag is already set by the sale that called this method, so the same
                // reference and ticket numbers are sent.
                _oCC.Tag = new ElementAdditionalData(_oCC.ReferenceNumber, _oCC.ReferenceNumber);
            }
            
            oExpress.Url = _sTransactionURL;
			// System marks the reversal as raised by the client after a communication failure, not
			// by a user.
			oTransactions.ReversalType = CCPInterface.ElementAPI.ReversalType.System;
			// The amount is formatted the same way as in the sale, so the provider sees the same
			// value.
			oTransactions.TransactionAmount = String.Format("{0:0.00}", _oCC.Amount);
			oTransactions.ReferenceNumber = ((ElementAdditionalData)_oCC.Tag).ReferenceNumber;
			oTransactions.TicketNumber = ((ElementAdditionalData)_oCC.Tag).TicketNumber;
			oTransactions.MarketCode = CCPInterface.ElementAPI.MarketCode.DirectMarketing;
			// The recurring flag follows the CC object, as in ProcessACH.
			oTransactions.RecurringFlag = (_oCC.RecurringTransaction) ? CCPInterface.ElementAPI.BooleanType.True : CCPInterface.ElementAPI.BooleanType.False;
			// A system reversal always leaves the provider's duplicate check enabled.
			oTransactions.DuplicateCheckDisableFlag = CCPInterface.ElementAPI.BooleanType.False;
			oTerminal.TerminalID = _sTerminalID;
			oTerminal.CardPresentCode = CCPInterface.ElementAPI.CardPresentCode.NotPresent;
			oTerminal.CardholderPresentCode = CCPInterface.ElementAPI.CardholderPresentCode.NotPresent;
			oTerminal.CardInputCode = CCPInterface.ElementAPI.CardInputCode.ManualKeyed;
			oTerminal.CVVPresenceCode = CCPInterface.ElementAPI.CVVPresenceCode.UseDefault;
			oTerminal.TerminalCapabilityCode = CCPInterface.ElementAPI.TerminalCapabilityCode.KeyEntered;
			oTerminal.TerminalEnvironmentCode = CCPInterface.ElementAPI.TerminalEnvironmentCode.LocalAttended;
			oTerminal.MotoPRIVILIXCode = CCPInterface.ElementAPI.MotoPRIVILIXCode.Single;
			// Same card-not-present terminal settings as the sale being reversed.
			oTerminal.TerminalType = CCPInterface.ElementAPI.TerminalType.MOTO;
			// With a vault account, the reversal names it through the "PaymentAccount" extended
			// parameter. Without one, the array still has one element, but that element is left
			// null.
			if (_oCC.PaymentAccountID.Length > 0)
			{
				// One slot, filled with the PaymentAccount extended parameter naming the stored
				// account.
				oExtendedParameters = new CCPInterface.ElementAPI.ExtendedParameters[1];
				oPaymentAccount.PaymentAccountID = _oCC.PaymentAccountID;
				oExtendedParameters[0] = new CCPInterface.ElementAPI.ExtendedParameters();
				oExtendedParameters[0].Key = "PaymentAccount";
				oExtendedParameters[0].Value = oPaymentAccount;
			}
			else
			{
				// The extended parameter array has one null element here, not zero elements.
				oExtendedParameters = new CCPInterface.ElementAPI.ExtendedParameters[1];
			}

            // The choice between check and card reversal uses the same account type test as
            // ProcessCardByPaymentAccountID.
            if (_oCC.ChargeAccountTypeID == (int)enmChargeAccountType.CheckingAccount | _oCC.ChargeAccountTypeID == (int)enmChargeAccountType.SavingsAccount)
            {
                try
                {
                    // No transaction ID is sent. The reversal refers to the failed sale through
                    // its amount, reference and ticket number.
                    oResponse = oExpress.CheckReversal(oCreds, oApp, oTerminal, oTransactions, oExtendedParameters);
                    Utils.WriteToEventLog(ElementUtils.GetEventLogMessage("CheckReversal", oResponse.ExpressResponseCode, oResponse.Transaction.TransactionID, "N/A"));
                }
                catch (Exception ex)
                {
                    // Errors are only logged, with the reference number, so the calling catch
                    // block continues and records code 99.
                    Utils.WriteToEventLog("CheckReversal error. Reference: " + ((ElementAdditionalData)_oCC.Tag).ReferenceNumber + " Error: " + ex.Message);
                }
            }
            else
            {
                try
                {
                    // The card object is sent empty. A stored card is named through the extended
                    // parameter when an ID exists.
                    oResponse = oExpress.CreditCardReversal(oCreds, oApp, oTerminal, oCard, oTransactions, oExtendedParameters);
                    Utils.WriteToEventLog(ElementUtils.GetEventLogMessage("CreditCardReversal", oResponse.ExpressResponseCode, oResponse.Transaction.TransactionID, "N/A"));
                }
                catch (Exception ex)
                {
                    // Logged with the same reference number as the check branch, so both kinds of
                    // failed reversal can be matched to their sale.
                    Utils.WriteToEventLog("CreditCardReversal error. Reference: " + ((ElementAdditionalData)_oCC.Tag).ReferenceNumber + " Error: " + ex.Message);
                }
			}
		}

		/// <summary>
		/// Checks that all seven settings are non-empty. If any is empty, it records code 99 with a
		/// settings message on the CC object, clears TransactionNumber and returns false. This
		/// requires _oCC to be set.
		/// </summary>
		private bool CredentialsExist()
		{
			// All seven settings must be non-empty before any provider call. Values that are only
			// whitespace pass this check but are trimmed to empty in the credentials.
			if (_sTransactionURL == "" | _sServiceURL == "" | _sHostedPaymentsURL == "" | _sAccountID == "" | _sAccountToken == "" | _sAcceptorID == "" | _sTerminalID == "")
			{
				// The non-short-circuit | above evaluates all seven comparisons before this branch
				// is taken.
				_oCC.SetResults(99, "Settings are missing for the Element vault.");
				// Cleared so a caller does not read an earlier transaction ID as the result of the
				// refused call.
				_oCC.TransactionNumber = "";
				return false;
			}
			return true;
		}

        /// <summary>
        /// Account ID, token and acceptor ID are trimmed before sending. The URLs and terminal ID
        /// are used as stored.
        /// </summary>
        private CCPInterface.ElementAPI.Credentials GetTransCredentials()
        {
            CCPInterface.ElementAPI.Credentials oCreds = new CCPInterface.ElementAPI.Credentials();
            oCreds.AccountID = _sAccountID.Trim();
            oCreds.AccountToken = _sAccountToken.Trim();
            oCreds.AcceptorID = _sAcceptorID.Trim();
            return oCreds;
        }
        /// <summary>
        /// Builds a new Application object on each call, filled from the three identity values at
        /// the top of the class.
        /// </summary>
        private CCPInterface.ElementAPI.Application GetTransApplication()
        {
            CCPInterface.ElementAPI.Application oApp = new CCPInterface.ElementAPI.Application();
            oApp.ApplicationID = APPLICATION_ID;
            oApp.ApplicationName = APPLICATION_NAME;
            oApp.ApplicationVersion = APPLICATION_VERSION;
            return oApp;
        }

        /// <summary>
        /// Same trimmed values as GetTransCredentials. Each API namespace defines its own
        /// Credentials and Application types, so the same settings are copied into three sets of
        /// types.
        /// </summary>
        private CCPInterface.ElementServicesAPI.Credentials GetServiceCredentials()
        {
            CCPInterface.ElementServicesAPI.Credentials oCreds = new CCPInterface.ElementServicesAPI.Credentials();
            oCreds.AccountID = _sAccountID.Trim();
            oCreds.AccountToken = _sAccountToken.Trim();
            oCreds.AcceptorID = _sAcceptorID.Trim();
            return oCreds;
        }
        /// <summary>
        /// Services endpoint version of GetTransApplication, with identical values.
        /// </summary>
        private CCPInterface.ElementServicesAPI.Application GetServiceApplication()
        {
            CCPInterface.ElementServicesAPI.Application oApp = new CCPInterface.ElementServicesAPI.Application();
            oApp.ApplicationID = APPLICATION_ID;
            oApp.ApplicationName = APPLICATION_NAME;
            oApp.ApplicationVersion = APPLICATION_VERSION;
            return oApp;
        }

        /// <summary>
        /// Reporting endpoint credentials, trimmed the same way. GetCCDataFromTransaction and
        /// ACHTransIsPending use them.
        /// </summary>
        private CCPInterface.ElementReportingAPI.Credentials GetReportingCredentials()
        {
            CCPInterface.ElementReportingAPI.Credentials oCreds = new CCPInterface.ElementReportingAPI.Credentials();
            oCreds.AccountID = _sAccountID.Trim();
            oCreds.AccountToken = _sAccountToken.Trim();
            oCreds.AcceptorID = _sAcceptorID.Trim();
            return oCreds;
        }
        /// <summary>
        /// Reporting endpoint version of GetTransApplication, with identical values.
        /// </summary>
        private CCPInterface.ElementReportingAPI.Application GetReportingApplication()
        {
            CCPInterface.ElementReportingAPI.Application oApp = new CCPInterface.ElementReportingAPI.Application();
            oApp.ApplicationID = APPLICATION_ID;
            oApp.ApplicationName = APPLICATION_NAME;
            oApp.ApplicationVersion = APPLICATION_VERSION;
            return oApp;
        }

		#endregion
	}
}
