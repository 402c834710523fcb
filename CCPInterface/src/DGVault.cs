/*
 * Simulates a card-vault back end behind the IVaultSystem interface without contacting any
 * external service. Each operation shows a prompt through the parent window and, depending on the
 * answer, writes random values or a fixed result into the shared CCObject. Callers read outcomes
 * from that object, such as the result code, transaction and authorization numbers, expiry date,
 * masked number and account type, rather than from the returned bool alone. All state lives in
 * that one object plus a per-instance Random, so successive calls overwrite each other's values.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace CCPInterface
{
    /// <summary>
    /// The attribute keeps this class out of any COM type export for the assembly.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    class DGVault : IVaultSystem
    {
        /// <summary>
        /// Card object handed in by the caller; every card operation reads or overwrites its
        /// properties, so the caller sees results through its own reference.
        /// </summary>
        private CCObject _oCC;
        /// <summary>
        /// Owner window for every dialog this class opens.
        /// </summary>
        private IWin32Window _frmParent;
        /// <summary>
        /// Vault name inserted into each prompt so the dialogs identify which vault produced them.
        /// </summary>
        private string ME_NAME = "DGVault";
        Msgbox _MsgBox = new Msgbox();
        /// <summary>
        /// One generator per instance supplies all account, transaction and authorization numbers,
        /// dates and account types.
        /// </summary>
        private Random rand = new Random();

        /// <summary>
        /// Stores the caller's card object and window; the assignments copy references, so later
        /// writes to _oCC change the caller's object.
        /// </summary>
        public DGVault(ref CCObject oCC, ref IWin32Window frm)
        {
            this._oCC = oCC;
            this._frmParent = frm;
        }
        /// <summary>
        /// Leaves _oCC and _frmParent null, so any method that touches the card object throws
        /// NullReferenceException on an instance built this way.
        /// </summary>
        public DGVault()
        {
        }



        /// <summary>
        /// Accepts a connection and company ID but reads nothing, so no settings are loaded.
        /// </summary>
        public void GetSettings(
            SqlConnection con,
            string sCompanyID)
        {
        }



        /// <summary>
        /// Ignores the connection and company ID, shows a fixed notice and reports success
        /// unconditionally.
        /// </summary>
        public bool ShowSettings(
            SqlConnection con,
            string sCompanyID)
        {
            MessageBox.Show(_frmParent,
                 "Load and Show " + ME_NAME + " configuration here.", ME_NAME,
                 MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            return true;
        }



        /// <summary>
        /// Prompts for card entry; only an enmSucceed answer fills the card, and any other answer
        /// clears the account ID, masked number and expiry so no earlier card lingers.
        /// </summary>
        public bool EnterCard()
        {
            if (Msgbox.mbResults.enmSucceed == _MsgBox.Show(_frmParent, false, " pretend you enter a card number into " + ME_NAME + " here." ))
            {
                // Next excludes its upper bound, so the ID ranges from 11111 to 99999998, which
                // gives five to eight digits.
                this._oCC.PaymentAccountID = rand.Next(11111, 99999999).ToString();
                // Year is drawn from 2010–2019 and month from 1–12, with the day pinned to 1, so
                // the date is always valid; for example, Next values 2015 and 7 yield 1 July 2015.
                this._oCC.ExpDate = new DateTime( rand.Next( 2010, 2020 ), rand.Next( 1, 13 ), 1 );
                // Next(1000, 9999) returns 1000–9998, so the masked number always ends in exactly
                // four digits after twelve X characters.
                this._oCC.MaskedCardNumber = "XXXXXXXXXXXX" + rand.Next(1000,9999);
                return true;
            }

            this._oCC.PaymentAccountID = "";
            // DateTime.MinValue marks the expiry as unset.
            this._oCC.ExpDate = DateTime.MinValue;
            this._oCC.MaskedCardNumber = "";
            return false;
        }




        /// <summary>
        /// Assigns a new random account ID and builds the masked number from the supplied text; a
        /// null sData throws when its Length is read.
        /// </summary>
        public bool InitialDataTransfer(string sData)
        {
            this._oCC.PaymentAccountID = rand.Next(11111, 99999999).ToString();
            
            // Keeps only the last four characters, so "ABCDEFGH" becomes "XXXXXXXXXXXXEFGH";
            // shorter input such as "123" or "" is stored unmasked as is.
            if (sData.Length >= 4)
            {
                this._oCC.MaskedCardNumber = "XXXXXXXXXXXX" + sData.Substring(sData.Length - 4);
            }
            else
            {
                this._oCC.MaskedCardNumber = sData;
            }
            
            return true;
        }

        /// <summary>
        /// Deletion succeeds only if the prompt returns enmSucceed; the card object itself is left
        /// unchanged either way.
        /// </summary>
        public bool DeleteCard()
        {
            return (Msgbox.mbResults.enmSucceed == _MsgBox.Show(_frmParent, false, "pretend to delete card from " + ME_NAME + ": " + this._oCC.MaskedCardNumber));
        }


        /// <summary>
        /// The prompt's return value is ignored, so this always reports success and replaces the
        /// expiry, masked number and account type.
        /// </summary>
        public bool GetCardData()
        {
            _MsgBox.Show( _frmParent, true, "Getting Card Data.");

            this._oCC.ExpDate = new DateTime( rand.Next( 2010, 2020 ), rand.Next( 1, 13 ), 1 );
            this._oCC.MaskedCardNumber = "XXXXXXXXXXXX" + rand.Next( 1000, 9999 );
            // Account type is drawn from 1 to 5 because the upper bound is excluded.
            this._oCC.ChargeAccountTypeID = rand.Next(1,6);
            return true;
        }

        /// <summary>
        /// Shows a notice and returns true without changing the card object.
        /// </summary>
        public bool UpdateCardData()
        {
            _MsgBox.Show(_frmParent, true, "Updating Card Data.");
            return true;
        }



        /// <summary>
        /// Only displays a message; no card number is read or revealed.
        /// </summary>
        public void ShowFullCardNumber()
        {
            MessageBox.Show(_frmParent,
                "Showing Full Card number.", ME_NAME,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }




        /// <summary>
        /// On enmSucceed, sets result code 0 with "Approved" and refreshes the transaction number,
        /// expiry, masked number and account type.
        /// </summary>
        public bool ProcessCardByPaymentAccountID()
        {
            if (Msgbox.mbResults.enmSucceed == _MsgBox.Show(_frmParent, false, "Process card via " + ME_NAME + " by PaymentAccountID."))
            {
                this._oCC.SetResults(0, "Approved");
                this._oCC.TransactionNumber = rand.Next(11111, 99999999).ToString();
                this._oCC.ExpDate = new DateTime( rand.Next( 2010, 2020 ), rand.Next( 1, 13 ), 1 );
                this._oCC.MaskedCardNumber = "XXXXXXXXXXXX" + rand.Next( 1000, 9999 );
                this._oCC.ChargeAccountTypeID = rand.Next(1,6);
                return true;
            }

            // On any other answer, sets result code 99 and still issues a new transaction number,
            // while the expiry, mask and account type keep their previous values.
            this._oCC.SetResults(99, "Something bad happened");
            this._oCC.TransactionNumber = rand.Next(11111, 99999999).ToString();
            return false;
        }




        /// <summary>
        /// Same flow and outputs as the PaymentAccountID variant; only the prompt text differs.
        /// </summary>
        public bool ProcessCardByTransactionID()
        {
            if (Msgbox.mbResults.enmSucceed == _MsgBox.Show(_frmParent, false, "Process card via " + ME_NAME + " by TransactionID."))
            {
                this._oCC.SetResults( 0, "Approved" );
                this._oCC.TransactionNumber = rand.Next(11111, 99999999).ToString();
                this._oCC.ExpDate = new DateTime( rand.Next( 2010, 2020 ), rand.Next( 1, 13 ), 1 );
                this._oCC.MaskedCardNumber = "XXXXXXXXXXXX" + rand.Next( 1000, 9999 );
                this._oCC.ChargeAccountTypeID = rand.Next(1,6);
                return true;
            }

            this._oCC.SetResults(99, "Something bad happened");
            this._oCC.TransactionNumber = rand.Next(11111, 99999999).ToString();
            return false;
        }






        /// <summary>
        /// Same approve and decline outputs as the other charge methods, shown under a prompt that
        /// describes asking for the number on screen.
        /// </summary>
        public bool ProcessCardNoAccount()
        {
            if (Msgbox.mbResults.enmSucceed == _MsgBox.Show(_frmParent, false, "Process card via " + ME_NAME + " with no account number. A screen would pop up here hosting something that asks for the cc number."))
            {
                this._oCC.SetResults(0, "Approved");
                this._oCC.TransactionNumber = rand.Next(11111, 99999999).ToString();
                this._oCC.ExpDate = new DateTime( rand.Next( 2010, 2020 ), rand.Next( 1, 13 ), 1 );
                this._oCC.MaskedCardNumber = "XXXXXXXXXXXX" + rand.Next( 1000, 9999 );
                this._oCC.ChargeAccountTypeID = rand.Next(1,6);
                return true;
            }

            this._oCC.SetResults(99, "Something bad happened");
            this._oCC.TransactionNumber = rand.Next(11111, 99999999).ToString();
            return false;
        }




        /// <summary>
        /// Unlike the charge methods, approval also issues an authorization number, drawn before
        /// the transaction number from the same generator.
        /// </summary>
        public bool AuthorizeCardByPaymentAccountID()
        {
            if (Msgbox.mbResults.enmSucceed == _MsgBox.Show(_frmParent, false, "Authorize card via " + ME_NAME + " by PaymentAccountID."))
            {
                this._oCC.SetResults(0, "Approved");
                this._oCC.AuthorizationNumber = rand.Next(11111, 99999999).ToString();
                this._oCC.TransactionNumber = rand.Next(11111, 99999999).ToString();
                this._oCC.ExpDate = new DateTime( rand.Next( 2010, 2020 ), rand.Next( 1, 13 ), 1 );
                this._oCC.MaskedCardNumber = "XXXXXXXXXXXX" + rand.Next( 1000, 9999 );
                this._oCC.ChargeAccountTypeID = rand.Next(1, 6);
                return true;
            }

            // Decline clears the authorization number so a stale one from an earlier approval
            // cannot be read as valid.
            this._oCC.SetResults(99, "Something bad happened");
            this._oCC.TransactionNumber = rand.Next(11111, 99999999).ToString();
            this._oCC.AuthorizationNumber = "";
            return false;
        }




        /// <summary>
        /// Mirrors AuthorizeCardByPaymentAccountID: approval fills both authorization and
        /// transaction numbers, and decline empties the authorization number.
        /// </summary>
        public bool AuthorizeCardNoAccount()
        {
            
            if (Msgbox.mbResults.enmSucceed == _MsgBox.Show(_frmParent, false, "Authorize card via " + ME_NAME + " with no account number.  A screen would pop up here hosting something that asks for the cc number."))
            {
                this._oCC.SetResults(0, "Approved");
                this._oCC.AuthorizationNumber = rand.Next(11111, 99999999).ToString();
                this._oCC.TransactionNumber = rand.Next(11111, 99999999).ToString();
                this._oCC.ExpDate = new DateTime( rand.Next( 2010, 2020 ), rand.Next( 1, 13 ), 1 );
                this._oCC.MaskedCardNumber = "XXXXXXXXXXXX" + rand.Next( 1000, 9999 );
                this._oCC.ChargeAccountTypeID = rand.Next(1, 6);
                return true;
            }

            this._oCC.SetResults(99, "Something bad happened");
            this._oCC.TransactionNumber = rand.Next(11111, 99999999).ToString();
            this._oCC.AuthorizationNumber = "";
            return false;
        }
        
        
        
        
        /// <summary>
        /// Crediting by transaction ID leaves AuthorizationNumber untouched on both paths, so it
        /// keeps whatever an earlier call set.
        /// </summary>
        public bool CreditCardByTransactionID()
        {
            if (Msgbox.mbResults.enmSucceed == _MsgBox.Show(_frmParent, false, "Credit a card via " + ME_NAME + " by TransactionID."))
            {
                this._oCC.SetResults(0, "Approved");
                this._oCC.TransactionNumber = rand.Next(11111, 99999999).ToString();
                this._oCC.ExpDate = new DateTime( rand.Next( 2010, 2020 ), rand.Next( 1, 13 ), 1 );
                this._oCC.MaskedCardNumber = "XXXXXXXXXXXX" + rand.Next( 1000, 9999 );
                this._oCC.ChargeAccountTypeID = rand.Next(1, 6);
                return true;
            }

            this._oCC.SetResults(99, "Something bad happened");
            this._oCC.TransactionNumber = rand.Next(11111, 99999999).ToString();
            return false;
        }




        /// <summary>
        /// Same outputs as CreditCardByTransactionID, under a different prompt.
        /// </summary>
        public bool CreditCardByPaymentAccountID()
        {
            if (Msgbox.mbResults.enmSucceed == _MsgBox.Show(_frmParent, false, "Credit a card via " + ME_NAME + " by PaymentAccountID."))
            {
                this._oCC.SetResults(0, "Approved");
                this._oCC.TransactionNumber = rand.Next(11111, 99999999).ToString();
                this._oCC.ExpDate = new DateTime( rand.Next( 2010, 2020 ), rand.Next( 1, 13 ), 1 );
                this._oCC.MaskedCardNumber = "XXXXXXXXXXXX" + rand.Next( 1000, 9999 );
                this._oCC.ChargeAccountTypeID = rand.Next(1, 6);
                return true;
            }

            this._oCC.SetResults(99, "Something bad happened");
            this._oCC.TransactionNumber = rand.Next(11111, 99999999).ToString();
            return false;
        }




        /// <summary>
        /// This credit variant, unlike the other two, also sets an authorization number on approval
        /// and clears it on decline.
        /// </summary>
        public bool CreditCardNoAccount()
        {
            if (Msgbox.mbResults.enmSucceed == _MsgBox.Show(_frmParent, false, "Credit a card via " + ME_NAME + " by TransactionID.  With no account number.  A screen would pop up here hosting something that asks for the cc number."))
            {
                this._oCC.SetResults(0, "Approved");
                this._oCC.AuthorizationNumber = rand.Next(11111, 99999999).ToString();
                this._oCC.TransactionNumber = rand.Next(11111, 99999999).ToString();
                this._oCC.ExpDate = new DateTime(rand.Next(2010, 2020), rand.Next(1, 13), 1);
                this._oCC.MaskedCardNumber = "XXXXXXXXXXXX" + rand.Next( 1000, 9999 );
                this._oCC.ChargeAccountTypeID = rand.Next(1, 6);
                return true;
            }

            // Code 99 signals the decline; a fresh transaction number is written even here.
            this._oCC.SetResults(99, "Something bad happened");
            this._oCC.AuthorizationNumber = "";
            this._oCC.TransactionNumber = rand.Next(11111, 99999999).ToString();
            return false;
        }



        /// <summary>
        /// Reversal follows the charge pattern: code 0 with refreshed card fields on enmSucceed,
        /// otherwise code 99 with only a new transaction number.
        /// </summary>
        public bool ReverseCharge()
        {
            if (Msgbox.mbResults.enmSucceed == _MsgBox.Show(_frmParent, false, "reverse charge via " + ME_NAME + " by TransactionID."))
            {
                this._oCC.SetResults(0, "Approved");
                this._oCC.TransactionNumber = rand.Next(11111, 99999999).ToString();
                this._oCC.ExpDate = new DateTime( rand.Next( 2010, 2020 ), rand.Next( 1, 13 ), 1 );
                this._oCC.MaskedCardNumber = "XXXXXXXXXXXX" + rand.Next( 1000, 9999 );
                this._oCC.ChargeAccountTypeID = rand.Next(1, 6);
                return true;
            }

            this._oCC.SetResults(99, "Something bad happened");
            this._oCC.TransactionNumber = rand.Next(11111, 99999999).ToString();
            return false;
        }
    }
}
