/*
 * Carries serializable results of a contract or lease listing: a named list of responses, each
 * holding status text, optional extras and a named list of lease rows. The response constructor
 * supplies empty status strings and an empty row list. The lease row has no constructor, so its
 * text fields start null and its active flag starts false.
 */
using System;
using System.Collections.Generic;


namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class GetContractLeaseList : List<GetContractLeaseListResponse>
    { }

    [Serializable]
    public class GetContractLeaseListResponse
    {
        /// <summary>
        /// Extras stay null until assigned, since the constructor leaves them alone.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        private ContractLeaseArray _contractLeaseArray;
        private string _status;
        private string _statusDescription;

        public ContractLeaseArray ContractLeaseArray
        {
            get { return _contractLeaseArray; }
            set { _contractLeaseArray = value; }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get
            {
                return _additionalParameters;
            }
            set
            {
                _additionalParameters = value;
            }
        }
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }

        public GetContractLeaseListResponse()
        {
            _status = string.Empty;
            _statusDescription = string.Empty;
            _contractLeaseArray = new ContractLeaseArray();
        }
    }

    [Serializable]
    public class ContractLeaseArray : List<ContractLease>
    { }

    /// <summary>
    /// With no explicit constructor, the default parameterless one leaves every string here null,
    /// unlike the sibling row types that empty theirs.
    /// </summary>
    [Serializable]
    public class ContractLease
    {
        string _leaseNumber;
        string _customerNumber;
        string _customerName;
        /// <summary>
        /// Defaults to false, so a row reports inactive unless the producer sets it.
        /// </summary>
        bool _isActive;
        List<KeyValuePair<string, string>> _additionalParameters;

        public string LeaseNumber
        {
            get { return _leaseNumber; }
            set { _leaseNumber = value; }
        }
        public string CustomerNumber
        {
            get { return _customerNumber; }
            set { _customerNumber = value; }
        }
        public string CustomerName
        {
            get { return _customerName; }
            set { _customerName = value; }
        }
        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }
        public List<KeyValuePair<string, string>> _AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
    
}
