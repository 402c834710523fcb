/*
 * Data holders for service work: the location of billed equipment, the full detail of an open
 * service call, a slim call-and-equipment lookup row, and a service call's labor report. Only
 * ESN_AssetLocation has a constructor; it takes all five address parts at once, and since it is
 * the only one declared, that class has no parameterless constructor. The other classes are filled
 * property by property and start at their defaults (0, false, null, DateTime.MinValue).
 */
using System;

namespace SolmeNo
{
    /// <summary>
    /// Where the equipment billed on an invoice line stands.
    /// </summary>
    public class ESN_AssetLocation
    {
        public string CustomerName { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }

        /// <summary>
        /// Each argument is stored as given, so null or empty parts stay null or empty; the setters
        /// remain public, so the parts can still change later.
        /// </summary>
        public ESN_AssetLocation(string customerName, string address, string city, string state, string zip)
        {
            CustomerName = customerName;
            Address = address;
            City = city;
            State = state;
            Zip = zip;
        }
    }

    /// <summary>
    /// One open service call of a piece of equipment.
    /// </summary>
    public class ESN_OpenServiceCall_Detail
    {
        public string CallNumber { get; set; }
        public string WorkOrderNumber { get; set; }
        public string PONumber { get; set; }
        /// <summary>
        /// Status, call type, priority, hold code and technician each come as an ID, a code and a
        /// description; these are separate fields, and nothing here keeps them consistent.
        /// </summary>
        public int StatusCodeID { get; set; }
        public string StatusCode { get; set; }
        public string StatusDescription { get; set; }
        public DateTime Date { get; set; }
        public string Description { get; set; }
        public int CallTypeID { get; set; }
        public string CallType { get; set; }
        public string CallTypeDescription { get; set; }
        public int PriorityID { get; set; }
        public string Priority { get; set; }
        public string PriorityDescription { get; set; }
        /// <summary>
        /// An unset HoldCodeID reads 0, so a call with no hold set looks the same as one whose hold
        /// ID is 0.
        /// </summary>
        public int HoldCodeID { get; set; }
        public string HoldCode { get; set; }
        public string HoldDescription { get; set; }
        public int TechnicianID { get; set; }
        public string TechnicianNumber { get; set; }
        public string TechnicianName { get; set; }
        public string CustomerNumber { get; set; }
        public int ContactID { get; set; }
        public string ContactNumber { get; set; }
        public string ContactName { get; set; }
        public string ContactPhone { get; set; }
        public string ContactFax { get; set; }
        public string ContactEmail { get; set; }
        public int LocationCustomerID { get; set; }
        public string LocationCustomerNumber { get; set; }
        public string LocationCustomerName { get; set; }
        public string LocationAddress { get; set; }
        public string LocationCity { get; set; }
        public string LocationState { get; set; }
        public string LocationZip { get; set; }
        public string LocationCountry { get; set; }
        public string ContractNumber { get; set; }
        public DateTime LastUpdate { get; set; }
        public string Remarks { get; set; }
    }

    /// <summary>
    /// An equipment or service call found by the service-call lookups; the lookup fills only the fields it selects.
    /// </summary>
    public class ESN_ServiceCallList
    {
        /// <summary>
        /// An ID the lookup left unset reads 0, and an unset text field reads null.
        /// </summary>
        public int CallID { get; set; }
        public int WorkOrderID { get; set; }
        public int EquipmentID { get; set; }
        public string EquipmentNumber { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        public string SerialNumber { get; set; }
    }

    /// <summary>
    /// The labor report of a service call with its dispatch, arrival and departure times.
    /// </summary>
    public class SCReportLabors
    {
        /// <summary>
        /// The two lowercase flags start false; exists is a plain property here and is not computed
        /// from ReportLaborId or the dates.
        /// </summary>
        public bool exists { get; set; }
        public bool requireMetersOnServiceCall { get; set; }
        public int CallID { get; set; }
        public int ReportLaborId { get; set; }
        /// <summary>
        /// These three times are not nullable, so one never set reads DateTime.MinValue, and
        /// subtracting it from a set time yields a huge span rather than an error.
        /// </summary>
        public DateTime DispatchDate { get; set; }
        public DateTime ArrivalDate { get; set; }
        public DateTime DepartureDate { get; set; }
    }
}
