/*
 * Holds one quoted line of a sales quote as a plain data carrier with no logic. Text fields start
 * as empty strings, the three decimal amounts start at zero and AdditionalParameters stays null
 * until a caller assigns a list. Being [Serializable], it is copied by its private fields.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// One quoted line of an active sales quote.
    /// </summary>
    [Serializable]
    public class ActiveSalesQuoteDetail
    {
        /// <summary>
        /// This list has no initializer, unlike the strings, so readers must check it for null. As
        /// a list of pairs it keeps insertion order and allows the same key twice.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        public List<KeyValuePair<string, string>> AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
        private string _equipmentNumber = string.Empty;
        public string EquipmentNumber { get { return _equipmentNumber; } set { _equipmentNumber = value; } }
        private string _contractNumber = string.Empty;
        public string ContractNumber { get { return _contractNumber; } set { _contractNumber = value; } }
        private string _itemNumber = string.Empty;
        public string ItemNumber { get { return _itemNumber; } set { _itemNumber = value; } }
        private string _itemDescription = string.Empty;
        public string ItemDescription { get { return _itemDescription; } set { _itemDescription = value; } }
        private string _unitOfMeasure = string.Empty;
        public string UnitOfMeasure { get { return _unitOfMeasure; } set { _unitOfMeasure = value; } }
        /// <summary>
        /// Price, Quantity and Discount are decimal, so a new line reads 0 for each. Nothing here
        /// combines them into a total.
        /// </summary>
        private decimal _price;
        public decimal Price { get { return _price; } set { _price = value; } }
        private decimal _quantity;
        public decimal Quantity { get { return _quantity; } set { _quantity = value; } }
        private decimal _discount;
        public decimal Discount { get { return _discount; } set { _discount = value; } }
    }
}
