/*
 * Connects a customer-payment object to the Sage gateway's web services for storing cards and bank
 * accounts, charging, authorizing, crediting and voiding. GetSettings loads the URLs and merchant
 * credentials for one company into instance fields, and every operation first checks them through
 * CredentialsExist. Operations read their inputs from the shared _oCC object and write back
 * identifiers, masks and a result code/message pair through _oCC.SetResults, where 0 means success
 * and 99 means a local or service failure. Transaction references are kept in
 * _oCC.TransactionNumber as a small tagged string built by GetTransNumber and read back by
 * GetVANFromTrans and GetTIDFromTrans.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using DG;
using DG.DB;

namespace CCPInterface
{
    [ComVisible(false)]
    class Sage : IVaultSystem
    {
        /// <summary>
        /// Payment object shared with the caller; inputs such as amount, name and vault GUID are
        /// read from it, and every result, mask and reference is written back to it.
        /// </summary>
        private CCObject _oCC;

        /// <summary>
        /// Not read anywhere in this class; it is internal, so other code in the assembly can use
        /// it.
        /// </summary>
        internal const string APPLICATION_ID = "YOUR-APPLICATION-ID";
        /// <summary>
        /// Used as the caption of the message box in ShowFullCardNumber.
        /// </summary>
        private string ME_NAME = "Sage";

        /// <summary>
        /// Owner window for every dialog and message box this class shows.
        /// </summary>
        private System.Windows.Forms.IWin32Window _frmParent;

        /// <summary>
        /// The six URLs and the merchant ID and key all start empty, so CredentialsExist fails
        /// until GetSettings or ShowSettings has filled them. Originator ID and EIN are sent only
        /// with check (ACH) sales and are not part of that check.
        /// </summary>
        private string _sVaultURL = "";
        private string _sCCVaultTransURL = "";
        private string _sACHVaultTransURL = "";
        private string _sTransURL = "";
        private string _sReportingURL = "";
        private string _sHostedPaymentsURL = "";
        private string _sMerchantID = "";
        private string _sMerchantKey = "";
        private string _sOriginatorID = "";
        private string _sEIN = "";

        /// <summary>
        /// Stores the caller's payment object and owner window but loads no settings, so
        /// GetSettings must run before any card or account operation.
        /// </summary>
        public Sage(ref CCObject oCC, ref IWin32Window frm)
        {
            _oCC = oCC;
            _frmParent = frm;
        }

        /// <summary>
        /// Leaves _oCC null, so any method that reads it or reports through SetResults, including
        /// the failure path of CredentialsExist, throws NullReferenceException on an instance built
        /// this way.
        /// </summary>
        public Sage()
        { }
        
        /// <summary>
        /// Fills the ten settings fields from the company's registration rows. If the query call
        /// reports failure, the fields get the hard-coded gateway URLs and empty credentials
        /// instead. If it succeeds but returns no matching rows, the fields keep whatever values
        /// they already held.
        /// </summary>
        public void GetSettings(SqlConnection con, string sCompanyID)
        {
            Results rs = null;
            try
            {
                //grab all the registration values
                SQLString sqlGetSettings = new SQLString();
                // The company ID reaches the pattern through the prepared-string placeholder. Rows
                // are still matched exactly by name in the loop below, so the pattern only narrows
                // the candidates.
                sqlGetSettings.Append("SELECT * FROM CoSystem..CoCompanyRegValues WHERE [Name] LIKE '[@CompanyID]_Sage%'");
                // Single quotes in the company ID are doubled before substitution.
                sqlGetSettings.addPreparedString("@CompanyID", sCompanyID.Replace("'", "''")); 
                if (Connection.ExecuteSQLStringWithRs(sqlGetSettings, out rs))
                {
                    //assign found values
                    while (rs.HasMoreRecords())
                    {
                        // Both the row's value and its name are read with NZFieldValueString,
                        // which the loop then treats as strings.
                        string sName = rs.NZFieldValueString("Name");
                        object sValue = rs.NZFieldValueString("Value");
                        // Names are compared case-insensitively by lowering both sides. For
                        // company "Acme", a row named "ACME_SAGEVAULTURL" matches
                        // "acme_sagevaulturl" and fills _sVaultURL. If two rows match the same
                        // name, the later one wins.
                        if (sName.ToLower().ToString() == (sCompanyID + "_SageVaultURL").ToLower())
                        {
                            _sVaultURL = sValue.ToString();
                            rs.MoveNext();
                        }
                        else if (sName.ToLower().ToString() == (sCompanyID + "_SageCCVaultTransURL").ToLower())
                        {
                            _sCCVaultTransURL = sValue.ToString();
                            rs.MoveNext();
                        }
                        else if (sName.ToLower().ToString() == (sCompanyID + "_SageACHVaultTransURL").ToLower())
                        {
                            _sACHVaultTransURL = sValue.ToString();
                            rs.MoveNext();
                        }
                        else if (sName.ToLower().ToString() == (sCompanyID + "_SageTransURL").ToLower())
                        {
                            _sTransURL = sValue.ToString();
                            rs.MoveNext();
                        }
                        else if (sName.ToLower().ToString() == (sCompanyID + "_SageReportingURL").ToLower())
                        {
                            _sReportingURL = sValue.ToString();
                            rs.MoveNext();
                        }
                        else if (sName.ToLower().ToString() == (sCompanyID + "_SageHostedPaymentsURL").ToLower())
                        {
                            _sHostedPaymentsURL = sValue.ToString();
                            rs.MoveNext();
                        }
                        else if (sName.ToLower().ToString() == (sCompanyID + "_SageMerchantID").ToLower())
                        {
                            _sMerchantID = sValue.ToString();
                            rs.MoveNext();
                        }
                        else if (sName.ToLower().ToString() == (sCompanyID + "_SageMerchantKey").ToLower())
                        {
                            _sMerchantKey = sValue.ToString();
                            rs.MoveNext();
                        }
                        else if (sName.ToLower().ToString() == (sCompanyID + "_SageOriginatorID").ToLower())
                        {
                            _sOriginatorID = sValue.ToString();
                            rs.MoveNext();
                        }
                        else if (sName.ToLower().ToString() == (sCompanyID + "_SageEIN").ToLower())
                        {
                            _sEIN = sValue.ToString();
                            rs.MoveNext();
                        }
                        else
                        {
                            // Every branch, including this one for unrecognised names, advances
                            // the record set. Removing any MoveNext would make the loop spin
                            // forever on the same row.
                            rs.MoveNext();
                        }
                    }
                }
                else
                {
                    // Defaults used only when the settings query itself reports failure. The
                    // merchant credentials stay empty, so CredentialsExist still fails until real
                    // values are saved.
                    _sVaultURL = "https://gateway.sagepayments.net/web_services/wsVault/wsVault.asmx";
                    _sCCVaultTransURL = "https://gateway.sagepayments.net/web_services/wsVault/wsVaultBankcard.asmx";
                    _sACHVaultTransURL = "https://gateway.sagepayments.net/web_services/wsVault/wsVaultVirtualCheck.asmx";
                    _sTransURL = "https://gateway.sagepayments.net/web_services/vterm_extensions/transaction_processing.asmx";
                    _sReportingURL = "https://gateway.sagepayments.net/web_services/vterm_extensions/reporting.asmx";
                    _sHostedPaymentsURL = "https://www.sageexchange.com/VirtualPaymentTerminal/frmPayment.aspx";
                    _sMerchantID = "";
                    _sMerchantKey = "";
                    _sOriginatorID = "";
                    _sEIN = "";
                }
            }
            catch (Exception e)
            {
                // Errors are shown to the user rather than thrown, so callers cannot tell a failed
                // load from a successful one.
                MessageBox.Show(_frmParent, "Error retreiving Sage settings.  Error: " + e.Message);
            }
            finally
            {
                // Closes the record set on every path, including after an exception.
                if (rs != null) Connection.CloseResults(rs);
            }
        }

        /// <summary>
        /// Writes all ten settings plus an "SID" value taken from Utils.GetSID. The SQL text
        /// returned by Utils.SetRegValue for each setting is joined with CRLF and sent as one batch
        /// in a single ExecuteNonQuery on the given connection.
        /// </summary>
        private void SaveSettings(SqlConnection con, string sCompanyID)
        {
            try
            {
                // Setting names are the company ID followed by a fixed suffix, matching the names
                // GetSettings compares against, so a saved value is found again on the next load.
                string sSQL = Utils.SetRegValue(sCompanyID + "_SageVaultURL", _sVaultURL, sCompanyID) + "\r\n";
                sSQL = sSQL + Utils.SetRegValue(sCompanyID + "_SageCCVaultTransURL", _sCCVaultTransURL, sCompanyID) + "\r\n";
                sSQL = sSQL + Utils.SetRegValue(sCompanyID + "_SageACHVaultTransURL", _sACHVaultTransURL, sCompanyID) + "\r\n";
                sSQL = sSQL + Utils.SetRegValue(sCompanyID + "_SageTransURL", _sTransURL, sCompanyID) + "\r\n";
                sSQL = sSQL + Utils.SetRegValue(sCompanyID + "_SageReportingURL", _sReportingURL, sCompanyID) + "\r\n";
                sSQL = sSQL + Utils.SetRegValue(sCompanyID + "_SageHostedPaymentsURL", _sHostedPaymentsURL, sCompanyID) + "\r\n";
                sSQL = sSQL + Utils.SetRegValue(sCompanyID + "_SageMerchantID", _sMerchantID, sCompanyID) + "\r\n";
                sSQL = sSQL + Utils.SetRegValue(sCompanyID + "_SageMerchantKey", _sMerchantKey, sCompanyID) + "\r\n";
                sSQL = sSQL + Utils.SetRegValue(sCompanyID + "_SageOriginatorID", _sOriginatorID, sCompanyID) + "\r\n";
                sSQL = sSQL + Utils.SetRegValue(sCompanyID + "_SageEIN", _sEIN, sCompanyID) + "\r\n";
                sSQL = sSQL + Utils.SetRegValue("SID", Utils.GetSID(con), sCompanyID) + "\r\n";
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = sSQL;
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Connection = con;
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                // Errors surface only as a message box, so ShowSettings still returns true after a
                // failed save.
                MessageBox.Show(_frmParent, "Error inserting Sage settings. Error: " + e.Message);
            }
        }

        /// <summary>
        /// Reloads settings from the database first, so the dialog shows stored values rather than
        /// stale field contents. Returns true only when the user confirms with OK.
        /// </summary>
        public bool ShowSettings(SqlConnection con, string sCompanyID)
        {
            bool bReturn = false;

            GetSettings(con, sCompanyID);

            // The dialog receives the current values through its constructor; its text boxes are
            // read back after it closes.
            SageSettings frmSettings = new SageSettings(_sVaultURL, _sCCVaultTransURL, 
                _sACHVaultTransURL, _sTransURL, _sReportingURL, _sHostedPaymentsURL,
                _sMerchantID, _sMerchantKey, _sOriginatorID, _sEIN, _frmParent);

            frmSettings.ShowDialog(_frmParent);

            // On OK, every field is overwritten from the dialog, including ones the user left
            // unchanged, and everything is then persisted.
            if (frmSettings.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                _sVaultURL = frmSettings.txtVaultURL.Text;
                _sCCVaultTransURL = frmSettings.txtCCVaultTransURL.Text;
                _sACHVaultTransURL = frmSettings.txtACHVaultTransURL.Text;
                _sTransURL = frmSettings.txtTransURL.Text;
                _sReportingURL = frmSettings.txtReportingURL.Text;
                _sHostedPaymentsURL = frmSettings.txtHostedPaymentsURL.Text;
                _sMerchantID = frmSettings.txtMerchantID.Text;
                _sMerchantKey = frmSettings.txtMerchantKey.Text;
                _sOriginatorID = frmSettings.txtOriginatorID.Text;
                _sEIN = frmSettings.txtEIN.Text;
                
                SaveSettings(con, sCompanyID);

                bReturn = true;
            }

            // The dialog is disposed on both the OK and cancel paths.
            frmSettings.Dispose();
            frmSettings = null;

            return bReturn;

        }

        /// <summary>
        /// Stores a new payment method in the vault. Bank accounts (an ACH object, or a charge type
        /// of Checking or Savings) are entered in a local dialog and vaulted directly. Cards are
        /// entered on the gateway's hosted page and then fetched by the GUID generated here.
        /// </summary>
        public bool EnterCard()
        {
            if (CredentialsExist())
            {
                if (_oCC.IsACHType || _oCC.ChargeAccountTypeID == (int)CCProcessor.ChargeAccountType.Checking
                    || _oCC.ChargeAccountTypeID == (int)CCProcessor.ChargeAccountType.Savings)
                {
                    ACHInfo frmACH = new ACHInfo();
                    frmACH.ShowDialog(_frmParent);

                    if (frmACH.DialogResult == System.Windows.Forms.DialogResult.OK)
                        return AddACHAccount(frmACH.txtAccountNumber.Text, frmACH.txtRoutingNumber.Text, frmACH.optChecking.Checked);
                    else
                        return false; 
                }
                else
                {
                    // The new GUID identifies this hosted-page session. The same value is queried
                    // afterwards to find out what the user entered.
                    SageFrame frmSageFrame = new SageFrame(_oCC);
                    string Guid = System.Guid.NewGuid().ToString();
                    frmSageFrame.InitForEnterCard(_sMerchantID, _sMerchantKey, _sHostedPaymentsURL, Guid);
                    // The dialog result is not examined; whether the card was stored is decided
                    // solely by the status query that follows.
                    frmSageFrame.ShowDialog(_frmParent);

                    return GetVaultAddData(Guid);
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Asks the hosted-payments service for the vault outcome of the session identified by
        /// VaultGUID. On approval, copies the stored card's GUID, expiry, last four digits and
        /// payment type into _oCC.
        /// </summary>
        private bool GetVaultAddData(string VaultGUID)
        {
            string Message = "";
            int Success;
            try
            {
                Request_v1 Request = new Request_v1();
                Request.Application = new ApplicationType();
                Request.VaultStatusQuery = new VaultStatusQueryType();
                Request.VaultStatusQuery.Merchant = new MerchantType(this._sMerchantID, this._sMerchantKey);
                Request.VaultStatusQuery.VaultID = VaultGUID;
                Response_v1 Response = Request.GetResponse(this._sHostedPaymentsURL);
                // An indicator equal to the name of the enum member A counts as approval and gives
                // code 0. Any other indicator uses the service's response code, converted by
                // SageUtils.GetIntFromString.
                if (Response.VaultStatusQueryResponse.Response.ResponseIndicator == VaultTransactionResponseTypeResponseIndicator.A.ToString())
                {
                    Success = 0;
                }
                else
                {
                    Success = SageUtils.GetIntFromString(Response.VaultStatusQueryResponse.Response.ResponseCode);
                }
                Message = SageUtils.StringNZ(Response.VaultStatusQueryResponse.Response.ResponseMessage);
                // The card fields are copied only on approval; on any other code _oCC keeps its
                // previous card data.
                if (Success == 0)
                {
                    this._oCC.PaymentAccountID = Response.VaultStatusQueryResponse.VaultResponse.GUID;
                    // ExpirationDate is read as MMYY. For "0527" the month is 05 and the year is
                    // 2000 + 27 = 2027, giving 1 May 2027. A string shorter than four characters
                    // or containing non-digits throws, and the catch turns that into code 99.
                    this._oCC.ExpDate = new DateTime(2000 + int.Parse(Response.VaultStatusQueryResponse.VaultResponse.ExpirationDate.Substring(2, 2)), int.Parse(Response.VaultStatusQueryResponse.VaultResponse.ExpirationDate.Substring(0, 2)), 1);
                    this._oCC.MaskedCardNumber = Response.VaultStatusQueryResponse.VaultResponse.Last4;
                    this._oCC.ChargeAccountTypeID = (int)SageUtils.GetChargeMethodTypeID(Response.VaultStatusQueryResponse.VaultResponse.PaymentTypeID);
                }
            }
            catch (Exception e)
            {
                // Any exception, including a null part of the response, is reported as code 99
                // with the exception text.
                Success = 99;
                Message = e.Message;
            }
            _oCC.SetResults(Success, Message);

            return (Success == 0);
        }

        /// <summary>
        /// Vaults a raw card number passed in by the caller, using the expiry already stored on
        /// _oCC. On success, _oCC.PaymentAccountID is set to the GUID the service returns.
        /// </summary>
        public bool InitialDataTransfer(string sData)
        {
            CCPInterface.SageVault.wsVault SageVault = new CCPInterface.SageVault.wsVault();
            System.Data.DataSet dsVault = new System.Data.DataSet();
            string sMessage = "";
            int iSuccess = 0;
            SageVault.Url = _sVaultURL;
            try
            {
                // Non-digit characters are stripped before masking. "4111-1111-1111-1234" becomes
                // "4111111111111234", and the mask becomes "XXXXXXXXXXXX1234". With four digits or
                // fewer, all of them follow the twelve X's.
                sData = CleansePAN(sData);
                if (sData.Length > 4)
                    _oCC.MaskedCardNumber = "XXXXXXXXXXXX" + sData.Substring(sData.Length - 4, 4);
                else
                    _oCC.MaskedCardNumber = "XXXXXXXXXXXX" + sData;

                // The expiry is sent as two-digit month and year; March 2026 becomes "0326".
                dsVault = SageVault.INSERT_CREDIT_CARD_DATA(_sMerchantID, _sMerchantKey,
                    CleansePAN(sData), _oCC.ExpDate.ToString("MMyy"));

                sMessage = dsVault.Tables[0].Rows[0]["MESSAGE"].ToString();
                // Only the text "false", in any letter case, is treated as failure. Any other
                // SUCCESS value is taken as success and the GUID column is read.
                if (dsVault.Tables[0].Rows[0]["SUCCESS"].ToString().ToLower() == "false")
                {
                    iSuccess = 99;
                }
                else //success message
                {
                    _oCC.PaymentAccountID = dsVault.Tables[0].Rows[0]["GUID"].ToString();
                }
            }
            catch (Exception e)
            {
                sMessage = e.Message;
                iSuccess = 99;
            }
            _oCC.SetResults(iSuccess, sMessage);

            return (iSuccess == 0);
        }

        /// <summary>
        /// Keeps only the ASCII digits 0–9 in their original order; empty input gives an empty
        /// result. A null argument throws at ToCharArray.
        /// </summary>
        private string CleansePAN(string sData)
        {
            char[] caData = sData.ToCharArray();
            sData = "";
            for (int i = 0; i < caData.Length; i++)
            {
                if (caData[i] == '0' || caData[i] == '1' || caData[i] == '2' ||
                    caData[i] == '3' || caData[i] == '4' || caData[i] == '5' ||
                    caData[i] == '6' || caData[i] == '7' || caData[i] == '8' ||
                    caData[i] == '9')
                {
                    sData = sData + caData[i];
                }
            }
            return sData;
        }

        /// <summary>
        /// Removes the vault entry named by _oCC.PaymentAccountID and returns the service's own
        /// answer. This method never calls SetResults itself, and any exception simply yields
        /// false.
        /// </summary>
        public bool DeleteCard()
        {
            if (CredentialsExist())
            {
                CCPInterface.SageVault.wsVault SageVault = new CCPInterface.SageVault.wsVault();
                try
                {
                    SageVault.Url = _sVaultURL;
                    return SageVault.DELETE_DATA(_sMerchantID, _sMerchantKey, _oCC.PaymentAccountID);
                }
                catch
                {
                    return false;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Sends a RETRIEVE vault operation for the stored GUID and reports only the outcome code
        /// and message through SetResults. No card fields on _oCC are updated here.
        /// </summary>
        public bool GetCardData()
        {
            if (CredentialsExist())
            {
                string Message = "";
                int Success;
                try
                {
                    Request_v1 Request = new Request_v1();
                    Request.Application = new ApplicationType();

                    VaultOperationType VaultOp = new VaultOperationType();
                    VaultOp.Merchant = new MerchantType(this._sMerchantID, this._sMerchantKey);

                    VaultOp.VaultStorage = new VaultStorageType();
                    VaultOp.VaultStorage.GUID = this._oCC.PaymentAccountID;
                    VaultOp.VaultStorage.Service = VaultServiceType.RETRIEVE;

                    Request.VaultOperation = VaultOp;

                    // The approval check reads VaultStatusQueryResponse. If that part is absent
                    // from the reply, the resulting exception is reported as code 99.
                    Response_v1 Response = Request.GetResponse(this._sHostedPaymentsURL);

                    if (Response.VaultStatusQueryResponse.Response.ResponseIndicator == VaultTransactionResponseTypeResponseIndicator.A.ToString())
                    {
                        Success = 0;
                    }
                    else
                    {
                        Success = SageUtils.GetIntFromString(Response.VaultStatusQueryResponse.Response.ResponseCode);
                    }
                    Message = SageUtils.StringNZ(Response.VaultStatusQueryResponse.Response.ResponseMessage);
                }
                catch (Exception e)
                {
                    Success = 99;
                    Message = e.Message;
                }
                _oCC.SetResults(Success, Message);

                return (Success == 0);
            }
            else
                return false;
        }

        /// <summary>
        /// Updates only the expiry of a vaulted card, sending _oCC.ExpDate as MMyy. Other card data
        /// is not sent.
        /// </summary>
        public bool UpdateCardData()
        {
            if (CredentialsExist())
            {
                System.Data.DataSet dsVault = new System.Data.DataSet();
                string sMessage = "";
                int iSuccess = 0;

                // ACH objects return true at once, with no service call and no SetResults, so _oCC
                // keeps its previous result.
                if (this._oCC.IsACHType)
                {
                    return true;  
                }

                try
                {
                    CCPInterface.SageVault.wsVault client = new CCPInterface.SageVault.wsVault();
                    client.Url = _sVaultURL;
                    dsVault = client.UPDATE_CREDIT_CARD_EXPIRATION_DATE(_sMerchantID, _sMerchantKey, this._oCC.PaymentAccountID, this._oCC.ExpDate.ToString("MMyy"));
                    sMessage = dsVault.Tables[0].Rows[0]["MESSAGE"].ToString();
                    // As elsewhere, only a SUCCESS value of "false" marks failure; the message
                    // column is reported either way.
                    if (dsVault.Tables[0].Rows[0]["SUCCESS"].ToString().ToLower() == "false")
                        iSuccess = 99;
                }
                catch (Exception e)
                {
                    sMessage = e.Message;
                    iSuccess = 99;
                }

                _oCC.SetResults(iSuccess, sMessage);
                return (iSuccess == 0);
            }
            else
                return false;
        }
        
        public void ShowFullCardNumber()
        {
            MessageBox.Show(_frmParent, "Vault processor does not support showing full card number.",
                ME_NAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Charges the vaulted payment method identified by _oCC.PaymentAccountID for _oCC.Amount.
        /// The route is chosen only by IsACHType: ACH objects use the check vault service and cards
        /// use the bankcard vault service.
        /// </summary>
        public bool ProcessCardByPaymentAccountID()
        {
            if (CredentialsExist())
            {
                DataSet ds = null;
                string sMessage = "";
                int iSuccess;
                bool returnParam = false;
                try
                {
                    if (_oCC.IsACHType)
                    {
                        CCPInterface.SageVaultACHTrans.wsVaultVirtualCheck client = new CCPInterface.SageVaultACHTrans.wsVaultVirtualCheck();
                        client.Url = _sACHVaultTransURL;
                        // A CCD check sale that sends the originator ID and EIN from the settings.
                        // The vault GUID fills the position where ProcessACH sends routing and
                        // account numbers.
                        ds = client.VIRTUAL_CHECK_CCD_SALE(_sMerchantID, _sMerchantKey, _sOriginatorID, _sEIN, 
                            _oCC.FirstName, _oCC.MiddleInitial, _oCC.LastName, "", _oCC.Address, _oCC.City, 
                            _oCC.State, _oCC.Zip, "", "", "", _oCC.PaymentAccountID, _oCC.Amount.ToString("0.00"), "", "", "",
                            _oCC.Phone, "", "", "", "", "", "", "");
                    }
                    else
                    {
                        CCPInterface.SageVaultCCTrans.wsVaultBankcard client = new CCPInterface.SageVaultCCTrans.wsVaultBankcard();
                        client.Url = _sCCVaultTransURL;

                        ds = client.VAULT_BANKCARD_SALE(_sMerchantID, _sMerchantKey, _oCC.NameOnAccount, _oCC.Address,
                           _oCC.City, _oCC.State, _oCC.Zip, "", "", _oCC.PaymentAccountID, "", _oCC.Amount.ToString("0.00"), "", "", "",
                           _oCC.Phone, "", "", "", "", "", "", "");
                    }

                    // Approval means APPROVAL_INDICATOR is exactly "A". Otherwise the CODE column
                    // becomes the reported code, and the method returns false.
                    returnParam = (ds.Tables[0].Rows[0]["APPROVAL_INDICATOR"].ToString() == "A");

                    iSuccess = (returnParam ? 0 : SageUtils.GetIntFromString(ds.Tables[0].Rows[0]["CODE"].ToString()));

                    sMessage = ds.Tables[0].Rows[0]["MESSAGE"].ToString();
                    // Only the gateway's REFERENCE is available here, so the stored reference has
                    // an empty TID: "<TID></TID><VAN>ref</VAN>".
                    _oCC.TransactionNumber = GetTransNumber("", ds.Tables[0].Rows[0]["REFERENCE"].ToString());
                }
                catch (Exception e)
                {
                    sMessage = e.Message;
                    iSuccess = 99;
                }
                _oCC.SetResults(iSuccess, sMessage);
                // Stays false when the call throws before the approval check, matching the 99 code
                // reported in that case.
                return returnParam;
            }
            else
                return false;
        }

        /// <summary>
        /// Captures an earlier authorization as a sale, using _oCC.AuthorizationNumber and the VAN
        /// taken from _oCC.TransactionNumber. _oCC.TransactionNumber is not changed by this call.
        /// </summary>
        public bool ProcessCardByTransactionID()
        {
            if (CredentialsExist())
            {
                DataSet ds = new System.Data.DataSet();
                string sMessage = "";
                int iSuccess;
                bool returnParam = false;
                try
                {
                    CCPInterface.SageTrans.TRANSACTION_PROCESSING client = new CCPInterface.SageTrans.TRANSACTION_PROCESSING();
                    client.Url = _sTransURL;

                    // The amount is formatted with two decimals, so 12.5 is sent as "12.50". If
                    // the stored reference has no VAN, an empty string is sent.
                    ds = client.BANKCARD_PRIOR_AUTH_SALE(_sMerchantID, _sMerchantKey, _oCC.Amount.ToString("0.00"),
                        "", "", _oCC.AuthorizationNumber, GetVANFromTrans(_oCC.TransactionNumber));

                    returnParam = (ds.Tables[0].Rows[0]["APPROVAL_INDICATOR"].ToString() == "A");

                    iSuccess = (returnParam ? 0 : SageUtils.GetIntFromString(ds.Tables[0].Rows[0]["CODE"].ToString()));

                    sMessage = ds.Tables[0].Rows[0]["MESSAGE"].ToString();
                }
                catch (Exception e)
                {
                    sMessage = e.Message;
                    iSuccess = 99;
                }
                _oCC.SetResults(iSuccess, sMessage);
                return returnParam;
            }
            else
                return false;
        }

        /// <summary>
        /// One-off check sale with account and routing numbers typed by the user; nothing is
        /// vaulted. A new reference is stored in _oCC.TransactionNumber with an empty TID.
        /// </summary>
        private bool ProcessACH(string sAccountNumber, string sRoutingNumber, bool bChecking)
        {
            if (CredentialsExist())
            {
                DataSet ds = null;
                string sMessage = "";
                int iSuccess;
                bool returnParam = false;
                try
                {
                    CCPInterface.SageTrans.TRANSACTION_PROCESSING client = new CCPInterface.SageTrans.TRANSACTION_PROCESSING();
                    client.Url = _sTransURL;


                    ds = client.VIRTUAL_CHECK_CCD_SALE(_sMerchantID, _sMerchantKey, _sOriginatorID, _sEIN, 
                        _oCC.FirstName, _oCC.MiddleInitial, _oCC.LastName, "", _oCC.Address, _oCC.City, 
                        _oCC.State, _oCC.Zip, "", "", sRoutingNumber, sAccountNumber, 
                        bChecking ? "DDA" : "SAV", _oCC.Amount.ToString("0.00"), "", "", "",
                        _oCC.Phone, "", "", "", "", "", "", "");

                    returnParam = (ds.Tables[0].Rows[0]["APPROVAL_INDICATOR"].ToString() == "A");

                    iSuccess = (returnParam ? 0 : SageUtils.GetIntFromString(ds.Tables[0].Rows[0]["CODE"].ToString()));

                    sMessage = ds.Tables[0].Rows[0]["MESSAGE"].ToString();
                    _oCC.TransactionNumber = GetTransNumber("", ds.Tables[0].Rows[0]["REFERENCE"].ToString());
                }
                catch (Exception e)
                {
                    sMessage = e.Message;
                    iSuccess = 99;
                }
                _oCC.SetResults(iSuccess, sMessage);
                return returnParam;
            }
            else
                return false;
        }

        /// <summary>
        /// Charges a payment method that is not in the vault. Bank accounts go through the ACH
        /// dialog and ProcessACH. Cards go through the hosted charge page, followed by a status
        /// query on the generated GUID.
        /// </summary>
        public bool ProcessCardNoAccount()
        {
            if (CredentialsExist())
            {
                if (_oCC.IsACHType || _oCC.ChargeAccountTypeID == (int)CCProcessor.ChargeAccountType.Checking
                    || _oCC.ChargeAccountTypeID == (int)CCProcessor.ChargeAccountType.Savings)
                {
                    ACHInfo frmACH = new ACHInfo();
                    frmACH.ShowDialog(_frmParent);
                    if (frmACH.DialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        bool bReturn = ProcessACH(frmACH.txtAccountNumber.Text, frmACH.txtRoutingNumber.Text, frmACH.optChecking.Checked);
                        if (bReturn == true)
                        {
                            // After an approved check sale, the last four digits of the account
                            // number become the mask. The charge type follows the dialog choice,
                            // and ExpDate is set to the current time because accounts have no
                            // expiry.
                            string sMaskedAccountNumber = frmACH.txtAccountNumber.Text;
                            if (sMaskedAccountNumber.Length > 4)
                                sMaskedAccountNumber = sMaskedAccountNumber.Substring(sMaskedAccountNumber.Length - 4, 4);
                            _oCC.MaskedCardNumber = "XXXXXXXXXXXX" + sMaskedAccountNumber;
                            _oCC.ChargeAccountTypeID = frmACH.optChecking.Checked ? (int)CCProcessor.ChargeAccountType.Checking : (int)CCProcessor.ChargeAccountType.Savings;
                            _oCC.ExpDate = System.DateTime.Now;
                        }
                        return bReturn;
                    }
                    else
                        return false;
                }
                else
                {
                    SageFrame frmSageFrame = new SageFrame(_oCC);
                    string Guid = System.Guid.NewGuid().ToString();
                    frmSageFrame.InitForChargeCard(_sMerchantID, _sMerchantKey, _sHostedPaymentsURL, Guid);
                    frmSageFrame.ShowDialog(_frmParent);

                    // The transaction is looked up by the same GUID the hosted page was opened
                    // with, so the two must match.
                    return GetTransDataFromFrame(Guid);
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Queries the hosted-payments service for the single transaction started with sGuid. On
        /// approval, copies the card's last four digits, payment type, combined TID/VAN reference
        /// and authorization code into _oCC.
        /// </summary>
        private bool GetTransDataFromFrame(string sGuid)
        {
            string Message = "";
            int Success;
            try
            {
                Request_v1 Request = new Request_v1();
                Request.Application = new ApplicationType();
                // Exactly one query is sent, and the reply is read only at index 0.
                Request.TransactionStatusQueries = new TransactionStatusQueryType[1];
                Request.TransactionStatusQueries[0] = new TransactionStatusQueryType();
                Request.TransactionStatusQueries[0].Merchant = new MerchantType(this._sMerchantID, this._sMerchantKey);
                Request.TransactionStatusQueries[0].TransactionID = sGuid;
                Response_v1 Response = Request.GetResponse(this._sHostedPaymentsURL);
                if (Response.TransactionStatusQueryResponses[0].Response.ResponseIndicator == VaultTransactionResponseTypeResponseIndicator.A.ToString())
                {
                    Success = 0;
                }
                else
                {
                    Success = SageUtils.GetIntFromString(Response.TransactionStatusQueryResponses[0].Response.ResponseCode);
                }
                Message = SageUtils.StringNZ(Response.TransactionStatusQueryResponses[0].Response.ResponseMessage);

                if (Success == 0)
                {
                    this._oCC.MaskedCardNumber = Response.TransactionStatusQueryResponses[0].TransactionResponse.Last4;
                    this._oCC.ChargeAccountTypeID = (int)SageUtils.GetChargeMethodTypeID(Response.TransactionStatusQueryResponses[0].TransactionResponse.PaymentTypeID);
                    // Unlike direct service calls, the hosted page returns both a transaction ID
                    // and a VAN, so both parts of the stored reference are filled.
                    _oCC.TransactionNumber = GetTransNumber(Response.TransactionStatusQueryResponses[0].TransactionResponse.TransactionID,
                        Response.TransactionStatusQueryResponses[0].TransactionResponse.VANReference);
                    _oCC.AuthorizationNumber = Response.TransactionStatusQueryResponses[0].TransactionResponse.AuthCode;
                }
            }
            catch (Exception e)
            {
                Success = 99;
                Message = e.Message;
            }
            _oCC.SetResults(Success, Message);

            return (Success == 0);
        }

        /// <summary>
        /// Places an authorization-only hold on a vaulted card. Bank accounts are refused with code
        /// 99 and a cleared transaction number.
        /// </summary>
        public bool AuthorizeCardByPaymentAccountID()
        {
            if (CredentialsExist())
            {
                if (_oCC.IsACHType || _oCC.ChargeAccountTypeID == (int)CCProcessor.ChargeAccountType.Checking
                    || _oCC.ChargeAccountTypeID == (int)CCProcessor.ChargeAccountType.Savings)
                {
                    _oCC.SetResults(99, "Authorizing a charge for an ACH transaction is not supported by this vault.");
                    _oCC.TransactionNumber = "";
                    return false;  //not supported via vault
                }
                else
                {
                    DataSet ds = null;
                    string sMessage = "";
                    int iSuccess;
                    bool returnParam = false;
                    try
                    {
                        CCPInterface.SageVaultCCTrans.wsVaultBankcard client = new CCPInterface.SageVaultCCTrans.wsVaultBankcard();
                        client.Url = _sCCVaultTransURL;

                        ds = client.VAULT_BANKCARD_AUTHONLY(_sMerchantID, _sMerchantKey, _oCC.NameOnAccount, _oCC.Address,
                           _oCC.City, _oCC.State, _oCC.Zip, "", "", _oCC.PaymentAccountID, "", _oCC.Amount.ToString("0.00"), "", "", "",
                           _oCC.Phone, "", "", "", "", "", "", "");

                        returnParam = (ds.Tables[0].Rows[0]["APPROVAL_INDICATOR"].ToString() == "A");

                        iSuccess = (returnParam ? 0 : SageUtils.GetIntFromString(ds.Tables[0].Rows[0]["CODE"].ToString()));

                        sMessage = ds.Tables[0].Rows[0]["MESSAGE"].ToString();
                        // ORDER_NUMBER is stored as the authorization number, which
                        // ProcessCardByTransactionID later sends to capture this authorization.
                        _oCC.TransactionNumber = GetTransNumber("", ds.Tables[0].Rows[0]["REFERENCE"].ToString());
                        _oCC.AuthorizationNumber = ds.Tables[0].Rows[0]["ORDER_NUMBER"].ToString();
                    }
                    catch (Exception e)
                    {
                        sMessage = e.Message;
                        iSuccess = 99;
                    }
                    _oCC.SetResults(iSuccess, sMessage);
                    return returnParam;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Authorizes a card on the hosted page without vaulting it. Bank accounts are refused
        /// exactly as in AuthorizeCardByPaymentAccountID.
        /// </summary>
        public bool AuthorizeCardNoAccount()
        {
            if (CredentialsExist())
            {
                if (_oCC.IsACHType || _oCC.ChargeAccountTypeID == (int)CCProcessor.ChargeAccountType.Checking
                    || _oCC.ChargeAccountTypeID == (int)CCProcessor.ChargeAccountType.Savings)
                {
                    _oCC.SetResults(99, "Authorizing a charge for an ACH transaction is not supported by this vault.");
                    _oCC.TransactionNumber = "";
                    return false;  //not supported via vault
                }
                else
                {
                    SageFrame frmSageFrame = new SageFrame(_oCC);
                    string Guid = System.Guid.NewGuid().ToString();
                    frmSageFrame.InitForAuthCard(_sMerchantID, _sMerchantKey, _sHostedPaymentsURL, Guid);
                    frmSageFrame.ShowDialog(_frmParent);

                    return GetTransDataFromFrame(Guid);

                }
            }
            else
                return false;
        }

        /// <summary>
        /// Looks up the transaction named by the VAN in _oCC.TransactionNumber. Returns true only
        /// when exactly one row comes back and its status_code is "1". Any exception, null data set
        /// or other row count gives false.
        /// </summary>
        private bool TransactionIsInOpenBatch()
        {
            DataSet ds = new System.Data.DataSet();
            bool bReturn = false;
            try
            {
                CCPInterface.SageReporting.VTERM_REPORTING vterm_reporting = new CCPInterface.SageReporting.VTERM_REPORTING();
                vterm_reporting.Url = _sReportingURL;
                // The detail report is chosen by IsACHType, while CreditCardByTransactionID picks
                // its credit or void call by ChargeAccountTypeID.
                if (_oCC.IsACHType)
                {
                    ds = vterm_reporting.VIEW_VIRTUAL_CHECK_TRANSACTION_DETAIL(_sMerchantID, _sMerchantKey,
                        GetVANFromTrans(_oCC.TransactionNumber));
                }
                else
                {
                    ds = vterm_reporting.VIEW_BANKCARD_TRANSACTION_DETAIL(_sMerchantID, _sMerchantKey,
                        GetVANFromTrans(_oCC.TransactionNumber));
                }
                if ((ds != null) && (ds.Tables[0].Rows.Count == 1))
                    bReturn = (ds.Tables[0].Rows[0]["status_code"].ToString() == "1");
            }
            catch
            { }
            return bReturn;
        }

        /// <summary>
        /// Refunds or cancels the transaction in _oCC.TransactionNumber. If it is still in an open
        /// batch it is voided and the amount is not sent. Otherwise a credit for _oCC.Amount is
        /// issued against its VAN.
        /// </summary>
        public bool CreditCardByTransactionID()
        {
            if (CredentialsExist())
            {
                System.Data.DataSet ds = new System.Data.DataSet();
                string sMessage = "";
                int iSuccess;
                bool returnParam = false;
                try
                {
                    // A failed lookup also counts as "not in an open batch", so in that case a
                    // credit is attempted rather than a void.
                    bool bOnlineCredit = !TransactionIsInOpenBatch();
                    CCPInterface.SageTrans.TRANSACTION_PROCESSING process = new CCPInterface.SageTrans.TRANSACTION_PROCESSING();
                    process.Url = _sTransURL;
                    // The route is chosen by ChargeAccountTypeID (Checking or Savings means
                    // check), not by IsACHType.
                    if (_oCC.ChargeAccountTypeID == (int)CCProcessor.ChargeAccountType.Checking || _oCC.ChargeAccountTypeID == (int)CCProcessor.ChargeAccountType.Savings)
                    {
                        if (bOnlineCredit)
                            ds = process.VIRTUAL_CHECK_CREDIT_BY_REFERENCE(_sMerchantID, _sMerchantKey, 
                                _oCC.Amount.ToString("0.00"), GetVANFromTrans(_oCC.TransactionNumber));
                        else
                            ds = process.VIRTUAL_CHECK_VOID(_sMerchantID, _sMerchantKey, GetVANFromTrans(_oCC.TransactionNumber));
                    }
                    else
                    {
                        if (bOnlineCredit)
                            ds = process.BANKCARD_CREDIT(_sMerchantID, _sMerchantKey, _oCC.Amount.ToString("0.00"), GetVANFromTrans(_oCC.TransactionNumber));
                        else
                            ds = process.BANKCARD_VOID(_sMerchantID, _sMerchantKey, GetVANFromTrans(_oCC.TransactionNumber));
                    }

                    returnParam = (ds.Tables[0].Rows[0]["APPROVAL_INDICATOR"].ToString() == "A");

                    iSuccess = (returnParam ? 0 : SageUtils.GetIntFromString(ds.Tables[0].Rows[0]["CODE"].ToString()));

                    sMessage = ds.Tables[0].Rows[0]["MESSAGE"].ToString();
                    // The original TID is kept and only the VAN is replaced.
                    // "<TID>abc</TID><VAN>123</VAN>" with REFERENCE 456 becomes
                    // "<TID>abc</TID><VAN>456</VAN>".
                    _oCC.TransactionNumber = GetTransNumber(GetTIDFromTrans(_oCC.TransactionNumber), 
                        ds.Tables[0].Rows[0]["REFERENCE"].ToString());
                }
                catch (Exception e)
                {
                    sMessage = e.Message;
                    iSuccess = 99;
                }
                _oCC.SetResults(iSuccess, sMessage);
                return returnParam;
            }
            else
                return false;
        }

        /// <summary>
        /// Sends money back to a vaulted payment method for _oCC.Amount. As with the vault sale,
        /// the check or card route is chosen by IsACHType.
        /// </summary>
        public bool CreditCardByPaymentAccountID()
        {
            if (CredentialsExist())
            {
                DataSet ds = null;
                string sMessage = "";
                int iSuccess;
                bool returnParam = false;
                try
                {
                    if (_oCC.IsACHType)
                    {
                        CCPInterface.SageVaultACHTrans.wsVaultVirtualCheck client = new CCPInterface.SageVaultACHTrans.wsVaultVirtualCheck();
                        client.Url = _sACHVaultTransURL;
                        // Unlike the vault check sale, this call passes empty strings where the
                        // sale passes the originator ID and EIN.
                        ds = client.VIRTUAL_CHECK_CCD_CREDIT(_sMerchantID, _sMerchantKey, "", "", _oCC.FirstName,
                            _oCC.MiddleInitial, _oCC.LastName, "", _oCC.Address, _oCC.City, _oCC.State, _oCC.Zip, "", "",
                            _oCC.PaymentAccountID, _oCC.Amount.ToString("0.00"), "", "", "", _oCC.Phone, "", "", "", "", "",
                            "", "");
                    }
                    else
                    {
                        CCPInterface.SageVaultCCTrans.wsVaultBankcard client = new CCPInterface.SageVaultCCTrans.wsVaultBankcard();
                        client.Url = _sCCVaultTransURL;
                        
                        ds = client.VAULT_BANKCARD_CREDIT(_sMerchantID, _sMerchantKey, _oCC.NameOnAccount, _oCC.Address,
                           _oCC.City, _oCC.State, _oCC.Zip, "", "", _oCC.PaymentAccountID, "", _oCC.Amount.ToString("0.00"), "", "",
                           "", _oCC.Phone, "", "", "", "", "", "", "");
                    }

                    returnParam = (ds.Tables[0].Rows[0]["APPROVAL_INDICATOR"].ToString() == "A");

                    iSuccess = (returnParam ? 0 : SageUtils.GetIntFromString(ds.Tables[0].Rows[0]["CODE"].ToString()));

                    sMessage = ds.Tables[0].Rows[0]["MESSAGE"].ToString();
                    // As with the vault sale, the new reference has an empty TID.
                    _oCC.TransactionNumber = GetTransNumber("", ds.Tables[0].Rows[0]["REFERENCE"].ToString());
                }
                catch (Exception e)
                {
                    sMessage = e.Message;
                    iSuccess = 99;
                }
                _oCC.SetResults(iSuccess, sMessage);
                return returnParam;
            }
            else
                return false;
        }

        /// <summary>
        /// Always refuses, reporting code 99 with a cleared transaction number.
        /// </summary>
        public bool CreditCardNoAccount()
        {
            _oCC.SetResults(99, "Crediting an unknown card is not supported by this vault.");
            _oCC.TransactionNumber = "";
            return false;
        }

        /// <summary>
        /// A reversal is exactly a credit-or-void of the stored transaction, with the same
        /// batch-dependent choice.
        /// </summary>
        public bool ReverseCharge()
        {
            return CreditCardByTransactionID();
        }

        /// <summary>
        /// Vaults a bank account. On success, sets the charge type from the checking flag, stores
        /// the returned GUID and masks the account number to its last four digits.
        /// </summary>
        private bool AddACHAccount(string AccountNumber, string RoutingNumber, bool Checking)
        {
            DataSet dsVault = new System.Data.DataSet();
            string sMessage = "";
            int iSuccess = 0;
            try
            {
                CCPInterface.SageVault.wsVault client = new CCPInterface.SageVault.wsVault();
                client.Url = _sVaultURL;
                // Routing number comes before account number in this call, and the type is "DDA"
                // for checking or "SAV" for savings.
                dsVault = client.INSERT_VIRTUAL_CHECK_DATA(_sMerchantID, _sMerchantKey, RoutingNumber, AccountNumber, Checking ? "DDA" : "SAV");

                sMessage = dsVault.Tables[0].Rows[0]["MESSAGE"].ToString();
                // Only a SUCCESS value of "false", in any letter case, marks failure; the message
                // column is reported in both cases.
                if (dsVault.Tables[0].Rows[0]["SUCCESS"].ToString().ToLower() == "false")
                {
                    iSuccess = 99;
                }
                else //success
                {
                    _oCC.ChargeAccountTypeID = Checking ? (int)CCProcessor.ChargeAccountType.Checking : (int)CCProcessor.ChargeAccountType.Savings;
                    _oCC.PaymentAccountID = dsVault.Tables[0].Rows[0]["GUID"].ToString();
                    if (AccountNumber.Length > 4)
                        _oCC.MaskedCardNumber = "XXXXXXXXXXXX" + AccountNumber.Substring(AccountNumber.Length - 4, 4);
                    else
                        _oCC.MaskedCardNumber = "XXXXXXXXXXXX" + AccountNumber;
                }
            }
            catch (Exception e)
            {
                sMessage = e.Message;
                iSuccess = 99;
            }
            _oCC.SetResults(iSuccess, sMessage);

            return (iSuccess == 0);
        }

        /// <summary>
        /// Requires all six URLs plus the merchant ID and key to be non-empty. On failure it
        /// reports code 99 and clears _oCC.TransactionNumber, so callers returning false still
        /// leave a reason on _oCC.
        /// </summary>
        private bool CredentialsExist()
        {
            if (_sVaultURL == "" || _sCCVaultTransURL == "" || _sACHVaultTransURL == "" || 
                _sTransURL == "" || _sReportingURL == "" || _sHostedPaymentsURL == "" ||
                _sMerchantID == "" || _sMerchantKey == "")
            {
                _oCC.SetResults(99, "Settings are missing for the Sage vault.");
                _oCC.TransactionNumber = "";
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Packs both identifiers into one string so a single field can hold them. TID "9" and VAN
        /// "ABC" give "&lt;TID&gt;9&lt;/TID&gt;&lt;VAN&gt;ABC&lt;/VAN&gt;".
        /// </summary>
        private string GetTransNumber(string TID, string VAN)
        {
            return "<TID>" + TID + "</TID><VAN>" + VAN + "</VAN>";
        }

        /// <summary>
        /// For "&lt;TID&gt;9&lt;/TID&gt;&lt;VAN&gt;ABC&lt;/VAN&gt;", "&lt;VAN&gt;" starts at 12, so
        /// iStart is 17; "&lt;/VAN&gt;" is at 20, so the result is Substring(17, 3) = "ABC". A
        /// missing tag makes IndexOf return -1, so iStart is 4 and the check fails. An empty
        /// "&lt;VAN&gt;&lt;/VAN&gt;" gives iEnd equal to iStart. Both cases return an empty string.
        /// </summary>
        private string GetVANFromTrans(string Trans)
        {
            int iStart = Trans.IndexOf("<VAN>") + 5;
            int iEnd = Trans.IndexOf("</VAN>");
            if (iStart >= 5 && iEnd > iStart) return Trans.Substring(iStart, iEnd - iStart);
            else return "";
        }

        /// <summary>
        /// Same extraction as GetVANFromTrans, for the TID part. References built by direct service
        /// calls have an empty TID, so this returns an empty string for them.
        /// </summary>
        private string GetTIDFromTrans(string Trans)
        {
            int iStart = Trans.IndexOf("<TID>") + 5;
            int iEnd = Trans.IndexOf("</TID>");
            if (iStart >= 5 && iEnd > iStart) return Trans.Substring(iStart, iEnd - iStart);
            else return "";
        }
    }
}
