/*
 * Declares more serializable data holders for equipment calls, card authorizations, a customer
 * dashboard, contracts, contract equipment and file settings. Each is either a named List<T>
 * subclass or a record of private fields behind plain get/set properties. Properties neither
 * validate nor copy, so assigned references, null included, are shared with the caller. Most
 * sub-lists start as empty instances, but talviVexGetContract.Details and every
 * AdditionalParameters start null. Several records repeat one layout as separate types, such as
 * the last-call and open-call pair and the two status-only records.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{

    #region priviLix Arrays
    #region Nested type: talviVexGetEquipmentLastCall
    /// <summary>
    /// One call record. Its Status is a plain string with no StatusDescription beside it, unlike
    /// the result records below. CallType and Description are free text with no fixed set of values
    /// in this class.
    /// </summary>
    [Serializable()]
    public class talviVexGetEquipmentLastCall
    {
        #region Private members
        /// <summary>
        /// Null until assigned, so calling AdditionalParameters.Add on a new record throws
        /// NullReferenceException until a list is set.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion
        #region Properties
        /// <summary>
        /// These accessors read and write fields declared at the end of the class. None of them
        /// checks its value, so null can be stored in any string property.
        /// </summary>
        public string CallNumber
        {
            get
            {
                return _CallNumber;
            }
            set
            {
                this._CallNumber = value;
            }
        }

        public DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                this._Date = value;
            }
        }

        public string Status
        {
            get
            {
                return _Status;
            }
            set
            {
                this._Status = value;
            }
        }

        public string CallType
        {
            get
            {
                return _CallType;
            }
            set
            {
                this._CallType = value;
            }
        }

        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                this._Description = value;
            }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            set
            {
                _additionalParameters = value;
            }
            get
            {
                return _additionalParameters;
            }
        }
        /// <summary>
        /// Field initializers run before any constructor body wherever they sit in the class, so
        /// placing these after the properties changes nothing. The strings read empty and Date
        /// reads DateTime.MinValue from construction on.
        /// </summary>
        private string _CallNumber = string.Empty;
        /// <summary>
        /// DateTime.MinValue equals default(DateTime), so this gives the same value as leaving the
        /// field bare, as talviVexNoteDetailsArray does with its date. A check of Date ==
        /// DateTime.MinValue catches both.
        /// </summary>
        private DateTime _Date = DateTime.MinValue;
        private string _Status = string.Empty;
        private string _CallType = string.Empty;
        private string _Description = string.Empty;
        #endregion
    }
    #endregion
    #region Nested type: TALVIVEXGetEquipmentOpenCallArray

    /// <summary>
    /// Its elements are talviVexGetEquipmentOpenCall, not talviVexGetEquipmentLastCall. Even though
    /// their fields match, neither type can be placed in the other's list.
    /// </summary>
    [Serializable()]
    public class TALVIVEXGetEquipmentOpenCallArray : List<talviVexGetEquipmentOpenCall> { }
    #endregion
    #region Nested type: talviVexGetEquipmentOpenCall

    /// <summary>
    /// Same fields and defaults as talviVexGetEquipmentLastCall, but kept as a separate type. A
    /// change made to one is not carried over to the other.
    /// </summary>
    [Serializable()]
    public class talviVexGetEquipmentOpenCall
    {
        #region Private members
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion
        #region Properties
        /// <summary>
        /// Same pattern as the last-call record's properties: a null or empty CallNumber is stored
        /// as given.
        /// </summary>
        public string CallNumber
        {
            get
            {
                return _CallNumber;
            }
            set
            {
                this._CallNumber = value;
            }
        }

        public DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                this._Date = value;
            }
        }

        public string Status
        {
            get
            {
                return _Status;
            }
            set
            {
                this._Status = value;
            }
        }

        public string CallType
        {
            get
            {
                return _CallType;
            }
            set
            {
                this._CallType = value;
            }
        }

        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                this._Description = value;
            }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            set
            {
                _additionalParameters = value;
            }
            get
            {
                return _additionalParameters;
            }
        }
        /// <summary>
        /// Same defaults as the last-call record: empty strings and DateTime.MinValue, set before
        /// any constructor runs.
        /// </summary>
        private string _CallNumber = string.Empty;
        private DateTime _Date = DateTime.MinValue;
        private string _Status = string.Empty;
        private string _CallType = string.Empty;
        private string _Description = string.Empty;
        #endregion
    }
    #endregion
    #region Nested type: TALVIVEXInsertCCAuthorization

    /// <summary>
    /// A named list type for talviVexInsertCCAuthorization records. The element type is declared
    /// elsewhere.
    /// </summary>
    [Serializable()]
    public class TALVIVEXInsertCCAuthorization : List<talviVexInsertCCAuthorization> { }
    #endregion
    #region Nested type: TALVIVEXGetCustomerDashboard

    /// <summary>
    /// Each element is a whole dashboard result, so one item already carries three sub-lists and
    /// its own status.
    /// </summary>
    [Serializable()]
    public class TALVIVEXGetCustomerDashboard : List<talviVexGetCustomerDashboard> { }
    #endregion
    #region Nested type: talviVexGetCustomerDashboard

    /// <summary>
    /// Dashboard result. Its three sub-lists start as empty instances, so a caller can fill
    /// customer info, charge accounts and authorized charges in any order without null checks.
    /// </summary>
    [Serializable()]
    public class talviVexGetCustomerDashboard
    {
        #region Private members
        /// <summary>
        /// These lists are created with the record, so an empty list, not null, means no items were
        /// added.
        /// </summary>
        private TALVIVEXDashboardCustomerInfoArray _customerInfoArray = new TALVIVEXDashboardCustomerInfoArray();
        private TALVIVEXDashboardChargeAccountArray _chargeAccountArray = new TALVIVEXDashboardChargeAccountArray();
        private TALVIVEXDashboardAuthorizedChargeArray _authorizedChargeArray = new TALVIVEXDashboardAuthorizedChargeArray();
        /// <summary>
        /// Both status strings start empty, so a record whose status was never set reads "" rather
        /// than null.
        /// </summary>
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        #endregion
        #region Properties
        public TALVIVEXDashboardCustomerInfoArray CustomerInfoArray
        {
            get
            {
                return _customerInfoArray;
            }
            set
            {
                this._customerInfoArray = value;
            }
        }

        /// <summary>
        /// This list's element type, talviVexDashboardChargeAccountArray, is declared elsewhere.
        /// </summary>
        public TALVIVEXDashboardChargeAccountArray ChargeAccountArray
        {
            // Accessor order has no effect. The setter stores the given reference, so the caller's
            // list and this record share one instance, and later changes to either are seen by
            // both.
            set
            {
                _chargeAccountArray = value;
            }
            get
            {
                return _chargeAccountArray;
            }
        }

        public TALVIVEXDashboardAuthorizedChargeArray AuthorizedChargeArray
        {
            get
            {
                return _authorizedChargeArray;
            }
            set
            {
                this._authorizedChargeArray = value;
            }
        }

        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                this._status = value;
            }
        }

        public string StatusDescription
        {
            get
            {
                return _statusDescription;
            }
            set
            {
                this._statusDescription = value;
            }
        }
        #endregion
    }
    #endregion
    #region Nested type: TALVIVEXDashboardCustomerInfoArray

    [Serializable()]
    public class TALVIVEXDashboardCustomerInfoArray : List<talviVexDashboardCustomerInfoArray> { }
    #endregion
    #region Nested type: talviVexDashboardCustomerInfoArray

    /// <summary>
    /// Credit and open-call figures for one customer, each set independently by callers. Nothing
    /// here derives one value from another.
    /// </summary>
    [Serializable()]
    public class talviVexDashboardCustomerInfoArray
    {
        #region Private members
        /// <summary>
        /// Money is held as double, a binary floating type. Since 0.1 + 0.2 gives
        /// 0.30000000000000004, sums of credit values may need rounding before they are compared or
        /// shown.
        /// </summary>
        private double _creditLimit;
        /// <summary>
        /// CreditBalance is not checked against CreditLimit, so a balance above the limit is stored
        /// as is.
        /// </summary>
        private double _creditBalance;
        /// <summary>
        /// CreditStatus, Terms, CallStatus and OnHoldCode are free-form strings with no fixed set
        /// of values in this class.
        /// </summary>
        private string _creditStatus = string.Empty;
        private string _terms = string.Empty;
        private string _callStatus = string.Empty;
        private string _onHoldCode = string.Empty;
        /// <summary>
        /// No code ties TotalOpenCalls to the five bucket counts below. Each holds whatever the
        /// caller assigns, so TotalOpenCalls 4 with buckets 3, 1, 0, 0, 0 is kept as given, and so
        /// is any pair of values that don't agree.
        /// </summary>
        private int _totalOpenCalls;
        private int _openCallsUnder31;
        private int _openCallsOver30;
        private int _openCallsOver60;
        private int _openCallsOver90;
        private int _openCallsOver120;
        /// <summary>
        /// Null until assigned, while every other field in this record has a usable default.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion
        #region Properties
        public double CreditLimit
        {
            get
            {
                return _creditLimit;
            }
            set
            {
                this._creditLimit = value;
            }
        }

        public double CreditBalance
        {
            get
            {
                return _creditBalance;
            }
            set
            {
                this._creditBalance = value;
            }
        }

        public string CreditStatus
        {
            get
            {
                return _creditStatus;
            }
            set
            {
                this._creditStatus = value;
            }
        }

        public string Terms
        {
            get
            {
                return _terms;
            }
            set
            {
                this._terms = value;
            }
        }

        public string CallStatus
        {
            set
            {
                _callStatus = value;
            }
            get
            {
                return _callStatus;
            }
        }

        public string OnHoldCode
        {
            set
            {
                _onHoldCode = value;
            }
            get
            {
                return _onHoldCode;
            }
        }

        public int TotalOpenCalls
        {
            get
            {
                return _totalOpenCalls;
            }
            set
            {
                this._totalOpenCalls = value;
            }
        }

        /// <summary>
        /// The bucket accessors are plain pass-throughs, and none of them rejects a negative count.
        /// </summary>
        public int OpenCallsUnder31
        {
            set
            {
                _openCallsUnder31 = value;
            }
            get
            {
                return _openCallsUnder31;
            }
        }

        public int OpenCallsOver30
        {
            set
            {
                _openCallsOver30 = value;
            }
            get
            {
                return _openCallsOver30;
            }
        }

        public int OpenCallsOver60
        {
            set
            {
                _openCallsOver60 = value;
            }
            get
            {
                return _openCallsOver60;
            }
        }

        public int OpenCallsOver90
        {
            set
            {
                _openCallsOver90 = value;
            }
            get
            {
                return _openCallsOver90;
            }
        }

        public int OpenCallsOver120
        {
            set
            {
                _openCallsOver120 = value;
            }
            get
            {
                return _openCallsOver120;
            }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            set
            {
                _additionalParameters = value;
            }
            get
            {
                return _additionalParameters;
            }
        }
        #endregion
    }
    #endregion
    #region Nested type: TALVIVEXDashboardChargeAccountArray

    [Serializable()]
    public class TALVIVEXDashboardChargeAccountArray : List<talviVexDashboardChargeAccountArray> { }
    #endregion
    #region Nested type: TALVIVEXDashboardAuthorizedChargeArray

    /// <summary>
    /// Collection type for AuthorizedChargeArray. Each element is one
    /// talviVexDashboardAuthorizedChargeArray row.
    /// </summary>
    [Serializable()]
    public class TALVIVEXDashboardAuthorizedChargeArray : List<talviVexDashboardAuthorizedChargeArray> { }
    #endregion
    #region Nested type: talviVexDashboardAuthorizedChargeArray

    /// <summary>
    /// One authorized payment. AuthorizedPaymentID reads 0 and AuthorizedAmount 0.0 until set, and
    /// the card fields read empty strings.
    /// </summary>
    [Serializable()]
    public class talviVexDashboardAuthorizedChargeArray
    {
        #region Private members
        private int _authorizedPaymentID;
        private double _authorizedAmount;
        private string _cardType = string.Empty;
        /// <summary>
        /// Held as a string, so leading zeros and any spaces or dashes are kept exactly as given.
        /// No check or formatting happens in this class.
        /// </summary>
        private string _cardNumber = string.Empty;
        private string _nameOnAccount = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion
        #region Properties
        public int AuthorizedPaymentID
        {
            get
            {
                return _authorizedPaymentID;
            }
            set
            {
                this._authorizedPaymentID = value;
            }
        }

        /// <summary>
        /// A double like the dashboard credit values, so summed amounts can drift: adding 0.1 ten
        /// times gives 0.9999999999999999.
        /// </summary>
        public double AuthorizedAmount
        {
            get
            {
                return _authorizedAmount;
            }
            set
            {
                this._authorizedAmount = value;
            }
        }

        public string CardType
        {
            get
            {
                return _cardType;
            }
            set
            {
                this._cardType = value;
            }
        }

        public string CardNumber
        {
            get
            {
                return _cardNumber;
            }
            set
            {
                this._cardNumber = value;
            }
        }

        public string NameOnAccount
        {
            get
            {
                return _nameOnAccount;
            }
            set
            {
                this._nameOnAccount = value;
            }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            set
            {
                _additionalParameters = value;
            }
            get
            {
                return _additionalParameters;
            }
        }
        #endregion
    }
    #endregion
    #region Nested type: TALVIVEXClearCCAuthorization

    /// <summary>
    /// Collection of talviVexClearCCAuthorization status records.
    /// </summary>
    [Serializable()]
    public class TALVIVEXClearCCAuthorization : List<talviVexClearCCAuthorization> { }
    #endregion
    #region Nested type: talviVexClearCCAuthorization

    /// <summary>
    /// A result with no data beyond Status, StatusDescription and the optional parameter list, so
    /// success or failure is told only through the two strings.
    /// </summary>
    [Serializable()]
    public class talviVexClearCCAuthorization
    {
        #region Private members
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion
        #region Properties
        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                this._status = value;
            }
        }

        public string StatusDescription
        {
            get
            {
                return _statusDescription;
            }
            set
            {
                this._statusDescription = value;
            }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            set
            {
                _additionalParameters = value;
            }
            get
            {
                return _additionalParameters;
            }
        }
        #endregion
    }
    #endregion
    #region Nested type: TALVIVEXFileHeaderInfoUpdate

    [Serializable()]
    public class TALVIVEXFileHeaderInfoUpdate : List<talviVexFileHeaderInfoUpdate> { }
    #endregion
    #region Nested type: talviVexFileHeaderInfoUpdate

    /// <summary>
    /// A status-only result with the same layout as talviVexClearCCAuthorization, but a separate
    /// type.
    /// </summary>
    [Serializable()]
    public class talviVexFileHeaderInfoUpdate
    {
        #region Private members
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion
        #region Properties
        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                this._status = value;
            }
        }

        public string StatusDescription
        {
            get
            {
                return _statusDescription;
            }
            set
            {
                this._statusDescription = value;
            }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            set
            {
                _additionalParameters = value;
            }
            get
            {
                return _additionalParameters;
            }
        }
        #endregion
    }
    #endregion
    #region Nested type: TALVIVEXGetContract

    [Serializable()]
    public class TALVIVEXGetContract : List<talviVexGetContract> { }
    #endregion
    #region Nested type: talviVexGetContract

    /// <summary>
    /// Contract result: text descriptions, a labor rate, start and expiration values kept as
    /// strings, and a list of detail rows.
    /// </summary>
    [Serializable()]
    public class talviVexGetContract
    {
        #region Private members
        /// <summary>
        /// The description strings start empty. LaborRate and the date strings carry no currency or
        /// time zone information in this class.
        /// </summary>
        private string _ContractCodeDescription = string.Empty;
        private string _BillCodeDescription = string.Empty;
        /// <summary>
        /// Unlike the sub-lists in the other result records, Details has no initializer and reads
        /// null until assigned. Details.Add on a new record throws NullReferenceException.
        /// </summary>
        private TALVIVEXGetContractDetailArray _Details;
        /// <summary>
        /// Dates are kept as strings with no parsing here, so their format is whatever the caller
        /// supplies. Comparing them as strings goes by characters, so "10/01" sorts before "9/01".
        /// </summary>
        private string _StartDate = string.Empty;
        private string _ExpirationDate = string.Empty;
        /// <summary>
        /// Double is the same type as double, and LaborRate reads 0 until set.
        /// </summary>
        private Double _LaborRate;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Null until assigned, like Details above; both must be set before items are added.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion
        #region Properties

        public TALVIVEXGetContractDetailArray Details
        {
            get
            {
                return _Details;
            }
            set
            {
                this._Details = value;
            }
        }
        public string ContractCodeDescription
        {
            set
            {
                _ContractCodeDescription = value;
            }
            get
            {
                return _ContractCodeDescription;
            }
        }

        public string BillCodeDescription
        {
            get
            {
                return _BillCodeDescription;
            }
            set
            {
                this._BillCodeDescription = value;
            }
        }

        /// <summary>
        /// Returns the double field as stored, with no rounding or currency handling.
        /// </summary>
        public double LaborRate
        {
            get
            {
                return _LaborRate;
            }
            set
            {
                this._LaborRate = value;
            }
        }

        public string StartDate
        {
            get
            {
                return _StartDate;
            }
            set
            {
                this._StartDate = value;
            }
        }

        public string ExpirationDate
        {
            get
            {
                return _ExpirationDate;
            }
            set
            {
                this._ExpirationDate = value;
            }
        }

        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                this._status = value;
            }
        }

        public string StatusDescription
        {
            get
            {
                return _statusDescription;
            }
            set
            {
                this._statusDescription = value;
            }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            set
            {
                _additionalParameters = value;
            }
            get
            {
                return _additionalParameters;
            }
        }
        #endregion
    }
    #endregion
    #region Nested type: TALVIVEXGetContractDetailArray

    /// <summary>
    /// The element type is talviVexGetContractDetail, the record below.
    /// </summary>
    [Serializable()]
    public class TALVIVEXGetContractDetailArray : List<talviVexGetContractDetail> { }
    #endregion
    #region Nested type: talviVexGetContractDetail

    /// <summary>
    /// One contract detail row. All its values are numeric or boolean and default to 0 or false, so
    /// an unset row looks like one with zero balance, zero copies and ID 0.
    /// </summary>
    [Serializable()]
    public class talviVexGetContractDetail
    {
        #region Private members
        private double _UnearnedBalance;
        /// <summary>
        /// ExpCopies is an int while AccumCopies is a double, so comparing or subtracting them
        /// promotes the int to double: 5000 - 4999.5 gives 0.5.
        /// </summary>
        private int _ExpCopies;
        /// <summary>
        /// As a double, AccumCopies holds whole numbers exactly only up to 2^53
        /// (9,007,199,254,740,992).
        /// </summary>
        private double _AccumCopies;
        /// <summary>
        /// An int here, while talviVexFindCntEquipArray.ContractDetailID is a string. Matching the
        /// two needs a conversion.
        /// </summary>
        private int _ContractDetailID;
        /// <summary>
        /// Boolean and bool are the same type; the property exposes it as bool.
        /// </summary>
        private Boolean _TimeBlockBased;
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion
        #region Properties
        public double UnearnedBalance
        {
            get
            {
                return _UnearnedBalance;
            }
            set
            {
                this._UnearnedBalance = value;
            }
        }

        public int ExpCopies
        {
            get
            {
                return _ExpCopies;
            }
            set
            {
                this._ExpCopies = value;
            }
        }

        public double AccumCopies
        {
            get
            {
                return _AccumCopies;
            }
            set
            {
                this._AccumCopies = value;
            }
        }

        public int ContractDetailID
        {
            get
            {
                return _ContractDetailID;
            }
            set
            {
                this._ContractDetailID = value;
            }
        }

        /// <summary>
        /// Defaults to false, so an unset row reads as not time-block based.
        /// </summary>
        public bool TimeBlockBased
        {
            set
            {
                _TimeBlockBased = value;
            }
            get
            {
                return _TimeBlockBased;
            }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            set
            {
                _additionalParameters = value;
            }
            get
            {
                return _additionalParameters;
            }
        }
        #endregion
    }
    #endregion
    #region Nested type: TALVIVEXFindCntEquip

    /// <summary>
    /// Each element is a full equipment search result with its own list, flag and status.
    /// </summary>
    [Serializable()]
    public class TALVIVEXFindCntEquip : List<talviVexFindCntEquip> { }
    #endregion
    #region Nested type: talviVexFindCntEquip

    [Serializable()]
    public class talviVexFindCntEquip
    {
        #region Private members
        /// <summary>
        /// Starts as an empty list, so a result with no matches has EquipmentArray.Count == 0
        /// rather than a null list.
        /// </summary>
        private TALVIVEXFindCntEquipArray _equipmentArray = new TALVIVEXFindCntEquipArray();
        /// <summary>
        /// Defaults to false. This record only stores the flag, so its value is set by the code
        /// that fills EquipmentArray.
        /// </summary>
        private Boolean _MoreEquipmentContracts;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        #endregion
        #region Properties
        public TALVIVEXFindCntEquipArray EquipmentArray
        {
            get
            {
                return _equipmentArray;
            }
            set
            {
                this._equipmentArray = value;
            }
        }

        public bool MoreEquipmentContracts
        {
            get
            {
                return _MoreEquipmentContracts;
            }
            set
            {
                this._MoreEquipmentContracts = value;
            }
        }

        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                this._status = value;
            }
        }

        public string StatusDescription
        {
            get
            {
                return _statusDescription;
            }
            set
            {
                this._statusDescription = value;
            }
        }
        #endregion
    }
    #endregion
    #region Nested type: TALVIVEXFindCntEquipArray

    [Serializable()]
    public class TALVIVEXFindCntEquipArray : List<talviVexFindCntEquipArray> { }
    #endregion
    #region Nested type: talviVexFindCntEquipArray

    /// <summary>
    /// One equipment row. All its values are strings and start empty, so a missing number reads ""
    /// rather than null.
    /// </summary>
    [Serializable()]
    public class talviVexFindCntEquipArray
    {
        #region Private members
        /// <summary>
        /// ContractNumber and EquipmentNumber are strings, so values such as "007" keep their
        /// leading zeros.
        /// </summary>
        private string _contractNumber = string.Empty;
        /// <summary>
        /// A string here, while talviVexGetContractDetail holds ContractDetailID as an int.
        /// </summary>
        private string _contractDetailID = string.Empty;
        private string _equipmentNumber = string.Empty;
        private string _serialNumber = string.Empty;
        private string _description = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion
        #region Properties
        public string ContractNumber
        {
            get
            {
                return _contractNumber;
            }
            set
            {
                this._contractNumber = value;
            }
        }

        public string ContractDetailID
        {
            get
            {
                return _contractDetailID;
            }
            set
            {
                this._contractDetailID = value;
            }
        }

        public string EquipmentNumber
        {
            set
            {
                _equipmentNumber = value;
            }
            get
            {
                return _equipmentNumber;
            }
        }

        public string SerialNumber
        {
            get
            {
                return _serialNumber;
            }
            set
            {
                this._serialNumber = value;
            }
        }

        public string Description
        {
            set
            {
                _description = value;
            }
            get
            {
                return _description;
            }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            set
            {
                _additionalParameters = value;
            }
            get
            {
                return _additionalParameters;
            }
        }
        #endregion
    }
    #endregion
    #region Nested type: TALVIVEXGetFileSettings

    /// <summary>
    /// Each element is a whole file-settings result with its own DBFileID and list.
    /// </summary>
    [Serializable()]
    public class TALVIVEXGetFileSettings : List<talviVexGetFileSettings> { }
    #endregion
    #region Nested type: talviVexGetFileSettings

    /// <summary>
    /// File settings result: DBFileID plus a list of name/value pairs and status strings.
    /// FileInfoArray starts empty.
    /// </summary>
    [Serializable()]
    public class talviVexGetFileSettings
    {
        #region Private members
        /// <summary>
        /// No initializer, so DBFileID reads 0 until set, the same as a real ID of 0.
        /// </summary>
        private int _dbFileID;
        /// <summary>
        /// Starts empty. Replacing it through the setter shares the caller's list rather than
        /// copying it.
        /// </summary>
        private TALVIVEXGetFileSettingsArray _fileInfoArray = new TALVIVEXGetFileSettingsArray();
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        #endregion
        #region Properties
        public int DBFileID
        {
            get
            {
                return _dbFileID;
            }
            set
            {
                this._dbFileID = value;
            }
        }

        public TALVIVEXGetFileSettingsArray FileInfoArray
        {
            get
            {
                return _fileInfoArray;
            }
            set
            {
                this._fileInfoArray = value;
            }
        }

        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                this._status = value;
            }
        }

        public string StatusDescription
        {
            get
            {
                return _statusDescription;
            }
            set
            {
                this._statusDescription = value;
            }
        }
        #endregion
    }
    #endregion
    #region Nested type: TALVIVEXGetFileSettingsArray

    /// <summary>
    /// Collection type for FileInfoArray. Each element is one name/value setting.
    /// </summary>
    [Serializable()]
    public class TALVIVEXGetFileSettingsArray : List<talviVexGetFileSettingsArray> { }
    #endregion
    #region Nested type: talviVexGetFileSettingsArray

    /// <summary>
    /// One setting as a name/value pair. The holding list does not key by Name, so the same Name
    /// can appear twice, and finding a setting means scanning the list. With two entries named "x",
    /// which one a search returns depends on how it scans.
    /// </summary>
    [Serializable()]
    public class talviVexGetFileSettingsArray
    {
        #region Private members
        private string _name = string.Empty;
        /// <summary>
        /// Value is always stored as a string; converting it to a number or flag is left to the
        /// caller.
        /// </summary>
        private string _value = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion
        #region Properties
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                this._name = value;
            }
        }

        public string Value
        {
            set
            {
                _value = value;
            }
            get
            {
                return _value;
            }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            set
            {
                _additionalParameters = value;
            }
            get
            {
                return _additionalParameters;
            }
        }
        #endregion
    }
    #endregion
    #endregion
}
