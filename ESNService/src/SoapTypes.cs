/*
 * Defines plain serializable data holders that nest into a few trees of typed lists. Each class
 * keeps its values in private fields behind get/set properties that store and return the value
 * unchanged, with no checks or conversion. Strings start as string.Empty and numbers as zero, so a
 * freshly built object reads as blank rather than null. The nested lists are created up front by
 * constructors: GetMeterDueList holds Customer, which holds an EquipmentList of Equipment, which
 * holds a MeterList of Meters. InvoiceDetail holds invoiceDetail, which holds an InvoiceArray of
 * invoiceArray. The other list types each hold flat rows of status or confirmation strings.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One invoice line item. It carries every field of invoiceArray plus _ChargeType and
/// _AdditionalParameters. No list type in this file is declared over it, so a caller that wants a
/// collection of these builds its own. [Serializable] lets the runtime serializer copy all of its
/// private fields, including the unset ones.
/// </summary>
[Serializable]
public class invoiceArray2
{
    public string _AssetID
    {
        get
        {
            return _assetid;
        }
        set
        {
            _assetid = value;
        }
    }

    public string _SystemHostAssetID
    {
        get
        {
            return _systemhostassetid;
        }
        set
        {
            _systemhostassetid = value;
        }
    }

    public string _ItemID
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

    public string _Location
    {
        get
        {
            return _location;
        }
        set
        {
            _location = value;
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

    /// <summary>
    /// Quantity, unit price and extended price are stored as decimal so that money and counts keep
    /// exact base-ten values. A new instance holds 0 in each until a caller assigns one.
    /// </summary>
    public decimal _Quantity
    {
        get
        {
            return _quantity;
        }
        set
        {
            _quantity = value;
        }
    }

    public decimal _UnitPrice
    {
        get
        {
            return _unitprice;
        }
        set
        {
            _unitprice = value;
        }
    }

    /// <summary>
    /// The extended price is stored as given and is never computed from the other fields. For
    /// example, setting _Quantity to 3 and _UnitPrice to 2.50 leaves _ExtendedPrice at 0 until a
    /// caller sets it to 7.50 itself.
    /// </summary>
    public decimal _ExtendedPrice
    {
        get
        {
            return _extendedprice;
        }
        set
        {
            _extendedprice = value;
        }
    }

    public string _ContractType
    {
        get
        {
            return _contracttype;
        }
        set
        {
            _contracttype = value;
        }
    }

    /// <summary>
    /// Coverage dates are kept as raw strings with no parsing or format check. Any ordering of
    /// from-date against to-date is left to whatever code reads or writes them.
    /// </summary>
    public string _CoveragePeriodFromDate
    {
        get
        {
            return _coverageperiodfromdate;
        }
        set
        {
            _coverageperiodfromdate = value;
        }
    }

    public string _CoveragePeriodToDate
    {
        get
        {
            return _coverageperiodtodate;
        }
        set
        {
            _coverageperiodtodate = value;
        }
    }

    public string _ContractID
    {
        get
        {
            return _contractid;
        }
        set
        {
            _contractid = value;
        }
    }

    public string _MeterCode
    {
        get
        {
            return _metercode;
        }
        set
        {
            _metercode = value;
        }
    }

    /// <summary>
    /// Meter readings here are decimals, but the matching readings in Meters are strings. Code that
    /// copies a Meters._Previous_Read into this field has to parse it first.
    /// </summary>
    public decimal _PreviousMeter
    {
        get
        {
            return _previousmeter;
        }
        set
        {
            _previousmeter = value;
        }
    }

    public string _PreviousMeterDate
    {
        get
        {
            return _previousmeterdate;
        }
        set
        {
            _previousmeterdate = value;
        }
    }

    public decimal _CurrentMeter
    {
        get
        {
            return _currentmeter;
        }
        set
        {
            _currentmeter = value;
        }
    }

    public string _CurrentMeterDate
    {
        get
        {
            return _currentmeterdate;
        }
        set
        {
            _currentmeterdate = value;
        }
    }

    /// <summary>
    /// The copy count is an int that defaults to 0, so an unset value cannot be told apart from a
    /// real zero.
    /// </summary>
    public int _ServiceCopies
    {
        get
        {
            return _servicecopies;
        }
        set
        {
            _servicecopies = value;
        }
    }

    public decimal _ContractedUsage
    {
        get
        {
            return _contractedusage;
        }
        set
        {
            _contractedusage = value;
        }
    }

    public string _CallID
    {
        get
        {
            return _callid;
        }
        set
        {
            _callid = value;
        }
    }

    public string _ChargeType
    {
        get
        {
            return _chargeType;
        }
        set
        {
            _chargeType = value;
        }
    }

    /// <summary>
    /// This list is the one reference field in the class with no initializer, so it is null on a
    /// new instance. A caller must assign a list before adding pairs, or the Add call throws. Using
    /// key/value pairs rather than a dictionary allows duplicate keys and keeps the order in which
    /// pairs were added.
    /// </summary>
    public List<KeyValuePair<string, string>> _AdditionalParameters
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

    /// <summary>
    /// Every string field starts as string.Empty, so a reader sees "" for anything never set. A
    /// setter called with null still stores null, because none of the setters check for it.
    /// </summary>
    private string _assetid = string.Empty;
    private string _systemhostassetid = string.Empty;
    private string _itemid = string.Empty;
    private string _location = string.Empty;
    private string _unitofmeasure = string.Empty;
    private decimal _quantity;
    private decimal _unitprice;
    private decimal _extendedprice;
    private string _contracttype = string.Empty;
    private string _coverageperiodfromdate = string.Empty;
    private string _coverageperiodtodate = string.Empty;
    private string _contractid = string.Empty;
    private string _metercode = string.Empty;
    private decimal _previousmeter;
    private string _previousmeterdate = string.Empty;
    private decimal _currentmeter;
    private string _currentmeterdate = string.Empty;
    private int _servicecopies;
    private decimal _contractedusage;
    private string _callid = string.Empty;
    private string _chargeType = string.Empty;
    private List<KeyValuePair<string, string>> _additionalParameters;
}

/// <summary>
/// A list type over getOrderStatus rows. It adds no members, so it behaves exactly like
/// List&lt;getOrderStatus&gt; but gives the element collection its own type name.
/// </summary>
[Serializable]
public class OrderStatus : List<getOrderStatus>
{
}

/// <summary>
/// One row of order state. The confirmation, status, dates and tracking data are all strings, and
/// the class does not check how they relate. For example, a delivery date can be set while the
/// status is still blank.
/// </summary>
[Serializable]
public class getOrderStatus
{
    public string _Confirmation
    {
        get
        {
            return _confirmation;
        }
        set
        {
            _confirmation = value;
        }
    }

    public string _Status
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

    public string _OrderState
    {
        get
        {
            return _orderState;
        }
        set
        {
            _orderState = value;
        }
    }

    public string _InvoiceDate
    {
        get
        {
            return _invoiceDate;
        }
        set
        {
            _invoiceDate = value;
        }
    }

    public string _ShipMethod
    {
        get
        {
            return _shipMethod;
        }
        set
        {
            _shipMethod = value;
        }
    }

    public string _TrackingNumber
    {
        get
        {
            return _trackingNumber;
        }
        set
        {
            _trackingNumber = value;
        }
    }

    public string _DeliveryDate
    {
        get
        {
            return _deliveryDate;
        }
        set
        {
            _deliveryDate = value;
        }
    }

    /// <summary>
    /// The error text sits beside the normal fields, so one row can carry both results and an error
    /// message. A caller has to decide from the content which of them applies.
    /// </summary>
    public string _ErrorMessage
    {
        get
        {
            return _errorMessage;
        }
        set
        {
            _errorMessage = value;
        }
    }

    private string _confirmation = string.Empty;
    private string _status = string.Empty;
    private string _orderState = string.Empty;
    private string _invoiceDate = string.Empty;
    private string _shipMethod = string.Empty;
    private string _trackingNumber = string.Empty;
    private string _deliveryDate = string.Empty;
    private string _errorMessage = string.Empty;
}

/// <summary>
/// The outer list of the meter-due tree. Each Customer in it owns its own EquipmentList, and each
/// Equipment in that list owns its own MeterList, so the whole tree can be built by adding items at
/// each level.
/// </summary>
[Serializable]
public class GetMeterDueList : List<Customer>
{
}

/// <summary>
/// Customer identity and address fields as strings, plus a per-customer error text, and the
/// customer's equipment list.
/// </summary>
[Serializable]
public class Customer
{
    public string _Confirmation
    {
        get
        {
            return _confirmation;
        }
        set
        {
            _confirmation = value;
        }
    }

    public string _Number
    {
        get
        {
            return _number;
        }
        set
        {
            _number = value;
        }
    }

    public string _Name
    {
        get
        {
            return _name;
        }
        set
        {
            _name = value;
        }
    }

    public string _Address1
    {
        get
        {
            return _address1;
        }
        set
        {
            _address1 = value;
        }
    }

    public string _Address2
    {
        get
        {
            return _address2;
        }
        set
        {
            _address2 = value;
        }
    }

    public string _City
    {
        get
        {
            return _city;
        }
        set
        {
            _city = value;
        }
    }

    public string _State
    {
        get
        {
            return _state;
        }
        set
        {
            _state = value;
        }
    }

    public string _Zip
    {
        get
        {
            return _zip;
        }
        set
        {
            _zip = value;
        }
    }

    public string _Phone
    {
        get
        {
            return _phone;
        }
        set
        {
            _phone = value;
        }
    }

    public string _Fax
    {
        get
        {
            return _fax;
        }
        set
        {
            _fax = value;
        }
    }

    public string _Error
    {
        get
        {
            return _error;
        }
        set
        {
            _error = value;
        }
    }

    /// <summary>
    /// This uses an auto-property with a public setter, unlike the field-backed strings in the same
    /// class. The constructor fills it with an empty list, but a caller can still replace it with
    /// another list or with null.
    /// </summary>
    public EquipmentList EquipmentList { get; set; }

    /// <summary>
    /// Creating the list here means Add can be called on EquipmentList straight after construction.
    /// Each Customer gets its own separate list, so two customers never share one.
    /// </summary>
    public Customer()
    {
        EquipmentList = new EquipmentList();
    }

    private string _confirmation = string.Empty;
    private string _number = string.Empty;
    private string _name = string.Empty;
    private string _address1 = string.Empty;
    private string _address2 = string.Empty;
    private string _city = string.Empty;
    private string _state = string.Empty;
    private string _zip = string.Empty;
    private string _phone = string.Empty;
    private string _fax = string.Empty;
    private string _error = string.Empty;

}

[Serializable]
public class EquipmentList : List<Equipment>
{
}

/// <summary>
/// One piece of equipment with its text fields and its own list of meters, which the constructor
/// creates empty.
/// </summary>
[Serializable]
public class Equipment
{
    public string _Equipid
    {
        get
        {
            return _equipid;
        }
        set
        {
            _equipid = value;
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

    public string _Serial
    {
        get
        {
            return _serial;
        }
        set
        {
            _serial = value;
        }
    }

    public string _Email
    {
        get
        {
            return _email;
        }
        set
        {
            _email = value;
        }
    }

    public string _Contact
    {
        get
        {
            return _contact;
        }
        set
        {
            _contact = value;
        }
    }

    public string _Program_Type
    {
        get
        {
            return _program_type;
        }
        set
        {
            _program_type = value;
        }
    }

    /// <summary>
    /// The meter count is a free-text string, and nothing ties it to Meters.Count. For example, it
    /// can read "2" while the MeterList holds zero or five entries.
    /// </summary>
    public string _Meter_Cnt
    {
        get
        {
            return _meter_cnt;
        }
        set
        {
            _meter_cnt = value;
        }
    }

    /// <summary>
    /// Like Customer.EquipmentList, this is an auto-property that starts as an empty list. A caller
    /// can replace it with another list or with null.
    /// </summary>
    public MeterList Meters { get; set; }

    public Equipment()
    {
        Meters = new MeterList();
    }

    private string _equipid = string.Empty;
    private string _model = string.Empty;
    private string _serial = string.Empty;
    private string _email = string.Empty;
    private string _contact = string.Empty;
    private string _program_type = string.Empty;
    private string _meter_cnt = string.Empty;
   
}

[Serializable]
public class MeterList : List<Meters>
{
}

/// <summary>
/// A single meter entry. The code, description, previous reading and both dates are all strings
/// defaulting to "", so numeric or date handling has to be done by the caller.
/// </summary>
[Serializable]
public class Meters
{
    public string _Meter_Code
    {
        get
        {
            return _meter_code;
        }
        set
        {
            _meter_code = value;
        }
    }

    public string _Meter_Desc
    {
        get
        {
            return _meter_desc;
        }
        set
        {
            _meter_desc = value;
        }
    }

    /// <summary>
    /// The previous reading is kept as text. Parsing it, for instance "12345" to 12345m to fill
    /// invoiceArray._PreviousMeter, is left to the caller, which must also handle "" from an unset
    /// entry.
    /// </summary>
    public string _Previous_Read
    {
        get
        {
            return _previous_read;
        }
        set
        {
            _previous_read = value;
        }
    }

    public string _Prev_Date
    {
        get
        {
            return _prev_date;
        }
        set
        {
            _prev_date = value;
        }
    }

    public string _Due_Date
    {
        get
        {
            return _due_date;
        }
        set
        {
            _due_date = value;
        }
    }

    private string _meter_code = string.Empty;
    private string _meter_desc = string.Empty;
    private string _previous_read = string.Empty;
    private string _prev_date = string.Empty;
    private string _due_date = string.Empty;
}

/// <summary>
/// A list of insertInvoicePayment rows, each holding a status and a status description string.
/// </summary>
[Serializable]
public class InsertInvoicePayments : List<insertInvoicePayment>
{
}

[Serializable]
public class insertInvoicePayment
{
    public string _Status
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

    public string _StatusDescription
    {
        get
        {
            return _statusdescription;
        }
        set
        {
            _statusdescription = value;
        }
    }

    private string _status = string.Empty;
    private string _statusdescription = string.Empty;
}

/// <summary>
/// A list of insertMeterMulti rows. The element has the same two status fields as
/// insertInvoicePayment but is a separate type, so the two do not convert into each other.
/// </summary>
[Serializable]
public class InsertMeterMulti : List<insertMeterMulti>
{
}

[Serializable]
public class insertMeterMulti
{
    public string _Status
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

    public string _StatusDescription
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

    private string _status = string.Empty;
    private string _statusDescription = string.Empty;
}

/// <summary>
/// A list of insertOrder rows, each pairing a confirmation and invoice number with a status and
/// error text.
/// </summary>
[Serializable]
public class InsertOrders : List<insertOrder>
{
}

[Serializable]
public class insertOrder
{
    public string _Confirmation
    {
        get
        {
            return _confirmation;
        }
        set
        {
            _confirmation = value;
        }
    }

    public string _Status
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

    public string _InvoiceNumber
    {
        get
        {
            return _invoiceNumber;
        }
        set
        {
            _invoiceNumber = value;
        }
    }

    public string _ErrorMessage
    {
        get
        {
            return _errorMessage;
        }
        set
        {
            _errorMessage = value;
        }
    }

    private string _confirmation = string.Empty;
    private string _status = string.Empty;
    private string _invoiceNumber = string.Empty;
    private string _errorMessage = string.Empty;
}

/// <summary>
/// A list of insertOrderMulti rows, each tying an invoice number to its own status and description,
/// so several invoices can be reported in one list.
/// </summary>
[Serializable]
public class InsertOrderMulti : List<insertOrderMulti>
{
}

[Serializable]
public class insertOrderMulti
{
    public string _InvoiceNumber
    {
        get
        {
            return _invoiceNumber;
        }
        set
        {
            _invoiceNumber = value;
        }
    }

    public string _Status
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

    public string _StatusDescription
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

    private string _invoiceNumber = string.Empty;
    private string _status = string.Empty;
    private string _statusDescription = string.Empty;
}

/// <summary>
/// The outer list of the invoice tree. Each invoiceDetail in it carries header fields and its own
/// InvoiceArray of line items.
/// </summary>
[Serializable]
public class InvoiceDetail : List<invoiceDetail>
{
}

[Serializable]
public class invoiceDetail
{
    public string _CustomerInvoiceNumber
    {
        get
        {
            return _customerinvoicenumber;
        }
        set
        {
            _customerinvoicenumber = value;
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

    public string _BillToNumber
    {
        get
        {
            return _billtonumber;
        }
        set
        {
            _billtonumber = value;
        }
    }

    public string _ShipToNumber
    {
        get
        {
            return _shiptonumber;
        }
        set
        {
            _shiptonumber = value;
        }
    }

    public string _CustomerGroupNumber
    {
        get
        {
            return _customergroupnumber;
        }
        set
        {
            _customergroupnumber = value;
        }
    }

    public string _SalesRepID
    {
        get
        {
            return _salesrepid;
        }
        set
        {
            _salesrepid = value;
        }
    }

    /// <summary>
    /// An auto-property that the constructor sets to an empty list. Line items can be added right
    /// away, and each invoiceDetail gets its own separate list.
    /// </summary>
    public InvoiceArray InvoiceArray { get; set; }

    public invoiceDetail()
    {
        InvoiceArray = new InvoiceArray();
    }

    private string _customerinvoicenumber = string.Empty;
    private string _invoicedate = string.Empty;
    private string _billtonumber = string.Empty;
    private string _shiptonumber = string.Empty;
    private string _customergroupnumber = string.Empty;
    private string _salesrepid = string.Empty;
}

[Serializable]
public class InvoiceArray : List<invoiceArray>
{
}

/// <summary>
/// An invoice line item with the same fields and defaults as invoiceArray2, minus _ChargeType and
/// _AdditionalParameters. This is the element type InvoiceArray actually holds, so invoiceArray2
/// objects cannot be added to an InvoiceArray.
/// </summary>
[Serializable]
public class invoiceArray
{
    public string _AssetID
    {
        get
        {
            return _assetid;
        }
        set
        {
            _assetid = value;
        }
    }

    public string _SystemHostAssetID
    {
        get
        {
            return _systemhostassetid;
        }
        set
        {
            _systemhostassetid = value;
        }
    }

    public string _ItemID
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

    public string _Location
    {
        get
        {
            return _location;
        }
        set
        {
            _location = value;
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

    public decimal _Quantity
    {
        get
        {
            return _quantity;
        }
        set
        {
            _quantity = value;
        }
    }

    public decimal _UnitPrice
    {
        get
        {
            return _unitprice;
        }
        set
        {
            _unitprice = value;
        }
    }

    /// <summary>
    /// As in invoiceArray2, the extended price is stored, not derived, so it stays 0 until a caller
    /// sets it, whatever the quantity and unit price are.
    /// </summary>
    public decimal _ExtendedPrice
    {
        get
        {
            return _extendedprice;
        }
        set
        {
            _extendedprice = value;
        }
    }

    public string _ContractType
    {
        get
        {
            return _contracttype;
        }
        set
        {
            _contracttype = value;
        }
    }

    public string _CoveragePeriodFromDate
    {
        get
        {
            return _coverageperiodfromdate;
        }
        set
        {
            _coverageperiodfromdate = value;
        }
    }

    public string _CoveragePeriodToDate
    {
        get
        {
            return _coverageperiodtodate;
        }
        set
        {
            _coverageperiodtodate = value;
        }
    }

    public string _ContractID
    {
        get
        {
            return _contractid;
        }
        set
        {
            _contractid = value;
        }
    }

    public string _MeterCode
    {
        get
        {
            return _metercode;
        }
        set
        {
            _metercode = value;
        }
    }

    public decimal _PreviousMeter
    {
        get
        {
            return _previousmeter;
        }
        set
        {
            _previousmeter = value;
        }
    }

    public string _PreviousMeterDate
    {
        get
        {
            return _previousmeterdate;
        }
        set
        {
            _previousmeterdate = value;
        }
    }

    public decimal _CurrentMeter
    {
        get
        {
            return _currentmeter;
        }
        set
        {
            _currentmeter = value;
        }
    }

    public string _CurrentMeterDate
    {
        get
        {
            return _currentmeterdate;
        }
        set
        {
            _currentmeterdate = value;
        }
    }

    public int _ServiceCopies
    {
        get
        {
            return _servicecopies;
        }
        set
        {
            _servicecopies = value;
        }
    }

    public decimal _ContractedUsage
    {
        get
        {
            return _contractedusage;
        }
        set
        {
            _contractedusage = value;
        }
    }

    public string _CallID
    {
        get
        {
            return _callid;
        }
        set
        {
            _callid = value;
        }
    }

    /// <summary>
    /// The strings default to "" and the numbers to zero, and no collection or reference field here
    /// is left null.
    /// </summary>
    private string _assetid = string.Empty;
    private string _systemhostassetid = string.Empty;
    private string _itemid = string.Empty;
    private string _location = string.Empty;
    private string _unitofmeasure = string.Empty;
    private decimal _quantity;
    private decimal _unitprice;
    private decimal _extendedprice;
    private string _contracttype = string.Empty;
    private string _coverageperiodfromdate = string.Empty;
    private string _coverageperiodtodate = string.Empty;
    private string _contractid = string.Empty;
    private string _metercode = string.Empty;
    private decimal _previousmeter;
    private string _previousmeterdate = string.Empty;
    private decimal _currentmeter;
    private string _currentmeterdate = string.Empty;
    private int _servicecopies;
    private decimal _contractedusage;
    private string _callid = string.Empty;
}
