/*
 * Holds customer data shapes: a list entry keyed by name, an extended customer detail with
 * contacts, alias rows, and the live aged-balance record. The list entry overrides equality, so
 * HashSet, Dictionary or Distinct treat entries with the same CustomerName as duplicates.
 * ESN_Customer.GetCustomerAliases fills alias rows and GetLiveARCustomerBalance fills the balance
 * record.
 */
using System;
using System.Collections.Generic;
namespace SolmeNo
{
    public class ESN_DRABENEXCustomerList
    {
        public ESN_DRABENEXCustomerList() { }
        public string CustomerNumber { get; set; }
        public string CustomerName { get; set; }
        public bool IsActive { get; set; }

        public override bool Equals(object obj)
        {
            // The as cast yields null for any other type, and the typed overload then returns
            // false.
            ESN_DRABENEXCustomerList objAsCompRow = obj as ESN_DRABENEXCustomerList;
            return Equals(objAsCompRow);
        }
        /// <summary>
        /// Hashes only CustomerName, matching Equals. CustomerName must be non-null here or this
        /// call throws.
        /// </summary>
        public override int GetHashCode()
        {
            return this.CustomerName.GetHashCode();
        }
        /// <summary>
        /// Compares names with string.Equals, which is ordinal and case-sensitive, so "abc" and
        /// "ABC" differ. An entry whose name is null or empty never equals any entry, itself
        /// included. This instance's name must be non-null whenever the other's name is non-empty.
        /// </summary>
        public bool Equals(ESN_DRABENEXCustomerList personToCompareTo)
        {
            // If the object is null return false.
            if (personToCompareTo == null)
            {
                return false;
            }
            // If the customer name is null return false.
            if (string.IsNullOrEmpty(personToCompareTo.CustomerName))
            {
                return false;
            }
            // Return true if the customer names match
            return this.CustomerName.Equals(personToCompareTo.CustomerName);
        }
    }

    public class ESN_CustomerDetailExt
    {
        public ESN_CustomerDetailExt()
        {
            // Contact starts as an empty list so callers can add to it directly.
            // AdditionalParameters has no initializer and stays null until assigned.
            this.Contact = new List<ESN_CustomerContacts>();
        }

        public string Number { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Attention { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
        public string BillToCustomerNumber { get; set; }
        public string CustomerTypeCode { get; set; }
        public string CustomerTypeDescription { get; set; }
        public List<ESN_CustomerContacts> Contact { get; set; }
        public double CreditLimit { get; set; }
        public string EIN { get; set; }
        public string TaxCode { get; set; }
        public string TaxCodeDescription { get; set; }
        public string TaxExempt { get; set; }
        public string TaxNumber { get; set; }
        public string ShipMethodCode { get; set; }
        public string ShipMethodDescription { get; set; }
        public string PriceLevelCode { get; set; }
        public string PriceLevelDescription { get; set; }
        public string SLACode { get; set; }
        public string SLADescription { get; set; }
        public string OnHoldCode { get; set; }
        public string OnHoldDescription { get; set; }
        public string SalesRepNumber { get; set; }
        public string SalesRepName { get; set; }
        public string SalesRepEmail { get; set; }
        public string TechnicianNumber { get; set; }
        public string TechnicianName { get; set; }
        public string TechnicianEmail { get; set; }
        public bool IsActive { get; set; }
        public List<KeyValuePair<string,string>> AdditionalParameters { get; set; }
    }

    public class ESN_CustomerContacts
    {
        public string ContactNumber { get; set; }
        public string ContactName { get; set; }
    }

    /// <summary>
    /// Each instance carries one Alias column value from GetCustomerAliases.
    /// </summary>
    public class ESN_CustomerAliases
    {
        public string CustomerAlias { get; set; }
    }
    /// <summary>
    /// The amounts are decimal. Fields the procedure does not supply keep 0 or DateTime.MinValue.
    /// </summary>
    public class ESN_ARCustomerBalance
    {
        public decimal TotalDue {get;set;}
        public DateTime LastSaleDate {get;set;}
        public DateTime LastPaymentDate { get; set; }
        public decimal LastPaymentAmount { get; set; }
        public decimal Due30Days { get; set; }
        public decimal Due60Days { get; set; }
        public decimal Due90Days { get; set; }
        public decimal Due120Days { get; set; }
        public decimal DueOver120Days { get; set; }
        public decimal OpenCredits { get; set; }
        public decimal CreditLimit { get; set; }
    }
}
