/*
 * Models one item as a serializable record with many attributes of mixed types, and provides a
 * list type for several items. Only _itemNumber and _categoryCode start as empty strings, and
 * every other string starts null. Money, quantity and weight values use decimal, counts and flags
 * use int or bool, and dates use DateTime, so unset values of those types read as zero, false or
 * DateTime.MinValue. Every property simply reads or writes its field, so nothing keeps related
 * fields, such as a number and its description or a weight and its unit, consistent with each
 * other.
 */
using System; 
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// The collection adds no members to List, so its order, duplicates and empty state are those
    /// of a plain List of getItem.
    /// </summary>
    [Serializable]
    // ReSharper disable InconsistentNaming
    public class GetItem : List<getItem>
    // ReSharper restore InconsistentNaming
    {
    }

    /// <summary>
    /// A field-based serializer writes each private field, including null strings and MinValue
    /// dates, so a round trip reproduces unset values as they were instead of turning them into
    /// empty strings.
    /// </summary>
    [Serializable]
    // ReSharper disable InconsistentNaming
    public class getItem
    {
        /// <summary>
        /// Only this field and _categoryCode are initialised to empty strings. Every other string
        /// field in the class starts null, so string methods called on those fields before a value
        /// is assigned throw NullReferenceException.
        /// </summary>
        private string _itemNumber = string.Empty;
        public string _ItemNumber
        {
            get
            {
                return _itemNumber;
            }
            set
            {
                _itemNumber = value;
            }
        }
        private string _categoryCode = string.Empty;
        public string _CategoryCode
        {
            get
            {
                return _categoryCode;
            }
            set {
                _categoryCode = value;
            }
        }
        /// <summary>
        /// This field has no initializer, so it reads as null until it is set, unlike the two
        /// strings above it.
        /// </summary>
        private string _equipmentCode;
        public string _EquipmentCode
        {
            get
            {
                return _equipmentCode;
            }
            set {
                _equipmentCode = value;
            }
        }
        private string _inventoryCode;
        public string _InventoryCode
        {
            get
            {
                return _inventoryCode;
            }
            set {
                _inventoryCode = value;
            }
        }
        private string _salesCode;
        public string _SalesCode
        {
            get
            {
                return _salesCode;
            }
            set {
                _salesCode = value;
            }
        }
        private string _serviceCode;
        public string _ServiceCode
        {
            get {
                return _serviceCode;
            }
            set {
                _serviceCode = value;
            }
        }
        private string _barCode;
        public string _BarCode
        {
            get
            {
                return _barCode;
            }
            set {
                _barCode = value;
            }
        }
        /// <summary>
        /// Cost, MSRP, price, on-hand quantity and weight use decimal, which stores base-10
        /// fractions exactly: 0.1m + 0.2m equals 0.3m, where double gives 0.30000000000000004. An
        /// unset value reads as 0, the same as a real zero.
        /// </summary>
        private decimal _cost;
        public decimal _Cost
        {
            get
            {
                return _cost;
            }
            set {
                _cost = value;
            }
        }
        private string _description;
        public string _Description
        {
            get
            {
                return _description;
            }
            set {
                _description = value;
            }
        }
        /// <summary>
        /// The type number and _itemTypeDescription are set independently, and nothing here keeps
        /// them in agreement. If unset, the number reads as 0.
        /// </summary>
        private int _itemType;
        public int _ItemType
        {
            get
            {
                return _itemType;
            }
            set {
                _itemType = value;
            }
        }
        private string _itemTypeDescription;
        public string _ItemTypeDescription
        {
            get
            {
                return _itemTypeDescription;
            }
            set {
                _itemTypeDescription = value;
            }
        }
        /// <summary>
        /// DateTime is a value type, so an unset introduction date reads as DateTime.MinValue
        /// (0001-01-01 00:00) rather than null. Comparing against that value is the only way to
        /// detect that no date was given.
        /// </summary>
        private DateTime _introductionDate;
        public DateTime _IntroductionDate
        {
            get
            {
                return _introductionDate;
            }
            set {
                _introductionDate = value;
            }
        }
        private string _make;
        public string _Make
        {
            get
            {
                return _make;
            }
            set {
                _make = value;
            }
        }
        /// <summary>
        /// _metered, like every bool in this class, defaults to false, so an unset flag cannot be
        /// told apart from an explicit false.
        /// </summary>
        private bool _metered;
        public bool _Metered
        {
            get
            {
                return _metered;
            }
            set {
                _metered = value;
            }
        }
        private string _model;
        public string _Model
        {
            get
            {
                return _model;
            }
            set {
                _model = value;
            }
        }
        private decimal _msrp;
        public decimal _MSRP
        {
            get
            {
                return _msrp;
            }
            set {
                _msrp = value;
            }
        }
        private string _oemNumber;
        public string _OEMNumber
        {
            get
            {
                return _oemNumber;
            }
            set {
                _oemNumber = value;
            }
        }
        /// <summary>
        /// On-hand quantity is decimal, so fractional amounts such as 2.5 are kept as given, and no
        /// check rejects negative values.
        /// </summary>
        private decimal _onHandQty;
        public decimal _OnHandQty
        {
            get
            {
                return _onHandQty;
            }
            set {
                _onHandQty = value;
            }
        }
        private decimal _price;
        public decimal _Price
        {
            get
            {
                return _price;
            }
            set {
                _price = value;
            }
        }
        private string _remarks;
        public string _Remarks
        {
            get
            {
                return _remarks;
            }
            set {
                _remarks = value;
            }
        }
        private bool _returnable;
        public bool _Returnable
        {
            get
            {
                return _returnable;
            }
            set {
                _returnable = value;
            }
        }
        private string _segment;
        public string _Segment
        {
            get
            {
                return _segment;
            }
            set {
                _segment = value;
            }
        }
        private bool _serialized;
        public bool _Serialized
        {
            get
            {
                return _serialized;
            }
            set {
                _serialized = value;
            }
        }
        private string _serviceCodeCategory;
        public string _ServiceCodeCategory
        {
            get
            {
                return _serviceCodeCategory;
            }
            set {
                _serviceCodeCategory = value;
            }
        }
        /// <summary>
        /// Any int is accepted for the tax flag, and the class itself gives no meaning to
        /// particular values; 0 is what an unset record holds.
        /// </summary>
        private int _taxFlag;
        public int _TaxFlag
        {
            get
            {
                return _taxFlag;
            }
            set {
                _taxFlag = value;
            }
        }
        private string _unitOfMeasure;
        public string _UnitOfMeasure
        {
            get
            {
                return _unitOfMeasure;
            }
            set {
                _unitOfMeasure = value;
            }
        }
        private string _vendorStatus;
        public string _VendorStatus
        {
            get
            {
                return _vendorStatus;
            }
            set {
                _vendorStatus = value;
            }
        }
        /// <summary>
        /// The weight holds only a number and _weightUnitOfMeasure holds the unit, and the two are
        /// stored independently. Changing the unit leaves the number untouched, so both values must
        /// be updated together.
        /// </summary>
        private decimal _weight;
        public decimal _Weight
        {
            get
            {
                return _weight;
            }
            set {
                _weight = value;
            }
        }
        private string _weightUnitOfMeasure;
        public string _WeightUnitOfMeasure
        {
            get
            {
                return _weightUnitOfMeasure;
            }
            set {
                _weightUnitOfMeasure = value;
            }
        }
        /// <summary>
        /// An unset yield reads as 0, and a negative int is stored as given.
        /// </summary>
        private int _yield;
        public int _Yield
        {
            get
            {
                return _yield;
            }
            set {
                _yield = value;
            }
        }
        /// <summary>
        /// The model fields from _modelActive to _modelIsAccessory are independent values. Setting
        /// _model does not update them, and they do not update it.
        /// </summary>
        private bool _modelActive;
        public bool _ModelActive
        {
            get
            {
                return _modelActive;
            }
            set {
                _modelActive = value;
            }
        }
        private string _modelDescription;
        public string _ModelDescription
        {
            get
            {
                return _modelDescription;
            }
            set {
                _modelDescription = value;
            }
        }
        private bool _modelIsHost;
        public bool _ModelIsHost
        {
            get
            {
                return _modelIsHost;
            }
            set {
                _modelIsHost = value;
            }
        }
        private string _modelCategory;
        public string _ModelCategory
        {
            get
            {
                return _modelCategory;
            }
            set {
                _modelCategory = value;
            }
        }
        private bool _modelIsAccessory;
        public bool _ModelIsAccessory
        {
            get
            {
                return _modelIsAccessory;
            }
            set {
                _modelIsAccessory = value;
            }
        }
        /// <summary>
        /// Both discontinued dates default to DateTime.MinValue when unset, so a test such as date
        /// &lt; DateTime.Today is already true for an item that never received a date.
        /// </summary>
        private DateTime _mfgDiscontinuedDate;
        public DateTime _MfgDiscontinuedDate
        {
            get
            {
                return _mfgDiscontinuedDate;
            }
            set {
                _mfgDiscontinuedDate = value;
            }
        }
        private DateTime _serviceDiscontinuedDate;
        public DateTime _ServiceDiscontinuedDate
        {
            get
            {
                return _serviceDiscontinuedDate;
            }
            set {
                _serviceDiscontinuedDate = value;
            }
        }
        private bool _oemCompatible;
        public bool _OEMCompatible
        {
            get
            {
                return _oemCompatible;
            }
            set {
                _oemCompatible = value;
            }
        }
        /// <summary>
        /// The last flag also defaults to false, as do all bool fields in this record.
        /// </summary>
        private bool _webEnabled;
        public bool _WebEnabled
        {
            get
            {
                return _webEnabled;
            }
            set {
                _webEnabled = value;
            }
        }
    }
    // ReSharper restore InconsistentNaming
}
