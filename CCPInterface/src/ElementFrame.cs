/*
 * Shows a payment service's hosted card-entry page inside an embedded browser and writes the
 * outcome back onto the card object passed in. Each of the three Init methods first sends a
 * transaction-setup request to the service's SOAP endpoint, which returns a setup ID and a
 * validation code. It then opens the hosted page for that ID. When the browser lands on a URL
 * whose query reports completion, the Navigated handler checks the returned validation code
 * against the stored one before it copies the result fields onto the card object and sets Success.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Web;

namespace CCPInterface
{
	internal class ElementFrame : System.Windows.Forms.Form
	{
		/// <summary>
		/// Filled in only by a successful setup call and compared in wbMain_Navigated against the
		/// code echoed in the completion URL's query string.
		/// </summary>
		private string _sValidationCode = "";
		/// <summary>
		/// Its Url is replaced with the caller's transaction URL by each Init method before any
		/// setup call is made.
		/// </summary>
		ElementAPI.Express _oExpress = new ElementAPI.Express();
		private string _sTerminalID = "";
		/// <summary>
		/// Default endpoints; every Init method overwrites both with the caller's values.
		/// </summary>
		private string _sTransactionURL = "https://certtransaction.elementexpress.com/express.asmx";
		private string _sHostedPaymentsURL = "https://certtransaction.hostedpayments.com";
		private System.Windows.Forms.WebBrowser wbMain;
        private System.Windows.Forms.Panel pnlFooter;
		/// <summary>
		/// Stays false unless a completed page returns matching validation codes and a zero result
		/// code; closing the form with the button leaves it unchanged.
		/// </summary>
		internal bool Success;
		private ElementAPI.Application _oApplication;
		private ElementAPI.Credentials _oCredentials;
		/// <summary>
		/// Supplies the amount and billing details for the setup request and receives the results,
		/// masked card number, account ID and transaction number.
		/// </summary>
		internal CCObject oCC;
        private System.Windows.Forms.Button cmdCancel;

		internal ElementFrame(CCObject CC)
		{
			InitializeComponent();
			oCC = CC;
			Success = false;
		}

		/// <summary>
		/// Sets up a payment-account-create page, so no amount is sent. The setup call runs while
		/// the Navigate argument is being built, so the validation code is stored before navigation
		/// starts.
		/// </summary>
		internal void InitForEnterCard(ElementAPI.Credentials cred, ElementAPI.Application appl, string TransactionURL, string HostedPaymentsURL, string TerminalID)
		{
			_oCredentials = cred;
			_oApplication = appl;
			_sValidationCode = "";
			_sTransactionURL = TransactionURL;
			_oExpress.Url = _sTransactionURL;
			_sHostedPaymentsURL = HostedPaymentsURL;
			_sTerminalID = TerminalID;
			this.wbMain.Navigate(_sHostedPaymentsURL + "?TransactionSetupID=" + GetTransIDForPANEntry());
		}

		/// <summary>
		/// Same sequence as InitForEnterCard, but the setup request is a credit-card sale for
		/// oCC.Amount.
		/// </summary>
		internal void InitForChargeCard(ElementAPI.Credentials cred, ElementAPI.Application appl, string TransactionURL, string HostedPaymentsURL, string TerminalID)
		{
			_oCredentials = cred;
			_oApplication = appl;
			_sValidationCode = "";
			_sTransactionURL = TransactionURL;
			_oExpress.Url = _sTransactionURL;
			_sHostedPaymentsURL = HostedPaymentsURL;
			_sTerminalID = TerminalID;
			this.wbMain.Navigate(_sHostedPaymentsURL + "?TransactionSetupID=" + GetTransIDForCharge());
		}

		/// <summary>
		/// Same as InitForChargeCard, but it passes true so the setup is an authorization instead
		/// of a sale.
		/// </summary>
		internal void InitForAuthCard(ElementAPI.Credentials cred, ElementAPI.Application appl, string TransactionURL, string HostedPaymentsURL, string TerminalID)
		{
			_oCredentials = cred;
			_oApplication = appl;
			_sValidationCode = "";
			_sTransactionURL = TransactionURL;
			_oExpress.Url = _sTransactionURL;
			_sHostedPaymentsURL = HostedPaymentsURL;
			_sTerminalID = TerminalID;
			this.wbMain.Navigate(_sHostedPaymentsURL + "?TransactionSetupID=" + GetTransIDForCharge(true));
		}


		private string GetTransIDForCharge()
		{
			return GetTransIDForCharge(false);
		}

		/// <summary>
		/// Builds the terminal, transaction, setup, payment-account and address parts of a
		/// TransactionSetup request and returns the setup ID for the hosted page. On failure it
		/// throws an InformationalException instead of returning.
		/// </summary>
		private string GetTransIDForCharge(bool AuthorizationMode)
		{
			ElementAPI.Terminal oTerminal = new ElementAPI.Terminal();
			oTerminal.TerminalID = _sTerminalID;
			oTerminal.CardholderPresentCode = ElementAPI.CardholderPresentCode.Unknown;
			oTerminal.CardInputCode = ElementAPI.CardInputCode.ManualKeyed;
			oTerminal.TerminalCapabilityCode = ElementAPI.TerminalCapabilityCode.KeyEntered;
			oTerminal.TerminalEnvironmentCode = ElementAPI.TerminalEnvironmentCode.RemoteAttended;
			oTerminal.CardPresentCode = ElementAPI.CardPresentCode.Unknown;
			oTerminal.MotoPRIVILIXCode = ElementAPI.MotoPRIVILIXCode.NotUsed;

			ElementAPI.Transaction oTransaction = new ElementAPI.Transaction();
			oTransaction.MarketCode = ElementAPI.MarketCode.DirectMarketing;
			// Always two decimals, e.g. 12.5 becomes "12.50".
			oTransaction.TransactionAmount = string.Format("{0:0.00}", oCC.Amount);

			ElementAPI.TransactionSetup oTransactionSetup = new ElementAPI.TransactionSetup();
			if (AuthorizationMode)
			{
				oTransactionSetup.TransactionSetupMethod = ElementAPI.TransactionSetupMethod.CreditCardAuthorization;
			}
			else
			{
				oTransactionSetup.TransactionSetupMethod = ElementAPI.TransactionSetupMethod.CreditCardSale;
			}
			oTransactionSetup.Embedded = ElementAPI.BooleanType.True;

			ElementAPI.PaymentAccount oPayAccount = new ElementAPI.PaymentAccount();
			oPayAccount.PaymentAccountType = ElementAPI.PaymentAccountType.CreditCard;
			// Customer name and account name joined by a hyphen and cut to at most 50 characters;
			// a shorter string is kept whole.
			oPayAccount.PaymentAccountReferenceNumber = (oCC.CustomerName + "-" + oCC.NameOnAccount).Substring(0, Math.Min(50, (oCC.CustomerName + "-" + oCC.NameOnAccount).Length));

			ElementAPI.Address oAddress = new ElementAPI.Address();
			oAddress.BillingName = oCC.NameOnAccount;
			// Each field is cut to its own limit: 40, 30 and 20 characters. For example,
			// "Springfield" (11 characters) passes through unchanged.
			oAddress.BillingCity = oCC.City.Substring(0,Math.Min(40,oCC.City.Length));
			oAddress.BillingState = oCC.State.Substring(0,Math.Min(30,oCC.State.Length));
			oAddress.BillingZipcode = oCC.Zip.Substring(0,Math.Min(20,oCC.Zip.Length));
			oAddress.BillingPhone = ElementUtils.FormatPhone(oCC.Phone);
			// Turning "\n" into "\r" lets any line-ending style split the same way. "12 Main
			// St\r\nApt 4" becomes "12 Main St\r\rApt 4", and removing empty entries yields two
			// lines.
			string sTempAdd = oCC.Address.Replace("\n", "\r");
			char[] cSplitter = { '\r' };
			string[] sAddLines = sTempAdd.Split(cSplitter, System.StringSplitOptions.RemoveEmptyEntries);
			// Only the first two non-empty lines are used, each capped at 50 characters; any
			// further lines are dropped.
			if (sAddLines.GetLength(0) > 0)
			{
				oAddress.BillingAddress1  = sAddLines[0].Substring(0, Math.Min(50, sAddLines[0].Length));
			}
			if (sAddLines.GetLength(0) > 1)
			{
				oAddress.BillingAddress2  = sAddLines[1].Substring(0, Math.Min(50, sAddLines[1].Length));
			}
			ElementAPI.ExtendedParameters[] oParameters = new ElementAPI.ExtendedParameters[0];

			ElementAPI.Response oResponse = null;
			try
			{
				oResponse = this._oExpress.TransactionSetup(this._oCredentials,
															this._oApplication,
															oTerminal,
															oTransaction,
															oTransactionSetup,
															oAddress,
															oPayAccount,
															oParameters);
			}
			catch (System.Web.Services.Protocols.SoapException oException)
			{
				oResponse = new ElementAPI.Response();
				oResponse.ExpressResponseCode = "99";
				oResponse.ExpressResponseMessage = oException.Message;

				throw (new DG.Exceptions.InformationalException("Could not create TransactionSetupID on Element system." + "\r\n" + "Result " + oResponse.ExpressResponseCode + ": " + oResponse.ExpressResponseMessage));
			}
			catch (System.Net.WebException oException)
			{
				oResponse = new ElementAPI.Response();
				oResponse.ExpressResponseCode = "99";
				oResponse.ExpressResponseMessage = oException.Message;
				throw (new DG.Exceptions.InformationalException("Could not create TransactionSetupID on Element system." + "\r\n" + "Result " + oResponse.ExpressResponseCode + ": " + oResponse.ExpressResponseMessage));
			}
			catch (Exception oException)
			{
				oResponse = new ElementAPI.Response();
				oResponse.ExpressResponseCode = "99";
				oResponse.ExpressResponseMessage = oException.Message;
			}
			// Any response code other than "0" aborts the setup. For example, "99" converts to 99
			// and throws.
			if (System.Convert.ToInt32(oResponse.ExpressResponseCode) != 0)
			{
				throw (new DG.Exceptions.InformationalException("Could not create TransactionSetupID on Element system." + "\r\n" + "Result " + oResponse.ExpressResponseCode + ": " + oResponse.ExpressResponseMessage));
			}
			// Must be stored before returning, because the Navigated handler rejects a completion
			// whose code differs.
			_sValidationCode = oResponse.TransactionSetup.ValidationCode;

			Utils.WriteToEventLog(ElementUtils.GetEventLogMessage("TransactionSetup", oResponse.ExpressResponseCode, oResponse.Transaction.TransactionID, "N/A"));

			return oResponse.TransactionSetup.TransactionSetupID;
		}

		/// <summary>
		/// Differs from GetTransIDForCharge only in using the PaymentAccountCreate method and
		/// sending no transaction amount. Without a separate WebException catch, such errors reach
		/// the general catch and are reported through the non-zero check.
		/// </summary>
		private string GetTransIDForPANEntry()
		{
			ElementAPI.Terminal oTerminal = new ElementAPI.Terminal();
			oTerminal.TerminalID = _sTerminalID;
			oTerminal.CardholderPresentCode = ElementAPI.CardholderPresentCode.Unknown;
			oTerminal.CardInputCode = ElementAPI.CardInputCode.ManualKeyed;
			oTerminal.TerminalCapabilityCode = ElementAPI.TerminalCapabilityCode.KeyEntered;
			oTerminal.TerminalEnvironmentCode = ElementAPI.TerminalEnvironmentCode.RemoteAttended;
			oTerminal.CardPresentCode = ElementAPI.CardPresentCode.Unknown;
			oTerminal.MotoPRIVILIXCode = ElementAPI.MotoPRIVILIXCode.NotUsed;
			ElementAPI.Transaction oTransaction = new ElementAPI.Transaction();
			oTransaction.MarketCode = ElementAPI.MarketCode.DirectMarketing;
			ElementAPI.TransactionSetup oTransactionSetup = new ElementAPI.TransactionSetup();
			oTransactionSetup.TransactionSetupMethod = ElementAPI.TransactionSetupMethod.PaymentAccountCreate;
			oTransactionSetup.Embedded = ElementAPI.BooleanType.True;
			ElementAPI.PaymentAccount oPayAccount = new ElementAPI.PaymentAccount();
			oPayAccount.PaymentAccountType = ElementAPI.PaymentAccountType.CreditCard;
			oPayAccount.PaymentAccountReferenceNumber = (oCC.CustomerName + "-" + oCC.NameOnAccount).Substring(0, Math.Min(50, (oCC.CustomerName + "-" + oCC.NameOnAccount).Length));
			ElementAPI.Address oAddress = new ElementAPI.Address();
			oAddress.BillingName = oCC.NameOnAccount;
			oAddress.BillingCity = oCC.City.Substring(0,Math.Min(40,oCC.City.Length));
			oAddress.BillingState = oCC.State.Substring(0,Math.Min(30,oCC.State.Length));
			oAddress.BillingZipcode = oCC.Zip.Substring(0,Math.Min(20,oCC.Zip.Length));
			oAddress.BillingPhone = ElementUtils.FormatPhone(oCC.Phone);
			string sTempAdd = oCC.Address.Replace("\n", "\r");
			char[] cSplitter = { '\r' };
			string[] sAddLines = sTempAdd.Split(cSplitter, System.StringSplitOptions.RemoveEmptyEntries);
			if (sAddLines.GetLength(0) > 0)
			{
				oAddress.BillingAddress1  = sAddLines[0].Substring(0, Math.Min(50, sAddLines[0].Length));
			}
			if (sAddLines.GetLength(0) > 1)
			{
				oAddress.BillingAddress2  = sAddLines[1].Substring(0, Math.Min(50, sAddLines[1].Length));
			}
			ElementAPI.ExtendedParameters[] oParameters = new ElementAPI.ExtendedParameters[0];
			ElementAPI.Response oResponse = null;
			try
			{
				oResponse = this._oExpress.TransactionSetup(this._oCredentials,
															this._oApplication,
															oTerminal,
															oTransaction,
															oTransactionSetup,
															oAddress,
															oPayAccount,
															oParameters);
			}
			catch (System.Web.Services.Protocols.SoapException oException)
			{
				oResponse = new ElementAPI.Response();
				oResponse.ExpressResponseCode = "99";
				oResponse.ExpressResponseMessage = oException.Message;
				throw (new DG.Exceptions.InformationalException("Could not create TransactionSetupID on Element system." + "\r\n" + "Result " + oResponse.ExpressResponseCode + ": " + oResponse.ExpressResponseMessage));
			}
			catch (Exception oException)
			{
				oResponse = new ElementAPI.Response();
				oResponse.ExpressResponseCode = "99";
				oResponse.ExpressResponseMessage = oException.Message;
			}
			if (System.Convert.ToInt32(oResponse.ExpressResponseCode) != 0)
			{
				throw (new DG.Exceptions.InformationalException("Could not create TransactionSetupID on Element system." + "\r\n" + "Result " + oResponse.ExpressResponseCode + ": " + oResponse.ExpressResponseMessage));
			}
			_sValidationCode = oResponse.TransactionSetup.ValidationCode;

			Utils.WriteToEventLog(ElementUtils.GetEventLogMessage("TransactionSetup", oResponse.ExpressResponseCode, oResponse.Transaction.TransactionID, "N/A"));

			return oResponse.TransactionSetup.TransactionSetupID;
		}

		/// <summary>
		/// Runs after every navigation, but acts only when the query string reports
		/// HostedPaymentStatus=Complete; other pages leave Success and oCC untouched.
		/// </summary>
		private void wbMain_Navigated(object sender, System.Windows.Forms.WebBrowserNavigatedEventArgs e)
		{
			NameValueCollection qsVariables = HttpUtility.ParseQueryString(this.wbMain.Url.Query);
			if (qsVariables.Get("HostedPaymentStatus") == "Complete")
			{
				// A missing ValidationCode parameter is also a mismatch, since Get then returns
				// null. In that case the result is set to -1 and Success stays false.
				if (_sValidationCode != qsVariables.Get("ValidationCode"))
				{
					this.oCC.SetResults(-1, "Validation codes do not match among transmissions from Element.  This may indicate attempted fraud in communications with Element.");
					this.Success = false;
					return;
				}
				this.oCC.SetResults(System.Convert.ToInt32(qsVariables.Get("ExpressResponseCode")),
									qsVariables.Get("ExpressResponseMessage"));
				this.oCC.PaymentAccountID = qsVariables.Get("PaymentAccountID");
				// Twelve X characters plus the returned last four digits.
				this.oCC.MaskedCardNumber = "XXXXXXXXXXXX" + qsVariables.Get("LastFour");
				this.oCC.TransactionNumber = qsVariables.Get("TransactionID");
				// The card type is updated only when the completion URL carries a CardLogo value.
				if (qsVariables.Get("CardLogo") != null)
				{
					this.oCC.ChargeAccountTypeID = (int)ElementUtils.GetChargeMethodTypeID(qsVariables.Get("CardLogo"));
				}
				// Success follows the result code just stored by SetResults, so only a zero code
				// counts as success.
				if (this.oCC.ResultCode == 0)
				{
					this.Success = true;
				}
				else
				{
					this.Success = false;
				}
			}
		}

		/// <summary>
		/// Closes without touching oCC, so Success keeps whatever the last completed navigation
		/// set, false if none.
		/// </summary>
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		#region "Dispose"
		/// <summary>
		/// Disposes the designer components container only on an explicit dispose, then lets the
		/// base form dispose its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		private System.ComponentModel.IContainer components;

		#region "Windows Form Designer generated code"
		/// <summary>
		/// Docks the browser to fill the form above a 34-pixel footer holding the Close button, and
		/// wires the Navigated and Click handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.wbMain = new System.Windows.Forms.WebBrowser();
			this.pnlFooter = new System.Windows.Forms.Panel();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.pnlFooter.SuspendLayout();
			this.SuspendLayout();
			//
			//wbMain
			//
			wbMain.Dock = System.Windows.Forms.DockStyle.Fill;
			wbMain.Location = new Point(0, 0);
			wbMain.MinimumSize = new Size(20, 20);
			wbMain.Name = "wbMain";
			wbMain.Size = new Size(432, 293);
			wbMain.TabIndex = 0;
			wbMain.Navigated += wbMain_Navigated;
			//
			//pnlFooter
			//
			this.pnlFooter.Controls.Add(this.cmdCancel);
			this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlFooter.Location = new System.Drawing.Point(0, 293);
			this.pnlFooter.Name = "pnlFooter";
			this.pnlFooter.Size = new System.Drawing.Size(432, 34);
			this.pnlFooter.TabIndex = 1;
			//
			//cmdCancel
			//
			this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.cmdCancel.Location = new System.Drawing.Point(350, 6);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.TabIndex = 8;
			this.cmdCancel.Text = "&Close";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			//
			//ElementFrame
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(432, 327);
			this.Controls.Add(this.wbMain);
			this.Controls.Add(this.pnlFooter);
			this.MinimumSize = new System.Drawing.Size(112, 80);
			this.Name = "ElementFrame";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Element";
			this.pnlFooter.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
