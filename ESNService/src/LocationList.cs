/*
 * Gathers the data types used for transfer: two data-contract classes with public fields, and
 * several serializable pairs of a record and a list. AssetData and ItemData mark every field with
 * [DataMember], so a data-contract serializer includes each of them. The other records keep
 * private string fields, all starting empty, behind pass-through properties. locationlist2 is the
 * only composite: it holds a Locations list, two status strings and an optional list of key and
 * value pairs, and GetLocationList carries several of those records.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// A data-contract serializer writes only members marked [DataMember]. A field added here
    /// without that attribute is silently left out of the serialized form.
    /// </summary>
    [DataContract]
    public class AssetData
    {
        [DataMember]
        public string meterUse;
        [DataMember]
        public string meterCode;
        /// <summary>
        /// meterDate is a DateTime, so an unset value is 0001-01-01 rather than null.
        /// </summary>
        [DataMember]
        public DateTime meterDate;
        /// <summary>
        /// meterRead and serviceRead are int, unlike the string reading in meterReads. Values above
        /// 2,147,483,647 cannot be stored, and both default to 0.
        /// </summary>
        [DataMember]
        public int meterRead;
        [DataMember]
        public int serviceRead;
        [DataMember]
        public string comments;
    }

    [DataContract]
    public class ItemData
    {
        [DataMember]
        public string itemId;
        /// <summary>
        /// orderQuantity is decimal, so a quantity such as 1.5 is kept exactly, and no check
        /// rejects zero or negative values.
        /// </summary>
        [DataMember]
        public decimal orderQuantity;
        [DataMember]
        public string location;
        /// <summary>
        /// productTaxExempt is a string, not a bool, and the class attaches no meaning to its
        /// contents.
        /// </summary>
        [DataMember]
        public string productTaxExempt;
        /// <summary>
        /// The field pairs with itemId the same way itemidlist pairs _ItemId with _VendorNumber.
        /// </summary>
        [DataMember]
        public string vendorNumber;
    }

    /// <summary>
    /// Adds no members to List; the serializable attribute on the derived class lets the list
    /// itself be serialized under this name.
    /// </summary>
    [Serializable()]
    public class InvoiceList : List<invoiceList>
    {
    }

    [Serializable()]
    public class invoiceList
    {
        #region Parameters

        /// <summary>
        /// The Parameters region holds the backing fields and the Methods region holds the
        /// properties over them; all three fields start empty.
        /// </summary>
        private string _internalinvoicenumber = string.Empty;
        private string _invoicetype = string.Empty;
        /// <summary>
        /// The invoice date is text, with no parsing or format check when it is set.
        /// </summary>
        private string _invoicedate = string.Empty;


        #endregion

        #region Methods

        public string _InternalInvoiceNumber
        {
            get
            {
                return _internalinvoicenumber;
            }
            set
            {
                _internalinvoicenumber = value;
            }
        }

        public string _InvoiceType
        {
            get
            {
                return _invoicetype;
            }
            set
            {
                _invoicetype = value;
            }
        }

        public string _InvoiceDate
        {
            get
            {
                return _invoicedate;
            }
            set
            {
                _invoicedate = value;
            }
        }
        #endregion
    }

    [Serializable()]
    public class ItemDetail : List<itemdetail>
    {
    }

    /// <summary>
    /// All ten fields are strings that start empty, including the date, price and cost, so none of
    /// them is checked or converted when it is stored.
    /// </summary>
    [Serializable()]
    public class itemdetail
    {
        #region Parameters

        private string _vendornumber = string.Empty;
        private string _vendorproductnumber = string.Empty;
        private string _oemnumber = string.Empty;
        private string _category = string.Empty;
        private string _description = string.Empty;
        /// <summary>
        /// Stored as text, so comparing two established dates as strings orders them by characters,
        /// not by time.
        /// </summary>
        private string _dateestablished = string.Empty;
        private string _unitofmeasure = string.Empty;
        private string _model = string.Empty;
        /// <summary>
        /// _price and _cost are strings here, unlike the decimal _Price and _Cost in getItem.
        /// decimal.Parse throws on the empty default, so TryParse or an emptiness check is needed
        /// before doing arithmetic.
        /// </summary>
        private string _price = string.Empty;
        private string _cost = string.Empty;


        #endregion

        #region Methods

        public string _VendorNumber
        {
            get
            {
                return _vendornumber;
            }
            set
            {
                _vendornumber = value;
            }
        }

        public string _VendorProductNumber
        {
            get
            {
                return _vendorproductnumber;
            }
            set
            {
                _vendorproductnumber = value;
            }
        }

        public string _OEMNumber
        {
            get
            {
                return _oemnumber;
            }
            set
            {
                _oemnumber = value;
            }
        }

        public string _Category
        {
            get
            {
                return _category;
            }
            set
            {
                _category = value;
            }
        }

        public string _Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        public string _DateEstablished
        {
            get
            {
                return _dateestablished;
            }
            set
            {
                _dateestablished = value;
            }
        }

        public string _UnitOfMeasure
        {
            get
            {
                return _unitofmeasure;
            }
            set
            {
                _unitofmeasure = value;
            }
        }

        public string _Model
        {
            get
            {
                return _model;
            }
            set
            {
                _model = value;
            }
        }

        public string _Price
        {
            get
            {
                return _price;
            }
            set
            {
                _price = value;
            }
        }

        public string _Cost
        {
            get
            {
                return _cost;
            }
            set
            {
                _cost = value;
            }
        }
        #endregion
    }

    [Serializable()]
    public class ItemIdDetail : List<itemiddetail>
    {
    }

    /// <summary>
    /// A narrower view of an item that carries a vendor name instead of a vendor number; all four
    /// strings start empty.
    /// </summary>
    [Serializable()]
    public class itemiddetail
    {
        #region Parameters

        private string _vendorproductnumber = string.Empty;
        private string _oemnumber = string.Empty;
        private string _vendorname = string.Empty;
        private string _description = string.Empty;


        #endregion

        #region Methods

        public string _VendorProductNumber
        {
            get
            {
                return _vendorproductnumber;
            }
            set
            {
                _vendorproductnumber = value;
            }
        }

        public string _OEMNumber
        {
            get
            {
                return _oemnumber;
            }
            set
            {
                _oemnumber = value;
            }
        }

        public string _VendorName
        {
            get
            {
                return _vendorname;
            }
            set
            {
                _vendorname = value;
            }
        }

        public string _Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }
        #endregion
    }

    [Serializable()]
    public class ItemIdList : List<itemidlist>
    {
    }

    /// <summary>
    /// A pair of an item id and a vendor number that start empty; a list may hold the same pair
    /// more than once.
    /// </summary>
    [Serializable()]
    public class itemidlist
    {
        #region Parameters

        private string _itemid = string.Empty;
        private string _vendornumber = string.Empty;


        #endregion

        #region Methods

        public string _ItemId
        {
            get
            {
                return _itemid;
            }
            set
            {
                _itemid = value;
            }
        }

        public string _VendorNumber
        {
            get
            {
                return _vendornumber;
            }
            set
            {
                _vendornumber = value;
            }
        }
        #endregion
    }

    [Serializable()]
    public class LocationDetail : List<locationdetail>
    {
    }

    [Serializable()]
    public class locationdetail
    {
        #region Parameters

        /// <summary>
        /// The three quantities are strings, so no numeric range applies, and summing them requires
        /// parsing each one first; an empty string means the value was never set.
        /// </summary>
        private string _quantityallocated = string.Empty;
        private string _quantityonhand = string.Empty;
        private string _quantityonorder = string.Empty;


        #endregion

        #region Methods

        public string _QuantityAllocated
        {
            get
            {
                return _quantityallocated;
            }
            set
            {
                _quantityallocated = value;
            }
        }

        public string _QuantityOnHand
        {
            get
            {
                return _quantityonhand;
            }
            set
            {
                _quantityonhand = value;
            }
        }

        public string _QuantityOnOrder
        {
            get
            {
                return _quantityonorder;
            }
            set
            {
                _quantityonorder = value;
            }
        }
        #endregion
    }

    [Serializable()]
    public class LocationList : List<locationlist>
    {
    }

    [Serializable()]
    public class locationlist
    {
        #region Parameters

        /// <summary>
        /// A location number and a description, both empty until assigned and stored exactly as
        /// given.
        /// </summary>
        private string _locationnumber = string.Empty;
        private string _description = string.Empty;


        #endregion

        #region Methods

        public string _LocationNumber
        {
            get
            {
                return _locationnumber;
            }
            set
            {
                _locationnumber = value;
            }
        }

        public string _Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Holds locationlist2 records, not locationlist, despite the similar names; it adds nothing to
    /// List.
    /// </summary>
    [Serializable()]
    // ReSharper disable once InconsistentNaming
    public class GetLocationList : List<locationlist2>
    {
    }

    [Serializable()]
    public class locationlist2
    {
        #region Parameters

        /// <summary>
        /// A new empty Locations list is created for each instance, so callers can add to it at
        /// once. The setter stores whatever reference it receives, including null, and later reads
        /// then return null.
        /// </summary>
        private Locations _locations = new Locations();
        /// <summary>
        /// The two status strings start empty and are independent; setting Status does not change
        /// StatusDescription.
        /// </summary>
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// There is no initializer, so AdditionalParameters reads null until it is assigned. This
        /// differs from getESNServiceVersion, whose list of the same type starts empty, so a null
        /// check is needed before adding here.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        #endregion

        #region Methods

        public Locations Locations
        {
            get
            {
                return _locations;
            }
            set
            {
                _locations = value;
            }
        }

        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }

        public string StatusDescription
        {
            get
            {
                return _statusDescription;
            }
            set
            {
                _statusDescription = value;
            }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get
            {
                return _additionalParameters;
            }
            set
            {
                _additionalParameters = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Holds the Location entries of one locationlist2 record; as declared, it adds nothing to
    /// List.
    /// </summary>
    [Serializable()]
    // ReSharper disable once InconsistentNaming
    public class Locations : List<Location>
    {
    }
}
