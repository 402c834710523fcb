/*
 * Lists account fields a caller can filter by; every member is a public string field marked
 * DataMember, so it takes part in data-contract serialization and is null when left unset.
 */
using System.Runtime.Serialization;
using SyviZo.Models;

namespace SyviZo.Filters
{
    [DataContract()]
    public class AccountFilters
    {
        [DataMember()]
        public string AccountNumber;
        [DataMember()]
        public string AccountName;
        [DataMember()]
        public string AccountType;
        [DataMember()]
        public string AcctProtectionType;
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
