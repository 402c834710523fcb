/*
 * Serializable list and record types for equipment not on a contract. Each record carries a
 * contract detail ID and number, a description, equipment, serial and customer values, an item
 * flag with item number and description, and optional extra key/value pairs.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class TALVIVEXFindCEIAnyEquipNotOnContractArray : List<talviVexFindCEIAnyEquipNotOnContract>
    {

    }

    /// <summary>
    /// Has the same eleven fields as talviVexFindCEIAnyOnContract but shares no base class with it,
    /// so a member added to one must be added to the other by hand to keep them in step.
    /// </summary>
    [Serializable]
    public class talviVexFindCEIAnyEquipNotOnContract
    {
        #region Private Members
        /// <summary>
        /// An int defaulting to 0, so an unset detail ID reads 0.
        /// </summary>
        private int _contractDetailID;
        private string _contractNumber = string.Empty;
        private string _description = string.Empty;
        private string _equipmentNumber = string.Empty;
        private string _serialNumber = string.Empty;
        private string _customerNumber = string.Empty;
        private string _customerName = string.Empty;
        private string _customerAddress = string.Empty;
        /// <summary>
        /// IsItem defaults to false and is not set from ItemNumber, so an entry can have an item
        /// number with the flag false, or the reverse.
        /// </summary>
        private bool _isItem; 
        private string _itemNumber = string.Empty;
        private string _itemDescription = string.Empty;

        /// <summary>
        /// Null until assigned; pairs are stored in insertion order and duplicate keys are kept.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion

        public int ContractDetailID
        {
            get { return _contractDetailID; }
            set { _contractDetailID = value; }
        }

        /// <summary>
        /// A contract number is still present here and defaults to string.Empty when nothing is
        /// assigned.
        /// </summary>
        public string ContractNumber
        {
            get { return _contractNumber; }
            set { _contractNumber = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string EquipmentNumber
        {
            get { return _equipmentNumber; }
            set { _equipmentNumber = value; }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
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

        public string CustomerAddress
        {
            get { return _customerAddress; }
            set { _customerAddress = value; }
        }

        /// <summary>
        /// Item flag
        /// </summary>
        public bool IsItem
        {
            get { return _isItem; }
            set { _isItem = value; }
        }

        /// <summary>
        /// Item Number
        /// </summary>
        public string ItemNumber
        {
            get { return _itemNumber; }
            set { _itemNumber = value; }
        }

        /// <summary>
        /// Item Name/Description
        /// </summary>
        public string ItemDescription
        {
            get { return _itemDescription; }
            set { _itemDescription = value; }
        }


        /// <summary>
        /// Purpose : To store additional soft params in a key, value pair list format.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return this._additionalParameters; }
            set { this._additionalParameters = value; }
        }
    }
}
