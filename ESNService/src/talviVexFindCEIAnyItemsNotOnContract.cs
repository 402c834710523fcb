/*
 * Holds an item number and description, both starting empty, plus an extra key-value list that
 * starts null. The item fields match the item fields on the contract row type.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class talviVexFindCEIAnyItemsNotOnContract
    {
        private string _itemNumber = string.Empty;
        private string _itemDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        /// <summary>
        /// Setters store null as given, so the empty default no longer holds after such an
        /// assignment.
        /// </summary>
        public string ItemNumber
        {
            get { return _itemNumber; }
            set { _itemNumber = value; }
        }

        public string ItemDescription
        {
            get { return _itemDescription; }
            set { _itemDescription = value; }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
}
