/*
 * Filters distribution codes by code, description, dates and active flag, each a DataMember string
 * that is null unless set.
 */
using System.Runtime.Serialization;

namespace SyviZo.Filters
{
    [DataContract()]
    public class DistributionCodeFilters
    {
        [DataMember()] public string DistributionCode;
        [DataMember()] public string Description;
        [DataMember()] public string CreateDate;
        [DataMember()] public string LastUpdate;
        [DataMember()] public string Active;
    }
}
