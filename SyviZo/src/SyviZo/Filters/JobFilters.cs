/*
 * Carries job filter values for data-contract serialization: customer, bill-to, job and order
 * references, description, and seven date members, all as strings.
 */
using System.Runtime.Serialization;

namespace SyviZo.Filters
{
    [DataContract()]
    public class JobFilters
    {
        [DataMember()] public string CustomerNumber;
        [DataMember()] public string BillToNumber;
        [DataMember()] public string JobNumber;
        [DataMember()] public string PONumber;
        [DataMember()] public string Description;
        [DataMember()] public string CreateDate;
        [DataMember()] public string LastUpdate;
        /// <summary>
        /// These dates share names with the nullable DateTime members of ESN_Job but are text here.
        /// </summary>
        [DataMember()] public string DueByDate;
        [DataMember()] public string OpenDate;
        [DataMember()] public string CloseDate;
        [DataMember()] public string EstOpenDate;
        [DataMember()] public string EstCloseDate;
        [DataMember()] public string Active;
    }
}
