/*
 * Holds the data shapes the service passes around: record classes whose public properties wrap
 * private fields, and empty subclasses of List<T> that give each collection of records its own
 * named type. Most records carry [Serializable], so the binary and SOAP formatters imported above
 * would copy their private fields by name, while four use [DataContract] and expose public
 * [DataMember] fields whose names become the contract names by default. Several records nest
 * collections of other records: internalEvaluatePermissions holds an InternalAPIPermissionList of
 * internalAPIEntry, each holding a PermissionsForAPI of permissionForAPI, and the Sage settings
 * and physical inventory records nest the same way. No type has static members, so nothing is
 * shared between instances and no call order is required; a record is filled through setters and
 * read back through getters.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Runtime.Serialization;

// Class serialization and Deserialization for List<T>
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;



namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Get Resolution Code History class
    /// </summary>
    [Serializable]
    public class resolutionCodeHistory
    {
        /// <summary>
        /// Starting strings at string.Empty means a getter returns "" rather than null until
        /// something is assigned; the setters still accept null, so this holds only for fields that
        /// were never set.
        /// </summary>
        private string _repairCode = string.Empty;
        private string _description = string.Empty;
        /// <summary>
        /// _count is an int with no initializer, so an unset count reads as 0 and cannot be told
        /// apart from an explicit 0.
        /// </summary>
        private int _count;
        /// <summary>
        /// Unlike the strings, this list has no initializer and stays null until assigned, so
        /// callers must null-check AdditionalParameters before enumerating it or adding to it.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;


        /// <summary>
        /// Repair Code
        /// </summary>
        public string RepairCode { get { return _repairCode; } set { _repairCode = value; } }
        /// <summary>
        /// Description
        /// </summary>
        public string Description { get { return _description; } set { _description = value; } }
        /// <summary>
        /// Count
        /// </summary>
        public int Count { get { return _count; } set { _count = value; } }
        /// <summary>
        /// Additional Parameters
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            // The getter returns the stored list itself, so a caller that adds pairs to it changes
            // this record's contents directly.
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

    /// <summary>
    /// FMAQuoteItemData class
    /// </summary>
    [DataContract]
    public class FMAQuoteItemData
    {
        /// <summary>
        /// Item Id
        /// </summary>
        [DataMember]
        public string itemId;

        /// <summary>
        /// OEM Number
        /// </summary>
        [DataMember]
        public string OEMNumber;

        /// <summary>
        /// Order Quantity
        /// </summary>
        [DataMember]
        public decimal orderQuantity;

        /// <summary>
        /// Line Item Notes
        /// </summary>
        [DataMember]
        public string lineItemNotes;

        /// <summary>
        /// Additional Parameters
        /// </summary>
        [DataMember]
        public List<KeyValuePair<string, string>> aAdditionalParameters;
    }

    /// <summary>
    /// Insert Service Call Class
    /// </summary>
    [Serializable]
    public class InsertServiceCall : List<Call>
    {
    }

    /// <summary>
    /// Element type of InsertServiceCall. Under [Serializable], field-based formatting records
    /// private names such as _dealerCallNumber, so renaming a field changes the serialized shape
    /// even when the public property keeps its name.
    /// </summary>
    [Serializable]
    public class Call
    {
        private string _dealerCallNumber = string.Empty;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// The parameters list starts null here, unlike authenticationInfo and the permission
        /// records further down, which create an empty list up front.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string DealerCallNumber
        {
            get { return _dealerCallNumber; }
            set { _dealerCallNumber = value; }
        }
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

    /// <summary>
    /// AddItem2 Class
    /// </summary>
    [Serializable]
    public class AddItem2 : List<additem2>
    {
    }

    /// <summary>
    /// The property names carry a leading underscore (_ItemNumber, _Status), so calling code and
    /// any property-based serializer such as XmlSerializer see those exact names, while the private
    /// fields behind them use the lower-camel forms.
    /// </summary>
    [Serializable]
    public class additem2
    {
        private string _itemNumber = string.Empty;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;

        public string _ItemNumber
        {
            get { return _itemNumber; }
            set { _itemNumber = value; }
        }
        public string _Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string _StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
    }
    /// <summary>
    /// AddMake Class
    /// </summary>
    [Serializable]
    public class AddMake : List<addmake>
    {
    }

    /// <summary>
    /// Same shape as additem2, with a make name in place of an item number. Its status description
    /// field is spelled _statusdescription, with no capital D, so in field-based serialized output
    /// it differs from additem2's _statusDescription.
    /// </summary>
    [Serializable]
    public class addmake
    {
        private string _makeName = string.Empty;
        private string _status = string.Empty;
        private string _statusdescription = string.Empty;

        public string _MakeName
        {
            get { return _makeName; }
            set { _makeName = value; }
        }
        public string _Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string _StatusDescription
        {
            get { return _statusdescription; }
            set { _statusdescription = value; }
        }
    }
    /// <summary>
    /// AddUnit Class
    /// </summary>
    [Serializable]
    public class AddUnit : List<addunit>
    {
    }

    /// <summary>
    /// Element type of AddUnit. It holds one unit string plus the status pair and has no
    /// additional-parameters list, so it has nowhere to carry extra key/value data.
    /// </summary>
    [Serializable]
    public class addunit
    {
        private string _unit = string.Empty;
        private string _status = string.Empty;
        private string _statusdescription = string.Empty;

        public string _Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }
        public string _Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string _StatusDescription
        {
            get { return _statusdescription; }
            set { _statusdescription = value; }
        }
    }
    /// <summary>
    /// AddVendor Class
    /// </summary>
    [Serializable]
    public class AddVendor : List<addvendor>
    {
    }
    /// <summary>
    /// Element type of AddVendor. The vendor number is stored as a string, so values such as
    /// "00123" keep their leading zeros and letters; no numeric check is applied on set.
    /// </summary>
    [Serializable]
    public class addvendor
    {
        private string _vendorNumber = string.Empty;
        private string _status = string.Empty;
        private string _statusdescription = string.Empty;

        public string _VendorNumber
        {
            get { return _vendorNumber; }
            set { _vendorNumber = value; }
        }
        public string _Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string _StatusDescription
        {
            get { return _statusdescription; }
            set { _statusdescription = value; }
        }
    }

    /// <summary>
    /// Asset Id Accessories Class
    /// </summary>
    [Serializable]
    public class AssetIdAccessories : List<assetidaccessories>
    {
    }

    /// <summary>
    /// Element type of AssetIdAccessories. Every field except _quantity starts as an empty string;
    /// the quantity cannot be blank and instead reads 0 until set.
    /// </summary>
    [Serializable]
    public class assetidaccessories
    {
        private string _itemID = string.Empty;
        private string _location = string.Empty;
        /// <summary>
        /// Decimal keeps fractional amounts exact in base ten, so a quantity of 2.5 is stored as
        /// 2.5 with no binary rounding.
        /// </summary>
        private decimal _quantity;
        private string _accessoryEquipmentID = string.Empty;
        private string _accessoryModel = string.Empty;
        private string _accessorySerial = string.Empty;
        private string _accessoryVersion = string.Empty;
        /// <summary>
        /// The two note fields are independent free-text slots. Nothing here limits their length or
        /// combines them.
        /// </summary>
        private string _accessoryNote1 = string.Empty;
        private string _accessoryNote2 = string.Empty;

        public string _ItemID
        {
            get { return _itemID; }
            set { _itemID = value; }
        }
        public string _Location
        {
            get { return _location; }
            set { _location = value; }
        }
        public decimal _Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }
        public string _AccessoryEquipmentID
        {
            get { return _accessoryEquipmentID; }
            set { _accessoryEquipmentID = value; }
        }
        public string _AccessoryModel
        {
            get { return _accessoryModel; }
            set { _accessoryModel = value; }
        }
        public string _AccessorySerial
        {
            get { return _accessorySerial; }
            set { _accessorySerial = value; }
        }
        public string _AccessoryVersion
        {
            get { return _accessoryVersion; }
            set { _accessoryVersion = value; }
        }
        public string _AccessoryNote1
        {
            get { return _accessoryNote1; }
            set { _accessoryNote1 = value; }
        }
        public string _AccessoryNote2
        {
            get { return _accessoryNote2; }
            set { _accessoryNote2 = value; }
        }
    }

    /// <summary>
    /// AssetId Detail Class
    /// </summary>
    [Serializable]
    public class AssetIdDetail : List<assetiddetail>
    {
    }

    /// <summary>
    /// Holds the five identifying strings of an asset row. assetiddetailmore repeats these five and
    /// adds more, but the two types share no base class, so one cannot be passed where the other is
    /// expected and copying between them needs field-by-field assignment.
    /// </summary>
    [Serializable]
    public class assetiddetail
    {
        /// <summary>
        /// These field names are all lower case after the underscore, while assetiddetailmore
        /// spells the same data _equipmentId, _modelNumber and so on, so field-based formatting
        /// writes different names for the same values in the two types.
        /// </summary>
        private string _equipmentid = string.Empty;
        private string _make = string.Empty;
        private string _modelnumber = string.Empty;
        private string _serialnumber = string.Empty;
        private string _macaddress = string.Empty;

        public string _EquipmentID
        {
            get { return _equipmentid; }
            set { _equipmentid = value; }
        }
        public string _Make
        {
            get { return _make; }
            set { _make = value; }
        }
        public string _ModelNumber
        {
            get { return _modelnumber; }
            set { _modelnumber = value; }
        }
        public string _SerialNumber
        {
            get { return _serialnumber; }
            set { _serialnumber = value; }
        }
        public string _MACAddress
        {
            get { return _macaddress; }
            set { _macaddress = value; }
        }
    }

    /// <summary>
    /// AssetId DetailMore Class
    /// </summary>
    [Serializable]
    public class AssetIdDetailMore : List<assetiddetailmore>
    {
    }

    [Serializable]
    public class assetiddetailmore
    {
        private string _equipmentId = string.Empty;
        private string _make = string.Empty;
        private string _modelNumber = string.Empty;
        private string _serialNumber = string.Empty;
        private string _macAddress = string.Empty;
        private string _customerNumber = string.Empty;
        /// <summary>
        /// _installDate has no initializer, so an unset date reads as DateTime.MinValue (1 January
        /// of year 1). DateTime cannot be null, so code that checks for a missing install date has
        /// to compare against that value.
        /// </summary>
        private DateTime _installDate;
        private string _contractType = string.Empty;
        private string _itemID = string.Empty;
        private string _serviceRep = string.Empty;
        private string _site = string.Empty;
        /// <summary>
        /// The mixed underscores and capitals in _system_Host_AssetID, and in its property
        /// _System_Host_AssetID, are emitted exactly as written by any serializer, so both
        /// spellings are part of the serialized shape.
        /// </summary>
        private string _system_Host_AssetID = string.Empty;

        public string _EquipmentID
        {
            get { return _equipmentId; }
            set { _equipmentId = value; }
        }
        public string _Make
        {
            get { return _make; }
            set { _make = value; }
        }
        public string _ModelNumber
        {
            get { return _modelNumber; }
            set { _modelNumber = value; }
        }
        public string _SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }
        public string _MACAddress
        {
            get { return _macAddress; }
            set { _macAddress = value; }
        }
        public string _CustomerNumber
        {
            get { return _customerNumber; }
            set { _customerNumber = value; }
        }
        public DateTime _InstallDate
        {
            get { return _installDate; }
            set { _installDate = value; }
        }
        public string _ContractType
        {
            get { return _contractType; }
            set { _contractType = value; }
        }
        public string _ItemID
        {
            get { return _itemID; }
            set { _itemID = value; }
        }
        public string _ServiceRep
        {
            get { return _serviceRep; }
            set { _serviceRep = value; }
        }
        public string _Site
        {
            get { return _site; }
            set { _site = value; }
        }
        public string _System_Host_AssetID
        {
            get { return _system_Host_AssetID; }
            set { _system_Host_AssetID = value; }
        }
    }

    /// <summary>
    /// AssetId List Class
    /// </summary>
    [Serializable]
    public class AssetIdList : List<assetidlist>
    {
    }
    /// <summary>
    /// Wraps a single string, so an AssetIdList is a list of objects that each carry one asset id,
    /// not a List&lt;string&gt;. Reading the ids means going through _AssetID on each element.
    /// </summary>
    [Serializable]
    public class assetidlist
    {
        private string _assetid = string.Empty;
        public string _AssetID
        {
            get { return _assetid; }
            set { _assetid = value; }
        }
    }

    /// <summary>
    /// Contract Type List
    /// </summary>
    [Serializable]
    public class ContractTypeList : List<contracttypelist>
    {
    }

    /// <summary>
    /// A code and description pair. contracttypedetail repeats both and adds billing and metering
    /// fields, again without a shared base type.
    /// </summary>
    [Serializable]
    public class contracttypelist
    {
        private string _contractType = string.Empty;
        private string _description = string.Empty;

        public string _ContractType
        {
            get { return _contractType; }
            set { _contractType = value; }
        }
        public string _Description
        {
            get { return _description; }
            set { _description = value; }
        }
    }

    /// <summary>
    /// COntract Type Details
    /// </summary>
    [Serializable]
    public class ContractTypeDetail : List<contracttypedetail>
    {
    }

    [Serializable]
    public class contracttypedetail
    {
        private string _contractType = string.Empty;
        private string _description = string.Empty;
        private string _billingFrequency = string.Empty;
        private string _serviceIncluded = string.Empty;
        /// <summary>
        /// _metered and _serviceIncluded are strings rather than bools, so whatever text is
        /// assigned is kept as is; no yes/no parsing happens in this class.
        /// </summary>
        private string _metered = string.Empty;

        public string _ContractType
        {
            get { return _contractType; }
            set { _contractType = value; }
        }
        public string _Description
        {
            get { return _description; }
            set { _description = value; }
        }
        public string _BillingFrequency
        {
            get { return _billingFrequency; }
            set { _billingFrequency = value; }
        }
        public string _ServiceIncluded
        {
            get { return _serviceIncluded; }
            set { _serviceIncluded = value; }
        }
        public string _Metered
        {
            get { return _metered; }
            set { _metered = value; }
        }
    }
    /// <summary>
    /// Authentication Info Class
    /// </summary>
    [Serializable]
    public class Authenticate : List<authenticationInfo>
    {
    }

    /// <summary>
    /// Element type of Authenticate. _isAuthenticated has no initializer and defaults to false, so
    /// a record that is built but never filled reads as not authenticated.
    /// </summary>
    [Serializable]
    public class authenticationInfo
    {
        private bool _isAuthenticated;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// This record creates its parameters list at construction, so a caller can add pairs
        /// without a null check unless the property has since been set to null.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters = new List<KeyValuePair<string, string>>();

        public bool IsAuthenticated
        {
            get { return _isAuthenticated; }
            set { _isAuthenticated = value; }
        }
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }


    /// <summary>
    /// API_NameData class
    /// </summary>
    [DataContract]
    public class API_NameData
    {
        /// <summary>
        /// API_Name
        /// </summary>
        [DataMember]
        public string API_Name;

        /// <summary>
        /// additionalParameters
        /// </summary>
        [DataMember]
        public List<KeyValuePair<string, string>> additionalParameters;
    }


    /// <summary>
    /// InternalEvaluatePermissions Class
    /// </summary>
    [Serializable]
    public class InternalEvaluatePermissions : List<internalEvaluatePermissions>
    {
    }

    /// <summary>
    /// Top of a three-level tree: ListOfAPIs holds internalAPIEntry items, and each entry's
    /// RequiredPermissions holds permissionForAPI items. HasAllPermissions is a separate stored
    /// flag that nothing here derives from the per-permission HasPermission values, so it reads
    /// exactly what was assigned.
    /// </summary>
    [Serializable]
    public class internalEvaluatePermissions
    {
        private bool _hasAllPermissions;
        private List<KeyValuePair<string, string>> _additionalParameters = new List<KeyValuePair<string, string>>();
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// _listOfAPIs has no initializer and stays null until assigned, even though the parameters
        /// list beside it is created eagerly. Check ListOfAPIs for null before walking it.
        /// </summary>
        private InternalAPIPermissionList _listOfAPIs;

        public bool HasAllPermissions
        {
            get { return _hasAllPermissions; }
            set { _hasAllPermissions = value; }
        }

        public InternalAPIPermissionList ListOfAPIs
        {
            get { return _listOfAPIs; }
            set { _listOfAPIs = value; }
        }
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

    }
    /// <summary>
    /// List of API permissions
    /// </summary>
    [Serializable]
    public class InternalAPIPermissionList : List<internalAPIEntry>
    {
    }

    /// <summary>
    /// Its extra-parameter property is named _AdditionalParameters, with a leading underscore,
    /// while the records above and below it use AdditionalParameters. Code that reads that member
    /// by name must handle both spellings.
    /// </summary>
    [Serializable]
    public class internalAPIEntry
    {
        private string _APIName = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// _requiredPermissions starts null. A null value means no list was ever assigned, while an
        /// empty PermissionsForAPI means a list was set that has no items, so callers that treat
        /// these cases differently must check for both.
        /// </summary>
        private PermissionsForAPI _requiredPermissions;

        public string APIName
        {
            get { return _APIName; }
            set { _APIName = value; }
        }

        public PermissionsForAPI RequiredPermissions
        {
            get { return _requiredPermissions; }
            set { _requiredPermissions = value; }
        }

        public List<KeyValuePair<string, string>> _AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
    }
    /// <summary>
    /// PermissionsForAPI
    /// </summary>
    [Serializable]
    public class PermissionsForAPI : List<permissionForAPI>
    {
    }

    /// <summary>
    /// One permission row. _hasPermission defaults to false, so a row whose flag was never set
    /// reads as false.
    /// </summary>
    [Serializable]
    public class permissionForAPI
    {
        private string _permission = string.Empty;
        private string _description = string.Empty;
        private bool _hasPermission;
        /// <summary>
        /// _rights is free text that is not parsed here; its format is whatever the code filling
        /// the record writes.
        /// </summary>
        private string _rights = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters = new List<KeyValuePair<string, string>>();

        public bool HasPermission
        {
            get { return _hasPermission; }
            set { _hasPermission = value; }
        }
        public string Permission
        {
            get { return _permission; }
            set { _permission = value; }
        }
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        public string Rights
        {
            get { return _rights; }
            set { _rights = value; }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

    /// <summary>
    /// Post Physical Inventory Count class
    /// </summary>
    [DataContract]
    public class ESN_InventoryCount
    {
        /// <summary>
        /// ItemNumber
        /// </summary>
        [DataMember]
        public string ItemNumber;

        /// <summary>
        /// Warehouse
        /// </summary>
        [DataMember]
        public string Warehouse;

        /// <summary>
        /// Bin
        /// </summary>
        [DataMember]
        public string Bin;

        /// <summary>
        /// QuantityCounted
        /// </summary>
        [DataMember]
        public decimal QuantityCounted;

        /// <summary>
        /// InventoriedBy
        /// </summary>
        [DataMember]
        public string InventoriedBy;

        /// <summary>
        /// SerialNumbers
        /// </summary>
        [DataMember]
        public ESN_SerialNumber[] SerialNumbers;

        /// <summary>
        /// additionalParameters
        /// </summary>
        [DataMember]
        public List<KeyValuePair<string, string>> additionalParameters;
    }
    /// <summary>
    /// ESN_SerialNumber
    /// </summary>
    [DataContract]
    public class ESN_SerialNumber
    {
        /// <summary>
        /// SerialNumber
        /// </summary>
        [DataMember]
        public string SerialNumber;
    }
    /// <summary>
    /// GetPhysicalInventoryCounts Class
    /// </summary>
    [Serializable]
    public class GetPhysicalInventoryCounts : List<getPhysicalInventoryList>
    {
    }

    /// <summary>
    /// Element type of GetPhysicalInventoryCounts. It pairs a PhysicalInventoryArray with the
    /// Status and StatusDescription strings and an optional parameters list.
    /// </summary>
    [Serializable]
    public class getPhysicalInventoryList
    {
        private string _Status = string.Empty;
        private string _StatusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        /// <summary>
        /// This is an auto-implemented property with no explicit field or initializer, so it starts
        /// null, unlike the string members beside it, which start empty.
        /// </summary>
        public PhysicalInventoryArray PhysicalInventoryArray
        {
            get;
            set;
        }

        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
        public string StatusDescription
        {
            get { return _StatusDescription; }
            set { _StatusDescription = value; }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }


    /// <summary>
    /// Physical Inventory Array Class
    /// </summary>
    [Serializable]
    public class PhysicalInventoryArray : List<physicalInventoryEntry>
    {
    }

    /// <summary>
    /// One line of a physical inventory. _IsSerialized and _SerialNumber are set independently;
    /// nothing here requires a serial number only when IsSerialized is true, or the reverse.
    /// </summary>
    [Serializable]
    public class physicalInventoryEntry
    {
        private string _PhysicalInventoryNumber = string.Empty;
        private string _ItemNumber = string.Empty;
        private string _ItemDescription = string.Empty;
        private bool _IsSerialized;
        private string _SerialNumber = string.Empty;
        private string _Warehouse = string.Empty;
        private string _WarehouseDescription = string.Empty;
        private string _Bin = string.Empty;
        private string _BinDescription = string.Empty;
        /// <summary>
        /// The explicit 0.0M keeps a decimal scale of one, so QuantityOnHand.ToString() on an unset
        /// entry gives "0.0" rather than "0".
        /// </summary>
        private decimal _QuantityOnHand = 0.0M;
        /// <summary>
        /// The counted quantity is held as text, unlike QuantityOnHand here and
        /// ESN_InventoryCount.QuantityCounted, which are decimal, so converting between them needs
        /// parsing, and "" is a possible value.
        /// </summary>
        private string _QuantityCounted = string.Empty;
        private string _InventoriedBy = string.Empty;
        /// <summary>
        /// _Posted is a string rather than a bool, so callers compare its text; nothing here
        /// converts it to true or false.
        /// </summary>
        private string _Posted = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string PhysicalInventoryNumber
        {
            get { return _PhysicalInventoryNumber; }
            set { _PhysicalInventoryNumber = value; }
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
        public bool IsSerialized
        {
            get { return _IsSerialized; }
            set { _IsSerialized = value; }
        }
        public string SerialNumber
        {
            get { return _SerialNumber; }
            set { _SerialNumber = value; }
        }
        public string Warehouse
        {
            get { return _Warehouse; }
            set { _Warehouse = value; }
        }
        public string WarehouseDescription
        {
            get { return _WarehouseDescription; }
            set { _WarehouseDescription = value; }
        }
        public string Bin
        {
            get { return _Bin; }
            set { _Bin = value; }
        }
        public string BinDescription
        {
            get { return _BinDescription; }
            set { _BinDescription = value; }
        }
        public decimal QuantityOnHand
        {
            get { return _QuantityOnHand; }
            set { _QuantityOnHand = value; }
        }
        public string QuantityCounted
        {
            get { return _QuantityCounted; }
            set { _QuantityCounted = value; }
        }
        public string InventoriedBy
        {
            get { return _InventoriedBy; }
            set { _InventoriedBy = value; }
        }
        public string Posted
        {
            get { return _Posted; }
            set { _Posted = value; }
        }
        /// <summary>
        /// As in internalAPIEntry, the underscore-prefixed property name differs from the
        /// AdditionalParameters name on the wrapper record that holds this array.
        /// </summary>
        public List<KeyValuePair<string, string>> _AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
    /// <summary>
    /// GetPhysicalInventoryCountList Class
    /// </summary>
    [Serializable]
    public class GetPhysicalInventoryCountList : List<getPhysicalInventoryCountList>
    {
    }

    /// <summary>
    /// Element type of GetPhysicalInventoryCountList. It mirrors getPhysicalInventoryList but
    /// carries a PhysicalInventoryCountArray in a field-backed property instead of an
    /// auto-property.
    /// </summary>
    [Serializable]
    public class getPhysicalInventoryCountList
    {
        private string _Status = string.Empty;
        private string _StatusDescription = string.Empty;
        /// <summary>
        /// Has no initializer, so PhysicalInventoryCountArray reads null until a caller assigns an
        /// array.
        /// </summary>
        private PhysicalInventoryCountArray _PhysicalInventoryCountArray;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public PhysicalInventoryCountArray PhysicalInventoryCountArray
        {
            get { return _PhysicalInventoryCountArray; }
            set { _PhysicalInventoryCountArray = value; }
        }
        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
        public string StatusDescription
        {
            get { return _StatusDescription; }
            set { _StatusDescription = value; }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
    /// <summary>
    /// Physical Inventory Count Array
    /// </summary>
    [Serializable]
    public class PhysicalInventoryCountArray : List<physicalInventoryCount>
    {
    }

    [Serializable]
    public class physicalInventoryCount
    {
        private string _PhysicalInventoryNumber = string.Empty;
        private string _Description = string.Empty;
        private string _Warehouse = string.Empty;
        private string _PhysicalInventoryStatus = string.Empty;
        private string _AdjustmentCode = string.Empty;
        private string _EnteredBy = string.Empty;
        /// <summary>
        /// DateTime.MinValue is also what an unassigned DateTime holds, so this initializer changes
        /// nothing. An unset entry date reads as year 1, just as _installDate does in
        /// assetiddetailmore.
        /// </summary>
        private DateTime _EnteredDate = DateTime.MinValue;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string PhysicalInventoryNumber
        {
            get { return _PhysicalInventoryNumber; }
            set { _PhysicalInventoryNumber = value; }
        }
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        public string Warehouse
        {
            get { return _Warehouse; }
            set { _Warehouse = value; }
        }
        public string PhysicalInventoryStatus
        {
            get { return _PhysicalInventoryStatus; }
            set { _PhysicalInventoryStatus = value; }
        }
        public string AdjustmentCode
        {
            get { return _AdjustmentCode; }
            set { _AdjustmentCode = value; }
        }
        public string EnteredBy
        {
            get { return _EnteredBy; }
            set { _EnteredBy = value; }
        }
        public DateTime EnteredDate
        {
            get { return _EnteredDate; }
            set { _EnteredDate = value; }
        }
        /// <summary>
        /// The underscore-prefixed property name matches physicalInventoryEntry but not the
        /// AdditionalParameters on the wrapper record above it.
        /// </summary>
        public List<KeyValuePair<string, string>> _AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

    /// <summary>
    /// Delete Files
    /// </summary>
    [Serializable]
    public class ECIDHDDBFileDelete : List<privilixDHDDBFileDelete>
    {
    }

    /// <summary>
    /// Element type of ECIDHDDBFileDelete. It holds two int ids plus the status pair. Both ids
    /// default to 0, and the type gives no way to tell an unset id from one actually set to 0.
    /// </summary>
    [Serializable]
    public class privilixDHDDBFileDelete
    {
        private int _DBFileHeaderID;
        private int _DBFileID;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public int DBFileHeaderID
        {
            get { return _DBFileHeaderID; }
            set { _DBFileHeaderID = value; }
        }
        public int DBFileID
        {
            get { return _DBFileID; }
            set { _DBFileID = value; }
        }
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

    /// <summary>
    /// Get Sage Settings
    /// </summary>
    [Serializable]
    public class TALVIVEXGetSageSettings : List<talviVexGetSageSettings>
    {
    }

    /// <summary>
    /// Wraps a TALVIVEXGetSageSettingArray of name/value rows together with the Status pair and an
    /// optional parameters list.
    /// </summary>
    [Serializable]
    public class talviVexGetSageSettings
    {
        /// <summary>
        /// _settings has no initializer, so Settings is null until assigned; enumerate it only
        /// after a null check.
        /// </summary>
        private TALVIVEXGetSageSettingArray _settings;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public TALVIVEXGetSageSettingArray Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
    /// <summary>
    /// Sage Setting Array
    /// </summary>
    [Serializable]
    public class TALVIVEXGetSageSettingArray : List<talviVexGetSageSetting>
    {
    }

    /// <summary>
    /// Sage setting
    /// </summary>
    [Serializable]
    public class talviVexGetSageSetting
    {
        /// <summary>
        /// Holds a name/value pair as a class rather than a KeyValuePair, which is an immutable
        /// struct, so both parts can be changed after creation and each row can carry its own
        /// additional parameters.
        /// </summary>
        private string _name = string.Empty;
        private string _value = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

    /// <summary>
    /// Link Note To Ticket
    /// </summary>
    [Serializable]
    public class TALVIVEXLinkNoteToTicket : List<talviVexLinkNoteToTicket>
    {
    }

    /// <summary>
    /// Element type of TALVIVEXLinkNoteToTicket. _noteID and _noteDetailID are ints that read 0
    /// until set, alongside the usual Status pair.
    /// </summary>
    [Serializable]
    public class talviVexLinkNoteToTicket
    {
        private int _noteID;
        private int _noteDetailID;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;
        public int NoteID
        {
            get { return _noteID; }
            set { _noteID = value; }
        }
        public int NoteDetailID
        {
            get { return _noteDetailID; }
            set { _noteDetailID = value; }
        }
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

    /// <summary>
    /// Insert Ticket Notes
    /// </summary>
    [Serializable]
    public class TALVIVEXInsertTicketNote : List<talviVexInsertTicketNote>
    {
    }

    /// <summary>
    /// Element type of TALVIVEXInsertTicketNote. It shares the NoteID and NoteDetailID pair with
    /// talviVexLinkNoteToTicket and adds the note text, a create date, a read flag and a contact.
    /// </summary>
    [Serializable]
    public class talviVexInsertTicketNote
    {
        private int _noteID;
        private int _noteDetailID;
        private string _note = string.Empty;
        /// <summary>
        /// Starts at DateTime.MinValue, the same as an unassigned DateTime, so a note whose date
        /// was never set reads as year 1. _noteRead likewise reads false until set.
        /// </summary>
        private DateTime _detailCreateDate = DateTime.MinValue;
        private bool _noteRead;
        private string _contact = string.Empty;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public int NoteID
        {
            get { return _noteID; }
            set { _noteID = value; }
        }
        public int NoteDetailID
        {
            get { return _noteDetailID; }
            set { _noteDetailID = value; }
        }
        public string Note
        {
            get { return _note; }
            set { _note = value; }
        }
        public DateTime DetailCreateDate
        {
            get { return _detailCreateDate; }
            set { _detailCreateDate = value; }
        }
        public bool NoteRead
        {
            get { return _noteRead; }
            set { _noteRead = value; }
        }
        public string Contact
        {
            get { return _contact; }
            set { _contact = value; }
        }
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

    /// <summary>
    /// Read Registry Value
    /// </summary>
    [Serializable]
    public class TALVIVEXCoGetRegValue : List<talviVexCoGetRegValue>
    {
    }
    /// <summary>
    /// Element type of TALVIVEXCoGetRegValue. Type and Value are both strings, so values of any
    /// kind are carried as text; nothing in this class converts Value according to Type, so any
    /// parsing is left to callers.
    /// </summary>
    [Serializable]
    public class talviVexCoGetRegValue
    {
        private string _type = string.Empty;
        private string _value = string.Empty;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
    /// <summary>
    /// TALVIVEXFindAny Class
    /// </summary>
    [Serializable]
    public class TALVIVEXFindAny : List<talviVexFindAny>
    {
    }

}
