/*
 * Holds one contract detail row: contract detail ID, contract number and description, equipment
 * and serial numbers, customer number, name and address, an IsItem flag, item number and item
 * description, and extra key-value parameters.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
	[Serializable]
    public class talviVexFindCEIAnyContracts
	{
        /// <summary>
        /// The explicit 0 and empty-string initializers mean a fresh instance has no null strings;
        /// only the parameter list starts null.
        /// </summary>
        private int _ContractDetailID = 0;
        private string _ContractNumber = string.Empty;
        private string _Description = string.Empty;
        private string _EquipmentNumber = string.Empty;
        private string _SerialNumber = string.Empty;
        private string _CustomerNumber = string.Empty;
        private string _CustomerName = string.Empty;
        /// <summary>
        /// The address is a single string, unlike the separate street, city, state and ZIP fields
        /// used for a call's address.
        /// </summary>
        private string _CustomerAddress = string.Empty;
        /// <summary>
        /// Starts false. The item number and description are independent strings, so nothing here
        /// keeps them empty when IsItem is false or filled when it is true.
        /// </summary>
        private bool _IsItem = false;
        private string _ItemNumber = string.Empty;
        private string _ItemDescription = string.Empty;
        /// <summary>
        /// Null until assigned; callers must check it before enumerating.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        /// <summary>
        /// Properties pass values straight through; none trims, validates or rejects null.
        /// </summary>
        public int ContractDetailID
        {
            get { return _ContractDetailID; }
            set { _ContractDetailID = value; }
        }

        public string ContractNumber
        {
            get { return _ContractNumber; }
            set { _ContractNumber = value; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public string EquipmentNumber
        {
            get { return _EquipmentNumber; }
            set { _EquipmentNumber = value; }
        }

        public string SerialNumber
        {
            get { return _SerialNumber; }
            set { _SerialNumber = value; }
        }

        public string CustomerNumber
        {
            get { return _CustomerNumber; }
            set { _CustomerNumber = value; }
        }

        public string CustomerName
        {
            get { return _CustomerName; }
            set { _CustomerName = value; }
        }

        public string CustomerAddress
        {
            get { return _CustomerAddress; }
            set { _CustomerAddress = value; }
        }

        public bool IsItem
        {
            get { return _IsItem; }
            set { _IsItem = value; }
        }

        public string ItemNumber
        {
            get { return _ItemNumber; }
            set { _ItemNumber = value; }
        }

        public string ItemDescription
        {
            get { return _ItemDescription; }
            set { _ItemDescription = value; }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
	}
}
