/*
 * Holds one extended contract-detail result: a status pair plus customer, contract, equipment-list
 * and meter-group parts. Each part is created with the response, so callers can walk into them
 * without null checks unless a setter stores null.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// GetContractDetailExt collects these responses into a list.
    /// </summary>
    [Serializable]  
    public class GetContractDetailExtResponse
    {
        /// <summary>
        /// The only reference member left null until assigned; every other member has an
        /// initializer.
        /// </summary>
        private List<System.Collections.Generic.KeyValuePair<string, string>> _additionalParameters;
        public List<System.Collections.Generic.KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        private string _status = string.Empty;
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        private string _statusDescription = string.Empty;
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }

        private ContractCustomerDetailExt _ContractCustomerDetail = new ContractCustomerDetailExt();
        public ContractCustomerDetailExt ContractCustomerDetail
        {
            get { return _ContractCustomerDetail; }
            set { _ContractCustomerDetail = value; }
        }

        private ContractDetailExt _ContractDetail = new ContractDetailExt();
        public ContractDetailExt ContractDetail
        {
            get { return _ContractDetail; }
            set { _ContractDetail = value; }
        }

        private ContractEquipmentsExtArray _ContractEquipmentsArray = new ContractEquipmentsExtArray();
        public ContractEquipmentsExtArray ContractEquipmentsArray
        {
            get { return _ContractEquipmentsArray; }
            set { _ContractEquipmentsArray = value; }
        }

        private ContractMeterGroupsArray _ContractMeterGroupsArray = new ContractMeterGroupsArray();
        public ContractMeterGroupsArray ContractMeterGroupsArray
        {
            get { return _ContractMeterGroupsArray; }
            set { _ContractMeterGroupsArray = value; }
        }
    }
}
