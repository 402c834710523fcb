using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// This class wraps the contract detail replies as a list. Its members would not be serialized,
    /// only its items.
    /// </summary>
    [Serializable]
    public class TALVIVEXGetContractDetails : List<talviVexGetContractDetails>
    {

    }

    /// <summary>
    /// This is the reply for one contract detail lookup. Its private fields are its wire names.
    /// </summary>
    [Serializable]
    public class talviVexGetContractDetails
    {
        #region Local Variables
        /// <summary>
        /// The detail list starts empty, so a reply that has a status but no rows still sends an
        /// empty collection rather than null.
        /// </summary>
        private TALVIVEXGetContractDetailsArray _details = new TALVIVEXGetContractDetailsArray();
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// This list stays null until the service assigns it.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion

        /// <summary>
        /// Gets or sets the ContractDetails result array
        /// </summary> 
        public TALVIVEXGetContractDetailsArray ContractDetails
        {
            get { return _details; }
            set
            {
                _details = value;
            }
        }

        /// <summary>
        /// Gets or sets the Status AKA ReturnCode
        /// </summary>
        public string Status
        {
            get { return _status; }
            set
            {
                _status = value;
            }
        }

        /// <summary>
        /// Gets or sets the StatusDescription AKA ReturnMessage
        /// </summary>
        public string StatusDescription
        {
            get { return _statusDescription; }
            set
            {
                _statusDescription = value;
            }
        }

        /// <summary>
        /// Gets or sets the AdditionalParameters
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set
            {
                _additionalParameters = value;
            }
        }
    }

    [Serializable]
    public class TALVIVEXGetContractDetailsArray : List<talviVexGetContractDetailsArray>
    {

    }

    /// <summary>
    /// This class holds one equipment line on a contract.
    /// </summary>
    [Serializable]
    public class talviVexGetContractDetailsArray
    {
        #region Local Variables        
        private string _equipmentNumber = string.Empty;
        private string _description = string.Empty;
        /// <summary>
        /// The numeric fields default to 0. A value of 0 cannot be told apart from a value that was
        /// never set.
        /// </summary>
        private int _contractDetailID = 0;
        private int _quantity = 0;
        private string _category = string.Empty;
        /// <summary>
        /// The shape only carries this count as a number. It is not worked out from any list held
        /// here.
        /// </summary>
        private int _configurationDetailCount = 0;
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion

        /// <summary>
        /// Gets or sets the Equipment Number
        /// </summary> 
        public string EquipmentNumber
        {
            get { return _equipmentNumber; }
            set
            {
                _equipmentNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets the Equipment Description
        /// </summary> 
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
            }
        }

        /// <summary>
        /// Gets or sets the ContractDetailID
        /// </summary> 
        public int ContractDetailID
        {
            get { return _contractDetailID; }
            set
            {
                _contractDetailID = value;
            }
        }

        /// <summary>
        /// Gets or sets the Qty
        /// </summary> 
        public int Quantity
        {
            get { return _quantity; }
            set
            {
                _quantity = value;
            }
        }

        /// <summary>
        /// Gets or sets the CategoryDescription
        /// </summary> 
        public string Category
        {
            get { return _category; }
            set
            {
                _category = value;
            }
        }

        /// <summary>
        /// Gets or sets the ConfigurationDetailCount
        /// </summary> 
        public int ConfigurationDetailCount
        {
            get { return _configurationDetailCount; }
            set
            {
                _configurationDetailCount = value;
            }
        }

        /// <summary>
        /// Gets or sets the AdditionalParameters
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set
            {
                _additionalParameters = value;
            }
        }
    }
}
