/*
 * Holds one vendor lookup reply in a single flat object: Status and StatusDescription, then the
 * vendor's address, two contact blocks, its terms and two flags. It has no behavior and lives in
 * the EquipmentLookup namespace, apart from the ESNService types. Text fields start empty,
 * CreditLimit starts at 0 and both flags start false. Being [Serializable], it is copied by its
 * private fields.
 */
using System;
using System.Collections.Generic;

namespace EquipmentLookup
{
    /// <summary>
    /// One vendor with its contacts and terms.
    /// </summary>
    [Serializable]
    public class getVendorDetail
    {
        /// <summary>
        /// The status sits on the same object as the vendor data, so a failed lookup still yields a
        /// full vendor shape with every field at its default.
        /// </summary>
        private string _status = string.Empty;
        public string Status { get { return _status; } set { _status = value; } }
        private string _statusDescription = string.Empty;
        public string StatusDescription { get { return _statusDescription; } set { _statusDescription = value; } }
        private string _vendorNumber = string.Empty;
        public string VendorNumber { get { return _vendorNumber; } set { _vendorNumber = value; } }
        private string _vendorName = string.Empty;
        public string VendorName { get { return _vendorName; } set { _vendorName = value; } }
        private string _address = string.Empty;
        public string Address { get { return _address; } set { _address = value; } }
        private string _city = string.Empty;
        public string City { get { return _city; } set { _city = value; } }
        private string _state = string.Empty;
        public string State { get { return _state; } set { _state = value; } }
        private string _zip = string.Empty;
        public string Zip { get { return _zip; } set { _zip = value; } }
        private string _country = string.Empty;
        public string Country { get { return _country; } set { _country = value; } }
        private string _phone = string.Empty;
        public string Phone { get { return _phone; } set { _phone = value; } }
        private string _website = string.Empty;
        public string Website { get { return _website; } set { _website = value; } }
        /// <summary>
        /// General and purchase contacts are kept as two parallel sets of name, phone, email and
        /// fax. Nothing here falls back from one set to the other when a field is empty.
        /// </summary>
        private string _contactName = string.Empty;
        public string ContactName { get { return _contactName; } set { _contactName = value; } }
        private string _contactPhone = string.Empty;
        public string ContactPhone { get { return _contactPhone; } set { _contactPhone = value; } }
        private string _contactEmail = string.Empty;
        public string ContactEmail { get { return _contactEmail; } set { _contactEmail = value; } }
        private string _contactFax = string.Empty;
        public string ContactFax { get { return _contactFax; } set { _contactFax = value; } }
        private string _purchaseContactName = string.Empty;
        public string PurchaseContactName { get { return _purchaseContactName; } set { _purchaseContactName = value; } }
        private string _purchaseContactPhone = string.Empty;
        public string PurchaseContactPhone { get { return _purchaseContactPhone; } set { _purchaseContactPhone = value; } }
        private string _purchaseContactEmail = string.Empty;
        public string PurchaseContactEmail { get { return _purchaseContactEmail; } set { _purchaseContactEmail = value; } }
        private string _purchaseContactFax = string.Empty;
        public string PurchaseContactFax { get { return _purchaseContactFax; } set { _purchaseContactFax = value; } }
        /// <summary>
        /// Defaults to false until set.
        /// </summary>
        private bool _do1099;
        public bool DO1099 { get { return _do1099; } set { _do1099 = value; } }
        /// <summary>
        /// PaymentTerms and ShipMethod are free text here; nothing checks them against fixed codes.
        /// </summary>
        private string _paymentTerms = string.Empty;
        public string PaymentTerms { get { return _paymentTerms; } set { _paymentTerms = value; } }
        private string _shipMethod = string.Empty;
        public string ShipMethod { get { return _shipMethod; } set { _shipMethod = value; } }
        /// <summary>
        /// A decimal that starts at 0, so an unset limit and a zero limit look the same.
        /// </summary>
        private decimal _creditLimit;
        public decimal CreditLimit { get { return _creditLimit; } set { _creditLimit = value; } }
        private string _onHoldCode = string.Empty;
        public string OnHoldCode { get { return _onHoldCode; } set { _onHoldCode = value; } }
        /// <summary>
        /// EIN is held as text, so any separators or leading zeros in it pass through unchanged.
        /// </summary>
        private string _ein = string.Empty;
        public string EIN { get { return _ein; } set { _ein = value; } }
        /// <summary>
        /// Defaults to false, so an object built without setting it reads as an inactive vendor.
        /// </summary>
        private bool _active;
        public bool Active { get { return _active; } set { _active = value; } }
    }
}
