using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Class: talviVexGetContractDetails2
    /// Description: This serializable class will contain the details for the DHDGetContractDetails2 web method.
    /// </summary>
    [Serializable]
    public class talviVexGetContractDetails2
    {
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// The details list is created up front, so a result with no contract lines returns an
        /// empty list rather than null, unless a caller assigns null through the setter.
        /// </summary>
        private TALVIVEXGetContractDetails2Array _details = new TALVIVEXGetContractDetails2Array();
        /// <summary>
        /// Unlike ContractDetails, this list has no initializer and stays null until set, so
        /// readers must allow for a missing value.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        #region Properties

        /// <summary>
        /// Property: ContractDetails
        /// Description: Gets/sets contract details. 
        /// </summary>
        public TALVIVEXGetContractDetails2Array ContractDetails
        {
            // The getter returns the live list, so adding to ContractDetails changes this result
            // directly.
            get { return _details; }
            set { _details = value; }
        }

        /// <summary>
        /// Property: Status
        /// Description: Gets/sets operation status return value.
        /// </summary>
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Property: StatusDescription
        /// Description: Gets/sets operation status description return value.
        /// </summary>
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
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
