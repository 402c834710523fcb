/*
 * Shapes the equipment lookup reply. privilixEquipmentLookUpList carries a status pair and an
 * EquipmentArray. privilixEquipmentLookUpArray holds one piece of equipment: its numbers, item,
 * make and model codes with descriptions, serial number and location. Both are serializable
 * holders with no logic; strings start empty and IsActive starts false.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class privilixEquipmentLookUpList
    {
        /// <summary>
        /// EquipmentArray is typed PRIVILIXEquipmentLookUpArray. Because C# names are
        /// case-sensitive, that is a different type from privilixEquipmentLookUpArray below. It is
        /// created at construction, so it is not null unless a setter stores null.
        /// </summary>
        private PRIVILIXEquipmentLookUpArray _equipmentArray = new PRIVILIXEquipmentLookUpArray();
        public PRIVILIXEquipmentLookUpArray EquipmentArray { get { return _equipmentArray; } set { _equipmentArray = value; } }
        private string _status = string.Empty;
        public string Status { get { return _status; } set { _status = value; } }
        private string _statusDescription = string.Empty;
        public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
    }

    /// <summary>
    /// One piece of equipment found by the lookup.
    /// </summary>
    [Serializable]
    public class privilixEquipmentLookUpArray
    {
        /// <summary>
        /// EquipmentNumber and CustomerNumber are plain text. Nothing here ties them to other
        /// records or checks their format.
        /// </summary>
        private string _equipmentNumber = string.Empty;
        public string EquipmentNumber { get { return _equipmentNumber; } set { _equipmentNumber = value; } }
        private string _customerNumber = string.Empty;
        public string CustomerNumber { get { return _customerNumber; } set { _customerNumber = value; } }
        private string _item = string.Empty;
        public string Item { get { return _item; } set { _item = value; } }
        private string _itemDescription = string.Empty;
        public string ItemDescription { get { return _itemDescription; } set { _itemDescription = value; } }
        private string _make = string.Empty;
        public string Make { get { return _make; } set { _make = value; } }
        private string _makeDescription = string.Empty;
        public string MakeDescription { get { return _makeDescription; } set { _makeDescription = value; } }
        private string _model = string.Empty;
        public string Model { get { return _model; } set { _model = value; } }
        private string _modelDescription = string.Empty;
        public string ModelDescription { get { return _modelDescription; } set { _modelDescription = value; } }
        private string _serialNumber = string.Empty;
        public string SerialNumber { get { return _serialNumber; } set { _serialNumber = value; } }
        private string _location = string.Empty;
        public string Location { get { return _location; } set { _location = value; } }
        private string _address = string.Empty;
        public string Address { get { return _address; } set { _address = value; } }
        private string _city = string.Empty;
        public string City { get { return _city; } set { _city = value; } }
        private string _state = string.Empty;
        public string State { get { return _state; } set { _state = value; } }
        private string _zip = string.Empty;
        public string Zip { get { return _zip; } set { _zip = value; } }
        /// <summary>
        /// Has no initializer, so equipment reads as inactive until the filler sets it to true.
        /// </summary>
        private bool _isActive;
        public bool IsActive { get { return _isActive; } set { _isActive = value; } }
    }
}
