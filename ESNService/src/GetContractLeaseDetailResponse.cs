/*
 * Holds one lease-detail result: a status pair plus a ContractLeaseDetail header and a
 * ContractLeaseEquipmentArray, both created with the response. GetContractLeaseDetail collects
 * these results into a list.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class GetContractLeaseDetailResponse
    {
        /// <summary>
        /// Named AdditionalParameter in the singular, unlike the other types, and null until
        /// assigned; code reading it must use this exact spelling.
        /// </summary>
        private List<System.Collections.Generic.KeyValuePair<string, string>> _additionalparameter;
        public List<System.Collections.Generic.KeyValuePair<string, string>> AdditionalParameter
        {
            get { return _additionalparameter; }
            set { _additionalparameter = value; }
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

        private ContractLeaseDetail _contractLeaseDetail = new ContractLeaseDetail();
        public ContractLeaseDetail ContractLeaseDetail
        {
            get { return _contractLeaseDetail; }
            set { _contractLeaseDetail = value; }
        }

        private ContractLeaseEquipmentArray _contractLeaseEquipmentArray = new ContractLeaseEquipmentArray();
        public ContractLeaseEquipmentArray ContractLeaseEquipmentArray
        {
            get { return _contractLeaseEquipmentArray; }
            set { _contractLeaseEquipmentArray = value; }
        }
    }
}
