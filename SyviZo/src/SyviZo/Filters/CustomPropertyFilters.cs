/*
 * Selects custom properties by group and two key values, all as data-contract strings.
 */
using System.Runtime.Serialization;
using SyviZo.Models;

namespace SyviZo.Filters
{
    [DataContract()]
    public class CustomPropertyFilters
    {
        [DataMember()]
        public string CustomPropertyGroup;
        [DataMember()]
        public string KeyValue1;
        [DataMember()]
        public string KeyValue2;
    }
}
