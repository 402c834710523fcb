using System;

namespace SyviZo.Models
{
    /// <summary>
    /// GL distribution code record as listed by GetDistributionCodes.
    /// </summary>
    public class ESN_DistributionCode
    {
        public int DistributionCodeID { get; set; }
        public string DistributionCode { get; set; }
        public string Description { get; set; }
        public bool Active { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? LastUpdate { get; set; }
    }
}
