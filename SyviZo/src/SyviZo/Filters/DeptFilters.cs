/*
 * Holds department filter values as data-contract string fields; dates and the Active flag are
 * text, and unset members are null.
 */
using System.Runtime.Serialization;

namespace SyviZo.Filters
{
    [DataContract()]
    public class DeptFilters
    {
        [DataMember()]
        public string DeptNumber;
        [DataMember()]
        public string DeptName;
        [DataMember()]
        public string Remarks;
        [DataMember()]
        public string CreateDate;
        [DataMember()]
        public string LastUpdate;
        [DataMember()]
        public string Active;
    }
}
