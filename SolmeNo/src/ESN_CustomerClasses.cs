/*
 * Plain data holders for customer contacts, customer locations and the links between them. None
 * has behavior, so each property stays at its default (0, false or null) until the code that
 * builds it sets it. A contact and a location share the CustomerID/CustomerNumber pair, and
 * ESN_ContactLocation carries both the contact's and the customer's keys with the address text, so
 * one object describes one contact-to-location link.
 */
namespace SolmeNo
{
    /// <summary>
    /// A contact of a customer with its address, phones and communication settings.
    /// </summary>
    public class ESN_CustomerContact
    {
        /// <summary>
        /// ContactID and ContactNumber name the same contact two ways, a numeric key and a text
        /// number; nothing here keeps the two in step.
        /// </summary>
        public int ContactID { get; set; }
        public string ContactNumber { get; set; }
        public int CustomerID { get; set; }
        public string CustomerNumber { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PrefName { get; set; }
        public string PrefFullName { get; set; }
        public string Attn { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        public string Email { get; set; }
        public string Fax { get; set; }
        public string SalesRep { get; set; }
        public string PreferredContactMethod { get; set; }
        public string EmailType { get; set; }
        public string ContactType { get; set; }
        /// <summary>
        /// These three flags read false on a new object, so a contact that was never filled in asks
        /// for no meter instructions, no equipment location remarks and no Einfo.
        /// </summary>
        public bool IncludeMeterInstructions { get; set; }
        public bool IncludeEquipmentLocationRemarks { get; set; }
        public bool EinfoEnabled { get; set; }
    }

    /// <summary>
    /// A location (ship-to customer) of a customer.
    /// </summary>
    public class ESN_CustomerLocation
    {
        public int CustomerID { get; set; }
        public string CustomerNumber { get; set; }
        public string CustomerName { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
    }

    /// <summary>
    /// A customer location a contact is linked to; Master and Inherited tell how the link was made.
    /// </summary>
    public class ESN_ContactLocation
    {
        public int ContactID { get; set; }
        public string ContactNumber { get; set; }
        public int CustomerID { get; set; }
        public string CustomerNumber { get; set; }
        public string CustomerName { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string BillToCustomerNumber { get; set; }
        /// <summary>
        /// Master and Inherited are independent booleans that both start false; nothing here stops
        /// both being true at once.
        /// </summary>
        public bool Master { get; set; }
        public bool Inherited { get; set; }
    }

    /// <summary>
    /// A location customer as listed by DHD_GetLocations.
    /// </summary>
    public class ESN_TALVIVEXLocation
    {
        /// <summary>
        /// Unlike ESN_CustomerLocation, this type has no numeric CustomerID and no Country, so it
        /// can be matched to other records only by CustomerNumber.
        /// </summary>
        public string CustomerNumber { get; set; }
        public string CustomerName { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
    }
}
