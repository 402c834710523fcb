/*
 * Declares a status-only reply for storing a card authorization and a flat record for one charge
 * account. Both are [Serializable] carriers with no behavior, whose text fields start empty and
 * whose ints start at zero.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Carries only Status and StatusDescription; no other detail of the stored authorization comes
    /// back in it.
    /// </summary>
    [Serializable]
    public class talviVexInsertCCAuthorization
    {
        private string _status = string.Empty;
        public string Status { get { return _status; } set { _status = value; } }
        private string _statusDescription = string.Empty;
        public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
    }

    /// <summary>
    /// One charge account on file for the customer.
    /// </summary>
    [Serializable]
    public class talviVexDashboardChargeAccountArray
    {
        /// <summary>
        /// ChargeAccountID and ChargeAccountTypeID are int and default to 0, so 0 is what an unset
        /// record reports. ChargeAccountType holds the matching text and is kept separately.
        /// </summary>
        private int _chargeAccountID;
        public int ChargeAccountID { get { return _chargeAccountID; } set { _chargeAccountID = value; } }
        private string _chargeAccountType = string.Empty;
        public string ChargeAccountType { get { return _chargeAccountType; } set { _chargeAccountType = value; } }
        private int _chargeAccountTypeID;
        public int ChargeAccountTypeID { get { return _chargeAccountTypeID; } set { _chargeAccountTypeID = value; } }
        /// <summary>
        /// AccountNumber is stored as a string, so leading zeros and separators pass through
        /// unchanged.
        /// </summary>
        private string _accountNumber = string.Empty;
        public string AccountNumber { get { return _accountNumber; } set { _accountNumber = value; } }
        private string _nameOnAccount = string.Empty;
        public string NameOnAccount { get { return _nameOnAccount; } set { _nameOnAccount = value; } }
        private string _address = string.Empty;
        public string Address { get { return _address; } set { _address = value; } }
        private string _city = string.Empty;
        public string City { get { return _city; } set { _city = value; } }
        private string _state = string.Empty;
        public string State { get { return _state; } set { _state = value; } }
        private string _zip = string.Empty;
        public string Zip { get { return _zip; } set { _zip = value; } }
        private string _phone = string.Empty;
        public string Phone { get { return _phone; } set { _phone = value; } }
        /// <summary>
        /// BnPaymentAccountID is text, not int like the other IDs here, and starts empty.
        /// </summary>
        private string _bnPaymentAccountID = string.Empty;
        public string BnPaymentAccountID { get { return _bnPaymentAccountID; } set { _bnPaymentAccountID = value; } }
    }
}
