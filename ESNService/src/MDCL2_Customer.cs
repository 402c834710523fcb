/*
 * Customer record reduced to a number and a name, plus optional key-value extras; both strings
 * start empty rather than null when built with new.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    #region MDCL2
    [Serializable]
    public class MDCL2_Customer
    {
        private string _customerNumber = string.Empty;
        private string _customerName = string.Empty;
        /// <summary>
        /// Left null until set, unlike the two strings, so check it before reading or adding pairs.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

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
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

    #endregion
}
