using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Class: TALVIVEXGetContractDetails2Array
    /// Description: This serializable list class will contain the list of details for the DHDGetContractDetails2 operation.
    /// </summary>
    [Serializable]
    public class TALVIVEXGetContractDetails2Array : List<talviVexGetContractDetails2Array>
    {
    }

    /// <summary>
    /// Class: talviVexGetContractDetails2Array
    /// Description: Array class that holds the list of details for the DHDGetContractDetails2 operation.
    /// </summary>
    [Serializable]
    public class talviVexGetContractDetails2Array
    {
        private string _equipmentNumber = string.Empty;
        private string _description = string.Empty;
        /// <summary>
        /// Zero is the default before any value is assigned, so a line whose identifier was never
        /// filled in reads as zero.
        /// </summary>
        private int _contractDetailID = 0;
        /// <summary>
        /// Quantity is a decimal rather than an integer, so a contract line can hold a fractional
        /// amount such as 2.5 without rounding.
        /// </summary>
        private decimal _quantity = 0.0M;
        private string _category = string.Empty;
        /// <summary>
        /// This count starts at zero and is kept separately from any list, so nothing here keeps it
        /// in step with the configurations it counts.
        /// </summary>
        private int _configurationDetailCount = 0;
        /// <summary>
        /// This list stays null until assigned, while every string field on the line defaults to an
        /// empty string.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        #region Properties

        /// <summary>
        /// Property: EquipmentNumber
        /// Description: Gets/sets equipment number of the item.
        /// </summary>
        public string EquipmentNumber
        {
            get { return _equipmentNumber; }
            set { _equipmentNumber = value; }
        }

        /// <summary>
        /// Property: Description
        /// Description: Gets/sets description for the item.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Property: ContractDetailID
        /// Description: Gets/sets internal identifier for the contract item.
        /// </summary>
        public int ContractDetailID
        {
            get { return _contractDetailID; }
            set { _contractDetailID = value; }
        }

        /// <summary>
        /// Property: Quantity
        /// Description: Gets/sets number of this item that this contract contained. 
        /// </summary>
        public decimal Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        /// <summary>
        /// Property: Category
        /// Description: Gets/sets category of the item. 
        /// </summary>
        public string Category
        {
            get { return _category; }
            set { _category = value; }
        }

        /// <summary>
        /// Property: ConfigurationDetailCount
        /// Description: Gets/sets count specifying how many configurations are related to this line item.
        /// </summary>
        public int ConfigurationDetailCount
        {
            get { return _configurationDetailCount; }
            set { _configurationDetailCount = value; }
        }

        /// <summary>
        /// Property: AdditionalParameters
        /// Description:  Gets/sets parameters that are reserved for special functionality , contact GARBERO for more information.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        #endregion 
    }
}
