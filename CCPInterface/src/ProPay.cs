/*
 * Connects the card-vault interface to the ProtectPay web service. It loads and saves the service
 * URL, auth token and biller ID as per-company registry rows in SQL Server. It uses them to store
 * cards, read back masked card data, delete stored payers, and run authorize, capture, charge,
 * refund and credit calls. Every service call builds a ProPayAPI.ID from those three fields, so
 * GetSettings or ShowSettings must run on the instance before any card method; otherwise the
 * fields stay empty strings. Each call passes the service result code and message to the shared
 * CCObject through SetResults, and a code of 0 counts as success throughout.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace CCPInterface
{
    /// <summary>
    /// Implements IVaultSystem, and ComVisible(false) keeps the class out of COM type export. All
    /// methods share the three settings fields and the one CCObject.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    class ProPay : IVaultSystem
    {
        /// <summary>
        /// Shared card record. Amount, address, PaymentAccountID and TransactionNumber are read
        /// from it, and every service result is written back into it. It is null when the
        /// parameterless constructor is used.
        /// </summary>
        private CCObject _oCC;
        /// <summary>
        /// Owner window for message boxes and dialogs. It stays null with the parameterless
        /// constructor.
        /// </summary>
        IWin32Window _frmParent = null;
        /// <summary>
        /// Used as the caption and inside the prompt text of this class's message boxes.
        /// </summary>
        string ME_NAME = "ProPay";


        /// <summary>
        /// Service endpoint, auth token and biller ID. They are filled by GetSettings or the
        /// settings dialog and sent with every service call, and they are empty strings until then.
        /// </summary>
        string _sURL = "";
        string _sAuthToken = "";
        string _sBillerID = "";
        public ProPay(ref CCObject oCC, ref IWin32Window frm)
        {
            _oCC = oCC;
            _frmParent = frm;
        }
        /// <summary>
        /// Leaves _oCC and _frmParent null. Such an instance suits only the settings methods, which
        /// never touch _oCC.
        /// </summary>
        public ProPay()
        {

        }
        /// <summary>
        /// Loads the three settings for one company. Rows are matched with LIKE on the company ID
        /// plus a ProtectPay prefix, then each name is compared case-insensitively with the three
        /// exact names, and any other matching row is ignored. A setting with no row keeps whatever
        /// value its field already held; only a result with no rows at all resets the fields.
        /// Errors are shown in a message box and not rethrown, so the caller carries on with the
        /// earlier values.
        /// </summary>
        public void GetSettings(System.Data.SqlClient.SqlConnection con,string sCompanyID)
        {
            SqlDataReader dr = null;
            try
            {

                SqlCommand cmd = new SqlCommand();
                // The connection must already be open. The reader is closed in the finally block,
                // so ShowSettings can run SaveSettings' command on the same connection right
                // after.
                string sCmd = @"SELECT * 
                         FROM CoSystem..CoCompanyRegValues 
                         WHERE [Name] LIKE @NamePattern";

                cmd.CommandText = sCmd;
                cmd.CommandType = System.Data.CommandType.Text;
                // In LIKE the underscore matches any single character and % matches any tail, so
                // the pattern can catch more names than the three wanted. The exact comparisons
                // below pick those three out.
                cmd.Parameters.AddWithValue("@NamePattern", sCompanyID + "_ProtectPay%");
                cmd.Connection = con;
                dr = cmd.ExecuteReader();
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        string name = dr["Name"].ToString(); ;

                        // Value is read as object and turned into text with ToString, so a DBNull
                        // value becomes an empty string.
                        object oVal = dr["Value"];
                        if (name.ToLower() == (sCompanyID + "_ProtectPayURL").ToLower())   //CompanyID_ProtectPay + URL
                        {
                            _sURL = oVal.ToString();
                        }
                        else if (name.ToLower() == (sCompanyID + "_ProtectPayAuthToken").ToLower())  //CompanyID_ProtectPayAuthToken
                        {
                            _sAuthToken = oVal.ToString();
                        }
                        else if (name.ToLower() == (sCompanyID + "_ProtectPayBillerID").ToLower())  //CompanyID_ProtectPayBillerID
                        {
                            _sBillerID = oVal.ToString();
                        }
                    }
                }
                else
                {
                    //good default values:
                    _sURL = "https://protectpay.propay.com/api/sps.svc";
                    // With no rows the token and biller ID are cleared. Service calls then carry
                    // empty credentials until the dialog saves new ones.
                    _sAuthToken = "";
                    _sBillerID = "";
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(_frmParent, "Error retreiving ProtectPay settings.  Error: " + ex.Message);
            }
            finally
            {
                // Closes the reader whether reading succeeded or threw. dr stays null if
                // ExecuteReader itself failed, which the null check covers.
                if (dr != null && !dr.IsClosed)
                    dr.Close();
            }
        }
        /// <summary>
        /// Writes the three settings plus the SID value as one batch. Each Utils.SetRegValue result
        /// is joined with a line break, and the whole text runs in a single ExecuteNonQuery on the
        /// given connection. Failures are shown in a message box and swallowed, so the caller gets
        /// no signal of whether the save happened.
        /// </summary>
        private void SaveSettings(System.Data.SqlClient.SqlConnection con, string sCompanyID)
        {
            try
            {
                //save the ProtectPay URL, AuthToken and BillerID to the CompanyRegValues
                string sCmd = "";
                sCmd = Utils.SetRegValue(sCompanyID + "_ProtectPayURL", _sURL, sCompanyID) + "\r\n";
                sCmd += Utils.SetRegValue(sCompanyID + "_ProtectPayAuthToken", _sAuthToken, sCompanyID) + "\r\n";
                sCmd += Utils.SetRegValue(sCompanyID + "_ProtectPayBillerID", _sBillerID, sCompanyID) + "\r\n";
                //have to update the SID value if we save this because it is a key integration setting.  if they change it then the pinpad
                //has to know so it can request that the CC have its settings reloaded.
                sCmd += Utils.SetRegValue("SID", Utils.GetSID(con), sCompanyID) + "\r\n";

                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = sCmd;
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Connection = con;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(_frmParent, "Error inserting ProtectPay settings. Error: " + ex.Message);
            }

        }
        /// <summary>
        /// Loads the current settings into the fields and shows them in ProPaySettings. On OK it
        /// copies the three text boxes back into the fields and saves them. It returns true
        /// whenever the dialog closes with OK, because SaveSettings reports its own errors instead
        /// of throwing. On Cancel the fields keep the loaded values, so the instance is ready for
        /// card calls either way.
        /// </summary>
        public bool ShowSettings(System.Data.SqlClient.SqlConnection con,string sCompanyID)
        {
            bool bRet = false;
            GetSettings(con,sCompanyID);
            ProPaySettings s = new ProPaySettings(_sURL,_sAuthToken,_sBillerID,_frmParent);
            s.ShowDialog();
            if (s.DialogResult == DialogResult.OK)
            {
                _sURL = s.txtURL.Text;
                _sAuthToken = s.txtAuthToken.Text;
                _sBillerID = s.txtBillerID.Text;

                SaveSettings(con,sCompanyID);
                bRet = true;
            }
            // ShowDialog does not dispose a modal form, so it is disposed here once its values are
            // copied.
            s.Dispose();
            s = null;
            return bRet;
        }
        /// <summary>
        /// Opens the ProPayFrame card-entry dialog with the URL, token and biller ID loaded earlier
        /// by GetSettings or ShowSettings. It returns true only when the dialog closes with OK.
        /// </summary>
        public bool EnterCard()
        {
            ProPayFrame f = new ProPayFrame(_oCC);
            f.sURL = _sURL;
            f.InitForEnterCard(_sAuthToken, _sBillerID);
            f.ShowDialog();
            if (f.DialogResult == DialogResult.OK)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Stores a card number in two service steps: first it creates a payer named from the
        /// customer and account names, then it attaches a payment method holding the card, expiry
        /// and billing address. A failed payer call records the result and throws
        /// ApplicationException. A failed payment-method call deletes the payer just created and
        /// returns false. On success PaymentAccountID becomes the payer ID, a semicolon and the
        /// payment method ID, the form the other methods split apart.
        /// </summary>
        public bool InitialDataTransfer(string sData)
        {
            //pass in the cc number.
            string sPayerAccountID = "";

            //create the Payer and get the PayerID
            ProPayAPI.ID id = new ProPayAPI.ID();
            id.AuthenticationToken = _sAuthToken;
            id.BillerAccountId = _sBillerID;




            ProPayAPI.PayerData newPayer = new ProPayAPI.PayerData();
            newPayer.Name = _oCC.CustomerName + "-" + _oCC.NameOnAccount;
            ProPayAPI.SPS spsClient = new ProPayAPI.SPS();
            spsClient.Url = _sURL;

            // The payer's ExternalAccountID becomes the first half of PaymentAccountID, which
            // identifies the card in every later call.
            ProPayAPI.CreateAccountInformationResult resPayer = spsClient.CreatePayerWithData(id, newPayer);

            //handle the result for creating the payer
            _oCC.SetResults(Convert.ToInt32(resPayer.RequestResult.ResultCode), resPayer.RequestResult.ResultMessage);
            if (Convert.ToInt32(resPayer.RequestResult.ResultCode) == 0)  //result of 0 means success
            {
                //no error, proceed to creating the payment method
                sPayerAccountID = resPayer.ExternalAccountID;
            }
            else
            {
                throw new ApplicationException("Could not create Payer on ProtectPay system.\r\nResult " + resPayer.RequestResult.ResultCode + ": " + resPayer.RequestResult.ResultMessage);
            }

            //create the payment method
            ProPayAPI.PaymentMethodAdd oNewPaymentMethod = new ProPayAPI.PaymentMethodAdd();
            oNewPaymentMethod.BillingInformation = new ProPayAPI.Billing();

            oNewPaymentMethod.PayerAccountId = sPayerAccountID;
            oNewPaymentMethod.AccountNumber = sData;
            // Two-digit month followed by two-digit year, the same layout GetCardData parses back.
            oNewPaymentMethod.ExpirationDate = _oCC.ExpDate.ToString("MMyy");
            oNewPaymentMethod.AccountName = _oCC.NameOnAccount;
            // City, state and zip are cut to 25, 3 and 10 characters. Math.Min keeps Substring in
            // range for shorter values, so an 8-character city passes unchanged.
            oNewPaymentMethod.BillingInformation.City = _oCC.City.Substring(0, Math.Min(25, _oCC.City.Length));
            oNewPaymentMethod.BillingInformation.State = _oCC.State.Substring(0, Math.Min(3, _oCC.State.Length));
            oNewPaymentMethod.BillingInformation.ZipCode = _oCC.Zip.Substring(0, Math.Min(10, _oCC.Zip.Length));
            // A card type without a mapping sends an empty type name.
            oNewPaymentMethod.PaymentMethodType = GetChargeMethodTypeName((enmChargeAccountType)_oCC.ChargeAccountTypeID);

            
            string[] sAddress;
            // Bare newlines become carriage returns, so CRLF, LF and CR all split alike, and the
            // empty pieces a CRLF leaves are removed. For example, "line A\r\nline B" gives two
            // lines. Only the first three lines are used, each cut to 50 characters.
            sAddress = _oCC.Address.Replace("\n", "\r").Split(new string[] { "\r" }, StringSplitOptions.RemoveEmptyEntries);
            if (sAddress.GetLength(0) > 0)
            {
                oNewPaymentMethod.BillingInformation.Address1 = sAddress[0].Substring(0, Math.Min(50, sAddress[0].Length));
            }
            if (sAddress.GetLength(0) > 1)
            {
                oNewPaymentMethod.BillingInformation.Address2 = sAddress[1].Substring(0, Math.Min(50, sAddress[1].Length));
            }
            if (sAddress.GetLength(0) > 2)
            {
                oNewPaymentMethod.BillingInformation.Address3 = sAddress[2].Substring(0, Math.Min(50, sAddress[2].Length));
            }

            ProPayAPI.CreatePaymentMethodResult resPayment = spsClient.CreatePaymentMethod(id, oNewPaymentMethod);

            // Overwrites the payer result recorded above, so the card record ends with the
            // payment-method outcome.
            _oCC.SetResults((Convert.ToInt32(resPayment.RequestResult.ResultCode)), resPayment.RequestResult.ResultMessage);
            if (Convert.ToInt32(resPayment.RequestResult.ResultCode) == 0)
            {
                //the account information string is stored as "PayerAccountID;PayerMethodID <--- the Payment Method ID
                _oCC.PaymentAccountID = sPayerAccountID + ";" + resPayment.PaymentMethodId;
            }
            else
            {
                // Removes the payer so that a failed card entry leaves no payer without a payment
                // method. Any exception from this cleanup is dropped, so the payment-method result
                // is what the caller sees.
                try
                {
                    spsClient.DeletePayer(id, sPayerAccountID);
                }
                catch { }
            }

            // Runs after either outcome, and only when no mask is set yet. The mask is twelve X's
            // plus the last four characters, so a number ending 1234 gives XXXXXXXXXXXX1234.
            if (sData.Length >= 4 && _oCC.MaskedCardNumber.Length == 0)
            {
                //only last 4 digits available
                _oCC.MaskedCardNumber = "XXXXXXXXXXXX" + sData.Substring(sData.Length - 4);
            }
            return (Convert.ToInt32(resPayment.RequestResult.ResultCode) == 0 ? true : false);
        }
        /// <summary>
        /// Deletes the payer half of PaymentAccountID on the service. IndexOf &gt; 0 needs the
        /// semicolon after at least one character; with no semicolon the whole value is taken as
        /// the payer ID, so "P1;M9" and "P1" both send P1. It returns true for result code 0.
        /// </summary>
        public bool DeleteCard()
        {
            ProPayAPI.SPS spsClient = new ProPayAPI.SPS();
            spsClient.Url = _sURL;

            ProPayAPI.ID id = new ProPayAPI.ID();
            id.AuthenticationToken = _sAuthToken;
            id.BillerAccountId = _sBillerID;

            string sPayerAccountID = "";
            if (_oCC.PaymentAccountID.IndexOf(";") > 0)
            {
                //then the <PaymentAccountID> is stored as PayerAccountID;PaymentMethodID.  We need to split these values apart.
                sPayerAccountID = _oCC.PaymentAccountID.Substring(0, _oCC.PaymentAccountID.IndexOf(";"));
            }
            else
            {
                sPayerAccountID = _oCC.PaymentAccountID;
            }

            ProPayAPI.Result del = spsClient.DeletePayer(id, sPayerAccountID);
            _oCC.SetResults(Convert.ToInt32(del.ResultCode), del.ResultMessage);
            return (Convert.ToInt32(del.ResultCode) == 0 ? true : false);
        }

        /// <summary>
        /// Reads one stored payment method back into the card record: masked number, expiry,
        /// account name and billing address. The service gives no list of masked cards, so this
        /// call is made each time masked data is needed. If PaymentAccountID has no semicolon, both
        /// IDs are sent as empty strings.
        /// </summary>
        public bool GetCardData()
        {
            ProPayAPI.SPS spsClient = new ProPayAPI.SPS();
            spsClient.Url = _sURL;

            ProPayAPI.ID id = new ProPayAPI.ID();
            id.AuthenticationToken = _sAuthToken;
            id.BillerAccountId = _sBillerID;

            string sPayerAccountID = "";
            string sPaymentMethodID = "";
            // For "P1;M9" the payer ID is "P1" and the method ID is ";M9", with the semicolon
            // kept.
            if (_oCC.PaymentAccountID.IndexOf(";") > 0)
            {
                //then the <PaymentAccountID> is stored as PayerAccountID;PaymentMethodID.  We need to split these values apart.
                sPayerAccountID = _oCC.PaymentAccountID.Substring(0, _oCC.PaymentAccountID.IndexOf(";"));
                sPaymentMethodID = _oCC.PaymentAccountID.Substring(_oCC.PaymentAccountID.IndexOf(";"));  //keep the ; on the payment ID...it is required by ProPay
            }
            //ProtectPay doesn't let you select a list of all stored cards and just get masked data.  So we need to do a select here every time we want masked card data from the users account.

            ProPayAPI.PaymentMethodsResult pm = spsClient.GetPayerPaymentMethod(id, sPayerAccountID, sPaymentMethodID);
            _oCC.SetResults(Convert.ToInt32(pm.RequestResult.ResultCode), pm.RequestResult.ResultMessage);
            if (pm.PaymentMethods.GetLength(0) > 0)
            {
                _oCC.MaskedCardNumber = pm.PaymentMethods[0].ObfuscatedAccountNumber;
                string exp_date = pm.PaymentMethods[0].ExpirationDate; //MMYY;
                // The expiry arrives as MMYY: characters 2-3 plus 2000 give the year, characters
                // 0-1 give the month, and the day is fixed at 1.
                _oCC.ExpDate = new DateTime(2000 + Convert.ToInt32(exp_date.Substring(2, 2)), Convert.ToInt32(exp_date.Substring(0, 2)), 1);
                _oCC.NameOnAccount = pm.PaymentMethods[0].AccountName;
                
                // Address lines are joined with CRLF, so an empty second or third line leaves
                // trailing breaks. InitialDataTransfer's split drops those empty entries if the
                // card is stored again.
                _oCC.Address = pm.PaymentMethods[0].BillingInformation.Address1 +
                    "\r\n" + pm.PaymentMethods[0].BillingInformation.Address2 +
                    "\r\n" + pm.PaymentMethods[0].BillingInformation.Address3;
                _oCC.City = pm.PaymentMethods[0].BillingInformation.City;
                _oCC.State = pm.PaymentMethods[0].BillingInformation.State;
                _oCC.Zip = pm.PaymentMethods[0].BillingInformation.ZipCode;
            }

      

            // True exactly when the result code is 0. Code 0 makes the inner test false, and false
            // == false is true; any other code gives false.
            return false == (Convert.ToInt32(pm.RequestResult.ResultCode) == 0 ? false : true);
        }

        public void ShowFullCardNumber()
        {
            MessageBox.Show(_frmParent, "Functionality to show the full card number is not yet implemented with ProPay.", ME_NAME);
        }

        /// <summary>
        /// Charges the stored payment method for _oCC.Amount in USD, with the amount sent as
        /// Amount.ToString(). Without a semicolon in PaymentAccountID, the payer ID is left unset
        /// and the method ID is sent empty.
        /// </summary>
        public bool ProcessCardByPaymentAccountID()
        {
            ProPayAPI.SPS spsClient = new ProPayAPI.SPS();

            spsClient.Url = _sURL;

            ProPayAPI.ID id = new ProPayAPI.ID();
            ProPayAPI.Transaction oTransAccount = new ProPayAPI.Transaction();
            ProPayAPI.PaymentInfoOverrides oPaymentInfoOverride = new ProPayAPI.PaymentInfoOverrides();
            
            id.AuthenticationToken = _sAuthToken;
            id.BillerAccountId = _sBillerID;

            oTransAccount.Amount = _oCC.Amount.ToString();
            oTransAccount.CurrencyCode = "USD";

            string sPaymentMethodID = "";
            if (_oCC.PaymentAccountID.IndexOf(";") > 0)
            {
                //then the <PaymentAccountID> is stored as PayerAccountID;PaymentMethodID.  We need to split these values apart.
                oTransAccount.PayerAccountId = _oCC.PaymentAccountID.Substring(0, _oCC.PaymentAccountID.IndexOf(";"));
                sPaymentMethodID = _oCC.PaymentAccountID.Substring(_oCC.PaymentAccountID.IndexOf(";"));  //keep the ; on the payment ID...it is required by ProPay
            }
            ProPayAPI.TransactionResult res = spsClient.ProcessPaymentMethodTransaction(id, oTransAccount, sPaymentMethodID, oPaymentInfoOverride);


            _oCC.SetResults(Convert.ToInt32(res.RequestResult.ResultCode), res.RequestResult.ResultMessage);
            // The transaction number is written whatever the result code, so a failed charge
            // overwrites the number held before, unless no transaction comes back.
            if (res.Transaction != null)
                _oCC.TransactionNumber = res.Transaction.TransactionId;

            return (Convert.ToInt32(res.RequestResult.ResultCode) == 0 ? true : false);
        }
        /// <summary>
        /// Sends the TransactionNumber on the card record, such as the one
        /// AuthorizeCardByPaymentAccountID stores, together with the amount in oTransAccount.
        /// </summary>
        public bool ProcessCardByTransactionID()
        {
            //used to capture a previously authorized transaction.
            ProPayAPI.SPS spsClient = new ProPayAPI.SPS();
            spsClient.Url = _sURL;

            ProPayAPI.ID id = new ProPayAPI.ID();
            ProPayAPI.Transaction oTransAccount = new ProPayAPI.Transaction();
            ProPayAPI.PaymentInfoOverrides oPaymentInfoOverride = new ProPayAPI.PaymentInfoOverrides();
            
            id.AuthenticationToken = _sAuthToken;
            id.BillerAccountId = _sBillerID;
            oTransAccount.Amount = _oCC.Amount.ToString();
            oTransAccount.CurrencyCode = "USD";
            string sPaymentMethodID = "";
            if (_oCC.PaymentAccountID.IndexOf(";") > 0)
            {
                //then the <PaymentAccountID> is stored as PayerAccountID;PaymentMethodID.  We need to split these values apart.
                oTransAccount.PayerAccountId = _oCC.PaymentAccountID.Substring(0, _oCC.PaymentAccountID.IndexOf(";"));
                sPaymentMethodID = _oCC.PaymentAccountID.Substring(_oCC.PaymentAccountID.IndexOf(";"));  //keep the ; on the payment ID...it is required by ProPay
            }
            ProPayAPI.TransactionResult res = spsClient.CapturePayment(id, oTransAccount, _oCC.TransactionNumber);


            _oCC.SetResults(Convert.ToInt32(res.RequestResult.ResultCode), res.RequestResult.ResultMessage);
            // Capture, refund and credit only replace TransactionNumber when the result code is
            // 0 and a transaction comes back. On failure the original transaction number stays in place.
            if (Convert.ToInt32(res.RequestResult.ResultCode) == 0 && res.Transaction != null)
                _oCC.TransactionNumber = res.Transaction.TransactionId;

            return (Convert.ToInt32(res.RequestResult.ResultCode) == 0 ? true : false);
        }
        public bool ProcessCardNoAccount()
        {
            if (DialogResult.Yes == MessageBox.Show(_frmParent, "Process card via " + ME_NAME + " With no account number.  A screen would pop up here hosting something that asks for the cc number.\r\n\r\nDo you want me to pretend to succeed (Yes) or fail (No)?", "process card - " + ME_NAME, MessageBoxButtons.YesNo))
            {
                _oCC.SetResults(0, "Approved");
                _oCC.TransactionNumber = "QRSTUV";
                return true;
            }
            else
            {
                _oCC.SetResults(99, "Something bad happened");
                _oCC.TransactionNumber = "QRSTUV";
                return false;
            }

        }
        /// <summary>
        /// Requests an authorization for the stored payment method, splitting PaymentAccountID as
        /// the charge does. When a transaction comes back, its ID and authorization code are stored
        /// whatever the result code. That ID is what ProcessCardByTransactionID later sends to
        /// capture.
        /// </summary>
        public bool AuthorizeCardByPaymentAccountID()
        {
            ProPayAPI.SPS spsClient = new ProPayAPI.SPS();
            spsClient.Url = _sURL;
            ProPayAPI.ID id = new ProPayAPI.ID();
            ProPayAPI.Transaction oTransAccount = new ProPayAPI.Transaction();
            ProPayAPI.PaymentInfoOverrides oPaymentInfoOverride = new ProPayAPI.PaymentInfoOverrides();
            
            id.AuthenticationToken = _sAuthToken;
            id.BillerAccountId = _sBillerID;

            oTransAccount.Amount = _oCC.Amount.ToString();
            oTransAccount.CurrencyCode = "USD";

            string sPaymentMethodID = "";
            if (_oCC.PaymentAccountID.IndexOf(";") > 0)
            {
                //then the <PaymentAccountID> is stored as PayerAccountID;PaymentMethodID.  We need to split these values apart.
                oTransAccount.PayerAccountId = _oCC.PaymentAccountID.Substring(0, _oCC.PaymentAccountID.IndexOf(";"));
                sPaymentMethodID = _oCC.PaymentAccountID.Substring(_oCC.PaymentAccountID.IndexOf(";"));  //keep the ; on the payment ID...it is required by ProPay
            }
            ProPayAPI.TransactionResult res = spsClient.AuthorizePaymentMethodTransaction(id, oTransAccount, sPaymentMethodID, oPaymentInfoOverride);


            _oCC.SetResults(Convert.ToInt32(res.RequestResult.ResultCode), res.RequestResult.ResultMessage);
            if (res.Transaction != null)
            {
                _oCC.TransactionNumber = res.Transaction.TransactionId;
                _oCC.AuthorizationNumber = res.Transaction.AuthorizationCode;
            }

            return (Convert.ToInt32(res.RequestResult.ResultCode) == 0 ? true : false);
        }
        public bool AuthorizeCardNoAccount()
        {
            if (DialogResult.Yes == MessageBox.Show(_frmParent, "Authorize card via " + ME_NAME + " With no account number.  A screen would pop up here hosting something that asks for the cc number.\r\n\r\nDo you want me to pretend to succeed (Yes) or fail (No)?", "process card - " + ME_NAME, MessageBoxButtons.YesNo))
            {
                _oCC.SetResults(0, "Approved");
                _oCC.AuthorizationNumber = "JKLMNOP";
                _oCC.TransactionNumber = "QRSTUV";
                return true;
            }
            else
            {
                _oCC.SetResults(99, "Something bad happened");
                _oCC.TransactionNumber = "QRSTUV";
                _oCC.AuthorizationNumber = "";
                return false;
            }

        }
        /// <summary>
        /// Refunds against the transaction in TransactionNumber. The amount is sent as an integer
        /// of hundredths, so 12.34 becomes 1234, unlike the Amount.ToString() text the other
        /// requests send. On success TransactionNumber is replaced by the refund's own ID, so the
        /// original ID is gone from the record after this call.
        /// </summary>
        public bool CreditCardByTransactionID()
        {
            ProPayAPI.SPS spsClient = new ProPayAPI.SPS();
            spsClient.Url = _sURL;
            ProPayAPI.ID id = new ProPayAPI.ID();
            ProPayAPI.RefundRequest oRefund = new ProPayAPI.RefundRequest();
            
            id.AuthenticationToken = _sAuthToken;
            id.BillerAccountId = _sBillerID;

            oRefund.Amount = Convert.ToInt32((_oCC.Amount * 100));
            oRefund.OriginalTransactionId = _oCC.TransactionNumber;
            ProPayAPI.TransactionResult res = spsClient.RefundPaymentV2(id, oRefund);
            _oCC.SetResults(Convert.ToInt32(res.RequestResult.ResultCode), res.RequestResult.ResultMessage);
            if (Convert.ToInt32(res.RequestResult.ResultCode) == 0 && res.Transaction != null)
                _oCC.TransactionNumber = res.Transaction.TransactionId;
            return (Convert.ToInt32(res.RequestResult.ResultCode) == 0 ? true : false);
        }
        /// <summary>
        /// Sends a credit to the stored payment method, splitting PaymentAccountID the same way as
        /// the charge and authorize methods. TransactionNumber changes only on result code 0 with a
        /// returned transaction.
        /// </summary>
        public bool CreditCardByPaymentAccountID()
        {
            ProPayAPI.SPS spsClient = new ProPayAPI.SPS();
            spsClient.Url = _sURL;

            ProPayAPI.ID id = new ProPayAPI.ID();
            ProPayAPI.Transaction oTransAccount = new ProPayAPI.Transaction();
            ProPayAPI.PaymentInfoOverrides oPaymentInfoOverride = new ProPayAPI.PaymentInfoOverrides();
            id.AuthenticationToken = _sAuthToken;
            id.BillerAccountId = _sBillerID;

            oTransAccount.Amount = _oCC.Amount.ToString();
            oTransAccount.CurrencyCode = "USD";

            string sPaymentMethodID = "";
            if (_oCC.PaymentAccountID.IndexOf(";") > 0)
            {
                //then the <PaymentAccountID> is stored as PayerAccountID;PaymentMethodID.  We need to split these values apart.
                oTransAccount.PayerAccountId = _oCC.PaymentAccountID.Substring(0, _oCC.PaymentAccountID.IndexOf(";"));
                sPaymentMethodID = _oCC.PaymentAccountID.Substring(_oCC.PaymentAccountID.IndexOf(";"));  //keep the ; on the payment ID...it is required by ProPay
            }
            ProPayAPI.TransactionResult res = spsClient.CreditPayment(id, oTransAccount, sPaymentMethodID, oPaymentInfoOverride);


            _oCC.SetResults(Convert.ToInt32(res.RequestResult.ResultCode), res.RequestResult.ResultMessage);
            if (Convert.ToInt32(res.RequestResult.ResultCode) == 0 && res.Transaction != null)
                _oCC.TransactionNumber = res.Transaction.TransactionId;
            return (Convert.ToInt32(res.RequestResult.ResultCode) == 0 ? true : false);
        }
        public bool CreditCardNoAccount()
        {
            if (DialogResult.Yes == MessageBox.Show(_frmParent, "Credit a card via " + ME_NAME + " With no account number.  A screen would pop up here hosting something that asks for the cc number.\r\n\r\nDo you want me to pretend to succeed (Yes) or fail (No)?", "process card - " + ME_NAME, MessageBoxButtons.YesNo))
            {
                _oCC.SetResults(0, "Approved");
                _oCC.AuthorizationNumber = "JKLMNOP";
                _oCC.TransactionNumber = "QRSTUV";
                return true;
            }
            else
            {
                _oCC.SetResults(99, "Something bad happened");
                _oCC.AuthorizationNumber = "";
                _oCC.TransactionNumber = "QRSTUV";
                return false;
            }
        }
        public bool ReverseCharge()
        {
            if (DialogResult.Yes == MessageBox.Show(_frmParent, "reverse charge via " + ME_NAME + " by TransactionID.\r\n\r\nDo you want me to pretend to succeed (Yes) or fail (No)?", "process card - " + ME_NAME, MessageBoxButtons.YesNo))
            {
                _oCC.SetResults(0, "Approved");
                _oCC.TransactionNumber = "QRSTUV";
                return true;
            }
            else
            {
                _oCC.SetResults(99, "Something bad happened");
                _oCC.TransactionNumber = "QRSTUV";
                return false;
            }
        }    
        /// <summary>
        /// Maps the card type to the name sent as PaymentMethodType. Any type not listed, NOTSET
        /// included, maps to an empty string.
        /// </summary>
        private string GetChargeMethodTypeName(enmChargeAccountType t)
        {
            string s = "";
            switch (t)
            {
                case enmChargeAccountType.VISA:
                    s = "Visa";
                    break;
                case enmChargeAccountType.MASTERCARD:
                    s = "MasterCard";
                    break;
                case enmChargeAccountType.AMERICANEXPRESS:
                    s = "AMEX";
                    break;
                case enmChargeAccountType.DISCOVER:
                    s = "Discover";
                    break;
                case enmChargeAccountType.DINERSCLUB:
                    s = "DinersClub";
                    break;
                case enmChargeAccountType.JCB:
                    s = "JCB";
                    break;
                default:
                    s = "";
                    break;
            }
            return s;
        }
        private enmChargeAccountType GetChargeMethodTypeID(string s)
        {
            enmChargeAccountType t = enmChargeAccountType.NOTSET;
            switch (s)
            {
                case "Visa":
                    t = enmChargeAccountType.VISA;
                    break;
                case "MasterCard":
                    t = enmChargeAccountType.MASTERCARD;
                    break;
                case "AMEX":
                    t = enmChargeAccountType.AMERICANEXPRESS;
                    break;
                case "Discover":
                    t = enmChargeAccountType.DISCOVER;
                    break;
                case "DinersClub":
                    t = enmChargeAccountType.DINERSCLUB;
                    break;
                case "JCB":
                    t = enmChargeAccountType.JCB;
                    break;
                default:
                    t = enmChargeAccountType.NOTSET;
                    break;
            }
            return t;
        }
    }
}
