/*
 * Holds active sales order results. ActiveSalesOrderDetails is a serializable list of responses,
 * and each response adds a status, extra key/value pairs, its shipments and an
 * ActiveSalesOrderDetailsArray of line details. Each ActiveSalesOrderDetail stores one line's
 * equipment, contract and item identifiers, unit of measure, price, quantity and discount. The
 * classes only hold data; callers fill them and read them back.
 */
using System;
using System.Collections.Generic;
using SolmeNo;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class ActiveSalesOrderDetails : List<ActiveSalesOrderDetailsResponse>
    {
        public ActiveSalesOrderDetails()
        {

        }        
    }

    [Serializable]
    public class ActiveSalesOrderDetailsResponse
    {
        /// <summary>
        /// Null until a caller assigns it. Duplicate keys are allowed because this is a list of
        /// pairs.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        public List<KeyValuePair<string, string>> AdditionalParameters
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

        /// <summary>
        /// Created eagerly, so a fresh response can take details through
        /// ActiveSalesOrderDetailsArray.Add with no null check. Shipments, by contrast, starts
        /// null.
        /// </summary>
        private ActiveSalesOrderDetailsArray _activeSalesOrderDetailsArray = new ActiveSalesOrderDetailsArray();
        public ActiveSalesOrderDetailsArray ActiveSalesOrderDetailsArray
        {
            get { return _activeSalesOrderDetailsArray; }
            set { _activeSalesOrderDetailsArray = value; }
        }

        /// <summary>
        /// The public field and the Shipments property share one storage slot, so writing through
        /// either changes what the other returns.
        /// </summary>
        public List<SolmeNo.SOShipments> _shipments;
        public List<SOShipments> Shipments
        {
            get { return _shipments; }
            set { _shipments = value; }
        }    
    }

    [Serializable]
    public class ActiveSalesOrderDetailsArray : List<ActiveSalesOrderDetail>
    {
        public ActiveSalesOrderDetailsArray()
        {

        }
    }

    [Serializable]
    public class ActiveSalesOrderDetail
    {
        private List<KeyValuePair<string, string>> _additionalParameters;
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

        /// <summary>
        /// The string fields of a detail start as null, unlike the Status and StatusDescription of
        /// the response, which start as empty strings.
        /// </summary>
        private string _equipmentNumber;
        public string EquipmentNumber
        {
            get { return _equipmentNumber; }
            set { _equipmentNumber = value; }
        }

        private string _contractNumber;
        public string ContractNumber
        {
            get { return _contractNumber; }
            set { _contractNumber = value; }
        }

        private string _itemNumber;
        public string ItemNumber
        {
            get { return _itemNumber; }
            set { _itemNumber = value; }
        }

        private string _itemDescription;
        public string ItemDescription
        {
            get { return _itemDescription; }
            set { _itemDescription = value; }
        }

        private string _unitOfMeasure;
        public string UnitOfMeasure
        {
            get { return _unitOfMeasure; }
            set { _unitOfMeasure = value; }
        }

        /// <summary>
        /// Price, Quantity and Discount are stored exactly as given and all default to 0. No line
        /// total or discounted price is derived from them here.
        /// </summary>
        private decimal _price;
        public decimal Price
        {
            get { return _price; }
            set { _price = value; }
        }

        private decimal _quantity;
        public decimal Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        private decimal _discount;
        public decimal Discount
        {
            get { return _discount; }
            set { _discount = value; }
        }       
    }
}
