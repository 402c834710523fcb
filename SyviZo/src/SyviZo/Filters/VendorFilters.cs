/*
 * Carries vendor filter values as data-contract string fields, including identifiers, remarks,
 * dates and flags.
 */
using System.Runtime.Serialization;

namespace SyviZo.Filters
{
    [DataContract()]
    public class VendorFilters
    {
        [DataMember()] public string VendorNumber;
        [DataMember()] public string VendorName;
        [DataMember()] public string VendorAccountNumber;
        [DataMember()] public string EIN;
        [DataMember()] public string Remarks;
        [DataMember()] public string CreateDate;
        [DataMember()] public string LastUpdate;
        [DataMember()] public string Active;
        /// <summary>
        /// Do1099, OnHold and HasAttachments are booleans on ESN_Vendor but strings here; the model
        /// names the hold flag Hold.
        /// </summary>
        [DataMember()] public string Do1099;
        [DataMember()] public string OnHold;
        [DataMember()] public string HasAttachments;
    }
}
