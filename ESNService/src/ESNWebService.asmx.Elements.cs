/*
 * Declares the reply types of several web operations at global scope with no namespace, so other
 * code refers to them by bare name. Each class with fields carries Status and StatusDescription,
 * starting as empty strings. Most also add one nested payload created in its initializer, so a
 * fresh reply has no null payload until a caller assigns one. privilixUpdateAccounts,
 * privilixUpdateAccountAuditDate and the two empty classes carry no data beyond that. None has
 * behavior, and [Serializable] lets runtime serialization copy them by their private fields.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Invoice header values sit flat on the reply, beside the nested detail list, rather than in an
/// object of their own.
/// </summary>
[Serializable]
public class getAPInvoiceDetails
{
    private string _status = string.Empty;
    public string Status { get { return _status; } set { _status = value; } }
    private string _statusDescription = string.Empty;
    public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
    /// <summary>
    /// TransactionType and Description are free text that starts empty; nothing checks them against
    /// a list of types.
    /// </summary>
    private string _transactionType = string.Empty;
    public string TransactionType { get { return _transactionType; } set { _transactionType = value; } }
    private string _description = string.Empty;
    public string Description { get { return _description; } set { _description = value; } }
    private string _invoiceNumber = string.Empty;
    public string InvoiceNumber { get { return _invoiceNumber; } set { _invoiceNumber = value; } }
    /// <summary>
    /// InvoiceDate and DueByDate are value types that default to DateTime.MinValue, so an unset
    /// date shows that value rather than null and must be tested for before display.
    /// </summary>
    private DateTime _invoiceDate;
    public DateTime InvoiceDate { get { return _invoiceDate; } set { _invoiceDate = value; } }
    /// <summary>
    /// Defaults to 0. Nothing here sums the detail lines, so this total and APInvoiceDetailArray
    /// can disagree if they are filled separately.
    /// </summary>
    private decimal _invoiceTotal;
    public decimal InvoiceTotal { get { return _invoiceTotal; } set { _invoiceTotal = value; } }
    private DateTime _dueByDate;
    public DateTime DueByDate { get { return _dueByDate; } set { _dueByDate = value; } }
    /// <summary>
    /// Defaults to false, so an unset reply reads as not on hold.
    /// </summary>
    private bool _onHold;
    public bool OnHold { get { return _onHold; } set { _onHold = value; } }
    /// <summary>
    /// Created with the reply, so callers can read it or add to it without a null check, unless
    /// null is later assigned.
    /// </summary>
    private APInvoiceDetailArray _apInvoiceDetailArray = new APInvoiceDetailArray();
    public APInvoiceDetailArray APInvoiceDetailArray { get { return _apInvoiceDetailArray; } set { _apInvoiceDetailArray = value; } }
}

[Serializable]
public class getSecurityRoles
{
    private string _status = string.Empty;
    public string Status { get { return _status; } set { _status = value; } }
    private string _statusDescription = string.Empty;
    public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
    private SecurityRolesArray _securityRoleArray = new SecurityRolesArray();
    public SecurityRolesArray SecurityRoleArray { get { return _securityRoleArray; } set { _securityRoleArray = value; } }
}

/// <summary>
/// The get, delete and add replies for sales reps each carry their own array type, so the payload
/// of one can't be passed as another.
/// </summary>
[Serializable]
public class getSalesRepForCustomer
{
    private string _status = string.Empty;
    public string Status { get { return _status; } set { _status = value; } }
    private string _statusDescription = string.Empty;
    public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
    private GetSalesRepForCustomerArray _getSalesRepForCustomerArray = new GetSalesRepForCustomerArray();
    public GetSalesRepForCustomerArray GetSalesRepForCustomerArray { get { return _getSalesRepForCustomerArray; } set { _getSalesRepForCustomerArray = value; } }
}

[Serializable]
public class deleteSalesRepFromCustomer
{
    private string _status = string.Empty;
    public string Status { get { return _status; } set { _status = value; } }
    private string _statusDescription = string.Empty;
    public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
    /// <summary>
    /// Even this delete reply carries a payload object, created with the reply, alongside its
    /// status.
    /// </summary>
    private DeleteSalesRepFromCustomerArray _deleteSalesRepFromCustomerArray = new DeleteSalesRepFromCustomerArray();
    public DeleteSalesRepFromCustomerArray DeleteSalesRepFromCustomerArray { get { return _deleteSalesRepFromCustomerArray; } set { _deleteSalesRepFromCustomerArray = value; } }
}

[Serializable]
public class addSalesRepToCustomer
{
    private string _status = string.Empty;
    public string Status { get { return _status; } set { _status = value; } }
    private string _statusDescription = string.Empty;
    public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
    private AddSalesRepToCustomerArray _addSalesRepToCustomerArray = new AddSalesRepToCustomerArray();
    public AddSalesRepToCustomerArray AddSalesRepToCustomerArray { get { return _addSalesRepToCustomerArray; } set { _addSalesRepToCustomerArray = value; } }
}

[Serializable]
public class getCustomerWithKey
{
    private string _status = string.Empty;
    public string Status { get { return _status; } set { _status = value; } }
    private string _statusDescription = string.Empty;
    public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
    private CustomerWithKeyList _customerWithKeyArray = new CustomerWithKeyList();
    public CustomerWithKeyList CustomerWithKeyArray { get { return _customerWithKeyArray; } set { _customerWithKeyArray = value; } }
}

/// <summary>
/// Carries only a status; this reply returns no account data.
/// </summary>
[Serializable]
public class privilixUpdateAccounts
{
    private string _status = string.Empty;
    public string Status { get { return _status; } set { _status = value; } }
    private string _statusDescription = string.Empty;
    public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
}

/// <summary>
/// No operation fills it.
/// </summary>
[Serializable]
public class privilixUpdateAccountsArray
{
}

/// <summary>
/// Has the same status-only shape as privilixUpdateAccounts.
/// </summary>
[Serializable]
public class privilixUpdateAccountAuditDate
{
    private string _status = string.Empty;
    public string Status { get { return _status; } set { _status = value; } }
    private string _statusDescription = string.Empty;
    public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
}

/// <summary>
/// No operation fills it.
/// </summary>
[Serializable]
public class privilixUupdateAccountAuditArray
{
}

[Serializable]
public class privilixUpdateDevice
{
    private string _status = string.Empty;
    public string Status { get { return _status; } set { _status = value; } }
    private string _statusDescription = string.Empty;
    public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
    private PRIVILIXUpdateDeviceArray _updateDeviceArray = new PRIVILIXUpdateDeviceArray();
    public PRIVILIXUpdateDeviceArray UpdateDeviceArray { get { return _updateDeviceArray; } set { _updateDeviceArray = value; } }
}

[Serializable]
public class privilixInsertMeterReadings
{
    private string _status = string.Empty;
    public string Status { get { return _status; } set { _status = value; } }
    private string _statusDescription = string.Empty;
    public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
    /// <summary>
    /// The payload is created up front, so its presence says nothing about whether the operation
    /// filled it in.
    /// </summary>
    private PRIVILIXInsertMeterReadingsArray _insertMeterReadingArray = new PRIVILIXInsertMeterReadingsArray();
    public PRIVILIXInsertMeterReadingsArray InsertMeterReadingArray { get { return _insertMeterReadingArray; } set { _insertMeterReadingArray = value; } }
}

[Serializable]
public class privilixEquipCustUpdateList
{
    private string _status = string.Empty;
    public string Status { get { return _status; } set { _status = value; } }
    private string _statusDescription = string.Empty;
    public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
    private PRIVILIXEquipCustUpdateArray _equipCustUpdateArray = new PRIVILIXEquipCustUpdateArray();
    public PRIVILIXEquipCustUpdateArray EquipCustUpdateArray { get { return _equipCustUpdateArray; } set { _equipCustUpdateArray = value; } }
}

/// <summary>
/// Declares its payload before Status, unlike the other replies. Where a serializer writes members
/// in declaration order, the equipment array comes out first, so reordering these lines changes
/// that output.
/// </summary>
[Serializable]
public class privilixEquipmentList
{
    private PRIVILIXEquipmentArray _equipmentArray = new PRIVILIXEquipmentArray();
    public PRIVILIXEquipmentArray EquipmentArray { get { return _equipmentArray; } set { _equipmentArray = value; } }
    private string _status = string.Empty;
    public string Status { get { return _status; } set { _status = value; } }
    private string _statusDescription = string.Empty;
    public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
}
