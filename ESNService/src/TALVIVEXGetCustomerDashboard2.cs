/*
 * Defines serializable data holders for a customer dashboard result: an outer list of result
 * records, each carrying three nested lists (customer info rows, charge accounts and authorized
 * charges) plus status text and an optional key/value list. Every property is a plain read or
 * write of its backing field with no validation, so whatever is assigned, null included, is stored
 * as is. Nested lists start as empty instances, strings as string.Empty and numbers at zero, while
 * each AdditionalParameters list starts null. Because the nested lists exist from construction,
 * items can be added to a new record's lists without assigning them first.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Adds no members of its own, so it behaves exactly as
    /// List&lt;talviVexGetCustomerDashboard2&gt;: insertion order is kept, and duplicates and null
    /// entries are accepted.
    /// </summary>
    [Serializable]
    public class TALVIVEXGetCustomerDashboard2 : List<talviVexGetCustomerDashboard2>
    {

    }

    /// <summary>
    /// One dashboard result record, holding three collections, status text and extra parameters.
    /// </summary>
    [Serializable]
    public class talviVexGetCustomerDashboard2
    {
        /// <summary>
        /// Created here so that CustomerInfoArray, ChargeAccountArray and AuthorizedChargeArray
        /// return empty lists rather than null on a new record. Assigning null through a setter
        /// replaces the instance, and later reads then return null.
        /// </summary>
        private TALVIVEXDashboardCustomerInfoArray2 _customerInfoArray = new TALVIVEXDashboardCustomerInfoArray2();

        private TALVIVEXDashboardChargeAccountArray2 _chargeAccountArray = new TALVIVEXDashboardChargeAccountArray2();

        private TALVIVEXDashboardAuthorizedChargeArray2 _authorizedChargeArray = new TALVIVEXDashboardAuthorizedChargeArray2();

        /// <summary>
        /// Unlike the three arrays above, this stays null until assigned, so code reading
        /// AdditionalParameters must handle null before enumerating it or adding to it.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        /// <summary>
        /// The getter hands out the stored list itself, so adding to the returned list changes this
        /// record's contents.
        /// </summary>
        public TALVIVEXDashboardCustomerInfoArray2 CustomerInfoArray
        {
            get { return _customerInfoArray; }
            set { _customerInfoArray = value; }
        }

        public TALVIVEXDashboardChargeAccountArray2 ChargeAccountArray
        {
            get { return _chargeAccountArray; }
            set { _chargeAccountArray = value; }
        }

        public TALVIVEXDashboardAuthorizedChargeArray2 AuthorizedChargeArray
        {
            get { return _authorizedChargeArray; }
            set { _authorizedChargeArray = value; }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// Defaults to string.Empty, so Status reads as an empty string, not null, on a record
        /// whose status was never set; StatusDescription below starts the same way.
        /// </summary>
        private string _status = string.Empty;

        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
        private string _statusDescription = string.Empty;

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

    }

    [Serializable]
    public class TALVIVEXDashboardCustomerInfoArray2 : List<talviVexDashboardCustomerInfoArray2>
    {

    }

    /// <summary>
    /// Holds one customer's credit figures, text codes and counts of open calls. Numeric fields
    /// default to zero and string fields to string.Empty.
    /// </summary>
    [Serializable]
    public class talviVexDashboardCustomerInfoArray2
    {
        /// <summary>
        /// CreditLimit and CreditBalance are independent values. The class computes nothing from
        /// them and does not compare the balance against the limit.
        /// </summary>
        private double _creditLimit;
        private double _creditBalance;

        private string _creditStatus = string.Empty;

        private string _terms = string.Empty;

        private string _callStatus = string.Empty;

        private string _onHoldCode = string.Empty;

        /// <summary>
        /// Starts at 0, like every int field below. Nothing ties it to the bucket counts from
        /// OpenCallsUnder31 through OpenCallsOver4Hours, so a total of 5 alongside an
        /// OpenCallsUnder31 of 7 is stored without complaint, and negative counts are kept as
        /// given.
        /// </summary>
        private int _totalOpenCalls;

        private int _openCallsUnder31;

        private int _openCallsOver30;

        private int _openCallsOver60;

        private int _openCallsOver90;

        private int _openCallsOver120;

        private int _openCallsUnder1Hour;

        private int _openCallsUnder2Hours;

        private int _openCallsUnder3Hours;

        private int _openCallsUnder4Hours;

        private int _openCallsOver4Hours;

        /// <summary>
        /// Null until assigned, as on the result record.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        public double CreditLimit
        {
            get { return _creditLimit; }
            set { _creditLimit = value; }
        }

        public double CreditBalance
        {
            get { return _creditBalance; }
            set { _creditBalance = value; }
        }

        public string CreditStatus
        {
            get { return _creditStatus; }
            set { _creditStatus = value; }
        }

        public string Terms
        {
            get { return _terms; }
            set { _terms = value; }
        }

        public string CallStatus
        {
            get { return _callStatus; }
            set { _callStatus = value; }
        }

        public string OnHoldCode
        {
            get { return _onHoldCode; }
            set { _onHoldCode = value; }
        }

        public int TotalOpenCalls
        {
            get { return _totalOpenCalls; }
            set { _totalOpenCalls = value; }
        }

        public int OpenCallsUnder31
        {
            get { return _openCallsUnder31; }
            set { _openCallsUnder31 = value; }
        }

        public int OpenCallsOver30
        {
            get { return _openCallsOver30; }
            set { _openCallsOver30 = value; }
        }

        public int OpenCallsOver60
        {
            get { return _openCallsOver60; }
            set { _openCallsOver60 = value; }
        }

        public int OpenCallsOver90
        {
            get { return _openCallsOver90; }
            set { _openCallsOver90 = value; }
        }

        public int OpenCallsOver120
        {
            get { return _openCallsOver120; }
            set { _openCallsOver120 = value; }
        }

        public int OpenCallsUnder1Hour
        {
            get { return _openCallsUnder1Hour; }
            set { _openCallsUnder1Hour = value; }
        }

        public int OpenCallsUnder2Hours
        {
            get { return _openCallsUnder2Hours; }
            set { _openCallsUnder2Hours = value; }
        }

        public int OpenCallsUnder3Hours
        {
            get { return _openCallsUnder3Hours; }
            set { _openCallsUnder3Hours = value; }
        }

        public int OpenCallsUnder4Hours
        {
            get { return _openCallsUnder4Hours; }
            set { _openCallsUnder4Hours = value; }
        }

        public int OpenCallsOver4Hours
        {
            get { return _openCallsOver4Hours; }
            set { _openCallsOver4Hours = value; }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

    /// <summary>
    /// A plain List&lt;talviVexDashboardChargeAccountArray2&gt; with no added behavior. The result
    /// record creates one empty instance per record.
    /// </summary>
    [Serializable]
    public class TALVIVEXDashboardChargeAccountArray2 : List<talviVexDashboardChargeAccountArray2>
    {

    }

    /// <summary>
    /// One charge account row; its address, contact and account fields are all strings that start
    /// as string.Empty.
    /// </summary>
    [Serializable]
    public class talviVexDashboardChargeAccountArray2
    {
        /// <summary>
        /// Defaults to 0, so a row whose ID was never set cannot be told apart from one given an ID
        /// of 0.
        /// </summary>
        private int _chargeAccountID;

        private string _chargeAccountType = string.Empty;

        private int _chargeAccountTypeID;

        private string _accountNumber = string.Empty;

        private string _nameOnAccount = string.Empty;

        private string _address = string.Empty;

        private string _city = string.Empty;

        private string _state = string.Empty;

        private string _zip = string.Empty;

        private string _phone = string.Empty;

        /// <summary>
        /// A string rather than a number, so no parsing or range check applies to it.
        /// </summary>
        private string _bnPaymentAccountID = string.Empty;

        private List<KeyValuePair<string, string>> _additionalParameters;

        public int ChargeAccountID
        {
            get { return _chargeAccountID; }
            set { _chargeAccountID = value; }
        }

        /// <summary>
        /// Kept separately from ChargeAccountTypeID. The class does not keep the text and the
        /// number in step, so each must be set on its own.
        /// </summary>
        public string ChargeAccountType
        {
            get { return _chargeAccountType; }
            set { _chargeAccountType = value; }
        }


        public int ChargeAccountTypeID
        {
            get { return _chargeAccountTypeID; }
            set { _chargeAccountTypeID = value; }
        }

        public string AccountNumber
        {
            get { return _accountNumber; }
            set { _accountNumber = value; }
        }

        public string NameOnAccount
        {
            get { return _nameOnAccount; }
            set { _nameOnAccount = value; }
        }

        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        public string City
        {
            get { return _city; }
            set { _city = value; }
        }

        public string State
        {
            get { return _state; }
            set { _state = value; }
        }

        public string Zip
        {
            get { return _zip; }
            set { _zip = value; }
        }

        public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }

        public string BnPaymentAccountID
        {
            get { return _bnPaymentAccountID; }
            set { _bnPaymentAccountID = value; }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

    /// <summary>
    /// A plain List&lt;talviVexDashboardAuthorizedChargeArray2&gt; with no added behavior; the
    /// result record creates one empty instance per record.
    /// </summary>
    [Serializable]
    public class TALVIVEXDashboardAuthorizedChargeArray2 : List<talviVexDashboardAuthorizedChargeArray2>
    {

    }

    /// <summary>
    /// One authorized charge row. AuthorizedAmount is a double that starts at 0.0, and the card and
    /// name fields are strings that start empty and are returned exactly as assigned.
    /// </summary>
    [Serializable]
    public class talviVexDashboardAuthorizedChargeArray2
    {
        private int _authorizedPaymentID;

        private double _authorizedAmount;

        private string _cardType = string.Empty;

        /// <summary>
        /// No formatting or length rule is applied here; the getter returns the same string the
        /// setter received.
        /// </summary>
        private string _cardNumber = string.Empty;

        private string _nameOnAccount = string.Empty;

        private List<KeyValuePair<string, string>> _additionalParameters;

        public int AuthorizedPaymentID
        {
            get { return _authorizedPaymentID; }
            set { _authorizedPaymentID = value; }
        }

        public double AuthorizedAmount
        {
            get { return _authorizedAmount; }
            set { _authorizedAmount = value; }
        }

        public string CardType
        {
            get { return _cardType; }
            set { _cardType = value; }
        }

        public string CardNumber
        {
            get { return _cardNumber; }
            set { _cardNumber = value; }
        }

        public string NameOnAccount
        {
            get { return _nameOnAccount; }
            set { _nameOnAccount = value; }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

    }


}
