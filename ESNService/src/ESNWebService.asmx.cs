/*
 * Defines the serializable data shapes that the web service's methods exchange. There are two
 * kinds of type: flat record classes with one property or field per value, and collection classes
 * that derive from List<T> of a record type so a whole batch travels as one parameter or result.
 * Some envelopes nest a collection, such as insertVendorPayment holding InsertVendorPaymentsArray
 * and getAPInvoiceList holding APInvoiceListArray, with an envelope-level Status and
 * StatusDescription beside the rows. Many records also carry an _AdditionalParameters list of
 * string pairs for values outside their fixed fields. None of the shown types contain logic, so
 * the code that builds or reads them does all validation and filling.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Net;
using System.Reflection;
using System.Security.Principal;
using QuaroVik;
using SolmeNo;
using Ionic.Zip;

/// <summary>
/// One general-ledger line: its date and posting period, its source fields, two descriptions, an
/// Amount, and the department and account it applies to. Unset members keep their type defaults:
/// DateTime.MinValue for the date, 0 for the period and amount, and null for every string.
/// </summary>
[Serializable]
public class glJournalEntry {
  DateTime transactionDate;
  public DateTime TransactionDate {
    get { return transactionDate; }
    set { transactionDate = value; }
  }
  /// <summary>
  /// Nothing here checks the range, so a PostingPeriod that is never set reads as 0 and is passed
  /// along like any other value.
  /// </summary>
  int postingPeriod;
  public int PostingPeriod {
    get { return postingPeriod; }
    set { postingPeriod = value; }
  }
  string module;
  public string Module {
    get { return module; }
    set { module = value; }
  }
  string transactionType;
  public string TransactionType {
    get { return transactionType; }
    set { transactionType = value; }
  }
  string source;
  public string Source {
    get { return source; }
    set { source = value; }
  }
  string journalDescription;
  public string JournalDescription {
    get { return journalDescription; }
    set { journalDescription = value; }
  }
  string detailDescription;
  public string DetailDescription {
    get { return detailDescription; }
    set { detailDescription = value; }
  }
  /// <summary>
  /// Decimal keeps base-10 amounts exact, for example 0.10m + 0.20m equals 0.30m exactly, which
  /// double does not give. No sign convention is enforced here.
  /// </summary>
  decimal amount;
  public decimal Amount {
    get { return amount; }
    set { amount = value; }
  }
  string deptNumber;
  public string DeptNumber {
    get { return deptNumber; }
    set { deptNumber = value; }
  }
  string deptName;
  public string DeptName {
    get { return deptName; }
    set { deptName = value; }
  }
  string accountNumber;
  public string AccountNumber {
    get { return accountNumber; }
    set { accountNumber = value; }
  }
  string accountName;
  public string AccountName {
    get { return accountName; }
    set { accountName = value; }
  }
  /// <summary>
  /// Starts as null, so a caller must assign a new list before calling Add. A list of pairs keeps
  /// insertion order and allows duplicate keys, unlike a dictionary.
  /// </summary>
  List<KeyValuePair<string, string>> _additionalParameters;
  public List<KeyValuePair<string, string>> _AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
}

/// <summary>
/// A batch wrapper: the class adds no members, so it behaves exactly as
/// List&lt;insertVendorPayment&gt; and serializes as a sequence of those records.
/// </summary>
[Serializable]
public class InsertVendorPayment : List<insertVendorPayment> {
}

[Serializable]
public class insertVendorPayment {
  /// <summary>
  /// Created empty at construction, so callers can Add rows straight away without a null check. The
  /// setter can still replace the list, including with null.
  /// </summary>
  private InsertVendorPaymentsArray vendorInvoicePaymentsArray = new InsertVendorPaymentsArray();
  public InsertVendorPaymentsArray InsertVendorPaymentsArray { get { return vendorInvoicePaymentsArray; } set { vendorInvoicePaymentsArray = value; } }
  /// <summary>
  /// Initialized to String.Empty rather than null, so reading Status or StatusDescription before
  /// anything sets them returns "" and string calls on it do not throw.
  /// </summary>
  private string status = String.Empty;
  public string Status { get { return status; } set { status = value; } }
  private string statusDescription = String.Empty;
  public string StatusDescription { get { return statusDescription; } set { statusDescription = value; } }
  List<KeyValuePair<string, string>> _additionalParameters;
  public List<KeyValuePair<string, string>> _AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
}

[Serializable]
public class InsertVendorPaymentsArray : List<insertVendorPaymentsArray> {
}

/// <summary>
/// One invoice row inside a vendor payment, holding its own AppliedAmount and a per-row
/// StatusMessage that is separate from the envelope's Status.
/// </summary>
[Serializable]
public class insertVendorPaymentsArray {
  string vendorInvoiceNumber;
  public string VendorInvoiceNumber { get { return vendorInvoiceNumber; } set { vendorInvoiceNumber = value; } }
  decimal appliedAmount;
  public decimal AppliedAmount { get { return appliedAmount; } set { appliedAmount = value; } }
  string statusMessage;
  public string StatusMessage { get { return statusMessage; } set { statusMessage = value; } }
  List<KeyValuePair<string, string>> _additionalParameters;
  public List<KeyValuePair<string, string>> _AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
}

[Serializable]
public class GetAPInvoiceList : List<getAPInvoiceList> { }

[Serializable]
public class getAPInvoiceList {
  /// <summary>
  /// Created empty with the envelope, so a getAPInvoiceList that is filled with no rows still has a
  /// usable, zero-length APInvoiceListArray.
  /// </summary>
  private APInvoiceListArray apInvoiceArray = new APInvoiceListArray();
  public APInvoiceListArray APInvoiceListArray { get { return apInvoiceArray; } set { apInvoiceArray = value; } }
  private string status = string.Empty;
  public string Status { get { return status; } set { status = value; } }
  private string statusDescription = string.Empty;
  public string StatusDescription { get { return statusDescription; } set { statusDescription = value; } }
  /// <summary>
  /// Unlike the status strings above it, this list is not initialized and is null until assigned.
  /// </summary>
  private List<KeyValuePair<string, string>> _additionalParameters;
  public List<KeyValuePair<string, string>> _AdditionalParameters
  {
    get { return _additionalParameters; }
    set { _additionalParameters = value; }
  }
}

[Serializable]
public class APInvoiceListArray : List<apInvoice> { }


/// <summary>
/// InvoiceTotal and AmountDue are stored independently, and nothing here derives one from the
/// other. DueDate reads as DateTime.MinValue when never set.
/// </summary>
[Serializable]
public class apInvoice {
  string vendorNumber;
  public string VendorNumber { get { return vendorNumber; } set { vendorNumber = value; } }
  string vendorName;
  public string VendorName { get { return vendorName; } set { vendorName = value; } }
  string vendorInvoiceNumber;
  public string VendorInvoiceNumber { get { return vendorInvoiceNumber; } set { vendorInvoiceNumber = value; } }
  string transactionType;
  public string TransactionType { get { return transactionType; } set { transactionType = value; } }
  string description;
  public string Description { get { return description; } set { description = value; } }
  string invoiceNumber;
  public string InvoiceNumber { get { return invoiceNumber; } set { invoiceNumber = value; } }
  decimal invoiceTotal;
  public decimal InvoiceTotal { get { return invoiceTotal; } set { invoiceTotal = value; } }
  decimal amountDue;
  public decimal AmountDue { get { return amountDue; } set { amountDue = value; } }
  DateTime dueDate;
  public DateTime DueDate { get { return dueDate; } set { dueDate = value; } }
  List<KeyValuePair<string, string>> _additionalParameters;
  public List<KeyValuePair<string, string>> _AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
}

[Serializable]
public class GetAPInvoiceDetails : List<getAPInvoiceDetails> {  }

/// <summary>
/// Collection of apInvoiceDetail charge lines, each holding a ChargeDescription and an Amount.
/// </summary>
[Serializable]
public class APInvoiceDetailArray : List<apInvoiceDetail> {  }

[Serializable]
public class apInvoiceDetail {
  string chargeDescription;
  public string ChargeDescription { get { return chargeDescription; } set { chargeDescription = value; } }
  decimal amount;
  public decimal Amount { get { return amount; } set { amount = value; } }
  private List<KeyValuePair<string, string>> _additionalParameters;
  public List<KeyValuePair<string, string>> _AdditionalParameters { get { return _additionalParameters; } set { _additionalParameters = value; } }
}

[Serializable]
public class GetSecurityRoles : List<getSecurityRoles> { }

[Serializable]
public class SecurityRolesArray : List<securityRole> { }

/// <summary>
/// A bare id and description pair. Unlike most records here, it has no _AdditionalParameters list.
/// </summary>
[Serializable]
public class securityRole {
  string groupID;
  public string GroupID { get { return groupID; } set { groupID = value; } }
  string description;
  public string Description { get { return description; } set { description = value; } }
}

[Serializable]
public class GetSalesRepForCustomer : List<getSalesRepForCustomer> { }

[Serializable]
public class GetSalesRepForCustomerArray : List<getSalesRepForCustomerArray> { }

/// <summary>
/// One customer's entry, with the customer number, a status message and that customer's sales reps.
/// It has no _AdditionalParameters.
/// </summary>
[Serializable]
public class getSalesRepForCustomerArray {
  string customerNumber;
  public string CustomerNumber { get { return customerNumber; } set { customerNumber = value; } }
  string statusMessage;
  public string StatusMessage { get { return statusMessage; } set { statusMessage = value; } }
  /// <summary>
  /// Created at construction, so a customer with no reps serializes with an empty SalesRepArray
  /// rather than a null one.
  /// </summary>
  SalesRepArray salesRepArray = new SalesRepArray();
  public SalesRepArray SalesRepArray { get { return this.salesRepArray; } set { this.salesRepArray = value; } }


}

[Serializable]
public class SalesRepArray : List<salesRepArray> { }

/// <summary>
/// A single sales rep's number, name, email address and position. All four are null strings until
/// set.
/// </summary>
[Serializable]
public class salesRepArray {
  string salesRepNumber;
  public string SalesRepNumber { get { return salesRepNumber; } set { salesRepNumber = value; } }
  string salesRepName;
  public string SalesRepName { get { return salesRepName; } set { salesRepName = value; } }
  string salesRepEmailAddress;
  public string SalesRepEmailAddress { get { return salesRepEmailAddress; } set { salesRepEmailAddress = value; } }
  string salesRepPosition;
  public string SalesRepPosition { get { return salesRepPosition; } set { salesRepPosition = value; } }
}

[Serializable]
public class DeleteSalesRepFromCustomer : List<deleteSalesRepFromCustomer> { }

[Serializable]
public class DeleteSalesRepFromCustomerArray : List<deleteSalesRepFromCustomerArray> { }

/// <summary>
/// Holds only the customer number and a status message. It carries no sales rep number field.
/// </summary>
[Serializable]
public class deleteSalesRepFromCustomerArray {
  string customerNumber;
  public string CustomerNumber { get { return customerNumber; } set { customerNumber = value; } }
  string statusMessage;
  public string StatusMessage { get { return statusMessage; } set { statusMessage = value; } }
}

[Serializable]
public class AddSalesRepToCustomer : List<addSalesRepToCustomer> { }

[Serializable]
public class AddSalesRepToCustomerArray : List<addSalesRepToCustomerArray> { }

/// <summary>
/// Unlike the delete row, this record carries a SalesRepNumber and an EmailAddress along with the
/// customer number.
/// </summary>
[Serializable]
public class addSalesRepToCustomerArray {
  string customerNumber;
  public string CustomerNumber { get { return customerNumber; } set { customerNumber = value; } }
  string salesRepNumber;
  public string SalesRepNumber { get { return salesRepNumber; } set { salesRepNumber = value; } }
  string emailAddress;
  public string EmailAddress { get { return emailAddress; } set { emailAddress = value; } }
  string statusMessage;
  public string StatusMessage { get { return statusMessage; } set { statusMessage = value; } }
}

[Serializable]
public class GetCustomerWithKey : List<getCustomerWithKey> { }

[Serializable]
public class CustomerWithKeyList : List<customerWithKeyList> { }

/// <summary>
/// Uses public fields instead of properties. Both are serialized, and both fields start as null
/// because they have no initializers.
/// </summary>
[Serializable]
public class customerWithKeyList {
  public string CustomerNumber;
  public string CustomerName;
} // customerWithKeyList

/// <summary>
/// The same List&lt;T&gt; wrapper pattern as the other batch classes, adding no members of its own.
/// </summary>
[Serializable]
public class PRIVILIXUpdateAccounts : List<privilixUpdateAccounts> { }

[Serializable]
public class PRIVILIXUpdateAccountsArray : List<privilixUpdateAccountsArray> { }

[Serializable]
public class PRIVILIXUpdateAccountAuditDate : List<privilixUpdateAccountAuditDate> { }

[Serializable]
public class PRIVILIXUupdateAccountAuditArray : List<privilixUupdateAccountAuditArray> { }

[Serializable]
public class PRIVILIXUpdateDevice : List<privilixUpdateDevice> { }

[Serializable]
public class PRIVILIXUpdateDeviceArray : List<privilixUpdateDeviceArray> { }

/// <summary>
/// Has the same four members as privilixInsertMeterReadingsArray. MeterReading is a double, so
/// readings are binary floating point, unlike the decimal money amounts elsewhere.
/// </summary>
[Serializable]
public class privilixUpdateDeviceArray {
  /// <summary>
  /// Meter code of meter in PRIVILIX
  /// </summary>
  public string MeterCode;
  /// <summary>
  /// Timestamp of reading
  /// </summary>
  public DateTime MeterDate;
  /// <summary>
  /// Reading taken from meter
  /// </summary>
  public double MeterReading;
  /// <summary>
  /// Has no initializer, so it is null until something writes a message to the row.
  /// </summary>
  public string StatusMessage;
} // privilixUpdateDeviceArray

/// <summary>
/// Description: Used for InsertMeterReadings function param.
/// </summary>
[Serializable]
public class PRIVILIXInsertMeterReadings : List<privilixInsertMeterReadings> { }

/// <summary>
/// Description: Used for InsertMeterReadings function param.
/// </summary>
[Serializable]
public class PRIVILIXInsertMeterReadingsArray : List<privilixInsertMeterReadingsArray> { }

/// <summary>
/// Description: Receives current meter readings to update PRIVILIX database.
/// </summary>
[Serializable]
public class privilixInsertMeterReadingsArray {
  /// <summary>
  /// Meter code of meter in PRIVILIX
  /// </summary>
  public string MeterCode;
  /// <summary>
  /// Timestamp of reading
  /// </summary>
  public DateTime MeterDate;
  /// <summary>
  /// Reading taken from meter
  /// </summary>
  public double MeterReading;
  /// <summary>
  /// Like the device row, this StatusMessage stays null until set.
  /// </summary>
  public string StatusMessage;
} // privilixInsertMeterReadingsArray

[Serializable]
public class PRIVILIXEquipCustUpdateList : List<privilixEquipCustUpdateList> { }

[Serializable]
public class PRIVILIXEquipCustUpdateArray : List<privilixEquipCustUpdateArray> { }

/// <summary>
/// One equipment-to-customer row. Every string starts as string.Empty and every date as
/// DateTime.MinValue, so a reader never sees null in a row created by this constructor unless a
/// setter assigns null.
/// </summary>
[Serializable]
public class privilixEquipCustUpdateArray {
  private string assetID = string.Empty;
  public string AssetID { get { return assetID; } set { assetID = value; } }
  private string equipmentNumber = string.Empty;
  public string EquipmentNumber { get { return equipmentNumber; } set { equipmentNumber = value; } }
  private string customerNumber = string.Empty;
  public string CustomerNumber { get { return customerNumber; } set { customerNumber = value; } }
  private string contractType = string.Empty;
  public string ContractType { get { return contractType; } set { contractType = value; } }
  private string billCode = string.Empty;
  public string BillCode { get { return billCode; } set { billCode = value; } }
  private string billCodeDescription = string.Empty;
  public string BillCodeDescription { get { return billCodeDescription; } set { billCodeDescription = value; } }
  /// <summary>
  /// A bool defaults to false, so a row whose flag is never set reads as an inactive contract.
  /// </summary>
  private bool isContractActive;
  public bool IsContractActive { get { return isContractActive; } set { isContractActive = value; } }
  /// <summary>
  /// MinValue is the same as default(DateTime). Because it is set on purpose, callers can compare
  /// against DateTime.MinValue to detect an expiration date that was never filled in.
  /// </summary>
  private DateTime contractExpiration = DateTime.MinValue;
  public DateTime ContractExpiration { get { return contractExpiration; } set { contractExpiration = value; } }
  private DateTime meterDueDate = DateTime.MinValue;
  public DateTime MeterDueDate { get { return meterDueDate; } set { meterDueDate = value; } }
  private string makeDescription = string.Empty;
  public string MakeDescription { get { return makeDescription; } set { makeDescription = value; } }
  private string modelDescription = string.Empty;
  public string ModelDescription { get { return modelDescription; } set { modelDescription = value; } }
  private string serialNumber = string.Empty;
  public string SerialNumber { get { return serialNumber; } set { serialNumber = value; } }
  /// <summary>
  /// The MAC and IP addresses are plain strings, and nothing here checks their format.
  /// </summary>
  private string macAddress = string.Empty;
  public string MACAddress { get { return macAddress; } set { macAddress = value; } }
  private string ipAddress = string.Empty;
  public string IPAddress { get { return ipAddress; } set { ipAddress = value; } }
  private DateTime installDate = DateTime.MinValue;
  public DateTime InstallDate { get { return installDate; } set { installDate = value; } }
  private string location = string.Empty;
  public string Location { get { return location; } set { location = value; } }
  private string contact = string.Empty;
  public string Contact { get { return contact; } set { contact = value; } }
  private string contactEmail = string.Empty;
  public string ContactEmail { get { return contactEmail; } set { contactEmail = value; } }
  private string contactPhone = string.Empty;
  public string ContactPhone { get { return contactPhone; } set { contactPhone = value; } }
  private string address = string.Empty;
  public string Address { get { return address; } set { address = value; } }
  private string city = string.Empty;
  public string City { get { return city; } set { city = value; } }
  private string state = string.Empty;
  public string State { get { return state; } set { state = value; } }
  private string zip = string.Empty;
  public string Zip { get { return zip; } set { zip = value; } }
  /// <summary>
  /// IsActive is stored apart from IsContractActive, and nothing ties the two together. An active
  /// row can have an inactive contract, and the reverse.
  /// </summary>
  private bool isActive;
  public bool IsActive { get { return isActive; } set { isActive = value; } }
}

/// <summary>
/// Another member-less List&lt;T&gt; batch wrapper, which serializes as a plain sequence of its
/// item type.
/// </summary>
[Serializable]
public class PRIVILIXEquipmentList : List<privilixEquipmentList> { }

[Serializable]
public class PRIVILIXEquipmentArray : List<privilixEquipmentArray> { }
