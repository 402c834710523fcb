/*
 * Carries branch filter values as strings for data-contract serialization; even the date and flag
 * members are text here, such as MainBranch, which is a bool on ESN_Branch.
 */
using System.Runtime.Serialization;

namespace SyviZo.Filters
{
    [DataContract()]
    public class BranchFilters
    {
        [DataMember()]
        public string BranchNumber;
        [DataMember()]
        public string BranchName;
        [DataMember()]
        public string BranchNameExternal;
        [DataMember()]
        public string Remarks;
        [DataMember()]
        public string CreateDate;
        [DataMember()]
        public string LastUpdate;
        [DataMember()]
        public string Active;
        [DataMember()]
        public string MainBranch;
    }
}
